/// <summary>
/// 当前状态
/// </summary>
public enum LeagueStatus 
{
    /// <summary>
    /// 进行中
    /// </summary>
    inProcess = 0,
    /// <summary>
    /// 等待本周排名完成
    /// </summary>
    waitingFinish,
    /// <summary>
    /// 本期结束可以切换到新的周了
    /// </summary>
    finish,

}
