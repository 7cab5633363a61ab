/*
 * Records app lifecycle changes as untimed ApplicationState events with no parameters. Each call
 * builds a fresh event and logs it at once through the shared wrapper.
 */
namespace Shared.Logging
{
    public static class AppStateLogger
    {
        public static void EnteredForeground()
        {
            new AnalyticsEvent(AnalyticsEventType.ApplicationState, ApplicationState.EnterForeground).Log();
        }

        public static void EnteredBackground()
        {
            new AnalyticsEvent(AnalyticsEventType.ApplicationState, ApplicationState.EnterBackground).Log();
        }

        public static void ReceivedMemoryWarning()
        {
            new AnalyticsEvent(AnalyticsEventType.ApplicationState, ApplicationState.MemoryWarning).Log();
        }

        public static void Terminated()
        {
            new AnalyticsEvent(AnalyticsEventType.ApplicationState, ApplicationState.Terminate).Log();
        }
    }
}
