/*
 * Flush modes, implicitly numbered from None (0) up to Finish (4).
 */
namespace BestHTTP.Decompression.Zlib
{
    public enum FlushType
    {
        None = 0,
        Partial,
        Sync,
        Full,
        Finish
    }
}
