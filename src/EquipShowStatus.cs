/// <summary>
/// Starts at 1, so an unset field holds 0, which is none of these states.
/// </summary>
public enum EquipShowStatus
{
    appear = 1, //出现
    loopback,//返回(模式切换回主界面)
    loopgo,//返回走过开机界面
    over,//设置结束
}
