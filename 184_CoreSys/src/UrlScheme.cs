namespace Core.Sys
{
    /// <summary>
    /// Url schemes
    /// </summary>
    public enum UrlScheme
    {
        /// <summary>
        /// The HTTP scheme
        /// </summary>
        Http = 0,

        /// <summary>
        /// The HTTPS scheme
        /// </summary>
        Https = 1
    }
}
