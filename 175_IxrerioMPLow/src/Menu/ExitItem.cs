/*
 * Save-and-exit menu item, configured by updating the passed data with its automation id,
 * SAVE_AND_EXIT text, Exit type and image key; it offers no data context and builds no sub menu.
 */
using Core.Data.Res;
using Ixrerio.MP.Low.Menu.MenuItemBases;
using Ixrerio.MP.Low.Data;
using Ixrerio.MP.Low.Model;

namespace Ixrerio.MP.Low.Menu
{
	public class ExitItem : MenuItem
	{
		private const string ImageKey = "Vb";

		private const string AutomationId = "ExitButton";

		public override object GetDataContext()
		{
			return null;
		}

		public override void InitializeMenu()
		{
			// Do nothing for exit
		}

		public ExitItem(MenuItemData data)
			: base(data.Update(AutomationId, RS.SAVE_AND_EXIT, MenuItemType.Exit, MenuItemInitType.None, ImageKey, false))
		{
		}
	}
}
