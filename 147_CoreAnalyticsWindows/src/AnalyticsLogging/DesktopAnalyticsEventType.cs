/*
 * Supplies the event-type strings that DesktopAnalytics sends with each event, such as Feature for
 * feature events and Framework for the session-start event. The private constructor means only the
 * static members here can create instances, and each read of a member builds a new one.
 */
using Core.Analytics.Windows.AnalyticsString;

namespace Core.Analytics.Windows.AnalyticsLogging
{
    public class DesktopAnalyticsEventType : IDeskAnalyticsString
    {
        #region Public methods
        public string Value { get; }

        private DesktopAnalyticsEventType(string value)
        {
            Value = value;
        }

        internal static DesktopAnalyticsEventType ApplicationState => new("App state");

        internal static DesktopAnalyticsEventType Feature => new("Feature");

        internal static DesktopAnalyticsEventType Networking => new("Networking");

        internal static DesktopAnalyticsEventType Setting => new("Setting");

        internal static DesktopAnalyticsEventType Navigation => new("Page");

        internal static DesktopAnalyticsEventType Info => new("Info");

        internal static DesktopAnalyticsEventType Framework => new("Framework");
        #endregion
    }
}
