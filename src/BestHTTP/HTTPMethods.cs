namespace BestHTTP
{
    /// <summary>
    /// HTTP Request methods.
    /// </summary>
    public enum HTTPMethods : byte
    {
        /// <summary>
        /// Backed by byte, so the seven methods occupy 0 to 6 and Get is the default.
        /// </summary>
        Get,
        Head,
        Post,
        Put,
        Delete,
        Patch,
        Merge
    }
}
