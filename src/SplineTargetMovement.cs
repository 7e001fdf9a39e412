/*
 * Moves a target along a spline by handing timing to AcherySpineAnimator, whose speed is the
 * inverse of the scaled cycle. Pause, stop and restore calls are forwarded to the animator.
 * MoveBrildeToRestore runs each frame while the animator is stopped and eases its passed time from
 * the stop value toward where it would have been GameConfig.rushBridleRestoreTime later.
 */
using DG.Tweening;
using UnityEngine;

public class SplineTargetMovement : TargetMovement {
    public AcherySpineAnimator splineAnimator;

    public override void Init(TargetParam param, float multiple) {
        initPostion = target.transform.position;
        InitTargetMoveParam(param, multiple);
        ResetMoveTime();
    }

    protected override void InitTargetMoveParam(TargetParam param, float multiple) {
        movenType = param.type;
        // E.g. cycle 2 with multiple 1.5 gives 3 seconds, so speed is 1/3.
        moveCycle = param.moveCycle * multiple;
        splineAnimator.speed = 1f / moveCycle;
        isSplineTarget = true;
        splineAnimator.InitParam();
        isStartRestoreBridle = false;
    }

    public override void PauseMoveWaitRestore() {
        splineAnimator.Stop();
        passTimeWhenStop = splineAnimator.passedTime;
    }

    public override void RestoreMove() {
        splineAnimator.Restroe();
    }

    public override bool isPauseWaitRestore() {
        return splineAnimator.IsStop();
    }

    public override void PauseMove() {
        splineAnimator.Pause();
    }

    public override void ResumeMove() {
        splineAnimator.Resume();
    }

    public override void MoveBrildeToRestore() {
        if(!isPauseWaitRestore()){
            return;
        }

        if(!isStartRestoreBridle){
            // The goal is computed once, on the first restore frame, as the current passedTime
            // plus restore duration × speed.
            isStartRestoreBridle = true;
            bridelRestotreLastTime = 0;
            passTimeWhenRestore = GetPredictionPassTime(GameConfig.rushBridleRestoreTime);
        }

        bridelRestotreLastTime += Time.deltaTime;
        // Clamping makes the lerp factor exactly 1 on the final frame, when RestoreBrildeMove is
        // called.
        if(bridelRestotreLastTime > GameConfig.rushBridleRestoreTime){
            bridelRestotreLastTime = GameConfig.rushBridleRestoreTime;
            RestoreBrildeMove();
        }
        
        float passTime = Mathf.Lerp(passTimeWhenStop,passTimeWhenRestore,bridelRestotreLastTime/GameConfig.rushBridleRestoreTime);
        splineAnimator.MakeMove(passTime);
    }

    public float GetPredictionPassTime(float predictionTime){
        float passTime = splineAnimator.passedTime + predictionTime * splineAnimator.speed;
        return passTime;
    }
}
