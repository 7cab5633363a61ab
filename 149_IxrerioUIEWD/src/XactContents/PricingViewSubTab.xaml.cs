/*
 * Relays layout save, load and reset calls for the pricing sub-tab to the hosted PricingView with
 * the given EstimateUIDoc; if the hosted sub-tab is not a PricingView, or is not yet set, nothing
 * happens.
 */
namespace Ixrerio.UI.EWD.XactContents
{
    using Core.Sys;
    using Ixrerio.Data.ProjDoc;
    using Ixrerio.UI.Low;

    public class PricingViewSubTab : XactContentsSubTabWrapper, ISaveLayout
    {
        #region Public Methods

        /// <summary>
        /// uiDoc is marked as possibly null and goes through unchecked.
        /// </summary>
        public void SaveLayout([CanBeNull] EstimateUIDoc uiDoc)
        {
            var pricingView = this._subTab as PricingView;
            if (pricingView != null)
            {
                pricingView.SaveLayout(uiDoc);
            }
        }

        public void LoadLayout(EstimateUIDoc uiDoc)
        {
            var pricingView = this._subTab as PricingView;
            if (pricingView != null)
            {
                pricingView.LoadLayout(uiDoc);
            }
        }

        public void ResetLayout(EstimateUIDoc uiDoc)
        {
            var pricingView = this._subTab as PricingView;
            if (pricingView != null)
            {
                pricingView.ResetLayout(uiDoc);
            }
        }

        #endregion Public Methods
    }
}
