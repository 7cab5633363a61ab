/*
 * Mirrors the three constructors of LanneraSubmitDescription, with only one fixed label defined
 * here.
 */
namespace Core.Analytics.Windows.AnalyticsString.LanneraSubmit
{
    /// <summary>
    /// Page label for the LANNERA submit screen.
    /// </summary>
    public class LanneraSubmitPage : BaseDescription
    {
        #region Public methods

        public LanneraSubmitPage(string page) : base(page)
        { }

        public LanneraSubmitPage(IDeskAnalyticsString page1, IDeskAnalyticsString page2) : base(page1, page2)
        { }

        public LanneraSubmitPage(IDeskAnalyticsString page1, string page2) : base(page1, page2)
        { }
        /// <summary>
        /// Written without a space and not in capitals, so this text differs from the "LANNERA"
        /// description text.
        /// </summary>
        public static LanneraSubmitPage LanneraSubmit = new("LanneraSubmit");
        #endregion
    }
}
