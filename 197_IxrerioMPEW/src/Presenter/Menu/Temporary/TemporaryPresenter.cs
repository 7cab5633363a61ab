/*
 * Menu presenter that only passes its model and dashboard presenter to its base, adding no
 * behaviour.
 */
using Ixrerio.MP.Low.Menu;
using Ixrerio.MP.Low.Menu.MenuItemBases;

namespace Ixrerio.MP.EW.Presenter.Menu.Temporary
{
	public class TemporaryPresenter : MenuPresenterBase
	{
		public TemporaryPresenter(MenuModelBase model, DashboardPresenterBase dashboardPresenter)
		: base(model, dashboardPresenter) { }
	}
}
