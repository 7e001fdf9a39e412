//靶子模型类型
public enum TargetModelType
{
    /// <summary>
    /// Only stand is pinned, and every later model counts on from 0 by position. Inserting one
    /// renumbers all that follow. The first sixteen, up to stationaryObstacle at 15, share names
    /// and positions with TargetType, which calls 0 stationary.
    /// </summary>
    stand = 0, //固定站立 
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
    stationaryObstacle,  //中心位置的障碍物
    simplePendulum, //单摆 横轴
    windmillRotation,//风车障碍 横轴
    peopleStand,
    bearStand,
    bingoStand,
    /// <summary>
    /// The fruit models run watermelon 21 to pumpkin 24, in the same order as FruitType, whose
    /// numbers start at 1 instead.
    /// </summary>
    watermelon,
    apple,
    pear,
    pumpkin,
    fruitPeopleStandFrame,
    smallTarget,
    smallTargetFrame,
    parachuteClassic,
    watermelonWithShotRope,
    appleWithShotRope,
    pearWithShotRope,
    pumpkinWithShotRope,
    fruitPeopleProtectHeadFrame,//保护头部
    woodenBarrel, //木桶
    pendulumFruitFrame,//悬挂的水果台架
    watermelonWithLongRope,
    appleWithLongRope,
    pearWithLongRope,
    pumpkinWithLongRope,
    peopleMove,
    peopleMoveFrame,
    peopleWithRope,//长人
    peoplePendulumFrame, //单摆站立人
    peopelLibra,  //人士天平
    peopleMoveVertical,//竖直方案移动人物
    peopleSArcMoveTarget,//s形移动人物
    peopleHeartMoveTarget,//心形移动
    /// <summary>
    /// chicken is 48, and the hunting animals follow up to deer at 52.
    /// </summary>
    chicken, //-1.1新增打猎靶子
    rabbit,
    eagle,
    pig,
    deer,
    /// <summary>
    /// stone1 to stone7 are 53 to 59, and stoneArray1 is 60.
    /// </summary>
    stone1,//石头小1
    stone2,
    stone3,
    stone4,
    stone5,
    stone6,
    stone7,
    stoneArray1,//石头数字1-9
    warPeopleMove,
    peopleMoveFrame2,
    warPeopleWithRope,
    parachuteWarPeople,
    warPeopleBastionFrame,

    targetObsta1,//目标障碍 中部有洞的木板
    simplePendulumObsta, // 单摆+横向障碍
    windmillObsta,//风车+横向障碍
    doorObstacle,
    GGObstacle,
    verticalObstacle2,// 横竖结合
    box1, //木箱目标
    box2, //木箱目标
    smallTargetFrame2,
    blueFireBallonClassic,
    greenFireBallonClassic,

    balanceFrame,
    classicWithShortRope,
    windFrame,
    classicWithWood,
    /// <summary>
    /// ThreeCircleObsta is last at 81, so models appended after it keep every existing number.
    /// </summary>
    ThreeCircleObsta,
}
