/*
 * Base class for feature loggers that send usage analytics through DesktopAnalytics, with each
 * event tagged by the page a subclass supplies through CurrentPage. The instance methods read
 * CurrentPage on every call and pass it to DesktopAnalytics, either on its own or paired with a
 * page argument in a BaseDescription. Overloads differ in where that pairing happens: the bool and
 * int overloads pair page with desc, while the TimeSpan and auto-timed overloads pair CurrentPage
 * with page. The static Log forwards an activity unchanged and does not use CurrentPage.
 */
using System;
using CSharpAnalytics.Activities;
using Core.Analytics.Windows.AnalyticsString;

namespace Core.Analytics.Windows.AnalyticsLogging.FeatureLogging
{
    public abstract class AnalyticsLoggerBase
    {
        #region Abstract Methods   
        protected abstract IDeskAnalyticsString CurrentPage { get; }
        #endregion

        #region Logging Methods
        public void LogPageNavigation()
        {
            DesktopAnalytics.Log(new ScreenViewActivity(String.Format("{0}", CurrentPage.Value)));
        }
        public void LogPageNavigation(IDeskAnalyticsString page)
        {
            // The screen name joins both values with a colon, so a current page of "A" and a page
            // of "B" are sent as "A: B".
            DesktopAnalytics.Log(new ScreenViewActivity(String.Format("{0}: {1}", CurrentPage.Value, page.Value)));
        }
        public static void Log(MeasurementActivity activity)
        {
            DesktopAnalytics.Log(activity);
        }
        public void LogEvent(IDeskAnalyticsString desc, int? intVal)
        {
            DesktopAnalytics.LogFeatureUsedWithValue(CurrentPage, desc, intVal);
        }
        public void LogEvent(IDeskAnalyticsString page, IDeskAnalyticsString desc, bool? isOn = null)
        {
            DesktopAnalytics.LogFeatureUsedWithBool(CurrentPage, new BaseDescription(page, desc), isOn);
        }

        public void LogEvent(IDeskAnalyticsString page, IDeskAnalyticsString desc, int? intVal)
        {
            DesktopAnalytics.LogFeatureUsedWithValue(CurrentPage, new BaseDescription(page, desc), intVal);
        }
        public void LogEvent(IDeskAnalyticsString page, IDeskAnalyticsString desc, TimeSpan duration)
        {
            // Unlike the int and bool overloads, CurrentPage is paired with page here and desc is
            // passed on its own.
            DesktopAnalytics.LogFeatureUsed(new BaseDescription(CurrentPage, page), desc, duration);
        }
        public void LogEvent(IDeskAnalyticsString page, TimeSpan duration)
        {
            DesktopAnalytics.LogFeatureUsed(CurrentPage, page, duration);
        }

        public AutoTimedEventActivity GetAutoTimedActivity(IDeskAnalyticsString desc)
        {
            return DesktopAnalytics.GetAutoTimedEvent(CurrentPage, desc);
        }

        public AutoTimedEventActivity GetAutoTimedActivity(IDeskAnalyticsString page, IDeskAnalyticsString desc)
        {
            return DesktopAnalytics.GetAutoTimedEvent(new BaseDescription(CurrentPage, page), desc);
        }
        #endregion
    }
}
