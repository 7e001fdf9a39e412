//游戏难度
public enum GameDifficult
{
    /// <summary>
    /// Ordered from easiest to hardest, low 0 to hard 2. A default value means low.
    /// </summary>
    low = 0, //低
    normal, //正常
    hard//高
}
