using Ixrerio.MP.Low.Menu;

namespace Ixrerio.MP.EW.Presenter.Menu
{
	/// <summary>
	/// Really just exists to create a distinction between different presenters in code, IMO.
	/// </summary>
	public class EstimateDashboardPresenter : DashboardPresenterBase
	{
		//No methods and nothing to do
	}
}
