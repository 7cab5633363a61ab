/*
 * Feature descriptions for the Preferences area; the two-part constructors reuse BaseDescription's
 * "first : second" joining.
 */
namespace Core.Analytics.Windows.AnalyticsString.ControlCenter
{
    public class PreferencesDescription : BaseDescription
    {
        #region Public methods

        public PreferencesDescription(string page) : base(page)
        { }

        public PreferencesDescription(IDeskAnalyticsString page1, IDeskAnalyticsString page2) : base(page1, page2)
        { }

        public PreferencesDescription(IDeskAnalyticsString page1, string page2) : base(page1, page2)
        { }
        /// <summary>
        /// Created once as a field; holds the plain text LoadTime with no page prefix.
        /// </summary>
        public static PreferencesDescription LoadTime = new("LoadTime");
        #endregion
    }
}
