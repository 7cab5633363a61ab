/*
 * Records page visits as interval events: EnteredPage starts one for a page and LeftPage ends it.
 * Each call builds its own AnalyticsEvent with the Navigation category and the given page.
 */
using Sketch;

namespace Shared.Logging
{
	public static class NavigationLogger
	{
		#region Constants
		const string FirstTime = "First Time";
		#endregion

		#region Public Methods
		public static void EnteredPage(Shared.Logging.NavigationPage page)
		{
			new AnalyticsEvent(AnalyticsEventType.Navigation, page, isInterval: true).Log();
		}

		public static void EnteredPage(Shared.Logging.NavigationPage page, bool firstTime)
		{
			var analyticsEvent = new AnalyticsEvent(AnalyticsEventType.Navigation, page, isInterval: true);
			// bool.ToString gives "True" or "False".
			analyticsEvent.AddParameter(FirstTime, firstTime.ToString());
			analyticsEvent.Log();
		}

		public static void LeftPage(Shared.Logging.NavigationPage page)
		{
			new AnalyticsEvent(AnalyticsEventType.Navigation, page, isInterval: true).EndLog();
		}
		#endregion
	}
}
