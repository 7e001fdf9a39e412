/// <summary>
/// 对手期望结果
/// </summary>
public enum RoundExpectResult
{
    /// <summary>
    /// Explicit values 0 to 7. The first three are winning outcomes and 3 to 5 are losing ones.
    /// </summary>
    smallWin = 0,//小胜
    Suppress = 1,//压制
    turnedWin = 2,//反超
    smallLose=3,//小负
    debacle=4,//惨败
    turnedLose=5, //被反超
    faultAndPursue = 6,//频繁出错追赶
    lastFault = 7,//最后一锤定音失利
}
