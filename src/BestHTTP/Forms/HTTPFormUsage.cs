namespace BestHTTP.Forms
{
    /// <summary>
    /// Automatic is 0, so it is what a default value picks.
    /// </summary>
    public enum HTTPFormUsage
    {
        // Use an usage based on content.
        Automatic,

        // Send the values as url-encoded string.
        UrlEncoded,

        // Send the values as multipart form.
        Multipart,

        // Send the values as a raw json string.
        RawJSon,

        Unity
    }
}
