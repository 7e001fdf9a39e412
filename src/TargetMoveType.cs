//靶子移动类型
public enum TargetMoveType
{
    /// <summary>
    /// Only stand is pinned at 0. simplePendulumAroundX, the last, is 14.
    /// </summary>
    stand = 0, //固定站立 
    simplePendulum,//单摆 横轴
    windmillRotation,//风车障碍 横轴
    RotateY,
    RotateX,
    lineX,
    parachute,
    lineYSmooth,
    parabolaObject,
    fruitShake,
    jumpAroundX,
    lineZ,
    lineY,
    moveXY,
    simplePendulumAroundX, //绕x轴摆动
}
