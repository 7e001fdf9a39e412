/// <summary>
/// 对手技能
/// </summary>
public enum RoundSkillType
{
    /// <summary>
    /// none is 0, so a default value means the opponent has no skill.
    /// </summary>
    none = 0, //无技能
    reducePower = 1,
    noSight = 2,
    hideWindDirection = 3,
    reduceAimTime = 4,
    banEvenNumbers = 5,
}
