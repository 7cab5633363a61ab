/*
 * Defines the property-data child entry that ClaimInfoMenuItem adds when its parameters report
 * such data. It initializes on activation, is kept out of the sidebar, and sets a 32-unit top
 * margin in InitializeMenu.
 */
using System.Windows;
using Ixrerio.MP.Low.Menu;
using Ixrerio.MP.Low.Menu.MenuItemBases;

namespace Ixrerio.MP.EW.Menu.ClaimInfo
{
    public class ValbenixPropertyMenuItem : EstimateMenuItemBase
    {
        #region constants
        private const string ResourceKey = "PROP_INSIGHT";
        private const string AutomationId = "ValbenixPropertyTab";
        #endregion

        public override void InitializeMenu()
        {
            ControlMargin = new Thickness(0, 32, 0, 0);
        }

        public ValbenixPropertyMenuItem(MenuItemData data) : base(data.Update(AutomationId, ResourceKey, MenuItemType.ValbenixProperty, MenuItemInitType.OnActivated))
        {
            this.AllowInSidebar = false;
        }
    }
}
