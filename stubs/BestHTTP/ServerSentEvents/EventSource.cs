// Replaces BestHTTP's ServerSentEvents.EventSource: named only by the library's own delegates in src/BestHTTP/ServerSentEvents.
namespace BestHTTP.ServerSentEvents
{
    public class EventSource
    {
    }
}
