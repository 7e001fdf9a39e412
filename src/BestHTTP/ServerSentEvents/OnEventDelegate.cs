using System;

namespace BestHTTP.ServerSentEvents
{
    /// <summary>
    /// Delegate for a simple event.
    /// </summary>
    public delegate void OnEventDelegate(EventSource eventSource, Message message);
}
