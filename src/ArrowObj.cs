/*
 * Spins an arrow about its own Z axis in flight, then plays a short settling shake once it has hit
 * something. Update applies the spin while isRotation is set, then advances the shake. BeginShake
 * waits 0.05 s before it fixes the shake target, copies the launch angles recorded by
 * RecordEulerAngle as the shake base, and restarts the shake timer. Shake then turns the arrow
 * toward that target and adds a curve-driven tilt on X.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class ArrowObj : MonoBehaviour
{
    public Vector3 rotationPerSecond;   // 自转速度（欧拉角/秒）
    private bool isRotation; // 是否自转

    private bool isShake;  // 是否抖动
    private float lastShakeTime;

    public AnimationCurve curve;

    public int shooterIdx;  // 射针者的ID
    public Vector3 hitPos;   // 碰撞点（射针时丈量用）

    private Quaternion startRotation;
    private Quaternion targetRotation;
    private Vector3 initShakeAngles = new Vector3();
    private float maxShakeTime = 0.5f;
    private float maxAngle = 9;

    // 箭射出来时的角度
    public Vector3 eulerArrowShoot = new Vector3();

    private void Start()
    {
        isShake = false;
        // Start replaces any Inspector value with 5400 degrees per second about Z, which is 15
        // full turns a second.
        rotationPerSecond = new Vector3(0, 0, 1080 * 5);
    }

    void Update()
    {
        if (isRotation)
        {
            transform.Rotate(rotationPerSecond * Time.deltaTime, Space.Self);
        }

        Shake();
    }

    /// <summary> 抖动 </summary>
    private void Shake()
    {
        if (isShake)
        {
            lastShakeTime += Time.deltaTime;
            // Clamping to 0.5 s makes the last shake frame sample the curve at exactly 1, and that
            // frame also ends the shake.
            if (lastShakeTime >= maxShakeTime)
            {
                lastShakeTime = maxShakeTime;
                isShake = false;
            }

            // 旋转
            float nRatio = lastShakeTime / (maxShakeTime * 0.2f);
            // The turn toward the target takes only the first fifth of the shake. For example, at
            // 0.05 s the ratio is 0.05 / 0.1 = 0.5, and from 0.1 s onward the ratio stays at 1.
            if (nRatio > 1)
                nRatio = 1;
            transform.rotation = Quaternion.Slerp(startRotation, targetRotation, nRatio);
            Vector3 angle = transform.eulerAngles;
            // X is rebuilt from the recorded launch angle, not accumulated, so each frame is
            // independent. A curve value of 0.5 gives the launch X plus 4.5 degrees.
            angle.x = initShakeAngles.x + curve.Evaluate(lastShakeTime / maxShakeTime) * maxAngle;
            transform.eulerAngles = angle;
        }
    }

    public void BeginShake()
    {
        StartCoroutine(ShakeDelay());
    }

    IEnumerator ShakeDelay()
    {
        // 等待0.05秒，再设置抖动的目标姿态
        yield return new WaitForSeconds(0.05f);
        Vector3 direction = new Vector3(0, 0, 1);
        targetRotation = Quaternion.LookRotation(direction);
        initShakeAngles = eulerArrowShoot;
        isShake = true;
        lastShakeTime = 0;
    }

    public void StartRotaion()
    {
        isRotation = true;
    }

    public void StopRotaion()
    {
        isRotation = false;
    }

    /// <summary> 设置自转角度（每秒为单位） </summary>
    /// <param name="rotation"></param>
    public void SetRotationPerSecond(Vector3 rotation)
    {
        // Only the direction of the input is kept, and the speed is always 1800 degrees per
        // second. A zero vector normalizes to zero, which gives no spin.
        rotationPerSecond = rotation.normalized * 360 * 5;
    }

    /// <summary> 记录箭的旋转角度（为了与边缘碰撞之后做调整） </summary>
    /// <param name="erlerAngele"></param>
    public void RecordEulerAngle(Vector3 erlerAngele)
    {
        eulerArrowShoot = erlerAngele;
    }

    /// <summary> 设置射针者的索引 </summary>
    /// <param name="index"></param>
    public void SetShooter(int index)
    {
        shooterIdx = index;
    }
}
