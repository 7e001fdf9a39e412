// Replaces the SuperSplines asset's SplineAnimator: the state of an object that follows a Spline (its
// subclass AcherySpineAnimator moves it in its own Update).
using UnityEngine;

public class SplineAnimator : MonoBehaviour
{
    public Spline spline;

    public WrapMode wrapMode = WrapMode.Clamp;

    // Parameter units per second.
    public float speed = 1f;

    public float offSet = 0f;

    public float passedTime = 0f;

    // Brings v into start..end: Loop wraps round, PingPong goes back and forth, the other modes clamp.
    public float WrapValue(float v, float start, float end, WrapMode wMode)
    {
        float length = end - start;
        switch (wMode)
        {
            case WrapMode.Loop:
                if (length <= 0f)
                    return start;
                return Repeat(v - start, length) + start;
            case WrapMode.PingPong:
                if (length <= 0f)
                    return start;
                float r = Repeat(v - start, length * 2f);
                return (r > length ? length * 2f - r : r) + start;
            default:
                return v < start ? start : (v > end ? end : v);
        }
    }

    private static float Repeat(float v, float length)
    {
        float r = v - (float)System.Math.Floor(v / length) * length;
        return r < 0f ? 0f : (r > length ? length : r);
    }
}
