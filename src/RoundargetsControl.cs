/// <summary>
/// Battle-mode targets: the player and the rival shoot the same targets, placed at the distance
/// of the current battle level and moving with that level's cycle.
/// </summary>
public class RoundargetsControl : TargetsControl {
    public override void InitTargetDist() {
        var bridlePos = transform.position;
        bridlePos.z = RoundDataManager.GetCurRoundLevelData().distBridle;
        transform.position = bridlePos;
    }

    protected override void DistributionTargetToShooter(BridleManager bridleManager, int shootIndex = 0) {
        // Both shooter slots are registered on every target.
        bridleManager.AddShooter(0);
        bridleManager.AddShooter(1);
    }

    public override bool IsSpecialTarget() {
        return false;
    }

    protected override float GetMoveCycle() {
        return RoundDataManager.GetCurRoundLevelData().bridleMoveCycle;
    }
}
