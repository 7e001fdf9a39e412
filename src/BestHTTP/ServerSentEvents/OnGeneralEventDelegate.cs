using System;

namespace BestHTTP.ServerSentEvents
{
    /// <summary>
    /// Delegate for a general event.
    /// </summary>
    public delegate void OnGeneralEventDelegate(EventSource eventSource);
}
