/*
 * Declares the Reports entry under Documents, a leaf item titled from the REPORTS resource, with
 * caching turned off.
 */
using Ixrerio.Data.Res;
using Ixrerio.MP.Low.Menu;
using Ixrerio.MP.Low.Menu.MenuItemBases;
using System.Windows;

namespace Ixrerio.MP.EW.Menu.Documents
{
	public class ReportsMenuItem : EstimateMenuItemBase
	{
		private const string ResourceKey = "REPORTS";
		private const string AutomationId = "ReportsTab";

		public override void InitializeMenu()
		{

			// The margin is set when the menu is initialized, not in the constructor; the
			// Thickness order is left, top, right, bottom, so only the top gets 32.
			ControlMargin = new Thickness(0, 32, 0, 0);
		}

		public ReportsMenuItem(MenuItemData data) : base(data.Update(AutomationId, ResourceKey, MenuItemType.Reports))
		{
			HeaderTitle =  RS.REPORTS;
			AllowCaching = false;
		}
	}
}
