/*
 * Single-phase Z-turn on GameAction: each frame subtracts curveMove(t)*moveRange from the captured
 * starting angle, with t = moveTime/moveCycle. It stops once t reaches 1.
 */
using UnityEngine;

public class spinPointMove : GameAction
{
    void Update()
    {
        if (isMove)
        {
            MoveProc();
        }
    }

    public override void StartMove()
    {
        base.StartMove();
        initRotation = transform.localEulerAngles;
    }

    protected override void MoveProc()
    {
        moveTime += Time.deltaTime;
        Vector3 pos = initRotation;
        float t = moveTime / moveCycle;
        if (t >= 1)
        {
            t = 1;
            Stop();
        }
        float y = curveMove.Evaluate(t) * moveRange;
        pos.z -= y;

        transform.localEulerAngles = pos;
    }
}
