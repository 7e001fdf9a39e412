//宝箱类型
public enum ChestType
{
    /// <summary>
    /// Values count from 0: singleChest is 0, TrainEpicGift 10.
    /// </summary>
    singleChest,
    multiChest,
    signChest,
    daily,
    winChest,
    freeReward,
    firstPuchase,
    multiEpicGift,
    multiStageGift,
    multiLegueReward,
    TrainEpicGift
}
