//AI的失误类型
public enum AiFaultType
{
    /// <summary>
    /// The three faults are 0 to 2, since the strategies draw (AiFaultType)Random.Range(0, 3);
    /// none lies outside that range.
    /// </summary>
    timeout = 0,
    outTarget = 1,
    lowScore = 2,
    none = 3,
    /// <summary>
    /// RoundControl makes the rival time out with it: another name for timeout.
    /// </summary>
    overtime = timeout
}
