//内购类型
public enum IapType
{
    /// <summary>
    /// gold is 0 and function is 6, following declaration order.
    /// </summary>
    gold, //金币玩家内购
    dimond,//钻石玩家内购
    stamina,//活力购买
    gift,
    chest,
    equip,
    function,
}
