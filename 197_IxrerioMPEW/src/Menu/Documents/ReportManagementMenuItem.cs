/*
 * Declares the report management entry under Documents, a leaf item with no children that stamps
 * its key, automation id and type onto the menu data and titles itself from REPORT_MANAGEMENT.
 */
using Ixrerio.Data.Res;
using Ixrerio.MP.Low.Menu;
using Ixrerio.MP.Low.Menu.MenuItemBases;

namespace Ixrerio.MP.EW.Menu.Documents
{
	public class ReportManagementMenuItem : EstimateMenuItemBase
	{
		private const string ResourceKey = "REPORT_MANAGEMENT";
		private const string AutomationId = "ReportManagementTab";

		public override void InitializeMenu() {}

		public ReportManagementMenuItem(MenuItemData data) : base(data.Update(AutomationId,ResourceKey,MenuItemType.ReportManagement))
		{
			HeaderTitle = RS.REPORT_MANAGEMENT;
		}
	}
}
