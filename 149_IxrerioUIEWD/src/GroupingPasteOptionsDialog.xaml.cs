/*
 * Dialog that takes its view model from DataContext. On each DataContext change it clears
 * CloseDialog on the previous view model; if the new value is a GroupingPasteOptionsViewModel, it
 * stores that and points its CloseDialog at this window's Close, so the view model can close the
 * dialog. The handler is detached when the window is cleaned up on close.
 */
using System.Windows;
using System.Windows.Controls;
using Core.Sys;
using Core.UI;
using Core.MP.Model;
using Ixrerio.MP.EWD.ViewModel;

namespace Ixrerio.UI.EWD {
    /// <summary>
    /// Interaction logic for GroupingPasteOptionsDialog.xaml
    /// </summary>
    public partial class GroupingPasteOptionsDialog {

        #region Construction

        public GroupingPasteOptionsDialog() {

            // Subscribing before InitializeComponent also catches a DataContext that the XAML
            // sets.
            DataContextChanged += OnDataContextIsChanged;

            InitializeComponent();
        }

        #endregion
        #region Event Handlers

        private void OnDataContextIsChanged(object sender, DependencyPropertyChangedEventArgs e) {

            // take care of the old presenter
            var oldPresenter = _viewModel;
            if (null != oldPresenter) {
                _viewModel.CloseDialog = null;
            }

            // take care of the new presenter
            var newPresenter = e.NewValue as GroupingPasteOptionsViewModel;
            // If the new value is not a GroupingPasteOptionsViewModel, _viewModel keeps the old
            // reference with its CloseDialog already cleared.
            if (null != newPresenter) {
                _viewModel = newPresenter;
                _viewModel.CloseDialog = Close;
            }
        }


        #endregion Event Handlers
        protected override void OnClosedCleanUp() {
            // Stops later DataContext changes from rewiring CloseDialog once the dialog has
            // closed.
            DataContextChanged -= OnDataContextIsChanged;
            base.OnClosedCleanUp();
        }

#region Fields

        GroupingPasteOptionsViewModel _viewModel;

#endregion Fields
    }
}
