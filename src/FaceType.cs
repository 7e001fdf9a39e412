/// <summary>
/// 台词类型
/// </summary>
public enum FaceType
{
    /// <summary>
    /// The nine expressions take values 0 to 8, and none comes last as 9.
    /// </summary>
    smile,
    cool,
    anger,
    pround1,
    pround2,
    depressed,
    but,
    fear,
    boring,
    none,
}
