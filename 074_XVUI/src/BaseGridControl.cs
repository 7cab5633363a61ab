/*
 * Hosts a DevExpress grid that shows the "Items" table of a bound data set, with a row of room
 * columns described by the "Groups" table and a RoomHeaderControl drawn above the column headers.
 * SetData binds an IBaseGridData, looks up both tables, subscribes to the data's start/end update
 * events and calls ResetView, which rebuilds either the summary or the grouping view and then
 * passes the groups table and display flags to the room header. Room selection and filtering live
 * in two places: the _selectedColumns/_filteredColumns lists and the Selected/Filtered flags of
 * each groups-table row. SaveFilteredAndSelectedState copies the lists into the table, and
 * FillSelectedAndFilteredFromGroupTable reads them back by matching "Distrib_" plus the group ID
 * to column field names. The constructor suspends grid resizing until FinishInit is called.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Data;
using System.Windows.Forms;

using DevExpress.Data;
using DevExpress.XtraGrid;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraGrid.Views.Base;
using DevExpress.XtraGrid.Views.Grid;
using DevExpress.XtraGrid.Views.Grid.ViewInfo;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Controls;
using DevExpress.XtraEditors.Repository;
using DevExpress.Utils;

using Core.Win32;
using Ixrerio.Data.Res;
using Ixrerio.Data;
using Ixrerio.Data.XV;
using Ixrerio.UI.EWD;
using Core.UI;
using Microsoft.Win32;

namespace XV.UI
{
    public partial class BaseGridControl : UserControl
    {
        #region Constants
        /// <summary>
        /// Visible index given to the category-selection column when ShowCatSelColumn turns it on,
        /// which puts it in the first visible slot.
        /// </summary>
        internal const int COL_SUMMARY_ID = 0;

        /// <summary>
        /// A room column's field name is this prefix followed by the group row's ID value; for
        /// example, group ID 12 maps to "Distrib_12". FillSelectedAndFilteredFromGroupTable finds
        /// columns through this name, so the two must stay in step.
        /// </summary>
        internal const string ROOM_PREFIX = "Distrib_";

        /// <summary>
        /// Ordinal positions of columns in the Groups table, used to index its rows. The Selected
        /// and Filtered values are cast straight to bool, so those cells must hold booleans and not
        /// DBNull.
        /// </summary>
        internal const int GRPCOL_ID = 0;
        internal const int GRPCOL_NAME = 1;
        internal const int GRPCOL_TYPE = 2;
        internal const int GRPCOL_ISLEVEL = 3;
        internal const int GRPCOL_SELECTED = 4;
        internal const int GRPCOL_FILTERED = 5;
        internal const int GRPCOL_VISIBLE = 6;
        internal const int GRPCOL_PATH = 7;

        /// <summary>
        /// Names used to look tables up in the data set in SetData; the items table also becomes
        /// the grid's DataMember.
        /// </summary>
        public const string ITEMS_TABLE_NAME = "Items";
        public const string GROUPS_TABLE_NAME = "Groups";

        public const int DONT_CHANGE_FOCUS_ROWID = int.MinValue;

        protected const int DEFAULT_ROOM_COLUMN_WIDTH = 30;
        protected const int DEFAULT_TOTAL_COLUMN_WIDTH = 55;

        /// <summary>
        /// The grid's column panel row height is the room header height plus this value, so a panel
        /// height of 78 gives a RoomHeaderHeight of 60. It is also given to the room header control
        /// as its connected grid header height.
        /// </summary>
        protected const int COLUMN_HEADER_HEIGHT = 18;
        
        protected const int COLUMN_SELECT_BAR_HEIGHT = 9;

        protected const int CELL_NEAR_ALIGNED_X_OFFSET = 2;
        protected const int EXTRA_TEXT_X_OFFSET = 1;

        protected const int TARGET_HIGHLIGHT_PCT = 50;
        protected const int SELECTED_HIGHLIGHT_PCT = 75;

        protected const int EXPAND_BUTTON_OFFSET_X = 17;
        protected const int EXPAND_BUTTON_OFFSET_Y = 0;
        protected const int DETAIL_BUTTON_OFFSET_Y = 1;

        protected const int ROOM_SCROLL_BTN_OFFSET = 2;

        protected const int DOWNARROW_WIDTH = 10;
        protected const int DOWNARROW_HEIGHT = 5;

        protected const int CHECK_RECT_HEIGHT = 10;
        protected const int CHECK_RECT_WIDTH = 15;
        protected const int CHECK_PEN_WIDTH = 3;

        protected const int DISCONNECTED_ROOMHEADER_MIN_WIDTH = 60;
        
        /// <summary>
        /// Used both as the group total editor's width and as the category-selection column's width
        /// when that column is shown.
        /// </summary>
        protected const int GROUP_ROW_EDITOR_WIDTH = 100;

        protected const int SELECTED_IMAGE_INDEX = 0;
        #endregion

        #region Variables
        /// <summary>
        /// Created in the constructor and brought to the front so it sits above the grid; ResetView
        /// updates its table, flags and shear.
        /// </summary>
        protected RoomHeaderControl _roomHeaderControl;
        
        /// <summary>
        /// Set to the effective room header height in the constructor and by every RoomHeaderHeight
        /// assignment, then passed to the room header as Shear in ResetView.
        /// </summary>
        protected int _roomHeaderShear;
        protected int _roomHeaderDisconnectedX;

        protected int _roomColumnWidth = DEFAULT_ROOM_COLUMN_WIDTH;

        /// <summary>
        /// Indexes into _gridView.Columns. They start at -1, and FirstTotalColumn and
        /// FirstDetailColumn read them whenever the data reports columns of that kind, so they must
        /// be valid indexes by then.
        /// </summary>
        protected int _firstRoomGridColumn = -1;
        protected int _firstTotalGridColumn = -1;
        protected int _firstDetailGridColumn = -1;

        protected int _saveFocusedRow = -999999;
        protected int _saveTopIndex = -1;
        protected int _updateSaveTopIndex = -1;
        protected bool _firstInit = true;

        protected int _calcedMinDetailColWidth;

        protected bool _editorValidated = true;

        protected int _hoverRowHandle = -1;
        protected int _hoverColumnIndex = -1;

        protected int _hoverExpandRowHandle = -1;

        protected int _disableHoverRowHandle = -1;
        protected int _disableHoverColumnIndex = -1;

        protected int _dragStartColumnIndex = -1;

        protected int _lastFocusHandle;

        protected bool _focusRowChangedMutex;
        protected bool _allowShowEditor;

        protected int _comboBoxWidthAdjustment = 12;

        protected Point _lastMousePos;

        protected ToolTip _toolTip;
        protected String _toolTipText;

        protected bool _showDetail = true;
        
        /// <summary>
        /// Only the starting value; SetData replaces it with the data's DefaultSummaryGroupBy.
        /// </summary>
        protected SummaryGroupBy _groupBy = SummaryGroupBy.Phase;

        protected List<int> _expandedGroupRowHandles = new List<int>();
        /// <summary>
        /// Holds group row display texts, not handles. SetNewFocus looks up the display text of a
        /// row's parent group here and does not move focus into a group listed in it.
        /// </summary>
        protected List<String> _collapsedFullGroupRowHandles = new List<String>();

        /// <summary>
        /// The in-memory room filter and selection. SaveFilteredAndSelectedState and
        /// FillSelectedAndFilteredFromGroupTable mirror them to and from the Groups table.
        /// </summary>
        protected List<GridColumn> _filteredColumns = new List<GridColumn>();
        protected List<GridColumn> _selectedColumns = new List<GridColumn>();

        protected int _minRoomColumnWidth = DEFAULT_ROOM_COLUMN_WIDTH;

        protected GridColumn _savedColumn;

        protected bool _sendFocusRowChangedEvent;
        protected bool _showGroupTotalEditor;
        protected int _lastEditedGroupRowHandle;

        protected int _hoverExpandGroupRowHandle;
        protected bool _hoverExpandColumns;
        protected bool _hoverShowLevels;
        protected bool _hoverExpandDetail;
        protected bool _hoverRoomScrollBtnLeft;
        protected bool _hoverRoomScrollBtnRight;
        protected bool _hoverDetailHeader;

        protected bool _contextMenuShowing;

        protected bool _drawLinesInGroupRow = true;

        protected HorizontalAlignment _gridAlignment = HorizontalAlignment.Left;
        protected bool _showActCol;
        protected bool _showCatSelCol;
        protected bool _proportionalSizing;

        protected bool _useDescMenu = false;

        protected EditorMaskData _currentMaskData = new EditorMaskData(EditorMaskType.None);

        protected CellEditorType _tempType = CellEditorType.None;

        protected bool _setRoomSelected = false;

        protected int _minRoomHeaderHeight = 0;

        protected int _showRoomHeaderHeight = 0;
        

        protected bool _layoutChanging;
        private bool _fromUpdateRoomColumnVisibility;

        /// <summary>
        /// Pairs the scroller timer with the horizontal scroll bar; its Scroll event is handled by
        /// this control and it is shared with the room header control.
        /// </summary>
        protected RoomHeaderScroller _roomHeaderScroller;

        protected MenuItem _collapseGroupingCols;
        protected MenuItem _expandGroupingCols;
        protected MenuItem _selectAllRoomsMenuItem;
        protected MenuItem _deselectAllMenuItem;

        protected GridView _gridView;
        protected GridColumn _itemIDCol;
        protected GridColumn _itemCategoryCol;
        protected GridColumn _itemSelectorCol;
        protected GridColumn _itemActivityCol;
        protected GridColumn _itemDescriptionCol;
        protected GridColumn _itemCatSelCol;
        protected GridColumn _itemTotalRowCol;
        protected GridColumn _itemSort1Col;
        protected GridColumn _lastCol;
        protected PowerGridInternal _grid;
        protected PersistentRepository _persistentRepository;
        protected RepositoryItemTextEdit _repositoryItemTextEdit;
        protected RepositoryItemCheckEdit _repositoryItemCheckEdit;
        protected RepositoryItemComboBox _repositoryItemComboBox;
        protected RepositoryItemSpinEdit _repositoryItemSpinEdit;
        protected IContainer components;
        protected ImageList _images;
        protected HScrollBar _horzScrollBar;
        protected System.Windows.Forms.Timer _roomScrollerTimer;
        protected TextEdit _groupTotalEditor;
        #endregion

        #region Events
        /// <summary>
        /// Also exposed as the raw delegate through FocusRowChangedEvent.
        /// </summary>
        public event FocusRowChangedEventHandler FocusRowChanged;
        #endregion

        #region Constructor
        public BaseGridControl()
        {            
            // InitializeComponent must run first, because the lines below use _grid, _gridView,
            // the timer and the scroll bar, and RoomHeaderHeight reads the grid view's panel
            // height.
            InitializeComponent();
            // Resizing stays suspended until FinishInit is called.
            _grid.SuspendResize(true);
            LanguageReplacer.Replace(this);
            ReplaceLanguageForColumnHeaders();

            _roomHeaderScroller = new RoomHeaderScroller(_roomScrollerTimer, _horzScrollBar);
            _roomHeaderScroller.Scroll += new ScrollEventHandler(_roomHeaderScroller_Scroll);

            // SetData has not yet run at this point, so _groupsTable is still unset; ResetView
            // later assigns the bound table to the header's GroupTable.
            _roomHeaderControl = new RoomHeaderControl(_gridView.ViewRect.Width, RoomHeaderHeight, _groupsTable, _roomHeaderScroller);
            _roomHeaderControl.ConnectedGridHeaderHeight = COLUMN_HEADER_HEIGHT;
            _roomHeaderControl.RoomSelection += new RoomHeaderSelectionHandler(_roomHeaderImageCntrl_RoomSelection);
            _roomHeaderControl.CollapseBtnClicked += new RoomHeaderEventHandler(_roomHeaderImageCntrl_CollapseBtnClicked);
            _roomHeaderControl.ExpandBtnClicked += new RoomHeaderEventHandler(_roomHeaderControl_ExpandBtnClicked);
            _roomHeaderControl.ShowRoomMenu +=new RoomHeaderShowMenuHandler(_roomHeaderControl_ShowRoomMenu);
            this.Controls.Add(_roomHeaderControl);
            _roomHeaderControl.BringToFront();
            
            
            _collapseGroupingCols = new MenuItem(RS.EWD2_COLLAPSE_UNSELECTED_COLUMNS, new EventHandler(_collapseGroupingCols_Click));
            _expandGroupingCols = new MenuItem(RS.EWD2_EXPAND_ALL_COLUMNS, new EventHandler(_expandGroupingCols_Click));

            _selectAllRoomsMenuItem = new MenuItem(RS.EWD2_SELECT_ALL_ROOMS, new EventHandler(_selectAllRoomsMenuItem_Click));
            _deselectAllMenuItem = new MenuItem(RS.EWD2_DESELECT_ALL, new EventHandler(_deselectAllMenuItem_Click));

            _roomHeaderShear = RoomHeaderHeight;

            _lastMousePos = new Point(0, 0);

            this.components = new System.ComponentModel.Container();
            // The tooltip is owned by components, so Dispose releases it along with the container.
            this._toolTip = new System.Windows.Forms.ToolTip(this.components);
            this._toolTip.AutomaticDelay = 100;
            this._toolTip.ShowAlways = true;
        }
        #endregion

        #region Public Methods

        #region Properties

        /// <summary>
        /// Null until SetData is called.
        /// </summary>
        public IBaseGridData Data
        {
            get { return _data; }
        }
        
        /// <summary>
        /// Returns 0 unless the distribution is connected and the data reports room columns;
        /// otherwise it returns the length of RoomColumns.
        /// </summary>
        protected int RoomColumnCount
        {
            get
            {
                if (!HasRoomColumns)
                    return 0;

                return _data.RoomColumns.Length;
            }
        }
        /// <summary>
        /// False before SetData, and also when DetailColumns is null or empty.
        /// </summary>
        protected bool HasDetailColumns
        {
            get
            {
                return ((_data != null) && (_data.DetailColumns != null) && (_data.DetailColumns.Length > 0));
            }
        }
        /// <summary>
        /// A disconnected or unbound grid reports no room columns, even if the data itself says it
        /// has some.
        /// </summary>
        protected bool HasRoomColumns
        {
            get 
            {
                if(_data == null || _data.DistributionType != GridDistribType.Connected)
                    return false;

                return _data.HasRoomColumns;
            }
        }
        protected bool HasTotalColumns
        {
            get
            {
                return ((_data != null) && (_data.TotalColumns != null) && (_data.TotalColumns.Length > 0));
            }
        }

        /// <summary>
        /// Null when there are no total columns; otherwise it indexes the grid columns with
        /// _firstTotalGridColumn.
        /// </summary>
        protected GridColumn FirstTotalColumn
        {
            get
            {
                if (!HasTotalColumns)
                    return null;

                return _gridView.Columns[_firstTotalGridColumn];
            }
        }
        protected GridColumn FirstDetailColumn
        {
            get
            {
                if (!HasDetailColumns)
                    return null;
                return _gridView.Columns[_firstDetailGridColumn];
            }
        }

        /// <summary>
        /// Reads _data directly, so SetData must have been called first.
        /// </summary>
        public GridViewType ViewType
        {
            get
            {
                return _data.ViewType;
            }
        }

        public bool ShowDetail
        {
            get { return _showDetail; }
            // Calls SetShowDetail only when the value actually changes.
            set { if (value != _showDetail) SetShowDetail(value); }
        }

        protected bool _trimCellTextBySemicolon;
        public bool TrimCellTextBySemicolon
        {
            get { return _trimCellTextBySemicolon;  }
            set { _trimCellTextBySemicolon = value;  }
        }

        public bool SetRoomSelection
        {
            get { return _setRoomSelected; }
            set { _setRoomSelected = value; }
        }

        public bool ProportionalSizing
        {
            get { return _proportionalSizing; }
            set { _proportionalSizing = value; }
        }

        public HorizontalAlignment GridAlignment
        {
            get { return _gridAlignment; }
            // Calls LayoutChanged(true) on every assignment, even when the value is unchanged.
            set { _gridAlignment = value; LayoutChanged(true); }
        }

        /// <summary>
        /// Showing the column puts it at visible index 0 with width 100; hiding it sets index -1
        /// and width 0. The control is repainted only once data is bound.
        /// </summary>
        public bool ShowCatSelColumn
        {
            get { return _showCatSelCol; }
            set
            {
                if (value != _showCatSelCol)
                {
                    _showCatSelCol = value;
                    if (value)
                    {
                        _itemCatSelCol.VisibleIndex = COL_SUMMARY_ID;
                        _itemCatSelCol.Width = GROUP_ROW_EDITOR_WIDTH;
                    }
                    else
                    {
                        _itemCatSelCol.VisibleIndex = -1;
                        _itemCatSelCol.Width = 0;
                    }
                    
                    if (_data != null)
                        this.Invalidate();
                }
            }
        }

        public bool ShowActivityColumn
        {
            get { return _showActCol; }
            set
            {
                if (value != _showActCol)
                {
                    _showActCol = value;
                    if (value)
                    {
                        // The index depends on the category-selection state at the moment this is
                        // set, so toggling ShowCatSelColumn afterwards does not move the activity
                        // column.
                        _itemActivityCol.VisibleIndex = (_showCatSelCol ? 2 : 1);
                        _itemActivityCol.Width = 35;
                    }
                    else
                    {
                        _itemActivityCol.VisibleIndex = -1;
                        _itemActivityCol.Width = 0;
                    }

                    if (_data != null)
                        this.Invalidate();
                }
            }
        }

        public bool UseDescriptionMenu
        {
            get { return _useDescMenu; }
            set { if (value != _useDescMenu) { _useDescMenu = value; this.Invalidate(); } }
        }

        public int CatSelWidth
        {
            get { return _itemCatSelCol.Width; }
            set { _itemCatSelCol.Width = value; }
        }

        public int DescriptionColWidth
        {
            get { return _itemDescriptionCol.Width; }
            set { _itemDescriptionCol.Width = value; }
        }

        /// <summary>
        /// Raising the minimum above the current height grows the header to match; lowering it
        /// never shrinks the header.
        /// </summary>
        public int MinRoomHeaderHeight
        {
            get { return _minRoomHeaderHeight; }
            set
            {
                if (value != _minRoomHeaderHeight)
                {
                    _minRoomHeaderHeight = value;
                    if (RoomHeaderHeight < _minRoomHeaderHeight)
                        RoomHeaderHeight = _minRoomHeaderHeight;
                }                
            }
        }
        /// <summary>
        /// Raising the minimum only pushes the current room column width up to it; a lower value
        /// leaves the width as it is.
        /// </summary>
        public int MinRoomColumnWidth
        {
            get { return _minRoomColumnWidth; }
            set
            {
                if (value != _minRoomColumnWidth)
                {
                    _minRoomColumnWidth = value;
                    if (_roomColumnWidth < _minRoomColumnWidth)
                        _roomColumnWidth = _minRoomColumnWidth;
                }
            }
        }
        /// <summary>
        /// Derived from the grid's column panel height. The setter clamps to MinRoomHeaderHeight:
        /// with a minimum of 40, setting 25 makes the panel 58 high, and the getter then returns
        /// 40. The shear follows the effective height.
        /// </summary>
        public int RoomHeaderHeight
        {
            get { return (_gridView.ColumnPanelRowHeight - COLUMN_HEADER_HEIGHT); }
            set
            {
                if (value >= _minRoomHeaderHeight)
                {
                    _gridView.ColumnPanelRowHeight = (value + COLUMN_HEADER_HEIGHT);
                    _roomHeaderShear = RoomHeaderHeight;
                }
                else
                {
                    _gridView.ColumnPanelRowHeight = (_minRoomHeaderHeight + COLUMN_HEADER_HEIGHT);
                    _roomHeaderShear = RoomHeaderHeight;
                }                
            }
        }

        public int RoomHeaderDisconnectedX
        {
            get { return _roomHeaderDisconnectedX; }
            set { _roomHeaderDisconnectedX = value; }
        }

        /// <summary>
        /// Returns the event's delegate as it stands, which is null when there are no subscribers.
        /// </summary>
        public FocusRowChangedEventHandler FocusRowChangedEvent
        {
            get { return FocusRowChanged; }
        }        

        public bool DrawLinesInGroupRow
        {
            get { return _drawLinesInGroupRow; }
            set { _drawLinesInGroupRow = value; }
        }

        protected bool _editableTotalInGroupRow = false;
        /// <summary>
        /// The first time this is set to true, it creates a hidden, borderless, right-aligned
        /// TextEdit sized 100 wide by the group row height and adds it to this control. Later
        /// changes reuse that editor, and setting false only clears the flag.
        /// </summary>
        public bool EditableTotalInGroupRow
        {
            get { return _editableTotalInGroupRow; }
            set {
                  _editableTotalInGroupRow = value; 
                  if( _editableTotalInGroupRow && _groupTotalEditor == null)
                  { 
                        _groupTotalEditor = new TextEdit();
                        this.Controls.Add(_groupTotalEditor);
                        _groupTotalEditor.Properties.BorderStyle = BorderStyles.NoBorder;
                        _groupTotalEditor.Size = new Size(GROUP_ROW_EDITOR_WIDTH, _gridView.GroupRowHeight );
                        _groupTotalEditor.TabIndex = 0;
                        _groupTotalEditor.Properties.Style.HAlignment = HorzAlignment.Far;
                        _groupTotalEditor.Properties.Style.DrawFocusRect = true ;
                        _groupTotalEditor.KeyDown += new KeyEventHandler(_groupTotalEditor_KeyDown);
                        _groupTotalEditor.Leave += new EventHandler(_groupTotalEditor_Leave);
                        _groupTotalEditor.ValueChanging += new DevExpress.XtraEditors.Controls.ChangingEventHandler(_repositoryItemTextEdit_ValueChanging);
                        _groupTotalEditor.BringToFront();
                        _groupTotalEditor.Visible = false;                      
                  }
            }
        }

        protected bool _allowFilterSelection = false;
        /// <summary>
        /// Write-only; the value is stored for use elsewhere in the class.
        /// </summary>
        public bool AllowFilterSelection
        {
            set { _allowFilterSelection = value; }
        }

        public int ComboBoxWidthAdjustment
        {
            get { return _comboBoxWidthAdjustment; }
            set { _comboBoxWidthAdjustment = value; }
        }

        #endregion

        #region Operations
        /// <summary>
        /// Ends the resize suspension started in the constructor; call it once setup is complete.
        /// </summary>
        public void FinishInit()
        {
            _grid.SuspendResize(false);
        }

        /// <summary>
        /// Binds new data. The tables are looked up by name, and a missing name leaves the field
        /// null. The column captions and field names are set before ResetView, which depends on
        /// _groupsTable and the data's view type.
        /// </summary>
        public void SetData(IBaseGridData data)
        {
            _data = data;

            _itemsTable = _data.DataSet.Tables[ITEMS_TABLE_NAME];
            _groupsTable = _data.DataSet.Tables[GROUPS_TABLE_NAME];
            
            _groupBy = _data.DefaultSummaryGroupBy;

            _grid.DataSource = _data.DataSet;
            _grid.DataMember = ITEMS_TABLE_NAME;
            
            _itemDescriptionCol.Caption = _data.DescriptionColCaption;
            _itemDescriptionCol.FieldName = _data.DescriptionColName;
            
            _itemCatSelCol.Caption = _data.CatSelColCaption;
            _itemCatSelCol.FieldName = _data.CatSelColName;

            _focusRowChangedMutex = false;
            _data.StartDataUpdate += this._startDataUpdate;
            _data.EndDataUpdate += this._endDataUpdate;

            ShowFooterChanged();
            ResetView(false);
        }

        // Selects all of the room columns in the grid.
        public void SelectAllRooms(bool includeHeaders)
        {
            // Replaces the selection with every room column, leaving out level columns unless
            // includeHeaders is true. If GetRoomColumns returns null, nothing changes. The new
            // selection is written to the Groups table, and data is re-pulled when details and
            // totals are filtered by selection.
            GridColumn[] roomCols = GetRoomColumns();

            if(roomCols != null)
            {
                _selectedColumns.Clear();

                foreach(GridColumn gridCol in roomCols)
                {
                    if (includeHeaders || (!IsLevelColumn(gridCol)))
                        _selectedColumns.Add(gridCol);
                }

                ResetFilteredRoomColumns();
                LayoutChanged(false);
                SaveFilteredAndSelectedState();

                if (_data.FilterDetailsAndTotals)
                {
                    //Pull fresh data since we are selecting more columns.
                    _data.Refresh();
                }
            }
        }

        /// <summary>
        /// Clears the selection and saves it to the Groups table but, unlike ClearRoomSelection,
        /// does not update the expanded state or call LayoutChanged.
        /// </summary>
        public void DeselectAll()
        {
            _selectedColumns.Clear();
            SaveFilteredAndSelectedState();

            if (_data.FilterDetailsAndTotals)
                _data.Refresh();
        }

        /// <summary>
        /// Replaces the selection with the room columns of the given group types and relayouts,
        /// without writing to the Groups table or refreshing data.
        /// </summary>
        public void SelectRoomsByTypes(int[] groupTypes)
        {
            _selectedColumns.Clear();
            _selectedColumns.AddRange(GetRoomColumnsByType(groupTypes));
            
            ResetFilteredRoomColumns();
            LayoutChanged(true);
        }
        
        public void ClearRoomSelection()
        {
            _selectedColumns.Clear();

            SaveFilteredAndSelectedState();

            UpdateExpandedState();

            LayoutChanged(false);
            
            if (_data.FilterDetailsAndTotals)
            {
                _data.Refresh();
            }
        }

        public void SetActiveRow(DataRow activeRow)
        {   
            _grid.BeginUpdate();
            // The row's first column is unboxed as an int ID, so the cast throws unless that cell
            // holds a boxed int. BeginUpdate and EndUpdate group the focus change into one
            // repaint.
            _data.FocusRowID = (int)activeRow[0];
            ResetFocus(true);
            _grid.EndUpdate();
            _gridView.Invalidate();

            _grid.Focus();
        }

        //Called to force the grid to refresh its data from its specified DataSource.
        public void RefreshFromDataSource()
        {
            // Runs the start and end update steps back to back, with no change made in between.
            StartDataUpdate();
            EndDataUpdate();
        }

        /// <summary>
        /// Clears the focused column, then moves focus only to a data row (handle &gt;= 0) whose
        /// parent group is not in _collapsedFullGroupRowHandles. Only if focus actually landed on
        /// RowHandle does it set the column and, when keepTopIndex is true, restore the earlier top
        /// row index, unless that row sits inside a listed group. For example, a handle of -3 or a
        /// row under a listed group leaves the focused column null.
        /// </summary>
        protected void SetNewFocus(int RowHandle, GridColumn col, bool keepTopIndex)
        {
            int saveTopIndex = _gridView.TopRowIndex;
            
            _gridView.FocusedColumn = null;

            int parentRow = _gridView.GetParentRowHandle(RowHandle);
            
            // Treats -999999 as the value that means the row has no parent group.
            if (parentRow == -999999 || !_collapsedFullGroupRowHandles.Contains(_gridView.GetRowGroupDisplayText(parentRow)))
            {
                if (RowHandle >= 0)
                {
                    _gridView.FocusedRowHandle = RowHandle;
                }
            }

            if (_gridView.FocusedRowHandle == RowHandle)
            {
                _gridView.FocusedColumn = col;
                if (keepTopIndex)
                {
                    parentRow = _gridView.GetParentRowHandle(saveTopIndex);
                    if (parentRow == -999999 || !_collapsedFullGroupRowHandles.Contains(_gridView.GetRowGroupDisplayText(parentRow)))
                    {
                        _gridView.TopRowIndex = saveTopIndex;
                    }
                }
            }
        }  
        #endregion

        #region dispose
        private bool disposed = false;
        /// <summary>
        /// Unhooks this control's handlers from the grid view, scroller, room header, group total
        /// editor and data, then disposes components, which includes the tooltip. The disposed flag
        /// stops a second pass from unhooking again, but base.Dispose runs on every call and _data
        /// is always cleared.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (!disposed)
            {
                if (disposing)
                {
                    if(_gridView != null)
                    {
                        _gridView.FocusedRowChanged -= new FocusedRowChangedEventHandler(_gridView_FocusedRowChanged);
                        _gridView.CustomDrawCell -= new RowCellCustomDrawEventHandler(_gridView_CustomDrawCell);
                        _gridView.KeyDown -= new KeyEventHandler(_gridView_KeyDown);
                        _gridView.InvalidValueException -= new InvalidValueExceptionEventHandler(_grid_InvalidValue);
                        _gridView.CustomDrawColumnHeader -= new ColumnHeaderCustomDrawEventHandler(_gridView_CustomDrawColumnHeader);
                        _gridView.DataManagerReset -= new EventHandler(_gridView_DataManagerReset);
                        _gridView.CustomDrawRowFooterCell -= new RowCellCustomDrawEventHandler(_gridView_CustomDrawRowFooterCell);
                        _gridView.StartSorting -= new EventHandler(_gridView_StartSorting);
                        _gridView.EndSorting -= new EventHandler(_gridView_EndSorting);
                        _gridView.CustomDrawGroupRow -= new RowCustomDrawEventHandler(_gridView_CustomDrawGroupRow);
                        _gridView.MouseWheel -= new MouseEventHandler(_gridView_MouseWheel);
                        _gridView.ValidatingEditor -= new ValidatingEditorEventHandler(_gridView_ValidatingEditor);
                        _gridView.GroupRowCollapsing -= new RowAllowEventHandler(_gridView_GroupRowCollapsing);
                        _gridView.FocusedColumnChanged -= new FocusedColumnChangedEventHandler(_gridView_FocusedColumnChanged);
                        _gridView.CustomRowCellEdit -= new CustomRowCellEditEventHandler(_gridView_CustomRowCellEdit);
                        _gridView.ShowingEditor -= new CancelEventHandler(_gridView_ShowingEditor);
                        _gridView.MouseMove -= new MouseEventHandler(_gridView_MouseMove);
                        _gridView.EndGrouping -= new EventHandler(_gridView_EndGrouping);
                        _gridView.HiddenEditor -= new EventHandler(_gridView_HiddenEditor);
                        _gridView.CustomDrawRowFooter -= new RowCustomDrawEventHandler(_gridView_CustomDrawRowFooter);
                    }

                    if (_roomHeaderScroller != null)
                        _roomHeaderScroller.Scroll -= new ScrollEventHandler(_roomHeaderScroller_Scroll);

                    if (_roomHeaderControl != null)
                    {
                        _roomHeaderControl.RoomSelection -= new RoomHeaderSelectionHandler(_roomHeaderImageCntrl_RoomSelection);
                        _roomHeaderControl.CollapseBtnClicked -= new RoomHeaderEventHandler(_roomHeaderImageCntrl_CollapseBtnClicked);
                        _roomHeaderControl.ExpandBtnClicked -= new RoomHeaderEventHandler(_roomHeaderControl_ExpandBtnClicked);
                        _roomHeaderControl.ShowRoomMenu -= new RoomHeaderShowMenuHandler(_roomHeaderControl_ShowRoomMenu);
                    }

                    if (_groupTotalEditor != null)
                    {
                        _groupTotalEditor.KeyDown -= _groupTotalEditor_KeyDown;
                        _groupTotalEditor.Leave -= _groupTotalEditor_Leave;
                        _groupTotalEditor.ValueChanging -= _repositoryItemTextEdit_ValueChanging;
                    }

                    if (_data != null)
                    {
                        _data.StartDataUpdate -= _startDataUpdate;
                        _data.EndDataUpdate -= _endDataUpdate;
                    }

                    if (components != null)
                        components.Dispose();
                }
            }
            disposed = true;

            base.Dispose(disposing);

            _data = null;
        }
        #endregion //dispose

        #endregion

        #region Protected Methods

        protected IBaseGridData _data;

        protected DataTable _itemsTable;
        protected DataTable _groupsTable;


        /// <summary>
        /// Does nothing for a disconnected distribution. Otherwise it clears every row's Selected
        /// and Filtered flags, then sets them from the two lists, skipping columns that have no
        /// matching group row. Row 0 is treated as the project group and is always marked filtered
        /// when it is shown. Finally it notifies the data through SelectionChanged.
        /// </summary>
        protected void SaveFilteredAndSelectedState()
        {            
            if( _filteredColumns.Count >= 0 
                && _data.DistributionType == GridDistribType.Connected)
            {
                // Clear the selected and filtered columns.
                DataRowCollection dataRows = _groupsTable.Rows;

                int nRows = dataRows.Count;
                for (int i = 0 ; i < nRows; i++)
                {
                    dataRows[i][GRPCOL_SELECTED] = false;
                    dataRows[i][GRPCOL_FILTERED] = false;
                }

                // Save the selected state.
                DataRow groupRow;
                foreach (GridColumn col in _selectedColumns)
                {
                    groupRow = GetRoomGroupRow(col);
                    if(groupRow != null)
                        groupRow[GRPCOL_SELECTED] = true;
                }

                // The Project Group is always filtered.
                if (_data.ShowProjectGroup)
                    dataRows[0][GRPCOL_FILTERED] = true;


                // Save the filtered state.
                foreach (GridColumn col in _filteredColumns)
                {
                    groupRow = GetRoomGroupRow(col);
                    if(groupRow != null)
                        groupRow[GRPCOL_FILTERED] = true;
                }
                _data.SelectionChanged();
            }

        }

        /// <summary>
        /// The reverse of SaveFilteredAndSelectedState: it rebuilds both lists from the table flags
        /// and drops rows with no matching column. For a disconnected distribution, the lists are
        /// left as they are.
        /// </summary>
        protected void FillSelectedAndFilteredFromGroupTable()
        {
            if (_data.DistributionType == GridDistribType.Connected)
            {
                _selectedColumns.Clear();
                _filteredColumns.Clear();

                DataRowCollection dataRows = _groupsTable.Rows;
                int nRows = dataRows.Count;

                for (int i = 0; i < nRows; i++)
                {
                    DataRow row = dataRows[i];
                    String colName = ROOM_PREFIX + row[GRPCOL_ID];
                    GridColumn col = _gridView.Columns.ColumnByFieldName(colName);

                    if ((bool)row[GRPCOL_SELECTED] && col != null)
                        _selectedColumns.Add(col);

                    if ((bool)row[GRPCOL_FILTERED] && col != null)
                        _filteredColumns.Add(col);
                }

                UpdateExpandedState();
            }
        }

        /// <summary>
        /// The optional save runs first so the current selection is stored in the Groups table
        /// before the view is rebuilt. The summary view type uses InitSummaryView and every other
        /// type uses InitGroupingView. The room header is updated after EndUpdate from the bound
        /// table and the data's flags.
        /// </summary>
        protected void ResetView(bool saveSelectionFilter)
        {
            _gridView.BeginUpdate();

            if (saveSelectionFilter)
                SaveFilteredAndSelectedState();

            InitColors();

            switch (_data.ViewType)
            {
                case GridViewType.Summary:
                    InitSummaryView(saveSelectionFilter);
                    break;

                default:
                    InitGroupingView();
                    break;
            }
            if (saveSelectionFilter)
                ResetFocus(false);

            _gridView.EndUpdate();

            _roomHeaderControl.GroupTable = _groupsTable;
            _roomHeaderControl.ColumnsDisconnected = (_data.DistributionType == GridDistribType.Disconnected);
            _roomHeaderControl.CollapseBtnsVisible = _data.UseGroupingCollapsible;
            _roomHeaderControl.ShowRoomMenuIcon = _data.ShowRoomMenuIcon;
            _roomHeaderControl.Shear = _roomHeaderShear;

            SetHeaderPainting(_roomHeaderControl);
            RefreshRoomHeaderImage();
        }
        #endregion
    }
}
