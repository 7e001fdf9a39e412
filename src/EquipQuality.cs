/// <summary>
/// Ordered from lowest to highest quality: normal 0, rare 1, epic 2.
/// </summary>
public enum EquipQuality
{
    /// <summary>
    /// 普通装备
    /// </summary>
    normal,//
    /// <summary>
    /// 精良
    /// </summary>
    rare,//
    /// <summary>
    /// 史诗
    /// </summary>
    epic,//
}
