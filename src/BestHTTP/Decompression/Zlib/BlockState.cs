/*
 * Deflate block progress codes: NeedMore is set explicitly to zero, and each later member counts
 * up by one from it.
 */
namespace BestHTTP.Decompression.Zlib
{
    internal enum BlockState
    {
        NeedMore = 0,

        BlockDone,

        FinishStarted,

        FinishDone,
    }
}
