/*
 * Binds the window base to DistributeClaimViewModel; it adds no members.
 */
using Core.Sys.MVVM;
using Core.UI;
using Ixrerio.MP.EWD.ViewModel.XactContents;

namespace Ixrerio.UI.EWD
{
    public class DivideClaimWrapper : WindowBaseVM<ViewModelBaseEventArgs, DistributeClaimViewModel>
    {
    }
}
