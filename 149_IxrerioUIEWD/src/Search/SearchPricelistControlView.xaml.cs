/*
 * Binds the price list search controls to their view model. Clicking search and releasing a key in
 * the suggestion box both run the price list search, and closing the filter drop-down applies the
 * chosen filter items. When the view model asks for the filter, a window is built around the given
 * presenter.
 */
using Ixrerio.MP.EWD.ViewModel.Search;
using Core.UI;
using Ixrerio.UI.Global;

namespace Ixrerio.UI.EWD.Search
{
    public partial class SearchPricelistControlView : ControlBase
    {        
        private SearchPriceListControlViewModel _viewModel;

        public SearchPricelistControlView()
        {
            InitializeComponent();
        }

        public void Initialize(SearchPriceListControlViewModel viewModel)
        {
            _viewModel = viewModel;
            _viewModel.ShowPriceListFilterSL += ShowPriceListFilterSL;

            DataContext = _viewModel;
        }

        private void ShowPriceListFilterSL(MP.Global.Presenter.PriceListFilterSLPresenter presenter)
        {
            var priceListFilterSLView = new PriceListFilterSLView();
            priceListFilterSLView.Initialize(presenter);
            // ShowDialog is modal, so this handler does not return until the filter window closes.
            priceListFilterSLView.ShowDialog();
        }

        private void Search_Click(object sender, System.Windows.RoutedEventArgs e)
        {
            _autoSuggestBox.StopTimer();
            _viewModel.PerformPLSearch();
        }        

        private void _filterSelection_DropDownClosed(object sender, System.Windows.RoutedEventArgs e)
        {
            _viewModel.SetFilterFromFilterItems();
        }

        private void _autoSuggestBox_KeyUp(object sender, System.EventArgs e)
        {
            _viewModel.PerformPLSearch();
        }
    }
}
