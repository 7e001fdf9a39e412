/// <summary>
/// Settings of one child target of a MultiChildsTargets (MultiChildsTargets.childTargetParams):
/// the score shown when that child is hit.
/// </summary>
[System.Serializable]
public class ChildTargetParam
{
    public int maxScore;
}
