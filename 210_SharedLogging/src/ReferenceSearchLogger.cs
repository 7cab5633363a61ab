/*
 * Logs reference-search interactions as untimed Feature events. Selection methods add the chosen
 * code, and HotSpotSelected adds the room and hotspot code.
 */
namespace Shared.Logging
{
    public static class ReferenceSearchLogger
    {
        private const string HotSpot = "Hot Spot";
        /// <summary>
        /// The key text is "Code", and both ParentTopicSelected and HeaderSelected store their code
        /// under it; the feature name tells the two apart.
        /// </summary>
        private const string ParentTopicCode = "Code";
        private const string Room = "Room";

        /// <summary>
        /// View-details, contents and structural actions carry no parameters.
        /// </summary>
        public static void ViewDetails()
        {
            new AnalyticsEvent(AnalyticsEventType.Feature, Feature.ReferenceSearchItemViewDetails).Log();
        }

        public static void ContentsAction()
        {
            new AnalyticsEvent(AnalyticsEventType.Feature, Feature.ReferenceSearchContentsAction).Log();
        }

        public static void StructuralAction()
        {
            new AnalyticsEvent(AnalyticsEventType.Feature, Feature.ReferenceSearchStructuralAction).Log();
        }

        public static void ParentTopicSelected(string code)
        {
            var analyticsEvent = new AnalyticsEvent(AnalyticsEventType.Feature, Feature.ReferenceSearchParentTopicSelected);
            analyticsEvent.AddParameter(ParentTopicCode, code);
            analyticsEvent.Log();
        }
        public static void HeaderSelected(string code)
        {
            var analyticsEvent = new AnalyticsEvent(AnalyticsEventType.Feature, Feature.ReferenceSearchHeaderSelected);
            analyticsEvent.AddParameter(ParentTopicCode, code);
            analyticsEvent.Log();
        }
        public static void HotSpotSelected(string room, string hotspotCode)
        {
            var analyticsEvent = new AnalyticsEvent(AnalyticsEventType.Feature, Feature.ReferenceSearchHotSpot);
            analyticsEvent.AddParameter(Room, room);
            // Room and hotspot code are stored as given, without a null check.
            analyticsEvent.AddParameter(HotSpot, hotspotCode);
            analyticsEvent.Log();
        }
    }
}
