/*
 * Moves an object along a curve set by a start point, two control points and an end point over
 * lastTime seconds. Each Move overload starts a coroutine that passes normalized time to
 * Bezier.BezierCurve once per frame and moves either this object or a given transform.
 */
using UnityEngine;
using System.Collections;

public class BezierMove : MonoBehaviour
{
    public Transform start;
    public Transform p1;
    public Transform p2;
    public Transform end;
    private float moveTime;

    public void Move(Vector3 start, Vector3 ponit1, Vector3 ponit2, Vector3 end, float lastTime)
    {
        StartCoroutine(this.MoveProc(start, ponit1, ponit2, end, lastTime));
    }
    public void Move(Transform obj, Vector3 start, Vector3 ponit1, Vector3 ponit2, Vector3 end, float lastTime)
    {
        StartCoroutine(this.MoveProc(obj, start, ponit1, ponit2, end, lastTime));
    }

    /// <summary>
    /// Waits one frame, then clamps elapsed time to lastTime so the final frame passes exactly 1.
    /// With lastTime 1 and 0.4-second frames, t runs 0.4, 0.8, 1. A lastTime of zero or less skips
    /// the loop, so nothing moves.
    /// </summary>
    private IEnumerator MoveProc(Vector3 start, Vector3 ponit1, Vector3 ponit2, Vector3 end,float lastTime)
    {
        yield return null;
        float curTime = 0;
        while (curTime < lastTime)
        {
            curTime += Time.deltaTime;
            if (curTime > lastTime)
            {
                curTime = lastTime;
            }
            transform.position = Bezier.BezierCurve(start, ponit1, ponit2, end, curTime / lastTime);
            yield return null;
        }
    }
    private IEnumerator MoveProc(Transform obj, Vector3 start, Vector3 ponit1, Vector3 ponit2, Vector3 end, float lastTime)
    {
        yield return null;
        float curTime = 0;
        while (curTime < lastTime)
        {
            curTime += Time.deltaTime;
            if (curTime > lastTime)
            {
                curTime = lastTime;
            }
            obj.transform.position = Bezier.BezierCurve(start, ponit1, ponit2, end, curTime / lastTime);
            yield return null;
        }
    }
}
