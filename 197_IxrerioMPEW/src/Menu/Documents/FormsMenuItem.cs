/*
 * Declares the Forms entry under Documents, a leaf item with no children whose header comes from
 * the FORMS resource and whose identity is stamped onto the menu data.
 */
using Ixrerio.Data.Res;
using Ixrerio.MP.Low.Menu;
using Ixrerio.MP.Low.Menu.MenuItemBases;

namespace Ixrerio.MP.EW.Menu.Documents
{
	public class FormsMenuItem : EstimateMenuItemBase
	{
		private const string ResourceKey = "FORMS";
		private const string AutomationId = "FormsTab";

		public override void InitializeMenu()
		{
		}

		public FormsMenuItem(MenuItemData data) : base(data.Update(AutomationId,ResourceKey,MenuItemType.Forms))
		{
			HeaderTitle = RS.FORMS;
		}
	}
}
