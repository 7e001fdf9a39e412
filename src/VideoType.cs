//视频广告的类型
public enum VideoType
{
    /// <summary>
    /// CanShowVideo() returns 0 when no video can be shown.
    /// </summary>
    NULL_VIDEO = 0
}
