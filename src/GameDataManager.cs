/*
 * Keeps the player's saved state in static fields: currency, exp and level, stamina, props, guide
 * and unlock flags, training-stage progress, multiplayer trophies and match statistics. Each value
 * is mirrored to PlayerPrefs under a string key. LoadLocalData (through LoadGameData) reads the
 * saved values at startup. ReadConf must fill the training and trophy tables before LoadTrainData
 * and LoadMultiTrophy, which size their arrays and lists from those tables and otherwise see empty
 * ones. Most setters update the field, write its key and often call PlayerPrefs.Save at once.
 * Online and server-sync variants also send a message through NetManager and reset the matching
 * pending offline-change counter.
 */
using UnityEngine;
using SimpleJSON;
using System.Collections.Generic;
using System;

public class GameDataManager : MonoBehaviour
{
    public static int newGameVersion = 101;

    /// <summary>
    /// Ratio of the real screen size to GameConfig.designResolution on each axis, recomputed by
    /// ResetScreenScale.
    /// </summary>
    public static Vector2 screenScale = new Vector2(1f, 1f);
    /// <summary>
    /// Holds 0.02 only until LoadGameData copies Unity's configured physics step into it.
    /// </summary>
    public static float fixedDeltaTime = 0.02f;
    /// <summary>
    /// Identification string saved under the "identification" key; LoadLocalData reads it and the
    /// version-control methods near the end replace it.
    /// </summary>
    public static string macaddr = string.Empty;
    public static string account = string.Empty;
    public static bool isBanUpdate = false;
    /// <summary>
    /// IsShowNative requires both isGameInit and isReloadOver to be true before it will return
    /// true.
    /// </summary>
    public static bool isGameInit = false;
    public static bool isReloadOver = true;
    public static bool isSettingLang = false;
    public static bool isReLoadWithNetWorksProg = false;
    /// <summary>
    /// Raised by LoadLocalData when the saved data version differs from GameConfig.dataVersion;
    /// nothing in this class clears it.
    /// </summary>
    public static bool isNeedRefreshData = false;

    // game mode
    public static GameMode gameMode = GameMode.train;
    public static int exp = 0;
    /// <summary>
    /// Displayed gold. ChangeCurrecy computes from the safeGold/randGold pair rather than from this
    /// field, so writing gold directly without ValueSafeDeal is not seen by ChangeGold.
    /// </summary>
    public static int gold = 0;
    /// <summary>
    /// safeGold plus randGold equals gold after every ChangeCurrecy or SetGold. LoadGameData sets
    /// safeGold to the loaded gold while randGold still has its starting 0.
    /// </summary>
    static int safeGold = 0;
    static int randGold = 0;
    /// <summary>
    /// Running sum of gold changes made while recording offline, persisted so that SetGold can add
    /// them onto the next server value.
    /// </summary>
    static int offlineGoldChange = 0;
    public static int diamond = 0;
    static int safeDiamond = 0;
    static int randDiamond = 0;
    static int offlineDiamondChange = 0;
    public static int ticket = 0;
    /// <summary>
    /// Stamina; ChangeStrenth and ChangeStrenthOnline pin it to 999 while the unlimited purchase
    /// reports as sold.
    /// </summary>
    public static int strenth = 0;
    /// <summary>
    /// Persisted by SetTrainRecOffline and read back in LoadGameData; no other member here reads
    /// it.
    /// </summary>
    static int offlineTrainRecChange = 0;

    public static int lev = 1;
    /// <summary>
    /// Integer flag, 1 or 0; with no saved key its default follows GameConfig.isAdvOn.
    /// </summary>
    public static int isAdvOn = 1;
    /// <summary>
    /// Number of entries created in propCounts when no prop list has been saved yet.
    /// </summary>
    public static int propCount = 3;
    /// <summary>
    /// Set to 1 when ChangeProp's network send reports failure and to 0 when it succeeds.
    /// </summary>
    public static int propsOfflineChanged = 0;
    /// <summary>
    /// Number of times LoadGameData has run, kept across sessions by AddLoadGameCout.
    /// </summary>
    public static int loadGameCount = 0; 
    public static bool isGameDataPrepare = false;

    /// <summary>
    /// Indexed by (int)GamePropType - 1, so the prop type values used here start at 1.
    /// </summary>
    public static List<int> propCounts;

    /// <summary>
    /// Random id from 1 to 999999 created once and stored under "ClassicUsrId"; 0 means no id has
    /// been assigned yet.
    /// </summary>
    public static int userId;
    public static string showUserId;
    /// <summary>
    /// Random id that differs from userId and from 0, filled by GeneralOtherId.
    /// </summary>
    public static int otherId;
    public static string otherShowUserId;


    /// <summary>
    /// Deletes every PlayerPrefs key, including keys this class does not manage. The static fields
    /// keep their in-memory values until they are loaded again.
    /// </summary>
    public static void ResetGameData()
    {
        PlayerPrefs.DeleteAll();
    }

    /// <summary>
    /// Screen sizes are ints but the design resolution is a float vector, so the division is done
    /// in floats; for example, a 1080-pixel height against a design height of 720 gives 1.5.
    /// </summary>
    public static void ResetScreenScale()
    {
        screenScale.y = Screen.height / GameConfig.designResolution.y;
        screenScale.x = Screen.width / GameConfig.designResolution.x;
    }

    public static void LoadLocalData()
    {
        // A missing key reads as 0. The new version is stored right away, so the refresh flag is
        // raised only once for each version change.
        int dataVersion = PlayerPrefs.GetInt("GameDataVersion", 0);
        if (dataVersion != GameConfig.dataVersion)
        {
            isNeedRefreshData = true;
            PlayerPrefs.SetInt("GameDataVersion", GameConfig.dataVersion);
            PlayerPrefs.Save();
        }
        // ReadLocalTrainData only reads scalar values, so it can run here before the training
        // tables are loaded.
        LoadGameData();
        ReadLocalTrainData();

        // Read as saved here; LoadMultiTrophy later pads this list with zeros up to the size of
        // the trophy table.
        multiTrophys = PlayerPrefsX.GetIntList("MultiTrophys");
        bestTrophy = PlayerPrefs.GetInt("bestTrophy", 0);

        macaddr = PlayerPrefs.GetString("identification", string.Empty);
        Debug.Log("local mac=" + macaddr);
    }

    /// <summary>
    /// A level of 0 can only come from a stored or server-set value. It is repaired to 1 and
    /// reported through the level-up tracking calls as if it were a level-up.
    /// </summary>
    public static void Init()
    {
        ResetScreenScale();
        if (lev == 0)
        {
            lev = 1;
            PlayerPrefs.SetInt("GameLev", lev);
            PlayerPrefs.Save();
            UmengTrack.Track(UmengTrack.TRACK_ID.levup, lev);
            GameSDKManager.GetInstance().FBLogPlayerLevup(lev);
        }
    }

    /// <summary>
    /// Defaults are used only when a key is absent: 1000 gold, 0 diamonds, 0 exp and 3 of each
    /// prop. When GameConfig.isTestData is set, only the starting exp changes.
    /// </summary>
    public static void LoadGameData()
    {
        fixedDeltaTime = Time.fixedDeltaTime;
        int ginit = 1000;
        int dinit = 0;
        int einit = 0;
        int tinit = 3;

        if (GameConfig.isTestData)
        {
            ginit = 1000;
            dinit = 0;
            einit = GameConfig.testInitExp;
        }
        isBanUpdate = false;

        gold = PlayerPrefs.GetInt("GameGold", ginit);
        offlineGoldChange = PlayerPrefs.GetInt("offlineGoldChange", 0);
        // Seeds the pair that ChangeCurrecy reads; see the note on safeGold.
        safeGold = gold;
        diamond = PlayerPrefs.GetInt("GameDiamond", dinit);
        offlineDiamondChange = PlayerPrefs.GetInt("offlineDiamondChange", 0);
        safeDiamond = diamond;
        exp = PlayerPrefs.GetInt("GameExp", einit);
        lev = PlayerPrefs.GetInt("GameLev", 1);
        strenth = PlayerPrefs.GetInt("GameStrenth", GameConfig.maxStrenthRestroeThreshold);
        isGuidClassic = PlayerPrefs.GetInt("isGuidClassic", 0);
        isGuidChallenge = PlayerPrefs.GetInt("isGuidChallenge", 0);
        offlineTrainRecChange = PlayerPrefs.GetInt("offlineTrainRecChange", 0);

        // Increments and saves the load counter on every call, so calling LoadGameData twice
        // counts twice.
        AddLoadGameCout();

        if (!GameConfig.isAdvOn)
        {
            isAdvOn = PlayerPrefs.GetInt("isAdvOn", 0);
        }
        else
        {
            isAdvOn = PlayerPrefs.GetInt("isAdvOn", 1);
        }

        // Not persisted; the failure counter starts at 0 on every load.
        gameFailedTime = 0;
        isGuidTraining = PlayerPrefs.GetInt("isGuidTraining", 0);
        isGuidRush = PlayerPrefs.GetInt("isGuidRush", 0);
        isSetFlag = PlayerPrefs.GetInt("isSetFlag", 0);
        signCount = PlayerPrefs.GetInt("signCount", 0);
        videoCount = PlayerPrefs.GetInt("videoCount", 0);
        isSinglePrize = PlayerPrefs.GetInt("isSinglePrize", 0);
        isUnlockBattle = PlayerPrefs.GetInt("isUnlockBattle", 0);
        isUnlockRush = PlayerPrefs.GetInt("isUnlockRush", 0);
        isUnlockClassic = PlayerPrefs.GetInt("isUnlockClassic", 0);
        bestTrainBP = PlayerPrefs.GetInt("bestTrainBP", 0);
        isGuidEquipment = PlayerPrefs.GetInt("isGuidEquipment", 0);
        // Only read from PlayerPrefs while still 0, so a nonzero value already set in memory is
        // not overwritten.
        if (isPassCourse == 0)
        {
            isPassCourse = PlayerPrefs.GetInt("isPassCourse", 0);
        }

        userId = PlayerPrefs.GetInt("ClassicUsrId", 0);
        if (userId == 0)
        {
            // UnityEngine.Random.Range with int arguments excludes the upper bound, so the id
            // falls in 1..999999 and is never 0.
            userId = UnityEngine.Random.Range(1, 1000000);
            PlayerPrefs.SetInt("ClassicUsrId", userId);
        }
        // The display form of the id comes from DescManager and is recomputed on each load.
        showUserId = DescManager.GetInstance().GetPlayerShowId(userId);

        // Stored as 0 or 1 and converted back to a bool here.
        isNewTraining = System.Convert.ToBoolean(PlayerPrefs.GetInt("isNewTraining", 0));

        propsOfflineChanged = PlayerPrefs.GetInt("propsOfflineChanged", 0);

        propCounts = PlayerPrefsX.GetIntList("propCounts");
        // Only an empty saved list is filled, with propCount copies of tinit, e.g. [3, 3, 3],
        // which is written back at once.
        if (propCounts.Count == 0)
        {
            for (int i = 0; i < propCount; i++)
            {
                propCounts.Add(tinit);
            }
            PlayerPrefsX.SetIntList("propCounts", propCounts);
        }

        LoadStasticsData();

        // Flushes keys written above without their own Save, such as a new ClassicUsrId and the
        // prop list.
        PlayerPrefs.Save();
    }

    private static void AddLoadGameCout()
    {
        loadGameCount = PlayerPrefs.GetInt("loadGameCount", 0);
        loadGameCount++;
        PlayerPrefs.SetInt("loadGameCount", loadGameCount);
        PlayerPrefs.Save();
    }

    /// <summary>
    /// Must run before LoadTrainData and LoadMultiTrophy, which take their sizes from trainLevDatas
    /// and trophyStageDatas.
    /// </summary>
    public static void ReadConf()
    {
        trainLevDatas = JsonUtil.parseMissionDatas("Conf/TrainLevData", "trainLevData");
        trophyStageDatas = JsonUtil.parseMultiTrophyDatas();

    }

    /// <summary>
    /// Allocates the per-stage arrays at the table size, then fills them. CheckNewUnlockTrain runs
    /// last because it reads both TrainStar and unlockTrainLevel.
    /// </summary>
    public static void LoadTrainData()
    {
        totalTrainLevel = trainLevDatas.Count;
        ReadLocalTrainHistRcd();
        ReadLocalTrainStar();
        ReadLocalTrainData();
        ReadLocalTrainChestStatus();

        CheckNewUnlockTrain();
    }

    /// <summary>
    /// Splits a value into a random part in [1000, 4999] and a remainder. For example, value 250
    /// with rand 3000 gives safe -2750, and ConvertSafeToReal returns -2750 + 3000 = 250. A fresh
    /// rand is drawn on every call.
    /// </summary>
    private static void ValueSafeDeal(int value, ref int safe, ref int rand)
    {
        rand = UnityEngine.Random.Range(1000, 5000);
        safe = value - rand;
    }

    private static int ConvertSafeToReal(int safe, int rand)
    {
        return safe + rand;
    }

    /// <summary>
    /// Overwrites the pending amount rather than adding to it; callers pass the new total.
    /// </summary>
    public static void ChangeOfflineGold(int value)
    {
        offlineGoldChange = value;
        PlayerPrefs.SetInt("offlineGoldChange", offlineGoldChange);
        PlayerPrefs.Save();
    }

    /// <summary>
    /// For example, 100 gold and count -30 give 70 gold, and -30 is added to the pending offline
    /// amount. If the result would be negative, nothing changes, nothing is recorded and false is
    /// returned.
    /// </summary>
    public static bool ChangeGold(int count, bool recordOffline = true)
    {
        bool ret = ChangeCurrecy(CurrencyType.gold, count);
        if (ret && recordOffline)
        {
            ChangeOfflineGold(offlineGoldChange + count);
        }
        return ret;
    }

    /// <summary>
    /// After a successful local change it sends "sgd" and clears the pending offline amount right
    /// after the send call.
    /// </summary>
    public static bool ChangeGoldOnline(int count)
    {
        bool ret = ChangeCurrecy(CurrencyType.gold, count);
        if (ret)
        {
            NetManager.GetInstance().SendMsgToWs("sgd", null, null, 30f);
            ChangeOfflineGold(0);
        }
        return ret;
    }

    public static void ChangeOfflineDiamind(int value)
    {
        offlineDiamondChange = value;
        PlayerPrefs.SetInt("offlineDiamondChange", offlineDiamondChange);
        PlayerPrefs.Save();
    }

    public static void SetTrainRecOffline(int value)
    {
        offlineTrainRecChange = value;
        PlayerPrefs.SetInt("offlineTrainRecChange", offlineTrainRecChange);
        PlayerPrefs.Save();
    }

    /// <summary>
    /// Same pattern as ChangeGold for diamonds, with isSaveOffline controlling whether the pending
    /// diamond amount is updated.
    /// </summary>
    public static bool ChangeDiamond(int count, bool isSaveOffline = true)
    {
        bool ret = ChangeCurrecy(CurrencyType.diamond, count);
        if (ret && isSaveOffline)
        {
            ChangeOfflineDiamind(offlineDiamondChange + count);
        }
        return ret;
    }

    /// <summary>
    /// Same pattern as ChangeGoldOnline, sending "sdm" and then clearing the pending diamond
    /// amount.
    /// </summary>
    public static bool ChangeDiamondOnline(int count)
    {
        bool ret = ChangeCurrecy(CurrencyType.diamond, count);
        if (ret)
        {
            NetManager.GetInstance().SendMsgToWs("sdm", null, null, 30f);
            ChangeOfflineDiamind(0);
        }
        return ret;
    }

    /// <summary>
    /// Adds count to the diamond total rebuilt from the safe pair and returns whether the sum is
    /// above zero; it changes no state.
    /// </summary>
    public static bool CheckDimondEnough(int count)
    {
        int enoughDiamond = ConvertSafeToReal(safeDiamond, randDiamond) + count;
        if (enoughDiamond > 0)
        {
            return true;
        }
        return false;
    }

    /// <summary>
    /// Reads the current amount from the safe pair rather than the public field. Any type other
    /// than gold is treated as diamond. On success it writes the public field, redraws the pair and
    /// persists; a negative result leaves everything unchanged and returns false.
    /// </summary>
    private static bool ChangeCurrecy(CurrencyType type, int count)
    {
        int total = 0;
        if (type == CurrencyType.gold)
        {
            total = ConvertSafeToReal(safeGold, randGold) + count;
        }
        else
        {
            total = ConvertSafeToReal(safeDiamond, randDiamond) + count;
        }

        if (total >= 0)
        {
            if (type == CurrencyType.gold)
            {
                gold = total;
                ValueSafeDeal(gold, ref safeGold, ref randGold);
                PlayerPrefs.SetInt("GameGold", gold);
            }
            else
            {
                diamond = total;
                ValueSafeDeal(diamond, ref safeDiamond, ref randDiamond);
                PlayerPrefs.SetInt("GameDiamond", diamond);
            }
            PlayerPrefs.Save();
            return true;
        }
        return false;
    }

    /// <summary>
    /// Exp is added without a lower bound. The level is recomputed before the "ulv" send, and the
    /// exp key is saved last.
    /// </summary>
    public static void ChangeExp(int count)
    {
        exp += count;
        CalLev();
        NetManager.GetInstance().SendOfflineDataToWs("ulv", null, null, 30f);
        PlayerPrefs.SetInt("GameExp", exp);
        PlayerPrefs.Save();
    }

    /// <summary>
    /// While the unlimited purchase is active, stamina becomes 999 whatever count is and the call
    /// returns true. Otherwise the change is rejected when it would go below zero.
    /// </summary>
    public static bool ChangeStrenth(int count)
    {
        if (GameSDKManager.GetInstance().GetIapIns().IsUnlimitSaled())
        {
            strenth = 999;
            PlayerPrefs.SetInt("GameStrenth", strenth);
            PlayerPrefs.Save();
            return true;
        }
        int total = strenth + count;
        if (total >= 0)
        {
            strenth = total;
            PlayerPrefs.SetInt("GameStrenth", strenth);
            PlayerPrefs.Save();
            return true;
        }
        return false;
    }
    
    /// <summary>
    /// Same rules as ChangeStrenth, plus an "ssm" send whenever the change is accepted.
    /// </summary>
    public static bool ChangeStrenthOnline(int count)
    {
        bool ret = false;
        if (GameSDKManager.GetInstance().GetIapIns().IsUnlimitSaled())
        {
            strenth = 999;
            PlayerPrefs.SetInt("GameStrenth", strenth);
            PlayerPrefs.Save();
            ret = true;
        }
        else
        {
            int total = strenth + count;
            if (total >= 0)
            {
                strenth = total;
                PlayerPrefs.SetInt("GameStrenth", strenth);
                PlayerPrefs.Save();
                ret = true;
            }
            else
            {
                ret = false;
            }
        }
        if (ret)
        {
            NetManager.GetInstance().SendMsgToWs("ssm", null, null, 20f);
        }

        return ret;
    }

    /// <summary>
    /// Rejects a change that would make the ticket count negative; otherwise stores it and saves at
    /// once.
    /// </summary>
    public static bool ChangeTicket(int count)
    {
        int total = ticket + count;
        if (total >= 0)
        {
            ticket = total;
            PlayerPrefs.SetInt("GameTicket", ticket);
            PlayerPrefs.Save();
            return true;
        }
        return false;
    }

    /// <summary>
    /// Keys begin with a space and use the zero-based index, so " TrainHistRec0" belongs to stage
    /// 1. SetTrainHisRcd must build keys the same way.
    /// </summary>
    public static void ReadLocalTrainHistRcd()
    {
        TrainHistoryRecord = new int[totalTrainLevel];
        for (int i = 0; i < totalTrainLevel; i++)
        {
            string key = " TrainHistRec" + i;
            TrainHistoryRecord[i] = PlayerPrefs.GetInt(key, 0);
        }
    }

    /// <summary>
    /// The array starts at all zeros. With no saved start time, CheckTrainChestReset decides: if it
    /// resets, the zeros are already saved; if not, the saved statuses are loaded. With a saved
    /// start time, the statuses load without a weekly check.
    /// </summary>
    public static void ReadLocalTrainChestStatus()
    {
        trainChestStartTime = PlayerPrefs.GetString("trainChestStartTime", string.Empty);
        trainChestStatus = new int[totalTrainLevel];
        if (trainChestStartTime == string.Empty || trainChestStartTime == null)
        {
            if (!CheckTrainChestReset())
            {
                LoadTrainChestStatus();
            }

        }
        else
        {
            LoadTrainChestStatus();
        }

    }

    static void LoadTrainChestStatus()
    {
        for (int i = 0; i < totalTrainLevel; i++)
        {
            string key = " TrainChestStatus" + i;
            trainChestStatus[i] = PlayerPrefs.GetInt(key, 0);
        }
    }

    /// <summary>
    /// When CDManager.IsWeekRefresh reports a new week for the stored start time, the start time
    /// becomes now and every chest status is zeroed and saved. It needs trainChestStatus already
    /// sized to totalTrainLevel.
    /// </summary>
    public static bool CheckTrainChestReset()
    {
        if (CDManager.IsWeekRefresh(trainChestStartTime))
        {
            trainChestStartTime = System.DateTime.Now.ToString();
            PlayerPrefs.SetString("trainChestStartTime", trainChestStartTime);
            for (int i = 0; i < totalTrainLevel; i++)
            {
                string key = " TrainChestStatus" + i;
                trainChestStatus[i] = 0;
                PlayerPrefs.SetInt(key, trainChestStatus[i]);
            }
            PlayerPrefs.Save();
            return true;
        }
        return false;
    }

    /// <summary>
    /// Stage is 1-based; stage 1 writes " TrainChestStatus0". A status of 1 marks the chest opened,
    /// and IsTrainStageHasChest treats 0 as not yet opened.
    /// </summary>
    public static void SetTrainChestOpen(int stage)
    {
        int index = stage - 1;
        string key = " TrainChestStatus" + index;
        trainChestStatus[index] = 1;
        PlayerPrefs.SetInt(key, trainChestStatus[index]);
        PlayerPrefs.Save();
    }

    /// <summary>
    /// Converts the 1-based level to the array index; a level outside 1..totalTrainLevel throws
    /// from the array access.
    /// </summary>
    public static void SetTrainHisRcd(int level, int value)
    {
        level--;
        string key = " TrainHistRec" + level;
        TrainHistoryRecord[level] = value;
        PlayerPrefs.SetInt(key, value);
        PlayerPrefs.Save();
    }

    public static int GetTrainHisRcd(int level)
    {
        return TrainHistoryRecord[level - 1];
    }

    public static void ReadLocalTrainStar()
    {
        TrainStar = new int[totalTrainLevel];
        for (int i = 0; i < totalTrainLevel; i++)
        {
            string key = " TrainStar" + i;
            TrainStar[i] = PlayerPrefs.GetInt(key, 0);
        }
    }

    public static void SetTrainStar(int level, int value)
    {
        level--;
        string key = " TrainStar" + level;
        TrainStar[level] = value;
        PlayerPrefs.SetInt(key, value);
        PlayerPrefs.Save();
    }

    /// <summary>
    /// Element i of the JSON array becomes the star count of stage i+1. Only data.Count entries are
    /// written, and a longer array than TrainStar throws.
    /// </summary>
    public static void SetAllTrainStar(JSONNode data)
    {
        for (int i = 0; i < data.Count; i++)
        {
            string key = " TrainStar" + i;
            TrainStar[i] = data[i].AsInt;
            PlayerPrefs.SetInt(key, data[i].AsInt);
        }
        PlayerPrefs.Save();
    }

    /// <summary>
    /// Counts TrainStar entries equal to 3 over the indices the loop visits; the perfect-award
    /// checks below use this count.
    /// </summary>
    public static int GetPerfectCount()
    {
        int count = 0;
        for (int i = 0; i < TrainStar.Length - 1; i++)
        {
            if (TrainStar[i] == 3)
            {
                count++;
            }
        }
        return count;
    }

    public static int GetTrainStar(int level)
    {
        return TrainStar[level - 1];
    }

    /// <summary>
    /// Defaults when unsaved: stage 1 unlocked, training version 1 and no perfect awards claimed.
    /// </summary>
    public static void ReadLocalTrainData()
    {
        unlockTrainLevel = PlayerPrefs.GetInt("UnlockTrainLev", 1);
        trainVersion = PlayerPrefs.GetInt("trainVersion", 1);
        trainPerfCountRecv = PlayerPrefs.GetInt("trainPerfCountRecv", 0);
    }

    public static void AddTrainVersion()
    {
        trainVersion++;
        PlayerPrefs.SetInt("trainVersion", trainVersion);
        PlayerPrefs.Save();
    }

    public static void SetTrainVersion(int value)
    {
        trainVersion = value;
        PlayerPrefs.SetInt("trainVersion", trainVersion);
        PlayerPrefs.Save();
    }

    public static int GetUnlockTrainLev()
    {
        return unlockTrainLevel;
    }

    /// <summary>
    /// True only when the unlock pointer sits on the last stage in the table and that stage has at
    /// least one star.
    /// </summary>
    public static bool IsPassAllTrainStage()
    {
        if (unlockTrainLevel == trainLevDatas.Count && TrainStar[unlockTrainLevel - 1] > 0)
        {
            return true;
        }
        return false;
    }

    public static int GetTrainTotalCount()
    {
        return trainLevDatas.Count;
    }

    /// <summary>
    /// A stage counts as passed once it holds one or more stars.
    /// </summary>
    public static bool IsPassStage(int stage)
    {
        if (TrainStar[stage - 1] > 0)
        {
            return true;
        }
        return false;
    }

    public static void SetUnlockTrainLev(int value)
    {
        unlockTrainLevel = value;
        PlayerPrefs.SetInt("UnlockTrainLev", value);
        PlayerPrefs.Save();
    }

    /// <summary>
    /// Perfect awards are claimed in steps of 5, so this counter holds how many perfect stages have
    /// already been paid out.
    /// </summary>
    public static void AddTrainPerfRecv()
    {
        trainPerfCountRecv += 5;
        PlayerPrefs.SetInt("trainPerfCountRecv", trainPerfCountRecv);
        PlayerPrefs.Save();
    }

    public static void SetTrainPerfRecv(int value)
    {
        trainPerfCountRecv = value;
        PlayerPrefs.SetInt("trainPerfCountRecv", trainPerfCountRecv);
        PlayerPrefs.Save();
    }

    /// <summary>
    /// Progress toward the next block of 5 perfect stages. With 7 perfects and 5 already claimed, 7
    /// / 10 = 0.7; with 12 perfects and 5 claimed, 1.2 is clamped to 1.
    /// </summary>
    public static float GetTrainPerfRecvPercent()
    {
        int perfectCount = GetPerfectCount();
        float ret = 0.0f;
        ret = perfectCount / ((float)trainPerfCountRecv + 5);
        return (ret <= 1.0f) ? ret : 1.0f;
    }

    /// <summary>
    /// For example, 10 perfects with 5 claimed reaches 5 + 5 and returns true.
    /// </summary>
    public static bool HasNewTrainPerfAward()
    {
        if (GetPerfectCount() >= trainPerfCountRecv + 5)
        {
            return true;
        }
        return false;
    }

    public static void SetNewTrainingFlag(bool value)
    {

        isNewTraining = value;
        int f = 0;
        if (isNewTraining)
        {
            f = 1;
        }
        PlayerPrefs.SetInt("isNewTraining", f);
        PlayerPrefs.Save();
    }

    /// <summary>
    /// The id is 1-based. An empty table or an id above the table size logs an error and returns
    /// null.
    /// </summary>
    public static GameLevData GetTrainLevData(int id)
    {
        if (trainLevDatas.Count == 0 || id > trainLevDatas.Count)
        {
            Debug.LogError("GetTrainLevData failed, level=" + id);
            return null;
        }
        return trainLevDatas[id - 1];
    }

    /// <summary>
    /// Train, mission and drawPrize take the move type from GetGameLevData. Classic solo and rush
    /// ask their own managers. Every other mode, challenge included, returns stationary.
    /// </summary>
    public static TargetType GetBridleType()
    {
        if (gameMode == GameMode.train || gameMode == GameMode.mission || gameMode==GameMode.drawPrize)
        {
            return GetGameLevData().bridleMoveType;
        }
        else if (gameMode == GameMode.classicsolo)
        {
            return ClassicDataManager.GetCurClassicLevelData().bridleMoveType;
        }
        else if (gameMode == GameMode.rush)
        {
            return RushDataManager.GetCurRushLevelData().bridleMoveType;
        }
        else
        {
            return TargetType.stationary;
        }
    }

    /// <summary>
    /// Classic solo, rush and any other mode not listed return null here, so callers must handle
    /// null.
    /// </summary>
    public static GameLevData GetGameLevData()
    {
        if (gameMode == GameMode.train)
        {
            return GetTrainLevData(curTrainLevel);
        }
        else if (gameMode == GameMode.mission)
        {
            return MissionDataManager.GetCurMissionLevData();
        }
        else if (gameMode == GameMode.drawPrize)
        {
            return PrizeDataManager.GetCurLevData();
        }
        else if (gameMode == GameMode.challenge)
        {
            return ChallengeDataManager.GetCurRoundData();
        }
        else
        {
            return null;
        }
    }

    /// <summary>
    /// The loop runs until the id is nonzero and differs from userId. Random.Range never returns 0
    /// here, so the zero test only covers the starting value.
    /// </summary>
    public static void GeneralOtherId()
    {
        otherId = 0;
        while (otherId == userId || otherId == 0)
        {
            otherId = UnityEngine.Random.Range(1, 1000000);
        }
        otherShowUserId = DescManager.GetInstance().GetPlayerShowId(otherId);
    }

    /// <summary>
    /// Below 300 exp the level never changes. Otherwise cumulative costs are added from lev+1 until
    /// they pass exp, and the last fully paid level wins. If baseExp were 300 and increaseExp 100,
    /// then lev 1 and exp 750 sum to 300 and 700 and stop at 1200, giving level 3. Levels only rise
    /// and are capped at 999.
    /// </summary>
    public static void CalLev()
    {
        if (exp < 300)
        {
            return;
        }
        int needExp = GetCurLevNeedExp();
        int t = lev + 1;
        for (; t < 1000; t++)
        {
            needExp += GetLevNeedExp(t);
            if (needExp > exp)
            {
                break;
            }
        }
        t--;
        if (t > lev)
        {
            lev = t;
            PlayerPrefs.SetInt("GameLev", lev);
            PlayerPrefs.Save();
            UmengTrack.Track(UmengTrack.TRACK_ID.levup, lev);
            GameSDKManager.GetInstance().FBLogPlayerLevup(lev);
        }
    }

    /// <summary>
    /// Cumulative exp needed to reach the current level, the sum of GetLevNeedExp(2..lev). Under
    /// 300 exp it returns exp itself, so GetCurLevGradeExp is 0 there.
    /// </summary>
    private static int GetCurLevNeedExp()
    {
        if (exp < 300)
        {
            return exp;
        }

        int needExp = 0;
        for (int t = 2; t <= lev; t++)
        {
            needExp += GetLevNeedExp(t);
        }
        return needExp;
    }

    /// <summary>
    /// Same sum as GetCurLevNeedExp, carried through lev+1; in the CalLev example, level 3 gives
    /// 1200.
    /// </summary>
    public static int GetNextLevNeedExp()
    {
        if (exp < 300)
        {
            return exp;
        }

        int needExp = 0;
        for (int t = 2; t <= lev + 1; t++)
        {
            needExp += GetLevNeedExp(t);
        }
        return needExp;
    }

    /// <summary>
    /// Exp earned inside the current level; in the CalLev example, 750 - 700 = 50.
    /// </summary>
    public static int GetCurLevGradeExp()
    {
        int levCutExp = GetCurLevNeedExp();
        int gradeExp = exp - levCutExp;
        return gradeExp;
    }

    /// <summary>
    /// Mathf.Floor on the ints only forces float division. In the CalLev example, 50 / 500 = 0.1.
    /// Results above 1 are clamped to 1.
    /// </summary>
    public static float CalPrecentGrade()
    {
        float precent = 0.0f;
        int gradeExp = GetCurLevGradeExp();
        int levNeedExp = GetLevNeedExp(lev + 1);
        precent = Mathf.Floor(gradeExp) / Mathf.Floor(levNeedExp);
        if (precent > 1)
        {
            precent = 1;
        }
        return precent;
    }

    /// <summary>
    /// Linear cost: reaching level 2 costs baseExp, and each later level costs increaseExp more
    /// than the one before it.
    /// </summary>
    public static int GetLevNeedExp(int level)
    {
        int needExp = GameConfig.baseExp + GameConfig.increaseExp * (level - 2);
        return needExp;
    }

    /// <summary>
    /// Statistic types with no case here, such as classicWin, return an empty string.
    /// </summary>
    public static string GetStasticString(GameStasticsType type)
    {
        string stat = string.Empty;
        switch (type)
        {
            case GameStasticsType.winTotalGold:
                stat = GetWintotalGoldString();
                break;
            case GameStasticsType.gamesWin:
                stat = GetGamesWinString();
                break;
            case GameStasticsType.winSteak:
                stat = GetWinSteakString();
                break;
            case GameStasticsType.winPercent:
                stat = GetWinPercentString();
                break;
            case GameStasticsType.battleWinRate:
                stat = GetBattlePercentString();
                break;
            case GameStasticsType.rushWinRate:
                stat = GetRushWinPercentString();
                break;
            case GameStasticsType.classicWinRate:
                stat = GetClassicWinPercentString();
                break;
            case GameStasticsType.classicRecord:
                stat = GetClassicRecordString();
                break;
            case GameStasticsType.rushRecord:
                stat = GetRushRecordString();
                break;
            case GameStasticsType.roundRecord:
                stat = GetRoundRecordString();
                break;
            case GameStasticsType.rushBestScore:
                stat = GetbestRushScoreString();
                break;
            case GameStasticsType.trainRecord:
                stat = GetTrainRecordString();
                break;
            case GameStasticsType.trainPerfectRecord:
                stat = GetTrainPerfectString();
                break;
            case GameStasticsType.missionRecord:
                stat = GetMissionRecordString();
                break;
            default:
                break;
        }
        return stat;
    }

    static string GetWintotalGoldString()
    {
        // Sums the three per-mode gold totals; winGold is not part of this sum.
        return PublicFunction.ConvertNumToScientific(classicWinGold + timeWinGold + roundWinGold);
    }

    /// <summary>
    /// Win and play totals across classic, rush and round, e.g. "(12 of 30)".
    /// </summary>
    static string GetGamesWinString()
    {
        string ret = "(" + (classicWinCount + rushWinCount + roundWinCount).ToString() +
                            " of " + (classicPlayCount + rushPlayCount + roundPlayCount).ToString() + ")";
        return ret;
    }

    static string GetWinSteakString()
    {
        string ret = winSteakCount.ToString() + "(best " + bestWinSteakCount + ")";
        return ret;
    }

    /// <summary>
    /// Zero plays gives "0%" and avoids dividing by zero. Otherwise the rate is truncated to two
    /// decimals: 12 of 30 gives 0.4, then 4000, then 40, so "40%"; 1 of 3 gives 3333, so "33.33%".
    /// </summary>
    static string GetWinPercentString()
    {
        string ret = string.Empty;

        int wins = classicPlayCount + rushPlayCount + roundPlayCount;
        if (wins == 0)
        {
            ret = "0%";

        }
        else
        {
            float percent = Mathf.Floor(classicWinCount + rushWinCount + roundWinCount) /
                                Mathf.Floor(classicPlayCount + rushPlayCount + roundPlayCount);
            int temp = Mathf.FloorToInt(percent * 10000);
            percent = Mathf.Floor(temp) / 100.0f;
            ret = percent.ToString() + "%";
        }
        return ret;
    }

    /// <summary>
    /// Round-mode win rate, truncated to two decimals the same way as GetWinPercentString.
    /// </summary>
    static string GetBattlePercentString()
    {
        string ret = string.Empty;
        if (roundPlayCount == 0)
        {
            ret = "0%";
        }
        else
        {
            float percent = Mathf.Floor(roundWinCount) /
                                Mathf.Floor(roundPlayCount);
            int temp = Mathf.FloorToInt(percent * 10000);
            percent = Mathf.Floor(temp) / 100.0f;
            ret = percent.ToString() + "%";
        }
        return ret;
    }

    /// <summary>
    /// Classic-mode win rate, truncated to two decimals the same way as GetWinPercentString.
    /// </summary>
    static string GetClassicWinPercentString()
    {
        string ret = string.Empty;
        if (classicPlayCount == 0)
        {
            ret = "0%";
        }
        else
        {
            float percent = Mathf.Floor(classicWinCount) /
                                Mathf.Floor(classicPlayCount);
            int temp = Mathf.FloorToInt(percent * 10000);
            percent = Mathf.Floor(temp) / 100.0f;
            ret = percent.ToString() + "%";
        }
        return ret;
    }

    /// <summary>
    /// Rush-mode win rate formatted with the same two-decimal truncation as the methods above.
    /// </summary>
    static string GetRushWinPercentString()
    {
        string ret = string.Empty;
        if (rushWinCount == 0)
        {
            ret = "0%";
        }
        else
        {
            float percent = Mathf.Floor(rushWinCount) /
                                Mathf.Floor(rushPlayCount);
            int temp = Mathf.FloorToInt(percent * 10000);
            percent = Mathf.Floor(temp) / 100.0f;
            ret = percent.ToString() + "%";
        }
        return ret;
    }

    static string GetClassicRecordString()
    {
        string str = "(" + classicWinCount.ToString() + " of " + classicPlayCount.ToString() + ")";
        return str;
    }

    static string GetRushRecordString()
    {
        string str = "(" + rushWinCount.ToString() + " of " + rushPlayCount.ToString() + ")";
        return str;
    }

    static string GetRoundRecordString()
    {
        string str = "(" + roundWinCount.ToString() + " of " + roundPlayCount.ToString() + ")";
        return str;
    }

    static string GetbestRushScoreString()
    {
        string str = bestRushScore.ToString();
        return str;
    }

    /// <summary>
    /// N comes from GetPassTrainingCount, so an unlocked stage without stars is not counted.
    /// </summary>
    static string GetTrainRecordString()
    {
        int passCount = GetPassTrainingCount();
        string str = "stage " + passCount;
        return str;
    }

    static string GetTrainPerfectString()
    {
        string str = GetPerfectCount().ToString();
        return str;
    }

    static string GetMissionRecordString()
    {
        // Completed missions are the total minus the uncompleted ones, e.g. 20 - 8 gives "12 of
        // 20".
        int winCount = MissionDataManager.GetMissionCount() - MissionDataManager.GetUncompleteMissionCount();
        string str = winCount + " of " + MissionDataManager.GetMissionCount();
        return str;
    }

    /// <summary>
    /// Overwrites the chosen counter and saves once at the end. A best rush score only ever rises,
    /// and a win streak goes through SetWinSteak so its best is kept.
    /// </summary>
    public static void SetStaticData(GameStasticsType type, int count)
    {
        switch (type)
        {
            case GameStasticsType.winTotalGold:
                winGold = count;
                PlayerPrefs.SetInt("winGold", winGold);
                break;
            case GameStasticsType.classicWin:
                classicWinCount = count;
                PlayerPrefs.SetInt("classicWinCount", classicWinCount);
                break;
            case GameStasticsType.rushsWin:
                rushWinCount = count;
                PlayerPrefs.SetInt("rushWinCount", rushWinCount);
                break;
            case GameStasticsType.winSteak:
                SetWinSteak(count);
                break;
            case GameStasticsType.classicRecord:
                classicPlayCount = count;
                PlayerPrefs.SetInt("classicPlayCount", classicPlayCount);
                break;
            case GameStasticsType.roundRecord:
                roundPlayCount = count;
                PlayerPrefs.SetInt("roundPlayCount", roundPlayCount);
                break;
            case GameStasticsType.roundWin:
                roundWinCount = count;
                PlayerPrefs.SetInt("roundWinCount", roundWinCount);
                break;
            case GameStasticsType.rushRecord:
                rushPlayCount = count;
                PlayerPrefs.SetInt("rushPlayCount", rushPlayCount);
                break;
            case GameStasticsType.rushBestScore:
                if (count > bestRushScore)
                {
                    bestRushScore = count;
                    PlayerPrefs.SetInt("bestRushScore", bestRushScore);
                }

                break;
            case GameStasticsType.hitEyeCounts:
                hitEyeCount = count;
                PlayerPrefs.SetInt("hitEyeCount", hitEyeCount);
                break;
            case GameStasticsType.classicWinGold:
                // Each per-mode gold total keeps a last value. A stored total more than
                // GameConfig.maxAwardOnceMulti above last is rolled back, and a count beyond that
                // bound is replaced by last. For example, last 1000, total 1500, bound 2000 and
                // count 1800 leave last at 1500 and the total at 1800.
                if (classicWinGold > lastClassicWinGold + GameConfig.maxAwardOnceMulti)
                {
                    classicWinGold = lastClassicWinGold;
                }

                if (count > lastClassicWinGold + GameConfig.maxAwardOnceMulti)
                {
                    count = lastClassicWinGold;
                }

                lastClassicWinGold = classicWinGold;
                classicWinGold = count;
                PlayerPrefs.SetInt("classicWinGold", classicWinGold);
                PlayerPrefs.SetInt("lastClassicWinGold", lastClassicWinGold);
                break;
            case GameStasticsType.timeWinGold:
                // Same rule as the classic gold case, applied to the time-mode totals.
                if (timeWinGold > lastTimeWinGold + GameConfig.maxAwardOnceMulti)
                {
                    timeWinGold = lastTimeWinGold;
                }

                if (count > lastTimeWinGold + GameConfig.maxAwardOnceMulti)
                {
                    count = lastTimeWinGold;
                }

                lastTimeWinGold = timeWinGold;
                timeWinGold = count;
                PlayerPrefs.SetInt("timeWinGold", timeWinGold);
                PlayerPrefs.SetInt("lastTimeWinGold", lastTimeWinGold);
                break;
            case GameStasticsType.roundWinGold:
                // Same rule as the classic gold case, applied to the round-mode totals.
                if (roundWinGold > lastRoundWinGold + GameConfig.maxAwardOnceMulti)
                {
                    roundWinGold = lastRoundWinGold;
                }

                if (count > lastRoundWinGold + GameConfig.maxAwardOnceMulti)
                {
                    count = lastRoundWinGold;
                }

                lastRoundWinGold = roundWinGold;
                roundWinGold = count;
                PlayerPrefs.SetInt("roundWinGold", roundWinGold);
                PlayerPrefs.SetInt("lastRoundWinGold", lastRoundWinGold);
                break;
            default:
                break;
        }
        PlayerPrefs.Save();
    }

    /// <summary>
    /// Stores and saves the value locally before sending "uus".
    /// </summary>
    public static void SetStaticDataToServer(GameStasticsType type, int count)
    {
        SetStaticData(type, count);
        NetManager.GetInstance().SendMsgToWs("uus", null, null, 30f);
    }

    /// <summary>
    /// Sets the current streak and raises the best streak when it is exceeded; both keys are saved.
    /// </summary>
    static void SetWinSteak(int count)
    {
        winSteakCount = count;
        if (winSteakCount > bestWinSteakCount)
        {
            bestWinSteakCount = winSteakCount;
        }
        PlayerPrefs.SetInt("bestWinSteakCount", bestWinSteakCount);
        PlayerPrefs.SetInt("winSteakCount", winSteakCount);
        PlayerPrefs.Save();
    }

    /// <summary>
    /// Sets the best streak directly, so it can also lower it.
    /// </summary>
    public static void SetBestWinSteak(int value)
    {
        bestWinSteakCount = value;
        PlayerPrefs.SetInt("bestWinSteakCount", bestWinSteakCount);
        PlayerPrefs.Save();
    }

    /// <summary>
    /// Every statistic defaults to 0 when no key has been saved.
    /// </summary>
    private static void LoadStasticsData()
    {
        winGold = PlayerPrefs.GetInt("winGold", 0);
        classicWinCount = PlayerPrefs.GetInt("classicWinCount", 0);
        rushWinCount = PlayerPrefs.GetInt("rushWinCount", 0);
        classicPlayCount = PlayerPrefs.GetInt("classicPlayCount", 0);
        rushPlayCount = PlayerPrefs.GetInt("rushPlayCount", 0);
        bestRushScore = PlayerPrefs.GetInt("bestRushScore", 0);
        roundWinCount = PlayerPrefs.GetInt("roundWinCount", 0);
        roundPlayCount = PlayerPrefs.GetInt("roundPlayCount", 0);
        bestWinSteakCount = PlayerPrefs.GetInt("bestWinSteakCount", 0);
        winSteakCount = PlayerPrefs.GetInt("winSteakCount", 0);
        hitEyeCount = PlayerPrefs.GetInt("hitEyeCount", 0);
        classicWinGold = PlayerPrefs.GetInt("classicWinGold", 0);
        lastClassicWinGold = PlayerPrefs.GetInt("lastClassicWinGold", 0);
        roundWinGold = PlayerPrefs.GetInt("roundWinGold", 0);
        lastRoundWinGold = PlayerPrefs.GetInt("lastRoundWinGold", 0);
        timeWinGold = PlayerPrefs.GetInt("timeWinGold", 0);
        lastTimeWinGold = PlayerPrefs.GetInt("lastTimeWinGold", 0);
    }

    /// <summary>
    /// An instance method, unlike the rest, so it needs a component instance. It acts only while no
    /// baseline is stored: a total under 100000000 becomes the baseline; a larger one is zeroed
    /// with fewer than 180 classic plays and accepted otherwise. A total of 0 leaves the baseline
    /// at 0, so it runs again next time.
    /// </summary>
    public void AdjustClassicWinGold()
    {
        if (lastClassicWinGold == 0)
        {
            if (classicWinGold < 100000000)
            {
                lastClassicWinGold = classicWinGold;
                PlayerPrefs.SetInt("lastClassicWinGold", lastClassicWinGold);
            }
            else if (classicPlayCount < 180)
            {
                classicWinGold = 0;
                PlayerPrefs.SetInt("classicWinGold", classicWinGold);
            }
            else
            {
                lastClassicWinGold = classicWinGold;
                PlayerPrefs.SetInt("lastClassicWinGold", lastClassicWinGold);
            }
            PlayerPrefs.Save();
        }
    }

    /// <summary>
    /// Same baseline rules as AdjustClassicWinGold for the time-mode gold, using rushPlayCount as
    /// the play threshold.
    /// </summary>
    public void AdjustTimeWinGold()
    {
        if (lastTimeWinGold == 0)
        {
            if (timeWinGold < 100000000)
            {
                lastTimeWinGold = timeWinGold;
                PlayerPrefs.SetInt("lastTimeWinGold", lastTimeWinGold);
            }
            else if (rushPlayCount < 180)
            {
                timeWinGold = 0;
                PlayerPrefs.SetInt("timeWinGold", timeWinGold);
            }
            else
            {
                lastTimeWinGold = timeWinGold;
                PlayerPrefs.SetInt("lastTimeWinGold", lastTimeWinGold);
            }
            PlayerPrefs.Save();
        }
    }

    /// <summary>
    /// Same baseline pattern as AdjustClassicWinGold, applied to the round-mode gold fields.
    /// </summary>
    public void AdjustRoundWinGold()
    {
        if (lastRoundWinGold == 0)
        {
            if (roundWinGold < 100000000)
            {
                lastRoundWinGold = roundWinGold;
                PlayerPrefs.SetInt("lastRoundWinGold", lastRoundWinGold);
            }
            else if (classicPlayCount < 180)
            {
                roundWinGold = 0;
                PlayerPrefs.SetInt("roundWinGold", roundWinGold);
            }
            else
            {
                lastRoundWinGold = roundWinGold;
                PlayerPrefs.SetInt("lastRoundWinGold", lastRoundWinGold);
            }
            PlayerPrefs.Save();
        }
    }

    /// <summary>
    /// Pairs the two lists by index up to the shorter length. Award types other than gold, diamond
    /// and strength are skipped, and the success results are not checked. Gold and diamond awards
    /// are added to the pending offline amounts by the default argument.
    /// </summary>
    public static void ReceiveAwards(List<AwardType> awtypes, List<int> awards)
    {
        int pairCount = awtypes.Count;
        if (awards.Count < pairCount)
        {
            pairCount = awards.Count;
        }

        for (int i = 0; i < pairCount; i++)
        {
            if (awtypes[i] == AwardType.gold)
            {
                ChangeGold(awards[i]);
            }
            else if (awtypes[i] == AwardType.diamond)
            {
                ChangeDiamond(awards[i]);
            }
            else if (awtypes[i] == AwardType.strength)
            {
                ChangeStrenth(awards[i]);
            }
        }
    }

    public static void FinishRushGuid()
    {
        isGuidRush = 1;
        PlayerPrefs.SetInt("isGuidRush", isGuidRush);
        PlayerPrefs.Save();
    }

    /// <summary>
    /// Rush progress values set here are 1 from CheckRushUnlock, 2 from UnlockRushGuid and 3 from
    /// PlayRushGuid.
    /// </summary>
    public static void UnlockRushGuid()
    {
        isUnlockRush = 2;
        PlayerPrefs.SetInt("isUnlockRush", isUnlockRush);
        PlayerPrefs.Save();
    }

    public static void PlayRushGuid()
    {
        isUnlockRush = 3;
        PlayerPrefs.SetInt("isUnlockRush", isUnlockRush);
        PlayerPrefs.Save();
    }

    public static void FinishClassicGuid()
    {
        isGuidClassic = 1;
        PlayerPrefs.SetInt("isGuidClassic", isGuidClassic);
        PlayerPrefs.Save();
    }

    /// <summary>
    /// Classic progress values follow the same 1, 2, 3 sequence as rush, with 1 coming from
    /// CheckClassicUnlock.
    /// </summary>
    public static void UnlockClassicGuid()
    {
        isUnlockClassic = 2;
        PlayerPrefs.SetInt("isUnlockClassic", isUnlockClassic);
        PlayerPrefs.Save();
    }

    public static void PlayClassicGuid()
    {
        isUnlockClassic = 3;
        PlayerPrefs.SetInt("isUnlockClassic", isUnlockClassic);
        PlayerPrefs.Save();
    }

    /// <summary>
    /// Battle progress values are 1, 2 and 3, set by FinishBatttleGuid, UnlockBatttleGuid and
    /// PlayBatttleGuid.
    /// </summary>
    public static void FinishBatttleGuid()
    {
        isUnlockBattle = 1;
        PlayerPrefs.SetInt("isUnlockBattle", isUnlockBattle);
        PlayerPrefs.Save();
    }

    public static void UnlockBatttleGuid()
    {
        isUnlockBattle = 2;
        PlayerPrefs.SetInt("isUnlockBattle", isUnlockBattle);
        PlayerPrefs.Save();
    }

    public static void PlayBatttleGuid()
    {
        isUnlockBattle = 3;
        PlayerPrefs.SetInt("isUnlockBattle", isUnlockBattle);
        PlayerPrefs.Save();
    }

    public static void FinishSetFlag()
    {
        isSetFlag = 1;
        PlayerPrefs.SetInt("isSetFlag", isSetFlag);
        PlayerPrefs.Save();
    }

    public static void FinishSinglePrize()
    {
        isSinglePrize = 1;
        PlayerPrefs.SetInt("isSinglePrize", isSinglePrize);
        PlayerPrefs.Save();
    }

    public static void FinishChallengeGuid()
    {
        isGuidChallenge = 1;
        PlayerPrefs.SetInt("isGuidChallenge", isGuidChallenge);
        PlayerPrefs.Save();
    }

    public static void RemoveAdv()
    {
        isAdvOn = 0;
        PlayerPrefs.SetInt("isAdvOn", isAdvOn);
        PlayerPrefs.Save();
    }

    public static void SetAdvStatus(int value)
    {
        isAdvOn = value;
        PlayerPrefs.SetInt("isAdvOn", isAdvOn);
        PlayerPrefs.Save();
    }

    /// <summary>
    /// Writes the key without Save, so it is flushed by the next PlayerPrefs.Save elsewhere.
    /// </summary>
    public static void SetPropsOfflineChange(int value)
    {
        propsOfflineChanged = value;
        PlayerPrefs.SetInt("propsOfflineChanged", propsOfflineChanged);
    }

    /// <summary>
    /// If the adjusted count would fall below zero, it returns false and skips saving and sending.
    /// Otherwise the list is saved and sent with "upr".
    /// </summary>
    public static bool ChangeProp(GamePropType type, int count)
    {
        propCounts[(int)type - 1] += count;
        if (propCounts[(int)type - 1] < 0)
        {
            propCounts[(int)type - 1] = 0;
            return false;
        }
        PlayerPrefsX.SetIntList("propCounts", propCounts);
        // The result of SendOfflineDataToWs decides the pending flag: 0 after a successful send, 1
        // after a failed one.
        if (NetManager.GetInstance().SendOfflineDataToWs("upr", null, null, 30f))
        {
            SetPropsOfflineChange(0);
        }
        else
        {
            SetPropsOfflineChange(1);
        }
        return true;
    }

    /// <summary>
    /// Same change and check as ChangeProp, but with no send and no change to propsOfflineChanged.
    /// </summary>
    public static bool ChangePropOffline(GamePropType type, int count)
    {
        propCounts[(int)type - 1] += count;
        if (propCounts[(int)type - 1] < 0)
        {
            propCounts[(int)type - 1] = 0;
            return false;
        }
        PlayerPrefsX.SetIntList("propCounts", propCounts);

        return true;
    }

    public static int GetPropCount(GamePropType type)
    {
        return propCounts[(int)type - 1];
    }

    /// <summary>
    /// Bullseye costs 20, nowind 10 and any other prop 8.
    /// </summary>
    public static int GetPropPrice(GamePropType type)
    {
        if (type == GamePropType.bullseye)
        {
            return 20;
        }
        else if (type == GamePropType.nowind)
        {
            return 10;
        }
        else
        {
            return 8;
        }
    }

    /// <summary>
    /// Bullseye allows 1 and every other prop 2.
    /// </summary>
    public static int GetPropLimit(GamePropType type)
    {
        if (type == GamePropType.bullseye)
        {
            return 1;
        }
        else
        {
            return 2;
        }
    }

    /// <summary>
    /// Requires a finished reload, finished init and no reconnect in progress. Then it is true once
    /// the training unlock pointer is past stage 6 or more than 3 multiplayer games have been
    /// played.
    /// </summary>
    public static bool IsShowNative()
    {
        if (isReloadOver && isGameInit && !NetManager.GetInstance().isReconnecting)
        {
            if (unlockTrainLevel > 6)
            {
                return true;
            }
            if (GetMultiPlayCount() > 3)
            {
                return true;
            }
        }

        return false;
    }

    public static void GuidTraingingOver()
    {
        isGuidTraining = 1;
        PlayerPrefs.SetInt("isGuidTraining", isGuidTraining);
        PlayerPrefs.Save();
    }

    public static void NewSign()
    {
        signCount++;
        PlayerPrefs.SetInt("signCount", signCount);
        PlayerPrefs.Save();
    }

    /// <summary>
    /// Does not call Save, so the count is flushed only by a later Save elsewhere.
    /// </summary>
    public static void NewVideo()
    {
        videoCount++;
        PlayerPrefs.SetInt("videoCount", videoCount);
    }

    /// <summary>
    /// The unlock pointer is the highest unlocked stage. If that stage has no stars it is not yet
    /// passed, so unlock 5 with stage 5 at 0 stars gives 4.
    /// </summary>
    public static int GetPassTrainingCount()
    {
        if (TrainStar[unlockTrainLevel - 1] == 0)
        {
            return unlockTrainLevel - 1;
        }
        else
        {
            return unlockTrainLevel;
        }
    }

    /// <summary>
    /// At pointer 300 or 360 with that stage starred, the pointer moves one stage ahead in memory
    /// only, without saving.
    /// </summary>
    private static void CheckNewUnlockTrain()
    {
        if (unlockTrainLevel == 300 || unlockTrainLevel == 360)
        {
            if (TrainStar[unlockTrainLevel - 1] > 0)
            {
                unlockTrainLevel++;
            }
        }
    }

    /// <summary>
    /// Status values: 0 is locked, 1 is set by SetMutiStageUnlock and 2 by
    /// SetMutiStageUnlockNoticed; this test accepts both 1 and 2.
    /// </summary>
    public static bool IsMutiStageUnlock(int stage)
    {
        if (unlockStageStatus[stage - 1] >= 1)
        {
            return true;
        }
        return false;
    }

    public static bool IsMutiStageUnlockNotNotice(int stage)
    {
        if (unlockStageStatus[stage - 1] == 1)
        {
            return true;
        }
        return false;
    }

    public static bool IsMutiStageUnlockNoticed(int stage)
    {
        if (unlockStageStatus[stage - 1] == 2)
        {
            return true;
        }
        return false;
    }

    /// <summary>
    /// Marks the stage 2, writes the list, bumps the league version and sends "utp".
    /// </summary>
    public static void SetMutiStageUnlockNoticed(int stage)
    {
        unlockStageStatus[stage - 1] = 2;
        PlayerPrefsX.SetIntList("UnlockStageStatus", unlockStageStatus);
        GameDataManager.AddLeagueVersion();
        NetManager.GetInstance().SendMsgToWs("utp", null, null, 15f);
    }

    /// <summary>
    /// Marks the stage 1 and writes the list, with no version bump and no send.
    /// </summary>
    public static void SetMutiStageUnlock(int stage)
    {
        unlockStageStatus[stage - 1] = 1;
        PlayerPrefsX.SetIntList("UnlockStageStatus", unlockStageStatus);
    }

    /// <summary>
    /// Each entry is set to 2, but for stages after the first SetMutiStageUnlock then sets it to 1.
    /// Stage 1 ends at 2 and the others at 1. Each later stage also unlocks its gift, bumps the
    /// purchase record version and sends one "uir".
    /// </summary>
    public static void UnlockAllMultiStage()
    {
        for (int i = 0; i < unlockStageStatus.Count; i++)
        {
            unlockStageStatus[i] = 2;
            if (i > 0)
            {
                SetMutiStageUnlock(i + 1);
                GameSDKManager.GetInstance().GetIapIns().UnlockNewStageGift(i + 1);
                GameSDKManager.GetInstance().GetIapIns().AddIapRecVersion();
                NetManager.GetInstance().SendMsgToWs("uir", null, null, 20f, 0);
            }
        }
        PlayRushGuid();
        PlayClassicGuid();
        PlayerPrefsX.SetIntList("UnlockStageStatus", unlockStageStatus);
    }

    /// <summary>
    /// Pads the saved list to the round count. It counts leading stages whose unlockTrophy is at or
    /// below the total, stopping at the first that is not met. With a total of 250 and thresholds
    /// 0, 100 and 300, unlockCount is 2 and statuses become [2, 1, 0]; a status already at 2 stays
    /// 2.
    /// </summary>
    public static void InitBitmapUnlockStage()
    {
        unlockStageStatus = PlayerPrefsX.GetIntList("UnlockStageStatus");
        int addCount = RoundDataManager.GetRoundDatas().Count - unlockStageStatus.Count;
        if (addCount > 0)
        {
            for (int i = 0; i < addCount; i++)
            {
                unlockStageStatus.Add(0);
            }
        }

        int unlockCount = 0;
        for (int i = 0; i < RoundDataManager.GetRoundDatas().Count; i++)
        {
            if (GetTotalTrophy() < GetMultiStageTrophyData(i + 1).unlockTrophy)
            {
                break;
            }
            else
            {
                unlockCount++;
            }
        }
        for (int i = 0; i < unlockCount; i++)
        {
            if (i == 0)
            {
                unlockStageStatus[i] = 2;
            }
            else if (unlockStageStatus[i] == 0)
            {
                unlockStageStatus[i] = 1;
            }
        }
        PlayerPrefsX.SetIntList("UnlockStageStatus", unlockStageStatus);
    }

    /// <summary>
    /// Finds the first stage with status 0 using a 1-based i; if every stage is unlocked it returns
    /// false. If the trophies meet that stage's threshold, it marks the stage 1, unlocks its gift,
    /// bumps the purchase record version and sends "uir". At most one stage opens per call.
    /// </summary>
    public static bool CheckNewStageUnlock()
    {
        int i = 1;
        int totoalTrophy = GetTotalTrophy();
        while (i <= unlockStageStatus.Count)
        {
            if (unlockStageStatus[i - 1] >= 1)
            {
                i++;
            }
            else
            {
                break;
            }
        }
        if (i > unlockStageStatus.Count)
        {
            return false;
        }
        if (totoalTrophy >= GetMultiStageTrophyData(i).unlockTrophy)
        {
            SetMutiStageUnlock(i);  
            GameSDKManager.GetInstance().GetIapIns().UnlockNewStageGift(i);
            GameSDKManager.GetInstance().GetIapIns().AddIapRecVersion();
            NetManager.GetInstance().SendMsgToWs("uir", null, null, 20f, 0);
            return true;
        }
        return false;
    }

    /// <summary>
    /// Zero-based index of the first locked stage, e.g. [2, 1, 0, 0] gives 2; if no stage is locked
    /// it returns the list size.
    /// </summary>
    public static int GetMultiStage()
    {
        for (int i = 0; i < unlockStageStatus.Count; i++)
        {
            if (unlockStageStatus[i] == 0)
            {
                return i;
            }
        }
        return unlockStageStatus.Count;
    }

    public static void SetLeagueVersion(int value)
    {
        leagueVersion = value;
        PlayerPrefs.SetInt("leagueVersion", leagueVersion);
        PlayerPrefs.Save();
    }

    public static void AddLeagueVersion()
    {
        leagueVersion++;
        PlayerPrefs.SetInt("leagueVersion", leagueVersion);
        PlayerPrefs.Save();
    }

    /// <summary>
    /// Needs multiTrophys from LoadLocalData and the table from ReadConf. A shorter list is padded
    /// with zeros and saved, a longer one is left alone, and stage statuses are then rebuilt from
    /// the total.
    /// </summary>
    public static void LoadMultiTrophy()
    {
        leagueVersion = PlayerPrefs.GetInt("leagueVersion", 1);
        if (multiTrophys.Count < trophyStageDatas.Count)
        {
            int addCount = trophyStageDatas.Count - multiTrophys.Count;
            for (int i = 0; i < addCount; i++)
            {
                multiTrophys.Add(0);
            }
            PlayerPrefsX.SetIntList("MultiTrophys", multiTrophys);
        }
        InitBitmapUnlockStage();
    }

    /// <summary>
    /// Copies the first multiTrophys.Count server values and ignores any extra. A shorter server
    /// list logs an error and changes nothing.
    /// </summary>
    public static void SetMultiTrophy(List<int> trophies)
    {
        if (multiTrophys.Count <= trophies.Count)
        {
            for (int i = 0; i < multiTrophys.Count; i++)
            {
                multiTrophys[i] = trophies[i];
            }
            PlayerPrefsX.SetIntList("MultiTrophys", multiTrophys);
        }
        else
        {
            Debug.LogError("SetMultiTrophy failed!");
        }
    }

    /// <summary>
    /// Same copy rule as SetMultiTrophy, applied to the stage unlock statuses.
    /// </summary>
    public static void SetMultiUnlockStatus(List<int> status)
    {
        if (unlockStageStatus.Count <= status.Count)
        {
            for (int i = 0; i < unlockStageStatus.Count; i++)
            {
                unlockStageStatus[i] = status[i];
            }
            PlayerPrefsX.SetIntList("UnlockStageStatus", unlockStageStatus);
        }
        else
        {
            Debug.LogError("SetMultiTrophy failed!");
        }
    }

    /// <summary>
    /// The best value only rises and is capped at the sum of the stage maxima; for example, best
    /// 400, new 520 and max 500 give 500. On release platforms the score is submitted with type 0.
    /// </summary>
    public static void CheckUpgradeBestTrophy(int newTrophy)
    {
        if (bestTrophy < newTrophy)
        {
            bestTrophy = newTrophy;
            int maxTrophy = GetMultiMaxTrophy();
            if (bestTrophy > maxTrophy)
            {
                bestTrophy = maxTrophy;
            }
            PlayerPrefs.SetInt("bestTrophy", bestTrophy);
            PlayerPrefs.Save();

            //ggp
            if (GameConfig.platformType == PlatformType.andirodRelease || GameConfig.platformType == PlatformType.iosRelease)
            {
                int type = 0;       
                GameSDKManager.s_instance.BeginSumbitGGPScoreProc(bestTrophy, type);
            }
           
        }
    }

    /// <summary>
    /// A stage outside 1..Count logs an error and returns stage 1's data instead of throwing; an
    /// empty table still throws.
    /// </summary>
    public static MultiStageTrophy GetMultiStageTrophyData(int stage)
    {
        if (stage < 1 || stage > trophyStageDatas.Count)
        {
            Debug.LogError("stage:" + stage + " is not exist!");
            return GameDataManager.trophyStageDatas[0];
        }
        return GameDataManager.trophyStageDatas[stage - 1];
    }

    public static int GetMultiMaxTrophy()
    {
        int total = 0;
        for (int i = 0; i < trophyStageDatas.Count; i++)
        {
            total += trophyStageDatas[i].maxTrophy;
        }
        return total;
    }

    /// <summary>
    /// Caches the stage's trophies in multiCatch, then takes loseTrophy off at once with a floor of
    /// 0, saves and sends "utp". ChangeMultiTrophy reads multiCatch, so this call must come first
    /// for the same stage.
    /// </summary>
    public static void DeducteMultiTrophy(int lev)
    {
        multiCatch = multiTrophys[lev - 1];
        multiTrophys[lev - 1] -= trophyStageDatas[lev - 1].loseTrophy;
        if (multiTrophys[lev - 1] < 0)
        {
            multiTrophys[lev - 1] = 0;
        }
        PlayerPrefsX.SetIntList("MultiTrophys", multiTrophys);

        NetManager.GetInstance().SendMsgToWs("utp", null, null, 15f);
    }

    /// <summary>
    /// Settles from the cached value. With 120 cached, lose 20, win 30 and max 200: a draw restores
    /// 120, a win gives 150 capped at 200, and a loss keeps the deducted 100.
    /// </summary>
    public static void ChangeMultiTrophy(int lev, GameResult result)
    {
        if (result == GameResult.draw)
        {
            multiTrophys[lev - 1] = multiCatch;
        }
        else if (result == GameResult.win)
        {
            multiTrophys[lev - 1] = multiCatch + trophyStageDatas[lev - 1].winTrophy;
            if (multiTrophys[lev - 1] >= trophyStageDatas[lev - 1].maxTrophy)
            {
                multiTrophys[lev - 1] = trophyStageDatas[lev - 1].maxTrophy;
            }
            CheckUpgradeBestTrophy(GetTotalTrophy());
        }
        else
        {
            if (multiTrophys[lev - 1] < 0)
            {
                multiTrophys[lev - 1] = 0;
            }
        }
        
        PlayerPrefsX.SetIntList("MultiTrophys", multiTrophys);
        // The unlock checks run after the new trophies are stored, so they see the updated total.
        CheckNewStageUnlock();
        CheckRushUnlock();
        CheckClassicUnlock();
        GameDataManager.AddLeagueVersion();
        NetManager.GetInstance().SendMsgToWs("utp", null, null, 15f);
    }

    /// <summary>
    /// Moves rush from 0 to 1 once the trophy total reaches GameConfig.rushUnlock; later values are
    /// never touched here.
    /// </summary>
    private static void CheckRushUnlock()
    {
        if (isUnlockRush == 0 && GetMultiTotalTrophy() >= GameConfig.rushUnlock)
        {
            isUnlockRush = 1;
            PlayerPrefs.SetInt("isUnlockRush", isUnlockRush);
            PlayerPrefs.Save();
            return;
        }

    }

    private static void CheckClassicUnlock()
    {
        if (isUnlockClassic == 0 && GetMultiTotalTrophy() >= GameConfig.classicUnlock)
        {
            isUnlockClassic = 1;
            PlayerPrefs.SetInt("isUnlockClassic", isUnlockClassic);
            PlayerPrefs.Save();
            return;
        }
    }

    public static int GetMultiTrophy(int lev)
    {
        return multiTrophys[lev - 1];
    }

    public static int GetMultiTrophyCount()
    {
        return multiTrophys.Count;
    }

    public static int GetMultiTotalTrophy()
    {
        int total = 0;
        for (int i = 0; i < multiTrophys.Count; i++)
        {
            total += multiTrophys[i];
        }
        return total;
    }

    public static int GetTotalTrophy()
    {
        return GetMultiTotalTrophy();
    }

    public static int GetMultiPlayCount()
    {
        return classicPlayCount + roundPlayCount + rushPlayCount;
    }

    /// <summary>
    /// Uses the SDK profile name and falls back to the display id when that name is empty or null.
    /// </summary>
    public static string GetPlayerName()
    {
        if (GameSDKManager.s_instance.GetGameSelfInfo().name == string.Empty ||
            GameSDKManager.s_instance.GetGameSelfInfo().name == null)
        {
            return showUserId;
        }
        return GameSDKManager.s_instance.GetGameSelfInfo().name;
    }

    /// <summary>
    /// Reward multipliers are 1.0, or 1.1 for 2 stars and 1.4 for 3, times the equipment bonus. The
    /// result is floored, cut down to a multiple of 5 and doubled during the double sale. For
    /// example, reward 50, 3 stars and bonus 1.2 give about 84, then 80, then 160 when doubled.
    /// </summary>
    public static int GetTrainStageAward(int stage, int star)
    {
        GameLevData gameLevData = GameDataManager.GetTrainLevData(stage);
        float RewardCoeffi = 1.0f;
        if (star == 2)
        {
            RewardCoeffi = 1.1f;
        }
        else if (star == 3)
        {
            RewardCoeffi = 1.4f;
        }

        int ret = Mathf.FloorToInt(gameLevData.reward * RewardCoeffi * EquipDataManager.GetPropAdd(PropType.bounds));
        ret -= ret % 5;

        if (GameSDKManager.GetInstance().GetIapIns().IsDoubleSaled())
        {
            ret *= 2;
        }

        return ret;
    }

    public static bool IsTrainStageHasChest(int stage)
    {
        // True only for a stage that has a chest id and whose chest has not been opened since the
        // last weekly reset.
        if (GetTrainLevData(stage).chestid > 0 && trainChestStatus[stage - 1] == 0)
        {
            return true;
        }
        return false;
    }

    public static bool IsChestTrainStage(int stage)
    {
        // Ignores whether the chest was opened; it only requires online play to be available and
        // the stage to have a chest id.
        if (!NetManager.GetInstance().CanPlayOnline())
        {
            return false;
        }

        if (GetTrainLevData(stage).chestid > 0)
        {
            return true;
        }
        return false;
    }

    public static int GetTotalWinGold()
    {
        return classicWinGold + timeWinGold + roundWinGold;
    }

    public static int GetMultiWinCount()
    {
        return classicWinCount + rushWinCount + roundWinCount;
    }

    public static void SumbitTrainGGPScore()
    {
        // Submits the value before the increment, with type 1 on release platforms only, then
        // increments and saves it on every platform.
        if (GameConfig.platformType == PlatformType.andirodRelease || GameConfig.platformType == PlatformType.iosRelease)
        {
            int type = 1;
            GameSDKManager.s_instance.BeginSumbitGGPScoreProc(bestTrainBP, type);
        }
        bestTrainBP++;
        PlayerPrefs.SetInt("bestTrainBP", bestTrainBP);
        PlayerPrefs.Save();
    }

    public static void SetTrainBestScore(int score)
    {
        bestTrainBP = score;
        PlayerPrefs.SetInt("bestTrainBP", bestTrainBP);
        PlayerPrefs.Save();
    }

    public static void SetEquipmentGuid()
    {
        isGuidEquipment = 1;
        PlayerPrefs.SetInt("isGuidEquipment", isGuidEquipment);
        PlayerPrefs.Save();
    }

    public static void SetEquipmentChangeGuid()
    {
        isGuidEquipment = 2;
        PlayerPrefs.SetInt("isGuidEquipment", isGuidEquipment);
        PlayerPrefs.Save();
    }


    /// <summary>
    /// The server value plus any pending offline delta; for example, 500 plus 120 pending gives
    /// 620. A nonzero delta is cleared and "sgd" sends the merged value. The safe pair is redrawn
    /// either way.
    /// </summary>
    public static void SetGold(int coin)
    {
        gold = coin;
        if (offlineGoldChange != 0)
        {
            gold += offlineGoldChange;
            offlineGoldChange = 0;
            PlayerPrefs.SetInt("offlineGoldChange", offlineGoldChange);
            NetManager.GetInstance().SendMsgToWs("sgd", null, null, 30f);
        }
        ValueSafeDeal(gold, ref safeGold, ref randGold);
        PlayerPrefs.SetInt("GameGold", gold);
        PlayerPrefs.Save();
    }

    /// <summary>
    /// Same merge of the server value and the pending delta as SetGold for diamonds, sending "sdm"
    /// when a delta was pending.
    /// </summary>
    public static void SetDiamond(int dima)
    {
        diamond = dima; 
        if (offlineDiamondChange != 0)
        {
            diamond += offlineDiamondChange;
            offlineDiamondChange = 0;
            PlayerPrefs.SetInt("offlineDiamondChange", offlineDiamondChange);
            NetManager.GetInstance().SendMsgToWs("sdm", null, null, 30f);
        }
        ValueSafeDeal(diamond, ref safeDiamond, ref randDiamond);
        PlayerPrefs.SetInt("GameDiamond", diamond);
        PlayerPrefs.Save();
    }

    /// <summary>
    /// Sets exp without recomputing the level; SetLev sets the level separately.
    /// </summary>
    public static void SetExp(int value)
    {
        exp = value;
        PlayerPrefs.SetInt("GameExp", exp);
        PlayerPrefs.Save();
    }

    public static void SetLev(int level)
    {
        lev = level;
        PlayerPrefs.SetInt("GameLev", lev);
        PlayerPrefs.Save();
    }

    public static void SetStamina(int value)
    {
        strenth = value;
        PlayerPrefs.SetInt("GameStrenth", strenth);
        PlayerPrefs.Save();
    }

    /// <summary>
    /// No range check and no send; it always returns true.
    /// </summary>
    public static bool SetProp(GamePropType type, int value)
    {
        propCounts[(int)type - 1] = value;
        PlayerPrefsX.SetIntList("propCounts", propCounts);
        return true;
    }

    #region version control
    /// <summary>
    /// Sets five version counters to 1, across achievements, league, purchase records, training and
    /// heads.
    /// </summary>
    public static void ResetDataVersion()
    {
        AchievementDataManager.SetAchieveVersion(1);
        GameDataManager.SetLeagueVersion(1);
        GameSDKManager.GetInstance().GetIapIns().SetIapRecVersion(1);
        GameDataManager.SetTrainVersion(1);
        HeadManager.SetHeadVersion(1);
    }

    public static void CheckMacUpdate(string identification)
    {
        // Replaces the stored identification whenever it differs from the given one.
        if (macaddr != identification)
        {
            SetMacAddr(identification);
        }
    }

    public static void CheckNewMac(string identification)
    {
        // Stores the identification only when none has been saved yet.
        if (macaddr == string.Empty)
        {
            SetMacAddr(identification);
        }
    }

    public static void SetMacAddr(string identification)
    {
        macaddr = identification;
        PlayerPrefs.SetString("identification", macaddr);
        PlayerPrefs.Save();
    }
    #endregion

    #region train
    /// <summary>
    /// These arrays are indexed by stage - 1, sized to totalTrainLevel by LoadTrainData, and null
    /// before that.
    /// </summary>
    public static int[] TrainHistoryRecord;
    public static int[] TrainStar;
    public static int[] trainChestStatus;
    /// <summary>
    /// Holds DateTime.Now.ToString() from the last weekly chest reset.
    /// </summary>
    public static string trainChestStartTime;
    #endregion

    #region new train data
    /// <summary>
    /// Filled by ReadConf; index stage - 1 holds that stage's data.
    /// </summary>
    private static List<GameLevData> trainLevDatas = new List<GameLevData>();
    public static int isGuidTraining = 0;

    public static int totalTrainLevel = 0;
    /// <summary>
    /// 1-based highest unlocked stage, read and written under "UnlockTrainLev".
    /// </summary>
    private static int unlockTrainLevel = 1; // unlocked level
    /// <summary>
    /// Read by GetGameLevData when the mode is train.
    /// </summary>
    public static int curTrainLevel = 1;  // current level
    public static bool isTrainNewPass = false;

    public static bool isNewTraining = false;

    public static int trainVersion = 1;

    public static int trainPerfCountRecv = 0; // recv perfect count

    #endregion

    #region statistics
    public static int winGold;
    public static int classicWinCount;
    public static int rushWinCount;
    public static int classicPlayCount;
    public static int rushPlayCount;
    public static int roundWinCount;
    public static int roundPlayCount;
    public static int winSteakCount;
    public static int bestWinSteakCount;
    public static int bestRushScore;
    public static int hitEyeCount;
    /// <summary>
    /// Each mode's gold total is paired with a last value that SetStaticData and the Adjust methods
    /// compare against.
    /// </summary>
    public static int classicWinGold;
    public static int lastClassicWinGold;
    public static int timeWinGold;
    public static int lastTimeWinGold;
    public static int roundWinGold;
    public static int lastRoundWinGold;
    public static int videoCount;
    public static int signCount;
    public static int gameFailedTime;
    #endregion

    // multi stage data
    private static List<MultiStageTrophy> trophyStageDatas = new List<MultiStageTrophy>();
    /// <summary>
    /// Trophy count per multiplayer stage, indexed by stage - 1 and saved as "MultiTrophys".
    /// </summary>
    private static List<int> multiTrophys = new List<int>();
    /// <summary>
    /// Trophies held before DeducteMultiTrophy's deduction, used by ChangeMultiTrophy to settle.
    /// </summary>
    static int multiCatch = 0;
    /// <summary>
    /// One status per round stage, built by InitBitmapUnlockStage and saved as "UnlockStageStatus".
    /// </summary>
    public static List<int> unlockStageStatus;

    public static int isPassCourse = 0;
    public static int lastTrophy = 0;
    public static int bestTrophy = 0;
    public static int leagueVersion = 1;


    public static int isGuidClassic = 0; // open classic tip 
    public static int isGuidChallenge = 0; // open coliseom tip

    public static int isGuidRush = 0;  // open rush tip

    public static int isSetFlag = 0; // open arround buoy tip
    public static int isSinglePrize = 0; // first open draw prize

    public static int isUnlockBattle = 0; // unlock battle
    public static int isUnlockRush = 0; // unlock rush
    public static int isUnlockClassic = 0; // unlock classic

    public static int bestTrainBP = 0; // train best BP

    public static int isGuidEquipment = 0; // equipment guid
    public static bool isGoneEquipShop = false; // gone equipshop to charge Equipment
}
