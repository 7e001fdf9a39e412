/// <summary>
/// bow is pinned to 1 and the rest count on from it: battleBow 2, arrow 3, sight 4, gear 5. 0 names
/// no type.
/// </summary>
public enum EquipType
{
    /// <summary>
    /// 弓
    /// </summary>
    bow = 1,
    battleBow, //战斗弓
    arrow,//箭矢
    sight,//准
    gear //量
}
