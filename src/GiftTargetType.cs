/// <summary>
/// Gift target kinds numbered from 1: blue 1, purple 2, redGiftBox 3.
/// </summary>
public enum GiftTargetType
{
    blue = 1,
    purple,
    redGiftBox
}
