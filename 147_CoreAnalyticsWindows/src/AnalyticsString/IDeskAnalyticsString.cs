/*
 * Wraps a string value used to name pages and events.
 */
namespace Core.Analytics.Windows.AnalyticsString
{
    public interface IDeskAnalyticsString
    {
        string Value { get; }
    }
}
