/*
 * Feature descriptions for the estimate items screen.
 */
namespace Core.Analytics.Windows.AnalyticsString.Estimate
{
    public class EstimateItemsDescription : BaseDescription
    {
        #region Public methods

        public EstimateItemsDescription(string page) : base(page)
        { }

        public EstimateItemsDescription(IDeskAnalyticsString page1, IDeskAnalyticsString page2) : base(page1, page2)
        { }

        public EstimateItemsDescription(IDeskAnalyticsString page1, string page2) : base(page1, page2)
        { }

        public static EstimateItemsDescription MacroAdded = new("Macro Added");

        /// <summary>
        /// Macro can serve as the first part of a composed label, e.g. new
        /// EstimateItemsDescription(Macro, "X") gives "Macro : X", while MacroAdded stands alone.
        /// </summary>
        public static EstimateItemsDescription Macro = new("Macro");

        #endregion
    }
}
