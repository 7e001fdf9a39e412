//成就类型
public enum AchievementType
{
    /// <summary>
    /// 1-based (AchievementDataManager: "枚举类型从1开始", achieveTypeCount = 14, index (int)type - 1);
    /// the order is that of AchievementDataManager.IsPassAchieveLev.
    /// </summary>
    winTotalGold = 1,
    passTrainCount,
    rushPlayCount,
    classicPlayCount,
    passChallengeCount,
    playerLev,
    bestScoreInRush,
    winGameCount,
    steakWinCount,
    hitEyeCount,
    roundPlayCount,
    multiTrophys,
    dailyComplete,
    trainChestCount
}
