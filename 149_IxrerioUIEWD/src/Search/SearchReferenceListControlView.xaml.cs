/*
 * Hosts a reference list view model and opens a modeless reference search window whenever the
 * model raises OpenReferenceSearch. Any earlier window is closed first, so at most one stays open.
 * That window's Closing is forwarded as RefSearchWindowClosing. When loading finishes, AfterLoad
 * hides or restores the structural and contents columns. Initialize may be called again with a new
 * model, which detaches the old one first; CleanUpControl undoes the subscriptions.
 */
using System;
using System.Windows;
using Core.Sys;
using Core.UI;
using Ixrerio.MP.EWD.Presenter.Search;
using Ixrerio.MP.EWD.ViewModel.Search;

namespace Ixrerio.UI.EWD.Search
{
    public partial class SearchReferenceListControlView : ControlBase
    {
        private SearchReferenceListControlViewModel _viewModel;
        private SearchReferenceControlView _currentRefSearchControlView;
        /// <summary>
        /// Widths from the XAML, saved in the constructor so AfterLoad can restore a column it
        /// earlier set to zero.
        /// </summary>
        private GridLength _structuralColumnWidth;
        private GridLength _contentsColumnWidth;

        public SearchReferenceListControlView()
        {
            this.InitializeComponent();
            this._structuralColumnWidth = this.StructuralColumn.Width;
            this._contentsColumnWidth = this.ContentsColumn.Width;
        }

        public void Initialize([NotNull] SearchReferenceListControlViewModel viewModel)
        {
            // Precondition: a null model throws ArgumentNullException before any state changes.
            if (viewModel == null)
                throw new ArgumentNullException("viewModel");

            this.Unloaded += new RoutedEventHandler(ControlUnloaded);
            // Detaches the old model before attaching the new one, so the old model's events no
            // longer reach this control.
            CleanUpViewModel();
            SetUpViewModel(viewModel);
            // Resets the scroll position to the top left for the newly shown list.
            _scrollViewer.ScrollToVerticalOffset(0);
            _scrollViewer.ScrollToHorizontalOffset(0);
        }

        public override void CleanUpControl()
        {
            this.Unloaded -= new RoutedEventHandler(ControlUnloaded);
            if (this._currentRefSearchControlView != null)
                this._currentRefSearchControlView.Closing -= new System.ComponentModel.CancelEventHandler(OnRefSearchWindowClosing);

            CleanUpViewModel();
            base.CleanUpControl();
        }

        private void SetUpViewModel([NotNull] SearchReferenceListControlViewModel viewModel)
        {
            this._viewModel = viewModel;
            this._viewModel.OpenReferenceSearch += OnOpenReferenceSearch;
            this._viewModel.LoadDataComplete += AfterLoad;

            // A model that is not busy gets its column widths applied now instead of only on
            // LoadDataComplete.
            if (!this._viewModel.IsBusy)
                AfterLoad();

            // Clearing to null first makes the bindings re-evaluate even when the same model
            // instance is set again.
            this.DataContext = null;
            this.DataContext = this._viewModel;
        }

        private void CleanUpViewModel()
        {
            if (this._viewModel != null)
            {
                this._viewModel.OpenReferenceSearch -= OnOpenReferenceSearch;
                this._viewModel.LoadDataComplete -= AfterLoad;
                this._viewModel = null;
            }
        }

        private void OnOpenReferenceSearch(SearchReferenceControlPresenter presenter)
        {
            // Closing the old window raises its Closing event, so RefSearchWindowClosing is raised
            // for the replaced window too.
            if (this._currentRefSearchControlView != null)
                this._currentRefSearchControlView.Close();

            this._currentRefSearchControlView = new SearchReferenceControlView();
            this._currentRefSearchControlView.Initialize(presenter);
            this._currentRefSearchControlView.SetOwnerControl(this);
            this._currentRefSearchControlView.Closing += new System.ComponentModel.CancelEventHandler(OnRefSearchWindowClosing);
            // Show is non-modal, so this control stays usable while the search window is open.
            this._currentRefSearchControlView.Show();
        }

        public event EventHandler RefSearchWindowClosing;

        public void OnRefSearchWindowClosing(object sender, EventArgs e)
        {
            // Passes the closing window as sender so listeners can tell which window it was.
            if (this.RefSearchWindowClosing != null)
                this.RefSearchWindowClosing(sender, e);
        }

        private void ControlUnloaded(object sender, System.Windows.RoutedEventArgs e)
        {
            // Unloading the control closes its open search window.
            if (this._currentRefSearchControlView != null)
                this._currentRefSearchControlView.Close();
        }

        /// <summary>
        /// Hides the structural and contents columns by setting their width to zero. Visible
        /// columns get their original width back.
        /// </summary>
        private void AfterLoad()
        {
            if (!this._viewModel.IsStructuralItemsVisible)
                this.StructuralColumn.Width = new GridLength(0);
            else
                this.StructuralColumn.Width = this._structuralColumnWidth;

            if (!this._viewModel.IsContentsItemsVisible)
                this.ContentsColumn.Width = new GridLength(0);
            else
                this.ContentsColumn.Width = this._contentsColumnWidth;
        }
    }
}
