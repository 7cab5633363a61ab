/*
 * Menu model that accepts any menu item and adds nothing to its base.
 */
using Ixrerio.MP.Low.Menu;
using Ixrerio.MP.Low.Menu.MenuItemBases;

namespace Ixrerio.MP.EW.Model.Menu.Temporary
{
	public class TemporaryModel : MenuModelBase
	{
		public TemporaryModel(MenuItem menuItem) : base(menuItem) { }
	}
}
