/*
 * Internal selector for ZLIB, raw DEFLATE or GZIP framing, with explicit consecutive values.
 */
namespace BestHTTP.Decompression.Zlib
{
    internal enum ZlibStreamFlavor
    {
        ZLIB = 1950,
        DEFLATE = 1951,
        GZIP = 1952
    }
}
