/// <summary>
/// Battle-mode targets: as in a rush, the player and the rival shoot the same targets; they are
/// placed at the distance of the current battle level and move with that level's cycle.
/// </summary>
public class RoundargetsControl : RushTargetsControl {
    public override void InitTargetDist() {
        var bridlePos = transform.position;
        bridlePos.z = RoundDataManager.GetCurRoundLevelData().distBridle;
        transform.position = bridlePos;
    }

    protected override float GetMoveCycle() {
        return RoundDataManager.GetCurRoundLevelData().bridleMoveCycle;
    }
}
