//奖励类型
public enum AwardType
{
    /// <summary>
    /// Config ints are cast straight in; GameData says "1 = gold, 2 = diamond", so gold is 1 and
    /// the rest follow on from 3 in the order the code lists them.
    /// </summary>
    gold = 1,
    diamond = 2,
    strength,
    chest,
    equip,
    prop,
    head
}
