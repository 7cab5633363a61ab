/*
 * Shows the refine panel of the search results. Initialize, which the parent results view calls,
 * gives the view model this control's Dispatcher and binds it to LayoutRoot instead of the whole
 * control.
 */
using System;
using Ixrerio.MP.EWD.ViewModel.Search;
using Core.UI;
using Core.Sys;

namespace Ixrerio.UI.EWD.Search
{
    public partial class AutoSearchResultsRefineView : ControlBase
    {
        private AutoSearchResultsRefineViewModel _viewModel;

        public AutoSearchResultsRefineView() 
        {
            InitializeComponent();
        }

        public void Initialize(AutoSearchResultsRefineViewModel viewModel)
        {
            if (viewModel == null)
            {
                throw new ArgumentNullException("viewModel");
            }

            CleanUpViewModel();
            SetUpViewModel(viewModel);
        }

        private void SetUpViewModel([NotNull] AutoSearchResultsRefineViewModel viewModel)
        {
            _viewModel = viewModel;
            _viewModel.UIDispatcher = Dispatcher;

            // Resetting to null first makes even an identical view model change the DataContext
            // and refresh the bindings.
            LayoutRoot.DataContext = null;
            LayoutRoot.DataContext = viewModel;
        }

        private void CleanUpViewModel()
        {
            if (_viewModel != null)
            {
                _viewModel = null;
            }
        }
    }
}
