/*
 * Connects a search-results view model to its grid, find control and column menu by assigning the
 * helper's methods to the view model's action delegates, so commands raised by the view model run
 * against the grid. The view's SelectionChanged handler passes changes through UpdateSelectedRows,
 * which keeps the view model's SelectedRows list current. That list then feeds the drag payload
 * and the drag cue's count. Dragging is handled for rows, while header drags only set a flag that
 * the completion handler clears. CleanUp releases the references and delegates when the view goes
 * away.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using Telerik.Windows;
using Telerik.Windows.Controls;
using Telerik.Windows.Controls.GridView;
using Telerik.Windows.DragDrop;

using Core.Data;
using Core.Data.Res;
using Core.Sys;
using Core.UI;
using Core.UI.WPF;

using Ixrerio.MP.EWD.ViewModel.Search;
using Ixrerio.UI.Low;
using Core.MP.Model;
using Core.UI.Reporting;

namespace Ixrerio.UI.EWD.Search
{
    public class SearchResultViewHelper<T> where T : SmartListRow
    {
        /// <summary>
        /// Window used as the owner of the item-count message box.
        /// </summary>
        private UIElement _owner;
        private ISearchResultsViewModel<T> _viewModel;
        private RadGridView _grid;
        private Find _findControl;
        private GridViewMenuBehavior _menuBehavior;

        /// <summary>
        /// Static, so one flag is shared by every helper with the same T: set when a drag starts on
        /// a header cell and cleared when that drag completes.
        /// </summary>
        static private bool _isDraggingHeaderCell;

        /// <summary>
        /// viewModel must not be null, because AttachToActions dereferences it straight away; the
        /// grid is registered for drag events right after the delegates are assigned.
        /// </summary>
        public SearchResultViewHelper(UIElement owner, ISearchResultsViewModel<T> viewModel, RadGridView grid, Find findControl, GridViewMenuBehavior menuBehavior)
        {
            _owner = owner;
            _viewModel = viewModel;
            _grid = grid;
            _findControl = findControl;
            _menuBehavior = menuBehavior;
            AttachToActions();
            InitDragAndDrop();
        }

        /// <summary>
        /// Clears each delegate this helper assigned, so the view model no longer points back at
        /// it; the null-checked actions then do nothing.
        /// </summary>
        public void CleanUp()
        {
            _owner = null;
            _grid = null;
            _menuBehavior = null;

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
                _viewModel.SendToPrinter = null;
                _viewModel.SendToPreview = null;
                _viewModel.SendToExcel = null;
                _viewModel = null;
            }
        }

        /// <summary>
        /// Each view-model action is replaced, not added to, so a second helper on the same view
        /// model would take over these actions.
        /// </summary>
        private void AttachToActions()
        {
            _viewModel.ShowFind = ShowFind;
            if (_findControl != null) { _findControl.MatchEvaluator = _viewModel.FindMatchEvaluator; }
            _viewModel.ScrollToTop = ScrollToTop;
            _viewModel.SelectRows = SelectRows;
            _viewModel.SelectAllRows = SelectAllRows;
            _viewModel.ShowItemCount = ShowItemCount;
            _viewModel.ResetColumns = ResetColumns;
            _viewModel.SendToPrinter = SendToPrinter;
            _viewModel.SendToPreview = SendToPreview;
            _viewModel.SendToExcel = SendToExcel;
        }

        /// <summary>
        /// Copies the grid's removed and added rows into the view model's SelectedRows (its
        /// callers' SelectionChanged handlers; the context menu and drag read that list).
        /// </summary>
        public void UpdateSelectedRows(SelectionChangeEventArgs args)
        {
            if (_viewModel == null) { return; }
            // Removals run before additions, so a row that is both removed and added stays
            // selected; items that are not T are skipped.
            foreach (var row in args.RemovedItems.OfType<T>()) { _viewModel.SelectedRows.Remove(row); }
            foreach (var row in args.AddedItems.OfType<T>()) { _viewModel.SelectedRows.Add(row); }
        }

        private void SelectRows(IEnumerable<T> rows)
        {
            if (_grid != null) { _grid.Select(rows); }
        }

        private void SelectAllRows()
        {
            if (_grid != null) { _grid.SelectAll(); }
        }

        /// <summary>
        /// Builds the message from the total and selected counts and appends the current item's
        /// 1-based position, for example index 4 shown as 5; focus returns to the grid when the box
        /// closes.
        /// </summary>
        private void ShowItemCount()
        {
            if (_grid != null)
            {
                int total = _grid.Items.Count;
                int selected = _grid.SelectedItems.Count;

                var message = RS.CUI_ITEMS_INFO(total, selected);

                var current = _grid.CurrentItem;
                if (current != null)
                {
                    int index = _grid.Items.IndexOf(current);
                    message += RS.CURRENT_ITEM_0(index + 1);
                }

                MessageBoxNew.Info(_owner, message, (Result result, MessageBoxModel messageboxmodel) => { _grid.Focus(); });
            }
        }

        private void ResetColumns()
        {
            if (_menuBehavior != null) { _menuBehavior.ResetToDefaultLayout(); }
        }

        private void ShowFind()
        {
            if (_findControl != null) { _findControl.Show(); }
        }

        public void ScrollToTop()
        {
            if (_grid != null)
            {
                _grid.ScrollIndexIntoView(0);
            }
        }

        private void SendToPrinter()
        {
            if (_grid != null) { ExecutePrint(false); }
        }

        private void SendToPreview()
        {
            if (_grid != null) { ExecutePrint(true); }
        }


        /// <summary>
        /// Print and preview share one path and differ only in the last SendToPDF argument:
        /// printing passes true, preview passes false.
        /// </summary>
        private void ExecutePrint(bool isPreview)
        {
            // The wait indicator is disposed even if the export throws.
            using (new WaitIndicator())
            {
                var slPrinting = new SLPrinting()
                {
                    GridView = _grid,
                    SecondaryView = null
                };
                slPrinting.SendToPDF(new string[] { string.Empty }, "SmartList", !isPreview);
            }
        }

        private void SendToExcel()
        {
            using (new WaitIndicator())
            {
                Core.UI.Extended.SLGridUtils.SendToExcel(_grid, false, null, null);
            }
        }

        private void InitDragAndDrop()
        {
            DragDropManager.AddDragInitializeHandler(_grid, OnDragInitialize);
            DragDropManager.AddDragDropCompletedHandler(_grid, OnDragDropCompleteHandler);
        }

        /// <summary>
        /// A drag that starts on a header cell only sets the flag and returns, leaving args
        /// untouched; any other drag carries a snapshot copy of SelectedRows as its data.
        /// </summary>
        void OnDragInitialize(object sender, Telerik.Windows.DragDrop.DragInitializeEventArgs args)
        {
            FrameworkElement originalSource = args.OriginalSource as FrameworkElement;
            if (originalSource != null)
            {
                GridViewHeaderCell headerCell = originalSource as GridViewHeaderCell;
                if (headerCell != null)
                {
                    SearchResultViewHelper<T>._isDraggingHeaderCell = true;
                    return;
                }
            }
            args.AllowedEffects = System.Windows.DragDropEffects.All;
            args.Data = _viewModel.SelectedRows.ToList();
            args.DragVisual = GetDragCue();
            // The cue is placed just past the press point: a start at (20, 8) puts it at (30, 11).
            args.DragVisualOffset = new Point(args.RelativeStartPoint.X + 10, args.RelativeStartPoint.Y + 3);
            args.Handled = true;
        }

        /// <summary>
        /// Header drags clear the flag and leave the event unhandled; row drags mark it handled.
        /// </summary>
        void OnDragDropCompleteHandler(object sender, Telerik.Windows.DragDrop.DragDropCompletedEventArgs e)
        {
            if (SearchResultViewHelper<T>._isDraggingHeaderCell)
            {
                SearchResultViewHelper<T>._isDraggingHeaderCell = false;
            }
            else
            {
                e.Handled = true;
            }
        }

        /// <summary>
        /// The template's empty Binding shows each item itself, so the one string in ItemsSource
        /// appears as bold text.
        /// </summary>
        private object GetDragCue()
        {
            DataTemplate template = new DataTemplate();

            template.VisualTree = new FrameworkElementFactory(typeof(TextBlock));
            template.VisualTree.SetBinding(TextBlock.TextProperty, new System.Windows.Data.Binding());
            template.VisualTree.SetValue(TextBlock.FontWeightProperty, FontWeights.Bold);

            int NumSelected = _viewModel.SelectedRows.Count;
            // A count of exactly 1 uses the singular resource; any other count, including 0, uses
            // the plural one.
            string textBlockText = (NumSelected == 1) ? RS._0_SELECTED_ROW(NumSelected) : RS._0_SELECTED_ROWS(NumSelected);
            TreeViewDragCue _DragCue = new TreeViewDragCue
            {
                ItemsSource = new string[] { textBlockText },
                ItemTemplate = template,
                DragTooltipVisibility = Visibility.Collapsed,
                DropImpossibleIconTemplate = new DataTemplate()
            };
            _DragCue.SetValue(StyleManager.ThemeProperty, DefaultStyle.APP_THEME);

            return _DragCue;
        }

    }
}
