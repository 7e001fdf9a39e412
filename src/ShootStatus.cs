//射击状态
public enum ShootStatus
{
    /// <summary>
    /// No explicit values: showSence is 0 and overTimePrepaer is 32. Inserting a state renumbers
    /// every later one.
    /// </summary>
    showSence,
    readyForGame,
    idle,
    showTarget,
    coursePause, //赛道游戏暂停
    nextDrawPrepare,//抽下一支箭的准备
    drawArrow,
    aiming,//瞄准中
    shootForecast,//预射击-》多人时通知到服务器
    shooting,//射击中
    showResult,//显示射箭结果
    moveToBridleCenter,//拉弓点移动到中心
    nextArrow,//下一支箭
    nextRound,//下一轮射击
    waitContinue,//所有箭已射完　等待进入一下阶段
    finish,//射击完成，等待弹出结算框
    pause,//暂停
    Fail,//挑战失败
    Sucess,//挑战成功
    waitAiGame,//等待ai开始游戏
    waitForOver,//等待游戏结束
    gameOver,//游戏整体结束
    judgeWhoWin,//结算谁赢
    /// <summary>
    /// Opponent-turn states run from otherTurn at 23 to otherMoveToBridleCenter at 29.
    /// </summary>
    otherTurn,//对手回合开始
    otherIdle, //其他时分拉弓之前能量恢复的过渡时间
    otherDrawArrow, //对手拉弓
    otherAim,//选择力量方向
    otherShooting,//开弓中
    otherShowResult,//对手显示射箭结果
    otherMoveToBridleCenter,//对手拉弓钩往中心移动
    selfTurn,  //我的回合开始
    aimTimeOut, //瞄准时间结束


    overTimePrepaer, //抽第二支箭的准备时间
}
