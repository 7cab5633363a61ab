/*
 * Code-behind for a price list search view that connects a view model to itself, to a nested
 * results view and to an item image view. Initialize first removes the RefreshItemImage
 * subscription of any earlier view model, then subscribes the new one, so a replaced view model no
 * longer drives the image view. Each presenter the event raises reinitializes the image view.
 */
using System;
using Telerik.Windows.Controls;
using Ixrerio.Busi.Search;
using Ixrerio.MP.EWD.Presenter;
using Ixrerio.UI.EWD;

namespace Ixrerio.UI.EWD.Search
{
    public partial class SearchPriceListItemsView: Core.UI.ControlBase
    {
        private MP.EWD.ViewModel.Search.SearchPriceListItemsViewModel _viewModel;

        public SearchPriceListItemsView()
        {
            InitializeComponent();
            // A local null stops the image view from inheriting this control's DataContext before
            // any presenter arrives.
            _itemImageView.DataContext = null;
        }

        public void Initialize([Core.Sys.NotNull] MP.EWD.ViewModel.Search.SearchPriceListItemsViewModel viewModel)
        {
            if (viewModel == null)
            {
                throw new ArgumentNullException("viewModel");
            }

            // Unsubscribing before subscribing keeps the handler from being attached twice when
            // Initialize is called again.
            CleanUpViewModel();
            SetUpViewModel(viewModel);
        }

        void SetUpViewModel([Core.Sys.NotNull] MP.EWD.ViewModel.Search.SearchPriceListItemsViewModel viewModel)
        {
            viewModel.RefreshItemImage += RefreshItemImage;
            _resultsView.Initialize(viewModel.PriceListSearchResultsViewModel);
            // Clearing first forces the bindings to refresh, even when the same view model
            // instance is passed again.
            DataContext = null;
            DataContext = viewModel;
            _viewModel = viewModel;
        }

        public override void CleanUpControl()
        {
            base.CleanUpControl();

            if (_itemImageView != null)
            {
                _itemImageView.CleanUpControl();
            }
        }

        void CleanUpViewModel()
        {
            if (_viewModel != null)
            {
                _viewModel.RefreshItemImage -= RefreshItemImage;
                _viewModel = null;
            }
        }

        /// <summary>
        /// Called by the view model's RefreshItemImage event with the presenter to show.
        /// </summary>
        void RefreshItemImage(ItemImagePresenter presenter)
        {
            _itemImageView.Initialize(presenter);
        }

        public void ScrollToTop()
        {
            if (_resultsView != null)
            {
                _resultsView.ScrollToTop();
            }
        }
    }
}
