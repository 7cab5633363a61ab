/*
 * Feature descriptions for pricing settings; a page and a free-text detail can be combined through
 * the constructor that takes a string.
 */
namespace Core.Analytics.Windows.AnalyticsString.ControlCenter
{
    public class PricingDescriptions : BaseDescription
    {
        #region Public methods

        public PricingDescriptions(string page) : base(page)
        { }

        public PricingDescriptions(IDeskAnalyticsString page1, IDeskAnalyticsString page2) : base(page1, page2)
        { }

        public PricingDescriptions(IDeskAnalyticsString page1, string desc) : base(page1, desc)
        { }

        /// <summary>
        /// The abbreviated text is what gets reported, so any change here alters the logged string.
        /// </summary>
        public static PricingDescriptions ContentsOriginalDescriptionOnNewLineToggled = new("Contents orig. desc. as new line toggled");

        #endregion
    }
}
