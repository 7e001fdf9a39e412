//游戏总数据统计
public enum GameStasticsType
{
    /// <summary>
    /// 胜利获取总金币
    /// </summary>
    winTotalGold = 1,
    /// <summary>
    /// 总赢数
    /// </summary>
    gamesWin,
    /// <summary>
    /// 经典胜场
    /// </summary>
    classicWin,
    /// <summary>
    /// 颠峰胜场
    /// </summary>
    rushsWin,
    /// <summary>
    /// 胜利场次
    /// </summary>
    winSteak,
    /// <summary>
    /// 胜负率,
    /// </summary>
    winPercent,
    /// <summary>
    /// 多人总计 胜负率
    /// </summary>
    battleWinRate,
    /// <summary>
    /// 经典模式胜负率
    /// </summary>
    classicWinRate,
    /// <summary>
    /// 骑行挑战胜负率
    /// </summary>
    rushWinRate,
    /// <summary>
    /// 经典模式
    /// </summary>
    classicRecord,
    /// <summary>
    /// 颠峰挑战
    /// </summary>
    rushRecord,
    /// <summary>
    /// 最佳连击
    /// </summary>
    rushBestScore,
    /// <summary>
    /// 训练
    /// </summary>
    trainRecord,
    /// <summary>
    /// 训练完美
    /// </summary>
    trainPerfectRecord,
    /// <summary>
    /// 闯关
    /// </summary>
    missionRecord,
    /// <summary>
    /// 靶心击中总次数
    /// </summary>
    hitEyeCounts,
    /// <summary>
    /// 经典奖励金币
    /// </summary>
    classicWinGold,
    /// <summary>
    /// 限时奖励金币
    /// </summary>
    timeWinGold,
    /// <summary>
    /// 回合总场数
    /// </summary>
    roundRecord,
    /// <summary>
    /// 回合胜利
    /// </summary>
    roundWin,
    /// <summary>
    /// 回合奖励金币
    /// </summary>
    roundWinGold
}
