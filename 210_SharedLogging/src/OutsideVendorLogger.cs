/*
 * Logs a single untimed Feature event when an outside-vendor project is selected.
 */
namespace Shared.Logging
{
    public static class OutsideVendorLogger
    {
        public static void ProjectSelected()
        {
            new AnalyticsEvent(AnalyticsEventType.Feature, Feature.OutsideVendorSelectedProject).Log();
        }
    }
}
