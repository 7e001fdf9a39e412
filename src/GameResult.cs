//游戏结束时的类型
public enum GameResult
{
    /// <summary>
    /// Explicit values 0 to 2, in the order win, draw, fail.
    /// </summary>
    win = 0,
    draw = 1,
    fail = 2
}
