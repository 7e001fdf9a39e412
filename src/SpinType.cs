/// <summary>
/// Spin kinds numbered from 1: free is 1 and vip is 2.
/// </summary>
public enum SpinType
{
    free = 1,
    vip
}
