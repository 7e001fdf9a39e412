//AI的性格
public enum AiCharacter
{
    /// <summary>
    /// normal is 0 and the default; Conservative is 2, in this order.
    /// </summary>
    normal,
    Publicity,
    Conservative
}
