/// <summary>
/// Numbering starts at 1, so the default value 0 matches no named member.
/// </summary>
public enum EquipRecomStatus
{
    noUse = 1,//未使用
    inUse,   //激活
    expired, //有效期到
    invalid,  //无效
}
