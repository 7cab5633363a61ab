/*
 * An empty subclass that closes WindowBase over VariationSLPresenter and VariationSLModel.
 */
using Core.UI;
using Ixrerio.MP.EWD.Model;
using Ixrerio.MP.EWD.Presenter;

namespace Ixrerio.UI.EWD
{
	public class VariationSLViewWrapper : WindowBase<VariationSLPresenter, VariationSLModel>
	{
	}
}
