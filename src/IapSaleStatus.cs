//折扣活动的状态
public enum IapSaleStatus
{
    /// <summary>
    /// saling is 0, so an unset status reads as a sale in progress rather than waitSale.
    /// </summary>
    saling,//进行中
    expire,//到期未领取
    saled,//领取了
    waitSale //等待着折扣促销
}
