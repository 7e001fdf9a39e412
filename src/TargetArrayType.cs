/// <summary>
/// regular is 0, so a default value chooses the fixed layout.
/// </summary>
public enum TargetArrayType
{
    /// <summary>
    /// 普通数组下边固定
    /// </summary>
    regular,
    /// <summary>
    /// 随机数字
    /// </summary>
    random,
    /// <summary>
    /// 使用配置
    /// </summary>
    config
}
