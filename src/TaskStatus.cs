//任务状态
public enum TaskStatus
{
    /// <summary>
    /// notComplete is 1 and received is 3, so a zeroed status is none of these.
    /// </summary>
    notComplete=1,//未完成
    completed,//完成 未领奖励
    received //领取
}
