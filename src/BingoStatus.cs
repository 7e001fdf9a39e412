//宾果格子的状态
public enum BingoStatus
{
    /// <summary>
    /// none is 0 and the default; ban is 3, in listed order.
    /// </summary>
    none,
    show,
    hide,
    ban
}
