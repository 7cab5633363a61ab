/*
 * Labels for report features. Report, Culture and Name can be joined, e.g. new
 * ReportDescription(Report, Culture) gives "Report : Culture".
 */
namespace Core.Analytics.Windows.AnalyticsString.Estimate
{
    public class ReportDescription : BaseDescription
    {
        #region Public methods

        public ReportDescription(string page) : base(page)
        { }

        public ReportDescription(IDeskAnalyticsString page1, IDeskAnalyticsString page2) : base(page1, page2)
        { }

        public static ReportDescription Report = new("Report");

        public static ReportDescription Culture = new("Culture");

        public static ReportDescription Name = new("Name");

        #endregion
    }
}
