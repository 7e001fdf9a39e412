// Replaces BestHTTP's ConnectionBase: named only by the library's own delegate HTTPConnectionRecycledDelegate.
namespace BestHTTP
{
    public abstract class ConnectionBase
    {
    }
}
