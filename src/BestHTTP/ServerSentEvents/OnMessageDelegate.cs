using System;

namespace BestHTTP.ServerSentEvents
{
    /// <summary>
    /// Delegate for a message event.
    /// </summary>
    public delegate void OnMessageDelegate(EventSource eventSource, Message message);
}
