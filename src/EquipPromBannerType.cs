/// <summary>
/// Banner kinds, implicitly numbered: newEquip is 0 and upgrade is 1.
/// </summary>
public enum EquipPromBannerType
{
    newEquip,
    upgrade
}
