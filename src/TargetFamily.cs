/// <summary>
/// Seven families, numbered from classic (0) to warPeople (6).
/// </summary>
public enum TargetFamily
{
    classic=0,
    people,
    animal,
    fruit,
    special,
    bingo,
    warPeople
}
