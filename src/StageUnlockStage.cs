/// <summary>
/// Stage states: inlock is 0, unlock is 1, unlockNoticed is 2.
/// </summary>
public enum StageUnlockStage
{
    inlock=0,
    unlock,
    unlockNoticed
}
