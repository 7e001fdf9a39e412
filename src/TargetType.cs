//靶子类型
public enum TargetType
{
    /// <summary>
    /// Only this member has an explicit value. Each later member is one more than the one before
    /// it, so inserting or removing a member shifts the value of every member below it.
    /// </summary>
    stationary = 0, //固定站立 
    line,//垂直线
    olympics,  //平行排列
    circular, //圆
    diamond,//罗纳
    VerticalLine, //垂直排列
    SArc,  //
    Heart,  //心形
    Peach, //桃心
    baloon, //气球
    gift, //宝箱
    bottlePlat,  //饮料瓶横向
    bottleMXN,  //饮料瓶网格形状
    lineObstacle,//横轴障碍
    verticalObstacle,//纵轴障碍
    /// <summary>
    /// stationaryObstacle is 15. Members 1 through 15 share their names and values with
    /// TargetModelType, which differs only at 0, where it has stand instead of stationary.
    /// </summary>
    stationaryObstacle,  //中心位置的障碍物

    towRowStand,//两列站立
    towColumnStand,//两行站立

    towRowOlympics, //两行奥运靶

    pendulumClassic, //钟摆型

    windmillClassic,//风车类
    peopelStand,
    bearStand,
    bingoStand,
    peopelFruitStand1,

    /// <summary>
    /// The five small-target members run from fiveStaticSmallTargets at 25 to fiveLineSmallTargets
    /// at 29.
    /// </summary>
    fiveStaticSmallTargets,//五个静止的小目标
    fiveRotateYSmallTargets, //五个垂直旋转的小目标
    fiveRotateXSmallTargets,//五个水平旋转的小目标
    fiveRotateXAlternateSmallTargets, //五个交替水平旋转的小目标
    fiveLineSmallTargets, //五个横线运动小目标

    /// <summary>
    /// oneParachuteClassic is 30 and fiveParachuteClassic is 31.
    /// </summary>
    oneParachuteClassic, //一个降机器靶子
    fiveParachuteClassic,//五个降落的靶

    peopelFruitStand2,//台架上行走的水果
    peopelFruitStand3,
    peopelFruitStand4,
    peopelFruitStand5,
    peopelFruitProtect1,

    peopelFruitProtect2,//保护头部
    peopelFruitProtect3,//保护身体
    barrellFruitStand,//木桶水果
    barrellFruitJumpLine,
    barrellFruitJumpSwitch,

    barrellFruitJumpAlternately,//跳出木桶交替上升
    pendulumFruit1,//挂下的台子上的水果
    pendulumFruit2,
    pendulumFruit3,
    peopelMoveAroundZ,//长人绕垂直轴行走

    peopelMoveAroundX,//绕x轴摆动
    peopelRotateAroundX,//上拉式左右摆动
    fivePeopelRotateAroundX,//三个行走的长人
    towPeopelMoveAroundZ, //两个人绕垂直轴转
    peopelSimplePendulum,//单摆人物

    towPeopelLibra,//天平
    peopelVertical,//竖直方向运动的人
    peopleSArcMove,
    peopelHeartMove,

    /// <summary>
    /// hunting1 is 56 and hunting7 is 62.
    /// </summary>
    hunting1,
    hunting2,
    hunting3,//单摆
    hunting4,//音乐棒
    hunting5,//机缘镖
    hunting6,//钟摆
    hunting7,//风车

    warPeopelStand,
    fiveWarPeopelRotateAroundX,//三个行走的长人
    towWarPeopelMoveAroundZ, //两个人绕垂直轴转
    warPeopelMove1,
    warPeopelMove2,
    warPeopelMove3,
    warPeopelSimplePendulum,
    fiveParachuteWarPeople,
    oneParachuteWarPeople,
    warPeopleBastion1,
    warPeopleBastion2,
    warPeopleBastion3,
    warPeopleBastion4,

    standBridleWithObsta2, //直立站立障碍2
    standBridleWithObsta3, //直立站立障碍3
    lineBridleWithObsta1,//水平线运动障碍1
    verticalBridleWithObsta2,//垂直线运动障碍2

    /// <summary>
    /// stoneFruitStand is 80, counted from stationary as 0; blank lines add nothing.
    /// </summary>
    stoneFruitStand,
    stoneFruitStand2,
    barrellFruitArrayStand,
    barrellFruitArrayRotate,
    barrellFruitArrayRotate2,
    bingoAllShow,
    bingoAllShowRandom,
    bingoShow9,
    bingoShow13,
    bingoShow13Rotate,
    bingoShow7Rotate,
    bingoAllShowRotate,
    warPeopleGoRound,

    warPeopleHide1,
    smallTargetsAtTower,
    smallTargetsAtTower1,
    smallTargetsAtTower2,
    courseTarget,
    BingoAllShowBanRandom,
    OlymOneTarget,
    /// <summary>
    /// OneBlueFireBallonClassic is 100, because BingoAllShowBanRandom is 98 and OlymOneTarget is
    /// 99.
    /// </summary>
    OneBlueFireBallonClassic,
    oneFireBallonFlutter,
    TowFireBallonFlutter,

    ThreePeopelFruitStand1,
    ThreePeopelFruitStand2,
    BarrellFruitStand2,
    BarrellFruitStand3,
    BarrellFruitGoRound,

    ThreeBlueFireBallonStand,
    FiveBlueFireBallonStandRow,
    OneFireBallonMoveLine,
    FiveParachuteRushClassic,
    
    /// <summary>
    /// towFireBallonStand is 112.
    /// </summary>
    towFireBallonStand,
    towBalanceClassic,
    towWindClassic,
    oneFireBallonMoveFar,
    oneFireBallonMoveSqare,
    threeColumnStand,
    fiveColumnStand,
    oneParachuteRushClassic,
    oneParachuteWarRushPeople,
    barrellFruitJumpSlow,
    towBlueFireBallonStandRow,
    doubleSArcMoveTarget,

    /// <summary>
    /// pndlmXClsscTarget opens the final group at 124.
    /// </summary>
    pndlmXClsscTarget,
    pndlmZClsscTarget,
    lineThreeCircleTarget,
    DoubleVerticalLineBridle,
    DoubleLineBridle,
    DoubleCircleBridle,
    DoubleDiamondBridle,
    DoubleHeartBridle,
    /// <summary>
    /// DoublePeachBridle is the last member, at 132. A member added after it would take 133 without
    /// shifting any existing value.
    /// </summary>
    DoublePeachBridle,
}
