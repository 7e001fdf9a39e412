using UnityEngine;

/// <summary>
/// Settings of a composite target prefab, read by TargetsControl: which child target is the main
/// one, and whether the targets move.
/// </summary>
public class CompositeTargetsManger : MonoBehaviour
{
    public int mainTargetIndex;
    public bool isMove;
}
