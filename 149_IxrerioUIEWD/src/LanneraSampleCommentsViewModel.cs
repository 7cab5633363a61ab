/*
 * An empty view model type that parameterizes the sample comments window.
 */
using Core.Sys;
using Core.Sys.MVVM;

namespace Ixrerio.UI.EWD
{
    public class LanneraSampleCommentsViewModel : ViewModelBase<ViewModelBaseEventArgs>
    {
        
    }
}
