/*
 * Moves a special target each frame using inspector curves, with the motion kind, range and cycle
 * loaded from level data. Init stores the starting position and scale first, because every mover
 * writes offsets from those stored values rather than adding to the current transform. Update
 * calls Move, which advances moveTime while timing is on and dispatches on moveType. Most movers
 * sample a curve at elapsed time divided by moveCycle, so one cycle spans curve input 0 to 1.
 * Nothing moves while timing is off or isStopForce is set.
 */
using DG.Tweening;
using UnityEngine;

public class SpecialMovement : TargetMovement {
    public AnimationCurve scaleCurve;
    public AnimationCurve staggerCurve;
    public AnimationCurve arcCurve;

    public AnimationCurve linePingpangCurve;
    public AnimationCurve lineCurve;

    /// <summary>
    /// Set in InitTargetMoveParam only in train, mission or drawPrize mode; otherwise it keeps its
    /// existing value.
    /// </summary>
    SpecTargetMoveType moveType;

    /// <summary>
    /// Baseline scale captured in Init; scale movers add the curve value to it each frame instead
    /// of accumulating.
    /// </summary>
    Vector3 initScale;

    public override void Init(TargetParam param, float multiple) {
        // These stored values are the fixed origin that every mover offsets from.
        initPostion = target.transform.position;
        initScale = target.transform.localScale;
        InitTargetMoveParam(param, multiple);
        ResetMoveTime();
    }

    void Update(){
        Move();
    }

    protected override void InitTargetMoveParam(TargetParam param, float multiple) {
        // Only these three modes load special data, picked by the level's bridleMoveType and
        // specId; in other modes moveType, movexDistance and moveCycle are left unchanged.
        if (GameDataManager.gameMode == GameMode.train || GameDataManager.gameMode == GameMode.mission || GameDataManager.gameMode == GameMode.drawPrize) {
            var gameLevData = GameDataManager.GetGameLevData();
            SpecicalTargetData specicalData = SpecicalTargetsData.GetSpecialData(gameLevData.bridleMoveType, gameLevData.specId);
            moveType = specicalData.moveType;
            movexDistance = specicalData.moveRange;
            moveCycle = specicalData.moveCycle;
        }

        // Timing on and forced stop off, so Move starts animating on the next Update.
        isSplineTarget = false;
        isTiming = true;
        isStopForce = false;
        isStartRestoreBridle = false;
    }

    // Update is called once per frame
    public override void Move() {
        // Time accumulates only while timing; with timing off the method returns before any
        // movement.
        if (isTiming) {
            moveTime += Time.deltaTime;
        } else {
            return;
        }

        if (isStopForce) {
            return;
        }

        // One mover runs per frame; an unmatched type leaves the target untouched.
        switch (moveType) {
            case SpecTargetMoveType.scale:
                MoveScale();
                break;
            case SpecTargetMoveType.stagger:
                MoveStagger();
                break;
            case SpecTargetMoveType.rotationAroudY:
                MoveRotationAroudY();
                break;
            case SpecTargetMoveType.rotationAroudX:
                MoveRotationAroudX();
                break;

            case SpecTargetMoveType.lineRight:
                MoveLineX();
                break;

            case SpecTargetMoveType.lineUp:
                MoveLineY();
                break;
            
            case SpecTargetMoveType.lineUpRight:
                MoveLineBallonXY();
                break;

            case SpecTargetMoveType.rotationFullAroudY:
                MovAroundYFull();
                break;
            case SpecTargetMoveType.lineAngle45:
                MoveLineAngle45();
                break;
            
            case SpecTargetMoveType.heartbeat:
                MoveHeartbeat();
                break;
            default:
                break;
        }
    }

    void MoveScale() {
        Vector3 targetScale = initScale;
        float movePosVal = (moveTime - moveStartTime) / moveCycle;
        // The curve is scaled by (1 - movexDistance): with range 0.6 and curve value 0.5, 0.2 is
        // added to each axis of the initial scale.
        float scaleVal = scaleCurve.Evaluate(movePosVal)* (1 - movexDistance);
        targetScale += new Vector3(scaleVal, scaleVal, scaleVal);

        target.transform.localScale = targetScale;
    }

    void MoveStagger() {
        float movePosVal = (moveTime - moveStartTime) / moveCycle;
        float moveVal = staggerCurve.Evaluate(movePosVal) * movexDistance;
        // Even-indexed children shift right and odd-indexed children shift left by the same amount
        // from the holder's start x; only world x is written.
        for (int i = 0; i < target.transform.childCount; i++) {
            Vector3 targetPos = target.transform.GetChild(i).position;
            if (i % 2 == 0) {
                targetPos.x = initPostion.x + moveVal;
            } else {
                targetPos.x = initPostion.x - moveVal;
            }
            target.transform.GetChild(i).position = targetPos;
        }
    }

    void MoveRotationAroudY() {
        float movePosVal = (moveTime - moveStartTime) / moveCycle;
        float moveVal = linePingpangCurve.Evaluate(movePosVal) * movexDistance;
        // Sets an absolute y angle from the ping-pong curve, with x and z angles at zero.
        Vector2 rotationVal = new Vector3(0, moveVal, 0);
        target.transform.eulerAngles = rotationVal;

        // Adds a further moveVal / moveCycle degrees per second about this component's up vector,
        // applied in the target's local space; e.g. moveVal 30 and cycle 2 gives 15 degrees per
        // second.
        Vector3 aroundVector = transform.up.normalized * moveVal / moveCycle;
        target.transform.Rotate(aroundVector * Time.deltaTime, Space.Self);
    }

    void MoveRotationAroudX() {
        float movePosVal = (moveTime - moveStartTime) / moveCycle;
        float moveVal = linePingpangCurve.Evaluate(movePosVal) * movexDistance;
        // Absolute x angle from the ping-pong curve, with y and z angles at zero.
        Vector2 rotationVal = new Vector3(moveVal, 0, 0);
        target.transform.eulerAngles = rotationVal;
    }

    void MoveLineX() {
        float movePosVal = (moveTime - moveStartTime) / moveCycle;
        float moveVal = linePingpangCurve.Evaluate(movePosVal) * movexDistance;

        // Only x is offset; y and z are reset to the stored start each frame.
        Vector3 targetPos = initPostion;
        targetPos.x = initPostion.x + moveVal;

        target.transform.position = targetPos;
    }

     void MoveLineY() {
        float movePosVal = (moveTime - moveStartTime) / moveCycle;
        float moveVal = linePingpangCurve.Evaluate(movePosVal) * movexDistance;

        // Only y is offset; x and z are reset to the stored start each frame.
        Vector3 targetPos = initPostion;
        targetPos.y = initPostion.y + moveVal;

        target.transform.position = targetPos;
    }

    void MoveLineBallonXY() {
        // Vertical motion samples the arc curve 8 times faster than the horizontal sweep and at a
        // fifth of the range; e.g. range 5 gives 1 unit of vertical offset per unit of curve value
        // against 5 horizontally.
        float movePosValY = (moveTime - moveStartTime) / moveCycle * 8;
        float moveValY = arcCurve.Evaluate(movePosValY) * movexDistance * 0.2f; //0.2为幅度，根据movexDistance动态调整

        float movePosValX = (moveTime - moveStartTime) / moveCycle;
        float moveValX = linePingpangCurve.Evaluate(movePosValX) * movexDistance;

        Vector3 targetPos = initPostion;
        targetPos.y = initPostion.y + moveValY;
        targetPos.x = initPostion.x + moveValX;

        target.transform.position = targetPos;
    }

    void MovAroundYFull() {
        // Turns at a fixed rate of one full turn per moveCycle, independent of moveTime; e.g.
        // cycle 4 gives 90 degrees per second.
        float movePosVal = 360/moveCycle;
        Vector3 aroundVector = transform.up.normalized * movePosVal;
        target.transform.Rotate(aroundVector * Time.deltaTime, Space.Self);
    }

    void MoveLineAngle45() {
        float movePosVal = (moveTime - moveStartTime) / moveCycle;
        float moveVal = linePingpangCurve.Evaluate(movePosVal) * movexDistance;

        // Equal x and y offsets move the target along a 45-degree diagonal.
        Vector3 targetPos = initPostion;
        targetPos.x = initPostion.x + moveVal;
        targetPos.y = initPostion.y + moveVal;

        target.transform.position = targetPos;
    }

    void MoveHeartbeat() {

        // Uses the MoveScale rule plus a vertical lift of curve value × range × 2, both from one
        // curve sample, so growth and rise stay in step.
        Vector3 targetScale = initScale;
        float movePosVal = (moveTime - moveStartTime) / moveCycle;
        float scaleVal = scaleCurve.Evaluate(movePosVal) * (1 - movexDistance);
        targetScale += new Vector3(scaleVal, scaleVal, scaleVal);
        target.transform.localScale = targetScale;

        Vector3 targetPos = initPostion;
        float posVal = scaleCurve.Evaluate(movePosVal) * movexDistance*2;
        targetPos.y = targetPos.y+posVal;
        target.transform.position = targetPos;
    }

    void MoveStaggerXZ() {
        // Performs the same per-child x offsets as MoveStagger.
        float movePosVal = (moveTime - moveStartTime) / moveCycle;
        float moveVal = staggerCurve.Evaluate(movePosVal) * movexDistance;
        for (int i = 0; i < target.transform.childCount; i++) {
            Vector3 targetPos = target.transform.GetChild(i).position;
            if (i % 2 == 0) {
                targetPos.x = initPostion.x + moveVal;
            } else {
                targetPos.x = initPostion.x - moveVal;
            }
            target.transform.GetChild(i).position = targetPos;
        }
    }
}
