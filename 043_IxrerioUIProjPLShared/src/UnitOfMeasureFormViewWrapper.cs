using Core.UI;
using Ixrerio.MP.CovLoss.Presenter;
using Ixrerio.MP.CovLoss.Model;

namespace Ixrerio.UI.ProjPLShared
{
	/// <summary>
	/// UnitOfMeasureFormViewWrapper
	/// </summary>
    public class UnitOfMeasureFormViewWrapper : WindowBase<UnitOfMeasureFormPresenter, UnitOfMeasureFormModel> { }
}
