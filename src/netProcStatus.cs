/// <summary>
/// Six states with explicit values, from idle at 0 to rightWay at 5.
/// </summary>
public enum netProcStatus
{
    idle = 0,
    inProcess = 1,
    success = 2,
    failed = 3,
    timeOver = 4,
    rightWay = 5,
}
