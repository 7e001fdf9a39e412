/// <summary>
/// Tutorial targets: the tutorial has no level data, so the target stands at GameConfig's
/// minTargetDist, the distance CourseControl sizes its shots for, and moves at its prefab's own
/// cycle.
/// </summary>
public class CourseTargetsControl : TargetsControl {
    public override void InitTargetDist() {
        var bridlePos = transform.position;
        bridlePos.z = GameConfig.minTargetDist;
        transform.position = bridlePos;
    }

    public override bool IsSpecialTarget() {
        return false;
    }

    protected override float GetMoveCycle() {
        return 1f;
    }
}
