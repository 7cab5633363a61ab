/*
 * Binds the generic ClaimManagerView to the flood forms presenter, model and ClaimManagerType.
 */
using Ixrerio.MP.ClaimManager.Model;
using Ixrerio.MP.ClaimManager.Presenter;

namespace Ixrerio.UI.ClaimManager
{
    public class FloodFormsViewWrapper : ClaimManagerView<FloodFormsPresenter, FloodFormsModel, ClaimManagerType>
    {
    }
}
