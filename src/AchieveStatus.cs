//成就状态
public enum AchieveStatus
{
    /// <summary>
    /// With no values given, noUse is 0, the default, and received is 3.
    /// </summary>
    noUse,
    notComplete,
    completed,
    received
}
