/// <summary>
/// Starts at 1, so equipShop takes 2 and 0 matches no member.
/// </summary>
public enum LayerIndex
{
    mainMenu = 1,//菜单，属于y最远的一层
    equipShop,
}
