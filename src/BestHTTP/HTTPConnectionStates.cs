namespace BestHTTP
{
    /// <summary>
    /// Composite states of HTTPConnections.
    /// </summary>
    internal enum HTTPConnectionStates
    {
        /// <summary>
        /// Initial is 0, so a connection starts in Initial without being set.
        /// </summary>
        Initial,
        Processing,
        Redirected,
        Upgraded,
        WaitForProtocolShutdown,
        WaitForRecycle,
        Free,
        AbortRequested,
        TimedOut,
        /// <summary>
        /// Closed is last at 9, and AbortRequested and TimedOut sit just before it.
        /// </summary>
        Closed
    }

    /// <summary>
    /// Callback for a connection recycled event.
    /// </summary>
    internal delegate void HTTPConnectionRecycledDelegate(ConnectionBase conn);
}
