namespace Core.Sys
{
    /// <summary>
    /// Application wide configuration values.
    /// </summary>
    public interface IApplicationConfiguration
    {
        /// <summary>
        /// Null when no timeout is configured.
        /// </summary>
        int? XssTimeoutSeconds { get; }
    }
}
