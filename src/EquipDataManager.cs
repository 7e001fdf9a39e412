/*
 * Keeps the player's equipment state and derives gameplay numbers from it. ReadConf loads the
 * equipment and property tables from JSON first, because every other method reads them.
 * LoadLocalData then restores equipped ids, levels and card counts from PlayerPrefs and builds
 * groupings by type, star and unlock condition, and Init restores or rerolls the daily sale list.
 * Ids are 1-based and read element id-1 of the config list, and EquipType and property types index
 * their arrays as value-1. Most changes are written back to PlayerPrefs at once, and some are also
 * sent over the websocket.
 */
using UnityEngine;
using System.Collections.Generic;
using System;
using System.Text;

/// <summary>
/// All state lives in static fields, so every caller shares one copy; IapEquips is the only
/// per-instance member.
/// </summary>
public class EquipDataManager
{
    /// <summary>
    /// Holds one row per player, each with equipTypeCount ids at index type-1; the rows stay null
    /// until ReadLocalPlayerEquips allocates them.
    /// </summary>
    public static int[][] curEquipsIds = new int[playerCount][];
    // ignore the type sequence from EquipmentType ,which is the order to show on ui
    public static int[] opponentEquipsIds = new int[equipTypeCount];

    /// <summary>
    /// Set by ReadConf. GetEquipData returns element id-1 of equipDataList, so the code depends on
    /// ids running from 1 to Count in list order.
    /// </summary>
    static EquipConfData equipConfData;
    static List<PropTypeData> propTypeDataList;

    /// <summary>
    /// Holds equipment ids per type, indexed by type-1, in config order; GroupEquipByType rebuilds
    /// it and nothing shown reorders it.
    /// </summary>
    public static List<List<int>> equipGrpByType;
    /// <summary>
    /// Starts with the same ids as equipGrpByType, but RefreshGrpWhenDisoRecommand reorders the
    /// lists in place for display.
    /// </summary>
    public static List<List<int>> equipGrpByTypeShow;
    // 员工推送
    static List<LevPushData> levPushDatas;

    public List<int> IapEquips;
    /// <summary>
    /// Ids whose config isSpec equals 1, in config order; GetSpecIndex and GetSpecEquip index into
    /// this list.
    /// </summary>
    static List<int> SpecEquipList;
    /// <summary>
    /// Five lists, where list k holds the ids with star k+1; an item whose star is outside 1..5 is
    /// in none of them.
    /// </summary>
    static List<List<int>> prizeEquipGrp;

    //new channel,not free for target unlock
    static List<int> newUnlockEquips;
    /// <summary>
    /// Indexed by the integer value of each item's unlockCond and sized by unlockCondCount.
    /// </summary>
    static List<List<int>> equipGrpByUnlock;
    /// <summary>
    /// Every unlockCond value in the config must be below this count, or LoadUnlockPercent indexes
    /// past the list.
    /// </summary>
    public static int unlockCondCount = 12;
    /// <summary>
    /// Ids gained for the first time, saved under "newEquips"; RemoveNewEquips takes them out again
    /// one at a time.
    /// </summary>
    static List<int> newEquips;

    /// <summary>
    /// Row of curEquipsIds used by the getters and setters; with playerCount 1, only 0 is a valid
    /// row.
    /// </summary>
    public static int curPlayerIndex = 0;
    public const int playerCount = 1;
    /// <summary>
    /// Size of each player row and of opponentEquipsIds, so the EquipType values used as type-1
    /// must lie in 1..5.
    /// </summary>
    public const int equipTypeCount = 5;

    // record level by id -1
    static List<int> equipLevs;
    // +1 every time buy;
    static List<int> equipCardCount;
    /// <summary>
    /// Daily purchase cap per sale slot, read by GetSaleCountLeft; the card tables also use it as
    /// the card cost for level 6.
    /// </summary>
    public const int saleTotal = 50;
    /// <summary>
    /// Three ids in slot order: normal, rare, epic. GetEquipPrice reads saleEquipCount with the
    /// same slot order.
    /// </summary>
    static List<int> saleEquips;
    /// <summary>
    /// Purchases per sale slot since the last refresh, at the same index as saleEquips.
    /// </summary>
    public static List<int> saleEquipCount;
    /// <summary>
    /// Stores the result of TimeManager Now().ToString(), which LoadSaleEquips passes back to
    /// IsDayRefresh.
    /// </summary>
    static string saleRefreshTime;
    public static int maxEquipLev = 8;
    // over today or not
    public static int tryLeft = 0;
    // only one equip can be used to try
    public static int tryOnceId = -1;
    public static EquipTryType shopTryType = EquipTryType.once;

    /// <summary>
    /// Must run before LoadLocalData, Init or any lookup, since all of them read equipConfData or
    /// propTypeDataList.
    /// </summary>
    public static void ReadConf(){        
        propTypeDataList = JsonUtil.parsePropTypeDatas();
        equipConfData = JsonUtil.parseEquipDatas();
    }

    /// <summary>
    /// 加载本地数据存档
    /// </summary>
    public static void LoadLocalData()
    {
        // Each step reads equipConfData, so ReadConf must already have run; the sale list is not
        // loaded here but in Init.
        ReadLocalPlayerEquips();
        LoadEquipLevs();
        LoadEquipCardCount();
        GroupEquipByType();
        LoadUnlockPercent();
    }

    public static void Init()
    {
        // Has to come after ReadConf, because a refresh in LoadSaleEquips walks the config list
        // and reads progress from GameDataManager.
        LoadSaleEquips();
    }

    /// <summary>
    /// init something that can't be done before login
    /// </summary>
    static void LoadLocalOnly()
    {
        // 试用的装备,1天内免费
        tryLeft = PlayerPrefs.GetInt("tryEquipLeft", 0);
        // -1 means no trial item. GetCurEquipData and IsTryThisEquip only look at tryOnceId while
        // tryLeft is above 0.
        tryOnceId = PlayerPrefs.GetInt("tryOnceId", -1);
    }

    public static bool IsSpecLevupMax(int equipId, int propIndex, int lev)
    {
        return true;
    }

    public static void AddSpecEquipProp(int equipId, int propIndex, int lev)
    {
    }


    /// <summary>
    /// Returns the index of the first level entry whose propType matches. When nothing matches it
    /// also returns 0, so the result can't tell a miss from a match at index 0.
    /// </summary>
    public static int GetPropIndex(EquipData equipData, int type)
    {
        int index = 0;
        for (int i = 0; i < equipData.levelDataList.Count; i++)
        {
            if (equipData.levelDataList[i].propType == type)
            {
                index = i;
                break;
            }
        }
        return index;
    }




    /// <summary>
    /// Linear search in SpecEquipList; an id that isn't there gives 0, the same as the first entry.
    /// </summary>
    public static int GetSpecIndex(int equipId)
    {
        int index = 0;
        for (int i = 0; i < SpecEquipList.Count; i ++){
            if(SpecEquipList[i] == equipId){
                index = i;
                break;
            }
        }
        return index;
    }

    /// <summary>
    /// First fills every row with the config defaults, then overlays any array saved under
    /// "PlayerEquipIds1" and up. The prefs keys are 1-based while the rows are 0-based. A shorter
    /// saved array only replaces its leading slots: saved [3,7] sets slots 0 and 1, and slots 2 to
    /// 4 keep their defaults. A saved array longer than equipTypeCount would index past the row.
    /// </summary>
    static void ReadLocalPlayerEquips()
    {
        for (int i = 0; i < playerCount; i++)
        {
            curEquipsIds[i] = new int[equipTypeCount];
            for (int j = 0; j < equipTypeCount; j ++)
            {
                // newPlayerEquipId needs at least equipTypeCount entries, and entry j is the
                // starting id for type j+1.
                curEquipsIds[i][j] = equipConfData.newPlayerEquipId[j];
            }
        }

        for (int i = 1; i < playerCount + 1; i++ )
        {
            string lab = "PlayerEquipIds" + i;
            int[] ints = PlayerPrefsX.GetIntArray(lab);
            // An empty result counts as no save, so the defaults are written once and read back on
            // later loads.
            if (ints.Length > 0)
            {
                for (int j = 0; j < ints.Length; j++)
                {
                    curEquipsIds[i - 1][j] = ints[j];
                }
            }
            else
            {
                PlayerPrefsX.SetIntArray(lab, curEquipsIds[i - 1]);
            }
        }
    }

    /// <summary>
    /// 将装备按类型分组
    /// 按星级分组
    /// </summary>
    static void GroupEquipByType()
    {
        // Every call replaces all four collections, which throws away any display order that
        // RefreshGrpWhenDisoRecommand built up.
        equipGrpByType = new List<List<int>>();
        equipGrpByTypeShow = new List<List<int>>();
        SpecEquipList = new List<int>();
        prizeEquipGrp = new List<List<int>>();
        for (int i = 0; i < equipTypeCount; i ++){
            List<int> grpByType = new List<int>();
            equipGrpByType.Add(grpByType);
            List<int> grpByTypeShow = new List<int>();
            equipGrpByTypeShow.Add(grpByTypeShow);
        }
        // The five star buckets match the range check at the star test below.
        for (int i = 0, count = 5; i < count; i++){
            List<int> grpByStar = new List<int>();
            prizeEquipGrp.Add(grpByStar);
        }

        List<EquipData> all = equipConfData.equipDataList;
        for (int i = 0; i < all.Count; i ++){
            // An item's type minus 1 must be in 0..equipTypeCount-1, or the Add indexes outside
            // the group list.
            equipGrpByType[(int)all[i].type - 1].Add(all[i].id);
            equipGrpByTypeShow[(int)all[i].type - 1].Add(all[i].id);
            if (all[i].star > 0 && all[i].star <= 5)
            {
                prizeEquipGrp[all[i].star-1].Add(all[i].id);
            }
            if(all[i].isSpec == 1){
                SpecEquipList.Add(all[i].id);
            }
        }
    }

    // can have part equip
    public static int GetSpecEquipCount()
    {
        return SpecEquipList.Count;
    }
    /// <summary>
    /// An index out of range returns 0, which is not an id that GetEquipData can resolve, since ids
    /// start at 1.
    /// </summary>
    public static int GetSpecEquip(int index)
    {
        if (index < 0 || index > SpecEquipList.Count - 1)
        {
            return 0;
        }
        return SpecEquipList[index];
    }

    public static int GetPrizeStarGrpCount()
    {
        return prizeEquipGrp.Count;
    }

    /// <summary>
    /// An invalid group index falls back to the count of group 0, the one-star items, and never
    /// returns 0.
    /// </summary>
    public static int GetPrizeStarEquipCount(int grpIndex)
    {
        if (grpIndex >= prizeEquipGrp.Count || grpIndex < 0)
        {
            return prizeEquipGrp[0].Count;
        }
        return prizeEquipGrp[grpIndex].Count;
    }

    /// <summary>
    /// An invalid group resets both indices to 0, and an invalid item index in a valid group resets
    /// only the item index. With grpIndex 7 the result is prizeEquipGrp[0][0]; with grpIndex 2,
    /// index 9 and four items it is prizeEquipGrp[2][0]. The chosen group must not be empty.
    /// </summary>
    public static int GetPrizeEquip(int grpIndex, int index)
    {
        int usingGrpIndex = grpIndex;
        int usingIndex = index;
        if (grpIndex >= prizeEquipGrp.Count || grpIndex < 0)
        {
            usingGrpIndex = 0;
            usingIndex = 0;
        }
        if (usingIndex < 0 || usingIndex > prizeEquipGrp[usingGrpIndex].Count - 1)
        {
            usingIndex = 0;
        }
        return prizeEquipGrp[usingGrpIndex][usingIndex];
    }

    /// <summary>
    /// judge refresh, save
    /// </summary>
    static void LoadSaleEquips()
    {
        // Rerolls when nothing is saved or when TimeManager reports a day change since the stored
        // time. Otherwise it keeps the saved ids and their purchase counts.
        saleEquips = PlayerPrefsX.GetIntList("saleEquips");
        saleEquipCount = PlayerPrefsX.GetIntList("saleEquipCount");
        if (saleEquips.Count == 0)
            RefreshSaleEquips();
        else {
            // Only read in this branch, because on the refresh path RefreshSaleEquips sets and
            // saves a new time itself.
            saleRefreshTime = PlayerPrefs.GetString("saleRefreshTime");
            if (TimeManager.GetInstance().IsDayRefresh(saleRefreshTime))
            {
                RefreshSaleEquips();
            }
        }
    }

    /// <summary>
    /// Puts epic and rare items in their own buckets whatever their unlock value. Items of any
    /// other quality only qualify once unlocked: bows by the training pass count and all other
    /// types by the multi stage. It then picks one id from each bucket and saves the list, the time
    /// and zeroed counts.
    /// </summary>
    public static void RefreshSaleEquips()
    {
        // saleEquips and saleEquipCount come from LoadSaleEquips, so this needs Init to have run
        // at least once.
        saleEquips.Clear();
        List<int> notRareAndEpic = new List<int>();
        List<int> zhuangbeiRare = new List<int>();
        List<int> zhuangbeiEpic = new List<int>();
        // rare and epic
        for (int i = 0; i < equipConfData.equipDataList.Count; i++)
        {
            if (equipConfData.equipDataList[i].quality == EquipQuality.epic)
            {
                zhuangbeiEpic.Add(equipConfData.equipDataList[i].id);
            }
            else if (equipConfData.equipDataList[i].quality == EquipQuality.rare)
            {
                zhuangbeiRare.Add(equipConfData.equipDataList[i].id);
            }
            else
            {
                // 弓特殊处理
                if (equipConfData.equipDataList[i].type == EquipType.bow)
                {
                    // An item qualifies when its unlock value is at most the progress, so an
                    // unlock of 0 is always available.
                    if (equipConfData.equipDataList[i].unlock <= GameDataManager.GetPassTrainingCount())
                    {
                        notRareAndEpic.Add(equipConfData.equipDataList[i].id);
                    }
                }
                else
                {
                    if (equipConfData.equipDataList[i].unlock <= GameDataManager.GetMultiStage())
                    {
                        notRareAndEpic.Add(equipConfData.equipDataList[i].id);
                    }
                }
            }
        }
        // Random.Range with int arguments excludes the upper bound, so each bucket needs at least
        // one candidate for the index to be valid.
        int n = UnityEngine.Random.Range(0, notRareAndEpic.Count);
        saleEquips.Add(notRareAndEpic[n]);
        int m = UnityEngine.Random.Range(0, zhuangbeiRare.Count);
        saleEquips.Add(zhuangbeiRare[m]);
        int o = UnityEngine.Random.Range(0, zhuangbeiEpic.Count);
        saleEquips.Add(zhuangbeiEpic[o]);

        // The string is saved so that later loads can compare against it with IsDayRefresh.
        saleRefreshTime = TimeManager.GetInstance().Now().ToString();
        PlayerPrefs.SetString("saleRefreshTime", saleRefreshTime);

        PlayerPrefsX.SetIntList("saleEquips", saleEquips);
        // Resets the count to exactly three zeros, one for each sale slot added above.
        saleEquipCount.Clear();
        for (int i = 0; i < 3;i ++)
        {
            saleEquipCount.Add(0);
        }
        PlayerPrefsX.SetIntList("saleEquipCount", saleEquipCount);
    }

    /// <summary>
    /// True only for items priced in diamonds above 200; a price of exactly 200 does not qualify.
    /// </summary>
    static bool IsEquipCouldRecommended(EquipData curEquip)
    {
        if (curEquip.currency == CurrencyType.diamond && curEquip.price > 200)
        {
            return true;
        }
        return false;
    }

    static void ResetLevPushEquip()
    {
        // Collects every item with levpush above 0 as a level-to-id pair. levPushDatas stays null
        // until this runs, and GetEquipLevPushData iterates it.
        levPushDatas = new List<LevPushData>();
        for (int i = 0; i < equipConfData.equipDataList.Count; i++)
        {
            if (equipConfData.equipDataList[i].levpush > 0)
            {
                LevPushData push = new LevPushData();
                push.lev = equipConfData.equipDataList[i].levpush;
                push.equipId = equipConfData.equipDataList[i].id;
                levPushDatas.Add(push);
            }
        }
    }

    /// <summary>
    /// Returns the first pair for that level, or null when none has it.
    /// </summary>
    public static LevPushData GetEquipLevPushData(int lev)
    {
        for (int i = 0; i < levPushDatas.Count; i++)
        {
            if (levPushDatas[i].lev == lev)
            {
                return levPushDatas[i];
            }
        }
        return null;
    }

    /// <summary>
    /// Returns what is equipped for the type, or the trial item when one applies. It does not
    /// search the owned items.
    /// </summary>
    public static EquipData GetBestOwnedEquip(EquipType type)
    {
        return GetCurEquipData(type);
    }

    public static List<int> GetEquipsByGrpType(EquipType type)
    {
        // Returns the live list, so a caller that changes it changes the grouping for everyone.
        return equipGrpByType[(int)type - 1];
    }

    public static EquipData GetEquipData(int id)
    {
        // There is no bounds check, so id must be between 1 and the config count.
        return equipConfData.equipDataList[id - 1];
    }
    public static int GetEquipTotalCount()
    {
        return equipConfData.equipDataList.Count;
    }

    public static string GetPropName(int type)
    {
        // Property types are 1-based, the same as equipment ids.
        return propTypeDataList[type-1].name;
    }

    public static PropTypeData GetPropTypeData(int type)
    {
        return propTypeDataList[type - 1];
    }

    /// <summary>
    /// An item counts as owned once it has at least one card; IsOwnedThisEquip applies the same
    /// test.
    /// </summary>
    public static bool IsOwnedEquip(int id)
    {
        if (equipCardCount[id - 1] > 0)
        {
            return true;
        }
        return false;
    }

    // equipId,(not index)
    public static void ObtainEquip(int equipId, int count = 1)
    {
        // Checks the count before adding cards, so only the first time an item is gained puts it
        // into newEquips. After ChangeEquipCardCount the count would already be positive.
        if (GetEquipCardCount(equipId) <= 0)
        {
            AddNewEquips(equipId);
        }
        ChangeEquipCardCount(equipId, count);
    }

    // equipId,(not index)
    public static void ObtainEquipOnline(int equipId, int count = 1)
    {
        if (GetEquipCardCount(equipId) <= 0)
        {
            AddNewEquips(equipId);
        }
        ChangeEquipCardCount(equipId, count);
        // Sends the "uoe" message with the id after the card count is saved locally.
        NetManager.GetInstance().SendMsgToWs("uoe", equipId, null, null);
    }

    public static int GetCurEquipId(EquipType equipType){
        // Reads the stored slot only and ignores any trial item, unlike GetCurEquipData.
        return curEquipsIds[curPlayerIndex][(int)equipType - 1];
    }

    /// <summary>
    /// With isSave false only memory changes; saving writes the whole row for the current player
    /// under its 1-based key.
    /// </summary>
    public static void SetCurEquipId(EquipType equipType,int equipId, bool isSave = true){
        curEquipsIds[curPlayerIndex][(int)equipType-1] = equipId;
        if (isSave)
        {
            int countLab = curPlayerIndex + 1;
            string lab = "PlayerEquipIds" + countLab;
            PlayerPrefsX.SetIntArray(lab, curEquipsIds[curPlayerIndex]);
        }
    }

    public static int GetOpponentEquipId(EquipType equipType){
        return opponentEquipsIds[(int)equipType - 1];
    }

    public static EquipData GetOpponentEquipData(EquipType equipType){
        // Needs the slot to be set first; the default 0 would index element -1.
        return equipConfData.equipDataList[opponentEquipsIds[(int)equipType - 1]-1];
    }

    public static void SetOpponentEquipId(EquipType equipType,int equipId){
        opponentEquipsIds[(int)equipType-1] = equipId;
    }

    public static EquipData GetCurEquipData(EquipType equipType){
        // The && short-circuits, so tryOnceId is only resolved while tryLeft is positive. TryOnce
        // sets tryLeft without choosing an item, so an id from GeneralMultiPushEquip or
        // GeneralSinglePushEquip has to be in place first.
        if (tryLeft > 0 && GetEquipData(tryOnceId).type == equipType)
        {
            return equipConfData.equipDataList[tryOnceId-1];
        }
        int curId = curEquipsIds[curPlayerIndex][(int)equipType-1];
        return equipConfData.equipDataList[curId-1];
    }




    /// <summary>
    /// Adds 1 to the raw value, then scales it by the arrow's increasePower effect as a percent and
    /// by the player's head effect. For example, a raw 1.5 becomes 2.5, and an arrow effect of 20
    /// makes it 2.5 × 1.2 = 3.0.
    /// </summary>
    static float GetPowerEffectData(float data)
    {
        float x = data + 1;
        EquipData equipData = GetCurEquipData(EquipType.arrow);
        if (equipData.chrct == EquipCharacteristic.increasePower)
        {
            x = x * (1 + GetEquipChrctEffect(equipData) / 100);
        }
        if (HeadManager.GetSelfHead().effect > 0)
        {
            x = x * (1 + HeadManager.GetSelfHead().effect / 100);
        }
        return x;
    }

    /// <summary>
    /// Uses the max-level entry of the matching property, boosts property type 1 through
    /// GetPowerEffectData, and clamps the boosted value to the type's limit. It returns 0 when the
    /// item has no entry for that property.
    /// </summary>
    public static float GetTryEquipPropData(EquipData equipData, PropType propType)
    {
        for (int i = 0; i < equipData.levelDataList.Count; i++)
        {
            if ((int)propType == equipData.levelDataList[i].propType)
            {
                float x = equipData.levelDataList[i].effectData[GetEquipData(equipData.id).maxLev - 1];
                if (equipData.levelDataList[i].propType == 1)
                {
                    x = GetPowerEffectData(x);
                }
                if (x > propTypeDataList[((int)propType )- 1].limitData)
                {
                    x = propTypeDataList[((int)propType) - 1].limitData;
                }
                return x;
            }
        }
        return 0;
    }

    /// <summary>
    /// A trial item is valued at max level; otherwise entry lev-1 is used, so level 3 reads
    /// effectData[2]. The clamp comes after the power boost.
    /// </summary>
    public static float GetEquipPropData(EquipData equipData, PropType propType)
    {
        if (IsTryThisEquip(equipData))
        {
            return GetTryEquipPropData(equipData, propType);
        }
        for (int i = 0; i < equipData.levelDataList.Count; i++){
            if((int)propType == equipData.levelDataList[i].propType){
                float x = equipData.levelDataList[i].effectData[GetEquipLev(equipData.id) - 1];
                if (equipData.levelDataList[i].propType == 1)
                {
                    x = GetPowerEffectData(x);
                }
                if (x > propTypeDataList[((int)propType) - 1].limitData)
                {
                    x = propTypeDataList[((int)propType) - 1].limitData;
                }
                return x;
            }
        }
        return 0;
    }

    /// <summary>
    /// Reads the entry for the previous level, lev-2, so the item must be at level 2 or higher. It
    /// clamps before the power boost and returns a ratio to the limit: a value of 0.4 against a
    /// limit of 0.8 gives 0.5.
    /// </summary>
    public static float GetEquipPropPrevPercentByIndex(EquipData equipData, int index)
    {
        float value = equipData.levelDataList[index].effectData[GetEquipLev(equipData.id) - 2];
        float limit = propTypeDataList[equipData.levelDataList[index].propType - 1].limitData;
        if (value > limit)
        {
            value = limit;
        }
        if (equipData.levelDataList[index].propType == 1)
        {
            value = GetPowerEffectData(value);
            return value / limit;
        }
        return value / limit;
    }

    // isMax convert together
    public static float GetEquipPropPercentByIndex(EquipData equipData, int index)
    {
        float value = equipData.levelDataList[index].effectData[GetEquipLev(equipData.id) - 1];
        float limit = propTypeDataList[equipData.levelDataList[index].propType - 1].limitData;
        if (value > limit)
        {
            value = limit;
        }
        if (equipData.levelDataList[index].propType == 1)
        {
            value = GetPowerEffectData(value);
            return value / (1 + limit);
        }
        return value / limit;
    }

    /// <summary>
    /// Same ratio as GetEquipPropPercentByIndex, but it reads the max-level entry whatever the
    /// current level.
    /// </summary>
    public static float GetEquipMaxPropPercentByIndex(EquipData equipData, int index)
    {
        float value = equipData.levelDataList[index].effectData[equipData.maxLev - 1];
        float limit = propTypeDataList[equipData.levelDataList[index].propType - 1].limitData;
        if (value > limit)
        {
            value = limit;
        }
        if (equipData.levelDataList[index].propType == 1)
        {
            value = GetPowerEffectData(value);
            return value / (1 + limit);
        }
        return value / limit;
    }

    /// <summary>
    /// Returns the gain from the previous level to the current one, with only the current value
    /// clamped. zoomin is scaled by 8, stability stays raw, and every other type is multiplied by
    /// 100: 0.25 to 0.30 gives 5. The item must be at level 2 or higher.
    /// </summary>
    public static float GetEquipPropUpgradeAddByIndex(EquipData equipData, int index)
    {
        float value = equipData.levelDataList[index].effectData[GetEquipLev(equipData.id) - 1];
        float lastValue = equipData.levelDataList[index].effectData[GetEquipLev(equipData.id) - 2];
        float limit = propTypeDataList[equipData.levelDataList[index].propType - 1].limitData;
        if (value > limit)
        {
            value = limit;
        }

        PropType type = (PropType)equipData.levelDataList[index].propType;
        if (type == PropType.zoomin)
        {
            return (value - lastValue) * 8;
        }
        else if (type == PropType.stability)
        {
            return value - lastValue;
        }
        return (value - lastValue) * 100;
    }

    /// <summary>
    /// At max level this returns the current ratio. Otherwise effectData[lev] is the next level's
    /// entry, because lev-1 holds the current one.
    /// </summary>
    public static float GetEquipNextPropPercentByIndex(EquipData equipData, int index)
    {
        if (IsEquipMaxLev(equipData.id))
        {
            return GetEquipPropPercentByIndex(equipData, index);
        }
        float value = equipData.levelDataList[index].effectData[GetEquipLev(equipData.id)];
        float limit = propTypeDataList[equipData.levelDataList[index].propType - 1].limitData;
        if (value > limit)
        {
            value = limit;
        }
        if (equipData.levelDataList[index].propType == 1)
        {
            value = GetPowerEffectData(value);
            return value / limit;
        }
        return value / limit;
    }

    /// <summary>
    /// Returns the clamped current-level value with no power boost and no trial override.
    /// </summary>
    public static float GetEquipPropDataByIndex(EquipData equipData, int index)
    {
        float value = equipData.levelDataList[index].effectData[GetEquipLev(equipData.id) - 1];
        float limit = propTypeDataList[equipData.levelDataList[index].propType - 1].limitData;
        if (value > limit)
        {
            value = limit;
        }
        return value;
    }


    /// <summary>
    /// Removes the id first so it is never listed twice, then reinserts it before the first unowned
    /// id larger than itself. If nothing matches, i ends at count and the id goes to the end.
    /// Example: list [2,5,8,9] with 2 and 5 owned, and id 6 gives [2,5,6,8,9].
    /// </summary>
    public static void RefreshGrpWhenDisoRecommand(EquipData recommandData){
        List<int> equips = equipGrpByTypeShow[(int)recommandData.type - 1];

        equips.Remove(recommandData.id);
        int data = 0;
        int i = 0;
        for(int count = equips.Count; i < count; i ++){
            data = equips[i];
            if(!IsOwnedEquip(data) && data > recommandData.id){
                // 当前id比其中数据大，那么插到数据前
                break;
            }
        }
        equips.Insert(i, recommandData.id);
    }

    public static List<int> GetEquipGrpShow(EquipType type){
        return equipGrpByTypeShow[(int)type - 1];
    }

    public static int GetEquipShowIndex(EquipType type, int equipId){
        List<int> equips = GetEquipGrpShow(type);
        // Returns -1 when the id is not in that type's display list.
        return equips.IndexOf(equipId);
    }

    /// <summary>
    /// 获得新装备
    /// 到了未拥有的装备，转到新装备条款
    /// </summary>
    /// <param name="equipData"></param>
    public static void ObtainNewEquip(EquipData equipData)
    {
        // Both wrappers grant one card through the online path, which also marks first-time items
        // as new.
        ObtainEquipOnline(equipData.id, 1);
    }

    public static void ObtainNewEquipNoequip(EquipData equipData){
        ObtainEquipOnline(equipData.id, 1);
    }

    public static string GetPropDataDesc(PropType propType, float propAddtion){
        return DescManager.GetInstance().GetEquipPropDataDesc(propType, propAddtion);
    }

    public static void CheckIsTryOnce()
    {
        // Each call uses up one trial charge and does nothing at zero. When the last charge goes,
        // the trial id is cleared to -1, and both values are saved.
        if (tryLeft > 0)
        {
            tryLeft--;
            PlayerPrefs.SetInt("tryEquipLeft", tryLeft);
            if (tryLeft <= 0)
            {
                tryOnceId = -1;
                PlayerPrefs.SetInt("tryOnceId", tryOnceId);
            }
            PlayerPrefs.Save();
        }

    }

    public static void TryOnce()
    {
        // Refills the charges from the config value but keeps the current trial id, which the push
        // methods pick.
        tryLeft = GameConfig.tryVideoEquipTime;
        PlayerPrefs.SetInt("tryEquipLeft", tryLeft);
        PlayerPrefs.Save();
    }

    public static float GetPropAdd(PropType type)
    {
        // Returns a multiplier of 1 plus the property value: bounds comes from the gear, skill
        // from the sight, and every other type gives 1. A bounds value of 0.15 gives 1.15.
        if (type == PropType.bounds)
        {
            return 1 + GetEquipPropData(EquipDataManager.GetCurEquipData(EquipType.gear), PropType.bounds);
        }
        else if(type == PropType.skill){
            return 1 + GetEquipPropData(EquipDataManager.GetCurEquipData(EquipType.sight), PropType.skill);
        }
        return 1;
    }

    public static bool IsHidproperty(PropType type)
    {
        if (type == PropType.stability)
        {
            return true;
        }
        return false;
    }

    /// <summary>
    /// Upper bounds are inclusive, so 20 gives 1 and 22 gives 1.75; any distance above 40 gives 4.
    /// </summary>
    public static float GetPowerLimit(float distance)
    {
        if (distance <= 20f)
        {
            return 1f;
        }
        else if (distance <= 25f)
        {
            return 1.75f;
        }
        else if (distance <= 30f)
        {
            return 2.25f;
        }
        else if (distance <= 35f)
        {
            return 2.75f;
        }
        else if (distance <= 40f)
        {
            return 3.2f;
        }
        return 4f;
    }

    /// <summary>
    /// Compares bow strength with the same distance tiers as GetPowerLimit. A bow with
    /// removePowerLimit always passes. At distance 28 a strength of 2.1 falls short of the 2.25
    /// tier and returns false.
    /// </summary>
    public static bool IsPowerEnough(float distance)
    {
        EquipData equipData = GetCurEquipData(EquipType.bow);
        if (equipData.chrct == EquipCharacteristic.removePowerLimit)
        {
            return true;
        }
        // The strength is read after the characteristic check, so bows that bypass the limit skip
        // the property lookup.
        float data = GetEquipPropData(equipData, PropType.strength);
        if (distance <= 20f)
        {
            return true;
        }
        else if (distance <= 25f)
        {
            if (data >= 1.75f)
            {
                return true;
            }
        }
        else if (distance <= 30f)
        {
            if (data >= 2.25f)
            {
                return true;
            }
        }
        else if (distance <= 35f)
        {
            if (data >= 2.75f)
            {
                return true;
            }
        }
        else if (distance <= 40f)
        {
            if (data >= 3.2f)
            {
                return true;
            }
        }
        else
        {
            if (data >= 4f)
            {
                return true;
            }
        }

        return false;
    }

    /// <summary>
    /// 得到弓拉满范围的论数
    /// </summary>
    /// <param name="distance"></param>
    /// <returns></returns>
    public static int GetEquipPowerLimit(float distance){
        if (distance <= 20f)
        {
            return 1;
        }
        else if (distance <= 25f)
        {
            return 6;
        }
        else if (distance <= 30f)
        {
            return 16;
        }
        else if (distance <= 35f)
        {
            return 18;
        }
        else if (distance <= 40f)
        {
            return 21;
        }
        return 26;
    }

    /// <summary>
    /// 普通推送装备
    /// </summary>
    /// <param name="type"></param>
    /// <returns></returns>
    static EquipData GeneralPushEquip(EquipType type)
    {
        // Candidates have the same type, an isThreshold of 1 and an id above the one currently in
        // use, which may be the trial item. One is picked at random, or null is returned when
        // there are none.
        List<int> equips = GetEquipsByGrpType(type);
        EquipData curEquip = GetBestOwnedEquip(type);
        List<EquipData> changeDataList = new List<EquipData>();
        for (int i = 0; i < equips.Count; i ++)
        {
            EquipData tmpData = GetEquipData(equips[i]);
            if (tmpData.isThreshold == 1 && curEquip.id < tmpData.id)
            {
                changeDataList.Add(tmpData);
            }
        }

        if (changeDataList.Count == 0)
        {
            return null;
        }

        int idx = UnityEngine.Random.Range(0, changeDataList.Count);

        return changeDataList[idx];
    }

    public static void GeneralMultiPushEquip()
    {
        // Collects epic items other than bow and sight types, stores a random one as the trial id
        // and saves it. It does not touch tryLeft, and at least one epic candidate is needed.
        List<int> retList = new List<int>();
        for (int i = 0; i < equipConfData.equipDataList.Count; i++)
        {
            EquipData tmpData = equipConfData.equipDataList[i];
            if (tmpData.type == EquipType.bow || tmpData.type == EquipType.sight)
            {
                continue;
            }
            if (tmpData.quality == EquipQuality.epic)
            {
                retList.Add(tmpData.id);
            }

        }
        int idx = UnityEngine.Random.Range(0, retList.Count);
        tryOnceId = retList[idx];
        PlayerPrefs.SetInt("tryOnceId", tryOnceId);
        PlayerPrefs.Save();
    }

    public static void GeneralSinglePushEquip()
    {
        // The same as GeneralMultiPushEquip, but only battleBow is left out, so bows and sights
        // can be picked.
        List<int> retList = new List<int>();
        for (int i = 0; i < equipConfData.equipDataList.Count; i++)
        {
            EquipData tmpData = equipConfData.equipDataList[i];
            if (tmpData.type == EquipType.battleBow)
            {
                continue;
            }
            if (tmpData.quality == EquipQuality.epic)
            {
                retList.Add(tmpData.id);
            }

        }
        int idx = UnityEngine.Random.Range(0, retList.Count);
        tryOnceId = retList[idx];
        PlayerPrefs.SetInt("tryOnceId", tryOnceId);
        PlayerPrefs.Save();
    }

    /// <summary>
    /// 等级低于20级，也进行推送
    /// 随机搞
    /// </summary>
    /// <param name="type"></param>
    /// <returns></returns>
    public static EquipData GeneralPushEquipBeforeLev20()
    {
        // Tries types in a fixed order (bow, arrow, gear, sight) and returns the first candidate
        // found; null only if all four have none.
        EquipData equipData = GeneralPushEquip(EquipType.bow);
        if (equipData != null)
        {
            return equipData;
        }

        equipData = GeneralPushEquip(EquipType.arrow);
        if (equipData != null)
        {
            return equipData;
        }

        equipData = GeneralPushEquip(EquipType.gear);
        if (equipData != null)
        {
            return equipData;
        }

        equipData = GeneralPushEquip(EquipType.sight);
        if (equipData != null)
        {
            return equipData;
        }

        return null;
    }

    /// <summary>
    /// 等级大于20级，开始较为真实的推送
    /// 要去除弓
    /// </summary>
    /// <returns></returns>
    public static EquipData GeneralPushEquipAfterLev20()
    {
        // Range(0, 3) gives 0, 1 or 2 with equal chance, so bow, arrow and sight each get a third.
        // There is no fallback to another type, and gear is never tried.
        int arraw = UnityEngine.Random.Range(0, 3);
        if (arraw == 0)
        {
            EquipData equipData = GeneralPushEquip(EquipType.bow);
            if (equipData != null)
            {
                return equipData;
            }
        }
        else if (arraw == 1)
        {
            EquipData equipData = GeneralPushEquip(EquipType.arrow);
            if (equipData != null)
            {
                return equipData;
            }
        }
        else
        {
            EquipData equipData = GeneralPushEquip(EquipType.sight);
            if (equipData != null)
            {
                return equipData;
            }
        }
        return null;
    }

    public static bool IsOwnedThisEquip(int equipid)
    {
        if (equipCardCount[equipid - 1] > 0)
        {
            return true;
        }
        return false;
    }

    /// <summary>
    /// Buckets every id by its unlockCond value, then loads both pending lists from prefs; each
    /// freshly built list is replaced straight away by the loaded one.
    /// </summary>
    static void LoadUnlockPercent()
    {
        equipGrpByUnlock = new List<List<int>>();
        equipGrpByUnlock = new List<List<int>>();
        for (int i = 0; i < unlockCondCount; i++)
        {
            equipGrpByUnlock.Add(new List<int>());
        }
        for (int i = 0; i < equipConfData.equipDataList.Count; i++)
        {
            equipGrpByUnlock[(int)equipConfData.equipDataList[i].unlockCond].Add(equipConfData.equipDataList[i].id);
        }

        newUnlockEquips = new List<int>();
        newUnlockEquips = PlayerPrefsX.GetIntList("newUnlockEquips");

        newEquips = new List<int>();
        newEquips = PlayerPrefsX.GetIntList("newEquips");
    }

    /// <summary>
    /// Every condition except sale counts as free; IsFreeTargetUnlock below also excludes miniGame.
    /// </summary>
    public static bool IsFreeUnlock(int equipId){
        EquipData tmpData = GetEquipData(equipId);
        if (tmpData.unlockCond != EquipUnlockCond.sale)
        {
            return true;
        }
        return false;
    }

    public static bool IsFreeTargetUnlock(int equipId)
    {
        EquipData tmpData = GetEquipData(equipId);
        if (tmpData.unlockCond != EquipUnlockCond.sale && tmpData.unlockCond != EquipUnlockCond.miniGame)
        {
            return true;
        }
        return false;
    }

    public static void AddNewUnlockEquips(int equipId)
    {
        // Adding an id that is already there changes nothing and skips the save.
        int idx = newUnlockEquips.IndexOf(equipId);
        if (idx < 0)
        {
            newUnlockEquips.Add(equipId);
            PlayerPrefsX.SetIntList("newUnlockEquips", newUnlockEquips);
        }
    }

    public static void RemoveNewUnlockEquips(int equipId)
    {
        // Saves even when the id was not in the list.
        newUnlockEquips.Remove(equipId);
        PlayerPrefsX.SetIntList("newUnlockEquips", newUnlockEquips);
    }

    public static void AddNewEquips(int equipId)
    {
        // Only the first insertion saves and clears GameDataManager.isGoneEquipShop; repeated ids
        // leave both alone.
        int idx = newEquips.IndexOf(equipId);
        if (idx < 0)
        {
            newEquips.Add(equipId);
            PlayerPrefsX.SetIntList("newEquips", newEquips);
            // red point related
            GameDataManager.isGoneEquipShop = false;
        }
    }

    public static void RemoveNewEquips(int equipId)
    {
        newEquips.Remove(equipId);
        PlayerPrefsX.SetIntList("newEquips", newEquips);
    }

    public static int GetNewEquipCount()
    {
        return newEquips.Count;
    }
    public static EquipData GetNewEquipData(int idx)
    {
        // idx must be below GetNewEquipCount.
        return GetEquipData(newEquips[idx]);
    }
    public static bool IsInNewEquip (int equipId)
    {
        if (newEquips.Count > 0 && newEquips.IndexOf(equipId) >= 0) {
            return true;
        }
        return false;
    }

    /// <summary>
    /// True if any id waiting in newEquips has the given type.
    /// </summary>
    public static bool IsTypeInNewEquip(EquipType type)
    {
        for (int i = 0; i < newEquips.Count; i++)
        {
            if (GetEquipData(newEquips[i]).type == type)
            {
                return true;
            }
        }
        return false;
    }

    public static bool IsInNewUnlockEquips(int equipId)
    {
        if (newUnlockEquips.IndexOf(equipId) >= 0)
        {
            return true;
        }
        return false;
    }
    public static int GetNewUnlockEquipId(int idx)
    {
        return newUnlockEquips[idx];
    }

    public static EquipData GetNewUnlockEquip(int idx)
    {
        return GetEquipData(GetNewUnlockEquipId(idx));
    }

    public static int GetNewUnlockEquipsCount()
    {
        return newUnlockEquips.Count;
    }

    public static void CheckHasUnlockedEquip(EquipUnlockCond cond)
    {
        // Items of this condition that are neither owned nor waiting to be claimed are judged again.
        List<int> equips = equipGrpByUnlock[(int)cond];
        for (int i = 0; i < equips.Count; i++)
        {
            if (!IsOwnedEquip(equips[i]) && !IsInNewUnlockEquips(equips[i]))
            {
                JudgeEquipUnlock(equips[i]);
            }
        }
    }

    /// <summary>
    /// An item unlocks when its progress counter reaches requied. For levup, sign, viewVedio and
    /// winMultiGold, forFree becomes false, so the item is only queued in newUnlockEquips to be
    /// claimed. The other matched conditions also grant it at once. sale, miniGame and any unlisted
    /// condition fall to default and never unlock here. Example: passTraining with requied 10 and
    /// ten passes is granted and queued.
    /// </summary>
    static void JudgeEquipUnlock(int equipId)
    {
        EquipData data = GetEquipData(equipId);
        bool canUnlock = false;
        bool forFree = true;
        switch (data.unlockCond)
        {
            case EquipUnlockCond.levup:
                if (GameDataManager.lev >= data.requied)
                {
                    canUnlock = true;
                    forFree = false;
                }
                break;
            case EquipUnlockCond.passChallenge:
                if (MissionDataManager.GetFinishChallengeCount() >= data.requied)
                {
                    canUnlock = true;
                }
                
                break;
            case EquipUnlockCond.passTraining:
                if (GameDataManager.GetPassTrainingCount() >= data.requied)
                {
                    canUnlock = true;
                }
                break;
            case EquipUnlockCond.passTrainingPerfect:
                if (GameDataManager.GetPerfectCount() >= data.requied)
                {
                    canUnlock = true;
                }
                break;
            case EquipUnlockCond.sign:
                if (GameDataManager.signCount >= data.requied)
                {
                    canUnlock = true;
                    forFree = false;
                }
                break;
            case EquipUnlockCond.viewVedio:
                if (GameDataManager.videoCount >= data.requied)

                {
                    canUnlock = true;
                    forFree = false;
                }
                break;
            case EquipUnlockCond.winClassic:
                if (GameDataManager.classicWinCount >= data.requied)
                {
                    canUnlock = true;
                }
                break;
            case EquipUnlockCond.winRound:
                if (GameDataManager.roundWinCount >= data.requied)
                {
                    canUnlock = true;
                }
                break;
            case EquipUnlockCond.winTime:
                if (GameDataManager.rushWinCount >= data.requied)
                {
                    canUnlock = true;
                }
                break;
            case EquipUnlockCond.winMulti:
                // Counts wins across the classic, rush and round modes together.
                if (GameDataManager.classicWinCount +
                    GameDataManager.rushWinCount +
                    GameDataManager.roundWinCount >= data.requied)
                {
                    canUnlock = true;
                }
                break;
            case EquipUnlockCond.winMultiGold:
                // Adds up gold from the time, classic and round modes.
                if (GameDataManager.timeWinGold +
                    GameDataManager.classicWinGold +
                    GameDataManager.roundWinGold >= data.requied)
                {
                    canUnlock = true;
                    forFree = false;
                }
                break;
            default:
                break;
        }
        if (canUnlock)
        {
            if (forFree)
            {
                ReceiveNewEquip(equipId);
            }
            // Free items are queued as well, and CheckHasUnlockedEquip then skips them because
            // they are owned and queued.
            AddNewUnlockEquips(equipId);
        }
    }

    /// <summary>
    /// Grants one card through the online path, then equips the item and saves if its id is above
    /// the current one for its type. With current id 4 and new id 7, item 7 gets equipped.
    /// </summary>
    public static void ReceiveNewEquip(int equipId)
    {
        EquipData data = GetEquipData(equipId);
        ObtainEquipOnline(equipId);
        int curId = GetCurEquipId(data.type);
        if (curId < equipId)
        {
            SetCurEquipId(data.type, equipId, true);
        }
    }

    /// <summary>
    /// Returns the first queued item that unlocks by levup, or -1 when none is queued.
    /// </summary>
    public static int GetLevUnlockEquipId()
    {
        for (int i = 0; i < newUnlockEquips.Count; i ++)
        {
            if (GetEquipData(newUnlockEquips[i]).unlockCond == EquipUnlockCond.levup)
            {
                return newUnlockEquips[i];
            }
        }
        return -1;
    }

    /// <summary>
    /// Uses singular units when requied is 1. passTrainingPerfect returns the bare number, and sign
    /// ignores isComplete. Example: winClassic with requied 3 and isComplete gives "Won classic 3
    /// times completed."
    /// </summary>
    public static string GetDescForUnlock(EquipData equipData, bool isComplete = false)
    {
        string completeTail = ".";
        if (isComplete)
        {
            completeTail = " completed.";
        }
        string uTimes = " times";
        string uChallenges = " challenges";
        if (equipData.requied == 1)
        {
            uTimes = " time";
            uChallenges = " challenge";
        }
        switch (equipData.unlockCond)
        {
            case EquipUnlockCond.miniGame:
                return "In mini game";
            case EquipUnlockCond.levup:
                return "Upgrade your level to " + equipData.requied + completeTail;
            case EquipUnlockCond.passTraining:
                return "Pass training stage " + equipData.requied + completeTail;
            case EquipUnlockCond.passTrainingPerfect:
                return equipData.requied.ToString();
            case EquipUnlockCond.passChallenge:
                return "Finish " + equipData.requied + uChallenges + completeTail;
            case EquipUnlockCond.winClassic:
                return "Won classic " + equipData.requied + uTimes + completeTail;
            case EquipUnlockCond.winTime:
                return "Won time mode " + equipData.requied + uTimes + completeTail;
            case EquipUnlockCond.winMulti:
                return "Won multigame " + equipData.requied + uTimes + completeTail;
            case EquipUnlockCond.winMultiGold:
                return "Won gold " + equipData.requied + " in multigame" + completeTail;
            case EquipUnlockCond.viewVedio:
                return "View videos " + equipData.requied + uTimes + completeTail;

            case EquipUnlockCond.sign:
                return "Sign " + equipData.requied + " days.";
            default:
                return string.Empty;
        }
    }

    // for simple
    public static string GetSmplDescForUnlock(EquipData equipData)
    {
        switch (equipData.unlockCond)
        {
            case EquipUnlockCond.miniGame:
                return "In mini game";
            case EquipUnlockCond.levup:
                return "Upgrade level";
            case EquipUnlockCond.passTraining:
                return "Pass training";
            case EquipUnlockCond.passTrainingPerfect:
                return equipData.requied.ToString();
            case EquipUnlockCond.passChallenge:
                return "Finish challenges";
            case EquipUnlockCond.winClassic:
                return "Won classic";
            case EquipUnlockCond.winTime:
                return "Won timemode";
            case EquipUnlockCond.winMultiGold:
                return "Multigame gold";
            case EquipUnlockCond.winMulti:
                return "Won multigame";
            case EquipUnlockCond.viewVedio:
                return "View videos";
            case EquipUnlockCond.sign:
                return "Sign";
            default:
                return string.Empty;
        }
    }

    /// <summary>
    /// Returns the raw progress count for a condition, built from the same sums as
    /// JudgeEquipUnlock, and not a ratio. Conditions not listed return 0.
    /// </summary>
    public static int GetUnlockPercent(EquipUnlockCond cond)
    {
        switch (cond)
        {
            case EquipUnlockCond.levup:
                return GameDataManager.lev;
            case EquipUnlockCond.passChallenge:
                return MissionDataManager.GetFinishChallengeCount();
            case EquipUnlockCond.passTraining:
                return GameDataManager.GetPassTrainingCount();
            case EquipUnlockCond.passTrainingPerfect:
                return GameDataManager.GetPerfectCount();
            case EquipUnlockCond.sign:
                return GameDataManager.signCount;
            case EquipUnlockCond.viewVedio:
                return GameDataManager.videoCount;
            case EquipUnlockCond.winClassic:
                return GameDataManager.classicWinCount;
            case EquipUnlockCond.winTime:
                return GameDataManager.rushWinCount;
            case EquipUnlockCond.winMulti:
                return GameDataManager.classicWinCount + GameDataManager.rushWinCount + GameDataManager.roundWinCount;
            case EquipUnlockCond.winMultiGold:
                return GameDataManager.classicWinGold + GameDataManager.timeWinGold + GameDataManager.roundWinGold;
            default:
                return 0;
        }
    }

    /// <summary>
    /// Looks up a text through DescManager for four conditions; all other conditions return an
    /// empty string.
    /// </summary>
    public static string GetUnlockPlayDesc(EquipUnlockCond cond)
    {
        switch (cond)
        {
            case EquipUnlockCond.passChallenge:
                return DescManager.GetInstance().ParseDescString("41", 0, 0);
            case EquipUnlockCond.passTraining:
            case EquipUnlockCond.passTrainingPerfect:
                return DescManager.GetInstance().ParseDescString("42", 0, 0);
            case EquipUnlockCond.winClassic:
                return DescManager.GetInstance().ParseDescString("43", 0, 0);
            case EquipUnlockCond.winTime:
                return DescManager.GetInstance().ParseDescString("44", 0, 0);
            default:
                return String.Empty;
        }
    }

    public static bool IsEquipCanBuy(int equipId)
    {
        // Buyable simply means not owned; neither price nor unlock condition is checked.
        if (IsOwnedEquip(equipId))
        {
            return false;
        }
        return true;
    }

    /// <summary>
    /// True only for unowned items whose unlock condition is something other than sale.
    /// </summary>
    public static bool IsEquipFree(int equipId)
    {
        if (IsOwnedEquip(equipId))
        {
            return false;
        }
        EquipData data = GetEquipData(equipId);
        if (data.unlockCond == EquipUnlockCond.sale)
        {
            return false;
        }
        return true;
    }

    /// <summary>
    /// Maps conditions in groups to a shop panel resource path; sale, miniGame and unlisted
    /// conditions give an empty string.
    /// </summary>
    public static string GetFreeUnlockBorderName(EquipUnlockCond cond)
    {
        string name = string.Empty;
        switch (cond)
        {
            case EquipUnlockCond.passTraining:
            case EquipUnlockCond.passChallenge:
            case EquipUnlockCond.winClassic:
            case EquipUnlockCond.winTime:
                name = "EquipShop/palEquipFreeForOneMode";
                break;
            case EquipUnlockCond.winMulti:
            case EquipUnlockCond.winMultiGold:
                name = "EquipShop/palEquipFreeForMulti";
                break;
            case EquipUnlockCond.passTrainingPerfect:
                name = "EquipShop/palEquipFreeForTraingCup";
                break;
            case EquipUnlockCond.viewVedio:
                name = "EquipShop/palEquipFreeForVedio";
                break;
            case EquipUnlockCond.levup:
            case EquipUnlockCond.sign:
                name = "EquipShop/palEquipFreeForUpgrade";
                break;
            default:
                break;
        }
        return name;
    }

    /// <summary>
    /// 装备池中装备质量的背景
    /// </summary>
    /// <param name="equipData"></param>
    /// <returns></returns>
    public static string GetEquipQualityPath(EquipData equipData)
    {
        // Appends a quality-specific sprite name to the base equipment path; any quality other
        // than epic or rare takes the last branch.
        StringBuilder pathBuilder = new StringBuilder();
        pathBuilder.Append(UIBaseManager.GetStarUiSpritePath("equipment/"));
        if (equipData.quality == EquipQuality.epic)
        {
            pathBuilder.Append("shop_2");
        }
        else if (equipData.quality == EquipQuality.rare)
        {
            pathBuilder.Append("shop_1");
        }
        else
        {
            pathBuilder.Append("shop_3");
        }

        return pathBuilder.ToString();
    }

    /// <summary>
    /// 装备池中装备质量的背景
    /// </summary>
    /// <param name="equipData"></param>
    /// <returns></returns>
    public static string GetEquipQualityBgPath(EquipData equipData)
    {
        // Same quality mapping as GetEquipQualityPath, but with the background sprite names.
        StringBuilder pathBuilder = new StringBuilder();
        pathBuilder.Append(UIBaseManager.GetStarUiSpritePath("equipment/"));
        if (equipData.quality == EquipQuality.epic)
        {
            pathBuilder.Append("shop_2a");
        }
        else if (equipData.quality == EquipQuality.rare)
        {
            pathBuilder.Append("shop_1a");
        }
        else
        {
            pathBuilder.Append("shop_3a");
        }

        return pathBuilder.ToString();
    }

    /// <summary>
    /// 装备池中装备质量的背景
    /// </summary>
    /// <param name="equipData"></param>
    /// <returns></returns>
    public static string GetEquipLevPath(EquipData equipData)
    {
        // Same quality mapping, with the sprite names for the level badge.
        StringBuilder pathBuilder = new StringBuilder();
        pathBuilder.Append(UIBaseManager.GetStarUiSpritePath("equipment/"));
        if (equipData.quality == EquipQuality.epic)
        {
            pathBuilder.Append("shop_9");
        }
        else if (equipData.quality == EquipQuality.rare)
        {
            pathBuilder.Append("shop_8");
        }
        else
        {
            pathBuilder.Append("shop_10");
        }

        return pathBuilder.ToString();
    }

    /// <summary>
    /// 装备池中装备质量的背景
    /// </summary>
    /// <param name="equipData"></param>
    /// <returns></returns>
    public static string GetEquipQaBtmPath(EquipData equipData)
    {
        // All three branches append the same sprite name, so quality does not change the result.
        StringBuilder pathBuilder = new StringBuilder();
        pathBuilder.Append(UIBaseManager.GetStarUiSpritePath("equipment/"));
        if (equipData.quality == EquipQuality.epic)
        {
            pathBuilder.Append("shop_11");
        }
        else if (equipData.quality == EquipQuality.rare)
        {
            pathBuilder.Append("shop_11");
        }
        else
        {
            pathBuilder.Append("shop_11");
        }

        return pathBuilder.ToString();
    }

    /// <summary>
    /// Keeps the saved levels and pads any config entries added since with level 1; the list is
    /// never shortened.
    /// </summary>
    protected static void LoadEquipLevs()
    {
        equipLevs = PlayerPrefsX.GetIntList("equipLevs");
        for(int i = equipLevs.Count; i < equipConfData.equipDataList.Count; i ++){
            equipLevs.Add(1);
        }
    }

    /// <summary>
    /// Copies only the first equipLevs.Count values from the input. A shorter input logs an error
    /// and leaves the levels as they were, but they are still saved.
    /// </summary>
    public static void SetEquipLevs(List<int> levs)
    {
        if (levs.Count < equipLevs.Count)
        {
            Debug.LogError("SetEquipLevs failed");
        }
        else
        {
            for (int i = 0; i < equipLevs.Count; i++)
            {
                equipLevs[i] = levs[i];
            }
        }
        PlayerPrefsX.SetIntList("equipLevs", equipLevs);
    }

    // locals
    public static void UpgradeEquipLevs(int equipId){
        // Does not stop at maxLev, so callers check IsEquipMaxLev first. It saves and then sends
        // the "uoe" message.
        equipLevs[equipId-1] ++;
        PlayerPrefsX.SetIntList("equipLevs", equipLevs);
        NetManager.GetInstance().SendMsgToWs("uoe", equipId, null, null);
    }

    /// <summary>
    /// 装备等级：从1开始
    /// </summary>
    /// <param name="equipId"></param>
    /// <returns></returns>
    public static int GetEquipLev(int equipId)
    {
        return equipLevs[equipId - 1];
    }

    // 1 is 1
    public static bool IsEquipMaxLev(int equipId)
    {
        int maxLev = GetEquipData(equipId).maxLev;
        // Uses >=, so a stored level above maxLev also counts as max.
        if (equipLevs[equipId - 1] >= maxLev){
            return true;
        }
        return false;
    }





    /// <summary>
    /// Pads entries for ids not yet saved: ids listed in newPlayerEquipId start with one card,
    /// which makes the starting equipment count as owned. Saved counts are kept as they are.
    /// </summary>
    protected static void LoadEquipCardCount()
    {
        equipCardCount = PlayerPrefsX.GetIntList("equipCardCount");
        for (int i = equipCardCount.Count; i < equipConfData.equipDataList.Count; i++)
        {
            if(equipConfData.newPlayerEquipId.IndexOf(i+1) >= 0){
                equipCardCount.Add(1);
            }
            else{
                equipCardCount.Add(0);
            }
        }
    }

    /// <summary>
    /// 装备卡数量
    /// </summary>
    /// <param name="equipId"></param>
    /// <returns></returns>
    public static int GetEquipCardCount(int equipId)
    {
        return equipCardCount[equipId - 1];
    }

    /// <summary>
    /// 更新装备的卡片数量
    /// </summary>
    /// <param name="equipId"></param>
    /// <param name="count"></param>
    public static void ChangeEquipCardCount(int equipId, int count)
    {
        // A negative count spends cards; the result is not floored at zero.
        equipCardCount[equipId - 1] += count;
        PlayerPrefsX.SetIntList("equipCardCount", equipCardCount);
    }
    /// <summary>
    /// Same length rule as SetEquipLevs: a shorter list logs an error and leaves the counts as they
    /// were, but still saves.
    /// </summary>
    public static void SetEquipCardCount(List<int> counts)
    {
        // count may increase
        if (counts.Count < equipCardCount.Count)
        {
            Debug.LogError("SetEquipCardCount failed");
        }
        else
        {
            for (int i = 0; i < equipCardCount.Count; i++)
            {
                equipCardCount[i] = counts[i];
            }
        }
        PlayerPrefsX.SetIntList("equipCardCount", equipCardCount);
    }

    //wsSymbol need it
    public static int GetNextLevPercentCard(int equipId){
        int needCount = 1;
        for (int i = 2, count = equipLevs[equipId - 1]; i <= count; i++)
        {
            needCount += GetLevCostNeedCard(equipId, i);
        }
        return equipCardCount[equipId - 1] - needCount;
    }

    /// <summary>
    /// Cards needed to reach a level: 0, 2, 4, 10, 25, saleTotal and 100 for levels 1 to 7, and 250
    /// for anything higher. The tier is chosen from lev.
    /// </summary>
    public static int GetLevCostNeedCard(int equipId, int lev)
    {
        int tmpLev = lev;
        if(tmpLev > GetEquipData(equipId).maxLev){
            tmpLev = GetEquipData(equipId).maxLev;
        }
        if (lev == 1)
        {
            return 0;
        }
        else if (lev == 2)
        {
            return 2;
        }
        else if (lev == 3)
        {
            return 4;
        }
        else if (lev == 4)
        {
            return 10;
        }
        else if (lev == 5)
        {
            return 25;
        }
        else if (lev == 6)
        {
            return saleTotal;
        }
        else if (lev == 7)
        {
            return 100;
        }

        return 250;
    }

    /// <summary>
    /// The cost of going from the current level to the next, the same as GetLevCostNeedCard(lev +
    /// 1): level 4 needs 25. It returns -1 at max level.
    /// </summary>
    public static int GetNextLevNeedCard(int equipId)
    {
        if (IsEquipMaxLev(equipId))
        {
            return -1;
        }
        if (equipLevs[equipId - 1] == 1)
        {
            return 2;
        }
        else if (equipLevs[equipId - 1] == 2)
        {
            return 4;
        }
        else if (equipLevs[equipId - 1] == 3)
        {
            return 10;
        }
        else if (equipLevs[equipId - 1] == 4)
        {
            return 25;
        }
        else if (equipLevs[equipId - 1] == 5)
        {
            return saleTotal;
        }
        else if (equipLevs[equipId - 1] == 6)
        {
            return 100;
        }
        return 250;
    }


    /// <summary>
    /// The factor is 3 to the power aimLev-2, and the three quality branches use the same formula.
    /// At level 3 the aim is 4, the factor goes 1, 3, 9, and the cost is 9 × upgradeCost. At max
    /// level the aim is capped, so the price repeats the last step.
    /// </summary>
    public static int GetUpdateGoldNeed(EquipData equipData){
        int ret = 0;
        int tmpFactor = 1;
        int aimLev = GetEquipLev(equipData.id) + 1;
        if (aimLev > equipData.maxLev)
        {
            aimLev = equipData.maxLev;
        }
        if (equipData.quality == EquipQuality.epic)
        {
            for (int i = 1; i < aimLev; i++)
            {
                if (i == 1)
                {
                    tmpFactor = 1;
                }
                else
                {
                    tmpFactor *= 3;
                }
            }
            
        }
        else if (equipData.quality == EquipQuality.rare)
        {
            for (int i = 1; i < aimLev; i++)
            {
                if (i == 1)
                {
                    tmpFactor = 1;
                }
                else
                {
                    tmpFactor *= 3;
                }
            }
        }
        else
        {
            for (int i = 1; i < aimLev; i++)
            {
                if (i == 1)
                {
                    tmpFactor = 1;
                }
                else
                {
                    tmpFactor *= 3;
                }
            }
        }
        ret = equipData.upgradeCost * tmpFactor;
        return ret;
    }

    /// <summary>
    /// Non-bow items of the given quality unlocked at or below stage, picked uniformly. When
    /// nothing fits it logs an error and returns id 1.
    /// </summary>
    public static int DrawOneMultyEquip(int stage, EquipQuality qa)
    {
        List<int> canList = new List<int>();
        for (int i = 0; i < equipConfData.equipDataList.Count; i ++)
        {
            EquipData t = GetEquipData(i+1);
            //if弓 continue
            if (t.type == EquipType.bow)
            {
                continue;
            }
            else
            {
                if (t.unlock <= stage && t.quality == qa)
                {
                    canList.Add(t.id);
                }
            }
        }

        if (canList.Count == 0)
        {
            Debug.LogError("no equip for stage:" + stage + ",qa:" + qa);
            return 1;
        }

        int index = UnityEngine.Random.Range(0, canList.Count);

        return canList[index];
    }

    /// <summary>
    /// The mirror of DrawOneMultyEquip: only bows are eligible, with the same stage and quality
    /// filter and the same fallback to id 1.
    /// </summary>
    public static int DrawOneSingleEquip(int stage, EquipQuality qa)
    {
        List<int> canList = new List<int>();
        for (int i = 0; i < equipConfData.equipDataList.Count; i++)
        {
            EquipData t = GetEquipData(i + 1);
            //if弓 continue
            if (t.type != EquipType.bow)
            {
                continue;
            }
            else
            {
                if (t.unlock <= stage && t.quality == qa)
                {
                    canList.Add(t.id);
                }
            }
        }

        if (canList.Count == 0)
        {
            Debug.LogError("no equip for stage:" + stage + ",qa:" + qa);
            return 1;
        }

        int index = UnityEngine.Random.Range(0, canList.Count);

        return canList[index];
    }

    /// <summary>
    /// The first eligible bow is always a candidate, and later eligible bows join only if owned.
    /// With eligible bows 3, 8 and 12 and only 12 owned, the pool is [3, 12]. When nothing fits it
    /// logs a warning and returns 1.
    /// </summary>
    public static int DrawExtralOneSingleEquip(int stage, EquipQuality qa)
    {
        List<int> canList = new List<int>();
        for (int i = 0; i < equipConfData.equipDataList.Count; i++)
        {
            EquipData t = GetEquipData(i + 1);
            //if弓 continue
            if (t.type != EquipType.bow)
            {
                continue;
            }
            else
            {
                if (t.unlock <= stage && t.quality == qa)
                {
                    if (canList.Count <= 0)
                    {
                        canList.Add(t.id);
                    }
                    else
                    {
                        // 必须是要拥有的弓去加权
                        if (IsOwnedEquip(t.id))
                        {
                            canList.Add(t.id);
                        }
                    }
                }
            }
            
        }

        if (canList.Count == 0)
        {
            Debug.LogWarning("no equip for stage:" + stage + ",qa:" + qa);
            return 1;
        }

        int index = UnityEngine.Random.Range(0, canList.Count);

        return canList[index];
    }

    /// <summary>
    /// The same filter and fallback as DrawOneMultyEquip.
    /// </summary>
    public static int DrawOneMultiEquip(int stage, EquipQuality qa)
    {
        List<int> canList = new List<int>();
        for (int i = 0; i < equipConfData.equipDataList.Count; i++)
        {
            EquipData t = GetEquipData(i + 1);
            //if弓 continue
            if (t.type == EquipType.bow)
            {
                continue;
            }
            else
            {
                if (t.unlock <= stage && t.quality == qa)
                {
                    canList.Add(t.id);
                }
            }
        }

        if (canList.Count == 0)
        {
            Debug.LogError("no equip for stage:" + stage + ",qa:" + qa);
            return 1;
        }

        int index = UnityEngine.Random.Range(0, canList.Count);

        return canList[index];
    }

    /// <summary>
    /// Bows are gated by the training pass count that ChangeMultyStageToTrainingStage returns, and
    /// every other type by stage; quality must match for both.
    /// </summary>
    public static int DrawOneEquip(int stage, EquipQuality qa)
    {
        List<int> canList = new List<int>();
        for (int i = 0; i < equipConfData.equipDataList.Count; i++)
        {
            EquipData t = GetEquipData(i + 1);
            if (t.type == EquipType.bow)
            {
                if (t.unlock <= ChangeMultyStageToTrainingStage(stage) && t.quality == qa)
                {
                    canList.Add(t.id);
                }
            }
            else
            {
                if (t.unlock <= stage && t.quality == qa)
                {
                    canList.Add(t.id);
                }
            }
        }

        if (canList.Count == 0)
        {
            Debug.LogError("no equip for stage:" + stage + ",qa:" + qa);
            return 1;
        }

        int index = UnityEngine.Random.Range(0, canList.Count);

        return canList[index];
    }

    /// <summary>
    /// Applies the first-eligible-plus-owned rule separately to bows and to everything else, with
    /// one flag for each group. Bows use the training gate as in DrawOneEquip.
    /// </summary>
    public static int DrawOneExtralEquip(int stage, EquipQuality qa)
    {
        List<int> canList = new List<int>();
        bool bowHasNull = false;
        bool singleHasNull = false;
        for (int i = 0; i < equipConfData.equipDataList.Count; i++)
        {
            EquipData t = GetEquipData(i + 1);
            if (t.type == EquipType.bow)
            {
                if (t.unlock <= ChangeMultyStageToTrainingStage(stage) && t.quality == qa)
                {
                    if (!bowHasNull)
                    {
                        bowHasNull = true;
                        canList.Add(t.id);
                    }
                    else
                    {
                        // 必须是要拥有的弓去加权
                        if (IsOwnedEquip(t.id))
                        {
                            canList.Add(t.id);
                        }
                    }
                }
            }
            else
            {
                if (t.unlock <= stage && t.quality == qa)
                {
                    if (!singleHasNull)
                    {
                        singleHasNull = true;
                        canList.Add(t.id);
                    }
                    else
                    {
                        // 必须是要拥有的弓去加权
                        if (IsOwnedEquip(t.id))
                        {
                            canList.Add(t.id);
                        }
                    }
                }
            }
        }

        if (canList.Count == 0)
        {
            Debug.LogError("no equip for stage:" + stage + ",qa:" + qa);
            return 1;
        }

        int index = UnityEngine.Random.Range(0, canList.Count);

        return canList[index];
    }

    public static int ChangeTrainingStageToMultyStage(int trainStage)
    {
        // Integer division puts every 20 training stages into one multi stage: 45 gives 45 / 20 +
        // 1 = 3, capped at the league level count.
        int stage = trainStage / 20 + 1;
        if (stage > LeagueLevDataManager.GetInstance().GetLeagueLevCount())
        {
            stage = LeagueLevDataManager.GetInstance().GetLeagueLevCount();
        }
        return stage;
    }

    /// <summary>
    /// Ignores its argument and returns the player's training pass count.
    /// </summary>
    public static int ChangeMultyStageToTrainingStage(int multyStage)
    {
        // 按照历史最高培训关开启弓
        // 因为作弊的漏洞，导致排除霸服
        return GameDataManager.GetPassTrainingCount();
    }

    /// <summary>
    /// 取出当前售卖的装备，0标准，1稀有，2史诗
    /// </summary>
    /// <param name="iapIndex"></param>
    /// <returns></returns>
    public static EquipData GetEquipSaleData(int iapIndex)
    {
        return GetEquipData(saleEquips[iapIndex]);
    }

    /// <summary>
    /// 取出当前售卖的装备
    /// </summary>
    /// <param name="iapIndex"></param>
    /// <returns></returns>
    public static EquipData GetEquipSaleData(EquipQuality qa)
    {
        // Uses the quality's integer value as the sale slot index, so the enum values have to
        // match slot order.
        return GetEquipData(saleEquips[(int)qa]);
    }

    // sale count: left count
    public static int GetSaleCountLeft(int iapIndex)
    {
        // With 3 bought the result is 47; it is not floored if purchases go past the cap.
        return saleTotal - saleEquipCount[iapIndex];
    }


    public static void AddSaleCount(int index)
    {
        // Increments without checking the cap, then saves all three counts.
        saleEquipCount[index]++;
        PlayerPrefsX.SetIntList("saleEquipCount", saleEquipCount);
    }

    /// <summary>
    /// Unowned items cost nothing at normal quality and their config price otherwise. Owned items
    /// are rebought at prices that rise with the slot's count today: epic is 100 + 100 × n, so two
    /// buys give 300, and rare is 10 + 10 × n.
    /// </summary>
    public static int GetEquipPrice(int id)
    {
        EquipData data = GetEquipData(id);
        if (!IsOwnedEquip(id))
        {
            if (data.quality == EquipQuality.normal)
            {
                return 0;
            }
            return GetEquipData(id).price;
        }
        if (data.quality == EquipQuality.epic)
        {
            return 100 + 100 * saleEquipCount[2];
        }
        else if (data.quality == EquipQuality.rare)
        {
            return 10 + 10 * saleEquipCount[1];
        }
        // Example: after 3 normal buys today the price is 1 + 2*2 = 5; with 0 buys it gives 0, the free first buy.
        return Mathf.Max(0, 1 + 2 * (saleEquipCount[0] -1));
    }

    #region equip special ability
    /// <summary>
    /// Characteristic arrays hold one entry per level; trial values always take the max-level
    /// entry.
    /// </summary>
    public static float GetTryEquipChrctEffect(EquipData equipData)
    {
        return equipData.chrctEffect[equipData.maxLev - 1];
    }

    /// <summary>
    /// A trial item reads its max-level effect; otherwise the entry for the current level is used.
    /// </summary>
    public static float GetEquipChrctEffect(EquipData equipData)
    {
        if (IsTryThisEquip(equipData))
        {
            return equipData.chrctEffect[equipData.maxLev - 1];
        }
        return equipData.chrctEffect[GetEquipLev(equipData.id)-1];
    }

    public static float GetTryEquipChrctChance(EquipData equipData)
    {
        return equipData.chrctChance[equipData.maxLev - 1];
    }


    // return[0.0-1.0]
    public static float GetEquipChrctChance(EquipData equipData)
    {
        // Same level rule as GetEquipChrctEffect, applied to the chance array.
        if (IsTryThisEquip(equipData))
        {
            return equipData.chrctChance[equipData.maxLev - 1];
        }
        return equipData.chrctChance[GetEquipLev(equipData.id) - 1];
    }

    public static string GetTryEquipChrctChanceStr(EquipData equipData)
    {
        int chance = Mathf.RoundToInt(GetTryEquipChrctChance(equipData) * 100);
        return chance + "%";
    }

    // return 20%,eg
    public static string GetEquipChrctChanceStr(EquipData equipData)
    {
        // Rounds the chance times 100 to a whole number, so 0.347 becomes "35%".
        int chance = Mathf.RoundToInt(GetEquipChrctChance(equipData) * 100);
        return chance + "%";
    }

    /// <summary>
    /// A trial applies only while charges remain and the item's id equals tryOnceId.
    /// </summary>
    public static bool IsTryThisEquip(EquipData equipData)
    {
        if (tryLeft > 0 && equipData.id == tryOnceId)
        {
            return true;
        }
        return false;
    }

    #endregion

    // generalEquis for ai
    // return data index (not 0 avoid)
    static int GetAiEquipIndex(EquipType type)
    {
        int count = GetEquipsByGrpType(type).Count;
        int idx = UnityEngine.Random.Range(0, count);
        if (GameDataManager.gameMode == GameMode.classicsolo)
        {
            int packageRand = UnityEngine.Random.Range(0, 4);
            if (packageRand <= 2){
                idx = UnityEngine.Random.Range(ClassicDataManager.curLevel - 2, ClassicDataManager.curLevel + 3);
            }else{
                idx = UnityEngine.Random.Range(ClassicDataManager.curLevel - 2, count);
            }
        }
        else if (GameDataManager.gameMode == GameMode.rush)
        {
            int packageRand = UnityEngine.Random.Range(0, 4);
            if (packageRand <= 2){
                idx = UnityEngine.Random.Range(RushDataManager.curLevel - 2, RushDataManager.curLevel + 3);
            }else{
                idx = UnityEngine.Random.Range(RushDataManager.curLevel - 2, count);
            }
        }
        else
        {
            int packageRand = UnityEngine.Random.Range(0, 4);
            if (packageRand <= 2){
                idx = UnityEngine.Random.Range(RoundDataManager.curLevel - 2, RoundDataManager.curLevel + 3);
            }else{
                idx = UnityEngine.Random.Range(RoundDataManager.curLevel - 2, count);
            }
        }

        // Clamps into the group: with curLevel 1, a draw of -1 becomes 0, and indices past the end
        // become count-1.
        if (idx < 0){
            idx = 0;
        }else if (idx > count-1){
            idx = count-1;
        }
        return idx;
    }

    static EquipData GeneralAiEquipData(EquipType type)
    {
        // The index points into the type's group in config order and is turned into an id there.
        int equipIndex = GetAiEquipIndex(type);
        int equipId = GetEquipsByGrpType(type)[equipIndex];
        EquipData retData = GetEquipData(equipId);
        return retData; 
    }

    /// <summary>
    /// 生成未装备的装备的可用数据
    /// 在游戏开始时调用
    /// </summary>
    public static void GeneralEquipsForAi()
    {
        EquipData bow;
        // Classic uses bow, as ShooterManager reads it for the rival; all others use battleBow.
        if(GameDataManager.gameMode == GameMode.classicsolo){
            bow = GeneralAiEquipData(EquipType.bow);
        }else{
            bow = GeneralAiEquipData(EquipType.battleBow);
        }
        EquipData arrow = GeneralAiEquipData(EquipType.arrow);
        EquipData sight = GeneralAiEquipData(EquipType.sight);
        EquipData gear = GeneralAiEquipData(EquipType.gear);
        
        // Repeats the mode test so the bow is stored in the same slot type it was drawn from.
        if(GameDataManager.gameMode == GameMode.classicsolo){
            SetOpponentEquipId(EquipType.bow, bow.id);
        }
        else
        {
            SetOpponentEquipId(EquipType.battleBow, bow.id);
        }
        // Arrow, sight and gear are set in every mode; GetOpponentEquipData needs this to have run
        // first.
        SetOpponentEquipId(EquipType.arrow, arrow.id);
        SetOpponentEquipId(EquipType.sight, sight.id);
        SetOpponentEquipId(EquipType.gear, gear.id);
    }
}
