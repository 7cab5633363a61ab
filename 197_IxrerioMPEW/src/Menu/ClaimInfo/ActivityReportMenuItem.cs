/*
 * Defines the Activity Report child entry of the claim-info menu. It has a fixed resource key,
 * automation id and item type, is built when first activated, and is kept out of the sidebar.
 */
using Ixrerio.MP.Low.Menu;
using Ixrerio.MP.Low.Menu.MenuItemBases;

namespace Ixrerio.MP.EW.Menu.ClaimInfo
{
    public class ActivityReportMenuItem : EstimateMenuItemBase
    {
        #region constants
        private const string ResourceKey = "ACTIVITY_DIARY";
        private const string AutomationId = "ActivityDiaryTab";
        #endregion

        public override void InitializeMenu()
        {
        }

        public ActivityReportMenuItem(MenuItemData data) : base(data.Update(AutomationId, ResourceKey, MenuItemType.ActivityReport, MenuItemInitType.OnActivated))
        {
            this.AllowInSidebar = false;
        }
    }
}
