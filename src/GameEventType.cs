/// <summary>
/// Eleven event kinds, implicitly numbered from firstLevup (0) to callShopChest (10).
/// </summary>
public enum GameEventType
{
    firstLevup,
    ShopGuid,
    ThresholdGuid,
    levup,
    rankUp,
    callNextTrainStage,
    callShopGolds,
    callShopDimonds,
    waitRatePop,
    waitRewardDouble,
    callShopChest,
}
