/*
 * Single page label for the estimate items screen. Its text has no space, unlike "Estimate Item"
 * in DesktopNavigationPage.EstimateItems, so the two are reported as different pages.
 */
namespace Core.Analytics.Windows.AnalyticsString.Estimate
{
    public class EstimateItemsPage : BaseDescription
    {
        #region Public methods

        public EstimateItemsPage(string page) : base(page)
        { }

        public EstimateItemsPage(IDeskAnalyticsString page1, IDeskAnalyticsString page2) : base(page1, page2)
        { }

        public EstimateItemsPage(IDeskAnalyticsString page1, string page2) : base(page1, page2)
        { }

        public static EstimateItemsPage EstimateItems = new("EstimateItems");

        #endregion
    }
}
