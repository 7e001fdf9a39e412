using System;

namespace BestHTTP.ServerSentEvents
{
    /// <summary>
    /// Delegate for an error event.
    /// </summary>
    public delegate void OnErrorDelegate(EventSource eventSource, string error);
}
