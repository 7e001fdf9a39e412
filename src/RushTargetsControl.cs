/*
 * Places the rush-mode target holder at the current rush level's z distance, assigns shooter slots
 * 0 and 1 to every target regardless of shootIndex, and takes the move cycle from the same level
 * data.
 */
using DG.Tweening;
using UnityEngine;

public class RushTargetsControl : TargetsControl {
    public override void InitTargetDist() {
        var bridlePos = transform.position;
        bridlePos.z = RushDataManager.GetCurRushLevelData().distBridle;
        transform.position = bridlePos;
    }

    protected override void DistributionTargetToShooter(BridleManager bridleManager, int shootIndex = 0) {
        bridleManager.AddShooter(0);
        bridleManager.AddShooter(1);
    }

    public override bool IsSpecialTarget() {
        return false;
    }

    protected override float GetMoveCycle() {
        return RushDataManager.GetCurRushLevelData().bridleMoveCycle;
    }
}
