/*
 * Forwards layout saving, loading and resetting for the inventory grid: each method casts the
 * hosted sub-tab to InventoryGridView and calls the matching method with the same EstimateUIDoc,
 * or does nothing when _subTab is null or holds some other view.
 */
namespace Ixrerio.UI.EWD.XactContents
{
    using Ixrerio.Data.ProjDoc;
    using Ixrerio.UI.EWD.XactContents.InventoryGrid;
    using Ixrerio.UI.Low;

    public class InventoryGridViewSubTab : XactContentsSubTabWrapper, ISaveLayout
    {
        #region Public Methods

        public void SaveLayout(EstimateUIDoc uiDoc)
        {
            // The as-cast yields null rather than throwing when the hosted view is of another
            // type.
            var inventoryGridView = this._subTab as InventoryGridView;
            if (inventoryGridView != null)
            {
                inventoryGridView.SaveLayout(uiDoc);
            }
        }

        public void LoadLayout(EstimateUIDoc uiDoc)
        {
            var inventoryGridView = this._subTab as InventoryGridView;
            if (inventoryGridView != null)
            {
                inventoryGridView.LoadLayout(uiDoc);
            }
        }

        public void ResetLayout(EstimateUIDoc uiDoc)
        {
            var inventoryGridView = this._subTab as InventoryGridView;
            if (inventoryGridView != null)
            {
                inventoryGridView.ResetLayout(uiDoc);
            }
        }

        #endregion Public Methods
    }
}
