/*
 * Wraps the CSharpAnalytics client for the desktop app. StartSession must run first, and it starts
 * AutoMeasurement and sets the session flag only when AllowAnalytics passes. Every logging method
 * builds an activity from IDeskAnalyticsString labels and funnels it into Log. Log always writes
 * the activity to the local log, then drops it unless analytics is allowed and a session has
 * started. Accepted activities are stamped with the stored instance id and name as custom
 * dimensions and tracked on the WPF dispatcher thread.
 */
using System;
using System.Windows;
using System.Windows.Threading;
using Core.Analytics.Windows.AnalyticsLogging;
using Core.Analytics.Windows.AnalyticsString;
using Core.Analytics.Windows.AnalyticsString.LanneraSubmit;
using Core.Analytics.Windows.AnalyticsString.Login;
using Core.Analytics.Windows.AnalyticsString.Estimate;
using Core.Data;
using Core.Sys;
using CSharpAnalytics;
using CSharpAnalytics.Activities;
using Core.Analytics.Windows.AnalyticsString.DatabaseMaintenance;
using Core.Analytics.Windows.AnalyticsString.ControlCenter;

namespace Core.Analytics.Windows
{
    public class DesktopAnalytics
    {
        #region Private properties
        /// <summary>
        /// Stored as base64 ciphertext; StartSession decodes it and decrypts it with Encryptor
        /// before passing it to the measurement configuration.
        /// </summary>
        private static string TrackingId = "<encrypted-tracking-id>";
        private static string ApplicationName = "X1";
        /// <summary>
        /// Set by AddInstanceId and read on every Log call; until then, events carry "0" and a null
        /// name.
        /// </summary>
        private static int InstanceId { get; set; }
        private static string InstanceName { get; set; }
        /// <summary>
        /// Custom dimension slots used in Log: slot 0 holds the instance id and slot 1 holds the
        /// instance name.
        /// </summary>
        private static readonly int InstanceIdCustomMetricIndex = 0;

        private static readonly int InstanceNameCustomMetricIndex = 1;
        /// <summary>
        /// A new Encryption is built from the key and IV on every read.
        /// </summary>
        private static Encryption Encryptor => new(Convert.FromBase64String("<encryption-key-base64>"), Convert.FromBase64String("<encryption-iv-base64>"));
        /// <summary>
        /// Set only after AutoMeasurement.Start returns. While it is false, Log returns early, so
        /// activities are written locally but never tracked.
        /// </summary>
        private static bool _sessionStarted = false;
        #endregion

        #region Private methods

        /// <summary>
        /// Checks whether analytics can be tracked
        /// </summary>
        private static bool AllowAnalytics()
        {
            // An empty or null software path disables analytics before the environment is checked.
            if (string.IsNullOrEmpty(Paths.GetSoftwarePath()))
            {
                return false;
            }

            var i = ApplicationEnvironment.GetUncachedApplicationEnvironment();
            // Only the Prod and Beta environments track, and DisableAnalytics overrides both.
            return !DebugMode.DisableAnalytics && (i == ApplicationEnvironmentEnum.Prod || i == ApplicationEnvironmentEnum.Beta);
        }
        #endregion

        #region Public methods

        /// <summary>
        /// Before analytics can be tracked in the Start Window,
        /// this method must be called first
        /// </summary>
        public static void StartSession(string frameworkLabel, int frameworkVersion)
        {
            // When analytics isn't allowed, the session flag stays false and every later Log call
            // stops after the local write.
            if (!AllowAnalytics())
            {
                return;
            }

            AutoMeasurement.Instance = new WpfAutoMeasurement();
            AutoMeasurement.DebugWriter = Data.Log.WriteLog;
            // The application name and upload interval are computed once here; e.g. a Beta build
            // outside debug mode starts as "X1 - Beta" with a 30-minute interval.
            AutoMeasurement.Start(
                new MeasurementConfiguration(Encryptor.Decrypt(Convert.FromBase64String(TrackingId)), GetApplicationName(), ApplicationData.Version) { AnonymizeIp = true, UseSsl = true, LogError = Write },
                "",
                GetUploadInterval());

            // Set only after Start, so the framework event below is the first activity that Log
            // passes on to tracking.
            _sessionStarted = true;

            // The framework version is sent as text, e.g. 4 becomes "4".
            Log(new EventActivity(frameworkLabel, DesktopAnalyticsEventType.Framework.Value, frameworkVersion.ToString()));
        }

        public static TimeSpan GetUploadInterval()
        {
            // Checks run in priority order: SendAnalyticsImmediately wins over IsDebug and gives 1
            // second, debug alone gives 5 minutes, and anything else gives 30 minutes.
            if (DebugMode.SendAnalyticsImmediately)
            {
                return TimeSpan.FromSeconds(1);
            }

            if (DebugMode.IsDebug)
            {
                return TimeSpan.FromMinutes(5);
            }

            return TimeSpan.FromMinutes(30);
        }

        public static string GetApplicationName()
        {
            // Debug builds report as "X1 - Test" whatever the environment. Otherwise Prod gives
            // "X1", Beta gives "X1 - Beta" and any other environment gives an empty name.
            if (DebugMode.IsDebug)
            {
                return $"{ApplicationName} - Test";
            }
            var data = ApplicationEnvironment.GetUncachedApplicationEnvironment();
            return data switch
            {
                ApplicationEnvironmentEnum.Prod => $"{ApplicationName}",
                ApplicationEnvironmentEnum.Beta => $"{ApplicationName} - Beta",
                _ => "",
            };
        }

        public static void SendDelayedStats()
        {
            // Hands off to the line item logger's shared Instance; this method doesn't check
            // AllowAnalytics or the session first.
            AnalyticsLogging.FeatureLogging.LineItemLogger.Instance.SendCategoryStats();
        }

        /// <summary>
        /// Adds the instanceId of the last logged in instance to the analytics
        /// </summary>
        /// <param name="instanceId"></param>
        /// <param name="instanceName"></param>
        public static void AddInstanceId(int instanceId, string instanceName)
        {
            // Overwrites the previous values, so each later Log call carries the most recently set
            // instance.
            InstanceId = instanceId;
            InstanceName = instanceName;
        }

        /// <summary>
        /// Stops the timed activity and logs it to analytics
        /// </summary>
        /// <param name="activity"></param>
        public static void EndAndLogAutoTimed(AutoTimedEventActivity activity)
        {
            // End is called before Log so the activity's timing is closed when it is tracked.
            activity.End();
            Log(activity);
        }

        /// <summary>
        /// Logs the activity for analytics, uses CSharpAnalytics under the hood for tracking
        /// </summary>
        /// <param name="activity"></param>
        public static void Log(MeasurementActivity activity)
        {
            // The local write comes before the allow and session checks, so every activity reaches
            // the local log even when tracking is off.
            Data.Log.WriteLog(activity.ToString());

            if (!AllowAnalytics() || !_sessionStarted)
            {
                return;
            }

            // Stamped on every activity at log time from the shared static values.
            activity.SetCustomDimension(InstanceIdCustomMetricIndex, InstanceId.ToString());
            activity.SetCustomDimension(InstanceNameCustomMetricIndex, InstanceName);

            // Track runs on the UI dispatcher; if there is no current Application or dispatcher,
            // the activity is dropped without error after the local write.
            InvokeOnDispatcherIfNecessary(() =>
            {
                AutoMeasurement.Client.Track(activity);
            });
        }

        public static void LogFeatureUsed(IDeskAnalyticsString navigationPage, IDeskAnalyticsString featureDescription, TimeSpan? span = null)
        {
            // Without a span, an untimed event is sent with page, Feature type and description in
            // that argument order. With a span, a timed event puts Feature first and the page
            // last, so the same strings land in different positions.
            if (span == null)
            {
                Log(new EventActivity(navigationPage.Value, DesktopAnalyticsEventType.Feature.Value, featureDescription.Value));
            }
            else
            {
                Log(new TimedEventActivity(DesktopAnalyticsEventType.Feature.Value, featureDescription.Value, span.Value, navigationPage.Value));
            }
        }

        /// <summary>
        /// Returns the activity without logging it; nothing is sent until it reaches Log, for
        /// example through EndAndLogAutoTimed.
        /// </summary>
        public static AutoTimedEventActivity GetAutoTimedEvent(IDeskAnalyticsString navigationPage, IDeskAnalyticsString featureDescription)
        {
            return new AutoTimedEventActivity(DesktopAnalyticsEventType.Feature.Value, featureDescription.Value, navigationPage.Value);
        }

        public static void LogFeatureUsedWithBool(IDeskAnalyticsString navigationPage, IDeskAnalyticsString featureDescription, bool? val)
        {
            // GetIntFromBool converts the bool, so true sends 1, false sends 0 and null sends no
            // value.
            LogFeatureUsedWithValue(navigationPage, featureDescription, GetIntFromBool(val));
        }

        public static void LogFeatureUsedWithValue(IDeskAnalyticsString navigationPage, IDeskAnalyticsString featureDescription, int? val = null)
        {
            Log(new EventActivity(navigationPage.Value, DesktopAnalyticsEventType.Feature.Value, featureDescription.Value, val));
        }

        private static int? GetIntFromBool(bool? boolVal)
        {
            int? retVal = null;

            if (boolVal != null)
            {
                retVal = boolVal == true ? 1 : 0;
            }

            return retVal;
        }

        public static void LogException(Exception exception, bool isFatal = false)
        {
            // Only the exception's full type name is tracked, e.g. System.IO.IOException; the full
            // exception goes to the local log afterwards.
            Log(new ExceptionActivity(exception.GetType().FullName, isFatal));
            Data.Log.LogException(exception);
        }

        /// <summary>
        /// Passed as LogError in StartSession so that client errors reach the local log.
        /// </summary>
        private static void Write(string logText)
        {
            Data.Log.WriteLog(logText);
        }

        public static async void InvokeOnDispatcherIfNecessary(Action action)
        {
            // Returns without running the action when there is no Application or dispatcher.
            if (Application.Current?.Dispatcher == null)
            {
                return;
            }

            if (Application.Current.Dispatcher.CheckAccess())
            {
                // InvokeOnDispatcherIfNecessary will run the specified action synchronously if the current thread's 
                // Dispatcher exists and VerifyAccess is True
                action?.Invoke();
            }
            else
            {
                // InvokeOnDispatcherIfNecessary will run the specified action asynchronously, in the Dispatcher queue, in the "Send" priority.
                await Application.Current.Dispatcher.BeginInvoke(action, DispatcherPriority.Send);
            }
        }

        public static void LogPageNavigation(IDeskAnalyticsString navigationPage)
        {
            // Interpolation turns a null Value into an empty screen name instead of throwing, but
            // navigationPage itself must not be null.
            Log(new ScreenViewActivity($"{navigationPage.Value}"));
        }

        #endregion
    }
}
