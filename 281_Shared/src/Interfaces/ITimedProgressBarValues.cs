namespace Shared.Interfaces
{
    /// <summary>
    /// Interface to provide values for displaying timed progress bars in splash screens and login views.
    /// </summary>
    public interface ITimedProgressBarValues
    {
        /// <summary>
        /// Value is used for approximate length of time in seconds to initialize app and display the first view to the user.
        /// </summary>
        float InitializingApp { get; }

        /// <summary>
        /// Value is used for approximate length of time in seconds to lookup an IP address on a domain a given number of times.
        /// </summary>
        float ObtainAddress { get; }
    }
}
