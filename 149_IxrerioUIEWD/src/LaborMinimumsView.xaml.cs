/*
 * Code-behind for a Telerik grid of labor minimum rows. It passes new-row entry, deletes, Ctrl+Z
 * undo and drag reordering to the presenter, and keeps the column layout stored through that
 * presenter. Initialize gives the presenter callbacks that hide columns or relabel the O&P header,
 * then sets the DataContext. The grid's first DataLoaded pairs each column with a "show column"
 * menu item and its starting visibility, loads the saved layout, then asks the presenter to update
 * column visibility. Columns hidden by the presenter are kept in _hiddenColumns; user show actions
 * skip them and saved layouts leave them out. Any visibility, width or order change is saved at
 * once.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Linq;
using System.Windows;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Threading;
using Telerik.Windows;
using Telerik.Windows.Controls;
using Telerik.Windows.Controls.GridView;
using Telerik.Windows.Data;
using System.Windows.Controls;
using Telerik.Windows.DragDrop;
using Telerik.Windows.DragDrop.Behaviors;
using Core.Data;
using Core.Sys;
using Core.UI;
using Ixrerio.Busi.EDPL;
using Ixrerio.MP.EWD.Model;
using Ixrerio.MP.EWD.Presenter;
using DragEventArgs = Telerik.Windows.DragDrop.DragEventArgs;
using GiveFeedbackEventArgs = Telerik.Windows.DragDrop.GiveFeedbackEventArgs;
using GridViewColumn = Telerik.Windows.Controls.GridViewColumn;

namespace Ixrerio.UI.EWD
{
    /// <summary>
    /// Interaction logic for LaborMinimumsView.xaml
    /// </summary>
    public partial class LaborMinimumsView : Core.UI.ControlBase, IViewControl<LaborMinimumsPresenter, LaborMinimumsModel>
    {
        #region Properties

        /// <summary>
        /// Each grid column paired with its "show column" menu item and the visibility it had at
        /// first load. Filled once in LaborMinimumsGrid_DataLoaded and used by the Restore, Show
        /// all, Hide and per-column show actions.
        /// </summary>
        private readonly List<ColumnWithMenuItem> _columns = new List<ColumnWithMenuItem>();
        /// <summary>
        /// Column unique names. The ones used here look up _laborMinimumsGrid.Columns by name, and
        /// SELECTOR_COLUMN is also the member that ApplyFilter tests for null.
        /// </summary>
        public const string LINE_NUMBER_COLUMN = "Line Number";
        public const string CATEGORY_COLUMN = "Category";
        public const string SELECTOR_COLUMN = "Selector";
        public const string DESCRIPTION_COLUMN = "Description";
        public const string COVERAGE_COLUMN = "Coverage";
        public const string APPLY_COLUMN = "Apply?";
        public const string BASE_AMT_COLUMN = "Base Amount";
        public const string ITEM_LABOR_COLUMN = "Item Labor";
        public const string ADJUSTED_AMT_COLUMN = "Adjusted Amount";
        public const string SALES_TAX_COLUMN = "Sales Tax";
        public const string OP_COLUMN = "O&P";
        public const string RCV_COLUMN = "RCV";
        public const string ACV_COLUMN = "ACV";
        public const string DEPRECIATION_COLUMN = "Depreciation";
        public const string TAX_COLUMN = "Tax";
        public const string USE_OP_COLUMN = "O&P?";
        public const string PWI_COLUMN = "PWI";
        public const string LOCK_AMT_COLUMN = "Lock Amount";

        private LaborMinimumsPresenter _presenter;
        private RadMenuItem toggleFilterMenuItem;
        private RadMenuItem showItemsMenuItem;
        /// <summary>
        /// True only while Initialize runs. Hide and relabel callbacks called in that time hide
        /// columns without saving the layout.
        /// </summary>
        private bool _initializing;
        private RadMenuItem restoreDefaults;
        /// <summary>
        /// Columns hidden by presenter callbacks. HideColumn never adds a column twice. Nothing in
        /// this class removes entries, so these columns stay out of every show action and every
        /// saved layout.
        /// </summary>
        private readonly List<GridViewColumn> _hiddenColumns = new List<GridViewColumn>();
        #endregion

        public LaborMinimumsView()
        {
            InitializeComponent();
            // Reordering or resizing a column saves the layout right away.
            _laborMinimumsGrid.ColumnReordered += LaborMinimumsGrid_ColumnReordered;
            _laborMinimumsGrid.ColumnWidthChanged += LaborMinimumsGrid_ColumnWidthChanged;

            //Handle Key Down event so we can handle Undelete ctrl+z
            AddHandler(Keyboard.KeyDownEvent, new KeyEventHandler(HandleKeyDownEvent), true);
        }

        private void LaborMinimumsGrid_ColumnWidthChanged(object sender, ColumnWidthChangedEventArgs e)
        {
            SaveCurrentColumnSettings();
        }

        private void LaborMinimumsGrid_ColumnReordered(object sender, GridViewColumnEventArgs e)
        {
            SaveCurrentColumnSettings();
        }

        public void Initialize(LaborMinimumsPresenter presenter)
        {
            // The callbacks below let the presenter hide columns and rename the O&P header. The
            // flag stops them saving the layout during setup.
            _initializing = true;
            _presenter = presenter;
            _presenter.SetOPLabel = SetOpLabel;
            _presenter.HideOPColumns = HideOpColumns;
            _presenter.HideDepreciation = HideDepreciation;
            _presenter.HideCoverage = HideCoverage;
            _presenter.LeavingLaborMinimums = LeavingLaborMinimumsTab;
            DataContext = presenter;

            // Read-only presenters get no drag handlers, so their rows cannot be reordered by
            // dragging.
            if(!presenter.IsReadOnly)
            {
                InitializeDragAndDrop();
            }

            UpdateLaborMinimums();
            _initializing = false;
        }

        public void LeavingLaborMinimumsTab()
        {
            // Commits any cell edit still in progress before the tab is left.
            _laborMinimumsGrid.CommitEdit();
        }

        public void UpdateLaborMinimums()
        {
            _presenter.UpdateLaborMinimums();
        }

        private void HideOpColumns()
        {
            // Hides the O&P amount column and the "O&P?" flag column together.
            HideColumn(OP_COLUMN);
            HideColumn(USE_OP_COLUMN);

            if (!_initializing)
            {
                SaveCurrentColumnSettings();
            }
        }

        /// <summary>
        /// Renames the O&amp;P column header and hides only the "O&amp;P?" flag column. If no
        /// O&amp;P column exists, the rename is skipped but the flag column is still hidden.
        /// </summary>
        private void SetOpLabel([NotNull]string header)
        {
            GridViewColumn column = _laborMinimumsGrid.Columns[OP_COLUMN];

            if (column != null)
            {
                column.Header = header;
            }

            HideColumn(USE_OP_COLUMN);

            if (!_initializing)
            {
                SaveCurrentColumnSettings();
            }
        }

        private void HideDepreciation()
        {
            HideColumn(ACV_COLUMN);
            HideColumn(DEPRECIATION_COLUMN);

            if (!_initializing)
            {
                SaveCurrentColumnSettings();
            }
        }

        private void HideCoverage()
        {
            HideColumn(COVERAGE_COLUMN);

            if (!_initializing)
            {
                SaveCurrentColumnSettings();
            }
        }

        /// <summary>
        /// Does nothing when no column has this unique name. Otherwise the column is hidden and
        /// recorded, so user show actions will not bring it back.
        /// </summary>
        private void HideColumn(string columnName)
        {
            GridViewColumn column = _laborMinimumsGrid.Columns[columnName];

            if (column != null)
            {
                column.IsVisible = false;

                if (!_hiddenColumns.Contains(column))
                {
                    _hiddenColumns.Add(column);
                }
            }
        }

        /// <summary>
        /// With no saved layout, or a saved layout with no columns, the current layout is saved as
        /// the baseline instead of being loaded.
        /// </summary>
        private void LoadColumnSettings()
        {
            ViewDoc viewDoc = _presenter.GetColumnState();

            if (viewDoc == null || viewDoc.Columns.Count == 0)
            {
                SaveCurrentColumnSettings();
                return;
            }

            _laborMinimumsGrid.LoadColumnSettings(viewDoc);
        }

        /// <summary>
        /// Set when a drag starts in this grid and cleared on drop or on drag completion. While it
        /// is set, ending a cell edit does not turn the new row into a normal row, and only then
        /// does a drop move rows.
        /// </summary>
        private bool _dragStartedInQuickEntry;
        /// <summary>
        /// Once the blank new row has both Category and Selector, it becomes a normal row and the
        /// presenter adds another blank row. Ending an edit with only Category filled leaves it as
        /// the new row.
        /// </summary>
        private void _quickEntryGrid_CellEditEnded(object sender, GridViewCellEditEndedEventArgs e)
        {
            if (!_dragStartedInQuickEntry)
            {
                LaborMinimumsRow row = ((FrameworkElement)e.Cell.ParentRow).DataContext as LaborMinimumsRow;
                if (row != null && row.IsNewRow && row.Category != null && (row.Selector != null))
                {
                    row.IsNewRow = false;
                    _presenter.AddNewRow();
                }
            }
        }

        private void _quickEntryGrid_Deleted(object sender, GridViewDeletedEventArgs e)
        {
            // Copies the deleted items into a typed list for the presenter.
            var deleted = new List<LaborMinimumsRow>();
            foreach (LaborMinimumsRow row in e.Items)
            {
                deleted.Add(row);
            }
            _presenter.RowsDeleted(deleted);
        }

        private void HandleKeyDownEvent(object sender, KeyEventArgs e)
        {
            //Handle Control + Z to Undo Delete
            if (e.Key == Key.Z && PlatformHelpers.IsControlOrCommandPressed())
            {
                // Runs only when Z is pressed with the modifier the helper checks; all other keys
                // are ignored.
                _presenter.UndoRemove();
            }
        }

        /// <summary>
        /// Restore and Hide column are added only when the right-click landed on a header cell,
        /// because hiding needs that clicked header. Show all is always added.
        /// </summary>
        private void AddDefaultHeaderToContextMenu(ObservableCollection<RadMenuItem> contextMenu, bool isForHeader)
        {
            if (isForHeader)
            {
                // A new Restore item is built, and subscribed to Click, every time the menu opens
                // over a header.
                restoreDefaults = new RadMenuItem(){Header = Core.Data.Res.RS.RESTORE};
                restoreDefaults.Click += RestoreDefaults_Click;
                contextMenu.Add(restoreDefaults);

                RadMenuItem hideColumnItem = new RadMenuItem() { Header = Core.Data.Res.RS.CUI_HIDE_COL };
                hideColumnItem.Click += HideThisColumnOnClick;
                contextMenu.Add(hideColumnItem);
            }

            RadMenuItem showAll = new RadMenuItem(){Header = Core.Data.Res.RS.CUI_SHOW_ALL_COL};
            showAll.Click += ShowAllOnClick;
            contextMenu.Add(showAll);
        }

        /// <summary>
        /// Sets each column back to the visibility it had at first load, leaving presenter-hidden
        /// columns hidden, then saves.
        /// </summary>
        private void RestoreDefaults_Click(object sender, RadRoutedEventArgs e)
        {
            foreach (var column in _columns)
            {
                if (!_hiddenColumns.Contains(column.Column))
                {
                    column.SetColumnVisibility(column.DefaultIsVisible);
                }
            }

            SaveCurrentColumnSettings();
        }

        /// <summary>
        /// Makes every column visible except the presenter-hidden ones, then saves.
        /// </summary>
        private void ShowAllOnClick(object sender, RadRoutedEventArgs radRoutedEventArgs)
        {
            foreach(var column in _columns)
            {
                if (!_hiddenColumns.Contains(column.Column))
                {
                    column.SetColumnVisibility(true);
                }               
            }
            SaveCurrentColumnSettings();
        }

        /// <summary>
        /// Finds the column under the clicked header by UniqueName. If it is not in _columns,
        /// nothing is hidden or saved.
        /// </summary>
        private void HideThisColumnOnClick(object sender, RadRoutedEventArgs radRoutedEventArgs)
        {
            GridViewHeaderCell headerCell = _contextMenu.GetClickedElement<GridViewHeaderCell>();
            string name = headerCell.Column.UniqueName;

            ColumnWithMenuItem thisColumn = _columns.FirstOrDefault(column => column.Column.UniqueName == name);

            if (thisColumn != null)
            {
                thisColumn.SetColumnVisibility(false);
                SaveCurrentColumnSettings();
            }
        }

        /// <summary>
        /// Builds a ViewDoc from GetColumns and hands it to the presenter to store.
        /// </summary>
        private void SaveCurrentColumnSettings()
        {
            ViewDoc viewDoc = RadGridViewExtensions.GetViewWithColumns(GetColumns());
            _presenter.SaveColumnState(viewDoc);
        }

        [NotNull]
        private IEnumerable<GridViewColumn> GetColumns()
        {
            // Keeps the grid's column order. Columns the user hid stay in the list; only
            // presenter-hidden ones are dropped.
            List<GridViewColumn> columns = new List<GridViewColumn>();
            foreach (GridViewColumn columnWrapper in _laborMinimumsGrid.Columns)
            {
                if (_hiddenColumns.Contains(columnWrapper)) continue;

                columns.Add(columnWrapper);
            }

            return columns;
        }

        /// <summary>
        /// Attaches drag handlers to the grid. The zero thickness and default brush are the "no
        /// highlight" values used to clear the drop marker.
        /// </summary>
        private void InitializeDragAndDrop()
        {
            DragDropManager.AddGiveFeedbackHandler(_laborMinimumsGrid, OnGiveFeedback);
            DragDropManager.AddDragInitializeHandler(_laborMinimumsGrid, LaborMinimumsDragInitialize);
            DragDropManager.AddDragDropCompletedHandler(_laborMinimumsGrid, LaborMinimumsDragDropCompleted);
            DragDropManager.AddDragOverHandler(_laborMinimumsGrid, LaborMinimumsDragOver);
            DragDropManager.AddDragEnterHandler(_laborMinimumsGrid, LaborMinimumsDragEnter);
            DragDropManager.AddDropHandler(_laborMinimumsGrid, LaborMinimumsDrop);
            _originalBorderThickness = new Thickness(0);
            _originalBrush = new SolidColorBrush();
        }

        /// <summary>
        /// Sets the drag flag even when nothing is selected, but builds a custom drag visual only
        /// when there is a selection.
        /// </summary>
        private void LaborMinimumsDragInitialize(object sender, DragInitializeEventArgs e)
        {
            _dragStartedInQuickEntry = true;
            e.AllowedEffects = DragDropEffects.All;
            if (_laborMinimumsGrid.SelectedItem != null)
            {
                LaborMinimumsRow firstRow = _laborMinimumsGrid.SelectedItems.FirstOrDefault(r => r is LaborMinimumsRow) as LaborMinimumsRow;

                string columnValue = "Dragging Rows";
                if (firstRow != null && firstRow.Category != null && firstRow.Selector != null)
                {
                    // Example: DisplayCode "AB", DisplaySelector "C" and Description "Door" give
                    // "ABC - Door". Without a category and selector, the label stays "Dragging
                    // Rows".
                    columnValue = string.Format("{0}{1} - {2}", firstRow.Category.DisplayCode, firstRow.Selector.DisplaySelector, firstRow.Description);
                }
                Border dragVisual = new Border
                                    {
                                        Padding = new Thickness(3, 3, 3, 3),
                                        MinHeight = 20,
                                        Width = 225,
                                        BorderBrush = new SolidColorBrush(Colors.DarkGray),
                                        BorderThickness = new Thickness(1),
                                        CornerRadius = new CornerRadius(2),
                                        Background = new SolidColorBrush(Colors.LightGray),
                                        Child = new TextBlock
                                                {
                                                    Text = columnValue,
                                                    TextWrapping = TextWrapping.Wrap
                                                }
                                    };

                e.DragVisual = dragVisual;
                // Keeps the visual at the same place relative to the pointer where the drag began.
                e.DragVisualOffset = e.RelativeStartPoint;               
            }
        }

        private SolidColorBrush _originalBrush;
        private Thickness _originalBorderThickness;
        /// <summary>
        /// Row that currently carries the drop marker, so the next DragOver or Drop can clear it.
        /// </summary>
        private GridViewRow _lastRowOver;

        private static void SetRowDragVisuals([CanBeNull]GridViewRow row, [NotNull]SolidColorBrush brush, Thickness thickness)
        {
            if (row != null)
            {
                row.BorderBrush = brush;
                row.BorderThickness = thickness;
            }
        }

        /// <summary>
        /// A blue top border marks a drop above the row under the pointer. Over the empty Grid
        /// below the rows, the last row gets a blue bottom border. Over any other non-row element
        /// the marker is cleared. The first row entered is only remembered, not marked, until the
        /// next DragOver.
        /// </summary>
        private void LaborMinimumsDragOver(object sender, DragEventArgs e)
        {
            GridViewRow currentRow = ((FrameworkElement)e.OriginalSource).ParentOfType<GridViewRow>();

            e.Effects = DragDropEffects.All;
            if ((_lastRowOver != null) && (currentRow != null))//LastRow over is not null and row over is not null, reset last row and update to current row
            {
                SetRowDragVisuals(_lastRowOver, _originalBrush, _originalBorderThickness);
                SetRowDragVisuals(currentRow, new SolidColorBrush(Colors.Blue), new Thickness(0, 1, 0, 0));
                _lastRowOver = currentRow;
            }
            else if (currentRow == null) //not hovering over a row
            {
                if (_lastRowOver != null) //hovering over empty space after the last row
                {
                    Grid grid = e.OriginalSource as Grid;
                    if (grid == null) //Hovering over columns
                    {
                        SetRowDragVisuals(_lastRowOver, _originalBrush, _originalBorderThickness);
                    }
                    else //hovering over empty space
                    {
                        SetRowDragVisuals(_lastRowOver, new SolidColorBrush(Colors.Blue), new Thickness(0, 0, 0, 1));                        
                    }
                }
            }
            else //no last row over and hovering over row, set last to current
            {
                _lastRowOver = currentRow;
            }
            // Marking the event handled stops further DragOver handling of this event.
            e.Handled = true;
        }

        private void LaborMinimumsDrop(object sender, DragEventArgs e)
        {
            // Clears the drop marker first, whatever the outcome of the drop.
            SetRowDragVisuals(_lastRowOver, _originalBrush, _originalBorderThickness);

            if (e.Data == null) { _dragStartedInQuickEntry = false; return; }

            GridViewRow row = ((FrameworkElement)e.OriginalSource).ParentOfType<GridViewRow>();
                 
            if(_dragStartedInQuickEntry)
            {
                LaborMinimumsRow target = null;
                // Dropping outside any row, such as in the space below the last row, passes a null
                // target to MoveRows.
                if(row != null)
                {
                    target = ((RadRowItem) row).Item as LaborMinimumsRow;
                }
                var dragged = new List<LaborMinimumsRow>();
                // All selected rows move, in selection order, not just the row the drag began on.
                foreach (LaborMinimumsRow selectedItem in _laborMinimumsGrid.SelectedItems)
                {
                    dragged.Add(selectedItem);
                }
                _presenter.MoveRows(target, dragged);
            }
            _dragStartedInQuickEntry = false;
        }

        private static void LaborMinimumsDragEnter(object sender, DragEventArgs e)
        {
        }

        /// <summary>
        /// Forces the arrow cursor for the whole drag.
        /// </summary>
        private static void OnGiveFeedback(object sender, GiveFeedbackEventArgs args)
        {
            args.SetCursor(Cursors.Arrow);
            args.Handled = true;
        }

        private void LaborMinimumsDragDropCompleted(object sender, DragDropCompletedEventArgs e)
        {
            // Also clears the flag when the drop lands outside the grid, where LaborMinimumsDrop
            // does not run.
            _dragStartedInQuickEntry = false;
        }

        /// <summary>
        /// Rebuilds the menu on each opening: Show Items, a separator, the header items and Show
        /// all, one show item per user-hidden column, then the filter toggle. ItemsSource is
        /// cleared first because several menu item instances are reused in the new collection.
        /// </summary>
        private void ContextMenu_Opening(object sender, RadRoutedEventArgs e)
        {
            _contextMenu.SetValue(ItemsControl.ItemsSourceProperty, null);

            RadContextMenu contextMenu = (RadContextMenu)sender;
            if (contextMenu != null)
            {
                GridViewHeaderCell headerCell = contextMenu.GetClickedElement<GridViewHeaderCell>();
                ObservableCollection<RadMenuItem> menuItems = new ObservableCollection<RadMenuItem>();
                if (showItemsMenuItem == null)
                {
                    showItemsMenuItem = new RadMenuItem {Header = Ixrerio.Data.Res.RS.SHOW_ITEMS};
                    showItemsMenuItem.Click += ShowItemsInMinimum;
                }
                // Enabled only when exactly one row is selected and that row has a Category;
                // ShowItemsInMinimum relies on this.
                showItemsMenuItem.IsEnabled = _laborMinimumsGrid.SelectedItems.Count == 1 &&
                                              ((LaborMinimumsRow) _laborMinimumsGrid.SelectedItems[0]).Category != null;
                menuItems.Add(showItemsMenuItem);
				menuItems.Add(new RadMenuItem { IsSeparator = true }); 
                AddDefaultHeaderToContextMenu(menuItems, (headerCell != null));
                foreach (ColumnWithMenuItem columnWithMenuItem in _columns)
                {
                    // Only columns the user hid get a "show column" entry; presenter-hidden
                    // columns never do.
                    if (!columnWithMenuItem.Column.IsVisible && !_hiddenColumns.Contains(columnWithMenuItem.Column))
                    {
                        menuItems.Add(columnWithMenuItem.MenuItem);
                    }
                }
                // The header names what a click will do: while the filter is on, it offers to show
                // zero-amount minimums.
                string filterHeader = _presenter.UseFilter ? Ixrerio.Data.Res.RS.SHOW_ZERO_AMOUNT_MINIMUMS : Ixrerio.Data.Res.RS.HIDE_ZERO_AMOUNT_MINIMUMS;

                if (toggleFilterMenuItem == null)
                {
                    toggleFilterMenuItem = new RadMenuItem {Header = filterHeader };
                    toggleFilterMenuItem.Click += ToggleFiltering;
                }
                else
                {
                    toggleFilterMenuItem.Header = filterHeader;
                }
                menuItems.Add(toggleFilterMenuItem);

                _contextMenu.SetValue(ItemsControl.ItemsSourceProperty, menuItems);
            }
        }

        /// <summary>
        /// Opens a modal list of the items in the single selected minimum.
        /// </summary>
        private void ShowItemsInMinimum(object sender, RadRoutedEventArgs e)
        {
            ItemsInLaborMinSmartList smartList = new ItemsInLaborMinSmartList();
            smartList.Initialize(_presenter.GetItemsInLaborMinViewModel(_laborMinimumsGrid.SelectedItems[0] as LaborMinimumsRow));
            smartList.ShowDialog();
        }

        private void LaborMinimumsGrid_DataLoaded(object sender, EventArgs e)
        {
            // Unsubscribes itself so the column snapshot is taken only once. It is taken before
            // LoadColumnSettings, so the default visibility used by Restore is the grid's starting
            // state, not the saved layout.
            _laborMinimumsGrid.DataLoaded -= LaborMinimumsGrid_DataLoaded;
            _columns.Clear();
            foreach(var column in _laborMinimumsGrid.Columns)
            {
                RadMenuItem returnMenuItem = new RadMenuItem{Header = Core.Data.Res.RS.CUI_SHOW_COL(column.UniqueName)};
                returnMenuItem.Click += menuItem_Click;
                var newMenuItem = new ColumnWithMenuItem(column, returnMenuItem, column.IsVisible);
                returnMenuItem.Tag = newMenuItem;
                _columns.Add(newMenuItem);
            }

            LoadColumnSettings();
            // Runs after _initializing is false, so any hide callback it triggers also saves the
            // layout.
            _presenter.UpdateColumnVisibility();
        }

        private void menuItem_Click(object sender, RadRoutedEventArgs e)
        {
            RadMenuItem menuItem = sender as RadMenuItem;

            if (menuItem != null)
            {
                // Tag holds the column pairing set in LaborMinimumsGrid_DataLoaded.
                var columnWithMenuItem = menuItem.Tag as ColumnWithMenuItem;
                columnWithMenuItem.SetColumnVisibility(true);
                SaveCurrentColumnSettings();
            }
        }

        private void ToggleFiltering(object sender, RadRoutedEventArgs e)
        {
            // Flips the presenter flag and always clears every filter descriptor. The filter is
            // put back only when the flag is now on.
            _presenter.UseFilter = !_presenter.UseFilter;
            _laborMinimumsGrid.FilterDescriptors.Clear();
            if (_presenter.UseFilter)
            {
                ApplyFilter();
            }
        }

        private void ApplyFilter()
        {
            CompositeFilterDescriptor compositeFilter = new CompositeFilterDescriptor();
            compositeFilter.LogicalOperator = FilterCompositionLogicalOperator.Or;
            // The Or composite keeps a row when AdjustedAmount is not 0.0 or Selector is null. A
            // row with amount 0 and a selector is hidden; a row with amount 0 and no selector
            // stays visible.
            compositeFilter.FilterDescriptors.Add(new FilterDescriptor("AdjustedAmount", FilterOperator.IsNotEqualTo, 0.0, false));
            compositeFilter.FilterDescriptors.Add(new FilterDescriptor(SELECTOR_COLUMN, FilterOperator.IsNull, null, false));
            
            _laborMinimumsGrid.FilterDescriptors.Add(compositeFilter);
        }

        public void CleanUp()
        {
            // Detaches the handlers this class attached to the grid and to the reused Show Items,
            // Restore and filter menu items.
            if(showItemsMenuItem != null)
            {
                showItemsMenuItem.Click -= ShowItemsInMinimum;                
            }

            if (_laborMinimumsGrid != null)
            {
                _laborMinimumsGrid.ColumnReordered -= LaborMinimumsGrid_ColumnReordered;
                _laborMinimumsGrid.ColumnWidthChanged -= LaborMinimumsGrid_ColumnWidthChanged;
            }

            if (restoreDefaults != null)
            {
                restoreDefaults.Click -= RestoreDefaults_Click;
            }

            if (toggleFilterMenuItem != null)
            {
                toggleFilterMenuItem.Click -= ToggleFiltering;
            }
        }
    }
}
