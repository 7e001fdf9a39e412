using UnityEngine;

/// <summary>
/// Classic-mode targets: one target per shooter, placed at the current round's distance. Target
/// i faces the shooter standing on its side; when the player shoots second (self 2) the shooters
/// are mirrored, so target i then belongs to shooter 1 - i. Either way the current player's
/// target is curPlayerIndex.
/// </summary>
public class ClassicTargetControl : TargetsControl {
    public override void InitTargetDist() {
        var bridlePos = transform.position;
        bridlePos.z = ClassicDataManager.GetCurRoundClassicData().distBridle;
        transform.position = bridlePos;
    }

    protected override void DistributionTargetToShooter(BridleManager bridleManager, int shootIndex = 0) {
        if (ClassicDataManager.GetCurClassicData().self == 1) {
            bridleManager.AddShooter(shootIndex);
        }
        else {
            bridleManager.AddShooter(1 - shootIndex);
        }
    }

    public override GameObject GetCurBridle() {
        return GetTargetObj(ClassicDataManager.curPlayerIndex);
    }

    public override GameObject GetOtherBridle() {
        return GetTargetObj(1 - ClassicDataManager.curPlayerIndex);
    }

    /// <summary>
    /// Each round has its own distance. ClassicControl calls this at every draw and at each new
    /// round; when the round's distance differs, the targets are made again there, since moving
    /// targets keep the world position they were made at.
    /// </summary>
    public override void ResetTargets() {
        if (transform.position.z != ClassicDataManager.GetCurRoundClassicData().distBridle) {
            ResetAllTargets();
        }
    }

    public override bool IsSpecialTarget() {
        return false;
    }

    protected override float GetMoveCycle() {
        return ClassicDataManager.GetCurClassicLevelData().bridleMoveCycle;
    }
}
