/*
 * Shows the full search results. Initialize binds a view model to this control and passes its
 * refine view model, when present, to the embedded refine view. It then scrolls to the top-left
 * corner so each new result set starts at the origin. A static helper opens a URL in a web
 * browser.
 */
using System;
using Ixrerio.MP.EWD.ViewModel.Search;
using Core.UI;
using Core.Sys;
using Ixrerio.Data.Res;

namespace Ixrerio.UI.EWD.Search
{
    public partial class AutoSearchResultsView : ControlBase
    {
        private AutoSearchResultsViewModel _viewModel;

        public AutoSearchResultsView()
        {
            InitializeComponent();
        }

        public void Initialize([NotNull] AutoSearchResultsViewModel viewModel)
        {
            if (viewModel == null)
            {
                throw new ArgumentNullException("viewModel");
            }

            CleanUpViewModel();
            SetUpViewModel(viewModel);

            _scrollViewer.ScrollToVerticalOffset(0);
            _scrollViewer.ScrollToHorizontalOffset(0);
        }

        private void SetUpViewModel([NotNull] AutoSearchResultsViewModel viewModel)
        {
            // Without a refine view model, the embedded refine view keeps whatever it was last
            // given.
            if (viewModel.RefineViewModel != null)
            {
                _refineView.Initialize(viewModel.RefineViewModel);
            }

            DataContext = null;
            DataContext = viewModel;
            _viewModel = viewModel;
        }

        private void CleanUpViewModel()
        {
            if (_viewModel != null)
            {
                _viewModel = null;
            }
        }

        public static void ShowWebBrowser([NotNull] string url)
        {
            string error = string.Empty;
            // When the browser call fails, the error text it filled in is shown as a warning with
            // no parent window.
            if (WebBrowser.ShowWebBrowser(url, true, true, new System.Drawing.Rectangle(), ref error) == false)
            {
                MessageBoxOld.WarningNoParent(error);
            }
        }
    }
}
