public enum TaskType
{
    /// <summary>
    /// winGameTimes is pinned at 1, so completeDaily, the last, is 15.
    /// </summary>
    winGameTimes=1,//游戏胜利场次
    viewVideo,//视频观看次数
    completeTraining,//多人小游戏训练完成
    completeClassic,//经典模式挑战完成次数
    completeRush,//颠峰挑战完成次数
    shootAtRing, //将箭射向*环区间，次数累加（效果待定）
    hitEye, //将箭射向*环区间，次数累加（效果待定）
    completeRound, //完成回合挑战关卡
    aboveRing,//将箭射向*环以上 
    trainningChest,//领取训练宝箱
    rushBurstCount,//积累骑行爆破次数
    battlesTotal,  //多人总局数
    rushTotal,  //骑行总局数
    classicTotal,  //经典总局数
    completeDaily //完成一天每日任务
}
