using System;
using System.Threading.Tasks;
using Shared.Networking.Api;
using Ixrerio.Data.NetworkingModels;
using EldeRex.AndroidShared;

namespace EldeRex.Feedback
{
    /// <summary>
    /// Decides when to ask for a rating and sends the collected rating data; the data properties
    /// must be set before sending.
    /// </summary>
    public static class AppRater
    {
        private const int NumProjToView = 3;
        private const double PromptInterval = 0.2;

        private const int Major = 0;
        private const int Minor = 1;

        #region Member Variables

        public static NegativeRatingData negativeRatingData { get; set; }
        public static PositiveRatingData positiveRatingData { get; set; }

        #endregion

        #region Static Methods

        /// <summary>
        /// Determines whether or not to prompt the user to rate. The first prompt happens after a
        /// number of projects have been closed. After that it won't prompt after a minor version
        /// bump (from 1.2 to 1.3), but will prompt after a larger version revision (1.9 to 2.2).
        /// 
        /// When voting has not occurred before, we save off the version number used to prompt the user
        /// so we don't prompt them for a .1 revision changes.
        /// </summary>
        /// <returns><c>true</c>, if the user should be asked to rate, <c>false</c> otherwise.</returns>
        public static bool ShouldRequestRating()
        {
            var prefs = Preferences.Instance;
            var shouldPrompt = prefs.ShouldShowAppRatingsDialog;

            if (!shouldPrompt)
                return false;

            // The first time around, this is null, so set it only once.
            if (prefs.LastVersionRated == null)
            {
                // Equality rather than at-least, so the first prompt happens only when exactly the
                // third project is closed.
                if (prefs.ProjectCloseCount == NumProjToView)
                {
                    prefs.LastVersionRated = prefs.AppVersion;
                    return true;
                }
            }
            else
            {
                // Versions are compared as major + minor/10, e.g. "1.9" gives 1.9 and "2.2" gives
                // 2.2, a difference of 0.3.
                double newAppVersion = VersionNumber(prefs.AppVersion);
                double lastVersionPrompted = VersionNumber(prefs.LastVersionRated);

                // A one-step minor bump gives about 0.1 and does not prompt; two steps reach the
                // 0.2 interval.
                if ((newAppVersion - lastVersionPrompted) >= PromptInterval)
                {
                    prefs.LastVersionRated = prefs.AppVersion;
                    return true;
                }
            }


            return false;
        }

        /// <summary>
        /// Expects at least "major.minor"; fewer parts or non-numeric parts throw. A minor of 10 or
        /// more adds a full unit or more, e.g. "1.12" gives 2.2.
        /// </summary>
        public static double VersionNumber(string strVer)
        {
            string[] strArray = strVer.Split('.');
            return Convert.ToDouble(strArray[Major]) + Convert.ToDouble(strArray[Minor]) / 10;
        }

        public static void IncrementProjViewCounter()
        {
            var prefs = Preferences.Instance;
            // checked makes an overflow throw instead of wrapping to a negative count.
            prefs.ProjectCloseCount = checked(prefs.ProjectCloseCount + 1);
        }

        public static async Task<BaseResponse> SendNegativeRating()
        {
            Shared.Networking.Bridge.INetworkErrorBridge<IFeedbackApi> feedbackApi = NetworkApi.Resolve<IFeedbackApi>();
            return await feedbackApi.Execute(api => api.NegativeRating(negativeRatingData));
        }

        public static async Task<BaseResponse> SendPositiveRating()
        {
            Shared.Networking.Bridge.INetworkErrorBridge<IFeedbackApi> feedbackApi = NetworkApi.Resolve<IFeedbackApi>();
            return await feedbackApi.Execute(api => api.PositiveRating(positiveRatingData));
        }
        #endregion
    }
}
