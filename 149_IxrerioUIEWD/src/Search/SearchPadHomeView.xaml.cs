/*
 * Code-behind for a search pad view that keeps the view model passed to Initialize and sets it as
 * the DataContext for its bindings.
 */
using Ixrerio.MP.EWD.ViewModel.Search;

namespace Ixrerio.UI.EWD.Search
{
    public partial class SearchPadHomeView: Core.UI.ControlBase
    {
        SearchPadHomeViewModel _viewModel;

        public SearchPadHomeView()
        {
            InitializeComponent();
        }

        public void Initialize(SearchPadHomeViewModel viewModel)
        {
            _viewModel = viewModel;
            DataContext = _viewModel;
        }
    }
}
