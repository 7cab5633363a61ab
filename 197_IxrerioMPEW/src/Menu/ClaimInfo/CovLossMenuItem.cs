/*
 * Defines the coverage/loss child entry of the claim-info menu with a fixed key, automation id and
 * type. It is activated on demand, hidden from the sidebar, and given a 32-unit top margin.
 */
using System.Windows;
using Ixrerio.MP.Low.Menu;
using Ixrerio.MP.Low.Menu.MenuItemBases;

namespace Ixrerio.MP.EW.Menu.ClaimInfo
{
    public class CovLossMenuItem : EstimateMenuItemBase
    {
        #region constants
        private const string ResourceKey = "COVERAGE_LOSS";
        private const string AutomationId = "CovLossTab";
        #endregion

        public override void InitializeMenu()
        {
            ControlMargin = new Thickness(0, 32, 0, 0);
        }

        public CovLossMenuItem(MenuItemData data) : base(data.Update(AutomationId, ResourceKey, MenuItemType.CovLoss, MenuItemInitType.OnActivated))
        {
            this.AllowInSidebar = false;
        }
    }
}
