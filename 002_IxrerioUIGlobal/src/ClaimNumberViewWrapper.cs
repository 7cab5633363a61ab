/*
 * Empty window subclass that binds the claim-number presenter and model types.
 */
using Core.UI;
using Ixrerio.MP.Global.Presenter;
using Ixrerio.MP.Global.Model;

namespace Ixrerio.UI.Global
{
    public class ClaimNumberViewWrapper : WindowBase<ClaimNumberPresenter, ClaimNumberModel>
    {
    }
}
