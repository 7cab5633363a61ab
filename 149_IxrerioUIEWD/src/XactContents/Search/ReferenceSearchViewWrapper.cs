/*
 * Window base typed to the search reference list view model, with no members of its own.
 */
using Core.Sys.MVVM;
using Core.UI;
using Ixrerio.MP.EWD.ViewModel.Search;

namespace Ixrerio.UI.EWD.XactContents.Search
{
    public class ReferenceSearchViewWrapper : WindowBaseVM<ViewModelBaseEventArgs, SearchReferenceListControlViewModel>
    {
        public ReferenceSearchViewWrapper()
        {
        }
    }
}
