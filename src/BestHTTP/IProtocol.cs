namespace BestHTTP
{
    public interface IProtocol
    {
        bool IsClosed { get; }

        void HandleEvents();
    }

    /// <summary>
    /// None is 0, so a default value means no retry. Reconnect, Authenticate and ProxyAuthenticate
    /// follow at 1 to 3.
    /// </summary>
    internal enum RetryCauses
    {
        /// <summary>
        /// No error happened, no retry needed.
        /// </summary>
        None,

        /// <summary>
        /// An error happened that can be mitigated creating a new connection to the server.
        /// </summary>
        Reconnect,

        /// <summary>
        /// Authentication needed
        /// </summary>
        Authenticate,

        /// <summary>
        /// Proxy authentication needed
        /// </summary>
        ProxyAuthenticate,
    }
}
