/*
 * Logs an untimed Feature event, with no parameters, when tips are skipped.
 */
namespace Shared.Logging
{
    public static class TipsLogger
    {
        public static void TipsSkipped()
        {
            new AnalyticsEvent(AnalyticsEventType.Feature, Feature.TipsSkipped).Log();
        }
    }
}
