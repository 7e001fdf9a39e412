/// <summary>
/// unlimitedEnergy 0, doubleReward 1, toolPack 2. TrainToolType orders its members the other way.
/// </summary>
public enum TrainGiftType
{
    /// <summary>
    /// 练习无限体力
    /// </summary>
    unlimitedEnergy=0,
    /// <summary>
    /// 双倍奖励
    /// </summary>
    doubleReward,
    /// <summary>
    /// 工具包
    /// </summary>
    toolPack

}
