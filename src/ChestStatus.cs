//开宝箱的状态
public enum ChestStatus
{
    /// <summary>
    /// Values count from 0: close is 0, over is 5.
    /// </summary>
    close,
    opening,
    pop,
    waitPop,
    waitOpen,
    over
}
