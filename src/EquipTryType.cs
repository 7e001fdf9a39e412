/// <summary>
/// Equipment trial kinds with explicit values: once is 0 and time is 1.
/// </summary>
public enum EquipTryType
{
    once = 0,
    time = 1
}
