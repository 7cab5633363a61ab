/*
 * Closes the generic ClaimManagerView base over the flood forms admin presenter, model and
 * ClaimManagerType, adding no members of its own.
 */
using Telerik.Windows.Controls;
using Ixrerio.ClaimManager;
using Ixrerio.MP.ClaimManager.Presenter;
using Ixrerio.MP.ClaimManager.Model;
using Ixrerio.UI.ClaimManager;

namespace Ixrerio.ClaimManager.Building
{
    public class FloodFormsAdminViewWrapper :
       ClaimManagerView<FloodFormsAdminPresenter, FloodFormsAdminModel, ClaimManagerType>
    {
    }
}
