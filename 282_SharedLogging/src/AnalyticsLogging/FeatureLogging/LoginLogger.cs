/*
 * Records login-screen actions and account conditions as analytics. Each method builds one
 * AnalyticsEvent, optionally adds a parameter, and logs it at once, keeping no state between
 * calls.
 */
using Shared.Logging.AnalyticsStrings;

namespace Shared.Logging.AnalyticsLogging.FeatureLogging
{
    public static class LoginLogger
    {

        public static void PrivacyPolicyOpened()
        {
            new AnalyticsEvent(AnalyticsEventType.Feature, Feature.PrivacyPolicyOpened).Log();
        }

        public static void LicenseAgreementOpened()
        {
            new AnalyticsEvent(AnalyticsEventType.Feature, Feature.LicenseAgreementOpened).Log();
        }

        /// <summary>
        /// Uses the Info event type, as the next two methods do, while the link-opening methods
        /// above and the tip method below use Feature.
        /// </summary>
        public static void AccountExpired()
        {
            new AnalyticsEvent(AnalyticsEventType.Info, Info.ExpiredAccount).Log();
        }

        public static void NoMobileLicense()
        {
            new AnalyticsEvent(AnalyticsEventType.Info, Info.NoMobileLicense).Log();
        }

        public static void NoInstances()
        {
            new AnalyticsEvent(AnalyticsEventType.Info, Info.NoInstances).Log();
        }

        public static void LearnMoreOpened(LoginLearnMoreTip tip)
        {
            var analyticsEvent = new AnalyticsEvent(AnalyticsEventType.Feature, Feature.LoginLearnMoreOpened);
            // A null tip throws here, after the event has been built but before Log, so nothing is
            // recorded.
            analyticsEvent.AddParameter("Tip", tip.Value);
            analyticsEvent.Log();
        }
    }
}
