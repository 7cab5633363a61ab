/*
 * Logs reference-search actions as single, non-interval events under the Feature category, adding
 * a code, room or hot spot as parameters where a method takes them.
 */
using Shared;
using Sketch;

namespace Shared.Logging
{
    public static class ReferenceSearchLogger
    {
        #region Constants
        const string HotSpot = "Hot Spot";
		/// <summary>
		/// This key's text is "Code", and HeaderSelected uses it too, so parent-topic and header
		/// events share one key and differ only by their Feature value.
		/// </summary>
		const string ParentTopicCode = "Code";
		const string Room = "Room";
        #endregion

        #region Public Methods
        public static void ViewDetails()
		{
			new AnalyticsEvent(AnalyticsEventType.Feature, Feature.ReferenceSearchItemViewDetails, isInterval: false).Log();
		}

		public static void ContentsAction()
		{
			new AnalyticsEvent(AnalyticsEventType.Feature, Feature.ReferenceSearchContentsAction, isInterval: false).Log();
		}

		public static void StructuralAction()
		{
			new AnalyticsEvent(AnalyticsEventType.Feature, Feature.ReferenceSearchStructuralAction, isInterval: false).Log();
		}

		public static void ParentTopicSelected(string code)
		{
			var analyticsEvent = new AnalyticsEvent(AnalyticsEventType.Feature, Feature.ReferenceSearchParentTopicSelected, false);
			analyticsEvent.AddParameter(ParentTopicCode, code);
			analyticsEvent.Log();
		}

		public static void HeaderSelected(string code)
		{
			var analyticsEvent = new AnalyticsEvent(AnalyticsEventType.Feature, Feature.ReferenceSearchHeaderSelected, false);
			analyticsEvent.AddParameter(ParentTopicCode, code);
			analyticsEvent.Log();
		}

		/// <summary>
		/// room goes under Room and hotspotCode under Hot Spot; both are strings, so a call that
		/// swaps them still compiles.
		/// </summary>
		public static void HotSpotSelected(string room, string hotspotCode)
		{
			var analyticsEvent = new AnalyticsEvent(AnalyticsEventType.Feature, Feature.ReferenceSearchHotSpot, false);
			analyticsEvent.AddParameter(Room, room);
			analyticsEvent.AddParameter(HotSpot, hotspotCode);
			analyticsEvent.Log();
		}
		#endregion
	}
}
