/*
 * Sends each analytics event, each timed-event end and each exception to the base wrapper first,
 * then mirrors it to Flurry and App Center. StartSession starts App Center with the Play Store
 * release key, enabling its Analytics and Crashes modules, and then initialises Flurry with a key
 * read from Android string resources. The logging overrides choose SDK overloads by whether the
 * event carries a parameter dictionary.
 */
using System;
using System.Collections.Generic;
using Android.App;
using Flurry.Analytics;
using Microsoft.AppCenter;
using Microsoft.AppCenter.Analytics;
using Microsoft.AppCenter.Crashes;
using Shared.Logging;

namespace EldeRex.AndroidShared
{
	public class RenneRolyticsWrapper : AnalyticsWrapper
	{
		public override void StartSession(params object[] parameters)
		{
			InitAppCenterForPlayStoreRelease();
            InitFlurryAgentWithKey(Application.Context.Resources.GetString(Resource.String.FlurryKey));
        }

        private void InitAppCenterForPlayStoreRelease()
        {
            AppCenter.Start(Application.Context.Resources.GetString(Resource.String.AppCenterGooglePlayReleaseKey), typeof(Analytics), typeof(Crashes));
        }

        private void InitAppCenterForDevelopmentBuilds()
        {
            AppCenter.Start(Application.Context.Resources.GetString(Resource.String.AppCenterDevKey), typeof(Analytics), typeof(Crashes));
        }

        private void InitFlurryAgentWithKey(string key)
        {
            try
            {
                // The version name is set before Init. If the package lookup throws
                // NameNotFoundException, it is swallowed, so Flurry still initialises, just
                // without a version name.
                FlurryAgent.SetVersionName(Application.Context.PackageManager.GetPackageInfo(Application.Context.PackageName, 0).VersionName);
            }
            catch (Android.Content.PM.PackageManager.NameNotFoundException)
            {

            }
            FlurryAgent.Init(Application.Context, key);
        }

        protected override void Log(AnalyticsEvent analyticsEvent)
		{
			base.Log(analyticsEvent);

			// A null Parameters picks the Flurry overload without a dictionary, and App Center
			// receives null properties.
			if (analyticsEvent.Parameters != null)
			{
				FlurryAgent.LogEvent(analyticsEvent.EventName, analyticsEvent.Parameters, analyticsEvent.IsTimed);
                Analytics.TrackEvent(analyticsEvent.EventName, analyticsEvent.Parameters);
			}
			else
			{
				FlurryAgent.LogEvent(analyticsEvent.EventName, analyticsEvent.IsTimed);
                Analytics.TrackEvent(analyticsEvent.EventName, null);
            }
		}

		protected override void LogEndEvent(AnalyticsEvent analyticsEvent)
		{
			// Ending a timed event is mirrored only to Flurry; App Center gets no call here.
			base.LogEndEvent(analyticsEvent);

			if (analyticsEvent.Parameters != null)
			{
				FlurryAgent.EndTimedEvent(analyticsEvent.EventName, analyticsEvent.Parameters);
			}
			else
			{
				FlurryAgent.EndTimedEvent(analyticsEvent.EventName);
			}
		}

        public override void LogException(Exception exception, IDictionary<string, string> properties = null)
        {
            base.LogException(exception, properties);
            // The same properties dictionary goes to App Center Crashes as a handled error.
            Crashes.TrackError(exception, properties);
        }
	}
}
