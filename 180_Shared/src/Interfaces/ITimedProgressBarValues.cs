namespace Shared.Interfaces
{
    public interface ITimedProgressBarValues
    {
        /// <summary>
        /// Relative weights for timed progress stages, not measured times.
        /// </summary>
        float InitializingApp { get; }                        // just extracting binary files = twice as long as zip
        float ObtainAddress { get; }                          // works on valid current address or validates a new one.
    }
}
