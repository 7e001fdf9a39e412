//卡牌品质
public enum CardQuality
{
    /// <summary>
    /// Shares its numbers with EquipQuality (normal 0, rare 1, epic 2): EquipSaleBorder casts one into the other.
    /// </summary>
    normal = 0,
    excellent = 1,
    epic = 2
}
