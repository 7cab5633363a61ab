namespace Shared.Logging
{
    /// <summary>
    /// Used to log events related to <see cref="AnalyticsEventType.Feature"/> that are triggered by operations in the app related to "Maps and Street View Screen"
    /// </summary>
    public static class MapsLogger
    {
        /// <summary>
        /// Called when the Map in the map and street view screen loads the Google Map SDK system resources (on OS X google only
        /// supports loading one map at a time from any given App, so the system resources are only intialized after the map has 
        /// been loaded once, and if this operation is long in duration, a loading spinner will remain on the screen).
        /// This is a special case method for logging
        /// </summary>
        public static void MapLoaded()
        {
            // Logged once per call; load time is not measured since the event is not timed.
            var analyticsEvent = new AnalyticsEvent(AnalyticsEventType.Feature, Feature.MapLoaded);
            analyticsEvent.Log();
        }
        /// <summary>
        /// Called when the metadata is successfully returned ("OK" is received from google) for the Street View. Google does not assign
        /// street view images to all locations, so this metadata check allows the app to only request the large image file when there
        /// is a good likelihood of the request succeeding
        /// This is a special case method for logging
        /// </summary>
        public static void StreetViewMetadataLoaded()
        {
            // Logged only on a successful metadata reply, so failures leave no event here.
            var analyticsEvent = new AnalyticsEvent(AnalyticsEventType.Feature, Feature.StreetViewMetadata);
            analyticsEvent.Log();
        }

        /// <summary>
        /// Called when the Street View image returns from the system indicating that it is successfully loaded and displayed
        /// to the screen.
        /// This is a special case method for logging
        /// </summary>
        public static void StreetViewImageLoaded()
        {
            // Pairs with the metadata event to see how many lookups lead to a shown image.
            var analyticsEvent = new AnalyticsEvent(AnalyticsEventType.Feature, Feature.StreetViewImage);
            analyticsEvent.Log();
        }
    }
}
