//目标指示标志
public enum IndicateType
{
    /// <summary>
    /// 不显示
    /// </summary>
    noIndicate,
    /// <summary>
    /// 固定显示
    /// </summary>
    regular,
    /// <summary>
    /// 随机显示
    /// </summary>
    random
}
