/// <summary>
/// Two directions with explicit values: right is 0 and left is 1.
/// </summary>
public enum WindDirection
{
    right = 0,
    left = 1
}
