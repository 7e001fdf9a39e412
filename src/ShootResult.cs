//射箭的结果
public enum ShootResult
{
    /// <summary>
    /// Explicit values: perfecet is 0, hitBridle is 1, outBridle is 2.
    /// </summary>
    perfecet = 0,
    hitBridle = 1,
    outBridle = 2
}
