//游戏挑战的限制条件
public enum GameLimit
{
    /// <summary>
    /// Both values are explicit: arrow is 0 and time is 1.
    /// </summary>
    arrow = 0,
    time = 1
}
