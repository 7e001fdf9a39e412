/// <summary>
/// gradeLev is 0 and winGame is 3, so a default value means gradeLev.
/// </summary>
public enum GiftType
{
    /// <summary>
    /// 档次提升获取赠送
    /// </summary>
    gradeLev,
    /// <summary>
    /// 破天荒赠送
    /// </summary>
    starterRecharge,
    /// <summary>
    /// 天外天赠送
    /// </summary>
    superStarterrRecharge,
    winGame
}
