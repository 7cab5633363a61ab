using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using System.Windows.Documents;
using Core.Data;
using Core.Data.Res;
using Core.Sys.Windows;
using Core.UI;
using Core.UI.Extended;
using Telerik.Windows;
using Telerik.Windows.Controls;
using Telerik.Windows.Controls.GridView;
using Telerik.Windows.DragDrop;
using Ixrerio.MP.EWD.ViewModel.Search;
using Ixrerio.UI.DataGrid;

namespace Ixrerio.UI.EWD.Search
{
  /// <summary>
  /// Helps encapsulate much of the logic for hooking up a datagrid to a search results view
  /// </summary>
  public class XactDataGridSearchResultViewHelper<T> where T: SmartListRow
  {
    UIElement _owner;
    ISearchResultsViewModel<T> _viewModel;
    XactDataGrid _grid;
    Find _findControl;

    public XactDataGridSearchResultViewHelper(UIElement owner, ISearchResultsViewModel<T>  viewModel, XactDataGrid grid,  Find findControl)
    {
      _owner = owner;
      _viewModel = viewModel;
      _grid = grid;
      _findControl = findControl;

      AttachToActions();
      InitDragAndDrop();
    }

    /// <summary>
    /// Static, so the flag is shared by every helper instance of the same row type, not per grid.
    /// </summary>
    private static bool _isDraggingHeaderCell;

    /// <summary>
    /// CleanUp()
    /// </summary>
    public void CleanUp()
    {
      _owner = null;
      _grid = null;

      if (_findControl != null)
      {
        _findControl.MatchEvaluator = null;
        _findControl = null;
      }

      if (_viewModel != null)
      {
        _viewModel.ShowFind = null;
        _viewModel.ScrollToTop = null;
        _viewModel.SelectRows = null;
        _viewModel.SelectAllRows = null;
        _viewModel.ShowItemCount = null;
        _viewModel.ResetColumns = null;
        _viewModel.SendToExcel = null;

        _viewModel = null;
      }
    }

    /// <summary>
    /// Link  actions for search results ui and associated command responsibility for the grid
    /// </summary>
    private void AttachToActions()
    {
      _viewModel.ShowFind = ShowFind;

      if (_findControl != null)
      {
        _findControl.MatchEvaluator = _viewModel.FindMatchEvaluator;
      }

      _viewModel.ScrollToTop = ScrollToTop;
      _viewModel.SelectRows = SelectRows;
      _viewModel.SelectAllRows = SelectAllRows;
      _viewModel.ShowItemCount = ShowItemCount;
      _viewModel.ResetColumns = ResetColumns;
      _viewModel.SendToExcel = SendToExcel;

    }

    /// <summary>
    /// Select the matching item(s) in the grid
    /// </summary>
    private void SelectRows(IEnumerable<T> rows)
    {
      // Actions can still fire after CleanUp nulls the grid, so each one checks first.
      if (_grid != null)
      {
        _grid.Select(rows);
      }
    }

    /// <summary>
    /// Select all the  item(s) in the grid
    /// </summary>
    private void SelectAllRows()
    {
      if (_grid != null)
      {
        _grid.SelectAll();
      }
    }

    private void ShowItemCount()
    {
      if (_grid != null)
      {
        // The message reports total and selected counts, plus the current row as a one-based
        // position when a current item exists.
        string itemsMsg = RS.CUI_ITEMS_INFO(_grid.ItemCount, _grid.SelectedItemsCount);

        var item = _grid.CurrentItem;
        if (item != null)
        {
          int itemIndex = _grid.IndexOf(item);
          // IndexOf is zero-based, so index 0 is shown as item 1.
          itemsMsg += RS.CURRENT_ITEM_0(itemIndex + 1);
        }

        var msgBopxInfo = new MessageBoxInfo
        {
          Owner = _owner,
          ClosedEvent = new MessageBoxInfo.MessageBoxDialogClosed(delegate(Result r, Object m)
          {
            // Returns keyboard focus to the grid once the information box closes.
            _grid.Focus();
          })
        };

        MessageBoxNew.Show(MessageType.Info, itemsMsg, msgBopxInfo);
      }
    }
    /// <summary>
    /// Reset the columns to their default layout
    /// </summary>
    private void ResetColumns()
    {
      if (_grid != null)
      {
        _grid.ResetToDefaultLayout();
      }
    }

    /// <summary>
    /// Show the find control
    /// </summary>
    private void ShowFind()
    {
      if (_findControl != null)
      {
        _findControl.Show();
      }
    }

    /// <summary>
    /// Scroll the top of the grid
    /// </summary>
    private void ScrollToTop()
    {
      if (_grid != null)
      {
        _grid.ScrollIndexIntoView(0);
      }
    }
    /// <summary>
    /// Send the grid contents to Excel
    /// </summary>
    private void SendToExcel()
    {
      // SendToExcel does not check _grid, unlike the other actions, so it relies on CleanUp not
      // having run.
#if false // No version of Core.UI.Extended's SLGridUtils.SendToExcel takes a print-info provider (it exports a GridViewDataControl; this grid is 215's XactDataGrid).
      using (new WaitIndicator())
      {
        var infoProvider = new XactDataGridPrintInfoProvider(_grid);
        SLGridUtils.SendToExcel(infoProvider);
      }
#endif
    }

    /// <summary>
    /// Initialize the drag and drop functionality for the grid
    /// </summary>
    private void InitDragAndDrop()
    {
      DragDropManager.AddDragInitializeHandler(_grid, OnDragInitialize);
      DragDropManager.AddDragDropCompletedHandler(_grid, OnDragDropCompleteHandler);
    }

    void OnDragInitialize(object sender, DragInitializeEventArgs args)
    {
      var source = args.OriginalSource as FrameworkElement;
      if (source != null)
      {
        // Header cell drags are left to the grid for column reordering; only the flag is set so
        // the completion handler can skip them.
        var cell = source as GridViewHeaderCell;
        if (cell != null)
        {
          _isDraggingHeaderCell = true;
          return;
        }
      }

      args.AllowedEffects = DragDropEffects.All;
      // Drag data is a snapshot list of the selected rows at drag start, not a live view.
      args.Data = _viewModel.SelectedRows.ToList();
      args.DragVisual = GetDragCue();
      // Offsets the cue slightly right and down from the pointer so it does not sit under the
      // cursor.
      args.DragVisualOffset = new Point(args.RelativeStartPoint.X + 10, args.RelativeStartPoint.Y + 3);
      args.Handled = true;
    }

    void OnDragDropCompleteHandler(object sender, DragDropCompletedEventArgs e)
    {
      // Clears the header flag on completion and leaves the event unhandled so the grid finishes
      // its own column drag.
      if (_isDraggingHeaderCell)
      {
        _isDraggingHeaderCell = false;
        return;
      }
      e.Handled = true;
    }

    private object GetDragCue()
    {

      DataTemplate template = new DataTemplate();
      template.VisualTree = new FrameworkElementFactory(typeof(TextBlock));
      template.VisualTree.SetBinding(TextBlock.TextProperty, new Binding());
      template.VisualTree.SetValue(TextBlock.FontWeightProperty, FontWeights.Bold);

      int selectedCount = _viewModel.SelectedRows.Count;
      // Picks the singular resource for exactly one row and the plural one otherwise, including
      // zero.
      string label = selectedCount == 1 ? RS._0_SELECTED_ROW(selectedCount) : RS._0_SELECTED_ROWS(selectedCount);

      var dragCue = new TreeViewDragCue
      {
        ItemsSource = new [] { label },
        ItemTemplate = template,
        DragTooltipVisibility = Visibility.Visible,
        DropImpossibleIconTemplate = new DataTemplate()
      };

      // Applies the app theme to the cue, which is built in code and so does not pick it up from
      // the visual tree.
      dragCue.SetValue(StyleManager.ThemeProperty, DefaultStyle.APP_THEME);
      return dragCue;

    }
  }
}
