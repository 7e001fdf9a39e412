/// <summary>
/// 弹出礼包类型
/// </summary>
public enum PopGiftType
{
    /// <summary>
    /// 首次
    /// </summary>
    firstPurchase,
    /// <summary>
    /// 训练史诗礼包
    /// </summary>
    trainEpic,
    /// <summary>
    /// 多人史诗礼包
    /// </summary>
    multiEpic,
    /// <summary>
    /// 移除广告礼包
    /// </summary>
    removeAdv,
    /// <summary>
    /// 魔幻头像框
    /// </summary>
    magicHead
}
