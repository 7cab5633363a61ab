/*
 * Levels for log messages, numbered from zero upward in declaration order.
 */
namespace Shared.Logging
{
    public enum MessageLevel
    {
        Debug,
        Info,
        Warning,
        Error,
        Critical,
        /// <summary>
        /// Unknown has the highest value, so numeric comparisons rank it above Critical.
        /// </summary>
        Unknown
    }
}
