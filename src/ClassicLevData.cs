/*
 * Plain data holders for classic mode: ClassicRoundData holds per-round wind range, distBridle,
 * arrow count and difficulty (default 1.0), and ClassicLevData holds serializable per-level
 * settings read from JSON.
 */
using UnityEngine;

/// <summary>
/// 经典模式每轮的参数
/// </summary>
public class ClassicRoundData
{
    public float minWind;
    public float maxWind;
    public float distBridle;
    public int arrowCount;
    public float diffcult = 1.0f;
}

/// <summary>
/// 经典模式json读取
/// </summary>
[System.Serializable]
public class ClassicLevData
{
    public int id;
    public TargetType bridleMoveType;
    public float bridleMoveCycle;
    public int stage;       // 地图阶段
    public int isDifficult; // 关卡难度
    public int scene = 1; //地图
}
