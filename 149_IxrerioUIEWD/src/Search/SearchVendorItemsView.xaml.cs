/*
 * Control that keeps the given vendor-items view model and sets it as DataContext; bindings have
 * no data until Initialize runs.
 */
using Core.Sys;
using Core.UI;
using Ixrerio.MP.EWD.ViewModel.Search;

namespace Ixrerio.UI.EWD.Search
{
    public partial class SearchVendorItemsView : ControlBase
    {
        [NotNull]
        private SearchVendorItemsViewModel _viewModel;

        public SearchVendorItemsView()
        {
            this.InitializeComponent();
        }

        public void Initialize([NotNull] SearchVendorItemsViewModel viewModel)
        {
            this._viewModel = viewModel;
            this.DataContext = this._viewModel;
        }
    }
}
