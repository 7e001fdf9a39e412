/*
 * Test script that, on Start, moves its object over one second along the curve Bezier.BezierCurve
 * computes from the start, p1, p2 and end transforms. Positions are read once, so moving those
 * transforms later has no effect on a running move.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class TestBezier : MonoBehaviour {

    public Transform start;
    public Transform p1;
    public Transform p2;
    public Transform end;

    private float moveTime;

	private void Start () {
        moveTime = 0;
        DoBezierMove(start.position, p1.position, p2.position, end.position,1);
    }

    public void DoBezierMove(Vector3 start, Vector3 ponit1, Vector3 ponit2, Vector3 end,float lastTime)
    {
        StartCoroutine(DoBezierMoveDelay(start, ponit1, ponit2, end,lastTime));
    }

    private IEnumerator DoBezierMoveDelay(Vector3 start, Vector3 ponit1, Vector3 ponit2, Vector3 end,float lastTime)
    {
        // The move begins one frame after the coroutine starts.
        yield return null;
        float curTime = 0;
        while (curTime < lastTime)
        {
            curTime += Time.deltaTime;
            // The clamp makes the last sample use t = 1: with lastTime 1 and curTime 1.02, curTime
            // becomes 1 and the loop ends after that frame.
            if (curTime > lastTime)
            {
                curTime = lastTime;
            }
            transform.position = Bezier.BezierCurve(start, ponit1, ponit2, end, curTime/lastTime);
            yield return null;
        }
    }
}
