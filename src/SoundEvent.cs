/// <summary>
/// back is pinned to 1 and every later event counts on from it, so spin, the last, is 64.
/// </summary>
public enum SoundEvent
{
    /// <summary>
    /// 开始场景回退了
    /// </summary>
    back = 1,
    /// <summary>
    /// 空间点击效果
    /// </summary>
    clickBtn,
    /// <summary>
    /// 经典的匹配完成
    /// </summary>
    classicMatchFinish,
    /// <summary>
    /// 第一次匹配匹配匹配中
    /// </summary>
    classicMatching,
    /// <summary>
    /// 匹配对手开始播放动画
    /// </summary>
    classicMatchBegin,
    /// <summary>
    /// 结算框飞了起来
    /// </summary>
    borderFlyIn,
    /// <summary>
    /// 楼山框飞走了
    /// </summary>
    borderFlyOut,
    /// <summary>
    /// 奖励滚动
    /// </summary>
    reward,
    /// <summary>
    /// 比赛结束
    /// </summary>
    finishAndWin,
    /// <summary>
    /// 结算界面完成
    /// </summary>
    finish,
    /// <summary>
    /// 结算和输
    /// </summary>
    finishAndLose,
    /// <summary>
    /// 闯关完成
    /// </summary>
    compeleteOnmeMission,
    /// <summary>
    /// 全部完成了闯关
    /// </summary>
    compeleteAllMissions,
    /// <summary>
    /// 奖杯
    /// </summary>
    winTrainCup,
    /// <summary>
    /// cup飞入经典
    /// </summary>
    classicCupAppear,
    /// <summary>
    /// cup收集到一起了
    /// </summary>
    classicCupCollect,
    /// <summary>
    /// 奖励度分
    /// </summary>
    getArrowPoints,

    /// <summary>
    /// 经典胜利
    /// </summary>
    classicWin,
    /// <summary>
    /// 经典输了
    /// </summary>
    classicLose,
    /// <summary>
    /// 收集金币
    /// </summary>
    collectACoin,
    /// <summary>
    /// 点击查看大图
    /// </summary>
    goNextSence,
    /// <summary>
    /// 返回到小图
    /// </summary>
    backNextSence,
    /// <summary>
    /// 点击选择框中的某一个　如装备头盔
    /// </summary>
    sliderItem,
    /// <summary>
    /// 进入游戏后的ready
    /// </summary>
    ready,
    /// <summary>
    /// 准备之后进入go游戏开始
    /// </summary>
    go,
    /// <summary>
    /// 射箭时候出去的
    /// </summary>
    arrowShot,
    /// <summary>
    /// The trailing numbers in these comments are not enum values: arrowShotPerf is 27, clickPanel
    /// 28 and clickItem 29.
    /// </summary>
    arrowShotPerf, //射箭准备好了游戏开始完打到5环游戏音1
    //点击
    clickPanel, //程序调取全局点击音效（前提全局点击非btn添加音效调用该方法播放）3
    clickItem,//程序调取点击选择某一个元素音效（比如装备装备选择一个装备）4
    //促销
    sale,     //促销的时候
    /// <summary>
    /// 快速环节
    /// </summary>
    speedUp,//倒数计时时候游戏速度节约时间
    /// <summary>
    /// 非常不错选择了
    /// </summary>
    niceShoot, //射箭非常不错 10
    niceShoot2,  //非常不错 随机10
    /// <summary>
    /// As declared, missTarget is 34, failfinish 35 and applause 36.
    /// </summary>
    missTarget, //射箭miss  11
    failfinish, //挑战失败的面比例  12
    applause,//鼓掌  13
    //乐器的
    huanhu,
    heartbeat, //心跳继续游戏继续游戏
    cutdown,   //节奏加快

    unlock,  //游戏结束所有装备解锁循环音效（轻微的音效 可选可不选）

    /// <summary>
    /// 兴奋
    /// </summary>
    excting,
    hitBalloon,
    hitError,
    hitBoli,// 击中玻璃
    changegift,
    hitGround,
    /// <summary>
    /// 各种视图的动画音效
    /// </summary>
    bear,
    pig,
    rabbit,
    chicken,
    eagle,
    fruitShot,
    smallFruitShot,
    ban,
    /// <summary>
    /// 奔跑
    /// </summary>
    arrive,
    leagueUpdate,
    leagueRankup,
    openchest,
    threestars,
    showFace,
    drawcard,
    chestappear,
    cardlevup,
    spin,


}
