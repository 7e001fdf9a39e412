/// <summary>
/// Two currencies, implicitly numbered: gold is 0 and diamond is 1.
/// </summary>
public enum CurrencyType
{
    gold, diamond,
}
