/*
 * Animates one target object each frame by sampling AnimationCurves against an elapsed-time
 * counter and writing the result into its position or local Euler angles. Init captures the
 * starting pose, copies the motion settings from a TargetParam, zeroes the counter and can hide
 * the target for a ready delay. After that, Update drives Move, which advances the counter,
 * honours a forced stop and removes once-only targets whose cycle has run out. It then applies the
 * primary motion and, when moveCount exceeds 1, a secondary motion layered over it. The pause
 * methods and MoveBrildeToRestore freeze or ease the counter without re-capturing the pose
 * baseline.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

/// <summary>
/// 靶心移动 包括扩散靶 单发靶 双发靶 等
/// </summary>
public class TargetMovement : MonoBehaviour
{
    /// <summary>
    /// ----------- 移动参数 --------------------
    /// public:外部不可修改量 初始化目标时读取   protected:初始化后 可动态修改量 只在程序里不可修改
    /// </summary>
    // 移动时动画曲线
    public AnimationCurve curveMove;
    // 移动延迟时间秒数(单双发用)
    public float moveDelay = 0;
    //靶心实际类型
    public TargetModelType movenType;

    
    // 以下动态变量外部为只读访问
    // 扩散靶类型
    protected TargetMoveType acq = TargetMoveType.simplePendulum;
    /// <summary>
    /// Values above 1 make DoMove run Move2 after the primary motion; 1 or less leaves only the
    /// primary motion.
    /// </summary>
    protected int moveCount = 1;

    // 振臂量
    public float movexDistance = 5;
    // 振臂周期
    public float moveCycle = 10;
    // 振臂初始时间偏移量 取值0-1 必须为0.9f正好是 0.1f为半个周期  两者只能二选一
    protected float moveStartOffset = 0;
    // 可见时间
    public float moveStartTime = 1;

    // 靶心准备时间
    public float readyTime = 0f;

    // 命中只触发一次
    protected bool isLifeOnlyOnce;

    // 以下为第二种动作  包括爆炸靶 翻车靶 风火轮  (暂时只支持两个简化罗盘)
    // 移动参数
    public float movexDistance2 = 5;
    /// <summary>
    /// Only played when moveCount is above 1; stand leaves the second motion idle.
    /// </summary>
    protected TargetMoveType moveType2 = TargetMoveType.stand;
    public AnimationCurve curveMove2;
    public float moveCycle2 = 10;

    // 移动靶实体
    public GameObject target;
    
    // 是否停止靶心移动
    public bool isStopForce = false;

    // 靶心动作顺畅性 指定定时调用Move
    public bool isTiming = true;
    // 靶心准备完毕
    protected bool isReady = true;
    // 移动单位时间
    protected float moveTime = 0;
    // 同组类型目标 只有当该值为true时才会被注册到组管理器中 并且处于类似星星阵队形的最外层位置
    public bool isSplineTarget = false;

    // 靶心默认初始位置
    protected Vector3 initPostion;
    /// <summary>
    /// Local Euler angles captured in Init; every rotation motion writes this baseline plus a curve
    /// offset, so rotations do not accumulate from frame to frame.
    /// </summary>
    protected Vector3 initRotation;
    
    /// <summary>
    /// Set on the first MoveBrildeToRestore call after a forced stop so that the restore window is
    /// computed once; cleared when the window ends.
    /// </summary>
    protected bool isStartRestoreBridle = false;
    /// <summary>
    /// Seconds spent in the current restore window, capped at GameConfig.rushBridleRestoreTime.
    /// </summary>
    protected float bridelRestotreLastTime = 0;
    public static int moveTypeCount = 10;

    // Update is called once per frame
    void Update () {
        // Stays false while a ready delay is pending, so neither the counter nor the pose changes
        // until ShowTargetDelay finishes.
        if (isReady)
        {
            Move();
        }
    }

    /// <summary>
    /// Applies only to once-only targets: after one full moveCycle of accumulated moveTime the
    /// target is unregistered by index and destroyed, and true tells Move to stop for this frame.
    /// </summary>
    protected bool CheckRemoveTargetOverTime()
    {
        //如果是三炮齐发 超过生命周期
        if (isLifeOnlyOnce && moveTime >= moveCycle)
        {
            // Relies on a fixed hierarchy: the target's grandparent carries the TargetParam whose
            // Index is reported, and the next ancestor up carries the TargetsControl that tracks
            // it.
            Transform targetParent = target.transform.parent.parent.transform;
            Transform ct = target.transform.parent.parent.parent.transform;
            ct.GetComponent<TargetsControl>().RemoveLifeOutTarget(targetParent.GetComponent<TargetParam>().Index);
            // The target's direct parent is destroyed, taking the target with it.
            Destroy(target.transform.parent.gameObject);
            return true;
        }
        return false;
    }

    /// <summary>
    /// The pose must be captured before InitTargetMoveParam and CheckReady, since the motions are
    /// offsets from it, and CheckReady reads the readyTime that param supplies.
    /// </summary>
    public virtual void Init(TargetParam param, float multiple)
    {
        // 记录目标初始位置
        initPostion = target.transform.position;
        initRotation = target.transform.localEulerAngles;
        // 初始化并获取目标移动相关参数
        InitTargetMoveParam(param, multiple);
        // 使时间计数归零
        ResetMoveTime();
        // 是否需加载延时
        CheckReady();
    }

    // 是否需加载伸出延时
    protected void CheckReady()
    {
        // With no delay the target stays visible and isReady keeps its current value, so motion
        // starts on the next Update.
        if (readyTime > 0)
        {
            target.gameObject.SetActive(false);
            isReady = false;
            StartCoroutine(ShowTargetDelay());
        }
    }

    /// <summary>
    /// Move runs once before reactivation, so the target reappears already at its current curve
    /// position rather than where it was hidden.
    /// </summary>
    IEnumerator ShowTargetDelay()
    {
        yield return new WaitForSeconds(readyTime);
        isReady = true;
        Move();
        target.gameObject.SetActive(true);
    }

    /// <summary>
    /// Overwrites every motion setting from param. Both cycles are multiplied by multiple, so a
    /// multiple of 2 turns a 3-second cycle into 6 seconds and halves the motion speed.
    /// </summary>
    protected virtual void InitTargetMoveParam(TargetParam param, float multiple)
    {
        // 靶心类型
        movenType = param.type;
        // 巡航数
        moveCount = param.moveCount;
        isLifeOnlyOnce = param.isLifeOnlyOnce;
        readyTime = param.readyTime;
        // 动作延时
        moveDelay = param.delay;
        // 移动幅度
        movexDistance = param.moveRange;
        // 秒
        moveCycle = param.moveCycle * multiple;
        acq = param.moveType;
        // 步进
        curveMove = param.curveMove;
        moveStartOffset = param.moveStartOffset;
        // 组合动作2
        moveType2 = param.movetype2;
        curveMove2 = param.curveMove2;
        movexDistance2 = param.moveRange2;
        moveCycle2 = param.moveCycle2 * multiple;

        // Runtime flags are reset here, so a reused component starts timed, unstopped and outside
        // any restore window.
        isSplineTarget = false;
        isTiming = true;
        isStopForce = false;
        isStartRestoreBridle = false;
    }

    /// <summary>
    /// Restarts the motion from the target's present position: the counter and its start time both
    /// go to zero, but initRotation is not re-captured, so rotation motions keep their old
    /// baseline.
    /// </summary>
    public void ResetParam()
    {
        moveTime = 0;
        moveStartTime = 0;
        // 记录目标初始位置
        initPostion = target.transform.position;
    }

    // 获取当前移动计时
    public float GetMoveTime()
    {
        return moveTime;
    }

    public float GetMoveStartTime()
    {
        return moveStartTime;
    }

    // 重置移动计时
    protected void ResetMoveTime()
    {
        moveTime = 0;
    }
    
    // 设置开始运动时间
    public void SetStartTime(float time)
    {
        moveStartTime = time;
    }

    // 共用接口 目标运动 每个目标必须都实现该接口
    public virtual void Move()
    {
        // The counter advances before the stop check, so time keeps accumulating while isStopForce
        // is set; PauseMove is what halts the counter itself.
        if (isTiming)
        {
            moveTime += Time.deltaTime;
        }
        if (isStopForce)
        {
            return;
        }

        // Checked after the stop test, so a force-stopped once-only target is not removed until it
        // is restored.
        if (CheckRemoveTargetOverTime())
        {
            return;
        }

        DoMove();
    }

    /// <summary>
    /// Order matters: Move2 runs second and starts from the transform the primary motion just
    /// wrote, overriding only its own axis.
    /// </summary>
    protected void DoMove()
    {
        // 第一种结构动作
        DoMove1();
        // 第二种动作
        if (moveCount > 1)
        {
            Move2();
        }
    }

    /// <summary>
    /// Each case reads curveMove, movexDistance and moveCycle; some combined cases also read the
    /// second curve set regardless of moveCount. An acq value without a case leaves the transform
    /// untouched.
    /// </summary>
    protected void DoMove1()
    {
        switch (acq)
        {
            case TargetMoveType.simplePendulum:
                // 简易摆动
                // PF_rollTarget
                SimplePendulum();
                break;

            case TargetMoveType.windmillRotation:
                // 风车旋转
                WindmillRotation();
                break;

            case TargetMoveType.RotateY:
                // 风扇扇叶
                RotateAroundY(); 
               break;

            case TargetMoveType.RotateX:
                // 翘板
                SmallTargetRotateAroundX();
                break;

            case TargetMoveType.lineX:
                // X轴直线运动
                MoveLineX();
                break;

            case TargetMoveType.parachute:
                // 伞兵
                Parachute();
                break;

            case TargetMoveType.lineYSmooth:
                // 招财Y平滑移动
                MoveLineYSmooth();
                break;

            case TargetMoveType.parabolaObject:
                // 抛物运动 滑滑
                ParabolaObject();
                break;

            case TargetMoveType.fruitShake:
                //火烈果
                FruitShake();
                break;

            case TargetMoveType.jumpAroundX:
                JumpAroundX();
                break;

            case TargetMoveType.lineZ:
                // Z轴直线运动
                MoveLineZ();
                break;

            case TargetMoveType.lineY:
                MoveLineY();
                break;
            case TargetMoveType.moveXY:
                MoveXY();
                break;

            case TargetMoveType.simplePendulumAroundX:
                // 简易摆动 XY轴
                SimplePendulumAroundX();
               break;
        }
    }

    // 组合 第二种动作 组合靶 爆炸靶
    public virtual void Move2()
    {
        // Unlike DoMove1, these cases start from the live transform and replace a single axis with
        // its initial value plus the curve offset, so the other axes keep what the primary motion
        // set this frame.
        switch (moveType2)
        {
            case TargetMoveType.simplePendulum:
                // 简易摆动
                // PF_rollTarget
                SimplePendulum2();
                break;

            case TargetMoveType.windmillRotation:
                // 风车旋转
                WindmillRotation2();
                break;

            case TargetMoveType.RotateY:
                // 风扇扇叶
                RotateAroundY2();
                break;

            case TargetMoveType.RotateX:
                // 翘板
                SmallTargetRotateAroundX2();
                break;

            case TargetMoveType.lineX:
                // X轴直线运动
                MoveLineX2();
                break;

            case TargetMoveType.lineYSmooth:
                // 招财Y平滑移动
                MoveLineYSmooth2();
                break;
            
            case TargetMoveType.lineZ:
                // Z轴直线运动
                MoveLineZ2();
                break;

            case TargetMoveType.lineY:
                MoveLineY2();
                break;

            case TargetMoveType.simplePendulumAroundX:
                // 简易摆动 XY轴
                SimplePendulumAroundX2();
                break;
        }
    }

    /// <summary>
    /// 移动算法
    /// </summary>
    void SimplePendulum()
    {
        Vector3 moveValue = initRotation;
        // The phase is the time elapsed since moveStartTime, shifted by moveStartOffset cycles and
        // wrapped by moveCycle, normally in [0,1). Example: moveTime 6.5, moveStartTime 1, offset
        // 0.5 and cycle 4 give (5.5 + 2) % 4 / 4 = 0.875. C# % keeps the sign of the dividend, so
        // the phase is negative while the shifted time is below zero.
        float evaluete = (moveTime - moveStartTime + moveStartOffset * moveCycle) % moveCycle / moveCycle;
        {
            float value = curveMove.Evaluate(evaluete) * movexDistance;
            moveValue.z = moveValue.z  + value;
            target.transform.localEulerAngles = moveValue;
        }
    }

    // XY轴
    void SimplePendulumAroundX()
    {
        Vector3 moveValue = initRotation;
        float evaluete = (moveTime - moveStartTime + moveStartOffset * moveCycle) % moveCycle / moveCycle;
        {
            float value = curveMove.Evaluate(evaluete) * movexDistance;
            moveValue.x = moveValue.x + value;
            target.transform.localEulerAngles = moveValue;
        }
    }

    void WindmillRotation()
    {
        Vector3 moveValue = initRotation;
        // The phase ignores moveStartOffset here, as it does in RotateAroundY and in the
        // second-curve terms of the combined motions.
        float evaluete = (moveTime - moveStartTime) % moveCycle / moveCycle;
        {
            float value = curveMove.Evaluate(evaluete) * movexDistance;
            // Subtracts, so a rising curve turns the target the opposite way to SimplePendulum on
            // the same axis.
            moveValue.z = moveValue.z - value;
            target.transform.localEulerAngles = moveValue;
        }
    }

    // yuan
    void RotateAroundY()
    {
        Vector3 moveValue = initRotation;
        float evaluete = (moveTime - moveStartTime) % moveCycle / moveCycle;
        {
            float value = curveMove.Evaluate(evaluete) * movexDistance;
            moveValue.y = moveValue.y + value;
            target.transform.localEulerAngles = moveValue;
        }
    }

    void SmallTargetRotateAroundX()
    {
        Vector3 moveValue = initRotation;
        float evaluete = (moveTime - moveStartTime + moveStartOffset * moveCycle) % moveCycle / moveCycle;
        {
            float value = curveMove.Evaluate(evaluete) * movexDistance;
            moveValue.x = moveValue.x + value;
            target.transform.localEulerAngles = moveValue;
        }
    }

    // 仅X轴补间
    void MoveLineX()
    {
        Vector3 moveValue = initPostion;
        // Wraps over moveCycle + moveDelay but divides by moveCycle, so the value passes 1 during
        // the delay tail. isBegin is true only in the moving part; otherwise the curve is held at
        // time 0. Example: cycle 2, delay 1 and elapsed time 2.5 give 2.5 / 2 = 1.25, so the
        // target waits at the curve's start value.
        bool isBegin = (moveTime - moveStartTime + moveStartOffset * moveCycle) % (moveCycle + moveDelay) / moveCycle <= 1 ? true : false;
        float evaluete = 0;
        if (isBegin)
        {
            evaluete = (moveTime - moveStartTime + moveStartOffset * moveCycle) % (moveCycle + moveDelay) / moveCycle;
        }
        float value = curveMove.Evaluate(evaluete) * movexDistance;
        moveValue.x = moveValue.x + value;
        target.transform.position = moveValue;
    }
    
    // 仅Z轴补间
    void MoveLineZ()
    {
        Vector3 moveValue = initPostion;
        float evaluete = (moveTime - moveStartTime + moveStartOffset * moveCycle) % moveCycle / moveCycle;
        float value = curveMove.Evaluate(evaluete) * movexDistance;
        moveValue.z = moveValue.z + value;
        target.transform.position = moveValue;
    }
    
    // 仅Y轴补间
    void MoveLineY()
    {
        Vector3 moveValue = initPostion;
        float evaluete = (moveTime - moveStartTime + moveStartOffset * moveCycle) % moveCycle / moveCycle;
        float value = curveMove.Evaluate(evaluete) * movexDistance;
        moveValue.y = moveValue.y + value;
        target.transform.position = moveValue;
    }

    // Y 和X轴
    void MoveXY()
    {
        Vector3 firstMoveValue = initPostion;
        float evaluete = (moveTime - moveStartTime + moveStartOffset * moveCycle) % moveCycle / moveCycle;
        float value = curveMove.Evaluate(evaluete) * movexDistance;
        firstMoveValue.y = firstMoveValue.y + value;
        // The X term uses its own period moveCycle2 and no start offset, so the two axes run
        // independently; with cycles 2 and 3 the combined phases repeat every 6 seconds.
        float evaluete2 = (moveTime - moveStartTime) % moveCycle2 / moveCycle2;
        float value2 = curveMove2.Evaluate(evaluete2) * movexDistance2;
        firstMoveValue.x = firstMoveValue.x + value2;
        target.transform.position = firstMoveValue;
    }

    void MoveLineYSmooth()
    {
        Vector3 moveValue = initPostion;
        float evaluete = (moveTime - moveStartTime + moveStartOffset * moveCycle) % moveCycle / moveCycle;
        float value = curveMove.Evaluate(evaluete) * movexDistance;
        moveValue.y = moveValue.y + value;
        target.transform.position = moveValue;
    }

    void ParabolaObject()
    {
        Vector3 firstMoveValue = initPostion;
        // The gate uses the first cycle only; while it is closed both curves are held at time 0,
        // so the rotation also waits through moveDelay.
        bool isBegin = (moveTime - moveStartTime + moveStartOffset * moveCycle) % (moveCycle + moveDelay) / moveCycle <= 1f ? true : false;
        float evaluete = 0;
        float evaluete2 = 0;
        if (isBegin)
        {
            evaluete = (moveTime - moveStartTime + moveStartOffset * moveCycle) % (moveCycle + moveDelay) / moveCycle;
            // Applies the offset as a fraction of moveCycle2, so the rotation's phase shift is
            // scaled by its own period.
            evaluete2 = (moveTime - moveStartTime + moveStartOffset * moveCycle2) % (moveCycle2 + moveDelay) / moveCycle2;
        }
        float value = curveMove.Evaluate(evaluete) * movexDistance;
        firstMoveValue.y = firstMoveValue.y + value;
        target.transform.position = firstMoveValue;
        Vector3 moveValue = initRotation;
        float value2 = curveMove2.Evaluate(evaluete2) * movexDistance2;
        moveValue.x = moveValue.x + value2;
        target.transform.localEulerAngles = moveValue;
    }

    void FruitShake()
    {//PF_fruitShakeTarget
        Vector3 moveValue = initPostion;
        float evaluete = (moveTime - moveStartTime + moveStartOffset * moveCycle) % moveCycle / moveCycle;
        {
            float value = curveMove.Evaluate(evaluete) * movexDistance;
            moveValue.x = moveValue.x + value;
            target.transform.position = moveValue;
        }

        // 以下为第二种动作
        {
            // Position comes from the first curve and z rotation from the second, each on its own
            // period, whatever the value of moveCount.
            Vector3 firstMoveValue = initRotation;
            float evaluete2 = (moveTime - moveStartTime) % moveCycle2 / moveCycle2;
            float value2 = curveMove2.Evaluate(evaluete2) * movexDistance2;
            firstMoveValue.z = firstMoveValue.z + value2;
            target.transform.localEulerAngles = firstMoveValue;
        }
    }

    void JumpAroundX()
    {
        Vector3 moveValue = initPostion;
        float evaluete = (moveTime - moveStartTime + moveStartOffset * moveCycle) % moveCycle / moveCycle;
        {
            float value = curveMove.Evaluate(evaluete) * movexDistance;
            moveValue.x = moveValue.x + value;
        }

        // 以下为第二种动作
        {
            // Both terms are summed into one vector before a single position write, so the X sway
            // and the Y jump combine into one path.
            float evaluete2 = (moveTime - moveStartTime) % moveCycle2 / moveCycle2;
            float value2 = curveMove2.Evaluate(evaluete2) * movexDistance2;
            moveValue.y = moveValue.y + value2;
        }
        target.transform.position = moveValue;
    }

    void Parachute()
    {
        Vector3 moveValue = initPostion;
        float evaluete = (moveTime - moveStartTime + moveStartOffset * moveCycle) % moveCycle / moveCycle;

        {
            float value = curveMove.Evaluate(evaluete) * movexDistance;
            moveValue.y = moveValue.y + value;
            target.transform.position = moveValue;
        }

        // 以下为第二种动作 伞兵摆动
        {
            Vector3 firstMoveValue = initRotation;
            float evaluete2 = (moveTime - moveStartTime) % moveCycle2 / moveCycle2;
            float value2 = curveMove2.Evaluate(evaluete2) * movexDistance2;
            firstMoveValue.z = firstMoveValue.z + value2;
            target.transform.localEulerAngles = firstMoveValue;
        }
    }



    //------------ 组合动作2不区分是否为第一种 动作--------------

    void SimplePendulum2()
    {
        // Only z is replaced; x and y come from whatever the primary motion left on the transform
        // this frame.
        Vector3 moveValue = target.transform.localEulerAngles;
        float evaluete = (moveTime - moveStartTime + moveStartOffset * moveCycle2) % moveCycle2 / moveCycle2;
        float value = curveMove2.Evaluate(evaluete) * movexDistance2;
        moveValue.z = initRotation.z + value;
        target.transform.localEulerAngles = moveValue;
    }

    // xy轴
    void SimplePendulumAroundX2()
    {
        Vector3 moveValue = target.transform.localEulerAngles;
        float evaluete = (moveTime - moveStartTime + moveStartOffset * moveCycle2) % moveCycle2 / moveCycle2;
        float value = curveMove2.Evaluate(evaluete) * movexDistance2;
        moveValue.x = initRotation.x + value;
        target.transform.localEulerAngles = moveValue;
    }

    void WindmillRotation2()
    {
        Vector3 moveValue = target.transform.localEulerAngles;
        float evaluete = (moveTime - moveStartTime) % moveCycle2 / moveCycle2;
        float value = curveMove2.Evaluate(evaluete) * movexDistance2;
        moveValue.z = initRotation.z - value;
        target.transform.localEulerAngles = moveValue;
    }

    // yuan
    void RotateAroundY2()
    {
        Vector3 moveValue = target.transform.localEulerAngles;
        float evaluete = (moveTime - moveStartTime) % moveCycle2 / moveCycle2;
        float value = curveMove2.Evaluate(evaluete) * movexDistance2;
        moveValue.y = initRotation.y + value;
        target.transform.localEulerAngles = moveValue;
    }

    void SmallTargetRotateAroundX2()
    {
        Vector3 moveValue = target.transform.localEulerAngles;
        float evaluete = (moveTime - moveStartTime + moveStartOffset * moveCycle2) % moveCycle2 / moveCycle2;
        float value = curveMove2.Evaluate(evaluete) * movexDistance2;
        moveValue.x = initRotation.x + value;
        target.transform.localEulerAngles = moveValue;
    }

    void MoveLineX2()
    {
        Vector3 moveValue = target.transform.position;
        // Uses the same delay gate as MoveLineX but measured against moveCycle2; during the delay
        // tail the X position sits at the second curve's start value.
        bool isBegin = (moveTime - moveStartTime + moveStartOffset * moveCycle2) % (moveCycle2 + moveDelay) / moveCycle2 <= 1 ? true : false;
        float evaluete = 0;
        if (isBegin)
        {
            evaluete = (moveTime - moveStartTime + moveStartOffset * moveCycle2) % (moveCycle2 + moveDelay) / moveCycle2;
        }
        float value = curveMove2.Evaluate(evaluete) * movexDistance2;
        moveValue.x = initPostion.x + value;
        target.transform.position = moveValue;
    }

    void MoveLineZ2()
    {
        Vector3 moveValue = target.transform.position;
        float evaluete = (moveTime - moveStartTime + moveStartOffset * moveCycle2) % moveCycle2 / moveCycle2;
        float value = curveMove2.Evaluate(evaluete) * movexDistance2;
        moveValue.z = initPostion.z + value;
        target.transform.position = moveValue;
    }

    void MoveLineY2()
    {
        Vector3 moveValue = target.transform.position;
        float evaluete = (moveTime - moveStartTime + moveStartOffset * moveCycle2) % moveCycle2 / moveCycle2;
        float value = curveMove2.Evaluate(evaluete) * movexDistance2;
        moveValue.y = initPostion.y + value;
        target.transform.position = moveValue;
    }

    void MoveLineYSmooth2()
    {
        Vector3 moveValue = target.transform.position;
        float evaluete = (moveTime - moveStartTime + moveStartOffset * moveCycle2) % moveCycle2 / moveCycle2;
        float value = curveMove2.Evaluate(evaluete) * movexDistance2;
        moveValue.y = initPostion.y + value;
        target.transform.position = moveValue;
    }

    // 获得预判相对于中心点的偏移量
    public Vector3 GetPredictionMove(float predictionTime) {
        Vector3 offset = initPostion;
        // Looks ahead predictionTime seconds on the first curve, using a quarter of moveCycle as
        // the unit and no wrap. Example: moveTime 2, predictionTime 0.5, moveStartTime 0 and
        // moveCycle 10 give 2.5 / 2.5 = 1. The result is initPostion with only X shifted, an
        // absolute position rather than a bare offset.
        float evaluete = (moveTime + predictionTime - moveStartTime) / (moveCycle / 4);
        float value = curveMove.Evaluate(evaluete) * movexDistance;
        offset.x += value;
        return offset;
    }

    /// <summary>
    /// True for the eight listed TargetType values; any other type returns false.
    /// </summary>
    public static bool IsCommonMoveTarget(TargetType type) {
        if (type == TargetType.circular || type == TargetType.diamond || type == TargetType.VerticalLine
            || type == TargetType.line || type == TargetType.SArc || type == TargetType.Heart
            || type == TargetType.Peach || type == TargetType.pendulumClassic) {
            return true;
        } else {
            return false;
        }
    }

    /// <summary>
    /// Checks this instance's movenType, the TargetModelType copied in InitTargetMoveParam, against
    /// four shapes.
    /// </summary>
    public bool IsDiffcultMoveTarget() {
        if (movenType == TargetModelType.circular ||
            movenType == TargetModelType.diamond ||
            movenType == TargetModelType.Heart ||
            movenType == TargetModelType.Peach) {
            return true;
        } else {
            return false;
        }
    }

    //----------------------------

    // 是否为综合靶
    public static bool IsCompositeTarget(TargetType type) {
        if (type == TargetType.towRowStand || type == TargetType.towColumnStand) {
            return true;
        } else {
            return false;
        }
    }

    // 是否为特殊靶(4种奇形靶 对应动物靶)
    public static bool IsSpecialTarget(TargetType type) {
        if (type == TargetType.baloon || type == TargetType.gift 
            || type == TargetType.bottlePlat || type == TargetType.bottleMXN) {
            return true;
        } else {
            return false;
        }
    }

    /// <summary>
    /// Counter value captured by PauseMoveWaitRestore; MoveBrildeToRestore eases from it.
    /// </summary>
    protected float passTimeWhenStop = 0;
    /// <summary>
    /// End of the easing window: the stopped counter plus GameConfig.rushBridleRestoreTime.
    /// </summary>
    protected float passTimeWhenRestore = 0;

    public virtual bool isPauseWaitRestore()
    {
        return isStopForce;
    }

    /// <summary>
    /// Freezes the pose but not the counter; the recorded moveTime lets MoveBrildeToRestore resume
    /// from the stop point and discard the time that ran on meanwhile.
    /// </summary>
    public virtual void PauseMoveWaitRestore()
    {
        isStopForce = true;
        passTimeWhenStop = moveTime;
    }

    /// <summary>
    /// Clears the stop directly, so the target jumps to the phase of the counter, which kept
    /// running while it was stopped.
    /// </summary>
    public virtual void RestoreMove()
    {
        isStopForce = false;
    }

    /// <summary>
    /// Stops the counter while Move keeps writing the same pose, the reverse of
    /// PauseMoveWaitRestore, which stops the pose while the counter runs.
    /// </summary>
    public virtual void PauseMove()
    {
        isTiming = false;
    }

    public virtual void ResumeMove()
    {
        isTiming = true;
    }

    protected void RestoreBrildeMove()
    {
        isStartRestoreBridle = false;
        RestoreMove();
    }

    /// <summary>
    /// Does nothing unless a forced stop is active. Each call adds Time.deltaTime to the window,
    /// rewinds moveTime to an eased value and redraws only the primary motion. Example: stopped at
    /// 5 with a 0.5-second restore time, a call 0.25 s in sets moveTime to 5.25; once past 0.5 s
    /// the window is clamped, moveTime becomes 5.5 and the stop is cleared.
    /// </summary>
    public virtual void MoveBrildeToRestore()
    {
        if(!isPauseWaitRestore()) {
            return;
        }

        if (!isStartRestoreBridle) {
            isStartRestoreBridle = true;
            bridelRestotreLastTime = 0;
            passTimeWhenRestore = passTimeWhenStop + GameConfig.rushBridleRestoreTime;
        }

        bridelRestotreLastTime += Time.deltaTime;
        // Clamping before the lerp makes the last frame land exactly on passTimeWhenRestore.
        if (bridelRestotreLastTime > GameConfig.rushBridleRestoreTime) {
            bridelRestotreLastTime = GameConfig.rushBridleRestoreTime;
            RestoreBrildeMove();
        }
        moveTime = Mathf.Lerp(passTimeWhenStop, passTimeWhenRestore, bridelRestotreLastTime / GameConfig.rushBridleRestoreTime);
        // Calls DoMove1 directly because Move would return early while the stop flag is set; Move2
        // is not drawn during the window.
        DoMove1();
    }
}
