/*
 * Page labels for each stage of the login flow, from signing in and choosing an instance or
 * profile through syncing, updates and completion. The private single-text constructor restricts
 * plain pages to this list. ToString returns Value, so an instance can be used directly in string
 * formatting or logs.
 */
namespace Core.Analytics.Windows.AnalyticsString.Login
{
    public class LoginNavigationPage : BaseDescription
    {
        private LoginNavigationPage(string page) : base(page)
        { }

        /// <summary>
        /// Builds the " : " text itself instead of calling the two-label base constructor; the
        /// result is the same, e.g. Syncing and Complete give "Syncing : Complete". Either part may
        /// be any IDeskAnalyticsString.
        /// </summary>
        public LoginNavigationPage(IDeskAnalyticsString page1, IDeskAnalyticsString page2) : base($"{page1.Value} : {page2.Value}")
        { }
        
        public static LoginNavigationPage LoggingIn => new ("Logging In");
        public static LoginNavigationPage DontSeeInstance => new ("Don't See Instance");
        public static LoginNavigationPage DontSeeProfile => new ("Don't See Profile");
        public static LoginNavigationPage ChoosingInstance => new ("Choosing Instance");
        public static LoginNavigationPage ChoosingProfile => new ("Choosing Profile");
        public static LoginNavigationPage Syncing => new ("Syncing");
        public static LoginNavigationPage ForcedUpdate => new ("Forced Update");
        public static LoginNavigationPage DownloadingUpdate => new ("Downloading Update");
        public static LoginNavigationPage MigrationNotice => new ("Migration Notice");
        public static LoginNavigationPage Complete => new ("Complete");
        public static LoginNavigationPage CreateInstance => new ("Create Instance");
        public static LoginNavigationPage CheckingInstanceStatus => new ("Checking Instance Status");
        public static LoginNavigationPage MultiUserUninstallSync => new ("MultiUser Uninstall Sync");
        public static LoginNavigationPage CompanyInstances => new ("Company Instances");
        public static LoginNavigationPage SingleSignOn => new ("Single Sign On");
        /// <summary>
        /// Reported as "Proxy Prompt", not the member name.
        /// </summary>
        public static LoginNavigationPage EnterProxyCredentials => new ("Proxy Prompt");
        public static LoginNavigationPage ItemHierarchy => new ("Item Hierarchy");

        public override string ToString() => Value;
    }
}
