//装备解锁条件
public enum EquipUnlockCond
{
    /// <summary>
    /// 正常获取方法
    /// </summary>
    sale,
    /// <summary>
    /// 观看视频
    /// </summary>
    viewVedio,
    /// <summary>
    /// 通过训练
    /// </summary>
    passTraining,
    /// <summary>
    /// 通过训练完美
    /// </summary>
    passTrainingPerfect,
    /// <summary>
    /// 通过闯关
    /// </summary>
    passChallenge,
    /// <summary>
    /// 经典胜利
    /// </summary>
    winClassic,
    /// <summary>
    /// 限时胜利
    /// </summary>
    winTime,
    /// <summary>
    /// 多人胜利
    /// </summary>
    winMulti,//
    /// <summary>
    /// 升级
    /// </summary>
    levup,//
    /// <summary>
    ///7天签到
    /// </summary>
    sign,//
    /// <summary>
    /// 小游戏
    /// </summary>
    miniGame,//
    /// <summary>
    /// 多人胜利金币
    /// </summary>
    winMultiGold,//
    /// <summary>
    /// 回合挑战
    /// </summary>
    winRound,
}
