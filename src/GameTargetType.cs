/// <summary>
/// None is last, at 11, not 0. A default value is therefore RequireSocre, and None has to be set
/// explicitly.
/// </summary>
public enum GameTargetType
{
    /// <summary>
    /// 在不超过指定环数情况下达到指定分数
    /// </summary>
    RequireSocre,
    /// <summary>
    /// 在超过指定次数的情况下没有一个5环的
    /// </summary>
    MissArrowLessThan,
    /// <summary>
    /// 在前两次全部在五环内的情况下不超过指定分数
    /// </summary>
    MoreTanRings,
    /// <summary>
    /// 射中5次靶心
    /// </summary>
    HitBullEye,
    /// <summary>
    /// 达到指定分数
    /// </summary>
    JustSocre,
    /// <summary>
    /// 均为指定环数
    /// </summary>
    AtRing,
    RushShoot,
    hitColorGift,
    giftNotMoreThan,
    bottleNotMoreThan,
    hitColorBottle,
    None,//无挑战限制
}
