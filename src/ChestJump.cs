/*
 * Holds two curve, duration and range settings editable in the Inspector; the empty Start and
 * Update never read them.
 */
using UnityEngine;

public class ChestJump : MonoBehaviour
{
    public AnimationCurve move1;
    public AnimationCurve move2;
    public float time1;
    public float time2;
    public float range1;
    public float range2;

    private void Start()
    {
    }
    private void Update()
    {
    }
}
