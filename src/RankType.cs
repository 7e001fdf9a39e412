/// <summary>
/// weekWinning is 0, so it is the ranking a default value selects.
/// </summary>
public enum RankType
{
    /// <summary>
    /// 周胜利排名
    /// </summary>
    weekWinning = 0,
    /// <summary>
    /// 奖杯总数排名
    /// </summary>
    trpohiesRank
}
