/*
 * Defines the ISO claim-search child entry that ClaimInfoMenuItem adds when its parameters report
 * ISO previous-loss data. It is built on activation and kept out of the sidebar.
 */
using Ixrerio.MP.Low.Menu;
using Ixrerio.MP.Low.Menu.MenuItemBases;

namespace Ixrerio.MP.EW.Menu.ClaimInfo
{
    public class ISOClaimSearchMenuItem : EstimateMenuItemBase
    {
        #region constants
        private const string ResourceKey = "PREV_LOSS_ISO_CLAIM_SEARCH";
        private const string AutomationId = "IsoClaimSearchTab";
        #endregion

        public override void InitializeMenu()
        {
        }

        public ISOClaimSearchMenuItem(MenuItemData data) : base(data.Update(AutomationId, ResourceKey, MenuItemType.IsoClaimSearch, MenuItemInitType.OnActivated))
        {
            this.AllowInSidebar = false;
        }
    }
}
