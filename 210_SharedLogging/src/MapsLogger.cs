/*
 * Logs map and street-view load events as untimed Feature events without parameters, one fresh
 * event per call.
 */
namespace Shared.Logging
{
    public static class MapsLogger
    {
        public static void MapLoaded()
        {
            new AnalyticsEvent(AnalyticsEventType.Feature, Feature.MapLoaded).Log();
        }

        public static void StreetViewMetadataLoaded()
        {
            new AnalyticsEvent(AnalyticsEventType.Feature, Feature.StreetViewMetadata).Log();
        }

        public static void StreetViewImageLoaded()
        {
            new AnalyticsEvent(AnalyticsEventType.Feature, Feature.StreetViewImage).Log();
        }
    }
}
