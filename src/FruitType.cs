/// <summary>
/// Fruit kinds start at 1, so the value 0 matches no member.
/// </summary>
public enum FruitType
{
    watermelon=1,
    apple,
    pear,
    pumpkin,
}
