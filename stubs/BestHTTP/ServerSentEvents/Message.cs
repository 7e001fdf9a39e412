// Replaces BestHTTP's ServerSentEvents.Message: named only by the library's own delegates in src/BestHTTP/ServerSentEvents.
namespace BestHTTP.ServerSentEvents
{
    public sealed class Message
    {
    }
}
