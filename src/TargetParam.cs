using UnityEngine;

public class TargetParam : MonoBehaviour {

    public int Index;

    public TargetModelType type;       // 靶心类型

    /// <summary>
    /// Values above 1 enable the second motion.
    /// </summary>
    public int moveCount = 1;        // 巡航数
    // 靶心无效 落下
    public bool isValid = true;

    // 靶心是否有存在
    public bool isLive = true;

    /// <summary>
    /// Ignored when isLifeOnlyOnce is set.
    /// </summary>
    public int lifeCycle = 100;          // 靶心存在周期

    public float readyTime = 0;		    //靶心出现前停留的时间

    public float delay;              // 动作延时

    public TargetMoveType moveType;       // 动作类型

    /// <summary>
    /// Seconds before TargetMovement scales it by the multiple passed to Init.
    /// </summary>
    public float moveCycle;           // 动作移动周期

    public float moveRange;           // 动作移动幅度

    /// <summary>
    /// Fraction of a cycle in [0,1) that the motion starts at.
    /// </summary>
    public float moveStartOffset;           // 动作起始偏移

    // 动作曲线面板
    public AnimationCurve curveMove;

    public TargetMoveType movetype2;       // 第二种动作类型  bombSmall燃爆靶 turnOver翻车靶 turnOver2火烈果靶 wheelRotation风火轮靶

    public AnimationCurve curveMove2;

    public float moveCycle2;          // 移动周期

    public float moveRange2;          // 第二种动作移动幅度

    /// <summary>
    /// When true, TargetMovement destroys the target once moveTime reaches the scaled moveCycle and
    /// reports Index to TargetsControl.
    /// </summary>
    public bool isLifeOnlyOnce = false;     // 三炮齐发专用 命中只触发一次 true时isLive和lifecycle无效

    public bool isMove = false;       // 运动靶 不包含偏振靶

    public bool hasMovePivot = false;   // 运动靶 可产生分裂靶(特指双发靶)

    public bool hasMoreTarget = false;   // 为了统一小靶 增加多个标记
}
