/*
 * Defines the loss-recap menu entry with its fixed resource key, automation id and type. It
 * initializes on activation, adds nothing in InitializeMenu, and is kept out of the sidebar.
 */
using Ixrerio.MP.Low.Menu;
using Ixrerio.MP.Low.Menu.MenuItemBases;

namespace Ixrerio.MP.EW.Menu.ClaimInfo
{
    public class LossRecapMenuItem : EstimateMenuItemBase
    {
        #region constants
        private const string ResourceKey = "LOSS_RECAP";
        private const string AutomationId = "LossRecapTab";
        #endregion

        public override void InitializeMenu()
        {
        }

        public LossRecapMenuItem(MenuItemData data) : base(data.Update(AutomationId, ResourceKey, MenuItemType.LossRecap, MenuItemInitType.OnActivated))
        {
            this.AllowInSidebar = false;
        }
    }
}
