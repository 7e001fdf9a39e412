//宝箱奖励类型
public enum ChestAwardType
{
    gold,
    diamonds,
    equip,
    /// <summary>
    /// BusinessDataParser reads coins where every other site reads gold: another name for gold.
    /// </summary>
    coins = gold
}
