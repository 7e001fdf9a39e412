namespace BestHTTP.Authentication
{
    /// <summary>
    /// Types of known authentication methods.
    /// </summary>
    public enum AuthenticationTypes
    {
        /// <summary>
        /// Unknown is 0, so a default value selects no known scheme.
        /// </summary>
        Unknown,

        Basic,

        Digest,
    }
}
