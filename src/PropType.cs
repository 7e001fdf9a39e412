/// <summary>
/// strength is 1 and zoomin is 8. 0 matches no property, so a default value is not one of them.
/// </summary>
public enum PropType
{
    /// <summary>
    /// 力量
    /// </summary>
    strength = 1,
    /// <summary>
    /// 稳定性
    /// </summary>
    stability,
    /// <summary>
    /// 抗风性
    /// </summary>
    windResistance,
    /// <summary>
    /// 边界值
    /// </summary>
    bounds,
    /// <summary>
    /// 拉弓熟练度
    /// </summary>
    drawProficiency,
    /// <summary>
    /// 技巧
    /// </summary>
    skill,
    /// <summary>
    /// 热情
    /// </summary>
    enthusiasm,
    /// <summary>
    /// 引导时放大
    /// </summary>
    zoomin,
}
