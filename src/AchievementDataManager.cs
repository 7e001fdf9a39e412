/*
 * Tracks tiered achievements for each type. ReadConf loads the config rows; LoadLocalData then
 * groups row ids by type and restores from PlayerPrefs how many tiers of each type the player has
 * claimed, so ReadConf must run first. A type's status comes from comparing its claimed count with
 * its tier total, and the next tier's threshold with a live statistic read from other managers.
 * ReceiveProc claims one tier, saves it, bumps the saved version and reports the claim.
 * ResetDailyShowOrder builds the panel order that the InOrder getters index into, and it must be
 * called after LoadLocalData and again whenever statuses change.
 */
using System.Collections.Generic;
using UnityEngine;

public class AchievementData
{
    public int id;
    public string desc = string.Empty;
    private int level;
    public AchievementType achiev;
    /// <summary>
    /// Defaults to true unless the config row sets it; this class never reads it.
    /// </summary>
    public bool hasChest = true;
    public int conddata;
    /// <summary>
    /// The threshold for this tier: IsPassAchieveLev passes when the player's statistic for the
    /// type is greater than or equal to it.
    /// </summary>
    public int passdata;
    public List<AwardType> awtype;
    public List<int>       award;
}

public class AchievementDataManager {

    /// <summary>
    /// Filled by ReadConf. GetAchieveData indexes it with an id minus one, so row ids must run 1,
    /// 2, 3 and so on in list order.
    /// </summary>
    private static List<AchievementData> achievementDatas;        //达成条件配置表

    /// <summary>
    /// Sizes achieveGrpByType and completeLev. Loops map slot i to enum value i + 1, so types are
    /// assumed to be numbered from 1 up to this count.
    /// </summary>
    public static int achieveTypeCount = 14;      //类型的总数量
    /// <summary>
    /// Incremented and saved on every claim; LoadCompleteLev restores it and uses 1 when nothing is
    /// saved.
    /// </summary>
    public static int achieveVersion = 1;         //达成度版本

    /// <summary>
    /// Slot type - 1 holds that type's row ids in config order, so tier n is the nth row of that
    /// type.
    /// </summary>
    private static List<List<int>> achieveGrpByType;        //通过类型获得cond下标
    /// <summary>
    /// Slot type - 1 holds the claimed tier count: 0 means none claimed, and a value equal to the
    /// type's tier total means all are claimed.
    /// </summary>
    private static List<int> completeLev;                   //玩家每种类型已经达成的档数
    private static List<AchievementType> achieveShowOrder;  //显示顺序

    public static void init()
    {
    }

    public static void LoadLocalData()
    {
        GrpDataByType();
        LoadCompleteLev();
        // Stays empty until ResetDailyShowOrder fills it.
        achieveShowOrder = new List<AchievementType>();
    }

    public static void ReadConf()
    {
        achievementDatas = JsonUtil.ParseAchievementDatas();
    }

    /// <summary>
    /// 根据类型分组记录在achieveGrpByType中
    /// </summary>
    private static void GrpDataByType()
    {
        achieveGrpByType = new List<List<int>>();
        //枚举类型从1开始
        for (int i = 0; i < achieveTypeCount; i++)
        {
            List<int> list = new List<int>();
            achieveGrpByType.Add(list);
        }
        for (int i = 0; i < achievementDatas.Count; i++ )
        {
            // A row whose type is 0 or above achieveTypeCount indexes outside the list and throws.
            achieveGrpByType[(int)achievementDatas[i].achiev - 1].Add(achievementDatas[i].id);
        }
    }

    /// <summary>
    /// 添加成就版本
    /// </summary>
    public static void AddAchieveVersion()
    {
        achieveVersion++;
        PlayerPrefs.SetInt("achieveVersion", achieveVersion);
        PlayerPrefs.Save();
    }

    public static void SetAchieveVersion(int value)
    {
        achieveVersion = value;
        PlayerPrefs.SetInt("achieveVersion", achieveVersion);
        PlayerPrefs.Save();
    }

    /// <summary>
    /// 读取本地的已经完成的成就等级
    /// </summary>
    private static void LoadCompleteLev()
    {
        achieveVersion = PlayerPrefs.GetInt("achieveVersion", 1);
        completeLev = new List<int>();
        List<int> comLevs = PlayerPrefsX.GetIntList("AchieveCompLevs");
        // Brings the saved list to exactly achieveTypeCount entries: missing trailing slots become
        // 0 and extra saved entries are dropped. The result is then written back, so the stored
        // list has the same length.
        for (int i = 0; i < achieveTypeCount; i++)
        {
            if(i < comLevs.Count)
            {
                //防止本地的数组类型个数减少，导致空指针
                completeLev.Add(comLevs[i]);
            }
            else
            {
                completeLev.Add(0);
            }
        }
        PlayerPrefsX.SetIntList("AchieveCompLevs", completeLev);
    }

    /// <summary>
    /// 设置每个类型已完成的档次
    /// </summary>
    /// <param name="array">存储成就类型枚举-1的数据</param>
    public static void SetCompleteLevs(List<int> array)
    {
        // Only a shorter list is rejected; a longer one is accepted and only its first
        // achieveTypeCount entries are copied.
        if(array.Count < completeLev.Count)
        {
            Debug.LogError("SetCompleteLevs failed! arry is invalid!");
            return;
        }
        for (int i = 0; i < achieveTypeCount; i++)
        {
            completeLev[i] = array[i];
        }
        PlayerPrefsX.SetIntList("AchieveCompLevs", completeLev);
    }

    /// <summary>
    /// 获取成就数据
    /// </summary>
    public static AchievementData GetAchieveData(AchievementType type, int lev)
    {
        //lev从1开始
        int dataIndex = achieveGrpByType[(int)type - 1][lev - 1];
        // Two lookups are made: the tier picks an id from the type's group, and the id minus one
        // picks the row. Example: if the type's group is [4, 5, 6], lev 2 gives id 5 and row index
        // 4. A lev outside the group throws.
        return achievementDatas[dataIndex - 1];
    }

    /// <summary>
    /// 获取玩家某种成就已经达到的档次
    /// </summary>
    public static int GetAchieveCompleteLev(AchievementType type)
    {
        return completeLev[(int)type - 1];
    }
    /// <summary>
    /// Takes the zero-based slot directly, that is, the enum value minus one.
    /// </summary>
    public static int GetCompleteLevByIndex(int index)
    {
        return completeLev[index];
    }

    /// <summary>
    /// 获取当前面板表现的档次数据
    /// </summary>
    public static AchievementData GetCurLevData(AchievementType type)
    {
        // A type with no configured tiers gives null.
        if (GetAchieveStatus(type) == AchieveStatus.noUse)
        {
            return null;
        }
        int count = achieveGrpByType[(int)type - 1].Count;
        AchievementData data;
        // Once every tier is claimed, the last tier is returned so the panel keeps showing it;
        // otherwise the next unclaimed tier is returned. Example: with 3 tiers, 1 claimed gives
        // tier 2, and 3 claimed gives tier 3.
        if (completeLev[(int)type - 1] >= count)
        {
            data = GetAchieveData(type, count);
        }
        else
        {
            int curLev = GetAchieveCompleteLev(type) + 1;
            data = GetAchieveData(type, curLev);
        }
        return data;
    }

    /// <summary>
    /// 获取成就status
    /// </summary>
    public static AchieveStatus GetAchieveStatus(AchievementType type)
    {
        AchieveStatus status = AchieveStatus.notComplete;
        // The checks run in this order: no tiers gives noUse; a claimed count at or above the tier
        // total gives received; otherwise the next tier (claimed + 1) is tested, giving completed
        // if its threshold is met and notComplete if not. Example: 3 tiers, 1 claimed, and a
        // statistic that meets tier 2's passdata gives completed.
        int count = achieveGrpByType[(int)type - 1].Count;
        if (count == 0)
        {
            return AchieveStatus.noUse;
        }
        if (completeLev[(int)type - 1] >= count)
        {
            status = AchieveStatus.received;
        }
        else
        {
            int curLev = GetAchieveCompleteLev(type) + 1;
            if (IsPassAchieveLev(type, curLev))
            {
                status = AchieveStatus.completed;
            }
            else
            {
                status = AchieveStatus.notComplete;
            }
        }
        return status;
    }

    /// <summary>
    /// 判断玩家是否达成某个档的条件
    /// </summary>
    public static bool IsPassAchieveLev(AchievementType type, int lev)
    {
        bool result = false;
        AchievementData data = GetAchieveData(type, lev);
        // A type outside this switch falls through and reports false.
        switch(type)
        {
            case AchievementType.winTotalGold:
                result = GameDataManager.GetTotalWinGold() >= data.passdata;
                break;
            case AchievementType.passTrainCount:
                result = GameDataManager.GetPassTrainingCount() >= data.passdata;
                break;
            case AchievementType.rushPlayCount:
                result = GameDataManager.rushPlayCount >= data.passdata;
                break;
            case AchievementType.classicPlayCount:
                result = GameDataManager.classicPlayCount >= data.passdata;
                break;
            case AchievementType.passChallengeCount:
                int totalCount = MissionDataManager.GetMissionCount();
                // Passed challenges are the total missions minus the uncompleted and the skipped
                // ones. Example: 50 total, 20 uncompleted and 5 skipped give 25.
                int passCount = totalCount - MissionDataManager.GetUncompleteMissionCount() - MissionDataManager.skipMissionCount;
                result = passCount >= data.passdata;
                break;
            case AchievementType.playerLev:
                result = GameDataManager.lev >= data.passdata;
                break;
            case AchievementType.bestScoreInRush:
                result = GameDataManager.bestRushScore >= data.passdata;
                break;
            case AchievementType.winGameCount:
                result = GameDataManager.GetMultiWinCount() >= data.passdata;
                break;
            case AchievementType.steakWinCount:
                result = GameDataManager.winSteakCount >= data.passdata;
                break;
            case AchievementType.hitEyeCount:
                result = GameDataManager.hitEyeCount >= data.passdata;
                break;
            case AchievementType.roundPlayCount:
                result = GameDataManager.roundPlayCount >= data.passdata;
                break;
            case AchievementType.multiTrophys:
                result = GameDataManager.bestTrophy >= data.passdata;
                break;
            case AchievementType.dailyComplete:
                result = DailyDataManager.dailyCompleteTotal >= data.passdata;
                break;
            case AchievementType.trainChestCount:
                result = GameChestDataManager.GetInstance().trainChestTotal >= data.passdata;
                break;
        }
        return result;
    }

    /// <summary>
    /// 获取达成度的数据
    /// </summary>
    public static int GetAchievePercentData(AchievementType type)
    {
        // Returns the same raw statistic that IsPassAchieveLev compares with passdata; a type
        // outside the switch gives 0.
        switch (type)
        {
            case AchievementType.winTotalGold:
                return GameDataManager.GetTotalWinGold();
            case AchievementType.passTrainCount:
                return GameDataManager.GetPassTrainingCount();
            case AchievementType.rushPlayCount:
                return GameDataManager.rushPlayCount;
            case AchievementType.classicPlayCount:
                return GameDataManager.classicPlayCount;
            case AchievementType.playerLev:
                return GameDataManager.lev;
            case AchievementType.passChallengeCount:
                int totalCount = MissionDataManager.GetMissionCount();
                int passCount = totalCount - MissionDataManager.GetUncompleteMissionCount() - MissionDataManager.skipMissionCount;
                return passCount;
            case AchievementType.bestScoreInRush:
                return GameDataManager.bestRushScore;
            case AchievementType.winGameCount:
                return GameDataManager.GetMultiWinCount();
            case AchievementType.steakWinCount:
                return GameDataManager.winSteakCount;
            case AchievementType.hitEyeCount:
                return GameDataManager.hitEyeCount;
            case AchievementType.roundPlayCount:
                return GameDataManager.roundPlayCount;
            case AchievementType.multiTrophys:
                return GameDataManager.bestTrophy;
            case AchievementType.dailyComplete:
                return DailyDataManager.dailyCompleteTotal;
            case AchievementType.trainChestCount:
                return GameChestDataManager.GetInstance().trainChestTotal;
        }
        return 0;
    }

    /// <summary>
    /// 领取某个达成度
    /// </summary>
    public static void ReceiveProc(AchievementType type)
    {
        // record is the zero-based slot, and only a slot past the end of completeLev is rejected.
        // No status check is made here, so the caller decides whether the tier can be claimed.
        int record = (int)type - 1;
        if(record > completeLev.Count - 1)
        {
            Debug.LogError("ReceiveProc error for type:" + type);
            return;
        }
        completeLev[(int)type - 1]++;
        PlayerPrefsX.SetIntList("AchieveCompLevs", completeLev);
        // The list is saved first; AddAchieveVersion then bumps the version and saves it.
        AddAchieveVersion();
        NetManager.GetInstance().SendMsgToWs("uua", null, null, 30, 2);
        // The label uses the tier count after the increment. Example: the first claim of
        // hitEyeCount sends "hitEye_lev1".
        UmengTrack.Track(UmengTrack.TRACK_ID.achievement, 0, GetAchieveTypeString(type, completeLev[(int)type - 1]), "receive", 0, 0);
    }

    /// <summary>
    /// Builds the tracking label from a per-type prefix plus the tier; a type without a prefix
    /// gives "none".
    /// </summary>
    private static string GetAchieveTypeString(AchievementType type, int lev)
    {
        switch (type)
        {
            case AchievementType.bestScoreInRush:
                return "timemodeBest_lev" + lev;
            case AchievementType.classicPlayCount:
                return "playClssic_lev" + lev;
            case AchievementType.hitEyeCount:
                return "hitEye_lev" + lev;
            case AchievementType.passChallengeCount:
                return "passChallen_lev" + lev;
            case AchievementType.passTrainCount:
                return "passTrain_lev" + lev;
            case AchievementType.playerLev:
                return "playLevup_lev" + lev;
            case AchievementType.rushPlayCount:
                return "playRush_lev" + lev;
            case AchievementType.steakWinCount:
                return "streak_lev" + lev;
            case AchievementType.winGameCount:
                return "winGame_lev" + lev;
            case AchievementType.winTotalGold:
                return "winGold_lev" + lev;
            case AchievementType.roundPlayCount:
                return "playBattle_lev" + lev;
            case AchievementType.multiTrophys:
                return "multiTrophys_lev" + lev;
            case AchievementType.dailyComplete:
                return "dailyComplete_lev" + lev;
            case AchievementType.trainChestCount:
                return "trainChestCount_lev" + lev;
        }
        return "none";
    }

    /// <summary>
    /// 根据成就面板状态，重新设置展示面板达成度的顺序
    /// </summary>
    public static void ResetDailyShowOrder()
    {
        // Produces three blocks, each in enum order: completed types first, then notComplete, then
        // received; noUse types are left out. completedCount marks the end of the completed block
        // and index marks the end of the notComplete block. Example: statuses 1 notComplete, 2
        // completed, 3 received, 4 completed build [1], then [2,1], then [2,1,3], then [2,4,1,3].
        achieveShowOrder.Clear();
        int completedCount = 0;
        int index = 0;
        for (int i = 0; i < achieveTypeCount; i++)
        {
            AchievementType type = (AchievementType)(i + 1);
            AchieveStatus status = GetAchieveStatus(type);
            if (status == AchieveStatus.completed)
            {
                achieveShowOrder.Insert(completedCount, type);
                completedCount++;
                index++;
            }
            else if(status == AchieveStatus.notComplete)
            {
                achieveShowOrder.Insert(index, type);
                index++;
            }
            else if(status == AchieveStatus.received)
            {
                // Received types go after both blocks, so index never counts them.
                achieveShowOrder.Add(type);
            }
        }
    }

    /// <summary>
    /// index is a position in achieveShowOrder, valid from 0 to GetInUseTypeCount() - 1.
    /// </summary>
    public static AchievementData GetCurLevDataInOrder(int index)
    {
        return GetCurLevData(achieveShowOrder[index]);
    }

    public static AchieveStatus GetStatusInOrder(int index)
    {
        return GetAchieveStatus(achieveShowOrder[index]);
    }

    /// <summary>
    /// Counts the types that have at least one tier, as of the last ResetDailyShowOrder call.
    /// </summary>
    public static int GetInUseTypeCount()
    {
        return achieveShowOrder.Count;
    }

    public static AchievementType GetTypeInOrder(int index)
    {
        return achieveShowOrder[index];
    }

    /// <summary>
    /// 获取已经达成的数目
    /// </summary>
    public static int GetCanReceiveCount()
    {
        // Counts the types whose next tier's threshold is met but not yet claimed.
        int count = 0;
        for (int i = 1; i <= achieveTypeCount; i++)
        {
            if (GetAchieveStatus((AchievementType)i) == AchieveStatus.completed)
            {
                count++;
            }
        }
        return count;
    }

    /// <summary>
    /// 判断成就类型是否有在使用
    /// </summary>
    public static bool IsArchieveTypeInUse(AchievementType type)
    {
        // A type is in use when the config gives it at least one tier.
        int count = achieveGrpByType[(int)type - 1].Count;
        if (count == 0)
        {
            return false;
        }
        return true;
    }

    public static int GetValidAchieveCount()
    {
        // count tallies the types with no tiers, so the result is the number of types with at
        // least one tier. Example: 14 types with 2 empty give 12.
        int count = 0;
        for(int i = 1; i <= achieveTypeCount; i++)
        {
            int tmpCount = achieveGrpByType[i - 1].Count;
            if(tmpCount == 0)
            {
                count++;
            }
        }
        return achieveTypeCount - count;
    }

}
