using Telerik.Windows.Controls;
using Ixrerio.ClaimManager;
using Ixrerio.MP.ClaimManager.Building.Model;
using Ixrerio.MP.ClaimManager.Building.Presenter;
using Ixrerio.MP.ClaimManager.Presenter;
using Ixrerio.Proj;

namespace Ixrerio.ClaimManager.Building
{
    /// <summary>
    /// Non-generic closure of the base, since XAML roots cannot name generic types.
    /// </summary>
    public class FloodFormsAdminViewWrapper :
       ClaimManagerView<FloodFormsAdminPresenter, FloodFormsAdminModel, ClaimManagerType>
    {
    }
}
