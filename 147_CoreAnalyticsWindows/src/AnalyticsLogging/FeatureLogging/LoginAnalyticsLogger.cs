/*
 * Logs login-page analytics: offline logins, how long the login page took to load, and the time
 * between reauthentications. Load times are measured from LogLoginCreationStart, so that method
 * must run before LogLoginLoaded. State lives on the shared Instance.
 */
using System;
using CSharpAnalytics.Activities;
using Core.Analytics.Windows.AnalyticsString;
using Core.Analytics.Windows.AnalyticsString.Login;

namespace Core.Analytics.Windows.AnalyticsLogging.FeatureLogging
{
    public class LoginAnalyticsLogger : AnalyticsLoggerBase
    {
        public static LoginAnalyticsLogger Instance { get; } = new LoginAnalyticsLogger();

        #region Base Overrides
        protected override IDeskAnalyticsString CurrentPage { get; } = DesktopNavigationPage.Login;
        #endregion

        private DateTime LoginCreationStartTime { get; set; }
        /// <summary>
        /// DateTime.MinValue until the first reauthentication load, which means no earlier
        /// reauthentication exists to measure from.
        /// </summary>
        private DateTime LastDeauthWindow { get; set; }

        public void LogLoginCreationStart()
        {
            LoginCreationStartTime = DateTime.Now;
        }

        /// <summary>
        /// Nothing is logged unless an offline error happened; the allowed flag becomes the event's
        /// bool value.
        /// </summary>
        public void LogOfflineLogin(bool hadOfflineError, bool allowed)
        {
            if (hadOfflineError)
                LogEvent(LoginNavigationPage.LoggingIn, LoginDescription.OfflineLogin, allowed);
        }

        public void LogLoginLoaded(bool isReauth)
        {
            if (isReauth)
                LoginReauthenticationLoaded();
            else
                LogLoginLoaded();
        }

        private void LogLoginLoaded()
        {
            DesktopAnalytics.Log(new TimedEventActivity(DesktopAnalyticsEventType.Navigation.Value, DesktopNavigationPage.Login.Value, DateTime.Now - LoginCreationStartTime, LoginNavigationPage.LoggingIn.Value));
        }

        private void LoginReauthenticationLoaded()
        {
            LogEvent(LoginNavigationPage.LoggingIn, DesktopNavigationPage.LoginReauthentication, (DateTime.Now - LoginCreationStartTime));

            // The gap is logged only if the previous reauthentication was within the last day: 3
            // hours ago sends 3 hours, 30 hours ago sends nothing.
            if (LastDeauthWindow != DateTime.MinValue)
            {
                if (LastDeauthWindow > DateTime.Now.AddDays(-1))
                    LogEvent(DesktopNavigationPage.LoginReauthentication, LoginDescription.TimeSinceLastDeauthentication, (DateTime.Now - LastDeauthWindow));
            }

            // Updated on every reauthentication, even when no gap was logged, so the next gap is
            // measured from this one.
            LastDeauthWindow = DateTime.Now;
        }
    }
}
