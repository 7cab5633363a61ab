/*
 * Names the desktop screens recorded as page views; DesktopAnalytics.LogPageNavigation sends a
 * page's Value as the screen name. The private constructor restricts single pages to the fixed
 * list here, while the public constructor lets callers nest one page under another.
 */
namespace Core.Analytics.Windows.AnalyticsString
{
    public class DesktopNavigationPage : BaseDescription
    {
        private DesktopNavigationPage(string page) : base(page)
        { }

        /// <summary>
        /// Accepts only two existing pages and joins them with " : ", e.g. NewProject and Photos
        /// give "New Project : Photos".
        /// </summary>
        public DesktopNavigationPage(DesktopNavigationPage page, DesktopNavigationPage page2) : base(page, page2)
        { }
        public static DesktopNavigationPage LicenseAgreement => new("License Agreement");
        public static DesktopNavigationPage Login => new("Login");
        public static DesktopNavigationPage LoginReauthentication => new("Login - Reauthentication");
        public static DesktopNavigationPage NewProject => new("New Project");
        public static DesktopNavigationPage GlobalSync => new("Global Sync");
        public static DesktopNavigationPage ProfileSync => new("Profile Sync");
        public static DesktopNavigationPage LocalProjectList => new("Local Project List");
        public static DesktopNavigationPage CloudList => new("Cloud List");
        public static DesktopNavigationPage RequiredInfo => new("Required Info");
        public static DesktopNavigationPage Photos => new("Photos");
        public static DesktopNavigationPage HelpPage => new("Help");
        public static DesktopNavigationPage ControlCenterTools => new("Control Center Tools");
        public static DesktopNavigationPage TypeOfLoss => new("Type of Loss");
        public static DesktopNavigationPage EstimateItems => new("Estimate Item");
        /// <summary>
        /// These last four entries already contain " : " in their text, so they read like composed
        /// pages but are single fixed labels.
        /// </summary>
        public static DesktopNavigationPage XactContentsInventory => new("XactContents : Inventory");
        public static DesktopNavigationPage XactContentsInterview => new("XactContents : Interview");
        public static DesktopNavigationPage XactContentsPricing => new("XactContents : Pricing");
        public static DesktopNavigationPage XactContentsCatSel => new("XactContents : Cat/Sel");
    }
}
