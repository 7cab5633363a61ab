/*
 * Declares a window wrapper that pairs the base window with DistributeClaimViewModel and adds no
 * members.
 */
using System.Windows;
using System.Windows.Controls;
using Core.Sys;
using Core.Sys.MVVM;
using Core.UI;
using Telerik.Windows.Controls;
using Ixrerio.MP.EWD.ViewModel.XactContents;
using Ixrerio.Data.Res;

namespace Ixrerio.UI.EWD
{
    public class DistrubuteClaimWrapper : WindowBaseVM<ViewModelBaseEventArgs, DistributeClaimViewModel>
    {
        
    }
}
