/*
 * Turns an object about its local Z axis in two timed phases, measured from the angles captured
 * when StartMove runs. Phase one subtracts move1(t)*range1 for time1 seconds. Phase two keeps the
 * full range1 offset, subtracts move2(t)*range2 over time2 seconds, and then stops. Pause and
 * Resume keep the elapsed time, while StartMove resets it.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using DG.Tweening;

public class SpinMove : MonoBehaviour
{
    public AnimationCurve move1;           // 动画曲线（第一段）
    public AnimationCurve move2;
    public float time1;
    public float time2;
    public float range1;                // Z轴旋转范围
    public float range2;

    protected Vector3 initRotation;               // 初始角度
    protected float moveTime;                     // 移动的计时时间
    protected bool isMove;                     // 是否移动标志

    public void StartMove(float rg)
    {
        isMove = true;
        moveTime = 0;
        initRotation = transform.localEulerAngles;
        // rg replaces the Inspector value of range1 for this run and later runs.
        range1 = rg;
    }

    public void StartMove()
    {
        isMove = true;
        moveTime = 0;
        initRotation = transform.localEulerAngles;
    }

    /// <summary> 下一帧开始移动 </summary>
    public void StartMoveLater()
    {
        StartCoroutine(StartMoveDelay());
    }

    public bool IsMove()
    {
        return isMove;
    }

    /// <summary> 延迟一帧后，开始定时移动过程 </summary>
    /// <returns></returns>
    IEnumerator StartMoveDelay()
    {
        yield return null;
        StartMove();
    }

    /// <summary> 终止定时移动过程 </summary>
    public void Stop()
    {
        isMove = false;
    }

    public void Pause()
    {
        isMove = false;
    }

    /// <summary>
    /// Sets isMove back to true, so the motion continues from where Pause left it.
    /// </summary>
    public void Resume()
    {
        isMove = true;
    }

    void Update()
    {
        if (isMove)
        {
            moveTime += Time.deltaTime;
            // Phase one ends strictly at time1, so a time1 of 0 goes straight to phase two.
            if (moveTime < time1)
                MoveProc();
            else
                Move2Proc();
        }
    }

    protected void MoveProc()
    {
        Vector3 pos = initRotation;
        // t runs from 0 toward 1 in phase one. For example, with time1 0.5, t is 0.5 at 0.25 s.
        float t = moveTime / time1;
        float y = move1.Evaluate(t) * range1;
        pos.z -= y;

        transform.localEulerAngles = pos;
    }

    protected void Move2Proc()
    {
        Vector3 pos = initRotation;
        float t = (moveTime - time1) / time2; ;
        // Clamping puts the last frame exactly on the end of the curve, and that frame also stops
        // the motion.
        if (t >= 1)
        {
            t = 1;
            Stop();
        }
        float y = move2.Evaluate(t) * range2;
        // Phase two starts from initRotation.z - range1, so it joins phase one smoothly when move1
        // ends at 1 and move2 starts at 0. For example, with a start of 0, range1 30 and range2
        // 10, it ends at -40 if move2(1) is 1.
        pos.z = pos.z - range1 - y;

        transform.localEulerAngles = pos;
    }
}
