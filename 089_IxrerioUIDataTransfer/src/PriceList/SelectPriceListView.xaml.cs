using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Input;
using System.Windows.Media;
using Ixrerio.MP.Proj.Model;
using Ixrerio.MP.Proj.ViewModel;

namespace Ixrerio.UI.DataTransfer.PriceList {
  /// <summary>
  /// Interaction logic for SelectPriceListView.xaml
  /// </summary>
  public partial class SelectPriceListView {

    #region Fields

    SelectPriceListViewModel _viewModel;

    #endregion

    #region Construction

    public SelectPriceListView() {
      InitializeComponent();
      this.Visibility = Visibility.Visible;
    }

    public void Initialize(SelectPriceListViewModel viewModel, bool usesStep = true) {
      _viewModel = viewModel;
      // Null-conditional because the view may not be hosted in a window when the view model asks
      // to close.
      _viewModel.CloseWindow = () => Window.GetWindow(this)?.Close();
      _viewModel.ShowRequestPriceListView = ShowRequestPriceList;
      // As the first page of the two-step wizard this always shows step 1 of 2.
      _stepLabel.Text = Data.Res.RS.STEP_X_OF_Y(1, 2);
      _addPriceListButton.Content = _addPriceListButton.Content.ToString().ToUpper();
      _deletePriceListButton.Content = _deletePriceListButton.Content.ToString().ToUpper();
      // Used standalone, the step label is hidden, and Next becomes Done since there is no second
      // page.
      if (!usesStep) {
        _stepLabel.Visibility = Visibility.Hidden;
        _nextButton.Content = Data.Res.RS.DONE.ToUpper();
      }
    }

    /// <summary>
    /// Opens the request dialog modally over the parent window; this call blocks until that dialog
    /// closes.
    /// </summary>
    private void ShowRequestPriceList(MP.DataTransfer.ViewModel.Pricelist.RequestPriceListViewModel vm) {
#if false // RequestPriceListView stays out: its view model is Core.Sys.Windows.MVVM's, Core.UI's WindowBaseVM takes Core.Sys.MVVM's.
      RequestPriceListView rpl = new RequestPriceListView(vm);
      rpl.SnackbarTargetWindow = ParentWindow;
      rpl.Owner = ParentWindow;
      rpl.ShowDialog();
#endif
    }

    #endregion
    #region Methods

    private void DataGrid_OnMouseDoubleClick(object sender, MouseButtonEventArgs e) {
      _viewModel?.SelectPriceListCommand.Execute(null);
    }

    private void DgGotKeyboardFocus(object sender, KeyboardFocusChangedEventArgs e) {
      DgGotKeyboardFocusHelper(sender, e);
    }

    /// <summary>
    /// Moves focus from the grid onto a cell so arrow keys work at once: the first cell of the
    /// first row when nothing is selected, otherwise the first cell of the row of the first
    /// selected cell.
    /// </summary>
    internal static void DgGotKeyboardFocusHelper(object sender, KeyboardFocusChangedEventArgs e) {
      if (e.NewFocus is DataGrid dataGrid) {
        if (dataGrid.SelectedCells.Count == 0) {
          // The container is null for an empty grid or a row not yet generated because of
          // virtualization; each step checks for null so focus stays on the grid instead of
          // throwing.
          var row = (DataGridRow)dataGrid.ItemContainerGenerator.ContainerFromIndex(0);
          var presenter = row == null ? null : GetVisualChild<DataGridCellsPresenter>(row);
          var cell = (DataGridCell)presenter?.ItemContainerGenerator.ContainerFromIndex(0);
          if (cell != null) {
            FocusManager.SetFocusedElement(dataGrid, cell);
          }
        }
        else {
          var curCell = dataGrid.SelectedCells[0];
          var row = (DataGridRow)dataGrid.ItemContainerGenerator.ContainerFromItem(curCell.Item);
          var presenter = row == null ? null : GetVisualChild<DataGridCellsPresenter>(row);
          var cell = (DataGridCell)presenter?.ItemContainerGenerator.ContainerFromIndex(0);
          if (cell != null) {
            FocusManager.SetFocusedElement(dataGrid, cell);
          }
        }
      }
    }

    /// <summary>
    /// Depth-first search returning the first descendant of type T, or null if there is none.
    /// </summary>
    internal static T GetVisualChild<T>(Visual parent) where T : Visual {
      T child = default(T);

      int numVisuals = VisualTreeHelper.GetChildrenCount(parent);
      for (int i = 0; i < numVisuals; i++) {
        Visual v = (Visual)VisualTreeHelper.GetChild(parent, i);
        child = v as T;
        if (child == null) {
          child = GetVisualChild<T>(v);
        }
        if (child != null) {
          break;
        }
      }
      return child;
    }

    private void DgPreviewKeyDown(object sender, KeyEventArgs e) {
      if (sender is DataGrid) {
        // Return and Enter are the same key value; both are tested for clarity only.
        if(e.Key.Equals(Key.Return) || e.Key.Equals(Key.Enter)) {
          if (_selectPriceListGrid.SelectedItem != null) {
            _viewModel.SelectPriceListCommand.Execute(null);
          }
        }
      }
    }

    #endregion
    #region Event Methods

    /// <summary>
    /// DataContext is set on load, so bindings see the view model only after Initialize has run.
    /// </summary>
    private void OnLoaded(object sender, RoutedEventArgs e) {
      DataContext = _viewModel;
      Focus();
    }


    #endregion

    private void CloseButton_OnClick(object sender, RoutedEventArgs e) {
      // Closing without a real choice stores an empty-named row so callers never see null or the
      // none entry.
      if (_viewModel.SelectedPriceListChoice == null ||
          _viewModel.SelectedPriceListChoice == _viewModel.PlNone) {
        _viewModel.SelectedPriceListChoice = new PriceListGridRow("");
      }
      Window.GetWindow(this)?.Close();
      // Cleared after closing so the view model no longer refers to this view.
      _viewModel.CloseWindow = null;
    }
  }
}
