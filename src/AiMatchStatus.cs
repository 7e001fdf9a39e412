//AI比赛的状态
public enum AiMatchStatus
{
    /// <summary>
    /// normal is 0, the value a fresh field of this type holds.
    /// </summary>
    normal,
    drop,
    quitEarly
}
