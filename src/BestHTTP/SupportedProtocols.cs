namespace BestHTTP
{
    /// <summary>
    /// Different roles a Uri can play.
    /// </summary>
    public enum SupportedProtocols
    {
        /// <summary>
        /// Unknown is 0, so a default value is Unknown.
        /// </summary>
        Unknown,

        HTTP,

        WebSocket,

        ServerSentEvents
    }
}
