/// <summary>
/// Values follow declaration order from none at 0 to increaseBurst at 13. Inserting a member shifts
/// every later number, so add new ones at the end if these numbers are stored anywhere.
/// </summary>
public enum EquipCharacteristic
{
    /// <summary>
    /// 无特色
    /// </summary>
    none,
    /// <summary>
    /// 不受力量限制
    /// </summary>
    removePowerLimit,
    /// <summary>
    /// 瞄准时，连续射击当前得分增加
    /// </summary>
    addPoint,
    /// <summary>
    /// 射箭
    /// </summary>
    addArrow,
    /// <summary>
    /// 增加射时
    /// </summary>
    addTime,
    /// <summary>
    /// 连续射击命中目标时间加长
    /// </summary>
    stopTarget,
    /// <summary>
    /// 靶心时，提高得分
    /// </summary>
    moreBulleye,
    /// <summary>
    /// 稳定性增加
    /// </summary>
    improvedStability,
    /// <summary>
    /// 复活
    /// </summary>
    revive,
    /// <summary>
    /// 恢复能量
    /// </summary>
    addEnergy,
    /// <summary>
    /// 越大得的金币越多
    /// </summary>
    multiCoinBonus,
    /// <summary>
    /// 获取钻石增加
    /// </summary>
    multiDimondBonus,


    /// <summary>
    /// 增加力量 超过自身力量后影响稳定性
    /// </summary>
    increasePower,

    /// <summary>
    /// 增加爆破值
    /// </summary>
    increaseBurst
}
