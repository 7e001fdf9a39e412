/*
 * Three internal deflate variants, implicitly numbered from Store (0) to Slow (2).
 */
namespace BestHTTP.Decompression.Zlib
{
    internal enum DeflateFlavor
    {
        Store,
        Fast,
        Slow
    }
}
