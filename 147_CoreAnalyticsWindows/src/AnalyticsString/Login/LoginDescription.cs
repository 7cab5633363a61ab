/*
 * Feature and timing labels for the login, sign-on, sync and update steps. Members written with =>
 * build a new instance on each read, while those written with = are fields created once. Reference
 * comparisons therefore behave differently for the two kinds, so compare Value instead.
 */
namespace Core.Analytics.Windows.AnalyticsString.Login
{
    public class LoginDescription : BaseDescription
    {
        #region Public methods

        public LoginDescription(string page) : base(page)
        { }
        /// <summary>
        /// The reported text, "Last Deauthentication Time", differs from the member name.
        /// </summary>
        public static LoginDescription TimeSinceLastDeauthentication => new("Last Deauthentication Time");
        /// <summary>
        /// Same text as DesktopNavigationPage.LicenseAgreement, so a feature event and a page view
        /// can carry identical strings.
        /// </summary>
        public static LoginDescription LicenseAgreement => new("License Agreement");
        public static LoginDescription PrivacyAgreement => new("Privacy Agreement");
        public static LoginDescription NextClicked => new("Next Clicked");
        public static LoginDescription BackClicked = new("Back Clicked");
        public static LoginDescription EasterEggToggled => new("Easter Egg Toggled");
        public static LoginDescription CloseAppClicked => new("Close App clicked");
        public static LoginDescription OfflineLogin => new("Offline Login");
        public static LoginDescription EmbeddedSsoLogin = new("Embedded SSO Login");
        public static LoginDescription LostInstanceAccess => new("Lost instance access");
        /// <summary>
        /// Reported as the short "No Profiles", not the longer member name.
        /// </summary>
        public static LoginDescription NoProfilesAssociatedWithInstance => new("No Profiles");
        public static LoginDescription SyncToCloudBeforeUninstallSkipped = new("Skipped Sync to Cloud before uninstall");
        public static LoginDescription GetAcr => new("Get Acr");
        public static LoginDescription UserIsFederated => new("Federated User");
        public static LoginDescription UserNotFederated => new("Non Federated User");
        public static LoginDescription SyncUserRec = new("Sync User Rec");
        public static LoginDescription SyncHelpFile = new("Sync Help File");
        public static LoginDescription LoginSyncSkipped = new("Login Sync Skipped");
        public static LoginDescription TimeToLogin => new("Login to Services");
        public static LoginDescription SystemTimeSsoError => new("SSO SystemTime error");
        /// <summary>
        /// Reported as "SSO Wrong user after login"; the text carries the SSO prefix that the
        /// member name lacks.
        /// </summary>
        public static LoginDescription WrongUser => new("SSO Wrong user after login");
        public static LoginDescription DiskWriteError => new("Unable to save to filesystem");
        public static LoginDescription SSOLoginDefaultBrowser = new("SSO Login Default Browser");
        public static LoginDescription DesktopUpdateDownloadAttempted => new("DesktopUpdate download");
        public static LoginDescription CreateInstanceAttempted = new("Instance creation was attempted");
        public static LoginDescription RetrySyncClicked = new("Retry Sync Clicked");
        public static LoginDescription RetrySyncDialogClicked = new("Retry Sync Dialog Clicked");
        #endregion
    }
}
