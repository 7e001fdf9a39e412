//瓶子靶的颜色
public enum BottleTargetType
{
    /// <summary>
    /// red 1 to blue 3: BottleChange and BottleTargetGroup draw Random.Range(1, 4) and use offsetNum % 3 + 1.
    /// </summary>
    red = 1,
    green,
    blue
}
