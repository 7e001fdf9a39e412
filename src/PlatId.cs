/// <summary>
/// Platform ids numbered from 1: andirod is 1 and ios is 2.
/// </summary>
public enum PlatId
{
    andirod = 1,
    ios
}
