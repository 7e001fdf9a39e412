/// <summary>
/// Four build targets, implicitly numbered 0 to 3, pairing each platform with debug or release.
/// </summary>
public enum PlatformType
{
    andirodDebug, 
    andirodRelease, 
    iosDebug, 
    iosRelease,
}
