/*
 * Feature labels for the LANNERA submission flow; the page label itself is in LanneraSubmitPage.
 */
namespace Core.Analytics.Windows.AnalyticsString.LanneraSubmit
{
    /// <summary>
    /// Labels for LANNERA submission features. The two-part constructors produce the form "Page :
    /// detail".
    /// </summary>
    public class LanneraSubmitDescription : BaseDescription
    {
        #region Public methods

        public LanneraSubmitDescription(string page) : base(page)
        { }

        public LanneraSubmitDescription(IDeskAnalyticsString page1, IDeskAnalyticsString page2) : base(page1, page2)
        { }

        public LanneraSubmitDescription(IDeskAnalyticsString page1, string page2) : base(page1, page2)
        { }
        /// <summary>
        /// Both fixed events spell the name in capitals, unlike the page label "LanneraSubmit".
        /// </summary>
        public static LanneraSubmitDescription LanneraRequestSubmitted = new("LANNERA request submitted");
        public static LanneraSubmitDescription LanneraFormPrinted = new("LANNERA form printed");

        /// <summary>
        /// Can act as the first part of a composed label, e.g. new
        /// LanneraSubmitDescription(Lannera, "Sent") gives "LANNERA : Sent".
        /// </summary>
        public static LanneraSubmitDescription Lannera = new("LANNERA");


        #endregion
    }
}
