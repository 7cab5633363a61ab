/*
 * Sets up two result lists from one searchable view model: general price-list results with images
 * hidden, and vendor items matching the general quote. Scroll-to-top is forwarded to both.
 */
using System.Windows;
using System.Windows.Controls;
using Core.Data;
using Core.Sys;
using Core.UI;
using Ixrerio.MP.EWD.ViewModel.Search;
using Ixrerio.MP.EWD.ViewModel.XactContents;
using Ixrerio.UI.EWD.Search;

namespace Ixrerio.UI.EWD.XactContents.Search {
    public partial class GeneralQuoteItemsView : ControlBase {

        private SearchableViewModelBase _viewModel;

        public GeneralQuoteItemsView() {
            InitializeComponent();
        }

        public void Initialize( [NotNull]SearchableViewModelBase viewModel ) {
            _viewModel = viewModel;
            DataContext = _viewModel;

            // Each list is null-checked, so a missing one is skipped rather than failing.
            if(_generalResults != null) {
                SearchPriceListItemsViewModel genItemsViewModel = _viewModel.GeneralResultsViewModel;
                // The image view is switched off before the list is initialized with this view
                // model.
                genItemsViewModel.ImageViewVisible = false;

                _generalResults.Initialize( genItemsViewModel );
            }
            
            if(_vendorResults != null) {
                _vendorResults.Initialize( _viewModel.GeneralQuoteMatchingVendorItemsResultsViewModel );
            }
        }

        /// <summary>
        /// Scroll to the top of the ContentsSearchResultsView lists (on result page change)
        /// </summary>
        public void ScrollToTop() {
            if(_generalResults != null) {
                _generalResults.ScrollToTop();
            }
            if(_vendorResults != null) {
                _vendorResults.ScrollToTop();
            }
        }
    }
}
