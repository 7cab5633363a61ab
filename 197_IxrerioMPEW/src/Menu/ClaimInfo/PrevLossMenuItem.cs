/*
 * Defines the previous-loss child entry that ClaimInfoMenuItem adds when its parameters flag a
 * previous loss. It uses fixed keys, initializes on activation and stays out of the sidebar.
 */
using Ixrerio.MP.Low.Menu;
using Ixrerio.MP.Low.Menu.MenuItemBases;

namespace Ixrerio.MP.EW.Menu.ClaimInfo
{
    public class PrevLossMenuItem : EstimateMenuItemBase
    {
        #region constants
        private const string ResourceKey = "PREV_LOSS";
        private const string AutomationId = "PrevLossTab";
        #endregion

        public override void InitializeMenu()
        {
        }

        public PrevLossMenuItem(MenuItemData data) : base(data.Update(AutomationId, ResourceKey, MenuItemType.PrevLoss, MenuItemInitType.OnActivated))
        {
            this.AllowInSidebar = false;
        }
    }
}
