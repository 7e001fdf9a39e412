/// <summary>
/// Slot states, implicitly numbered: empty 0, locked 1, waitUnlock 2, unlock 3.
/// </summary>
public enum FreeSlotStatus
{
    empty,
    locked,
    waitUnlock,
    unlock,
}
