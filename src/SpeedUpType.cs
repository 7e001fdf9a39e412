//慢动作时间速度大小
public enum SpeedUpType
{
    /// <summary>
    /// normal is 1, so slowly takes 2 and 0 matches no member.
    /// </summary>
    normal = 1,
    slowly
}
