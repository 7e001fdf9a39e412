/// <summary>
/// Numbers are explicit and not in declaration order: timestop is 4 and roomin is 3. 0 names no
/// prop.
/// </summary>
public enum GamePropType
{
    /// <summary>
    /// 靶心
    /// </summary>
    bullseye = 1,
    /// <summary>
    /// 无风
    /// </summary>
    nowind = 2,
    /// <summary>
    /// 慢动作
    /// </summary>
    timestop = 4,
    /// <summary>
    /// 放大
    /// </summary>
    roomin = 3,

}
