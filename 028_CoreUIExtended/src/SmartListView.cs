/*
 * Shows a SmartListPresenter's rows in a grid and passes keys, typing, clicks, double-clicks,
 * context menus, cell edits, drops and menu commands back to the presenter. Initialize must run
 * once after construction. It subscribes to presenter events, builds columns from the presenter's
 * column list, records that layout as the original state and then applies any saved column state.
 * Search-box text reaches the grid as a row filter only after a 250 ms timer settles, and a filter
 * combo box holds one extra column filter. Column settings are saved on unload, and CleanUpControl
 * detaches handlers and sets a flag that lets Unloaded release the presenter.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using System.Windows.Documents;
using System.Windows.Input;
using System.Windows.Threading;
using Core.Data;
using Core.Data.Res;
using Core.MP.Model;
using Core.MP.Presenter;
using Core.Sys;
using Core.Sys.ButtonControllers;
using Core.UI.Reporting;
using Telerik.Windows;
using Telerik.Windows.Controls;
using Telerik.Windows.Controls.GridView;
using Telerik.Windows.Data;
using Telerik.Windows.DragDrop;
using DragEventArgs = Telerik.Windows.DragDrop.DragEventArgs;
using GridViewColumn = Telerik.Windows.Controls.GridViewColumn;
using GridViewColumnCollection = Telerik.Windows.Controls.GridViewColumnCollection;

namespace Core.UI.Extended
{
    [LanguageReplacerHelper(ShouldBeTranslatedFromParent = true, NamesOfControlsThatShouldNeverBeTranslated = new [] {"_searchTB_leaveNameAloneForL10nPurposes_SL"})]
    public partial class SmartListView : ControlBase, IViewControl<SmartListPresenter, SmartListModel>
    {
        #region Constants
        // Width given to the smart combo box whenever it is not moved into the search grid; inside
        // the search grid its width is set to NaN instead so the layout sizes it.
        private const int SMART_COMBOBOX_WIDTH = 150;
        #endregion

        #region Fields with events

        // Raised after the presenter's Grid_RowLoaded, only for rows whose item is a SmartListRow
        // and only while a presenter is attached.
        public event EventHandler<RowLoadedEventArgs> RowLoaded;
        // Re-raised from the grid's Sorting event with the grid as sender and the sorting
        // arguments passed through unchanged.
        public event EventHandler SortingGrid;
        // Raised only by SelectedFromComboOnMulti.
        public event Action MadeVisible;
        // Raised at the start of CleanUpControl, before the timer, handlers and child controls are
        // torn down, so subscribers still see a working control.
        public event Action OnCleanupControl;

        #endregion

        #region Fields
        private SmartListPresenter _presenter;
        // Built lazily by CustomFilterDescriptor and set back to null by ResetSearch; while it is
        // null, the next read rebuilds it from the current string columns.
        private GridRowContainsFilterDescriptor _customFilterDescriptor;
        private ColScaleTypes _scaling;
        // Maps each row selected before a saved layout is applied to whether it was the current
        // item; SaveSelections fills it and RestoreSelections empties it.
        protected Dictionary<SmartListRow, bool> _savedSelections;
        // The single filter added from the filter combo box; it is removed from the grid when the
        // combo selection moves away from it.
        protected FilterDescriptor _currentFilter;
        // Exists only when the presenter shows a search panel; each restart delays the search
        // filter until 250 ms pass without another restart.
        private DispatcherTimer _searchTimer;
        // Compared with the smart combo box's selected content to detect the entry that opens a
        // smart list instead of selecting a value.
        private string SMART_LIST_TEXT = RS.GLOBAL_SMART_LIST;
        // Static, so one drag visual is shared by every instance of this view; it is created in
        // OnDragInitialize and cleared when a drag completes.
        public static TreeViewDragCue DragCue;
        // Static flag set when a drag starts on a column header. While it is set, every drag
        // handler here returns at once, so header reordering is not treated as a row drag.
        // OnDragDropCompleteHandler clears it.
        public static bool IsDraggingHeaderCell = false;
        // Set at the end of CleanUpControl; Unloaded releases the presenter and the search boxes
        // only once this is true.
        private bool _clean;
        private TextBox _searchTB;
        // Time of the last keystroke used for type-ahead row search; its default value makes the
        // first keystroke always start a fresh search text.
        private DateTime _lastTextEnteredAt;
        private string _currentText;
        #endregion

        // The template dictionaries start empty so they are never null. Entries must be added
        // before Initialize, because CreateColumns reads them only while building columns.
        public SmartListView()
        {
            InitializeComponent();
            _searchTB = _searchTB_leaveNameAloneForL10nPurposes_SL;

            ColumnCellTemplates = new DataTemplateDictionary();
            ColumnCellTemplateSelectors = new DataTemplateSelectorDictionary();
        }

        // Order matters here. Events are subscribed before presenter.Initialized so the view is
        // already listening, and PopulateView builds the columns before SaveAndRestoreState reads
        // them to take the original snapshot. The saved layout is applied last. A ForcedGridHeight
        // of zero or less leaves the grid's height as laid out.
        public void Initialize([NotNull] SmartListPresenter presenter)
        {
            _presenter = presenter;
            InitEvents();
            _presenter.Initialized();
            DataContext = _presenter;

            if (presenter.ForcedGridHeight > 0)
            {
                _dataGrid.Height = presenter.ForcedGridHeight;
            }
            PopulateView();
            SaveAndRestoreState();
            _dataGrid.Focus();
            // Receive mouse-down events on the grid even when they were already handled
            _dataGrid.RemoveHandler(MouseLeftButtonDownEvent, new MouseButtonEventHandler(_dataGrid_MouseLeftButtonDown));
            _dataGrid.AddHandler(MouseLeftButtonDownEvent, new MouseButtonEventHandler(_dataGrid_MouseLeftButtonDown), true);
            // The timer is created only when the search panel is shown; drag-and-drop handlers are
            // attached last, once the grid is fully populated.
            InitSearchTimer();
            InitDragAndDrop();
        }

        // Returns without subscribing when no presenter is set. Each subscription here has a
        // matching removal in ClearEvents, and the two lists need to stay in step when events are
        // added.
        private void InitEvents()
        {
            if (_presenter == null)
            {
                return;
            }
            _presenter.ConfirmDelete += _presenter_ConfirmDeleteEvent;
            _presenter.SelectAllMenuClick += _presenter_SelectAllClick;
            _presenter.GetSelectedRows += GetSelectedRows;
            _presenter.SelectRow += SelectRow;
            _presenter.CountMenuClick += _presenter_CountMenuClick;
            _presenter.SelectKeys += _presenter_SelectKeys;
            _presenter.RestoreGridViewSettings += _presenter_RestoreGridViewSettings;
            _presenter.InfoMessage += _presenter_InfoMessage;
            _presenter.DisplaySeriousError += DisplaySeriousError;
            _presenter.DisplayWarning += DisplayWarningMessage;
            _presenter.AskYesNoCancelQuestion += _presenter_AskYesNoCancelQuestion;
            _presenter.SaveSmartListSettings += SaveSLSettings;
            _presenter.ExcelMenuClick += ExportToExcel;
            _presenter.PrintMenuClick += PrintSLHandler;
            _presenter.PrintPreviewMenuClick += PrintPreviewHandler;
            _presenter.ResetSearchEvent += ResetSearch;
        }

        // One-shot flag: when true, the next Loaded skips focusing the search box, and Loaded then
        // sets it back to false.
        public bool PreventFocusOnLoad
        {
            get; set;
        }

        public RadGridView DataGrid
        {
            get { return _dataGrid; }
        }

        /// <summary>
        /// Sets the print column sizing strategy
        /// </summary>
        [DefaultValue(ColScaleTypes.Grid)]
        public ColScaleTypes PrintColScaling
        {
            get
            {
                return _scaling;
            }
            set
            {
                // Stored only here; DoPrint passes it to SLPrinting as the column sizing mode.
                _scaling = value;
            }
        }

        #region properties

        /// <summary>
        ///   Filter descriptor needed for the searching functionality
        /// </summary>
        public GridRowContainsFilterDescriptor CustomFilterDescriptor
        {
            get
            {

                // Built on first read from the bound columns whose DataType is string at that
                // moment, so a column added later is searched only after ResetSearch clears the
                // cached descriptor. For example, with columns Name (string), Count (int) and
                // Notes (string), the search covers Name and Notes only.
                if (_customFilterDescriptor == null)
                {
                    var stringBoundColumns = _dataGrid.Columns.OfType<GridViewBoundColumnBase>().Where(c => c.DataType == typeof(string));
                    _customFilterDescriptor = new GridRowContainsFilterDescriptor(stringBoundColumns);
                    // Clearing removes every filter on the grid, including one added from the
                    // filter combo box, so the search descriptor is the only filter right after it
                    // is built.
                    _dataGrid.FilterDescriptors.Clear();
                    _dataGrid.FilterDescriptors.Add(_customFilterDescriptor);
                }

                return _customFilterDescriptor;
            }
        }

        /// <summary>
        ///   Selected keys are the keys of the currently selected row.
        /// </summary>
        public List<object[]> SelectedKeys
        {
            get
            {
                // Returns one key array per selected row, in the grid's selection order; with no
                // selection the list is empty, never null.
                List<object[]> selectedKey = new List<object[]>();
                List<SmartListRow> selectedRows = GetSelectedRows();
                if (selectedRows != null)
                {
                    foreach (SmartListRow row in selectedRows)
                    {
                        var keys = row.GetKeys();
                        selectedKey.Add(keys);
                    }
                }
                return selectedKey;
            }

            set
            {
                // Selection must change on the grid's thread. From another thread the call is
                // marshalled with Invoke, which waits until SetSelectedKeys has finished.
                if (_dataGrid.Dispatcher.CheckAccess())
                {
                    SetSelectedKeys(value);
                }
                else
                {
                    _dataGrid.Dispatcher.Invoke(DispatcherPriority.Normal,
                                                    new SetSelectedKeysDelegate(SetSelectedKeys), value);
                }
            }
        }
        public delegate void SetSelectedKeysDelegate(List<object[]> value);

        // Selects every row in the presenter's data whose key parts match one of the requested
        // keys, scanning from the last row, and falls back to the first row when nothing is
        // selected. Each requested key is matched by at most one row, and a row that matches one
        // key is not compared against the rest.
        void SetSelectedKeys(List<object[]> value)
        {
            _dataGrid.SelectedItems.Clear();
            // Selection is cleared first, so an empty grid ends with nothing selected whatever
            // keys were asked for.
            if (RowCount == 0)
            {
                return;
            }
            if (value == null || value.Count == 0)
            {
                SelectFirstRow();
            }
            else
            {
                // found[i] is set once value[i] has matched a row. Found keys are skipped, so
                // another row with the same key is not selected as well.
                bool[] found = new bool[value.Count];
                bool allFound = false;
                int count = _presenter.ListData.Count;
                // Walks ListData from the end to the start. Example: with rows keyed 1 to 10 and
                // requested keys {3} and {8}, row 8 matches first and then row 3. allFound becomes
                // true at row 3, and the scan stops without visiting rows 2 and 1.
                for (int index = count - 1; index >= 0; index--)
                {
                    SmartListRow row = _presenter.ListData[index];
                    if (row != null)
                    {
                        object[] a = row.GetKeys();
                        bool select = false;
                        for (int i = 0; i < value.Count; i++)
                        {
                            if (!found[i])
                            {
                                object[] b = value[i];
                                if (a.Length != b.Length)
                                {
                                    // Every requested key must have exactly as many parts as the
                                    // row's keys. A mismatch stops the whole selection with an
                                    // exception instead of skipping that key.
                                    throw new Exception("Key contains a different number of parts than defined in the smartlist list: " + row.GetType());
                                }
                                select = true;
                                for (int j = 0; j < a.Length; j++)
                                {
                                    object o = a[j];
                                    object o2 = b[j];
                                    // Two null parts count as equal; a null part never equals a
                                    // non-null one.
                                    if (o == null)
                                    {
                                        if (o2 == null)
                                        {
                                            continue;
                                        }
                                        select = false;
                                        break;
                                    }
                                    // Parts are compared with Equals on the boxed values, so they
                                    // must match in type as well as value: an int 5 does not match
                                    // a long 5.
                                    if (o.Equals(o2))
                                    {
                                        continue;
                                    }
                                    select = false;
                                    break;
                                }
                                // On a match the remaining keys are not tried for this row.
                                // allFound is recomputed by scanning the whole found array and is
                                // true only when every requested key has matched.
                                if (select)
                                {
                                    found[i] = true;
                                    allFound = true;
                                    foreach (bool isFound in found)
                                    {
                                        if (!isFound)
                                        {
                                            allFound = false;
                                            break;
                                        }
                                    }
                                    break;
                                }
                            }
                        }
                        if (select)
                        {
                            _dataGrid.SelectedItems.Add(row);
                        }
                    }
                    // Once all keys have matched, the view scrolls to SelectedItems[0]. That is
                    // the match nearest the end of ListData, because rows were added in reverse
                    // order.
                    if (allFound)
                    {
                        if (_dataGrid.SelectedItems != null && _dataGrid.SelectedItems.Count > 0)
                        {
                            _dataGrid.ScrollIntoView(_dataGrid.SelectedItems[0]);
                        }
                        break;
                    }
                }
            }
            // Also reached when none of the keys matched. Any non-empty grid ends up with the
            // first row selected unless NoFirstItemSelect is set.
            if (_dataGrid != null && _dataGrid.SelectedItems != null && _dataGrid.SelectedItems.Count == 0
                && _dataGrid.Items.Count > 0)
            {
                SelectFirstRow();
            }
        }
        #endregion

        #region Column stuff

        // Cell templates keyed by column UniqueName; CreateColumns assigns a matching entry as the
        // column's CellTemplate.
        [NotNull]
        public DataTemplateDictionary ColumnCellTemplates
        {
            get;
            set;
        }

        // Cell template selectors keyed by column UniqueName; when a name has both a selector and
        // a template, CreateColumns sets both on the column.
        [NotNull]
        public DataTemplateSelectorDictionary ColumnCellTemplateSelectors
        {
            get;
            set;
        }

        public GridLinesVisibility GridLinesVisibility
        {
            get
            {
                return _dataGrid.GridLinesVisibility;
            }
            set
            {
                _dataGrid.GridLinesVisibility = value;
            }
        }

        public double RowHeight
        {
            get
            {
                return _dataGrid.RowHeight;
            }
            set
            {
                _dataGrid.RowHeight = value;
            }
        }

        // Only a search panel needs the debounce timer; without one, _searchTB_TextChanged and
        // ResetSearch find it null and do nothing. The timer starts disabled, and its Tick handler
        // is attached in the Loaded handler.
        void InitSearchTimer()
        {
            if (_presenter.ShowSearchPanel)
            {
                _searchTimer = new DispatcherTimer { Interval = new TimeSpan(0, 0, 0, 0, 250), IsEnabled = false };
            }
        }

        // Rebuilds all grid columns and initial groups from the presenter's column list, in list
        // order. Bool columns without a custom template become check-box columns, and all others
        // become data columns. Auto-generation is switched off so that only these columns appear.
        void CreateColumns()
        {
            _dataGrid.Columns.Clear();
            _dataGrid.GroupDescriptors.Clear();

            _dataGrid.AutoGenerateColumns = false;

            var index = 0;

            foreach (var col in _presenter.ColumnsList)
            {
                GridViewBoundColumnBase gridCol;
                if (col.HasCustomTemplate == false && col.DataType == typeof(bool))
                {
                    gridCol = new GridViewCheckBoxColumn();
                    if (!col.IsReadOnly)
                    {
                        gridCol.EditTriggers = GridViewEditTriggers.CurrentCellClick;
                        ((GridViewCheckBoxColumn)gridCol).AutoSelectOnEdit = true;
                    }
                }
                else
                {
                    gridCol = new GridViewDataColumn();
                }

                // The column's DataContext is the presenter's column object, which is what the
                // IsVisible binding below resolves against.
                gridCol.DataContext = col;
                gridCol.UniqueName = col.UniqueName;
                gridCol.Header = col.DisplayName;
                gridCol.DataType = col.DataType;
                gridCol.IsSortable = col.IsSortable;
                gridCol.IsVisible = col.IsVisible;
                gridCol.IsFilterable = col.IsFilterable;
                gridCol.IsGroupable = col.IsGroupable;
                gridCol.IsResizable = col.IsResizable;
                gridCol.IsReadOnly = col.IsReadOnly;

                // Custom sorting is enabled only for reference types other than string. A DateTime
                // or int column keeps the grid's built-in sorting, and a column typed as some
                // class gets custom sorting. RetrieveSavedState checks this flag before touching
                // SortingState.
                gridCol.IsCustomSortingEnabled = !col.DataType.IsValueType && (col.DataType != typeof(string));
                gridCol.TextTrimming = TextTrimming.CharacterEllipsis;

                if (col.MinWidth != null)
                {
                    gridCol.MinWidth = (double)col.MinWidth.Value;
                }
                if (col.MaxWidth != null)
                {
                    gridCol.MaxWidth = (double)col.MaxWidth.Value;
                }

                // The first column in the list gets a minimum width of 1 when none was set, so it
                // cannot be sized down to zero.
                if (index == 0 && gridCol.MinWidth == 0)
                {
                    gridCol.MinWidth = 1;
                }

                string formatString = col.FormatString;
                if (!string.IsNullOrEmpty(formatString))
                {
                    // A bare format such as N2 is wrapped into {0:N2}; a string that already
                    // starts with a brace, such as {0:C}, is used unchanged.
                    gridCol.DataFormatString = formatString.StartsWith("{") ? formatString : "{0:" + formatString + "}";
                }

                index++;

                // The two-way binding keeps the column object's IsVisible and the grid column in
                // step, so hiding a column in the grid also updates the presenter's column object.
                // It replaces the value assigned to IsVisible above.
                var visibilityBinding = new Binding("IsVisible") {Mode = BindingMode.TwoWay};
                gridCol.SetBinding(GridViewColumn.IsVisibleProperty, visibilityBinding);
                // A fill proportion wins over every other width setting: a value of 2 gives a 2*
                // star width that shares the leftover space. Otherwise the column is Auto or takes
                // the fixed Width.
                if (col.FillWidthProportion != null)
                {
                    gridCol.Width = new GridViewLength(col.FillWidthProportion.Value, GridViewLengthUnitType.Star);
                }
                else
                {
                    gridCol.Width = col.AutoWidth ? GridViewLength.Auto : (GridViewLength)col.Width;
                }
                if (!string.IsNullOrEmpty(col.SortMemberPath))
                {
                    gridCol.SortMemberPath = col.SortMemberPath;
                }

                gridCol.TextAlignment = col.TextAlignment;

                string colname = gridCol.UniqueName;

                if (ColumnCellTemplateSelectors.ContainsKey(colname))
                {
                    gridCol.CellTemplateSelector = ColumnCellTemplateSelectors[colname];
                }

                if (ColumnCellTemplates.ContainsKey(colname))
                {
                    gridCol.CellTemplate = ColumnCellTemplates[colname];
                }

                _dataGrid.Columns.Add(gridCol);

                // Columns marked as grouped at start get a group descriptor. Its direction comes
                // from the column's SortState, and any other state leaves the descriptor's default
                // direction.
                if (col.IsGroupedInitially)
                {
                    var groupDescriptor = new ColumnGroupDescriptor {Column = gridCol};
                    switch (col.SortState)
                    {
                        case SmartListColumn.SortingState.Ascending:       
                            groupDescriptor.SortDirection = ListSortDirection.Ascending;
                            break;
                        case SmartListColumn.SortingState.Descending:
                            groupDescriptor.SortDirection = ListSortDirection.Descending;
                            break;
                    }
                    _dataGrid.GroupDescriptors.Add(groupDescriptor);
                }
            }
        }

        // Builds the columns before SetDefaulSort, which looks columns up by name. It then applies
        // the presenter flags, panel layout, selection mode, button docking and theme, reading
        // each setting from the presenter here.
        void PopulateView()
        {
            CreateColumns();
            SetDefaulSort();

            SetGridByFlags();

            _dataGrid.ShowGroupPanel = _presenter.ShowGroupPanel;
            _dataGrid.AutoExpandGroups = _presenter.AutoExpandGroups;
            _dataGrid.RowIndicatorVisibility = _presenter.ShowRowIndicator ? Visibility.Visible : Visibility.Collapsed;
            AdjustSmartComboBoxLocation();
            AdjustSearchTextBoxWidth();
            // Multiple selection maps to Extended mode, where Ctrl and Shift extend the selection;
            // otherwise only one row can be selected.
            _dataGrid.SelectionMode = _presenter.AllowMultipleSelection
                                          ? SelectionMode.Extended
                                          : SelectionMode.Single;

            DockButtonList();
            SetTheme();
        }

        // The search box spans two grid columns when neither combo box is shown.
        void AdjustSearchTextBoxWidth()
        {
            if (_presenter.ShowSearchPanel)
            {
                if (!_presenter.ShowSmartComboBox && !_presenter.ShowComboBox)
                {
                    _searchTB.SetValue(Grid.ColumnSpanProperty, 2);
                }
            }
        }

        // With a search panel, no remote panel and a smart combo box, the combo box moves out of
        // the remote panel into column 2 of the search grid, and its width is set to NaN
        // (automatic). In every other case it stays in its parent and gets the fixed width of 150.
        void AdjustSmartComboBoxLocation()
        {
            if (_presenter.ShowSearchPanel && !_presenter.ShowRemotePanel && _presenter.ShowSmartComboBox)
            {
                if (_remotePanel.Children.Contains(_smartComboBox))
                {
                    _remotePanel.Children.Remove(_smartComboBox);
                }
                if (!_searchGrid.Children.Contains(_smartComboBox))
                {
                    _searchGrid.Children.Add(_smartComboBox);
                    _smartComboBox.SetValue(Grid.ColumnProperty, 2);
                    _smartComboBox.Width = double.NaN;
                }
            }
            else
            {
                _smartComboBox.Width = SMART_COMBOBOX_WIDTH;
            }
        }

        // Any theme value without its own case falls back to the Windows 7 theme, the same as the
        // Windows7 case.
        void SetTheme()
        {
            switch (_presenter.SmartListTheme)
            {
                case SmartListModel.Themes.OfficeBlack:
                    _dataGrid.SetValue(StyleManager.ThemeProperty, new Office_BlackTheme());
                    break;
                case SmartListModel.Themes.OfficeBlue:
                    _dataGrid.SetValue(StyleManager.ThemeProperty, new Office_BlueTheme());
                    break;
                case SmartListModel.Themes.OfficeSilver:
                    _dataGrid.SetValue(StyleManager.ThemeProperty, new Office_SilverTheme());
                    break;
                case SmartListModel.Themes.Vista:
                    _dataGrid.SetValue(StyleManager.ThemeProperty, new VistaTheme());
                    break;
                case SmartListModel.Themes.Transparent:
                    _dataGrid.SetValue(StyleManager.ThemeProperty, new TransparentTheme());
                    break;
                case SmartListModel.Themes.Windows7:
                    _dataGrid.SetValue(StyleManager.ThemeProperty, new Windows7Theme());
                    break;
                default:
                    _dataGrid.SetValue(StyleManager.ThemeProperty, new Windows7Theme());
                    break;
            }
        }

        // When AutoSort is on, sorts by the key columns of the first data row, in key order. It
        // returns early and leaves existing sort descriptors in place when there is no data, no
        // AutoSort or no key columns. Key names without a sortable grid column are skipped.
        void SetDefaulSort()
        {
            if (_dataGrid == null)
            {
                return;
            }

            var data = _presenter.ListData;
            if (data == null || data.Count == 0)
            {
                return;
            }

            if (!_presenter.AutoSort)
            {
                return;
            }

            // Sort by all Key Columns
            var row = data[0];
            // Only the first row's key column names are read, and they are used for the whole
            // list.
            var cols = row.ColumnKeys;
            if (cols == null || cols.Length == 0)
            {
                return;
            }

            // Existing sorting is cleared only once key columns are known, so the sort descriptors
            // are replaced, not added to.
            _dataGrid.SortDescriptors.Clear();
            foreach (var col in cols)
            {
                var column = GetColumn(col);
                if (column == null || !column.IsSortable)
                {
                    continue;
                }

                _dataGrid.SortDescriptors.Add(new SortDescriptor { Member = col });
            }
        }

        // Read-only is only ever switched on here; a presenter that is not ReadOnly leaves the
        // grid's IsReadOnly as it was.
        void SetGridByFlags()
        {
            SetUseNoneItem();
            if (_presenter.ReadOnly)
            {
                SetReadOnly();
            }
        }

        void SetReadOnly()
        {
            _dataGrid.IsReadOnly = true;
        }

        // The link shows the presenter's NoneItemText, or the default no-selection text when that
        // is null or empty. Clicking the link clears the selection through _noneLink_LinkClicked.
        void SetUseNoneItem()
        {
            this._noneLink.Visibility = _presenter.UseNoneItemLink
                                            ? Visibility.Visible
                                            : Visibility.Collapsed;

            if (_presenter.UseNoneItemLink)
            {
                this._noneLink.Text = String.IsNullOrEmpty(_presenter.NoneItemText)
                                          ? RS.SL_NO_SELECTION
                                          : _presenter.NoneItemText;
            }
        }

        // Places the button list and the grid in rows of the outer layout grid. Top puts the
        // buttons in row 3 above the grid in row 4, and Left puts the grid in row 3 with the
        // buttons under it in row 4. Right puts both in row 3, with the buttons in column 0 and
        // the grid across columns 1 and 2. Any other value leaves the layout unchanged.
        void DockButtonList()
        {
            switch (_presenter.ButtonListDockSide)
            {
                case SmartListModel.ButtonListDockSide.Top:
                    _fourthRow.Height = GridLength.Auto;
                    _buttonList.SetValue(Grid.RowProperty, 3);
                    _buttonList.SetValue(Grid.ColumnProperty, 0);
                    _buttonList.SetValue(Grid.ColumnSpanProperty, 3);
                    _dataGrid.SetValue(Grid.RowProperty, 4);
                    _dataGrid.SetValue(Grid.ColumnProperty, 0);
                    _dataGrid.SetValue(Grid.ColumnSpanProperty, 3);
                    _buttonList.HorizontalAlignment = HorizontalAlignment.Center;
                    break;
                case SmartListModel.ButtonListDockSide.Left:
                    _fifthRow.Height = GridLength.Auto;
                    _dataGrid.SetValue(Grid.RowProperty, 3);
                    _dataGrid.SetValue(Grid.ColumnProperty, 0);
                    _dataGrid.SetValue(Grid.ColumnSpanProperty, 2);
                    _buttonList.SetValue(Grid.RowProperty, 4);
                    _buttonList.SetValue(Grid.ColumnProperty, 0);
                    _buttonList.SetValue(Grid.ColumnSpanProperty, 3);
                    _buttonList.HorizontalAlignment = HorizontalAlignment.Center;
                    break;
                case SmartListModel.ButtonListDockSide.Right:
                    _fifthRow.Height = GridLength.Auto;
                    _buttonList.SetValue(Grid.RowProperty, 3);
                    _buttonList.SetValue(Grid.ColumnProperty, 0);
                    _buttonList.SetValue(Grid.ColumnSpanProperty, 1);
                    _dataGrid.SetValue(Grid.RowProperty, 3);
                    _dataGrid.SetValue(Grid.ColumnProperty, 1);
                    _dataGrid.SetValue(Grid.ColumnSpanProperty, 2);
                    break;
            }
        }

        // Selection is always cleared, even when NoFirstItemSelect then keeps the first row from
        // being selected; otherwise the first row also becomes the current item.
        void SelectFirstRow()
        {
            _dataGrid.SelectedItems.Clear();
            if (RowCount == 0)
            {
                return;
            }

            if (!_presenter.NoFirstItemSelect)
            {
                _dataGrid.SelectedItems.Add(_dataGrid.Items[0]);
                _dataGrid.CurrentItem = _dataGrid.Items[0];
            }
        }

        // The index refers to the grid's items as they are currently ordered, not to the
        // presenter's data order; NoFirstItemSelect leaves the selection empty.
        public void SelectRow(int index)
        {
            _dataGrid.SelectedItems.Clear();
            if (RowCount == 0)  return;

            if (!_presenter.NoFirstItemSelect)
            {
                _dataGrid.SelectedItems.Add(_dataGrid.Items[index]);
                _dataGrid.CurrentItem = _dataGrid.Items[index];
                _dataGrid.SelectedItem = _dataGrid.Items[index];
            }
        }


        // Follows the same rules as the index overload but takes the row object itself.
        public void SelectRow(SmartListRow row)
        {
            _dataGrid.SelectedItems.Clear();
            if (RowCount == 0)  return;

            if (!_presenter.NoFirstItemSelect)
            {
                _dataGrid.SelectedItems.Add(row);
                _dataGrid.CurrentItem = row;
                _dataGrid.SelectedItem = row;
            }
        }

        public bool SetFocusToGrid()
        {
            return _dataGrid.Focus();
        }

        // Counts the grid's Items collection; SetSelectedKeys, SelectFirstRow and both SelectRow
        // overloads use it to stop early when the grid is empty.
        public int RowCount
        {
            get { return _dataGrid.Items.Count; }
        }

        public int SelectedRowCount
        {
            get { return _dataGrid.SelectedItems.Count; }
        }

        // Selected items that are not SmartListRow are left out. When nothing is selected the
        // result is an empty list, never null.
        public List<SmartListRow> GetSelectedRows()
        {
            var selectedItems = _dataGrid.SelectedItems.OfType<SmartListRow>();

            if (selectedItems.Count() <= 0)
            {
                return new List<SmartListRow>();
            }

            return selectedItems.ToList();
        }

        // Unlike GetSelectedRows, this returns null when the grid has no items, so callers must
        // check for null. Every item is cast to SmartListRow.
        public List<SmartListRow> GetAllRows()
        {
            var rowCollection = _dataGrid.Items;
            List<SmartListRow> rows = new List<SmartListRow>(rowCollection.Count);
            foreach (SmartListRow row in rowCollection)
            {
                rows.Add(row);
            }

            if (rows.Count <= 0)
            {
                return null;
            }

            return rows;
        }
        #endregion
        /// <summary>
        /// Display Item Count.
        /// </summary>
        public void DisplayItemCount()
        {
            // Builds the message from the total and selected counts, then appends the current
            // item's one-based position. For example, a current item at index 4 is reported as 5.
            // No position is added when there is no current item.
            String msg = RS.CUI_ITEMS_INFO(RowCount, SelectedRowCount);

            if (_dataGrid.CurrentItem != null)
            {
                msg += RS.CURRENT_ITEM_0(_dataGrid.Items.IndexOf(_dataGrid.CurrentItem) + 1);
            }
            MessageBoxNew.Info(this, msg, ItemCountMessageBoxClosed);
        }

        // Focus returns to the grid whichever button closed the message box.
        private void ItemCountMessageBoxClosed(Result result, MessageBoxModel messageboxmodel)
        {
            _dataGrid.Focus();
        }

        void _presenter_RestoreGridViewSettings(object sender, EventArgs e)
        {
            RestoreGridViewSettings();
        }

        // Goes through the SelectedKeys setter so the selection is applied on the grid's thread.
        void _presenter_SelectKeys(List<object[]> selectedKeys)
        {
            SelectedKeys = selectedKeys;
        }

        void _presenter_CountMenuClick(object sender, EventArgs e)
        {
            DisplayItemCount();
        }

        void _presenter_SelectAllClick(object sender, EventArgs e)
        {
            _dataGrid.SelectAll();
        }

        // The presenter's callback receives the yes or no answer from AskYesNoQuestion.
        void _presenter_ConfirmDeleteEvent(string message, Action<bool> canDeleteAnswer)
        {
            AskYesNoQuestion(message, canDeleteAnswer);
        }

        void _presenter_InfoMessage(string message,
                                    string detail,
                                    string showAgainText,
                                    MessageBoxModel.MessageBoxDialogClosed messageBoxDialogClosed)
        {
            MessageBoxNew.Info(this, message, detail, messageBoxDialogClosed);
        }

        // Selection is cleared before the presenter is told, so the presenter sees no selected
        // rows when it handles the click.
        void _noneLink_LinkClicked(object sender, RoutedEventArgs e)
        {
            _dataGrid.SelectedItems.Clear();
            _presenter.NoneLinkClicked(sender, e);
        }

        // Clears the search through the presenter's SearchTBText and puts focus back in the search
        // box.
        void _eraseBtn_Click(object sender, RoutedEventArgs e)
        {
            _presenter.SearchTBText = "";
            _searchTB.Focus();
        }

        // Swaps the combo's column filter. The old one is removed only when exactly one item was
        // deselected, and a new filter is added only when exactly one item was selected and its
        // Value is not null. A ViewFilter with a null Value therefore leaves no combo filter on
        // the grid. The presenter receives the new and old display names, or empty strings.
        void _comboBox_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            ViewFilter rem = null, curr = null;
            if (e.RemovedItems.Count == 1 && _currentFilter != null)
            {
                rem = e.RemovedItems[0] as ViewFilter;
                _dataGrid.FilterDescriptors.Remove(_currentFilter);
            }
            if (e.AddedItems.Count == 1)
            {
                curr = e.AddedItems[0] as ViewFilter;
                if (curr != null && curr.Value != null)
                {
                    _currentFilter = new FilterDescriptor
                    {
                        Member = curr.ColumnName,
                        Value = curr.Value,
                        IsCaseSensitive = curr.CaseSensitive,
                        Operator = ViewFilterOperatorToFilterOperator(curr.Operator)
                    };
                    _dataGrid.FilterDescriptors.Add(_currentFilter);
                }
            }
            _presenter.FilterComboBoxSelectionChanged(curr != null ? curr.DisplayName : string.Empty, rem != null ? rem.DisplayName : string.Empty);
        }

        // Lets the presenter rewrite the text of a text-box editor before editing starts; other
        // editor types are left as they are.
        void _dataGrid_PreparedCellForEdit(object sender, GridViewPreparingCellForEditEventArgs e)
        {
            TextBox edited = e.EditingElement as TextBox;

            if (edited != null)
            {
                string columnName = e.Column.UniqueName;
                edited.Text = _presenter.ModifyCellEditContents(e.Row.Item as SmartListRow, columnName, edited.Text);
            }
        }

        // Passes the cell, its row, the new and old values and the column's unique name to the
        // presenter; nothing happens when the event has no cell.
        void _dataGrid_CellEditEnded(object sender, GridViewCellEditEndedEventArgs e)
        {
            GridViewCell cell = e.Cell;
            var oldData = e.OldData;
            var newData = e.NewData;
   
            if (cell != null)
            {
                _presenter.CellEdited(cell, cell.ParentRow.Item as SmartListRow, newData, oldData, cell.Column.UniqueName);
            }
        }

        // Cells whose value is null are not reported to the presenter.
        void _dataGrid_CellLoaded(object sender, CellEventArgs e)
        {
            var cell = e.Cell as GridViewCell;
            if (cell != null && cell.Value != null)
            {
                if (_presenter != null)
                {
                    _presenter.Grid_CellLoaded(cell, e, cell.Column.UniqueName, cell.Value, cell.ParentRow.Item as SmartListRow);
                }
            }
        }

        // Runs once. It unsubscribes itself before applying the presenter's selected keys, so
        // later data loads do not reapply those keys here.
        void _dataGrid_DataLoaded(object sender, EventArgs e)
        {
            _dataGrid.DataLoaded -= _dataGrid_DataLoaded;
            if (_presenter != null && _presenter.SelectedKeys != null)
            {
                SelectedKeys = _presenter.SelectedKeys;
            }
        }

        // Every loaded row container gets a preview double-click handler that marks the event
        // handled, and RowUnloaded removes it again, so each add is paired with a remove.
        void _dataGrid_RowLoaded(object sender, RowLoadedEventArgs e)
        {
            GridViewRow row = e.Row as GridViewRow;
            if (row != null)
            {
                row.AddHandler(PreviewMouseDoubleClickEvent, new MouseButtonEventHandler(OnRowDoubleClick));
            }

            var viewRow = e.Row as GridViewRow;
            if (viewRow != null)
            {
                SmartListRow srow = viewRow.Item as SmartListRow;
                if (srow != null && _presenter != null)
                {
                    _presenter.Grid_RowLoaded(sender, e, srow);
                    // RowLoaded is raised only after the presenter has seen the row.
                    if (RowLoaded != null)
                        RowLoaded(sender, e);
                }
            }
        }

        void _dataGrid_RowUnloaded(object sender, RowUnloadedEventArgs e)
        {
            GridViewRow row = e.Row as GridViewRow;
            if (row != null)
            {
                row.RemoveHandler(PreviewMouseDoubleClickEvent, new MouseButtonEventHandler(OnRowDoubleClick));
            }
        }

        // Marks a double-click handled as it tunnels to a row, so elements inside the row do not
        // receive it.
        static void OnRowDoubleClick(object sender, MouseButtonEventArgs e)
        {
            // Ignore event if double click is on a row
            e.Handled = true;
        }

        /// <summary>
        /// Handles the right click event.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void OnRowRightMouseButtonClick(object sender, MouseButtonEventArgs e)
        {
            // select only one item when right clicking on a row
            GridViewRow row = (GridViewRow)sender;
            if (row != null)
            {
                // Right-clicking with at most one row selected just moves the current item. With
                // several rows selected and the clicked row among them, the other selected items
                // are captured, the current item is moved, and those items are added back, so the
                // multi-selection survives. A click on an unselected row only moves the current
                // item.
                if (SelectedRowCount <= 1)
                {
                    _dataGrid.CurrentItem = row.Item;
                }
                else
                {
                    if (_dataGrid.SelectedItems.Contains(row.Item))
                    {
                        var _offItems = _dataGrid.SelectedItems.Cast<object>().Where(item => item != row.Item).ToList();

                        _dataGrid.CurrentItem = row.Item;
                        foreach (var item in _offItems)
                        {
                            _dataGrid.SelectedItems.Add(item);
                        }
                    }
                    else
                    {
                        _dataGrid.CurrentItem = row.Item;
                    }
                }
            }
        }

        void _dataGrid_KeyUp(object sender, KeyEventArgs e)
        {
            switch (e.Key)
            {
                case Key.C:
                    if (PlatformHelpers.IsControlOrCommandPressed())
                    {
                    }
                    break;
            }
        }

        // Does nothing while a cell is being edited, so Delete, Insert and Backspace reach the
        // editor instead. Delete and Insert go to the presenter and are marked handled.
        void _dataGrid_PreviewKeyDown(object sender, KeyEventArgs e)
        {
            var _dataGrid = sender as RadGridView;
            if (_dataGrid != null && _dataGrid.CurrentCell != null && _dataGrid.CurrentCell.IsInEditMode)
            {
                return;
            }

            switch (e.Key)
            {
                case Key.Delete:
                    {
                        _presenter.DeleteKeyPressed();
                        e.Handled = true;
                        return;
                    }
                case Key.Insert:
                    {
                        _presenter.InsertKeyPressed();
                        e.Handled = true;
                        return;
                    }
            }

            // Backspace with no modifier or with only Shift trims the search text by one
            // character: abc becomes ab, and empty text stays empty.
            if ((Keyboard.Modifiers == ModifierKeys.None) || (Keyboard.Modifiers == ModifierKeys.Shift))
            {
                {
                    if (_presenter.ShowSearchPanel && e.Key == Key.Back)
                    {
                        int len = _presenter.SearchTBText.Length;
                        _presenter.SearchTBText = _presenter.SearchTBText.Substring(0, len > 0 ? len - 1 : 0);

                        e.Handled = true;
                    }
                }
            }
        }

        /// <summary>
        /// Handles both single letters and key strokes
        /// Uses a timestamp to track the last time a letter was typed and appends text to string every time,
        /// resetting the string if it has been more than X amount of time (currently 3 seconds)
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void _dataGrid_TextHit(object sender, TextCompositionEventArgs e)
        {
            // Typing into the search box itself is left to the text box. With a search panel,
            // characters typed on the grid are appended to the search text, upper-cased while
            // Shift is held, and the caret moves to the end. Without a search panel, the grid does
            // type-ahead on the first column.
            if (_searchTB.IsFocused)
            {
                return;
            }

            // if in search mode, show exact string
            if (_presenter.ShowSearchPanel)
            {
                string newChar = Keyboard.Modifiers == ModifierKeys.Shift
                                               ? e.Text.ToUpper()
                                              : e.Text;

                _presenter.SearchTBText += newChar;
                _searchTB.SelectionStart = _presenter.SearchTBText.Length;
                e.Handled = true;
            }
            else if (_dataGrid.Items.Count > 0 && _dataGrid.Columns.Count > 0)
            {
                // search a la Select control, find a row whose first column starts with the typed text
                string newText = e.Text;
                // Keystrokes less than three seconds apart build up _currentText, and a longer gap
                // starts again. Example: typing b and then e within three seconds searches for be.
                DateTime now = DateTime.Now;
                double interval = new TimeSpan(now.Ticks - _lastTextEnteredAt.Ticks).TotalSeconds;
                if (interval > 3)
                    _currentText = newText;
                else
                    _currentText += newText;
                _lastTextEnteredAt = now;

                int count = _dataGrid.Items.Count;
                int firstContainingPos = -1;
                for (int i = 0; i < count; i++)
                {
                    SmartListRow row = _dataGrid.Items[i] as SmartListRow;
                    if (row !=  null)
                    {
                        // Uses the first column of the Columns collection, not the first one on
                        // screen, and skips rows whose value there is not a string. Matching
                        // ignores case.
                        object theColVal = row.GetColVal(_dataGrid.Columns[0].UniqueName);
                        if (theColVal is string)
                        {
                            string s = (theColVal as string).ToLower();
                            if (s.StartsWith(_currentText.ToLower()))
                            {
                                _dataGrid.ScrollIndexIntoView(i);
                                _dataGrid.SelectedItem = row;
                                return;  //means we found it from the beginning so return..
                            }
                            // While it looks for the full text, the first row that starts with
                            // just the latest character is remembered as a fallback.
                            if (s.StartsWith(newText.ToLower()) && firstContainingPos == -1)
                            {
                                firstContainingPos = i;
                            }
                        }
                    }
                }
                // Example: with rows Apple, Banana and Ember and be typed, no row starts with be,
                // so Ember, the first row starting with e, is selected, and the buffer resets to e
                // so the next key builds on it.
                if (firstContainingPos >= 0)
                {
                    _dataGrid.ScrollIndexIntoView(firstContainingPos);
                    _dataGrid.SelectedItem = _dataGrid.Items[firstContainingPos];
                    _currentText = newText;
                }
            }
        }

        public void SelectedFromComboOnMulti()
        {
            Action onMadeVisible = MadeVisible;
            if (onMadeVisible != null)
                onMadeVisible();
        }

        // Forwards the grid's Sorting arguments unchanged, so subscribers can act on them as the
        // grid sorts.
        void _dataGrid_Sorting(object sender, GridViewSortingEventArgs e)
        {
            EventHandler sorting = SortingGrid;
            if (sorting != null)
            {
                sorting(sender, e);
            }
        }

        // Every selection change is reported without details; the presenter reads the selection
        // itself, for example through the GetSelectedRows event it holds.
        void _dataGrid_SelectionChanged(object sender, SelectionChangeEventArgs e)
        {
            _presenter.Grid_SelectionChanged();
        }

        // A click inside a row first calls Row_LeftButtonDown, and every click, on a row or not,
        // then calls Grid_LeftButtonDown. Both receive this view as sender.
        void _dataGrid_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            var originalSource = e.OriginalSource as FrameworkElement;
            if (originalSource != null)
            {
                var gridViewRow = originalSource.ParentOfType<GridViewRow>();

                if (gridViewRow != null)
                {
                    _presenter.Row_LeftButtonDown(this, e);
                }
            }
            _presenter.Grid_LeftButtonDown(this, e);
        }

        // Checks the double-click source in order. A header cell or header row swallows it, and a
        // row sends it to the presenter's OnRowDoubleClicked. An element whose parent is a Border
        // is swallowed unless the Border is in a Button template whose ButtonController allows
        // double-clicks. An empty area of the grid's scroll region goes to EmptyAreaDoubleClicked,
        // and anything else gets the base behaviour.
        protected override void OnPreviewMouseDoubleClick(MouseButtonEventArgs e)
        {
            var originalSource = e.OriginalSource as FrameworkElement;
            if (originalSource != null)
            {
                GridViewHeaderCell gridViewHeaderCell = originalSource.ParentOfType<GridViewHeaderCell>();
                if (gridViewHeaderCell != null)
                {
                    e.Handled = true;
                    return;
                }

                var gridViewHeaderRow = originalSource.ParentOfType<GridViewHeaderRow>();
                if (gridViewHeaderRow != null)
                {
                    e.Handled = true;
                    return;
                }

                var gridViewRow = originalSource.ParentOfType<GridViewRow>();
                if (gridViewRow != null)
                {
                    _presenter.OnRowDoubleClicked(this, e);
                    e.Handled = true;
                    return;
                }

                var border = originalSource.Parent as Border;
                var button = border == null ? null : border.TemplatedParent as Button;
                var buttonController = button == null ? null : button.DataContext as ButtonController;                
                // A Border that is not inside a Button gives a null controller, so double-clicks
                // on any element whose parent is a Border stop here unless a controller allows
                // them.
                if (border != null && (buttonController == null || !buttonController.AllowDoubleClick))
                {
                    e.Handled = true;
                    return;
                }

                if (IsElementInGridViewRootPanel(originalSource))
                {
                    _presenter.EmptyAreaDoubleClicked();
                    e.Handled = true;
                    return;
                }
            }

            base.OnPreviewMouseDoubleClick(e);
        }

        // Prepares the context menu for what was clicked. On a column header it records the header
        // text and unique name and calls SwitchContextMenu(true, true). Otherwise, a right-clicked
        // data cell in an unselected row selects that row and makes the cell current, so menu
        // commands act on it. The header row then gives SwitchContextMenu(true, false), and
        // anywhere else gives (false, true).
        void _gridContextMenu_Opened(object sender, RoutedEventArgs e)
        {
            base.Focus();
            // The column name is reset first, so a menu opened away from a header never keeps the
            // last header's name.
            _presenter.SelectedColumnName = string.Empty;
            var menu = (RadContextMenu)sender;
            var headerCell = menu.GetClickedElement<GridViewHeaderCell>();

            if (headerCell != null && _presenter != null)
            {
                _presenter.SelectedColumnName = headerCell.Column.Header.ToString ();
                _presenter.UniqueColumnName = headerCell.Column.UniqueName;
                _presenter.SwitchContextMenu(true, true);
            }
            else
            {
                var dataCell = menu.GetClickedElement<GridViewCell>();
                if (dataCell != null)
                {
                    GridViewRowItem row = dataCell.ParentRow;
                    if (!row.IsSelected)
                    {
                        _dataGrid.SelectedItem = row.DataContext;
                        dataCell.IsCurrent = true;
                    }
                }
                var clickedRow = menu.GetClickedElement<GridViewHeaderRow>();
                _presenter.SwitchContextMenu(clickedRow != null, clickedRow == null);
            }
        }
        // Climbs the Parent chain from the element until it meets an element named
        // PART_ScrollContentPresenter or the grid itself. A true result means the element is the
        // root panel or lies under the scroll content presenter. An element outside any
        // RadGridView gives false.
        protected static bool IsElementInGridViewRootPanel([NotNull]FrameworkElement element)
        {
            var _dataGrid = element.ParentOfType<RadGridView>();
            if (_dataGrid != null)
            {
                // Check items within the RootPanel
                if (element.Name == "PART_RootPanel")
                {
                    return true;
                }
                while (element != null
                       && element.Name != "PART_ScrollContentPresenter" && element != _dataGrid)
                {
                    // Loop until the GridView is found or PART_ScrollContentPresenter is found
                    element = element.Parent as FrameworkElement;
                }

                // Check items within the GridView
                if (element != null && element.Name == ("PART_ScrollContentPresenter"))
                {
                    return true;
                }
            }

            return false;
        }

        // Builds a one-line header from the print title, or from an empty string, and hands the
        // grid, the column scaling mode and the landscape flag to SLPrinting. The wait indicator
        // lasts for the whole render, and the string returned by SendToPDF is passed back to the
        // caller.
        private string DoPrint(bool preview, bool returnTempFile)
        {
            string ret;
            using (new WaitIndicator())
            {
                string[] header = {_presenter.SmartListPrintTitle ?? string.Empty};
                var slprint = new SLPrinting(_scaling, _presenter.PrintLandscape)
                {
                    SecondaryView = null, 
                    GridView = _dataGrid
                };
                ret = slprint.SendToPDF(header, _presenter.ShortName, !preview, returnTempFile);
            }
            return ret;
        }

        void PrintPreviewHandler(object sender, EventArgs eventArgs)
        {
            PrintPreview();
        }

        void PrintSLHandler(object sender, EventArgs eventArgs)
        {
            PrintSL();
        }

        /// <summary>
        /// Prints the smartlist in the Preview Mode.
        /// </summary>
        public virtual void PrintPreview()
        {
            DoPrint(true);
        }

        /// <summary>
        /// Prints the list.
        /// </summary>
        public virtual void PrintSL()
        {
            DoPrint(false);
        }
        
        // Prints without preview, asks SLPrinting for a temp file and returns its result; the
        // other print entry points discard the returned string.
        public string PrintPDFToFile()
        {
            return DoPrint(false, true);
        }

        public void DoPrint(bool preview)
        {
            DoPrint(preview, false);
        }

        // Exports the grid as it stands, using the presenter's always-export and never-export
        // column lists, behind a wait indicator.
        void ExportToExcel(object sender, EventArgs eventArgs)
        {
            using (new WaitIndicator())
            {
                SLGridUtils.SendToExcel(_dataGrid, false, _presenter.AlwaysExportColumns, _presenter.NeverExportColumns);
            }
        }   

        // Drops the cached search descriptor so the next read rebuilds it from the current string
        // columns, then restarts the debounce so the rebuilt filter is applied 250 ms later. With
        // no timer, only the cache is dropped.
        private void ResetSearch()
        {
            _customFilterDescriptor = null;
            if (_searchTimer != null)
            {
                _searchTimer.Stop();
                _searchTimer.Start();
            }
        }

        // One-shot: the timer is stopped on each tick, so one burst of typing gives one filter
        // update. Reading CustomFilterDescriptor here may rebuild it, which clears the other grid
        // filters.
        private void SearchTimerTick(object sender, EventArgs e)
        {
            if (_searchTimer != null)
            {
                _searchTimer.Stop();
            }

            CustomFilterDescriptor.FilterValue = _presenter.SearchTBText;

            _searchTB.Focus();
        }

        // Stop followed by Start restarts the 250 ms countdown. Example: keys at 0, 100 and 200 ms
        // apply the filter once, at about 450 ms.
        void _searchTB_TextChanged(object sender, TextChangedEventArgs e)
        {
            if (_searchTimer != null)
            {
                _searchTimer.Stop();
                _searchTimer.Start();
            }
        }

        // The original snapshot is taken before RetireveSavedState loads any saved layout, so it
        // records the columns as CreateColumns built them; RestoreGridViewSettings later copies it
        // back as the saved state.
        private void SaveAndRestoreState()
        {
            StoreOriginalSettings();
            _presenter.RetireveSavedState(false);
            RetrieveSavedState();
        }

        private void StoreOriginalSettings()
        {
            _presenter.OriginalState = CreateViewDoc();
        }

        // Records one ColumnDoc per grid column, in collection order: name, header text, hidden
        // flag, width or auto width, and sort direction. Before the control is loaded, the display
        // index is taken as the column's position and the width as its declared value. Returns
        // null when the grid has no columns.
        private ViewDoc CreateViewDoc()
        {
            if (_dataGrid == null || _dataGrid.Columns == null)
            {
                return null;
            }

            if (_dataGrid.Columns.Count > 0)
            {
                ViewDoc viewDoc = new ViewDoc();

                GridViewColumnCollection cols = _dataGrid.Columns;

                for (int ix = cols.Count, colNum = 0; colNum < ix; colNum++)
                {
                    // Every column is cast to GridViewBoundColumnBase, which holds for the columns
                    // CreateColumns makes.
                    GridViewBoundColumnBase col = (GridViewBoundColumnBase)cols[colNum];

                    var columnDoc = new ColumnDoc
                    {
                        ColNum = colNum,
                        FieldName = col.UniqueName,
                        VisibleIndex = IsLoaded ? col.DisplayIndex : colNum,
                        DisplayName = (col.Header).ToString(),
                        Hidden = !col.IsVisible,
                    };


                    if (col.Width.IsAuto)
                    {
                        columnDoc.IsAutoWidth = true;
                    }
                    else
                    {
                        columnDoc.Width = IsLoaded ? (int)col.ActualWidth : (int)col.Width.Value;
                    }
                    SortingState sortingState;
                    // Columns with no sort descriptor are stored as None; a sorted column stores
                    // Ascending or Descending from its first matching descriptor.
                    if (IsColumnSorted(col, out sortingState))
                    {
                        switch (sortingState)
                        {
                            case SortingState.Ascending:
                                columnDoc.SortOrder = (int)(ColumnsDoc.SortDirectionEnum.Ascending);
                                break;
                            case SortingState.Descending:
                                columnDoc.SortOrder = (int)(ColumnsDoc.SortDirectionEnum.Descending);
                                break;
                            case SortingState.None:
                                columnDoc.SortOrder = (int)(ColumnsDoc.SortDirectionEnum.None);
                                break;
                        }
                    }
                    else
                    {
                        columnDoc.SortOrder = (int)(ColumnsDoc.SortDirectionEnum.None);
                    }

                    viewDoc.Columns.Add(columnDoc);
                }

                return viewDoc;
            }

            return null;
        }

        // Stores each selected row with a flag that marks the current item. GetSelectedRows never
        // returns null, so the dictionary is always created, and it is empty when nothing is
        // selected.
        private void SaveSelections()
        {
            _savedSelections = null;
            List<SmartListRow> selectedRows = GetSelectedRows();
            if (selectedRows != null)
            {
                _savedSelections = new Dictionary<SmartListRow, bool>();
                foreach (var row in selectedRows)
                {
                    _savedSelections.Add(row, row == _dataGrid.CurrentItem);
                }
            }
        }

        // Reselects each row still in the grid whose entry was saved and makes the flagged one
        // current. Saved rows no longer in the grid are skipped. The saved set is then dropped, so
        // a second call does nothing.
        private void RestoreSelections()
        {
            if (_savedSelections != null)
            {
                _dataGrid.SelectedItems.Clear();
                for (int i = 0; i < RowCount; i++)
                {
                    SmartListRow row = _dataGrid.Items[i] as SmartListRow;
                    bool found;
                    if (row != null && _savedSelections.TryGetValue(row, out found))
                    {
                        _dataGrid.SelectedItems.Add(row);
                        if (found)
                        {
                            _dataGrid.CurrentItem = row;
                        }
                    }
                }
                _savedSelections = null;
            }
        }

        // Puts the original snapshot back as the saved state and applies it, then reapplies the
        // key-column default sort, which replaces the restored sort when AutoSort is on and there
        // is data.
        private void RestoreGridViewSettings()
        {
            _presenter.SavedState = _presenter.OriginalState;
            RetrieveSavedState();
            SetDefaulSort();
        }

        // Applies the saved width, visibility, display index and sort to each column named by
        // ColNum in the saved document. The selection is saved before sorting is rebuilt and
        // restored afterwards, because the sort change can reorder rows.
        private void RetrieveSavedState()
        {
            GridViewColumnCollection cols = _dataGrid.Columns;
            if (_presenter.SavedState != null && cols.Count > 0)
            {
                ColumnsDoc cds = _presenter.SavedState.Columns;
                ColumnDoc cd;
                // Stops without any change when the saved document lists fewer columns than the
                // grid or has no first entry.
                if (cds.Count < cols.Count || !cds.GetFirst(out cd))
                {
                    return;    // problem in prior rev or grid modified, cancel restore
                }

                SaveSelections();
                _dataGrid.SortDescriptors.Clear();

                // The loop ends when GetNext finds no more entries or reaches a ColNum past the
                // grid's last column. Example: in a grid of 5 columns, a document entry with
                // ColNum 5 stops the loop, and it and any later entries are skipped. Sort
                // descriptors are added in document order, which sets their priority.
                do
                {
                    GridViewBoundColumnBase col = (GridViewBoundColumnBase)cols[cd.ColNum];

                    col.Width = cd.IsAutoWidth ? GridViewLength.Auto : cd.Width;
                    col.IsVisible = !cd.Hidden;
                    // A VisibleIndex below zero leaves the column's display position unchanged.
                    if (cd.VisibleIndex >= 0)
                    {
                        col.DisplayIndex = cd.VisibleIndex;
                    }
                    // Custom-sorted columns have their SortingState reset before the saved
                    // direction is applied, so a column saved as unsorted ends up with None.
                    if (col.IsCustomSortingEnabled)
                    {
                        col.SortingState = SortingState.None;
                    }

                    switch ((ColumnsDoc.SortDirectionEnum)cd.SortOrder)
                    {
                        case ColumnsDoc.SortDirectionEnum.Ascending:
                            AddtoSortDescriptor(col.UniqueName, ListSortDirection.Ascending);
                            if (col.IsCustomSortingEnabled)
                            {
                                col.SortingState = SortingState.Ascending;
                            }
                            break;
                        case ColumnsDoc.SortDirectionEnum.Descending:
                            AddtoSortDescriptor(col.UniqueName, ListSortDirection.Descending);
                            if (col.IsCustomSortingEnabled)
                            {
                                col.SortingState = SortingState.Descending;
                            }
                            break;
                    }

                } while (cds.GetNext(ref cd) && cd.ColNum < cols.Count);

                RestoreSelections();
            }
        }

        /// <summary>
        /// Save changes made to smart list column width and visibility for future reload of lists
        /// </summary>
        /// <param name="sender">The calling object</param>
        /// <param name="e">Event arguments</param>
        private void SaveSLSettings(object sender, EventArgs e)
        {
            SaveSettings();
        }

        // Passes the current column layout to the presenter; nothing is saved when no presenter is
        // attached, as after cleanup.
        public void SaveSettings()
        {
            if (_presenter != null)
            {
                _presenter.SaveSettings(GetCurrentView());
            }
        }

        // When the grid has no columns, the presenter's saved state is returned in place of null,
        // so saving an empty grid does not wipe an earlier layout.
        private ViewDoc GetCurrentView()
        {
            ViewDoc current = CreateViewDoc();

            if (_presenter != null)
            {
                var savedState = _presenter.SavedState;
                if (current == null && savedState != null)
                {
                    return savedState;
                }
            }
            return current;
        }

        // Appends to the existing sort descriptors, so repeated calls build a multi-column sort in
        // call order.
        void AddtoSortDescriptor(string member, ListSortDirection sortDirection)
        {
            var sortDescriptors = _dataGrid.SortDescriptors;
            sortDescriptors.Add(new SortDescriptor
                                {
                                    Member = member,
                                    SortDirection = sortDirection,
                                });
        }

        // Matches the column against the sort descriptors by name. The first match decides, and
        // any direction other than Ascending counts as Descending.
        bool IsColumnSorted(GridViewBoundColumnBase column, out SortingState sortingState)
        {
            sortingState = SortingState.None;
            foreach (var sortDescriptor in _dataGrid.SortDescriptors)
            {
                if (GetColumnName(sortDescriptor) == column.UniqueName)
                {
                    sortingState = sortDescriptor.SortDirection == ListSortDirection.Ascending ? SortingState.Ascending : SortingState.Descending;
                    return true;
                }
            }
            return false;
        }

        // Handles descriptors that name a member and descriptors bound to a column; any other
        // descriptor yields an empty string.
        private static string GetColumnName(ISortDescriptor sortDescriptor)
        {
            var sortDescriptorBase = sortDescriptor as SortDescriptor;
            if (sortDescriptorBase != null)
            {
                return sortDescriptorBase.Member;
            }
            var columnSortDescriptor = sortDescriptor as ColumnSortDescriptor;
            if (columnSortDescriptor == null)
            {
                return string.Empty;
            }
            return columnSortDescriptor.Column.UniqueName;
        }
        
        /// <summary>
        /// This method is calling from view model and re-apply custom sorting using 
        /// given sortingState
        /// </summary>
        /// <param name="columnName">Name of the column that is to be used for sorting</param>
        /// <param name="sortingState">Sorting state</param>
        public void DoCustomSort(string columnName, SortingState sortingState)
        {
            // None only clears sorting; Ascending or Descending replaces it with a single sort on
            // that column.
            _dataGrid.SortDescriptors.Clear();
            if (sortingState != SortingState.None)
            {
                DoCustomSort(columnName, GetSortDirection(sortingState));
            }
        }

        /// <summary>
        /// This method is calling from view model and re-apply custom sorting using 
        /// given sortingState
        /// </summary>
        /// <param name="columnName">Name of the column that is to be used for sorting</param>
        /// <param name="sortingState">Sorting state</param>
        public void DoCustomSort(string columnName, ListSortDirection sortingState)
        {
            _dataGrid.SortDescriptors.Clear();
            AddtoSortDescriptor(columnName, sortingState);
        }

        // None falls through to Ascending; DoCustomSort never passes None here.
        private static ListSortDirection GetSortDirection(SortingState sortingState)
        {
            switch (sortingState)
            {
                case SortingState.Ascending:
                    return ListSortDirection.Ascending;
                case SortingState.Descending:
                    return ListSortDirection.Descending;
            }
            return ListSortDirection.Ascending;
        }

        /// <summary>
        /// Called when the UserControl is unloaded. Saves the settings and, once the control
        /// has been cleaned up, releases the presenter.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void _smartList_Unloaded(object sender, RoutedEventArgs e)
        {
            // Always make sure to Save changes made to Column Widths and Visibility
            SaveSettings();
            // SaveSettings runs on every unload. The presenter, the search box and the remote
            // search box are released only when CleanUpControl has already run; otherwise they are
            // kept for a later load.
            if (_clean)
            {
                _presenter.CleanUpMemory();
                _presenter = null;
                _searchTB = null;
                _remoteSearchTB = null;
            }
            if (_dataGrid != null)
            {
                // The mouse-down handler is removed on each unload, and _smartList_Loaded attaches
                // it again.
                _dataGrid.RemoveHandler(MouseLeftButtonDownEvent, new MouseButtonEventHandler(_dataGrid_MouseLeftButtonDown));
            }
        }

        // Removes the Loaded and Unloaded handlers, every presenter subscription made by
        // InitEvents, and the handlers on the search box, combo boxes, erase button, grid and
        // context menu. Each control is checked for null first.
        public void ClearEvents()
        {
            this.Unloaded -= _smartList_Unloaded;
            this.Loaded -= _smartList_Loaded;

            if (_presenter != null)
            {
                _presenter.ConfirmDelete -= _presenter_ConfirmDeleteEvent;
                _presenter.SelectAllMenuClick -= _presenter_SelectAllClick;
                _presenter.GetSelectedRows -= GetSelectedRows;
                _presenter.SelectRow -= SelectRow;
                _presenter.CountMenuClick -= _presenter_CountMenuClick;
                _presenter.SelectKeys -= _presenter_SelectKeys;
                _presenter.RestoreGridViewSettings -= _presenter_RestoreGridViewSettings;
                _presenter.InfoMessage -= _presenter_InfoMessage;
                _presenter.DisplaySeriousError -= DisplaySeriousError;
                _presenter.DisplayWarning -= DisplayWarningMessage;
                _presenter.AskYesNoCancelQuestion -= _presenter_AskYesNoCancelQuestion;
                _presenter.SaveSmartListSettings -= SaveSLSettings;
                _presenter.ExcelMenuClick -= ExportToExcel;
                _presenter.PrintMenuClick -= PrintSLHandler;
                _presenter.PrintPreviewMenuClick -= PrintPreviewHandler;
                _presenter.ResetSearchEvent -= ResetSearch;
            }
            if (_searchTB != null)
            {
                _searchTB.TextChanged -= _searchTB_TextChanged;
            }
            if (_smartGrid != null)
            {
                _smartGrid.PreviewKeyDown -= _smartGrid_PreviewKeyDown;
            }
            if (_smartComboBox != null)
            {
                _smartComboBox.DropDownClosed -= SmartComboBoxDropDownClosed;
            }
            if (_remoteSearchTB != null)
            {
                _remoteSearchTB.LostFocus -= RemoteSearchTBLostFocus;
            }
            if (_eraseBtn != null)
            {
                _eraseBtn.Click -= _eraseBtn_Click;
            }
            if (_comboBox != null)
            {
                _comboBox.SelectionChanged -= _comboBox_SelectionChanged;
            }
            if (_dataGrid != null)
            {
                _dataGrid.KeyUp -= _dataGrid_KeyUp;
                _dataGrid.SelectionChanged -= _dataGrid_SelectionChanged;
                _dataGrid.PreviewKeyDown -= _dataGrid_PreviewKeyDown;
                _dataGrid.Sorting -= _dataGrid_Sorting;
                _dataGrid.RowLoaded -= _dataGrid_RowLoaded;
                _dataGrid.CellEditEnded -= _dataGrid_CellEditEnded;
                _dataGrid.CellLoaded -= _dataGrid_CellLoaded;
            }
            if (_gridContextMenu != null)
            {
                _gridContextMenu.Opened -= _gridContextMenu_Opened;
            }
        }

        // Raises OnCleanupControl first. It then stops the search timer and detaches its Tick,
        // clears events, cleans up and drops the none link and the button list, and runs the base
        // cleanup. _clean is set only at the very end.
        public override void CleanUpControl()
        {
            var onCleanupControl = OnCleanupControl;
            if (onCleanupControl != null)
                onCleanupControl();

            if (_searchTimer != null)
            {
                _searchTimer.Stop();
                _searchTimer.Tick -= SearchTimerTick;
                _searchTimer = null;
            }

            ClearEvents();

            if (_noneLink != null)
            {
                _noneLink.LinkClicked -= _noneLink_LinkClicked;
                _noneLink.CleanUpControl();
                _noneLink = null;
            }

            if (_buttonList != null)
            {
                _buttonList.CleanUpControl();
                _buttonList = null;
            }

            base.CleanUpControl();
            _clean = true;
        }

        // Attaches the search timer's Tick and re-attaches the mouse-down handler on each load.
        // The filter combo box's width is fixed at its current rendered width, and the search box
        // takes focus unless PreventFocusOnLoad was set.
        void _smartList_Loaded(object sender, RoutedEventArgs e)
        {
            if (_searchTimer != null)
            {
                _searchTimer.Tick += SearchTimerTick;
            }

            if (_dataGrid != null)
            {
                // Unloaded removes this handler, so it is attached again on every load.
                _dataGrid.RemoveHandler(MouseLeftButtonDownEvent, new MouseButtonEventHandler(_dataGrid_MouseLeftButtonDown));
                _dataGrid.AddHandler(MouseLeftButtonDownEvent, new MouseButtonEventHandler(_dataGrid_MouseLeftButtonDown), true);
            }

            if (_comboBox.Visibility == Visibility.Visible)
            {
                _comboBox.Width = _comboBox.ActualWidth;
            }

            if (_presenter != null && _presenter.ShowSearchPanel && PreventFocusOnLoad == false)
            {
                _searchTB.Focus();
            }
            PreventFocusOnLoad = false;
        }

        /// <summary>
        /// fired when key is pressed on grid.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        void _smartGrid_PreviewKeyDown(object sender, KeyEventArgs e)
        {
            // Ignored while the filter combo box, the smart combo box or the button list has
            // keyboard focus, and while a cell is being edited, so those controls keep their own
            // keys.
            if (_comboBox.IsFocused || _smartComboBox.IsFocused || _buttonList.ContainsKeyboardFocus())
            {
                return;
            }

            if (_dataGrid.CurrentCell != null && _dataGrid.CurrentCell.IsInEditMode)
            {
                return;
            }

            switch (e.Key)
            {
                case Key.Enter:
                    {
                        // If the debounce timer is still running, the filter is applied at once so
                        // Enter acts on the filtered rows. The presenter is told whether the
                        // remote search box had focus.
                        if (_searchTimer != null && _searchTimer.IsEnabled)
                        {
                            CustomFilterDescriptor.FilterValue = _presenter.SearchTBText;
                        }
                        _presenter.EnterKeyPressed(_remoteSearchTB.IsFocused);
                        e.Handled = true;
                        break;
                    }

                case Key.Escape:
                    {
                        _presenter.EscKeyPressed(false);
                        e.Handled = true;
                        break;
                    }
                case Key.Up:
                case Key.Down:
                case Key.Right:
                case Key.Left:
                case Key.PageUp:
                case Key.PageDown:
                    // Navigation keys pull focus onto the grid when it does not have it; the key
                    // event is left unhandled.
                    if (!_dataGrid.IsFocused)
                    {
                        _dataGrid.Focus();
                    }
                    break;
            }
        }

        // Maps each ViewFilterOperator to the grid operator of the same name; any other value
        // becomes IsEqualTo.
        public static FilterOperator ViewFilterOperatorToFilterOperator(ViewFilterOperator vfo)
        {
            switch (vfo)
            {
                case ViewFilterOperator.IsEqualTo:
                    return FilterOperator.IsEqualTo;	
                case ViewFilterOperator.IsNotEqualTo:
                    return FilterOperator.IsNotEqualTo;	
                case ViewFilterOperator.IsGreaterThan:
                    return FilterOperator.IsGreaterThan;	
                case ViewFilterOperator.IsGreaterThanOrEqualTo:
                    return FilterOperator.IsGreaterThanOrEqualTo;			
                case ViewFilterOperator.IsLessThan:
                    return FilterOperator.IsLessThan;                   
                case ViewFilterOperator.IsLessThanOrEqualTo:
                    return FilterOperator.IsLessThanOrEqualTo;	
                case ViewFilterOperator.StartsWith:
                    return FilterOperator.StartsWith;
                case ViewFilterOperator.EndsWith:
                    return FilterOperator.EndsWith;	
                case ViewFilterOperator.Contains:
                    return FilterOperator.Contains;	
                case ViewFilterOperator.DoesNotContain:
                    return FilterOperator.DoesNotContain;			
                case ViewFilterOperator.IsContainedIn:
                    return FilterOperator.IsContainedIn;
                default:
                    return FilterOperator.IsEqualTo;
            }
        }

        /// <summary>
        /// Event handler that fires when smart combobox closes drop down.
        /// </summary>
        /// <param name="sender">Object</param>
        /// <param name="e">Event Arguments</param>
        void SmartComboBoxDropDownClosed(object sender, EventArgs e)
        {
            // Acts only when the presenter flagged a value change, and clears the flag first so a
            // later close without a change does nothing. Choosing the entry whose content equals
            // the smart list text opens a smart list; any other entry is reported as a selection
            // change.
            if (_presenter.SmartComboBoxValueChanged == false)
            {
                return;
            }
            _presenter.SmartComboBoxValueChanged = false;
            
            if (string.Compare(_presenter.SmartComboBoxSelectedValue.Content, SMART_LIST_TEXT) == 0) 
            {
                _presenter.OpenSmartList();
                return;
            }
            
            _presenter.SmartComboBoxSelectionChanged();
        }

        /// <summary>
        /// Initialized drag and drop event handlers
        /// </summary>
        void InitDragAndDrop()
        {
            // Drag start, drag-over, leave, drop and completion are handled on the data grid,
            // while the preview drag-over is handled on the outer smart grid.
            DragDropManager.AddDragInitializeHandler(_dataGrid, OnDragInitialize);
            DragDropManager.AddPreviewDragOverHandler(_smartGrid, OnPreviewDragOverHandler);
            DragDropManager.AddDragOverHandler(_dataGrid, OnDragOver);
            DragDropManager.AddDragLeaveHandler(_dataGrid, OnDragLeaveHandler);
            DragDropManager.AddDropHandler(_dataGrid, OnDropHandler);
            DragDropManager.AddDragDropCompletedHandler(_dataGrid, OnDragDropCompleteHandler);
        }

        // A header drag only clears the header flag. A row or file drag resets all of the
        // presenter's drag state and drops the shared drag visual.
        private void OnDragDropCompleteHandler(object sender, DragDropCompletedEventArgs e)
        {
            if (IsDraggingHeaderCell)
            {
                IsDraggingHeaderCell =false;
                return;
            }
            _presenter.IsDragStartedByMyself = false;
            _presenter.DataFiles = null;
            _presenter.Payload = null;
            DragCue = null;
            _presenter.IsDragInitialized = false;
        }

        // Completes the drop only when the presenter still reports that a drop is possible.
        private void OnDropHandler(object sender, DragEventArgs e)
        {
            if (IsDraggingHeaderCell)
            {
                return;
            }

            if (_presenter.IsDropPossible())
                _presenter.DropComplete();
        }

        // Hides the drag tooltip. For drags that did not start in this view, it also clears
        // DataFiles so the next entry captures the incoming data again.
        private void OnDragLeaveHandler(object sender, DragEventArgs e)
        {
            if (IsDraggingHeaderCell)
            {
                return;
            }

            if (DragCue != null)
            {
                DragCue.DragTooltipVisibility = Visibility.Collapsed;
            }
            if (!_presenter.IsDragInitialized)
            {
                _presenter.DataFiles = null;
            }
        }

        // Decides where a drop would land. Over a header cell or header row no drop is allowed,
        // and over a row that row becomes current and the presenter is told. Elsewhere the pointer
        // position decides between the blank area and no drop.
        private void OnPreviewDragOverHandler(object sender, DragEventArgs e)
        {
            if (IsDraggingHeaderCell)
            {
                return;
            }

            FrameworkElement originalSource = e.OriginalSource as FrameworkElement;
            if (originalSource != null)
            {
                GridViewHeaderCell headerCell = originalSource.ParentOfType<GridViewHeaderCell>();
                if (headerCell != null)
                {
                    _presenter.DraggingOverNoDropRegion();                    
                    e.Effects = DragDropEffects.None;
                    return;
                }

                GridViewHeaderRow headerRow = originalSource.ParentOfType<GridViewHeaderRow>();
                if (headerRow != null)
                {
                    _presenter.DraggingOverNoDropRegion();                    
                    e.Effects = DragDropEffects.None;
                    return;
                }

                GridViewRow row = originalSource.ParentOfType<GridViewRow>();
                if (row != null)
                {
                    _dataGrid.CurrentItem = row.Item as SmartListRow;
                    _presenter.DraggingOverRow(row.Item as SmartListRow);
                    return;
                }
                
                // The blank drop area leaves out 10 pixels at the top and left, 50 at the bottom
                // and 15 at the right. For a 400 by 300 grid, X must be between 10 and 385 and Y
                // from 10 up to, but not including, 250.
                Point position = e.GetPosition(_dataGrid);

                //Trying to dropping in blank area area, because it so close to edge
                // Don't puut the Drop window if over the footer.
                // Don't put the drop area when over the headers is the next item else qualifies
                if (position.Y >= 10 
                    && position.Y < _dataGrid.ActualHeight - 50 
                    && position.X > 10 
                    && position.X < _dataGrid.ActualWidth - 15)
                {
                    _presenter.DraggingOverBlankArea();
                    return;
                }

                _presenter.DraggingOverNoDropRegion();                    
                e.Effects = DragDropEffects.None;
            }
        }

        // For a drag that comes from outside, the first DragOver stores its DataObject in
        // DataFiles so the presenter can judge it, and later DragOvers keep that object. The
        // effects and the drag cue's tooltip then follow the presenter's IsDropPossible.
        private void OnDragOver(object sender, DragEventArgs e)
        {
            if(IsDraggingHeaderCell)
            {
                return;
            }

            if (_presenter.Payload == null && e.Data != null && _presenter.IsDragInitialized == false && _presenter.DataFiles == null)
            {
                var dataObject = e.Data as DataObject;
                if (dataObject != null)
                {
                    _presenter.DataFiles = dataObject;
                }
            }
            
            bool isDropPossible = _presenter.IsDropPossible();
            // A possible drop allows both copy and move, otherwise nothing. The tooltip shows only
            // when a drop is possible and there is DragActionContent.
            e.Effects = isDropPossible ? DragDropEffects.Copy | DragDropEffects.Move : DragDropEffects.None;
            if (DragCue != null)
            {
                DragCue.IsDropPossible = isDropPossible;
                if (isDropPossible && !string.IsNullOrEmpty(_presenter.DragActionContent))
                {
                    DragCue.DragTooltipVisibility = Visibility.Visible;
                    DragCue.DragTooltipContent = _presenter.DragActionContent;
                }
                else
                {
                    DragCue.DragTooltipVisibility = Visibility.Collapsed;
                }
            }
            e.Handled = true;
        }

        // A drag from a column header only sets the static header flag. Otherwise, when the
        // presenter can set a payload, the drag is marked as started here. Its data is a file drop
        // of the paths in DataFiles if that is a list of strings, or else the payload itself. A
        // drag cue showing the payload items follows the pointer, and the event is always marked
        // handled.
        private void OnDragInitialize(object sender, DragInitializeEventArgs args)
        {
            FrameworkElement originalSource = args.OriginalSource as FrameworkElement;
            if (originalSource != null)
            {
                var headerCellElement = originalSource as GridViewHeaderCell;
                if (headerCellElement != null)
                {
                    IsDraggingHeaderCell =true;
                    return;
                }
            }

            if (_presenter.SetPayload())
            {
                // Cursor is read before the drag data is built and assigned back afterwards, so it
                // ends as it started.
                var cursor = Cursor;
                _presenter.IsDragInitialized = true;
                _presenter.IsDragStartedByMyself = true;

                args.AllowedEffects = DragDropEffects.All;

                if (_presenter.DataFiles is List<string> localData)
                {
                    Cursor = cursor;
                    DataObject dataObject = new DataObject(DataFormats.FileDrop, localData.ToArray(), true);
                    args.Data = dataObject;
                }
                else
                {
                    Cursor = cursor;
                    DataObject dataObject = new DataObject(_presenter.Payload);
                    args.Data = dataObject;
                }
                
                DragCue = new TreeViewDragCue
                {
                    ItemsSource = _presenter.Payload as IEnumerable,
                    ItemTemplate = TryFindResource("DragCueTemplate") as DataTemplate,
                    DropImpossibleIconTemplate = new DataTemplate()
                };
                DragCue.SetValue(StyleManager.ThemeProperty, DefaultStyle.APP_THEME);


                // The drag visual sits 10 pixels to the right of and 3 pixels below the point
                // where the drag began.
                args.DragVisualOffset = new Point(args.RelativeStartPoint.X + 10, args.RelativeStartPoint.Y + 3);
                args.DragVisual = DragCue;
            }

            args.Handled = true;
        }

        private void DisplaySeriousError(string message)
        {
            MessageBoxNew.SeriousError(this, message, null);
        }

        private void DisplayWarningMessage(string message)
        {
            MessageBoxNew.Warning(this, message, null);
        }

        // Asks with the standard message box, with Cancel as the default button; closing it
        // without choosing also gives Cancel.
        Result _presenter_AskYesNoCancelQuestion(string question)
        {
            var result = System.Windows.MessageBox.Show(question, string.Empty, MessageBoxButton.YesNoCancel, MessageBoxImage.Question, MessageBoxResult.Cancel);
            switch (result)
            {
                case MessageBoxResult.Yes:
                    return Result.Yes;
                case MessageBoxResult.No:
                    return Result.No;
                default:
                    return Result.Cancel;
            }
        }


        /// <summary>
        /// Searches grid for column with a matching unique name.
        /// </summary>
        /// <param name="columnName"></param>
        /// <returns>GridViewColumn</returns>
        [CanBeNull]
        public GridViewColumn GetColumn(string columnName)
        {
            // Looks a column up by unique name through the collection's string indexer;
            // SetDefaulSort treats a null result as no such column.
            return _dataGrid.Columns[columnName];
        }

        // Clears the presenter's SetFocusOnRemoteSearch whenever the remote search box loses
        // focus.
        void RemoteSearchTBLostFocus(object sender, RoutedEventArgs e)
        {
            _presenter.SetFocusOnRemoteSearch = false;
        }

        // Brings the first item into view without changing the selection or the current item.
        public void ScrollToTop()
        {
            this._dataGrid.ScrollIndexIntoView(0);
        }
    }
}
