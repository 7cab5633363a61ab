namespace Core.Sys {
    /// <summary>
    /// These items are generally set in a configuration file
    /// </summary>
    public interface IApplicationConfiguration {
        /// <summary>
        /// Alternatively, if configured in the Registry, this can also return (int being not null) but is not set here
        /// </summary>
        int? XssTimeoutSeconds { get; }
    }
}
