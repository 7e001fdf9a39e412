//目标移动模式
public enum SpecTargetMoveType
{
    /// <summary>
    /// Every value is explicit from 0 to 11, so members can be reordered without renumbering.
    /// </summary>
    stand = 0, //固定站立 
    stagger = 1,//水平偏移
    scale = 2,  //缩放
    rotationAroudX = 3,//绕x轴旋转
    rotationAroudY = 4,//绕y轴旋转
    lineRight = 5,//移动目标
    lineUp = 6, //垂直线 从下网上移动
    lineUpRight = 7, //垂直线 从下网上移动
    rotationFullAroudY = 8,//绕y轴旋转360度
    lineAngle45 = 9,//绕线移动 角度45度
    heartbeat = 10,//心跳形
    staggerXZ = 11,////水平竖直偏移
}
