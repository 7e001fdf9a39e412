/// <summary>
/// Three states, implicitly numbered: idle 0, waiting 1, compelete 2.
/// </summary>
public enum SDKStatus
{
    idle,
    waiting,
    compelete
}
