// Replaces the SuperSplines asset's Spline: a path through its control points (the child transforms of the
// spline object, in sibling order), read by a parameter from 0 (first point) to 1 (last point).
using UnityEngine;

public class Spline : MonoBehaviour
{
    // Catmull-Rom through the points when true; straight lines between them when false.
    public bool smooth = true;

    public Vector3 GetPositionOnSpline(float param)
    {
        int count = transform.childCount;
        if (count == 0)
            return transform.position;
        if (count == 1)
            return transform.GetChild(0).position;
        int i;
        float t;
        Segment(param, count, out i, out t);
        Vector3 p1 = transform.GetChild(i).position;
        Vector3 p2 = transform.GetChild(i + 1).position;
        if (!smooth)
            return p1 + (p2 - p1) * t;
        // The end points are repeated beyond the ends.
        Vector3 p0 = transform.GetChild(i > 0 ? i - 1 : i).position;
        Vector3 p3 = transform.GetChild(i + 2 < count ? i + 2 : i + 1).position;
        float t2 = t * t;
        float t3 = t2 * t;
        return 0.5f * ((2f * p1) + (p2 - p0) * t + (2f * p0 - 5f * p1 + 4f * p2 - p3) * t2 + (3f * p1 - p0 - 3f * p2 + p3) * t3);
    }

    // The control points' rotations, blended along the path.
    public Quaternion GetOrientationOnSpline(float param)
    {
        int count = transform.childCount;
        if (count == 0)
            return transform.rotation;
        if (count == 1)
            return transform.GetChild(0).rotation;
        int i;
        float t;
        Segment(param, count, out i, out t);
        return Quaternion.Slerp(transform.GetChild(i).rotation, transform.GetChild(i + 1).rotation, t);
    }

    // Splits the parameter into a segment index (0..count-2) and a place on it (0..1).
    private static void Segment(float param, int count, out int index, out float t)
    {
        if (param < 0f)
            param = 0f;
        else if (param > 1f)
            param = 1f;
        float u = param * (count - 1);
        index = (int)u;
        if (index > count - 2)
            index = count - 2;
        t = u - index;
    }
}
