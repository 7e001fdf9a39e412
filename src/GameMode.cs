/// <summary>
/// Each mode has an explicit number from 0 to 7, so members can be reordered without changing their
/// values.
/// </summary>
public enum GameMode
{
    train = 0,//训练模式
    mission = 1,//任务模式
    classicsolo = 2,//个人经典挑战
    rush = 3,//颠峰挑战
    challenge = 4,//闯关
    course = 5,//赛道
    drawPrize = 6,//抽奖
    round = 7,
}
