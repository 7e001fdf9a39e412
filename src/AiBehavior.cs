//AI的行为
public enum AiBehavior
{
    /// <summary>
    /// none is 0, so an unset field of this type reads none.
    /// </summary>
    none,
    normal,
    winWithProvocation,
    winWithProvocationAhead,
    loseGiveUp
}
