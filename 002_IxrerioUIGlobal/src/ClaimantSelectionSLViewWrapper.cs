/*
 * Empty window subclass that binds the claimant selection presenter and model types.
 */
using Core.UI;
using Ixrerio.MP.Global.Model;
using Ixrerio.MP.Global.Presenter;

namespace Ixrerio.UI.Global
{
    public class ClaimantSelectionSLViewWrapper : WindowBase<ClaimantSelectionSLPresenter, ClaimantSelectionSLModel>
    {
    }
}
