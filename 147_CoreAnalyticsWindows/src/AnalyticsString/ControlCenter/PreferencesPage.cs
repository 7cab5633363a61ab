/*
 * Page labels for the Preferences screens, including one composed from two others.
 */
namespace Core.Analytics.Windows.AnalyticsString.ControlCenter
{
    public class PreferencesPage : BaseDescription
    {
        #region Public methods

        public PreferencesPage(string page) : base(page)
        { }

        public PreferencesPage(IDeskAnalyticsString page1, IDeskAnalyticsString page2) : base(page1, page2)
        { }

        public PreferencesPage(IDeskAnalyticsString page1, string page2) : base(page1, page2)
        { }

        public static PreferencesPage Preferences = new("Preferences");

        public static PreferencesPage Pricing = new("Pricing");

        /// <summary>
        /// Static fields initialize in textual order, so this line must stay below Preferences and
        /// Pricing; moved above them, page1 would be null and type initialization would throw. Its
        /// Value is "Preferences : Pricing".
        /// </summary>
        public static PreferencesPage PreferencesPricing = new (Preferences, Pricing);

        #endregion
    }
}
