using Core.UI;
using Ixrerio.MP.CovLoss.Presenter;
using Ixrerio.MP.CovLoss.Model;

namespace Ixrerio.UI.ProjPLShared
{
	/// <summary>
	/// UnitOfMeasureSLViewWrapper
	/// </summary>
    public class UnitOfMeasureSLViewWrapper : WindowBase<UnitOfMeasureSLPresenter, UnitOfMeasureSLModel> { }
}
