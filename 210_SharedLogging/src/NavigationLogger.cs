/*
 * Tracks page visits as timed Navigation events named after the page: EnteredPage logs the start
 * and LeftPage ends it. The end is a new event object with the same type and name, so a wrapper
 * pairing start and end can match them only by EventName.
 */
namespace Shared.Logging
{
    public static class NavigationLogger
    {
        private const string FirstTime = "First Time";
        public static void EnteredPage(NavigationPage page)
        {
            new AnalyticsEvent(AnalyticsEventType.Navigation, page, true).Log();
        }

        public static void EnteredPage(NavigationPage page, bool firstTime)
        {
            var analyticsEvent = new AnalyticsEvent(AnalyticsEventType.Navigation, page, true);
            // First Time is attached only through this overload, and only to the start event.
            analyticsEvent.AddParameter(FirstTime, firstTime.ToString());
            analyticsEvent.Log();
        }

        public static void LeftPage(NavigationPage page)
        {
            new AnalyticsEvent(AnalyticsEventType.Navigation, page, true).EndLog();
        }
    }
}
