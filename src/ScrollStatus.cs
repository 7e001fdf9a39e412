//滚动状态
public enum ScrollStatus
{
    /// <summary>
    /// idle is set explicitly to zero, after which next is 1, prev is 2 and stay is 3.
    /// </summary>
    idle = 0,
    next,
    prev,
    stay
}
