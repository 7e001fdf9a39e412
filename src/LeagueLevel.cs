/// <summary>
/// Ordered from rookie at 1 up to champion at 7, one step per league.
/// </summary>
public enum LeagueLevel
{
    /// <summary>
    /// 新手联赛
    /// </summary>
    rookie = 1,
    /// <summary>
    /// 业余联赛
    /// </summary>
    amateur, 
    /// <summary>
    /// 半职业联赛
    /// </summary>
    semipro,
    /// <summary>
    /// 职业联赛
    /// </summary>
    pro,
    /// <summary>
    /// 专家级联赛
    /// </summary>
    expert,
    /// <summary>
    /// 大师级联赛
    /// </summary>
    master, 
    /// <summary>
    /// 神射手联赛
    /// </summary>
    champion
}
