/*
 * Closes the claim-manager view base over the loss recap presenter, the model and
 * ClaimManagerType.
 */
using System.Windows;
using System.Windows.Controls;
using Ixrerio.Data.Res;
using Ixrerio.MP.ClaimManager.Model;
using Ixrerio.MP.ClaimManager.Presenter;

namespace Ixrerio.UI.ClaimManager
{
    public class LossRecapViewWrapper : ClaimManagerView<LossRecapPresenter, LossRecapModel, ClaimManagerType>
    {
    }
}
