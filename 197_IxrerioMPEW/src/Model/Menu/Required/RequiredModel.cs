/*
 * Menu model for the required info item, adding nothing to its base.
 */
using Ixrerio.MP.EW.Menu.Required;
using Ixrerio.MP.Low.Menu;

namespace Ixrerio.MP.EW.Model.Menu.Required
{
	public class RequiredModel : MenuModelBase
	{
		public RequiredModel(RequiredMenuItem menuItem) : base(menuItem) { }
	}
}
