/*
 * Keeps the game's chest state in one lazily created instance. It reads the chest table, groups
 * chest ids by type, and restores the four timed chest slots, the sign-chest stock and several
 * counters from PlayerPrefs, saving each change straight back. Callers must run ReadConf, then
 * LoadLocalData, then CheckAfterInit: grouping reads the table, and award generation needs the
 * list that LoadLocalData creates. Opening a chest fills the shared chestAwards list with random
 * counts and equipment draws; that list is then granted, copied into transaction data, or replaced
 * from JSON. Other helpers roll values from 1 to 6 for multi chests and build sprite paths and
 * gold-range text.
 */
using System.Collections.Generic;
using System;
using System.Text;
using UnityEngine;
using SimpleJSON;


public class GameChestDataManager {


    #region 启动方法 



    /// <summary>
    /// The single shared instance, created on the first GetInstance call. The constructor is
    /// protected, so other code has to go through GetInstance.
    /// </summary>
    private static GameChestDataManager instance = null;
    /// <summary>
    /// Chest table loaded by ReadConf. Every lookup indexes it with id - 1, so each chest's id must
    /// equal its 1-based position in this list.
    /// </summary>
    private List<GameChestData> gameChestDatas;

    /// <summary>
    /// Holds ids in table order; GetMultyChest maps stage n to the n-th id here.
    /// </summary>
    private List<int> multyChests;              //多国宝箱的列表
    private List<int> singleChests;             //游戏宝箱的列表
    /// <summary>
    /// If the table holds several signChest entries, GroupChests leaves the last one's id here;
    /// dailyChest follows the same rule.
    /// </summary>
    public int signChest;              //特殊宝箱的ID

    public int dailyChest;          //每日宝箱

    /// <summary>
    /// Buffer holding the awards from the most recent generation or clone. Generators clear it and
    /// append to it; ReceiveChestAward, GenenralTransData and GetAwardData read whatever it holds
    /// at call time. LoadLocalData creates it, so it is null before that call.
    /// </summary>
    private List<ChestAward> chestAwards;

    public const int freeSlotsCount = 4;
    /// <summary>
    /// A slot whose chestId is 0 or less counts as empty, whatever its status field says.
    /// </summary>
    private FreeSoltlist freeSlots;

    /// <summary>
    /// Read with default 1 and cleared to 0 the first time a chest is placed in slot 0.
    /// </summary>
    public int isFreeSlotsFirst;           //是否第一次进入，用来实现，自动解锁的逻辑

    /// <summary>
    /// Each count takes 1800 seconds off the remaining time of the waiting slot. It is reset
    /// whenever a slot starts waiting or unlocks.
    /// </summary>
    public int viewReduceChestTimes;    //看视屏已经减少解锁时间的次数

    /// <summary>
    /// 14400 seconds, the time it takes to earn one sign chest.
    /// </summary>
    public const float receiveCd = 4 * 3600f;

    /// <summary>
    /// Text of the time the current sign-chest cooldown began, written with DateTime.ToString.
    /// </summary>
    private string signChestStart;
    /// <summary>
    /// Sign chests in stock; the sign-chest methods keep it between 0 and 2.
    /// </summary>
    public int signChestCount;

    /// <summary>
    /// trainChestTotal and multiChestTotal are persisted counters. A multiChestTotal of 0 makes
    /// GeneralMultyChestWin return 1.
    /// </summary>
    public int trainChestTotal;
    public int multiChestTotal;
    public int isGiveGoldChest;


    protected GameChestDataManager() {

    }

    public static GameChestDataManager GetInstance() {
        if (instance == null) {
            instance = new GameChestDataManager();
        }
        return instance;
    }



    /// <summary>
    /// Needs ReadConf first, because GroupChests walks gameChestDatas. Recreating chestAwards here
    /// drops any awards held before.
    /// </summary>
    public void LoadLocalData() {
        chestAwards = new List<ChestAward>();

        GroupChests();

        LoadLocalFreeSlots();

        InitOtherData();
    }


    /// <summary>
    /// Kept out of LoadLocalData because the sign-chest count depends on the current time from
    /// TimeManager.
    /// </summary>
    public void CheckAfterInit()
    {
        LoadSignChestCount();
    }

    #endregion



    #region 读取配置
    public void Init() {

    }


    /// <summary>
    /// Must run before LoadLocalData; every lookup in this class reads the list loaded here.
    /// </summary>
    public void ReadConf() {
        gameChestDatas = JsonUtil.ParseGameChestDatas();
    }


    #endregion


    #region 分类宝箱
    //把列表中宝箱分类，后期，如果修改了列表的配置，这部分代码也需要修改
    private void GroupChests() {
        multyChests = new List<int>();
        singleChests = new List<int>();

        // Types other than these four, such as the gift and reward types, are not grouped and can
        // only be reached by id.
        for (int i = 0; i < gameChestDatas.Count; i++) {
            if (gameChestDatas[i].type == ChestType.multiChest) {
                multyChests.Add(gameChestDatas[i].id);
            } else if (gameChestDatas[i].type == ChestType.singleChest) {
                singleChests.Add(gameChestDatas[i].id);
            }else if(gameChestDatas[i].type == ChestType.signChest)
            {
                signChest = gameChestDatas[i].id;
            }
            else if(gameChestDatas[i].type == ChestType.daily)
            {
                dailyChest = gameChestDatas[i].id;
            }
        }
    }
    #endregion



    #region 宝箱数据本地化

    /// <summary>
    /// Restores the slot list together with the first-slot flag and the ad-reduction count.
    /// </summary>
    protected void LoadLocalFreeSlots() {
        string freeSlotStr = PlayerPrefs.GetString("FreeSlots", string.Empty);
        isFreeSlotsFirst = PlayerPrefs.GetInt("isFreeSlotsFirst", 1);
        viewReduceChestTimes = PlayerPrefs.GetInt("viewReduceChestTimes", 0);
        List<FreeSolt> freeSlotList = JsonUtil.ParseFreeSlots(freeSlotStr);
        freeSlots = new FreeSoltlist(freeSlotList);

        // An empty list means nothing was stored or nothing parsed. Four empty slots with chestId
        // -1 are then created and saved at once, so the next load finds them.
        if (freeSlots.ToList().Count == 0) {
            for (int i = 0; i < freeSlotsCount; i++) {
                FreeSolt freeSloFreeSoltt = new FreeSolt(-1, FreeSlotStatus.empty, string.Empty);
                freeSlots.ToList().Add(freeSloFreeSoltt);
            }
            SaveFreeSlots();
        }
    }



    /// <summary>
    /// Recomputes the sign-chest stock from the time elapsed since signChestStart, capped at 2, and
    /// saves the result.
    /// </summary>
    private void LoadSignChestCount()
    {
        signChestStart = PlayerPrefs.GetString("signChestStart");

        DateTime now = TimeManager.GetInstance().Now();

        // PlayerPrefs.GetString returns an empty string for a missing key, so this branch is the
        // first launch: the player starts with one sign chest and the cooldown starts now.
        if (signChestStart == string.Empty || signChestStart == null)
        {
            signChestCount = 1;
            signChestStart = now.ToString();
            PlayerPrefs.SetInt("signChestCount", signChestCount);
            PlayerPrefs.SetString("signChestStart", signChestStart);
            PlayerPrefs.Save();

        }
        else
        {
            signChestCount = PlayerPrefs.GetInt("signChestCount");
            // At the cap, elapsed time no longer matters and the start time is left as it is.
            if (signChestCount >= 2)
            {
                signChestCount = 2;
            }else if(signChestCount == 1)
            {
                // With one in stock, one full cooldown since the start fills the stock to 2. The
                // start is not moved, because no cooldown runs while the stock is full.
                DateTime tempTime = TimeManager.ReadSavedTime(signChestStart, DateTime.MinValue);
                if ((now - tempTime).TotalSeconds >= receiveCd)
                {
                    signChestCount = 2;
                }
            }
            else
            {
                // With none in stock, the elapsed time may cover one or two cooldowns. Example: 5
                // h elapsed earns one chest and moves the start forward 4 h, so the extra hour
                // counts toward the next chest; 8 h or more earns both.
                DateTime tempTime = TimeManager.ReadSavedTime(signChestStart, DateTime.MinValue);
                TimeSpan sp = now - tempTime;
                if (sp.TotalSeconds >= receiveCd * 2)
                {
                    signChestCount = 2;
                }
                else if(sp.TotalSeconds >= receiveCd)
                {
                    signChestCount = 1;
                    signChestStart = tempTime.AddSeconds(receiveCd).ToString();
                    PlayerPrefs.SetString("signChestStart", signChestStart);
                }
                else
                {
                    signChestCount = 0;
                }
            }
            // Written in every case except the first launch, even when the value did not change.
            PlayerPrefs.SetInt("signChestCount", signChestCount);
            PlayerPrefs.Save();

        }
    }
    #endregion

    //初始化宝箱统计需要的数据
    private void InitOtherData()
    {
        trainChestTotal = PlayerPrefs.GetInt("trainChestTotal");
        multiChestTotal = PlayerPrefs.GetInt("multiChestTotal");
        isGiveGoldChest = PlayerPrefs.GetInt("isGiveGoldChest", 0);
    }



    public void AddTrainChestCount()
    {
        trainChestTotal++;
        PlayerPrefs.SetInt("trainChestTotal", trainChestTotal);
        PlayerPrefs.Save();
    }

    public void AddMultiChestCount()
    {
        multiChestTotal++;
        PlayerPrefs.SetInt("multiChestTotal", multiChestTotal);
        PlayerPrefs.Save();
    }

    public void GiveGoldChestCount()
    {
        isGiveGoldChest = 1;
        PlayerPrefs.SetInt("isGiveGoldChest", isGiveGoldChest);
        PlayerPrefs.Save();
    }


    #region 特殊宝箱相关的

    //检查一下特殊宝箱是否可以赠送
    public bool CheckSignChestCd() {

        // A full stock cannot grow, so the method returns false without looking at the time. It
        // returns true only when this call added a chest.
        if(signChestCount >= 2)
        {
            return false;
        }

        DateTime now = TimeManager.GetInstance().Now();
        DateTime tempTime = Convert.ToDateTime(signChestStart);

        // Unlike LoadSignChestCount, the new start is set to now rather than start + receiveCd, so
        // any time past the cooldown is dropped.
        if((now - tempTime).TotalSeconds >= receiveCd)
        {
            
            signChestCount = signChestCount + 1;
            PlayerPrefs.SetInt("signChestCount", signChestCount);

            signChestStart = now.ToString();
            PlayerPrefs.SetString("signChestStart", signChestStart);
            PlayerPrefs.Save();

            return true;
        }
        else
        {
            return false;
        }


    }



    /// <summary>
    /// Returns true whenever at least one sign chest is in stock, whatever the cooldown.
    /// </summary>
    public bool IsSignChestInCd()
    {
        if(signChestCount >=1)
        {
            return true;
        }
        else
        {
            return false;
        }

    }

    /// <summary>
    /// Seconds until the next sign chest, or 0 while one is in stock. Example: 3 h since the start
    /// gives 14400 - 10800 = 3600. The value is not clamped, so it goes below zero once the
    /// cooldown has passed and the stock has not yet been recounted.
    /// </summary>
    public float GetSignCdTime()
    {
        if (signChestCount >= 1)
        {
            return 0f;
        }

        DateTime now = TimeManager.GetInstance().Now();
        DateTime tempTime = Convert.ToDateTime(signChestStart);
        TimeSpan sp = (now - tempTime);

        float endTime = receiveCd - (float)(sp.TotalSeconds);

        return endTime;
    }



    /// <summary>
    /// Takes one sign chest from stock; does nothing when the stock is 0.
    /// </summary>
    public void ReceiveSignChest()
    {
        if(signChestCount > 0)
        {
            // Dropping from the full stock of 2 restarts the cooldown at this moment, since no
            // cooldown was running while the stock was full.
            if(signChestCount == 2)
            {
                signChestStart = TimeManager.GetInstance().Now().ToString();
                PlayerPrefs.SetString("signChestStart", signChestStart);
            }
            signChestCount = signChestCount - 1;
            PlayerPrefs.SetInt("signChestCount", signChestCount);
            PlayerPrefs.Save();
        }
       
    }

    #endregion



    #region 槽位宝箱相关

    //保存 FreeSlots
    protected void SaveFreeSlots() {
        // Serialized with Unity's JsonUtility and stored under FreeSlots. LoadLocalFreeSlots reads
        // it back through JsonUtil.ParseFreeSlots.
        string fsStr = JsonUtility.ToJson(freeSlots);
        PlayerPrefs.SetString("FreeSlots", fsStr);
        PlayerPrefs.Save();
    }


    /// <summary>
    /// Uses the same emptiness test as AddFreeSlot: chestId 0 or less.
    /// </summary>
    public bool CheckHasEmptyFreeSlot() {
        for (int i = 0; i < freeSlots.ToList().Count; i++) {
            if (freeSlots.ToList()[i].chestId <= 0) {
                return true;
            }
        }
        return false;
    }

    /// <summary>
    /// Index of the first slot in the waitUnlock state, or -1 if none. GetSlotUnlockLeftTime uses
    /// it to decide which slot the ad reductions apply to.
    /// </summary>
    public int GetWaitUnlockFreeSlot()
    {
        for (int i = 0; i < freeSlots.ToList().Count; i++)
        {
            if(freeSlots.ToList()[i].status == FreeSlotStatus.waitUnlock){
                return i;
            }
        }
        return -1;
    }

    /// <summary>
    /// No bounds check; index must lie within the slot list, 0 to 3 once loaded.
    /// </summary>
    public FreeSolt GetFreeSlotData(int index) {
        return freeSlots.ToList()[index];
    }


    /// <summary>
    /// Places the chest in the first empty slot. If every slot is taken, it returns false and
    /// changes nothing.
    /// </summary>
    public bool AddFreeSlot(int chestId, int stage) {
       
        int firstEmptyIndex = -1;
        for (int i = 0; i < freeSlots.ToList().Count; i++) {
            if (freeSlots.ToList()[i].chestId <= 0) {
                firstEmptyIndex = i;
                break;
            }
        }

        if (firstEmptyIndex == -1) {
            return false;
        }

        freeSlots.ToList()[firstEmptyIndex].chestId = chestId;
        freeSlots.ToList()[firstEmptyIndex].stage = stage;
        // The player's first slotted chest, if it lands in slot 0, is unlocked at once with no
        // countdown. Every other new chest starts locked and needs WaitUnlockFreeSlot.
        if(isFreeSlotsFirst == 1 && firstEmptyIndex == 0)
        {
            freeSlots.ToList()[firstEmptyIndex].status = FreeSlotStatus.unlock;
            isFreeSlotsFirst = 0;
            PlayerPrefs.SetInt("isFreeSlotsFirst", isFreeSlotsFirst);
            PlayerPrefs.Save();

            ResetAdvReduceTimes();

        }
        else
        {
            freeSlots.ToList()[firstEmptyIndex].status = FreeSlotStatus.locked;

            
        }

        SaveFreeSlots();

        return true;
    }

    /// <summary>
    /// Starts the countdown on a filled, locked slot by stamping starTime with the current time.
    /// Returns false for an empty slot or any other status.
    /// </summary>
    public bool WaitUnlockFreeSlot(int index) {

        if (freeSlots.ToList()[index].chestId <= 0)
        {
            return false;
        }

        if (freeSlots.ToList()[index].status != FreeSlotStatus.locked)
        {
            return false;
        }

        freeSlots.ToList()[index].status = FreeSlotStatus.waitUnlock;

        freeSlots.ToList()[index].starTime = TimeManager.GetInstance().Now().ToString();

        SaveFreeSlots();

        // Clears the ad reductions so they do not carry over to the slot that just started
        // waiting.
        ResetAdvReduceTimes();

        return true;
    }

    /// <summary>
    /// Seconds left, from the chest's unlockTime minus the time since starTime, minus 1800 per ad
    /// view when this slot is the first waiting one, floored at 0. Example: unlockTime 10800, 1 h
    /// elapsed and 2 views give 10800 - 3600 - 3600 = 3600.
    /// </summary>
    public int GetSlotUnlockLeftTime(int index)
    {

        // An empty slot reports 0 left.
        if(freeSlots.ToList()[index].chestId <= 0)
        {
            return 0;
        }

        DateTime now = TimeManager.GetInstance().Now();
        string startStr = freeSlots.ToList()[index].starTime;
        // A slot that never started waiting has no starTime, so elapsed time counts as zero and
        // the full unlockTime is returned.
        TimeSpan sp = string.IsNullOrEmpty(startStr) ? TimeSpan.Zero : (now - TimeManager.ReadSavedTime(startStr, DateTime.MinValue));

        float unlockTime = GetChestData(freeSlots.ToList()[index].chestId).unlockTime;

        float adTime = 0;
        int leftTime = -1;
        if(GetWaitUnlockFreeSlot() == index)
        {
            adTime = 1800 * viewReduceChestTimes;
        }

        leftTime = (int)(unlockTime - sp.TotalSeconds - adTime);

        if(leftTime < 0)
        {
            leftTime = 0;
        }
        return leftTime;
    }

    /// <summary>
    /// Returns true while time remains. Once the time reaches 0, it marks the slot unlocked and
    /// returns false, so callers read false as ready.
    /// </summary>
    public bool CheckFreeFlotUnlock(int index)
    {
        if(GetSlotUnlockLeftTime(index) <= 0)
        {
            UnlockFreeSlot(index);
            return false;
        }
        else
        {
            return true;
        }
    }

    /// <summary>
    /// Also clears the ad reductions, which belonged to this slot's countdown.
    /// </summary>
    private void UnlockFreeSlot(int index)
    {
        freeSlots.ToList()[index].status = FreeSlotStatus.unlock;
        SaveFreeSlots();

        ResetAdvReduceTimes();
    }

    /// <summary>
    /// Frees a slot only after it has unlocked and returns false otherwise. No awards are generated
    /// here.
    /// </summary>
    public bool ReceiveFreeSlot(int index) {

        if(freeSlots.ToList()[index].chestId <= 0)
        {
            return false;
        }

        if(freeSlots.ToList()[index].status != FreeSlotStatus.unlock)
        {
            return false;
        }


        freeSlots.ToList()[index].chestId = -1;
        freeSlots.ToList()[index].status = FreeSlotStatus.empty;

        SaveFreeSlots();

        return true;
    }

    //强制提前领取 槽位宝箱
    public bool ReceiveFreeSlotForce(int index)
    {
        
        // Skips the status check of ReceiveFreeSlot and frees the slot at any stage; only an empty
        // slot returns false.
        if (freeSlots.ToList()[index].chestId <= 0)
        {
            
            return false;
        }

        freeSlots.ToList()[index].chestId = -1;
        freeSlots.ToList()[index].status = FreeSlotStatus.empty;

        SaveFreeSlots();

        return true;
    }



    /// <summary>
    /// Works like ReceiveFreeSlotForce, but also refuses a slot whose status is already empty.
    /// </summary>
    public bool ClearFreeSlot(int index) {

        if(freeSlots.ToList()[index].chestId <= 0)
        {
            return false;
        }

        if (freeSlots.ToList()[index].status == FreeSlotStatus.empty)
        {
            return false;
        }

        freeSlots.ToList()[index].chestId = -1;
        freeSlots.ToList()[index].status = FreeSlotStatus.empty;

        SaveFreeSlots();

        return true;
    }

    #endregion





    #region 得到宝箱数据

    //根据stage，计算大宝箱的等级，stage负责多宝箱，trainLev负责单宝箱
    private GameChestData GetMultyChest(int stage) {
        // stage is 1-based, so stage 1 maps to the first multi chest. Out-of-range stages give
        // null.
        if (stage <= 0 || stage > multyChests.Count) {
            return null;
        }

        // multyChests holds ids, and an id is its list position + 1, hence the two -1 offsets.
        return gameChestDatas[multyChests[stage - 1] - 1];
    }


    private GameChestData GetSingleChest(int trainLev) {

        // Turns the training level into a multi stage through EquipDataManager and uses that as a
        // 1-based index into singleChests. Values above the count fall back to the last single
        // chest.
        int mulLev = EquipDataManager.ChangeTrainingStageToMultyStage(trainLev);

        if (mulLev > singleChests.Count) {
            mulLev = singleChests.Count;
        }

        return gameChestDatas[singleChests[mulLev - 1] - 1];
    }

    private GameChestData GetSignChest()
    {
        return gameChestDatas[signChest - 1];
    }

    private GameChestData GetDailyChest()
    {
        return gameChestDatas[dailyChest - 1];
    }

    public GameChestData GetChestData(int id) {
        return gameChestDatas[id - 1];
    }

    /// <summary>
    /// Only the multi and single cases use stage; sign and daily chests ignore it.
    /// </summary>
    public GameChestData GetChestDataByType(ChestType type, int stage = 0)
    {
        switch (type)
        {
            case ChestType.multiChest:
                return GetMultyChest(stage);
            case ChestType.singleChest:
                return GetSingleChest(stage);
            case ChestType.signChest:
                return GetSignChest();
            case ChestType.daily:
                return GetDailyChest();
            default:
                // Unknown types ask for stage 0, which GetMultyChest rejects, so they get null.
                return GetMultyChest(0);
        }
    }

    #endregion



    /// <summary>
    /// Generates the chest's awards and grants them at once; chestAwards keeps them afterwards for
    /// display.
    /// </summary>
    public void GiveAChest(int chestId,int stage = 1)
    {
        GeneralChestAwards(chestId, stage);
        ReceiveChestAward();
    }

    /// <summary>
    /// Writes one debug log line per award in the buffer.
    /// </summary>
    public void PrintChestAwards()
    {
        for(int i = 0; i < chestAwards.Count; i++)
        {
            Debug.LogFormat("chestawards[{0}]:awType= {1},awardId={2},carQa={3},count={4}",i,chestAwards[i].awType, chestAwards[i].awardId,chestAwards[i].carQa,chestAwards[i].count);
        }
    }


    #region 根据宝箱类型，得到宝箱内奖励
    //根据宝箱的类型和等级，随机生成宝箱的奖励
    public void GeneralChestAwards(int chestId, int stage = 1) {
        // Each open starts from an empty buffer, so the previous results are lost.
        chestAwards.Clear();

        //先拿到宝箱数据
        GameChestData gcData = GetChestData(chestId);

        // Singles take the training path. TrainEpicGift and daily chests use the shared generator
        // at stage 1. The multi family passes stage through. Every other type, sign chests
        // included, generates from the configured sign chest and ignores chestId.
        if (gcData.type == ChestType.singleChest) {
            //生成游戏宝箱的奖励
            GeneralTrainChestAwards(chestId, stage);
        } else if(gcData.type == ChestType.TrainEpicGift) {
            GeneralSingleChestAwards(chestId);
        } else if (gcData.type == ChestType.multiChest ||
           gcData.type == ChestType.firstPuchase||
            gcData.type ==ChestType.multiEpicGift||
            gcData.type ==ChestType.multiStageGift ||
            gcData.type == ChestType.multiLegueReward ||
            gcData.type == ChestType.freeReward
        ) {
            GeneralMultyChestAwards(chestId, stage);
        }
        else if (gcData.type == ChestType.daily)
        {
            GeneralDailyChestAwards();
        }
         else {
            GeneralSignChestAwards(stage);
        }
    }




    //根据宝箱的等级，随机生成宝箱的奖励
    private ChestAward GeneralCurrencyAward(ChestCardData cardData, int index) {

        ChestAward cAward = new ChestAward();
        cAward.awType = cardData.cardType[index];
        cAward.carQa = cardData.qa[index];

       // Unity's integer Random.Range excludes its upper bound, so the + 1 makes the configured
       // min–max range inclusive. A count of 0 or less becomes 1.
       cAward.count = UnityEngine.Random.Range(cardData.minCardCount[index], cardData.maxCardCount[index] + 1);


        if (cAward.count <= 0) {
            cAward.count = 1;
        }

        return cAward;
    }


    private ChestAward GeneralCurrencyAwardIncreace(ChestCardData cardData, int index,int stage)
    {

        // Works like GeneralCurrencyAward but grows the roll with stage; used for gold in multi,
        // sign and free-reward chests.
        ChestAward cAward = new ChestAward();
        cAward.awType = cardData.cardType[index];
        cAward.carQa = cardData.qa[index];

        cAward.count = UnityEngine.Random.Range(cardData.minCardCount[index], cardData.maxCardCount[index] + 1);

        // Multiplies by 1.2 per stage above 1 and truncates. Example: a roll of 100 at stage 3
        // gives 100 * 1.44 = 144; stage 1 leaves the roll unchanged.
        cAward.count = (int)(cAward.count * Mathf.Pow(1.2f, stage - 1));


        if (cAward.count <= 0)
        {
            cAward.count = 1;
        }

        return cAward;
    }

    private ChestAward GeneralTrainCurrencyAward(GameChestData chestData, int index,int stage = 1)
    {
        ChestAward cAward = new ChestAward();
        cAward.awType = chestData.cardDatas.cardType[index];
        cAward.carQa = chestData.cardDatas.qa[index];

        int cardCount = UnityEngine.Random.Range(chestData.cardDatas.minCardCount[index], chestData.cardDatas.maxCardCount[index] + 1);

        if (chestData.cardDatas.cardType[index] == ChestAwardType.gold)
        {
            // stage / 20 is integer division, so gold rises 10% per full 20 stages and is then
            // rounded. Example: stage 19 keeps the roll, while stage 45 turns 500 into 600.
            cardCount = Mathf.RoundToInt(cardCount * (1+ 0.1f * (stage/20)));
        }

        cAward.count = cardCount;


        if (cAward.count <= 0)
        {
            cAward.count = 1;
        }

        // Doubling comes after the floor of 1, so a doubled count is at least 2.
        if (IsDoubleChestAward(chestData))
        {
            cAward.count *= 2;
        }

        return cAward;
    }

    /// <summary>
    /// Applies only to singleChest types, and only while GetIapIns().IsDoubleSaled() returns true.
    /// </summary>
    private bool IsDoubleChestAward(GameChestData chestData)
    {
        if (GameSDKManager.GetInstance().GetIapIns().IsDoubleSaled()
            && chestData.type == ChestType.singleChest)
        {
            return true;
        }
        else
        {
            return false;
        }
    }



    //产生一个高级装备
    private ChestAward GeneralGoodEquipDataAward(GameChestData chestData, int index, int stage) {

        // Builds a rare or epic equipment award from entry index of the chest's card data.
        ChestCardData cardData = chestData.cardDatas;

        ChestAward cAward = new ChestAward();
        cAward.awType = cardData.cardType[index];
        cAward.carQa = cardData.qa[index];


        // A non-negative cardId in the config fixes the equipment. Otherwise one is drawn at the
        // entry's quality: from training progress for single chests, from the passed stage for
        // multi and multi-stage-gift chests, and from the player's current multi stage for all
        // other types.
        if (cardData.cardId[index] >= 0) {
            cAward.awardId = cardData.cardId[index];
        }else if (chestData.type == ChestType.singleChest) {
                cAward.awardId = EquipDataManager.DrawOneSingleEquip(GameDataManager.GetPassTrainingCount(), 
                    ConvertCardQaToEquipQa(cAward.carQa));
         }else if(chestData.type == ChestType.multiChest || chestData.type == ChestType.multiStageGift)
        { 
                cAward.awardId = EquipDataManager.DrawOneEquip(stage, ConvertCardQaToEquipQa(cAward.carQa));
        }
        else {
                cAward.awardId = EquipDataManager.DrawOneEquip(GameDataManager.GetMultiStage(), 
                    ConvertCardQaToEquipQa(cAward.carQa));
         }

        // The count is rolled separately from the equipment pick and is at least 1.
        cAward.count = UnityEngine.Random.Range(cardData.minCardCount[index], cardData.maxCardCount[index] + 1);


        if (cAward.count <= 0) {
            cAward.count = 1;
        }

        return cAward;
    }


    //链接抽卡 产生一个史诗装备
    private ChestAward GeneralExtralEquipAward(GameChestData chestData,  int stage)
    {
        // Bonus award, always one epic equipment, drawn with the Extral draw methods. The source
        // rules match GeneralGoodEquipDataAward.
        ChestAward cAward = new ChestAward();
        cAward.awType = ChestAwardType.equip;
        cAward.carQa = CardQuality.epic;


        if (chestData.type == ChestType.singleChest)
        {
            cAward.awardId = EquipDataManager.DrawExtralOneSingleEquip(GameDataManager.GetPassTrainingCount(),EquipQuality.epic);
        }else if(chestData.type == ChestType.multiChest || chestData.type == ChestType.multiStageGift)
        {
            cAward.awardId = EquipDataManager.DrawOneExtralEquip(stage,EquipQuality.epic);
        }
        else
        {
            cAward.awardId = EquipDataManager.DrawOneExtralEquip(GameDataManager.GetMultiStage(),EquipQuality.epic);
        }
            
        cAward.count = 1;

        return cAward;
    }



    //产生一个高级装备
    private ChestAward GeneralTrainGoodEquipDataAward(GameChestData chestData, int index, int stage)
    {

        // Training counterpart of GeneralGoodEquipDataAward. Draws always use training progress,
        // and the count is doubled under IsDoubleChestAward after the floor of 1.
        ChestCardData cardData = chestData.cardDatas;

        ChestAward cAward = new ChestAward();
        cAward.awType = cardData.cardType[index];
        cAward.carQa = cardData.qa[index];


        if (cardData.cardId[index] >= 0)
        {
            cAward.awardId = cardData.cardId[index];
        }else {
            cAward.awardId = EquipDataManager.DrawOneSingleEquip(GameDataManager.GetPassTrainingCount(),
                    ConvertCardQaToEquipQa(cAward.carQa));
        }


        cAward.count = UnityEngine.Random.Range(cardData.minCardCount[index], cardData.maxCardCount[index] + 1);


        if (cAward.count <= 0)
        {
            cAward.count = 1;
        }

        if (IsDoubleChestAward(chestData))
        {
            cAward.count *= 2;
        }

        return cAward;
    }


    //链接抽卡 产生一个史诗装备
    private ChestAward GeneralExtralTrainEpicEquipAward(GameChestData chestData, int stage)
    {
        // Bonus epic for training chests. It uses the regular DrawOneSingleEquip draw, ignores
        // stage, and the single item becomes 2 when doubling applies.
        ChestAward cAward = new ChestAward();
        cAward.awType = ChestAwardType.equip;
        cAward.carQa = CardQuality.epic;

        
            cAward.awardId = EquipDataManager.DrawOneSingleEquip(GameDataManager.GetPassTrainingCount(), EquipQuality.epic);
        

        cAward.count = 1;
        if (IsDoubleChestAward(chestData))
        {
            cAward.count *= 2;
        }

        return cAward;
    }

    //产生一个普通装备
    private ChestAward GeneralTrainNormalEquipDataAward(GameChestData chestData, int index, int stage, int leftCard = -1) {


        // Builds a normal-quality equipment award for training chests.
        ChestAward cAward = new ChestAward();
        cAward.awType = ChestAwardType.equip;
        cAward.carQa = CardQuality.normal;

        ChestCardData cardData = chestData.cardDatas;

        if (cardData.cardId[index] >= 0) {
            cAward.awardId = cardData.cardId[index];
        } else {
          
                cAward.awardId = EquipDataManager.DrawOneSingleEquip(GameDataManager.GetPassTrainingCount(),
                    ConvertCardQaToEquipQa(cAward.carQa));
        
           
        }


        // leftCard is the remainder from GeneralTrainChestAwards, which was already doubled there,
        // so it is not doubled again. Only a freshly rolled count gets doubled.
        if (leftCard >= 0) {
            cAward.count = leftCard;
        }else {
            cAward.count = UnityEngine.Random.Range(cardData.minCardCount[index],
                cardData.maxCardCount[index] + 1);
            if (IsDoubleChestAward(chestData))
            {
                cAward.count *= 2;
            }
        }


        // A remainder of 0 or less becomes 2 here, not 1 as in the other builders.
        if (cAward.count <= 0) {
            cAward.count = 2;
        }

        return cAward;
    }


    //产生一个普通装备
    private ChestAward GeneralNormalEquipDataAward(GameChestData chestData, int index, int stage, int leftCard = -1) {

        // Builds normal equipment for non-training chests. It follows the draw-source rules of
        // GeneralGoodEquipDataAward, applies no doubling, and floors the count at 1, a
        // non-positive leftCard included.
        ChestAward cAward = new ChestAward();
        cAward.awType = ChestAwardType.equip;
        cAward.carQa = CardQuality.normal;

        ChestCardData cardData = chestData.cardDatas;

        if (cardData.cardId[index] >= 0) {
            cAward.awardId = cardData.cardId[index];
        } else if (chestData.type == ChestType.singleChest) {
            cAward.awardId = EquipDataManager.DrawOneSingleEquip(GameDataManager.GetPassTrainingCount(),
                    ConvertCardQaToEquipQa(cAward.carQa));
        }
        else if (chestData.type == ChestType.multiChest || chestData.type == ChestType.multiStageGift)
        {
            cAward.awardId = EquipDataManager.DrawOneEquip(stage, ConvertCardQaToEquipQa(cAward.carQa));
        }
        else {
            cAward.awardId = EquipDataManager.DrawOneEquip(GameDataManager.GetMultiStage(), ConvertCardQaToEquipQa(cAward.carQa));
        }


        if (leftCard >= 0) {
            cAward.count = leftCard;
        } else {
            cAward.count = UnityEngine.Random.Range(cardData.minCardCount[index], cardData.maxCardCount[index] + 1);
        }

        if (cAward.count <= 0) {
            cAward.count = 1;
        }

        return cAward;
    }

    //宝箱品级和装备品级的互相转换
    private EquipQuality ConvertCardQaToEquipQa(CardQuality cardQa)
    {
        // Card quality excellent corresponds to equipment rare, and every other non-epic value
        // maps to normal. ConvertEquipQaToCardQa is the reverse mapping.
        if (cardQa == CardQuality.epic)
        {
            return EquipQuality.epic;
        }
        else if (cardQa == CardQuality.excellent)
        {
            return EquipQuality.rare;
        }
        else
        {
            return EquipQuality.normal;
        }
    }

    //宝箱品级和装备品级的互相转换
    public CardQuality ConvertEquipQaToCardQa(EquipQuality equipQa)
    {
        if (equipQa == EquipQuality.epic)
        {
            return CardQuality.epic;
        }else if (equipQa == EquipQuality.rare)
        {
            return CardQuality.excellent;
        }
        else
        {
            return CardQuality.normal;
        }
    }


    //总体产生一个大宝箱的奖励，分别调用上面的小的宝箱奖励的制造
    private void GeneralChestAwards(GameChestData chestData, int stage = 1) {
        // totalCard is the chest's overall equipment card count. Equipment entries subtract their
        // counts from it, so the last entry receives what remains.
        int totalCount = chestData.totalCard;

        for (int i = 0; i < chestData.cardDatas.cardType.Count; i++) {
            ChestAward cAward;
            // The last entry is always built as normal equipment with the remainder, whatever its
            // configured type. Example: totalCard 20, a rare entry rolls 3 and a normal entry
            // rolls 5, so the last gets 20 - 3 - 5 = 12.
            if (i == (chestData.cardDatas.cardType.Count - 1)) {
                cAward = GeneralNormalEquipDataAward(chestData, i, stage, totalCount);
            } else if (chestData.cardDatas.cardType[i] == ChestAwardType.gold) {
                
                // Only multi, sign and free-reward chests scale gold with stage. Other chest
                // types, and diamonds in every chest, use the plain roll.
                if(chestData.type == ChestType.multiChest ||
                    chestData.type == ChestType.signChest ||
                    chestData.type == ChestType.freeReward)
                {
                    cAward = GeneralCurrencyAwardIncreace(chestData.cardDatas,i,stage);
                }else
                {
                    cAward = GeneralCurrencyAward(chestData.cardDatas, i);
                }
                
            } else  if(chestData.cardDatas.cardType[i] == ChestAwardType.diamonds){
                cAward = GeneralCurrencyAward(chestData.cardDatas, i);
            }else {
                if (chestData.cardDatas.qa[i] == CardQuality.normal) {
                    cAward = GeneralNormalEquipDataAward(chestData, i, stage);
                } else {
                    cAward = GeneralGoodEquipDataAward(chestData, i, stage);
                }
                // Gold and diamond entries never reduce totalCount.
                totalCount -= cAward.count;
            }


            chestAwards.Add(cAward);
        }

        // The bonus roll runs after the listed entries, so any bonus epic ends up last in the
        // buffer.
        GeneralExralMultyCard(chestData,stage);
    }


    //随机给予概率的史诗英雄卡
    private void GeneralExralMultyCard( GameChestData chestData, int stage = 1)
    {
        // extal is a percent chance. Random.Range(0, 100) yields 0 to 99 and the bonus is given
        // when the roll is below extal, so 15 means 15% and 100 or more always gives it. At 0 it
        // returns before rolling.
        if(chestData.extal == 0)
        {
            return;
        }

        int rand = UnityEngine.Random.Range(0, 100);
        if (rand >= chestData.extal)
        {
            return;
        }

        
            ChestAward cAward = GeneralExtralEquipAward(chestData, stage);

            chestAwards.Add(cAward);
        
    }

    //总体产生一个大宝箱的奖励，分别调用上面的小的宝箱奖励的制造
    private void GeneralTrainChestAwards(GameChestData chestData, int stage = 1) {
        // Training counterpart of the shared generator. Gold and diamonds both go through
        // GeneralTrainCurrencyAward, counts may double, and the bonus roll needs at least 20
        // passed trainings.
        int totalCount = chestData.totalCard;

        //如果双倍礼包已经开启，则在生成英雄数量是，开启双倍
        if (IsDoubleChestAward(chestData))
        {
            // Doubling the total keeps the remainder in step with the doubled counts of earlier
            // entries. Example: totalCard 10 becomes 20; a normal entry rolls 3, doubled to 6, so
            // the last entry gets 14.
            totalCount *= 2;
        }
    

        for (int i = 0; i < chestData.cardDatas.cardType.Count; i++) {
            ChestAward cAward;
            if (i == (chestData.cardDatas.cardType.Count - 1)) {
                cAward = GeneralTrainNormalEquipDataAward(chestData, i, stage, totalCount);
            } else if(chestData.cardDatas.cardType[i] == ChestAwardType.gold 
                || chestData.cardDatas.cardType[i] == ChestAwardType.diamonds) {
                cAward = GeneralTrainCurrencyAward(chestData, i, stage);
            } else{
                if (chestData.cardDatas.qa[i] == CardQuality.normal) {
                    cAward = GeneralTrainNormalEquipDataAward(chestData, i, stage);
                } else {
                    cAward = GeneralTrainGoodEquipDataAward(chestData, i, stage);
                }
                totalCount -= cAward.count;
            }


            chestAwards.Add(cAward);
        }

        // Below 20 passed trainings, training chests never roll for the bonus epic.
        if(GameDataManager.GetPassTrainingCount() >= 20)
        {
            GeneralExralTrainCard(chestData, stage);
        }
    }


    //随机给予概率的史诗英雄卡
    private void GeneralExralTrainCard(GameChestData chestData, int stage = 1)
    {
        if (chestData.extal == 0)
        {
            return;
        }

        int rand = UnityEngine.Random.Range(0, 100);
        if (rand >= chestData.extal)
        {
            return;
        }


        ChestAward cAward = GeneralExtralTrainEpicEquipAward(chestData, stage);

        chestAwards.Add(cAward);

    }

    /// <summary>
    /// 调用签到宝箱，重新设计了，签到宝箱的抽奖逻辑
    /// </summary>
    private void GeneralSignChestAwards(int stage = 1) {


        // Always uses the configured sign chest, so the chestId given to GeneralChestAwards plays
        // no part on this path.
        GameChestData gcData = GetSignChest();

        GeneralChestAwards(gcData, stage);

        return;
    }

    private void GeneralDailyChestAwards()
    {
        // Daily chests always generate at stage 1.
        GameChestData gcData = GetDailyChest();

        GeneralChestAwards(gcData, 1);

        return;
    }

    //调用多国宝箱，重新设计了，多国宝箱的抽奖逻辑
    private void GeneralMultyChestAwards(int chestId, int stage) {

        // stage is passed on, so gold scaling and the multi equipment draws follow it.
        GameChestData gcData = GetChestData(chestId);

        GeneralChestAwards(gcData, stage);

        return;
    }
   
    //链接抽卡 产生一个史诗装备 史诗礼包
    private void GeneralSingleChestAwards(int chestId)
    {
        // TrainEpicGift chests use the shared generator at stage 1 rather than the training
        // generator.
        GameChestData gcData = GetChestData(chestId);

        GeneralChestAwards(gcData, 1);

        return;
    }


    //调用游戏宝箱，重新设计了，游戏宝箱的抽奖逻辑
    private void GeneralTrainChestAwards(int chestId, int stage = 1) {

        // Looks the chest up by id and hands off to the GameChestData overload.
        GameChestData gcData = GetChestData(chestId);

        GeneralTrainChestAwards(gcData, stage);

        return;
    }

    #endregion







    #region 获取宝箱各种图标的末尾
    /// <summary>
    /// 获取宝箱预设的末尾
    /// </summary>
    public string GetChestPrefabPath(ChestQuality qa) {
        // Maps chest quality wood through diamonds to suffixes 1 to 6, so golden gives
        // "chest/chest_4"; unmapped values fall back to 1.
        StringBuilder sb = new StringBuilder();
        sb.Append("chest/chest_");
        switch (qa) {
            case ChestQuality.wood:
                sb.Append("1");
                break;
            case ChestQuality.bronze:
                sb.Append("2");
                break;
            case ChestQuality.silver:
                sb.Append("3");
                break;
            case ChestQuality.golden:
                sb.Append("4");
                break;
            case ChestQuality.platinum:
                sb.Append("5");
                break;
            case ChestQuality.diamonds:
                sb.Append("6");
                break;
            default:
                sb.Append("1");
                break;
        }
        return sb.ToString();
    }
    #endregion


    #region 宝箱奖励相关

    /// <summary>
    /// These accessors expose the buffer directly, so GetChestAwards returns the field itself,
    /// which the next generation clears.
    /// </summary>
    public int GetAwardCount() {
        return chestAwards.Count;
    }

    /// <summary>
    /// No bounds check; index must be below GetAwardCount().
    /// </summary>
    public ChestAward GetAwardData(int index) {
        return chestAwards[index];
    }

    public List<ChestAward> GetChestAwards()
    {
        return chestAwards;
    }




    #endregion



    #region 关于宝箱品级的获取相关方法




    /// <summary>
    /// 宝箱品级转换为品质
    /// </summary>
    public string GetQualityPath(CardQuality qa) {
        // Epic, excellent and any other quality pick the shop_2, shop_1 and shop_3 sprites under
        // the equipment path from UIBaseManager.
        StringBuilder sb = new StringBuilder();
        sb.Append(UIBaseManager.GetStarUiSpritePath("equipment/"));
        if (qa == CardQuality.epic) {
            sb.Append("shop_2");
        } else if (qa == CardQuality.excellent) {
            sb.Append("shop_1");
        } else {
            sb.Append("shop_3");
        }
        return sb.ToString();
    }

    /// <summary>
    /// 宝箱的背景图片，框架的变化
    /// </summary>
    public string GetQualityBgPath(CardQuality qa) {
        // Same mapping as GetQualityPath, using the "a" sprite variants.
        StringBuilder sb = new StringBuilder();
        sb.Append(UIBaseManager.GetStarUiSpritePath("equipment/"));
        if (qa == CardQuality.epic) {
            sb.Append("shop_2a");
        } else if (qa == CardQuality.excellent) {
            sb.Append("shop_1a");
        } else {
            sb.Append("shop_3a");
        }
        return sb.ToString();
    }

    /// <summary>
    /// 领取宝箱的奖励
    /// </summary>
    public void ReceiveChestAward() {
        // Gold and diamonds go through GameDataManager; any other award type is granted as
        // equipment by awardId and count. The buffer is not cleared, so a second call grants the
        // same awards again.
        for (int i = 0; i < chestAwards.Count; i++) {
            if (chestAwards[i].awType == ChestAwardType.gold) {
                GameDataManager.ChangeGold(chestAwards[i].count, false);
                // Only gold under 10000 and diamonds under 50 are reported through UmengTrack;
                // larger amounts are granted without tracking.
                if(chestAwards[i].count < 10000)
                {
                    UmengTrack.Track(UmengTrack.TRACK_ID.Bonus, 6, string.Empty,
                  string.Empty, chestAwards[i].count, 0);
                }
               
            } else if (chestAwards[i].awType == ChestAwardType.diamonds) {
                GameDataManager.ChangeDiamond(chestAwards[i].count, false);
                if(chestAwards[i].count < 50)
                {
                    UmengTrack.Track(UmengTrack.TRACK_ID.BonusItem, 6, "diamond",
                   string.Empty, chestAwards[i].count, 1);
                }
                
            } else {
                EquipDataManager.ObtainEquip(chestAwards[i].awardId, chestAwards[i].count);
            }
        }

    }
    #endregion


    /// <summary>
    /// 宝箱品级转换为ICON的图标
    /// </summary>
    public string GetChestIconPath(ChestQuality qa) {
        // Same wood-to-diamonds mapping as GetChestPrefabPath, under the chest/box_ sprite path.
        StringBuilder sb = new StringBuilder();
        sb.Append(UIBaseManager.GetStarUiSpritePath("chest/box_"));
        switch (qa) {
            case ChestQuality.wood:
                sb.Append("1");
                break;
            case ChestQuality.bronze:
                sb.Append("2");
                break;
            case ChestQuality.silver:
                sb.Append("3");
                break;
            case ChestQuality.golden:
                sb.Append("4");
                break;
            case ChestQuality.platinum:
                sb.Append("5");
                break;
            case ChestQuality.diamonds:
                sb.Append("6");
                break;
            default:
                sb.Append("1");
                break;
        }
        return sb.ToString();
    }


    #region 获得宝箱里面的英雄的总个数的min值

    /// <summary>
    /// Guaranteed minimum of excellent equipment cards, summed from minCardCount over equip entries
    /// of that quality. Gold and diamond entries are skipped.
    /// </summary>
    public int GetLeastRareCard(int id) {
        int totalCount = 0;
        for (int i = 0; i < gameChestDatas[id - 1].cardDatas.cardType.Count; i++) {
            if (gameChestDatas[id - 1].cardDatas.cardType[i] == ChestAwardType.equip) {
                if (gameChestDatas[id - 1].cardDatas.qa[i] == CardQuality.excellent) {
                    totalCount += gameChestDatas[id - 1].cardDatas.minCardCount[i];
                }
            }
        }
        return totalCount;
    }

    /// <summary>
    /// Same sum as GetLeastRareCard, but over epic entries.
    /// </summary>
    public int GetLeastEpicCard(int id) {
        int totalCount = 0;
        for (int i = 0; i < gameChestDatas[id - 1].cardDatas.cardType.Count; i++) {
            if (gameChestDatas[id - 1].cardDatas.cardType[i] == ChestAwardType.equip) {
                if (gameChestDatas[id - 1].cardDatas.qa[i] == CardQuality.epic) {
                    totalCount += gameChestDatas[id - 1].cardDatas.minCardCount[i];
                }
            }
        }
        return totalCount;
    }




    /// <summary>
    /// Rare plus epic minimums. Example: rare minimums 2 and 1 with an epic minimum of 1 give 4.
    /// </summary>
    public int GetGoodCardCount(int chestId) {
        return GetLeastRareCard(chestId) + GetLeastEpicCard(chestId);
    }



    #endregion

    #region 关于获得宝箱的等级问题
    /// <summary>
    /// 如果还没有获取过宝箱的话，用这个
    /// </summary>
    private int GeneralGiveMultiChest()
    {
        // Rolls 0 to 99: 0 gives 5 (1%), 1–49 gives 4 (49%), 50–61 gives 3 (12%), 62–79 gives 2
        // (18%), and the rest give 1 (20%).
        int ret = 1;
        int rand = UnityEngine.Random.Range(0, 100);

        if (rand < 1)
        {
            ret = 5;
        }
        else if (rand < 50)
        {
            ret = 4;
        }
        else if (rand < 62)
        {
            ret = 3;
        }
        else if (rand < 80)
        {
            ret = 2;
        }
        else
        {
            ret = 1;
        }


        return ret;
    }


    /// <summary>
    /// 游戏胜利的时候，获得多宝箱的概率
    /// </summary>
    public int GeneralMultyChestWin(int stage) {
        // Always 1 while multiChestTotal is 0. After that, the GeneralGiveMultiChest table is used
        // until isGiveGoldChest is set.
        if(multiChestTotal == 0)
        {
            return 1;
        }

        int ret = 1;
        if(isGiveGoldChest == 0)
        {
            return GeneralGiveMultiChest();
        }

        // Out of 500, for stage 4 or lower: 6 at 0.6%, 5 at 1%, 4 at 8.4%, 3 at 14%, 2 at 30%, 1
        // at 46%.
        if (stage <= 4) {
            int rand = UnityEngine.Random.Range(0, 500);
            if (rand < 3) {
                ret = 6;
            } else if (rand < 8) {
                ret = 5;
            } else if (rand < 50) {
                ret = 4;
            } else if (rand < 120) {
                ret = 3;
            } else if (rand < 270) {
                ret = 2;
            } else
              {
                ret = 1;
            }
        } else
         {
            // Above stage 4: 6 at 0.4%, 5 at 0.8%, 4 at 7.8%, 3 at 15%, while 2 and 1 stay at 30%
            // and 46%.
            int rand = UnityEngine.Random.Range(0, 500);
            if (rand < 2) {
                ret = 6;
            } else if (rand < 6) {
                ret = 5;
            } else if (rand < 45) {
                ret = 4;
            } else if (rand < 120) {
                ret = 3;
            } else if (rand < 270) {
                ret = 2;
            } else
              {
                ret = 1;
            }
        }
        return ret;
    }



    /// <summary>
    /// 游戏失败的时候，获得多宝箱的概率
    /// </summary>
    public int GeneralMultyChestLose() {
        int ret = 1;
        // Out of 200: 6 at 1.5%, 5 at 3%, 4 at 8%, 3 at 12.5%, 2 at 25%, 1 at 50%.
        int rand = UnityEngine.Random.Range(0, 200);

        if (rand < 3) {
            ret = 6;
        } else if (rand < 9) {
            ret = 5;
        } else if (rand < 25) {
            ret = 4;
        } else if (rand < 50) {
            ret = 3;
        } else if (rand < 100) {
            ret = 2;
        } else
          {
            ret = 1;
        }

        return ret;
    }

    /// <summary>
    /// 快捷槽位满的时候，首先提供宝箱
    /// </summary>
    public int GeneralMultyChestWhenSlotFull()
    {
        int ret = 1;
        // Out of 100: 6 at 1%, 5 at 3%, 4 at 8%, 3 at 13%, 2 at 25%, 1 at 50%.
        int rand = UnityEngine.Random.Range(0, 100);

        if (rand < 1)
        {
            ret = 6;
        }
        else if (rand < 4)
        {
            ret = 5;
        }
        else if (rand < 12)
        {
            ret = 4;
        }
        else if (rand < 25)
        {
            ret = 3;
        }
        else if (rand < 50)
        {
            ret = 2;
        }
        else
        {
            ret = 1;
        }

        return ret;
    }


    /// <summary>
    /// Out of 100: 6 at 2%, 5 at 6%, 4 at 7%, 3 at 12%, 2 at 33%, 1 at 40%.
    /// </summary>
    public int GeneralMultyChestWhenSlotFullAndNoDimond()
    {
        int ret = 1;
        int rand = UnityEngine.Random.Range(0, 100);

        if (rand < 2)
        {
            ret = 6;
        }
        else if (rand < 8)
        {
            ret = 5;
        }
        else if (rand < 15)
        {
            ret = 4;
        }
        else if (rand < 27)
        {
            ret = 3;
        }
        else if (rand < 60)
        {
            ret = 2;
        }
        else
        {
            ret = 1;
        }

        return ret;
    }


    //临时解锁的，如果槽位宝箱已经解锁了，或者领取了，则重置这个数据
    public void ResetAdvReduceTimes()
    {
        // Any used reductions are reported to PopDataManager before being cleared.
        if(viewReduceChestTimes > 0)  //原来做了加秒处理
        {
            PopDataManager.GetInstance().AddReduceChestTimeCount();
        }

        // Reset and saved on every call, even when the count is already 0.
        viewReduceChestTimes = 0;
        PlayerPrefs.SetInt("viewReduceChestTimes", viewReduceChestTimes);
        PlayerPrefs.Save();
    }

    /// <summary>
    /// Each call takes a further 1800 seconds off the waiting slot in GetSlotUnlockLeftTime and is
    /// saved at once.
    /// </summary>
    public void AddAdvReduceTimes()
    {
        viewReduceChestTimes++;
        PlayerPrefs.SetInt("viewReduceChestTimes", viewReduceChestTimes);
        PlayerPrefs.Save();
    }

    //检查是不是要送一个金币宝箱
    public void CheckGiveGoldChest(int chestId)
    {
        // Only a chest with id above 3 sets the flag, and only while it is 0. Once set,
        // GeneralMultyChestWin stops using the GeneralGiveMultiChest table.
        if(isGiveGoldChest == 0 && chestId > 3)
        {
            GiveGoldChestCount();
        }
    }

   
    #endregion



    /// <summary>
    /// 发送宝箱的奖励，double不相加，追加到具体的传输数据里面
    /// </summary>
    public void GenenralTransData(TransactonData transData,bool isSaveChest = false)
    {
        // A new list replaces any earlier transData.chest, so only the current awards are saved.
        if (isSaveChest)
        {
            transData.chest = new List<ChestAward>();
        }

        for (int i = 0; i < chestAwards.Count; i++)
        {
            if (chestAwards[i].awType == ChestAwardType.gold)
            {
                // Assigned, not added: if the buffer held several gold entries, transData keeps
                // the last one's count. Diamonds work the same way.
                transData.coin = chestAwards[i].count;             
            }else if(chestAwards[i].awType == ChestAwardType.diamonds){
                transData.diamond = chestAwards[i].count;

            }else
            {
                // Each equipment award becomes its own EquipTrans, added through
                // TransactionManager.AddEquipTrans.
                EquipTrans trans = new EquipTrans(chestAwards[i].awardId, chestAwards[i].count);
                TransactionManager.AddEquipTrans(transData, trans);
            }



            if (isSaveChest)
            {
                // A new ChestAward is built from each award, so transData.chest holds separate
                // objects from the reused buffer's.
                ChestAward saveChestAward = new ChestAward(chestAwards[i]);
                transData.chest.Add(saveChestAward);
            }
        }

    }


    /// <summary>
    /// 赋值chestawards，仅用来克隆
    /// </summary>
    public void CloneChestAwards(JSONClass chest)
    {
        // Clears the buffer first, because FillChestAwards only appends.
        chestAwards.Clear();

        FillChestAwards(chestAwards, chest);
       
    }

    /// <summary>
    /// Appends to the given list without clearing it. One gold entry is always added from coin; a
    /// diamond entry is added only when present and positive; then one equipment entry per element
    /// of equips.
    /// </summary>
    public void FillChestAwards(List<ChestAward> cstAwards,JSONClass chest)
    {
        ChestAward chestAward = new ChestAward();
        chestAward.awType = ChestAwardType.gold;
        chestAward.awardId = -1;
        chestAward.count = chest["coin"].AsInt;
        chestAward.carQa = CardQuality.normal;
        cstAwards.Add(chestAward);

        if (chest["diamond"] != null && chest["diamond"].AsInt > 0)
        {
            ChestAward chestAward2 = new ChestAward();
            chestAward2.awType = ChestAwardType.diamonds;
            chestAward2.awardId = -1;
            chestAward2.count = chest["diamond"].AsInt;
            chestAward2.carQa = CardQuality.excellent;
            cstAwards.Add(chestAward2);



        }

        if (chest["equips"] != null)
        {//按照服务器的意思，装备只可能大于0


            for (int i = 0; i < chest["equips"].Count; i++)
            {
                ChestAward chestAward3 = new ChestAward();
                chestAward3.awType = ChestAwardType.equip;
                chestAward3.awardId = chest["equips"][i]["equipId"].AsInt;
                chestAward3.count = chest["equips"][i]["count"].AsInt;
                // The card quality is derived from the equipment's quality, so every equipId must
                // be known to EquipDataManager.GetEquipData.
                chestAward3.carQa = ConvertEquipQaToCardQa(EquipDataManager.GetEquipData(chestAward3.awardId).quality);

                cstAwards.Add(chestAward3);

            }

        }


    }

    /// <summary>
    /// Builds display text from the chest's first gold entry: equal min and max give one number
    /// such as "500", otherwise a range such as "300~500". A chest without gold gives "0".
    /// </summary>
    public string GetChestGoldSqure(int chestId)
    {

        GameChestData gcData = gameChestDatas[chestId - 1];

        for (int i = 0; i < gcData.cardDatas.cardType.Count; i++)
        {
            if (gcData.cardDatas.cardType[i] == ChestAwardType.gold)
            {
                if (gcData.cardDatas.minCardCount[i] == gcData.cardDatas.maxCardCount[i])
                {
                    return (gcData.cardDatas.maxCardCount[i]).ToString();
                }
                else
                {
                    return (gcData.cardDatas.minCardCount[i]) + "~" + (gcData.cardDatas.maxCardCount[i]);
                }
            }
        }

        return "0";
    }


    /// <summary>
    /// Scales the text like GeneralCurrencyAwardIncreace, by 1.2 per stage above 1 and truncated.
    /// Example: min 100 and max 200 at stage 2 give "120~240".
    /// </summary>
    public string GetChestGoldSqureIncrt(int chestId, int stage)
    {

        GameChestData gcData = gameChestDatas[chestId - 1];

        for (int i = 0; i < gcData.cardDatas.cardType.Count; i++)
        {
            if (gcData.cardDatas.cardType[i] == ChestAwardType.gold)
            {
                if (gcData.cardDatas.minCardCount[i] == gcData.cardDatas.maxCardCount[i])
                {
                    int temp = (int)(gcData.cardDatas.maxCardCount[i] * Mathf.Pow(1.2f, stage - 1));
                    return temp.ToString();
                }
                else
                {
                    int temp1 = (int)(gcData.cardDatas.minCardCount[i] * Mathf.Pow(1.2f, stage - 1));
                    int temp2 = (int)(gcData.cardDatas.maxCardCount[i] * Mathf.Pow(1.2f, stage - 1));
                    return temp1 + "~" + temp2;
                }
            }
        }

        return "0";
    }

    /// <summary>
    /// Scales the text like training gold, 10% per full 20 stages. Example: at stg 40, min 100 and
    /// max 200 give "120~240"; below 20 the values are unscaled.
    /// </summary>
    public string GetChestSingleGoldSqureIncrt(int chestId, int stg)
    {

        GameChestData gcData = gameChestDatas[chestId - 1];

        for (int i = 0; i < gcData.cardDatas.cardType.Count; i++)
        {
            if (gcData.cardDatas.cardType[i] == ChestAwardType.gold)
            {
                if (gcData.cardDatas.minCardCount[i] == gcData.cardDatas.maxCardCount[i])
                {
                    int temp = (int)(gcData.cardDatas.maxCardCount[i] * (1 + 0.1f * (stg / 20)));
                    return temp.ToString();
                }
                else
                {
                    int temp1 = (int)(gcData.cardDatas.minCardCount[i] * (1 + 0.1f * (stg / 20)));
                    int temp2 = (int)(gcData.cardDatas.maxCardCount[i] * (1 + 0.1f * (stg / 20)));
                    return temp1 + "~" + temp2;
                }
            }
        }

        return "0";
    }
}
