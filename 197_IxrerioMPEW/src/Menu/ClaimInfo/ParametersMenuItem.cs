/*
 * Defines the Parameters child entry, which ClaimInfoMenuItem always creates and then hands to its
 * removal check. It initializes on activation, stays out of the sidebar and gets a 32-unit top
 * margin.
 */
using System.Windows;
using Ixrerio.MP.Low.Menu;
using Ixrerio.MP.Low.Menu.MenuItemBases;

namespace Ixrerio.MP.EW.Menu.ClaimInfo
{
    public class ParametersMenuItem : EstimateMenuItemBase
    {
        #region constants
        private const string ResourceKey = "PROJ_UI_NAVIGATOR_PARAM";
        private const string AutomationId = "ParametersTab";
        #endregion

        public override void InitializeMenu()
        {
            ControlMargin = new Thickness(0, 32, 0, 0);
        }

        public ParametersMenuItem(MenuItemData data) : base(data.Update(AutomationId, ResourceKey, MenuItemType.Parameters, MenuItemInitType.OnActivated))
        {
            this.AllowInSidebar = false;
        }
    }
}
