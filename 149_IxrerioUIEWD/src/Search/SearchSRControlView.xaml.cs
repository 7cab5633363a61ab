/*
 * Control whose Initialize sets the given view model as DataContext, feeding the XAML bindings; no
 * other logic.
 */
using Core.UI;
using Ixrerio.MP.EWD.ViewModel.Search;

namespace Ixrerio.UI.EWD.Search
{
    public partial class SearchSRControlView : ControlBase
    {
        public SearchSRControlView()
        {
            this.InitializeComponent();
        }

        public void Initialize(SearchSRControlViewModel viewModel)
        {
            this.DataContext = viewModel;
        }
    }
}
