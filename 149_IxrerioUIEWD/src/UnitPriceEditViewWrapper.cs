/*
 * An empty class that closes WindowBase over UnitPriceEditPresenter and UnitPriceModel.
 */
using Ixrerio.MP.EWD.Model;
using Ixrerio.MP.EWD.Presenter;

namespace Ixrerio.UI.EWD
{
	public class UnitPriceEditViewWrapper : Core.UI.WindowBase<UnitPriceEditPresenter, UnitPriceModel>
	{}
}
