using System;
using UnityEngine;

[System.Serializable]
public class Bezier
{
    /// <summary>
    /// 一次贝塞尔曲线（线性插值）
    /// B(t) = P0(1-t) + P1 * t , t ∈ [0,1]
    /// </summary>
    /// <param name="P0">起始位置</param>
    /// <param name="P1">结束位置</param>
    /// <param name="t">最后一个参数处理分段取点(0,1)</param>
    /// <returns>贝塞尔曲线取值</returns>
	public static Vector3 BezierCurve(Vector3 P0, Vector3 P1, float t)
    {
		Vector3 vecResult = Vector3.zero;
		float fT=1 - t;
		vecResult = fT * P0 + P1 * t;
		return vecResult;
    }
    /// <summary>
    /// 贝塞尔曲线值计算
    /// </summary>
    /// <param name="P0">起始位置</param>
    /// <param name="P1">控制点位置</param>
    /// <param name="P2">结束位置</param>
    /// <param name="t">最后一个参数处理分段取点(0,1)</param>
    /// <returns>贝塞尔曲线取值</returns>
    public static Vector3 BezierCurve(Vector3 P0, Vector3 P1, Vector3 P2, float t)
    {
        Vector3 vecResult = Vector3.zero;
		float fT= (1 - t) * (1 - t);
		float fT1=2.0f * t * (1 - t);
		float fT2 = t * t;
		vecResult = fT * P0 + fT1 * P1 + fT2 * P2;
        return vecResult;
    }
    /// <summary>
    /// 三次贝塞尔曲线
    /// B(t) = P0(1-t)^3 + 3 * P1 * t * (1-t)^2 + 3 * P2 * t^2 * (1-t) + P3 * t^3 , t ∈ [0,1]
    /// </summary>
    /// <param name="P0">起始位置</param>
    /// <param name="P1">第一个点位置</param>
    /// <param name="P2">第二个点位置</param>
    /// <param name="P3">结束位置</param>
    /// <param name="t">最后一个参数处理分段取点(0,1)</param>
    /// <returns>贝塞尔曲线取值</returns>
    public static Vector3 BezierCurve(Vector3 P0, Vector3 P1, Vector3 P2, Vector3 P3, float t)
    {
        Vector3 vecResult = Vector3.zero;
		float fT = (1 - t) * (1 - t) * (1 - t);
		float fT1=(1 - t) * (1 - t)* t;
		float fT2 = t*t*(1 - t);
		float fT3 = t*t*t;
		vecResult = fT*P0 + 3 * fT1 * P1 + 3 * fT2 * P2 + P3 * fT3;
        return vecResult;
    }
}
