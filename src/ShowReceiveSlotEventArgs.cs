/*
 * Event data carrying a slot index that is set after construction.
 */
using System;

public class ShowReceiveSlotEventArgs : EventArgs
{
    public int slotIndex { get; set; }
    public ShowReceiveSlotEventArgs() { }
}
