/*
 * Shows a list of rows in a grid that the user can pick from, add to, edit, delete, search, print
 * and export. Callers run one of the Initialize overloads: each builds the SelectionGrid,
 * subscribes to its events and stores the core state, and the column overloads also build the
 * DataTable and column view from SmartListColumn definitions, with Keys naming the key columns.
 * The Flags setter then hides buttons and turns grid features on, and every selection change
 * enables the buttons and menu items that fit the number of selected rows. The grid layout for
 * each list ID is read from the core state's SmartListsDoc and written back there at dispose. Most
 * user actions are re-raised as SL* events, and several have a built-in action that runs when
 * nothing subscribes. Two menu systems exist side by side, a ContextMenuStrip and an old-style
 * ContextMenu, and _columnHeadSel picks which one each enable or visible toggle touches.
 */
using System;
using System.Collections.Generic;
using System.Collections;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Text;
using System.Windows.Forms;
using Core.Data;
using Core.Data.Res;
using Core.Interface.ITables;
using Core.Sys;
using Core.Sys.Drawing;
using Core.UI.Extended;
using Core.UI.Reporting;
using Core.Rpt.Data;
using Core.MP.Model;
using DevExpress.XtraGrid;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraGrid.Views.Base;
using DevExpress.XtraGrid.Views.Grid;
using DevExpress.XtraGrid.Views.Grid.ViewInfo;

namespace Core.UI.WinForms
{
	/// <summary>
	/// A user control that holds the grid and a ButtonList. It implements IGridSearchParent, whose
	/// Focus and PointToScreen members are forwarded to this control at the end of the class.
	/// </summary>
	public class SmartList3 : XactUserControl, IGridSearchParent {
		/// <summary>
		/// Flags for how the SmartList should work
		/// </summary>
		[Flags]
		public enum SLFlags : ulong {
			/// <summary>Normal SmartList</summary>
			SL_NONE					= 0x00000000,
			/// <summary>Always make OK enabled, even when nothing is selected</summary>
			SL_OK_NONE_SELECTED		= 0x00000001,	
			/// <summary>Allows the user to select more than one item, and OK will return a string with a comma seperated list of values</summary>
			SL_OK_MULTIPLE			= 0x00000002,	
			/// <summary>Allows the user to select one or more items and the EditButton will be enabled for the item(s) selected</summary>
			SL_EDIT_MULTIPLE		= 0x00000004,	
			/// <summary>The list is read only, and not editable. Buttons that might modify the SmartList are disabled.</summary>
			SL_READ_ONLY			= 0x00000008,
			/// <summary>Use the EditButton as the defautl (hide delete button), use the text "Properties..."</summary>
			SL_EDIT_IS_DEFAULT		= 0x00000010,	
			/// <summary>Does not add an item when insert key is pressed, and there are no items in the list</summary>
			SL_NO_AUTO_ADD			= 0x00000020,
			/// <summary>Does not save it's own state in the State file for the user, the state given by the report author will always come up</summary>
			SL_NO_SAVE_STATE		= 0x00000040,
			/// <summary>The grid columns are taken to be what you specify in ColumnView (duplicates the behavior before XtraGrids)</summary>
			SL_USE_INITIAL_VIEW		= 0x00000080,
			/// <summary>The list will try to keep the same values selected when onloading the lsit</summary>
			SL_KEEP_SELECTION		= 0x00000100, 
			/// <summary>The smartlist will ignore the action it does for when you click OK in seting the dialog result (useful for when you have to
			/// do something and want to keep the dialog open)</summary>
			SL_DONT_SET_DIALOG_RESULT = 0x00000200,
			/// <summary>The list will not allow headers to be selected, just items (Used to know whether item selected was a header or item (not standard))</summary>
			SL_ITEM_HEADERS = 0x00000400,
			/// <summary>The list will not allow any items to be selected, just shows list (used for when no return value is wanted, just the instance of the SmartList)</summary>
			SL_NO_SELECT = 0x00000800,
			/// <summary>The list will not focus on the first item when it shows</summary>
			SL_NO_FIRST_ITEM_FOCUS = 0x00001000,
			/// <summary>The list will not allow any items to be edited</summary>
			SL_NO_EDIT = 0x00002000,
			/// <summary>Another option available besides the normal items, On X-able pick lists if you have the Start box selected or the Stop box selected (Default "None")</summary>
			SL_USE_NONE_ITEM = 0x00004000,
			/// <summary>If the options is set to true, header text is centered</summary>
			SL_CENTER_HEADER_TEXT = 0x00008000,
			/// <summary>The grid rows alternate backcolors.</summary>
			SL_ALTERNATE_ROW_BACKCOLOR = 0x00010000,
			/// <summary>If set, the drop-down header menu for each grid column will not be shown.</summary>
			SL_DONT_SHOW_HEADER_MENU = 0x00020000,
			/// <summary>If set, the first visible column is used when setting the sort column.</summary>
			SL_SORT_ON_1ST_VISIBLE_COL = 0x00040000,
			/// <summary>The list will not allow adding</summary>
			SL_NO_ADD = 0x00080000,
			/// <summary>The list will not allow deleting</summary>
			SL_NO_DELETE = 0x00100000,
			/// <summary>OK button will call Form.OK() (useful for read-only, info only lists. CAll Form.CloseForm() on OK button click)  Closes Smartlist  Open -> another SmartList</summary>
			SL_OK_AS_OPEN = 0x00200000,
			/// <summary>Cancel button will call Form.CloseForm()  Closes Smartlist, but doesn't launch smartlist  (Default Cancel to Close)</summary>
			SL_CANCEL_AS_CLOSE = 0x00400000,
			/// <summary>Will call AddActivated() with double click OR ENTER (double click OR ENTER) opens the list for modification</summary>
			SL_EDIT_AS_INFO = 0x00800000,
			/// <summary>Double click OR ENTER  Activates Editing, but will flag the user to rename the list with Save As...</summary>
			SL_EDIT_AS_INFO_RENAME = 0x01000000,
			/// <summary>If set, the smart list allows dragging and dropping of items</summary>
			SL_DRAG_MOVE = 0x02000000,
			/// <summary>If set, the trigger for DisplayNullsAsZero is disabled.  The export all grid columns are based of
			/// the grid in SaveSmartList.  This will allow CreateExportGridView to save off the non-null columns vs. all columns</summary>
			SL_OVERRIDE_EXPORT_GRID = 0x04000000,
			/// <summary>If set, the add will be made even if the SL was aborted</summary>
			SL_AUTO_ADD_ANYWAY = 0x08000000,
			/// <summary>If set OK button will be caused by pressing enter key on an item</summary>
			SL_ITEM_ACTIVATED_IS_DEFAULT = 0x10000000,
			/// <summary>If set, the smart list allows the dragging of items</summary>
			SL_DRAG_LEAVE = 0x20000000,
			/// <summary>If set, the smart list allows dragging of other items</summary>
			SL_DRAG_ENTER = 0x40000000
		}

		/// <summary>
		/// The active behaviour flags, typed as SmartListModel.SLFlags. Every test casts them to
		/// ulong and goes through SysMath.IsFlagOn or IsFlagOff. Assign them through the Flags
		/// property so that its side effects run.
		/// </summary>
		protected SmartListModel.SLFlags _flags;

		/// <summary>
		/// Re-raised from the grid's combo box with the grid's own sender and event args, not with
		/// this control as sender.
		/// </summary>
		public event System.EventHandler ComboBoxSelectionChangeCommitted;

		public event System.EventHandler ComboBoxSelectedIndexChanged;

		/// <summary>
		/// Re-raised from the grid's CustomColorCell event by OnDrawCustomColorCell, with this
		/// control as the sender.
		/// </summary>
		public event CustomColorCellEventHandler DrawCustomColorCell;

		/// <summary>
		/// When this event has a subscriber, OnGridDefaultsRestored leaves the reset to that
		/// subscriber and does not put back the original grid state itself.
		/// </summary>
		public event GridDefaultsRestoredEventHandler GridDefaultsRestored;

		public event DrawNullCellEventHandler DrawNullCell;

		/// <summary>
		/// This drag event and the four below it are forwarded unchanged from the matching grid
		/// events, through the protected On... methods.
		/// </summary>
		public event PreDragMoveEventHander PreDragMove;

		public event DragMoveItemEventHandler DragMoveItem;

		public event DragLeaveItemEventHandler DragLeaveItem;

		public event DragOverItemEventHandler DragOverItem;

		public event DragDropItemEventHandler DragDropItem;

		/// <summary>
		/// Called once per selectable row, when its last visible cell is drawn, with bounds
		/// covering the whole data row rather than a single cell.
		/// </summary>
		public event RowCellCustomDrawEventHandler CustomDrawRow;

		/// <summary>
		/// Called for every cell of a selectable row, before CustomDrawRow; header rows never reach
		/// it.
		/// </summary>
		public event RowCellCustomDrawEventHandler CustomDrawRowCell;

		/// <summary>
		/// The ButtonDockSide setter applies these sizes: the height when the buttons are docked
		/// top or bottom, and the width when they are docked left or right.
		/// </summary>
		private const int HORIZONTAL_BUTTONLIST_HEIGHT = 24;
		private const int VERTICAL_BUTTONLIST_WIDTH = 84;

		/// <summary>
		/// Holds the grid's data source while BeginUpdate has detached it. EndUpdate puts this same
		/// object back, so the two calls must always be paired.
		/// </summary>
		private object _tempDatasource;

		protected ButtonListDockSide _buttonListDockSide = ButtonListDockSide.Right;

		protected SelectionGrid _grid;
		protected GridSearch _searchForm;

		/// <summary>
		/// Button visibility by index, as the Buttons setter maps it: 0 OK, 1 Cancel, 2 Add, 3
		/// Edit, 4 Delete, 5 Options, 7 Up, 8 Down, 9 Select All. With these initial values Up,
		/// Down and Select All start hidden.
		/// </summary>
		protected BitArray		_buttonArray = new
			BitArray(new bool[] {true, true, true, true, true, true, true, false, false, false, false});

		/// <summary>
		/// Options menu visibility by index, all 14 shown at the start. The Options setter maps 0
		/// Find, 1 Duplicate, 2 Cut, 3 Copy, 4 Paste, 5 Count, 6 Select All, 7 Refresh, 8 Reset, 9
		/// Printer, 10 Print Preview, 11 Send To, 12 Excel and 13 Other Options.
		/// </summary>
		protected BitArray _optionArray = new BitArray(14, true);

		/// <summary>
		/// Search sets this to false after a hit, and any selection change sets it back to true.
		/// While it is false the next Search starts one row past the focused row, so pressing Find
		/// again moves on instead of finding the same row.
		/// </summary>
		protected bool	_selectionChangedAfterSearch = true;
		/// <summary>
		/// Indexes into _columns of the key columns, by default just column 0. With more than one
		/// key, string start values are dropped and SelectRows and GetSelectedValues do nothing.
		/// </summary>
		protected int[] _keys = new int[1];
		protected string _shortName = "SmartList";

		/// <summary>
		/// Key values to select after loading, used by SelectRows and FillTable. They only apply
		/// when there is a single key column.
		/// </summary>
		protected string[] _startValue;
		
		private string _smartListPrintTitle = string.Empty;

		protected bool _excelExists;

		/// <summary>
		/// True only while _grid_NoneLinkClicked is running OKActivated, so that OK goes through
		/// even though nothing is selected.
		/// </summary>
		protected bool _noneItemClicked;

		/// <summary>
		/// When true, the Delete key deletes even if the Delete button is hidden or disabled.
		/// </summary>
		private bool _deleteKeyEnabled;

		/// <summary>
		/// When true, CanAdd succeeds even if the Add button is hidden or disabled.
		/// </summary>
		private bool _addKeyEnabled;

		/// <summary>
		/// When true, deleting goes ahead without the yes/no prompt of ConfirmDelete.
		/// </summary>
		private bool _skipStandardDeleteValidation;

		/// <summary>
		/// Created by the load handler so that AutoAdd runs one tick after loading. It is disposed
		/// on its first tick, or by Cancel if that comes first.
		/// </summary>
		private Timer _autoAddTimer;

		/// <summary>
		/// Selects the live menu system: UseDefault means the old ContextMenu items, any other
		/// value means the ContextMenuStrip items. It is also passed to the SelectionGrid
		/// constructor, so it only reaches a new grid if it is set before the grid is created.
		/// </summary>
		ColumnHeaderSelection _columnHeadSel;

		ContextMenuType _contextMenuType;

		/// <summary>
		/// Buttons makes the button list visible and narrows the grid; Search turns on grid
		/// filtering.
		/// </summary>
		protected ControlGroupEnum[] _controlGroups = new ControlGroupEnum [] {
																				  ControlGroupEnum.Search,
																				  ControlGroupEnum.Buttons
																			  };

		/// <summary>
		/// Captions to replace on the buttons. The RenamedButtons setter passes the array straight
		/// to the button list.
		/// </summary>
		protected ButtonNameEnum[] _renamedButtons = new ButtonNameEnum[] {};

		private GridColScaleTypes _scaling;

		private bool _printLandscape;

		/// <summary>
		/// Column names passed to GridUtils.SendToExcel; this list and the next are the export
		/// include and exclude lists.
		/// </summary>
		private List<string> _alwaysExportColumns;

		private List<string> _neverExportColumns;

		/// <summary>
		/// When true, GetOriginalGridColumnView returns at once and the column view is not rebuilt
		/// from _columns.
		/// </summary>
		private bool _noReloadFromOrigState;

		/// <summary>
		/// A single shared instance used as the args for every SL* event raised here.
		/// </summary>
		private static EventArgs emptyEventArgs = new EventArgs();

		public event EventHandler SLOkButtonClick;

		public event EventHandler SLCancelButtonClick;

		public event EventHandler SLAddButtonClick;

		public event EventHandler SLDuplicateMenuClick;

		public event EventHandler SLCutMenuClick;

		public event EventHandler SLCopyMenuClick;

		public event EventHandler SLPasteMenuClick;

		public event EventHandler SLEditButtonClick;

		public event EventHandler SLDeleteButtonClick;

		public event EventHandler SLOptionsButtonClick;

		public event EventHandler SLUpButtonClick;

		public event EventHandler SLDownButtonClick;

		public event EventHandler SLSelectAllButtonClick;

		public event EventHandler SLRefreshButtonClick;

		public event EventHandler SLSelectionChanged;

		// fires when an item is clicked in this SmartList
		public event EventHandler SLClick;

		public event EventHandler SLEndSorting;

		/// <summary>
		/// Raised after Enter, or after activating the single selected row, once OK handling has
		/// run (unless SL_ITEM_ACTIVATED_IS_DEFAULT is set).
		/// </summary>
		public event EventHandler SLItemActivated;

		protected SmartListIDEnum _smartListID;			//what smartlist we're editing in the state file if any
		protected bool _stateSaved;						//whether the state has already been saved
		protected ICoreState _coreState;				// reference to CoreState objecct
		protected SmartListDoc _smartListDoc;

		/// <summary>
		/// Column definitions. MakeTable creates one DataColumn per entry, in order, and uses the
		/// entry index as the field name when FieldName is empty. Dispose disposes every entry.
		/// </summary>
		protected SmartListColumn[] _columns;

		/// <summary>
		/// The menu strip used when _columnHeadSel is not UseDefault. Its items mirror the
		/// old-style items declared below one for one and share the same click handlers.
		/// </summary>
		protected System.Windows.Forms.ContextMenuStrip _optionMenuStrip;
		protected ButtonList _buttonList;
		public System.Windows.Forms.ToolStripMenuItem OptionsMenuSearch;
		public System.Windows.Forms.ToolStripMenuItem OptionsMenuDuplicate;
		public System.Windows.Forms.ToolStripMenuItem OptionsMenuCount;
		public System.Windows.Forms.ToolStripMenuItem OptionsMenuSelectAll;
		public System.Windows.Forms.ToolStripMenuItem OptionsMenuRefresh;
		public System.Windows.Forms.ToolStripMenuItem OptionsMenuItemReset;
		public System.Windows.Forms.ToolStripMenuItem OptionsMenuPrintSL;
		public System.Windows.Forms.ToolStripMenuItem OptionsMenuPrintPreview;
		public System.Windows.Forms.ToolStripMenuItem OptionsMenuSendTo;
		public System.Windows.Forms.ToolStripMenuItem OptionsMenuOtherOptions;
		public System.Windows.Forms.ToolStripMenuItem OptionsMenuPaste;
		public System.Windows.Forms.ToolStripMenuItem OptionsMenuCopy;
		public System.Windows.Forms.ToolStripMenuItem OptionsMenuCut;
		public System.Windows.Forms.ToolStripMenuItem OptionsMenuExcel;
		public System.Windows.Forms.ToolStripSeparator OptionsMenuSendToSep;
		/// <summary>
		/// The old-style menu used when _columnHeadSel is UseDefault.
		/// </summary>
		protected System.Windows.Forms.ContextMenu _optionMenu;
		protected System.Windows.Forms.MenuItem _menuItemSearch;
		protected System.Windows.Forms.MenuItem _menuItemDup;
		protected System.Windows.Forms.MenuItem _menuItemCount;
		protected System.Windows.Forms.MenuItem _menuItemSelAll;
		protected System.Windows.Forms.MenuItem _menuItemRefresh;
		protected System.Windows.Forms.MenuItem _menuItemReset;
		protected System.Windows.Forms.MenuItem _menuItemPrintSL;
		protected System.Windows.Forms.MenuItem _menuItemPrintPreview;
		protected System.Windows.Forms.MenuItem _menuItemSendTo;
		protected System.Windows.Forms.MenuItem _menuItemOtherOptions;
		protected System.Windows.Forms.MenuItem _menuItemPaste;
		protected System.Windows.Forms.MenuItem _menuItemCopy;
		protected System.Windows.Forms.MenuItem _menuItemCut;
		protected System.Windows.Forms.MenuItem _menuItemExcel;
		protected System.Windows.Forms.MenuItem _menuItemSendToSep;
		/// <summary>
		/// An invisible strip item whose F2 shortcut triggers Find.
		/// </summary>
		private System.Windows.Forms.ToolStripMenuItem _hiddenSearch;
		private System.ComponentModel.IContainer components;

		/// <summary>
		/// An optional caption translator. It is called with true when a column is created from
		/// saved state, and with false on every caption just before the layout is saved.
		/// </summary>
		public TranslateColumnHeaderHandler TranslateColumnHeaderFunction;

		/// <summary>
		/// Supplies the token converter for Excel export; GetTokenConverter returns null when no
		/// handler is set.
		/// </summary>
		public GetTokenConverterHandler GetTokenConverterEvent;

		[DefaultValue("SmartList")]
		[Description("A short name for this smart list (used for pdf files)")]
		public string ShortName
		{
			get { return _shortName; }
			set { _shortName = value; }
		}

		/// <summary>
		/// Read back from the button list's Dock, where Fill or None is reported as Right. Setting
		/// it lays buttons out horizontally with a fixed height for Top and Bottom, and vertically
		/// with a fixed width for Left, Right and any unknown value.
		/// </summary>
		public ButtonListDockSide ButtonDockSide
		{
			get {
				switch (_buttonList.Dock)
				{
					case DockStyle.Top:    return ButtonListDockSide.Top;
					case DockStyle.Left:   return ButtonListDockSide.Left;
					case DockStyle.Bottom: return ButtonListDockSide.Bottom;
					case DockStyle.Right:  return ButtonListDockSide.Right;
					default:               return ButtonListDockSide.Right;
				}
			}
			set {
				switch (value)
				{
					case ButtonListDockSide.Top:
						_buttonList.ButtonLayoutDirection = ButtonDirection.Horizontal;
						_buttonList.Dock = DockStyle.Top;
						_buttonList.Height = HORIZONTAL_BUTTONLIST_HEIGHT;
						break;
					case ButtonListDockSide.Left:
						_buttonList.ButtonLayoutDirection = ButtonDirection.Vertical;
						_buttonList.Dock = DockStyle.Left;
						_buttonList.Width = VERTICAL_BUTTONLIST_WIDTH;
						break;
					case ButtonListDockSide.Bottom:
						_buttonList.ButtonLayoutDirection = ButtonDirection.Horizontal;
						_buttonList.Dock = DockStyle.Bottom;
						_buttonList.Height = HORIZONTAL_BUTTONLIST_HEIGHT;
						break;
					case ButtonListDockSide.Right:
						_buttonList.ButtonLayoutDirection = ButtonDirection.Vertical;
						_buttonList.Dock = DockStyle.Right;
						_buttonList.Width = VERTICAL_BUTTONLIST_WIDTH;
						break;
					default:
						_buttonList.ButtonLayoutDirection = ButtonDirection.Vertical;
						_buttonList.Dock = DockStyle.Right;
						_buttonList.Width = VERTICAL_BUTTONLIST_WIDTH;
						break;
				}
			}
		}

		/// <summary>
		/// The title for printing. When it is empty, DoPrint falls back to the parent form's text.
		/// </summary>
		public string SmartListPrintTitle
		{
			get {
				return _smartListPrintTitle;
			}
			set {
				_smartListPrintTitle = value;
			}
		}

		/// <summary>
		/// Builds the child controls, translates their texts (both option menus by an explicit
		/// key), and starts with an empty column array so _columns is not null before Initialize.
		/// </summary>
		public SmartList3() {
			InitializeComponent();
			LanguageReplacer.Replace(this);
			LanguageReplacer.Replace("SmartList3.OptionMenuStrip", _optionMenuStrip);
			LanguageReplacer.Replace("SmartList3.OptionMenu", _optionMenu);
			_columns = new SmartListColumn[0];
		}

		/// <summary>
		/// Every overload runs the same three steps in this order. The grid comes first because
		/// InitEventHandlers subscribes to it, then the event handlers, then the core state. This
		/// overload leaves the list ID and columns unset and builds no table.
		/// </summary>
		public void Initialize(ICoreState coreState) {
			InitializeGrid(null);
			InitEventHandlers();
			InitializeCoreState(coreState);
		}

		public void Initialize(ICoreState coreState, SmartListIDEnum smartListID) {
			InitializeGrid(null);
			InitEventHandlers();
			InitializeCoreState(coreState);
			_smartListID = smartListID;
		}

		/// <summary>
		/// The column overloads store columns, keys and start values before InitForm(true), because
		/// InitForm reads all of them to build the column view and the DataTable.
		/// </summary>
		public void Initialize(ICoreState coreState, SmartListIDEnum smartListID,
			SmartListColumn[] columns) {
			InitializeGrid(null);
			InitEventHandlers();
			InitializeCoreState(coreState);
			_smartListID = smartListID;
			_columns = columns;
			InitForm(true);
		}

		public void Initialize(ICoreState coreState, SmartListIDEnum smartListID,
			SmartListColumn[] columns, int key) {
			InitializeGrid(null);
			InitEventHandlers();
			InitializeCoreState(coreState);
			_smartListID = smartListID;
			_columns = columns;
			// The key is a column index into columns, not a key value.
			Keys= new int[] { key };
			InitForm(true);
		}

		public void Initialize(ICoreState coreState, SmartListIDEnum smartListID,
			SmartListColumn[] columns, int[] keys) {
			InitializeGrid(null);
			InitEventHandlers();
			InitializeCoreState(coreState);
			_smartListID = smartListID;
			_columns = columns;
			Keys = keys;
			InitForm(true);
		}

		public void Initialize(ICoreState coreState, SmartListIDEnum smartListID,
			SmartListColumn[] columns, string[] startValue) {
			InitializeGrid(null);
			InitEventHandlers();
			InitializeCoreState(coreState);
			_smartListID = smartListID;
			_columns = columns;
			_startValue = startValue;
			InitForm(true);
		}

		public void Initialize(ICoreState coreState, SmartListIDEnum smartListID,
			SmartListColumn[] columns, string[] startValue, int key) {
			InitializeGrid(null);
			InitEventHandlers();
			InitializeCoreState(coreState);
			_smartListID = smartListID;
			_columns = columns;
			_startValue = startValue;
			Keys = new int[] { key };
			InitForm(true);
		}

		public void Initialize(ICoreState coreState, SmartListIDEnum smartListID,
			SmartListColumn[] columns, string[] startValue, int[] keys) {
			InitializeGrid(null);
			InitEventHandlers();
			InitializeCoreState(coreState);
			_smartListID = smartListID;
			_columns = columns;
			_startValue = startValue;
			Keys = keys;
			InitForm(true);
		}

		/// <summary>
		/// Hands the given table to the grid and calls InitForm(false), so no table is built from
		/// columns. With no columns set, GetOriginalGridColumnView also builds nothing.
		/// </summary>
		public void Initialize(ICoreState coreState, SmartListIDEnum smartListID,
			DataTable dataTable) {
			InitializeGrid(dataTable);
			InitEventHandlers();
			InitializeCoreState(coreState);
			_smartListID = smartListID;
			InitForm(false);
		}

		/// <summary>
		/// Saves the layout first, whatever the value of disposing, then disposes the columns,
		/// unhooks events and disposes both menus.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			SaveSmartListSettings();

			if( disposing )
			{
				if(_columns != null)
				{
					foreach(SmartListColumn col in _columns)
					{
						col.Dispose();
					}

					_columns = null;
				}

				DetachEvents();

				if (_optionMenuStrip != null)
				{
					_optionMenuStrip.Dispose();
					_optionMenuStrip = null;
				}

				if (_optionMenu != null)
				{
					_optionMenu.Dispose();
					_optionMenu = null;
				}

				if(components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		/// <summary>
		/// Removes the handlers added by InitializeGrid, InitEventHandlers and InitializeComponent.
		/// Any exception in the menu and timer block is caught and ignored. The timer line comes
		/// last because the timer only exists once the load handler has created it.
		/// </summary>
		private void DetachEvents()
		{
			if (_grid != null)
			{
				_grid.CustomColorCell -= new CustomColorCellEventHandler(_grid_CustomColorCell);
				_grid.GridDefaultsRestored -= new GridDefaultsRestoredEventHandler(_grid_GridDefaultsRestored);
				_grid.DrawNullCell -= new DrawNullCellEventHandler(_grid_DrawNullCell);
				_grid.DragMoveItem -= new DragMoveItemEventHandler(_grid_DragMoveItem);
				_grid.DragLeaveItem -= new DragLeaveItemEventHandler(_grid_DragLeaveItem);
				_grid.DragOverItem -= new DragOverItemEventHandler(_grid_DragOverItem);
				_grid.DragDropItem -= new DragDropItemEventHandler(_grid_DragDropItem);
				_grid.PreDragMove -= new PreDragMoveEventHander(_grid_PreDragMove);
				_grid.ItemActivated -= new MouseEventHandler(_grid_ItemActivated);
				_grid.ComboBoxSelectedIndexChanged -= new EventHandler(_grid_ComboBoxSelectedIndexChanged);
				_grid.ComboBoxSelectionChangeCommitted -= new EventHandler(_grid_ComboBoxSelectionChangeCommitted);
				_grid.NoneLinkClicked -= new EventHandler(_grid_NoneLinkClicked);
				_grid.GridView.SelectionChanged -= GridView_SelectionChanged;
				_grid.GridControl.KeyDown -= new KeyEventHandler(Grid_KeyDown);
				_grid.ComboBox.KeyDown -= new KeyEventHandler(Grid_KeyDown);
				_grid.GridView.KeyDown -= new KeyEventHandler(Grid_KeyDown);
				_grid.SearchField.KeyDown -= new KeyEventHandler(SearchField_KeyDown);
				_grid.GridView.BeforeRowSelect -= new BeforeRowSelectEventHandler(GridView_BeforeRowSelect);
				_grid.GridView.MouseDown -= new MouseEventHandler(GridView_Click);
				_grid.GridView.EndSorting -= new EventHandler(GridView_EndSorting);
				Grid.GridView.CustomDrawCell -= new RowCellCustomDrawEventHandler(GridView_CustomDrawCell);
			}

			if(_buttonList != null)
			{
				_buttonList.CancelButtonClick -= new EventHandler(buttonList_CancelButtonClick);
				_buttonList.DownButtonClick -= new EventHandler(buttonList_DownButtonClick);
				_buttonList.OkButtonClick -= new EventHandler(buttonList_OkButtonClick);
				_buttonList.EditButtonClick -= new EventHandler(buttonList_EditButtonClick);
				_buttonList.DeleteButtonClick -= new EventHandler(buttonList_DeleteButtonClick);
				_buttonList.OptionsButtonClick -= new EventHandler(buttonList_OptionsButtonClick);
				_buttonList.UpButtonClick -= new EventHandler(buttonList_UpButtonClick);
				_buttonList.SelectAllButtonClick -= new EventHandler(buttonList_SelectAllButtonClick);
				_buttonList.AddButtonClick -= new EventHandler(buttonList_AddButtonClick);
			}
			try
			{
				_optionMenuStrip.Opened -= new System.EventHandler(this.optionMenuStrip_Opened);
				OptionsMenuSearch.Click -= new EventHandler(menuItemSearch_Click);
				OptionsMenuDuplicate.Click -= new EventHandler(menuItemDup_Click);
				OptionsMenuCut.Click -= new EventHandler(menuItemCut_Click);
				OptionsMenuCopy.Click -= new EventHandler(menuItemCopy_Click);
				OptionsMenuPaste.Click -= new EventHandler(menuItemPaste_Click);
				OptionsMenuPrintSL.Click -= new EventHandler(this.menuItemPrintSL_Click);
				OptionsMenuPrintPreview.Click -= new EventHandler(this.menuItemPrintPreview_Click);
				OptionsMenuExcel.Click -= new EventHandler(OptionsMenuExcel_Click);
				OptionsMenuSelectAll.Click -= new EventHandler(menuItemSelAll_Click);
				OptionsMenuCount.Click -= new EventHandler(menuItemCount_Click);
				OptionsMenuRefresh.Click -= new EventHandler(this.menuItemRefresh_Click);
				OptionsMenuItemReset.Click -= new EventHandler(menuItemReset_Click);
				_hiddenSearch.Click -= new EventHandler(_hiddenSearch_Click);

				_optionMenu.Popup -= new EventHandler(optionMenu_Popup);
				_menuItemSearch.Click -= new EventHandler(menuItemSearch_Click);
				_menuItemDup.Click -= new EventHandler(menuItemDup_Click);
				_menuItemCut.Click -= new EventHandler(menuItemCut_Click);
				_menuItemCopy.Click -= new EventHandler(menuItemCopy_Click);
				_menuItemPaste.Click -= new EventHandler(menuItemPaste_Click);
				_menuItemPrintSL.Click -= new EventHandler(this.menuItemPrintSL_Click);
				_menuItemPrintPreview.Click -= new EventHandler(this.menuItemPrintPreview_Click);
				_menuItemExcel.Click -= new EventHandler(_menuItemExcel_Click);
				_menuItemSelAll.Click -= new EventHandler(menuItemSelAll_Click);
				_menuItemCount.Click -= new EventHandler(menuItemCount_Click);
				_menuItemRefresh.Click -= new EventHandler(this.menuItemRefresh_Click);
				_menuItemReset.Click -= new EventHandler(menuItemReset_Click);

				this.Load -= new EventHandler(SmartList3_Load);
				this.Leave -= new EventHandler(SmartList3_Leave);
				_autoAddTimer.Tick -= new EventHandler(autoAddTimer_Tick);
			}
			catch(Exception)
			{
			}
		}

		/// <summary>
		/// Suspends grid updates and detaches the data source so that bulk row changes do not
		/// refresh the grid one row at a time. Each call must be followed by EndUpdate, which
		/// reattaches the same source.
		/// </summary>
		public void BeginUpdate() {
			GridControl gridControl = Grid.GridControl;
			gridControl.BeginUpdate();
			_grid.GridView.BeginUpdate();
			_tempDatasource = gridControl.DataSource;
			gridControl.DataSource = null;
		}

		/// <summary>
		/// Reads the focused row handle before the source is reattached and writes it back
		/// afterwards, so focus returns to the same position by handle, not to the same row.
		/// </summary>
		public void EndUpdate() {
			GridView gridView = Grid.GridView;
			GridControl gridControl = _grid.GridControl;
			int focusedRowHandle = gridView.FocusedRowHandle;
			gridControl.DataSource = _tempDatasource;
			gridView.FocusedRowHandle = focusedRowHandle;
			gridView.EndUpdate();
			gridControl.EndUpdate();
		}

		/// <summary>
		/// Checks for Excel, builds the column view, optionally builds the table, then reapplies
		/// the current option, control group, button and renamed-button fields through their
		/// setters so the controls match them.
		/// </summary>
		public virtual void InitForm(bool makeTable) {			
			ExistsExcel();
			GetOriginalGridColumnView();
			if(makeTable)
				MakeTable();
			Options = _optionArray;
			ControlGroups = _controlGroups;
			Buttons = _buttonArray;
			RenamedButtons = _renamedButtons;
			// Assigning the size to itself re-runs the setter, which fits the grid beside the
			// button list.
			SmartSize = SmartSize;
			// Empties the menu system that is not in use: the old menu when strips are live, and
			// the strip otherwise.
			if (_columnHeadSel != ColumnHeaderSelection.UseDefault)
				_optionMenu.MenuItems.Clear();
			else
				_optionMenuStrip.Items.Clear();
		}

		// sets _coreState to coreState and checks to see if excel exists on the users machine.
		private void InitializeCoreState(ICoreState coreState) {
			_coreState = coreState;
			ExistsExcel();
		}

		/// <summary>
		/// Applies read-only mode and loads the saved layout before the grid loads its table.
		/// </summary>
		public void LoadDataTable() {
			if (ReadOnly)
				SetReadOnly();

			RestoreSmartListSettings();
			Grid.LoadDataTable();
		}
		
		public DataRow NewRow() {
			return Grid.DataTable.NewRow();
		}

		public void AddRow(DataRow row) {
			AddRow(row, false);
		}

		/// <summary>
		/// A duplicate key or other constraint violation raises ConstraintException, which is
		/// ignored, so the row is simply not added. With select set, the row is found by hash code
		/// among the visible rows, and the first match becomes the only selected and focused row.
		/// </summary>
		public void AddRow(DataRow row, bool select) {
			try {
				Grid.DataTable.Rows.Add(row);
			}
			catch(ConstraintException) {
			}

			if(select) {
				int rowHashCode = row.GetHashCode();
				GridView gridView = _grid.GridView;

				for(int rowIndex = 0, rowCount = gridView.RowCount; rowIndex < rowCount; rowIndex++) {
					DataRow gridRow = gridView.GetDataRow(rowIndex);
					if(gridRow.GetHashCode() == rowHashCode) {
						gridView.ClearSelection();
						gridView.SelectRow(rowIndex);
						gridView.FocusedRowHandle = rowIndex;
						return;
					}
				}
			}
		}

		/// <summary>
		/// Skips null entries and wraps the adds in BeginUpdate and EndUpdate. An empty list does
		/// nothing at all.
		/// </summary>
		public void AddRows(List<DataRow> rows) {
			int count = rows.Count;
			if (count > 0) 
			{
				BeginUpdate();
				for (int i = 0; i < count; ++i) {
					DataRow row = rows[i];
					if(row != null) {
						AddRow(row);
					}
				}
				EndUpdate();
			}
		}

		/// <summary>
		/// Unlike AddRows, this runs even for an empty list, which leaves the grid empty.
		/// </summary>
		public void ResetRows(List<DataRow> rows) {
			int count = rows.Count;
			
			BeginUpdate();
			ClearRows();
			for (int i = 0; i < count; ++i) {
				DataRow row = rows[i];
				if(row != null) {
					AddRow(row);
				}
			}
			EndUpdate();
		}
		
		public void Clear() {
			Grid.DataTable.Clear();
		}

		public void ClearRows() {
			Grid.ClearRows();
		}

		/// <summary>
		/// Reloads the grid, then reselects _startValue. With no start values, SelectRows clears
		/// the selection.
		/// </summary>
		public void FillTable() {
			this.Grid.LoadDataTable();
			SelectRows(_startValue);
		}

		public void SelectRows() {
			SelectRows(_startValue);
		}

		public virtual void SelectAll() {
			this.Grid.GridView.SelectAll();
		}

		public void DeselectAll() {
			this.Grid.GridView.ClearSelection();
		}

		public void DoSearch() {
			if(_searchForm == null) {
				_searchForm = new GridSearch();
				_searchForm.Initialize(this, this.FindForm(), this.Size);
			}
			_searchForm.Show();
		}

		/// <summary>
		/// Each string becomes a one-element key for SelectedKeys; for example {"5","9"} becomes
		/// [["5"],["9"]]. With a composite key it returns without changing anything, not even the
		/// selection. Null clears the selection.
		/// </summary>
		public virtual void SelectRows(string[] selectedValues) {
			if(selectedValues != null) {
				if(_keys.Length > 1) return; 
				_startValue = selectedValues;
				List<object[]> keys = new List<object[]>();
				for (int i = 0; i < selectedValues.Length; ++i) {
					keys.Add(new object[]{selectedValues[i]});
				}
				SelectedKeys = keys;
			}
			else {
				Grid.GridView.ClearSelection();
			}
		}

		/// <summary>
		/// Takes the first row of the table, not the first sorted grid row, and uses Keys[0] as a
		/// column index into that row to get the value.
		/// </summary>
		public virtual void SelectFirst() {
			if(DataTable != null && DataTable.Rows.Count > 0)
				SelectRows(new string[] {DataTable.Rows[0].ItemArray[Keys[0]].ToString()});
		}

		/// <summary>
		/// With no grid or no table, this reports empty at run time and not empty at design time.
		/// </summary>
		public bool IsEmptyList() {
			if(_grid != null && _grid.DataTable != null) {
				return (_grid.DataTable.Rows.Count < 1);
			}
			return !Design.DesignTime && !DesignMode;
		}

		public void ClearComboBox() {
			Grid.ComboBox.Items.Clear();
			_grid.ComboBox.DataSource = null;
		}

		public string GetComboBoxStringValue(int index) {
			return Grid.ComboBox.GetItemText(_grid.ComboBox.Items[index]);
		}

		public int GetComboIndex(string name) {
			return Grid.ComboBox.Items.IndexOf(name);
		}

		public void AutoAdd() {
			AddActivated();
		}

		/// <summary>
		/// Uses the singular or plural prompt according to the row count. It returns true only for
		/// Yes, and returns false for an empty array without asking.
		/// </summary>
		public virtual bool ConfirmDelete(int[] rows) {
			if(rows.Length>0) {
				string msg = RS.ARE_YOU_SURE_YOU_WANT_TO_DELETE_THE_SELECTED_ITEMS;
				if ( rows.Length == 1)
					msg = RS.ARE_YOU_SURE_YOU_WANT_TO_DELETE_THE_SELECTED_ITEM;

				DialogResult res =
					MessageBoxOld.YesNoQuestion(this, msg, MessageBoxDefaultButton.Button1);
				
				if (res != DialogResult.Yes) 
				{
					return false;
				}
				return true;
			}
			return false;
		}

		/// <summary>
		/// Raises SLRefreshButtonClick. There is no built-in refresh, so with no subscriber this
		/// does nothing.
		/// </summary>
		public void RefreshSL() {
			EventHandler func = SLRefreshButtonClick;
			if(func != null) 
				func(this, emptyEventArgs);
		}

		public void AddRangeToOptionsMenuStrip(ToolStripItemCollection items) {
			AddRangeToOptionsMenuStrip(items, false);
		}

		/// <summary>
		/// Adding a ToolStripItem to another strip removes it from its old collection, which is why
		/// the loop keeps taking index 0 until the source is empty. With insertAboveExisting each
		/// item goes to position 0, so the moved items end up in reverse order.
		/// </summary>
		public void AddRangeToOptionsMenuStrip(ToolStripItemCollection items, bool insertAboveExisting){
			if (_optionMenuStrip != null)
				while (items.Count > 0)
				{
					ToolStripItem item = items[0];

					if (insertAboveExisting)
						_optionMenuStrip.Items.Insert(0, item);
					else
						_optionMenuStrip.Items.Add(item);
				}
		}
		
		/// <summary>
		/// An empty name appends the item. Otherwise the item is inserted before the item with that
		/// Name, and nothing happens if no item matches.
		/// </summary>
		public void InsertToolStripItem(ToolStripItem item, string inFrontOfThis)
		{
			if (_optionMenuStrip != null)
			{
				ToolStripItemCollection collection = _optionMenuStrip.Items;
				
				if (inFrontOfThis.Length == 0)
				{
					collection.Add(item);
					return;
				}

				int index = collection.IndexOfKey(inFrontOfThis);
				
				if (index > -1)
					collection.Insert(index, item);
			}
		}

		/// <summary>
		/// Creates the grid with the current _columnHeadSel and docks it to fill the control. Child
		/// index 0 is docked last, so the grid takes the space left beside the button list. The
		/// right padding leaves an 8-pixel gap when buttons show.
		/// </summary>
		protected virtual void InitializeGrid(DataTable dataTbl) {
			_grid = new SelectionGrid(_columnHeadSel);
			_grid.GridView.BeginUpdate();
			_grid.TabStop = true;
			_grid.TabIndex = 0;
			_grid.Dock = DockStyle.Fill;
			_grid.DockPadding.Right = ControlGroupsContains(ControlGroupEnum.Buttons) ? 8 : 0;
			_grid.DataTable = dataTbl;
			_grid.OptionFlags = 0;
			_grid.BehaviorFlags = 0;
			this.Controls.Add(_grid);
			this.Controls.SetChildIndex( _grid, 0 );
			_grid.ComboBoxVisible = false;
			_grid.ComboBoxSelectedIndexChanged += new EventHandler(_grid_ComboBoxSelectedIndexChanged);
			_grid.ComboBoxSelectionChangeCommitted += new EventHandler(_grid_ComboBoxSelectionChangeCommitted);
			_grid.GridView.SelectionChanged += GridView_SelectionChanged;
			_grid.NoneLinkClicked += new EventHandler(_grid_NoneLinkClicked);
			_grid.GridControl.KeyDown += new KeyEventHandler(Grid_KeyDown);
			_grid.ComboBox.KeyDown += new KeyEventHandler(Grid_KeyDown);
			_grid.GridView.KeyDown += new KeyEventHandler(Grid_KeyDown);
			_grid.SearchField.KeyDown += new KeyEventHandler(SearchField_KeyDown);
			_grid.GridView.BeforeRowSelect += new BeforeRowSelectEventHandler(GridView_BeforeRowSelect);
			_grid.GridView.MouseDown += new MouseEventHandler(GridView_Click);
			_grid.GridView.EndSorting += new EventHandler(GridView_EndSorting);
			_grid.ContextMenuType = _contextMenuType;
			_grid.ContextMenu = _optionMenu;
			_grid.ContextMenuStrip = _optionMenuStrip;
			_grid.GridView.EndUpdate();
		}

		/// <summary>
		/// Kept separate from InitializeGrid, so a grid created lazily by the Grid getter has none
		/// of these handlers until this method runs.
		/// </summary>
		protected virtual void InitEventHandlers() {
			Grid.GridView.CustomDrawCell += GridView_CustomDrawCell;
			_grid.CustomColorCell += new CustomColorCellEventHandler(_grid_CustomColorCell);
			_grid.GridDefaultsRestored += new GridDefaultsRestoredEventHandler(_grid_GridDefaultsRestored);
			_grid.DrawNullCell += new DrawNullCellEventHandler(_grid_DrawNullCell);
			_grid.DragMoveItem += new DragMoveItemEventHandler(_grid_DragMoveItem);
			_grid.DragLeaveItem += new DragLeaveItemEventHandler(_grid_DragLeaveItem);
			_grid.DragOverItem += new DragOverItemEventHandler(_grid_DragOverItem);
			_grid.DragDropItem += new DragDropItemEventHandler(_grid_DragDropItem);
			_grid.PreDragMove += new PreDragMoveEventHander(_grid_PreDragMove);
			_grid.ItemActivated += new MouseEventHandler(_grid_ItemActivated);
		}

		protected void SetEmptyList() {
			SetNothingSelected();
			EnableSelectAll(false);
			EnableSendTo(false);
		}
		
		/// <summary>
		/// OK stays enabled with nothing selected only when SL_OK_NONE_SELECTED is set.
		/// </summary>
		protected void SetNothingSelected() {
			OKButtonEnabled = SysMath.IsFlagOn((ulong) _flags, (ulong) SmartListModel.SLFlags.SL_OK_NONE_SELECTED);
			EditButtonEnabled = false;
			DeleteButtonEnabled = false;
			EnableCutCopyDup(false);
		}

		/// <summary>
		/// In read-only mode Cut and Duplicate are always disabled, whatever enable is. Copy
		/// follows enable in both modes.
		/// </summary>
		protected void EnableCutCopyDup(bool enable) {
			if (ReadOnly)
			{
				if (_columnHeadSel != ColumnHeaderSelection.UseDefault)
				{
					OptionsMenuCut.Enabled = false;
					OptionsMenuDuplicate.Enabled = false;
				}
				else
				{
					_menuItemCut.Enabled = false;
					_menuItemDup.Enabled = false;
				}
			}
			else
			{
				if (_columnHeadSel != ColumnHeaderSelection.UseDefault)
				{
					OptionsMenuCut.Enabled = enable;
					OptionsMenuDuplicate.Enabled = enable;
				}
				else
				{
					_menuItemCut.Enabled = enable;
					_menuItemDup.Enabled = enable;
				}
			}

			if (_columnHeadSel != ColumnHeaderSelection.UseDefault)
				OptionsMenuCopy.Enabled = enable;
			else
				_menuItemCopy.Enabled = enable;
		}

		protected void EnableSelectAll(bool enable) {
			if (_columnHeadSel != ColumnHeaderSelection.UseDefault)
				OptionsMenuSelectAll.Enabled = enable;
			else
				_menuItemSelAll.Enabled = enable;
		}

		/// <summary>
		/// Excel is enabled only when it is both available and enable is true.
		/// </summary>
		protected void EnableSendTo(bool enable) {
			if (_columnHeadSel != ColumnHeaderSelection.UseDefault) {
				OptionsMenuSendToSep.Enabled = enable;
				OptionsMenuSendTo.Enabled = enable;
				OptionsMenuPrintPreview.Enabled = enable;
				OptionsMenuPrintSL.Enabled = enable;
				OptionsMenuExcel.Enabled = _excelExists && enable;
			}
			else {
				_menuItemSendToSep.Enabled = enable;
				_menuItemSendTo.Enabled = enable;
				_menuItemPrintPreview.Enabled = enable;
				_menuItemPrintSL.Enabled = enable;
				_menuItemExcel.Enabled = _excelExists && enable;
			}
		}

		/// <summary>
		/// Acts only when SL_READ_ONLY is already clear. It re-enables grid editing and the menu
		/// items, but does not bring back buttons that SetReadOnly removed.
		/// </summary>
		public void ResetReadOnly() {
			if(!ReadOnly) {
				Grid.SetReadOnly(false);
				EnableCutCopyDup(true);
				if (_columnHeadSel != ColumnHeaderSelection.UseDefault) {
					OptionsMenuPaste.Enabled = true;
				}
				else {
					_menuItemPaste.Enabled = true;
				}
			}
		}

		/// <summary>
		/// Hides Add and Delete, disables Paste, and through EnableCutCopyDup's read-only branch
		/// disables Cut and Duplicate while enabling Copy. Edit stays visible: it is enabled when
		/// several rows are selected, and its caption is adjusted through the renamed-button list.
		/// </summary>
		protected void SetReadOnly() {			
			Grid.SetReadOnly(true);
			if(_buttonArray.Get(2)) { // add button
				RemoveFromButtons(new ButtonEnum[] { ButtonEnum.Add });
			}
			if(_buttonArray.Get(3)) { // edit button
				if(_grid != null && _grid.GetSelectedRows().Length > 1) 
					EditButtonEnabled = true;

				bool modifyDefault = false;
				// If Edit, Rename or Properties is already listed, nothing changes; a Change entry
				// is swapped for Rename; otherwise Edit is appended. A null list skips the
				// renaming entirely.
				if(_renamedButtons != null) {
					for(int i = 0; i < _renamedButtons.Length; i++) {
						ButtonNameEnum button = _renamedButtons[i];
						if(button == ButtonNameEnum.Edit
							|| button == ButtonNameEnum.Rename
							|| button == ButtonNameEnum.Properties) {
							modifyDefault = true;
							break;
						}
						else if(button == ButtonNameEnum.Change) {
							// The swap is made in place and then reassigned so that the setter
							// pushes it to the button list.
							_renamedButtons[i] = ButtonNameEnum.Rename;
							RenamedButtons = _renamedButtons;
							modifyDefault = true;
							break;
						}
					}
					if(!modifyDefault) {
						// Example: a list holding only Close becomes Close and Edit.
						ButtonNameEnum[] newRenamedButtons = new ButtonNameEnum[_renamedButtons.Length + 1];
						Array.Copy(_renamedButtons, newRenamedButtons, _renamedButtons.Length);
						newRenamedButtons[newRenamedButtons.Length - 1] = ButtonNameEnum.Edit;
						RenamedButtons = newRenamedButtons;					
					}
				}
			}
			if(_buttonArray.Get(4)) { // delete button
				RemoveFromButtons(new ButtonEnum[] { ButtonEnum.Delete });
			}
			EnableCutCopyDup(true);
			if (_columnHeadSel != ColumnHeaderSelection.UseDefault) {
				OptionsMenuPaste.Enabled = false;
			}
			else {
				_menuItemPaste.Enabled = false;
			}
		}

		/// <summary>
		/// Removes OK and the None link. Cancel stays enabled and gets the Close caption, unless
		/// Close is already in the renamed list.
		/// </summary>
		protected void SetNoSelect() {
			if(_grid != null)
				_grid.UseNoneLink = false;
			if(_buttonArray.Get(0)) { // ok button
				RemoveFromButtons(new ButtonEnum[] { ButtonEnum.OK });
			}
			if(_buttonArray.Get(1)) { // cancel button
				CancelButtonEnabled= true;
				bool modifyDefault = false;
				if(_renamedButtons != null) {
					foreach(ButtonNameEnum name in _renamedButtons) {
						if(name == ButtonNameEnum.Close) {
							modifyDefault = true;
							break;
						}
					}
					if(!modifyDefault) {
						ButtonNameEnum[] newRenamedButtons = new ButtonNameEnum[_renamedButtons.Length + 1];
						Array.Copy(_renamedButtons, newRenamedButtons, _renamedButtons.Length);
						newRenamedButtons[newRenamedButtons.Length - 1] = ButtonNameEnum.Close;
						RenamedButtons = newRenamedButtons;
					}
				}
				else {
					RenamedButtons = new ButtonNameEnum[]{ButtonNameEnum.Close};
				}
			}
		}

		/// <summary>
		/// Ignored when SL_NO_SELECT is set. It gives the None link a default caption only when the
		/// link has none.
		/// </summary>
		protected void SetUseNoneItem() {
			if(SysMath.IsFlagOff((ulong) _flags, (ulong) SmartListModel.SLFlags.SL_NO_SELECT)) {
				if(_grid != null) {
					_grid.UseNoneLink = true;
					if(_grid.NoneItemText.Length == 0) {
						_grid.NoneItemText = RS.SL_NO_SELECTION;
					}
				}
			}
		}

		protected void SetNoEdit() {
			if(_buttonArray.Get(3)) { // edit button
				RemoveFromButtons(new ButtonEnum[] { ButtonEnum.Edit });
			}
		}
		/// <summary>
		/// For a standard column doc, returns the existing column at index ColNum, or a new blank
		/// column when ColNum is out of range. A nonstandard doc gets a new sortable string column
		/// named after the field, which borrows the first column's border color, so _columns must
		/// not be empty then. Either way the saved width is applied.
		/// </summary>
		private SmartListColumn GetSmartColumn(ColumnDoc doc)
		{
			SmartListColumn col = null;
			int cnt = this._columns.Length;

			if(!doc.NoneStandard)
			{
				for(int colIdx = 0; colIdx < cnt; ++colIdx)
				{
					if(colIdx == doc.ColNum)
					{
						col = _columns[colIdx];
						break;
					}
				}
		
				if(col == null)
					col = new SmartListColumn();
			}
			else
			{
				col = new SmartListColumn();
				col.ColumnBorderColor = _columns[0].ColumnBorderColor;
				col.ColumnStyles = new ColumnStyleEnum[] { ColumnStyleEnum.Sortable, ColumnStyleEnum.FilterCheckboxes };
				col.FormatString = "";
				col.Type = DataType.String;
				col.NoneStandard = true;
				col.Unique = false;
				col.FieldName = doc.FieldName;
				col.DisplayName = doc.FieldName;
				if(this.TranslateColumnHeaderFunction != null)
					col.DisplayName = this.TranslateColumnHeaderFunction(col.DisplayName, true);
			}

			col.Width = doc.Width;
			return col;
		}

		/// <summary>
		/// Rebuilds _columns in the order and widths of the saved view, loading that view first if
		/// needed. It returns false when there is no saved state or _columns is null. Example:
		/// saved ColNums [2, 0] over three columns give [old 2, old 0], and old 1 is disposed.
		/// </summary>
		public bool ResetColumnsIfNeeded()
		{
			if(this.Grid.SavedState == null)
				RestoreSmartListSettings();

			if(this.Grid.SavedState == null || this._columns == null)
				return false;

			int colDocsCnt = this.Grid.SavedState.Columns.Count;
			List<SmartListColumn> newCols = new List<SmartListColumn>();
			for(int colIdx = 0; colIdx < colDocsCnt; ++colIdx)
			{
				newCols.Add(GetSmartColumn(this.Grid.SavedState.Columns[colIdx]));
			}

			if(this._columns.Length > 0)
			{
				foreach(SmartListColumn col in this._columns)
				{
					if(!newCols.Contains(col))
						col.Dispose();
				}
			}

			this._columns = new SmartListColumn[colDocsCnt];
			newCols.CopyTo(this._columns, 0);
			return true;
		}

		/// <summary>
		/// Builds an SLColumnView from _columns and makes it the grid's ColumnView and also its
		/// OriginalState, which Reset to Defaults goes back to; then it loads any saved layout.
		/// Only columns with positive width are shown, but key columns are still named at width 0.
		/// </summary>
		private void GetOriginalGridColumnView()
		{
			if(this.NoReloadFromOrigState) return;

			// set Column headings for smartlist parameter
			SLColumnView cols = new SLColumnView(false);

			string[] keyFieldNames = new string[_keys.Length];
			DataColumn[] keyFieldCols = new DataColumn[_keys.Length];
			if(_columns.Length > 0) {
				// A single Boolean key column is replaced by column 0 as the key.
				if(_keys.Length == 1 && _columns[_keys[0]].Type == DataType.Boolean) {
					_keys = new int[1];
				}

				for (int i = 0; i < _columns.Length; ++i) {
					SmartListColumn column = _columns[i];
					int keyIndex = Array.IndexOf(_keys, i);
					string fieldName;
					if(keyIndex >= 0) {
						// The field name falls back to the column index, so key column 0 with an
						// empty FieldName becomes "0".
						fieldName = column.FieldName.Length == 0 ? i.ToString() : column.FieldName;
						keyFieldNames[keyIndex] = fieldName;
						// The type name is "System." plus the DataType name, so DataType names
						// must match System type names such as String.
						Type type = Type.GetType("System." + column.Type);
						DataColumn dataColumn = new DataColumn(fieldName, type);
						keyFieldCols[keyIndex] = dataColumn;
					}
					else {
                        string colFieldName = column.FieldName;
                        fieldName = string.IsNullOrEmpty(colFieldName) ? i.ToString() : colFieldName;
					}
					if(column.Width > 0) cols.AddColumn(fieldName, column.DisplayName, column.Width,  column.ColumnStyles, column.ColumnBorderColor, column.FormatString, null, column.CannotHide);
				}

				cols.KeyFields = keyFieldNames;
				this._grid.ColumnView = cols;

				// String start values cannot be matched against a composite key, so they are
				// dropped.
				if(_keys.Length > 1)
					_startValue = null;

				_grid.InitGridColumns();
				// set columns to user saved columns width and order if it was previously saved.
				_grid.OriginalState = _grid.GetView();
				RestoreSmartListSettings();
			}
		}

		/// <summary>
		/// Replaces the grid's table with a new one that has one column per SmartListColumn, sets
		/// its primary key from _keys, and builds a matching column view. Under UseColumnChecks the
		/// columns are first realigned to the saved layout. The primary key is what makes AddRow
		/// reject duplicate keys and lets the delete handler use Rows.Find.
		/// </summary>
		protected void MakeTable() {
			if(this._columnHeadSel == ColumnHeaderSelection.UseColumnChecks)
				ResetColumnsIfNeeded();

			Grid.DataTable = new DataTable();
			if(_keys.Length == 1 && _columns[_keys[0]].Type == DataType.Boolean) {
				_keys = new int[1];
			}

			DataColumn col;

			string[] keyFieldNames = new string[_keys.Length];
			DataColumnCollection dcs = _grid.DataTable.Columns;
			for(int i = 0; i < _columns.Length; ++i) {
				col = new DataColumn();
				SmartListColumn column = _columns[i];
				col.DataType = Type.GetType("System." + column.Type);
				int keyIndex;
				if((keyIndex = Array.IndexOf(_keys, i)) >= 0) {
					col.ColumnName = column.FieldName.Length == 0 ? i.ToString() : column.FieldName;
					keyFieldNames[keyIndex] = col.ColumnName;
				}
				else {
					string colFieldName = column.FieldName;
					col.ColumnName = string.IsNullOrEmpty(colFieldName) ? i.ToString() : colFieldName;
				}
				col.Caption = column.DisplayName;
				col.Unique = column.Unique;
				dcs.Add(col);
			}

			// Key columns are looked up by name. keyFieldNames is only filled for indexes listed
			// in _keys, so every key index must be less than the column count.
			DataColumn[] keyCols = new DataColumn[_keys.Length];
			for(int i = 0; i < _keys.Length; ++i) {
				keyCols[i] = dcs[keyFieldNames[i]];
			}

			_grid.DataTable.PrimaryKey = keyCols; // make the datatable a dictionary with primary key as passed

			// set Column headings for smartlist parameter
			SLColumnView cols = new SLColumnView(false);
			// dcs and _columns have the same length and order here, so index i refers to the same
			// column in both.
			for(int i = 0; i < dcs.Count; ++i) {
				SmartListColumn column = _columns[i];
				if(column.Width>0) {
					cols.AddColumn(dcs[i].ColumnName, column.DisplayName, column.Width,
						column.ColumnStyles, column.ColumnBorderColor, column.FormatString, null, column.CannotHide);
				}
			}

			string[] kfNames = new string[_keys.Length];
			for(int i = 0; i < _keys.Length; i++) {
				kfNames[i] = keyFieldNames[i];
			}

			cols.KeyFields = kfNames;
			this._grid.ColumnView = cols;

			if(_keys.Length > 1)
				_startValue = null;
		}

		/// <summary>
		/// Normal path, when SL_OK_AS_OPEN is off and the OK button is shown: acts only if OK is
		/// enabled or the None link was clicked, sets the parent form's DialogResult to OK unless
		/// SL_DONT_SET_DIALOG_RESULT is set, then raises SLOkButtonClick.
		/// </summary>
		protected void OKActivated() {
			if(SysMath.IsFlagOff((ulong) _flags, (ulong) SmartListModel.SLFlags.SL_OK_AS_OPEN) && _buttonArray.Get(0)) {
				if(OKButtonEnabled || _noneItemClicked) {
					if(SysMath.IsFlagOff((ulong) _flags, (ulong) SmartListModel.SLFlags.SL_DONT_SET_DIALOG_RESULT) && this.ParentForm != null) {
						this.ParentForm.DialogResult = DialogResult.OK;
					}
					EventHandler func = SLOkButtonClick;
					if(func != null) func(this, emptyEventArgs);
				}
			}
			else {
				EventHandler editHandler = SLEditButtonClick;
				if(_buttonArray.Get(3) && EditButtonEnabled && editHandler != null)
					editHandler(this, emptyEventArgs);
				else
					this.AddActivated();
			}
		}

		/// <summary>
		/// Raises SLAddButtonClick only when CanAdd is true. If the table then holds exactly one
		/// row, Select All is enabled again after an empty list had disabled it.
		/// </summary>
		protected void AddActivated() {
			EventHandler func = SLAddButtonClick;
			if(this.CanAdd() && func != null)
				func(this, emptyEventArgs);
			if(Grid.DataTable != null && _grid.DataTable.Rows.Count == 1) {
				EnableSelectAll(true);
			}
		}

		protected virtual bool ControlGroupsContains(ControlGroupEnum group) {
			foreach(ControlGroupEnum _group in _controlGroups) {
				if(_group == group)
					return true;
			}
			return false;
		}

		protected ITokenConverter GetTokenConverter() {
			GetTokenConverterHandler handler = GetTokenConverterEvent;
			return null != handler ? handler() : null;
		}

		/// <summary>
		/// Maps language entries to Columns by position, so entry i renames column i. The doc must
		/// not hold more entries than there are columns.
		/// </summary>
		public override void ReplaceLanguage(LangReplControlDoc doc) {
			LangReplControlsDoc langDocs = doc.Controls;
			int count = langDocs.Count;
			for(int i = 0; i < count; i++) {
				this.Columns[i].DisplayName = ((LangReplSharedDoc) langDocs[i]).Text;
			}
		}

		/// <summary>
		/// Writes the live grid view to the core state under this list's ID, at most once, because
		/// _stateSaved is then set; assigning StateSaved false allows it again. It is skipped for
		/// the two non-saving IDs or without core state. If the write throws, _stateSaved stays
		/// false. A null view writes nothing but still sets _stateSaved.
		/// </summary>
		public void SaveSmartListSettings() {
			if(_smartListID != SmartListIDEnum.EmbeddedInOtherFormDontSaveStateID && _smartListID != SmartListIDEnum.StateNotSavedID && _coreState!=null && !_stateSaved) {
				SmartListDoc doc = new SmartListDoc();
				doc.ID = (int)_smartListID;

				ViewDoc view = Grid.GetView();
				if ( view != null )
				{
                    doc.View = view;
					try
					{
						TranslateDocColumnsFromDisplay(doc.View);
						_coreState.SmartListsDoc.AddOrUpdate(doc);
					}
					catch 
					{
						return; //to prevent Exception occurred during closing window signaled by Abort due to error condition, any changes to SmartListState wont be saved.
					}
				}
				_stateSaved = true;
			}
		}

		/// <summary>
		/// The same as SaveSmartListSettings, but it stores Grid.SavedState instead of the live
		/// view and does nothing while no saved state exists.
		/// </summary>
		public void SaveSmartListSavedStateSettings() {
			if(_smartListID != SmartListIDEnum.EmbeddedInOtherFormDontSaveStateID && _smartListID != SmartListIDEnum.StateNotSavedID && _coreState!=null && !_stateSaved && Grid.SavedState != null ) {
				SmartListDoc doc = new SmartListDoc();
				doc.ID = (int)_smartListID;

				doc.View = Grid.SavedState;
				try
				{
					TranslateDocColumnsFromDisplay(doc.View);
					_coreState.SmartListsDoc.AddOrUpdate(doc);
				}
				catch 
				{
					return; //to prevent Exception occurred during closing window signaled by Abort due to error condition, any changes to SmartListState wont be saved.
				}
				_stateSaved = true;
			}
		}

		/// <summary>
		/// Rewrites each column caption in place through the translator, called with false. Without
		/// a translator the captions are kept as they are.
		/// </summary>
		private void TranslateDocColumnsFromDisplay(ViewDoc doc)
		{
			if(this.TranslateColumnHeaderFunction != null)
			{
				ColumnDoc col;
				if(doc.Columns.GetFirst(out col))
					do
						col.DisplayName = this.TranslateColumnHeaderFunction(col.DisplayName, false);
					while(doc.Columns.GetNext(ref col));
			}
		}

		public void RestoreSmartListSettings() {
			RestoreSmartListSettings(false);
		}

		/// <summary>
		/// Loads the stored view for this ID into Grid.SavedState, but only when none is loaded yet
		/// or overwriteCurState is true. A stored view without columns falls back to OriginalState.
		/// Any exception is swallowed and leaves SavedState as it was.
		/// </summary>
		public void RestoreSmartListSettings(bool overwriteCurState) {
			try
			{
				if(_smartListID != SmartListIDEnum.EmbeddedInOtherFormDontSaveStateID && _smartListID != SmartListIDEnum.StateNotSavedID && _coreState!=null) {
					if(overwriteCurState || Grid.SavedState == null) {
						_coreState.SmartListsDoc.GetFromID((int) _smartListID, out SmartListDoc doc);

						ViewDoc view = doc.View;
						if(view.Columns == null || view.Columns.Count == 0) {
							Grid.SavedState = Grid.OriginalState;
						}
						else {
							Grid.SavedState = view;
						}
					}
				}
			}
			catch
			{
			}			
		}
		public void ResetToDefaultSettings() {
			if(Grid.GridView.Columns.Count > 0)	{
				Grid.SavedState = Grid.OriginalState;
				Grid.RestoreGridViewSettings();
			}
		}

		public void ResetSorting()
		{
			if(Grid.GridView.Columns.Count > 0)
			{
				Grid.GridView.ClearSorting();
			}
		}

		/// <summary>
		/// Header rows can only exist when SL_ITEM_HEADERS is set and there are at least two key
		/// fields; the second key field marks which rows are headers.
		/// </summary>
		private bool MayHaveNonSelectableRows() {
			if(SysMath.IsFlagOn((ulong)_flags, (ulong)SmartListModel.SLFlags.SL_ITEM_HEADERS) && Grid.GetColumnView().KeyFields.Length>1)
				return true;
			return false;
		}

		/// <summary>
		/// A row is a header, and not selectable, when the text of its second key field is "0". For
		/// example, with key fields [Id, Kind], a row whose Kind is 0 cannot be selected.
		/// </summary>
		private bool IsRowSelectable(DataRow row) {
			return !MayHaveNonSelectableRows() || row.ItemArray[row.Table.Columns.IndexOf(Grid.GetColumnView().KeyFields[1])].ToString() != "0";
		}

		/// <summary>
		/// Counts all grid rows, or only non-header rows when selectableOnly is set and header rows
		/// are possible.
		/// </summary>
		public int GetItemCount(bool selectableOnly) {
			int count = 0;
			if(selectableOnly && MayHaveNonSelectableRows()) {
				for(int i = 0; i < _grid.GridView.RowCount; i++) {
					count += IsRowSelectable(_grid.GridView.GetDataRow(i)) ? 1 : 0;
				}
			}
			else {
				count = _grid.GridView.RowCount;
			}
			return count;
		}

		public int GetSelectedRowsCount(bool selectableOnly) {
			int count = 0;
			GridView gridView = _grid.GridView;
			if(selectableOnly && MayHaveNonSelectableRows()) {
				foreach(int sel in gridView.GetSelectedRows()) {
					count += IsRowSelectable(gridView.GetDataRow(sel)) ? 1 : 0;
				}
			}
			else {
				count = gridView.SelectedRowsCount;
			}
			return count;
		}

		/// <summary>
		/// The 1-based position of the focused row, minus the header rows at or above it when only
		/// selectable rows count. Example: focus on handle 4 with headers at 0 and 3 gives 5 - 2 =
		/// 3.
		/// </summary>
		public int GetCurrentItem(bool selectableOnly) {
			GridView gridView = _grid.GridView;
			int currentItem = gridView.FocusedRowHandle + 1;
			if(selectableOnly && MayHaveNonSelectableRows()) {
				int nonSelectableCount = 0;
				for(int i = gridView.FocusedRowHandle; i >= 0; i--) {
					if(IsRowSelectable(gridView.GetDataRow(i))) continue;
					nonSelectableCount++;
				}
				return currentItem - nonSelectableCount;
			}
			return currentItem;
		}

        /// <summary>
        /// The cursor that RestoreCursor puts back; null while no temporary cursor is active.
        /// </summary>
        private Cursor _normalCursor;

        /// <summary>
        /// Setting Cursor directly makes it the new normal cursor and cancels any pending restore.
        /// </summary>
        public override Cursor Cursor {
			set {
				base.Cursor = value;
				_normalCursor = null;
			}
		}

		/// <summary>
		/// Only the first of several nested calls records the cursor, so RestoreCursor returns to
		/// the cursor that was in use before that first call.
		/// </summary>
		public void SetTemporaryCursor(Cursor cursor) {
			if(_normalCursor == null) {
				_normalCursor = Cursor;
			}
			base.Cursor = cursor;
		}

		public void RestoreCursor() {
			if(_normalCursor != null) {
				base.Cursor = _normalCursor;
				_normalCursor = null;
			}
		}

		[Browsable(false)]
		public ICoreState CoreState {
			set { _coreState = value; }
		}

		[Browsable(false)]
		public bool StateSaved {
			set { _stateSaved = value; }
		}

		public bool ReadOnly {
			get {
				return SysMath.IsFlagOn((ulong) _flags, (ulong) SmartListModel.SLFlags.SL_READ_ONLY);
			}
		}

		public SmartListIDEnum ID {
			get { return _smartListID; }
			set { _smartListID = value; }
		}

		public string NoneItemText {
			get { return Grid.NoneItemText; }
			set { Grid.NoneItemText = value; }
		}

		/// <summary>
		/// The menu lives on the grid, so getting or setting it here reads or replaces the grid's
		/// menu.
		/// </summary>
		[Browsable(false)]
		public override ContextMenu ContextMenu {
			get {
				return _grid.ContextMenu;
			}
			set {
				_grid.ContextMenu = value;
			}
		}

		[Browsable(false)]
		public override ContextMenuStrip ContextMenuStrip {
			get {
				return _grid.ContextMenuStrip;
			}
			set {
				_grid.ContextMenuStrip = value;
			}
		}

		/// <summary>
		/// False maps to UseDefault, and reading it back gives false for UseColumnChecks too.
		/// Unlike ColumnHeadSel, it also updates an existing grid.
		/// </summary>
		public bool UseNewMenuStrips {
			get {
				return _columnHeadSel == ColumnHeaderSelection.UseNewMenuStrips;
			}
			set {
				_columnHeadSel = value ? ColumnHeaderSelection.UseNewMenuStrips : ColumnHeaderSelection.UseDefault;
				if (_grid != null)
					_grid.ColumnHeadSel = _columnHeadSel;
			}
		}

		[DefaultValue(ContextMenuType.SameAsHeaderType)]
		[Browsable(true)]
		public ContextMenuType ContextMenuType {
			get {
				return _contextMenuType;
			}
			set {
				_contextMenuType = value;
			}
		}

		/// <summary>
		/// Only stores the value; an existing grid keeps its old setting.
		/// </summary>
		public ColumnHeaderSelection ColumnHeadSel {
			get {
				return _columnHeadSel;
			}
			set {
				_columnHeadSel = value;
			}
		}

		public bool NoReloadFromOrigState
		{
			get { return _noReloadFromOrigState; }
			set { _noReloadFromOrigState = value; }
		}

		[Browsable(false)]
		public System.Windows.Forms.ContextMenuStrip OptionMenuStrip {
			get { return _optionMenuStrip; }
			set { _optionMenuStrip = value; }
		}

		[Browsable(false)]
		public System.Windows.Forms.ContextMenu OptionMenu {
			get { return _optionMenu; }
			set { _optionMenu = value; }
		}

		[Browsable(false)]
		public int ComboBoxSelectedIndex {
			get { return Grid.ComboBox.SelectedIndex; }
			set { Grid.ComboBox.SelectedIndex = value; }
		}

		[Browsable(false)]
		public object ComboBoxSelectedValue {
			get { return Grid.ComboBoxSelectedValue; }
			set { Grid.ComboBoxSelectedValue = value; }
		}

		[Browsable(false)]
		public object ComboBoxDataSource {
			get { return Grid.ComboBox.DataSource; }
			set { Grid.ComboBox.DataSource = value; }
		}

		[Browsable(false)]
		public string ComboBoxValueMember {
			get { return Grid.ComboBox.ValueMember; }
			set { Grid.ComboBox.ValueMember = value; }
		}

		[Browsable(false)]
		public string ComboBoxDisplayMember {
			get { return Grid.ComboBox.DisplayMember; }
			set { Grid.ComboBox.DisplayMember = value; }
		}

		/// <summary>
		/// Setting the table runs LoadDataTable, which applies read-only mode and the saved layout.
		/// </summary>
		[Browsable(false)]
		public DataTable DataTable {
			get { return Grid.DataTable; }
			set {
				Grid.DataTable = value;
				LoadDataTable();
			}
		}

		public DataRow[] GetSelectedRows() {
			return GetSelectedRows(false);
		}

		[Browsable(false)]
		public DataRow[] GetSelectedRows(bool forDeletion) {
			return Grid.GetSelectedRows(forDeletion);
		}

		[Browsable(false)]
		public int SelectedRowsCount {
			get { return Grid.GridView.SelectedRowsCount; }
		}

		/// <summary>
		/// Null when the grid has no rows.
		/// </summary>
		[Browsable(false)]
		public DataRow FocusedRow {
			get {
				GridView gridView = Grid.GridView;
				if(gridView.TotalRowCount > 0)
					return gridView.GetDataRow(gridView.FocusedRowHandle);
				return null;
			}
		}

		public bool ComboBoxVisible {
			get { return Grid.ComboBoxVisible; }
			set { Grid.ComboBoxVisible = value; }
		}

		[DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
		public SmartListColumn[] Columns {
			get { return _columns; }
			set { _columns = value; }
		}

		public int[] Keys {
			get { return _keys; }
			set { _keys = value; }
		}

		/// <summary>
		/// Applies each flag's side effects as soon as the value is assigned. The effects only add
		/// restrictions or features: clearing a flag later does not show removed buttons again,
		/// undo read-only, or switch grid features off.
		/// </summary>
		public SmartListModel.SLFlags Flags {
			get { return _flags; }
			set {
				_flags = value;
				if(SysMath.IsFlagOn((ulong) _flags, (ulong) SmartListModel.SLFlags.SL_USE_NONE_ITEM))
					SetUseNoneItem();
				if(ReadOnly)
					SetReadOnly();
				if(SysMath.IsFlagOn((ulong) _flags, (ulong) SmartListModel.SLFlags.SL_NO_SELECT))
					SetNoSelect();

				// buttons is the same BitArray as _buttonArray, so the Set calls change it
				// directly; assigning it back through Buttons pushes the visibility to the button
				// list.
				BitArray buttons = Buttons;
				bool changed = false;
				if(SysMath.IsFlagOn((ulong) _flags, (ulong) SmartListModel.SLFlags.SL_NO_EDIT) && _buttonArray.Get(3)) {
					buttons.Set(3, false);
					changed = true;
				}
				if(SysMath.IsFlagOn((ulong) _flags, (ulong) SmartListModel.SLFlags.SL_NO_ADD) && _buttonArray.Get(2)) {
					buttons.Set(2, false);
					changed = true;
				}
				if(SysMath.IsFlagOn((ulong) _flags, (ulong) SmartListModel.SLFlags.SL_NO_DELETE) && _buttonArray.Get(4)) {
					buttons.Set(4, false);
					changed = true;
				}
				if(changed)
					Buttons = buttons;

				// The OK and Cancel buttons stop closing the form on their own.
				if(SysMath.IsFlagOn((ulong) _flags, (ulong) SmartListModel.SLFlags.SL_DONT_SET_DIALOG_RESULT)) {
					_buttonList.GetOKButton.DialogResult = DialogResult.None;
					_buttonList.GetCancelButton.DialogResult = DialogResult.None;
				}
				if(SysMath.IsFlagOn((ulong) _flags, (ulong) SmartListModel.SLFlags.SL_ALTERNATE_ROW_BACKCOLOR))
					Grid.AlternateRowBackgroundColors = true;
				if(SysMath.IsFlagOn((ulong) _flags, (ulong) SmartListModel.SLFlags.SL_DONT_SHOW_HEADER_MENU))
					Grid.DontAllowHeaderMenu = true;
				if(SysMath.IsFlagOn((ulong) _flags, (ulong) SmartListModel.SLFlags.SL_CENTER_HEADER_TEXT))
					Grid.CenterColumnHeaderText = true;
				if(SysMath.IsFlagOn((ulong) _flags, (ulong) SmartListModel.SLFlags.SL_SORT_ON_1ST_VISIBLE_COL))
					Grid.SortOnFirstVisibleColumn = true;
				if(SysMath.IsFlagOn((ulong) _flags, (ulong) SmartListModel.SLFlags.SL_DRAG_MOVE))
					Grid.DropIn = true;
			}
		}

		[Browsable(false)]
		public SLColumnView ColumnView {
			set { Grid.ColumnView = value; }
		}

		/// <summary>
		/// Gives the grid the control's size minus the button list width and an 8-pixel gap when
		/// buttons show. Example: 840 wide with an 84-wide list gives a 748-wide grid.
		/// </summary>
		public Size SmartSize {
			get { return base.Size; }
			set {
				Grid.GridView.BeginUpdate();
				base.Size = value;
				_grid.Location = new Point(0, 0);
				if(ControlGroupsContains(ControlGroupEnum.Buttons))
					_grid.Size = new Size(base.Size.Width - _buttonList.Width - 8, base.Size.Height);
				else
					_grid.Size = new Size(base.Size.Width - 8, base.Size.Height);
				_grid.GridView.EndUpdate();
			}
		}

		public ControlGroupEnum[] ControlGroups {
			get { return _controlGroups; }
			set {
				_controlGroups = value;
				_buttonList.Visible = ControlGroupsContains(ControlGroupEnum.Buttons);
				Grid.AllowFilter = ControlGroupsContains(ControlGroupEnum.Search);
			}
		}

		public ButtonNameEnum[] RenamedButtons {
			get { return _renamedButtons; }
			set {
				_renamedButtons = value;
				_buttonList.RenamedButtons = value;
			}
		}

		/// <summary>
		/// Creates the grid on first use, but without the handlers that InitEventHandlers adds.
		/// </summary>
		public SelectionGrid Grid {
			get {
				if(_grid == null)
					InitializeGrid(null);
				return _grid;
			}
		}

		private BitArray Buttons {
			get { return _buttonArray; }
			set {
				_buttonArray = value;
				_buttonList.IsVisibleOKButton = _buttonArray.Get(0);
				_buttonList.IsVisibleCancelButton = _buttonArray.Get(1);
				_buttonList.IsVisibleAddButton = _buttonArray.Get(2);
				_buttonList.IsVisibleEditButton = _buttonArray.Get(3);
				_buttonList.IsVisibleDeleteButton = _buttonArray.Get(4);
				_buttonList.IsVisibleOptionsButton = _buttonArray.Get(5);
				_buttonList.IsVisibleUpButton = _buttonArray.Get(7);
				_buttonList.IsVisibleDownButton = _buttonArray.Get(8);
				_buttonList.IsVisibleSelectAllButton = _buttonArray.Get(9);
			}
		}

		/// <summary>
		/// Each ButtonEnum value is used as a bit index into the button array.
		/// </summary>
		public void AddToButtons(params ButtonEnum[] flgs) {
			BitArray buttons = Buttons;
			foreach(ButtonEnum button in flgs)
				buttons.Set((int) button, true);
			Buttons = buttons;
		}

		public void RemoveFromButtons(params ButtonEnum[] flgs) {
			BitArray buttons = Buttons;
			foreach(ButtonEnum button in flgs)
				buttons.Set((int) button, false);
			Buttons = buttons;
		}

		public bool OKButtonEnabled {
			get { return _buttonList.GetOKButton.Enabled; }
			set { _buttonList.GetOKButton.Enabled = value; }
		}

		public bool CancelButtonEnabled {
			get { return _buttonList.GetCancelButton.Enabled; }
			set { _buttonList.GetCancelButton.Enabled = value; }
		}

		public bool AddButtonEnabled {
			get { return _buttonList.GetAddButton.Enabled; }
			set { _buttonList.GetAddButton.Enabled = value; }
		}

		public bool AddButtonVisible {
			get { return _buttonList.GetAddButton.Visible; }
			set { _buttonList.GetAddButton.Visible = value; }
		}

		public bool AddKeyEnabled {
			get { return _addKeyEnabled; }
			set { _addKeyEnabled = value; }
		}

		public bool EditButtonEnabled {
			get { return _buttonList.GetEditButton.Enabled; }
			set { _buttonList.GetEditButton.Enabled = value; }
		}

		public bool DeleteButtonEnabled {
			get { return _buttonList.GetDeleteButton.Enabled; }
			set { _buttonList.GetDeleteButton.Enabled = value; }
		}

		public bool DeleteKeyEnabled {
			get { return _deleteKeyEnabled; }
			set { _deleteKeyEnabled = value; }
		}

		public bool SkipStandardDeleteValidation {
			get { return _skipStandardDeleteValidation; }
			set { _skipStandardDeleteValidation = value; }
		}

		public bool OptionsButtonEnabled {
			get { return _buttonList.GetOptionsButton.Enabled; }
			set { _buttonList.GetOptionsButton.Enabled = value; }
		}

		public bool UpButtonEnabled {
			get { return _buttonList.GetUpButton.Enabled; }
			set { _buttonList.GetUpButton.Enabled = value; }
		}

		public bool DownButtonEnabled {
			get { return _buttonList.GetDownButton.Enabled; }
			set { _buttonList.GetDownButton.Enabled = value; }
		}

		public bool SelectAllButtonEnabled {
			get { return _buttonList.GetSelectAllButton.Enabled; }
			set { _buttonList.GetSelectAllButton.Enabled = value; }
		}

		/// <summary>
		/// In strip mode the separator shows when Send To or Other Options shows; in old-menu mode
		/// it follows Send To only.
		/// </summary>
		private BitArray Options {
			get { return _optionArray; }
			set {
				_optionArray = value;
				if (_columnHeadSel != ColumnHeaderSelection.UseDefault) {
					OptionsMenuCut.Visible = _optionArray.Get(2);
					OptionsMenuCopy.Visible = _optionArray.Get(3);
					OptionsMenuPaste.Visible = _optionArray.Get(4);
					OptionsMenuDuplicate.Visible = _optionArray.Get(1);
					OptionsMenuSearch.Visible = _optionArray.Get(0);
					OptionsMenuSendTo.Visible = _optionArray.Get(11);
					OptionsMenuPrintPreview.Visible = _optionArray.Get(10);
					OptionsMenuPrintSL.Visible = _optionArray.Get(9);
					OptionsMenuExcel.Visible = _optionArray.Get(12);
					OptionsMenuOtherOptions.Visible = _optionArray.Get(13);
					OptionsMenuSelectAll.Visible = _optionArray.Get(6);
					OptionsMenuCount.Visible = _optionArray.Get(5);
					OptionsMenuRefresh.Visible = _optionArray.Get(7);
					OptionsMenuItemReset.Visible = _optionArray.Get(8);
					OptionsMenuSendToSep.Visible = OptionsMenuSendTo.Visible || OptionsMenuOtherOptions.Visible;
				}
				else {
					_menuItemCut.Visible = _optionArray.Get(2);
					_menuItemCopy.Visible = _optionArray.Get(3);
					_menuItemPaste.Visible = _optionArray.Get(4);
					_menuItemDup.Visible = _optionArray.Get(1);
					_menuItemSearch.Visible = _optionArray.Get(0);
					_menuItemSendTo.Visible = _optionArray.Get(11);
					_menuItemPrintPreview.Visible = _optionArray.Get(10);
					_menuItemPrintSL.Visible = _optionArray.Get(9);
					_menuItemExcel.Visible = _optionArray.Get(12);
					_menuItemOtherOptions.Visible = _optionArray.Get(13);
					_menuItemSelAll.Visible = _optionArray.Get(6);
					_menuItemCount.Visible = _optionArray.Get(5);
					_menuItemRefresh.Visible = _optionArray.Get(7);
					_menuItemReset.Visible = _optionArray.Get(8);
					_menuItemSendToSep.Visible = _menuItemSendTo.Visible;
				}
			}
		}

		public void AddToOptions(params OptionEnum[] flgs) {
			BitArray options = Options;
			foreach(OptionEnum option in flgs)
				options.Set((int) option, true);
			Options = options;
		}

		public void RemoveFromOptions(params OptionEnum[] flgs) {
			BitArray options = Options;
			foreach(OptionEnum option in flgs)
				options.Set((int) option, false);
			Options = options;
		}

		/// <summary>
		/// This property and the four below it read and write whichever menu item is live for
		/// _columnHeadSel.
		/// </summary>
		public bool MenuCutEnabled {
			get {
				if (_columnHeadSel != ColumnHeaderSelection.UseDefault)
					return OptionsMenuCut.Enabled;
				return _menuItemCut.Enabled;
			}
			set {
				if (_columnHeadSel != ColumnHeaderSelection.UseDefault)
					OptionsMenuCut.Enabled = value;
				else
					_menuItemCut.Enabled = value;
			}
		}

		public bool MenuCopyEnabled {
			get {
				if (_columnHeadSel != ColumnHeaderSelection.UseDefault)
					return OptionsMenuCopy.Enabled;
				return _menuItemCopy.Enabled;
			}
			set {
				if (_columnHeadSel != ColumnHeaderSelection.UseDefault)
					OptionsMenuCopy.Enabled = value;
				else
					_menuItemCopy.Enabled = value;
			}
		}

		public bool MenuPasteEnabled {
			get {
				if (_columnHeadSel != ColumnHeaderSelection.UseDefault)
					return OptionsMenuPaste.Enabled;
				return _menuItemPaste.Enabled;
			}
			set {
				if (_columnHeadSel != ColumnHeaderSelection.UseDefault)
					OptionsMenuPaste.Enabled = value;
				else
					_menuItemPaste.Enabled = value;
			}
		}

		public bool MenuSelectAllEnabled {
			get {
				if (_columnHeadSel != ColumnHeaderSelection.UseDefault)
					return OptionsMenuSelectAll.Enabled;
				return _menuItemSelAll.Enabled;
			}
			set {
				if (_columnHeadSel != ColumnHeaderSelection.UseDefault)
					OptionsMenuSelectAll.Enabled = value;
				else
					_menuItemSelAll.Enabled = value;
			}
		}

		public bool MenuDuplicateEnabled {
			get {
				if (_columnHeadSel != ColumnHeaderSelection.UseDefault)
					return OptionsMenuDuplicate.Enabled;
				return _menuItemDup.Enabled;
			}
			set {
				if (_columnHeadSel != ColumnHeaderSelection.UseDefault)
					OptionsMenuDuplicate.Enabled = value;
				else
					_menuItemDup.Enabled = value;
			}
		}

		/// <summary>
		/// The first key value of each selected row, as text. It returns null for a composite key
		/// or when nothing is selected, never an empty array.
		/// </summary>
		public string[] GetSelectedValues() {
			List<object[]> keys = SelectedKeys;
			int count = keys.Count;
			if(_keys.Length > 1 || count == 0)
				return null;
			string[] values = new string[count];
			for(int i = 0; i < count; i++) {
				values[i] = keys[i][0].ToString();
			}
			return values;
		}

		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		[Browsable(false)]
		public List<object[]> SelectedKeys {
			get {
				GridView gridView = Grid.GridView;
				int[] rowHandles = gridView.GetSelectedRows();
				List<object[]> keys = new List<object[]>();
				if(rowHandles != null) {
					string[] keyFields = _grid.GetColumnView().KeyFields;
					int keyCount = keyFields.Length;
					if(keyCount == 0)
						return keys;
					foreach(int rowHandle in rowHandles) {
						DataRow row = gridView.GetDataRow(rowHandle);
						if(row != null) {
							object[] key = new object[keyCount];
							for(int i = 0; i < keyCount; i++) {
								key[i] = row[keyFields[i]];
							}
							keys.Add(key);
						}
					}
				}
				return keys;
			}
			// Clears the selection, then finds each key through the table's DefaultView sorted by
			// the key fields and selects the grid row that holds the same DataRow. The sort stays
			// set after the call, and the delete handler checks it. A key that does not fit the
			// key column types raises ArgumentException and is skipped.
			set {
				GridView gridView = Grid.GridView;
				gridView.ClearSelection();
				if(gridView.RowCount == 0)
					return;
				// An empty key list selects and focuses row 0, unless SL_NO_FIRST_ITEM_FOCUS is
				// set.
				if(value.Count == 0) {
					if(SysMath.IsFlagOff((ulong) _flags, (ulong) SmartListModel.SLFlags.SL_NO_FIRST_ITEM_FOCUS)) {
						gridView.SelectRow(0);
						gridView.FocusedRowHandle = 0;
					}
					return;
				}
				// Example: key fields [Id, Kind] give the sort "Id,Kind", which matches the order
				// of each key array passed to Find.
				StringBuilder sort = new StringBuilder();
				if(_grid.GetColumnView() != null) {
					string[] keyFields = _grid.GetColumnView().KeyFields;
					for(int i = 0; i < keyFields.Length; i++) {
						sort.Append(keyFields[i]);
						if(i < keyFields.Length - 1)
							sort.Append(",");
					}
					DataTable dataTbl = _grid.DataTable;
					DataView dataView = dataTbl.DefaultView;
					dataView.Sort = sort.ToString();
					int focusRow = -1;
					bool selected = false;
					foreach(object[] key in value) {
						try {
							int viewIndex = dataView.Find(key);
							if(viewIndex != -1) {
								DataRow row = dataView[viewIndex].Row;
								int rowHashCode = row.GetHashCode();
								DataRow gridRow = null;
								// The grid row at the same index is tried first, since it holds
								// the same DataRow when the grid shows rows in view order;
								// otherwise every grid row is scanned.
								if(viewIndex < gridView.TotalRowCount)
									gridRow = gridView.GetDataRow(viewIndex);
								if(gridRow != null && gridRow.GetHashCode() == rowHashCode) {
									gridView.SelectRow(viewIndex);
									selected = true;
									focusRow = viewIndex;
								}
								else {
									for(int rowIndex = 0, rowCount = gridView.RowCount; rowIndex < rowCount; rowIndex++) {
										gridRow = gridView.GetDataRow(rowIndex);
										if(gridRow.GetHashCode() == rowHashCode) {
											gridView.SelectRow(rowIndex);
											selected = true;
											focusRow = rowIndex;
											break;
										}
									}
								}
							}
						}
						catch(ArgumentException) {
						}
					}
					// This runs after all keys, so focus ends on the last key that matched. If
					// nothing matched and the table has rows, the first row is
					// selected unless SL_NO_FIRST_ITEM_FOCUS is set.
					if(focusRow != -1) {
						gridView.FocusedRowHandle = focusRow;
					}
					else if(!selected && dataTbl.Rows.Count > 0) {
						// Focus is taken off row 0, so when SL_NO_FIRST_ITEM_FOCUS is set no row
						// stays focused.
						if(gridView.FocusedRowHandle == 0)
							gridView.FocusedRowHandle = GridControl.InvalidRowHandle;
						if(SysMath.IsFlagOff((ulong) _flags, (ulong) SmartListModel.SLFlags.SL_NO_FIRST_ITEM_FOCUS)) {
							gridView.SelectRow(0);
							gridView.FocusedRowHandle = 0;
						}
					}
				}
			}
		}

		public ButtonList ButtonList {
			get { return _buttonList; }
		}

		[DefaultValue(GridColScaleTypes.EqualMinHeader)]
		public GridColScaleTypes PrintColScaling {
			get {
				return _scaling;
			}
			set {
				_scaling = value;
			}
		}

		[DefaultValue(false)]
		public bool PrintLandscape {
			get {
				return _printLandscape;
			}
			set {
				_printLandscape = value;
			}
		}

		/// <summary>
		/// The title for the search window: the form title followed by " - " and the Find text, or
		/// just the Find text when the form has no title.
		/// </summary>
		public string SearchText
		{
			get 
			{
				Form form = this.FindForm();
				if (form != null)
				{
					string formTitle = form.Text.Trim(); 
					if (formTitle.Length > 0)
						return formTitle + " - " + RS.FIND;
				}
				return RS.FIND;
			}
		}
        
		[Browsable(false)]
		public List<string> AlwaysExportColumns 
		{
			get { return _alwaysExportColumns; }
			set { _alwaysExportColumns = value; }
		}

		[Browsable(false)]
		public List<string> NeverExportColumns 
		{
			get { return _neverExportColumns; }
			set { _neverExportColumns = value; }
		}

		/// <summary>
		/// Keeps the selection across loading the saved layout by reading SelectedKeys before and
		/// writing them back after. With SL_EDIT_AS_INFO on, SL_NO_AUTO_ADD off and an Add
		/// subscriber, it starts a 1 ms timer so that AutoAdd runs after the load handler has
		/// returned.
		/// </summary>
		public virtual void SmartList3_Load(object sender, EventArgs e) {
			if(!Design.DesignTime && !DesignMode) {
				List<object[]> keys = SelectedKeys;
				RestoreSmartListSettings();
				SelectedKeys = keys;
				bool isEmptyList = IsEmptyList();
				if(isEmptyList) {
					SetEmptyList();
				}
				bool autoAdd = SysMath.IsFlagOn((ulong) _flags, (ulong) SmartListModel.SLFlags.SL_EDIT_AS_INFO);
				if(autoAdd && SysMath.IsFlagOff((ulong) _flags, (ulong) SmartListModel.SLFlags.SL_NO_AUTO_ADD) && SLAddButtonClick != null) {
					_autoAddTimer = new Timer();
					_autoAddTimer.Interval = 1;
					_autoAddTimer.Tick += new EventHandler(autoAddTimer_Tick);
					_autoAddTimer.Start();
				}
			}
		}

		private void SmartList3_Leave(object sender, EventArgs e) {
			if(_searchForm != null)
				_searchForm.Hide();
		}

		/// <summary>
		/// Disposes the timer before adding so that it fires only once; CanAdd is checked again at
		/// that moment.
		/// </summary>
		protected void autoAddTimer_Tick(object sender, System.EventArgs e) {
			((Timer) sender).Dispose();
			if(CanAdd()) {
				AutoAdd();
			}
		}

		public bool CanAdd() {
			return _addKeyEnabled || (AddButtonEnabled && AddButtonVisible);
		}

		protected void _grid_ComboBoxSelectedIndexChanged(object sender, EventArgs e) {
			EventHandler func = ComboBoxSelectedIndexChanged;
			if(func != null) func(sender, e);
		}

		protected void _grid_ComboBoxSelectionChangeCommitted(object sender, EventArgs e) {
			EventHandler func = ComboBoxSelectionChangeCommitted;
			if(func != null) func(sender, e);
		}

		/// <summary>
		/// Clears the selection and focus, then runs OK with _noneItemClicked set so that OK goes
		/// ahead with nothing selected; the flag is cleared again afterwards.
		/// </summary>
		protected void _grid_NoneLinkClicked(object sender, EventArgs e) {
			GridView gridView = _grid.GridView;
			gridView.ClearSelection();
			gridView.FocusedRowHandle = GridControl.InvalidRowHandle;
			_noneItemClicked = true;
			OKActivated();
			_noneItemClicked = false;
		}

		/// <summary>
		/// Shared by the grid control, the grid view and the combo box. Delete deletes when the
		/// Delete button is shown and enabled, or when DeleteKeyEnabled is set. Insert always goes
		/// to the add handler, which checks CanAdd by default. Enter activates the item, and arrow
		/// or page keys make the mouse cursor visible again.
		/// </summary>
		public void Grid_KeyDown(object sender, KeyEventArgs e) {
			if(e.KeyCode == System.Windows.Forms.Keys.Delete) {
				if ((_buttonList.IsVisibleDeleteButton && DeleteButtonEnabled) || _deleteKeyEnabled)
				{
					buttonList_DeleteButtonClick(sender, e);
					e.Handled = true;
				}
			}
			else if(e.KeyCode == System.Windows.Forms.Keys.Insert) {
				buttonList_AddButtonClick(sender, e);
				e.Handled = true;
			}
			else if(e.KeyCode == System.Windows.Forms.Keys.Return) {
				ItemActivated();
				e.Handled = true;
			}
			else if(e.KeyCode == System.Windows.Forms.Keys.Up || e.KeyCode == System.Windows.Forms.Keys.Down
				|| e.KeyCode == System.Windows.Forms.Keys.PageUp || e.KeyCode == System.Windows.Forms.Keys.PageDown) {
				Cursor.Show();
			}
		}

		/// <summary>
		/// Only Enter and Insert are passed on, so Delete and the arrow keys stay with the search
		/// box.
		/// </summary>
		private void SearchField_KeyDown(object sender, KeyEventArgs e) {
			switch(e.KeyCode) {
				case System.Windows.Forms.Keys.Return:
				case System.Windows.Forms.Keys.Insert:
					Grid_KeyDown(sender, e);
					break;
			}
		}

		protected virtual void buttonList_AddButtonClick(object sender, EventArgs e) {
			AddActivated();
		}

		/// <summary>
		/// Stops a pending auto-add before Cancel is raised.
		/// </summary>
		protected virtual void buttonList_CancelButtonClick(object sender, EventArgs e) {
			if(_autoAddTimer != null) {
				_autoAddTimer.Stop();
				_autoAddTimer.Dispose();
			}
			EventHandler function = SLCancelButtonClick;
			if(function != null) function(this, emptyEventArgs);
		}

		/// <summary>
		/// Works out which row to select after deleting. It starts at the focused row (or the last
		/// selected row if none is focused), moves down past selected rows, and records that row's
		/// key unless it is the last row.
		/// </summary>
		protected virtual void buttonList_DeleteButtonClick(object sender, EventArgs e) {
			GridView gridView = _grid.GridView;
			int[] rowi = gridView.GetSelectedRows();
			if(rowi != null && rowi.Length > 0) {
				if(!_skipStandardDeleteValidation && !ConfirmDelete(rowi))
					return;

				int rowHandle = gridView.FocusedRowHandle;
				if(rowHandle < 0)
					rowHandle = rowi[rowi.Length - 1];
				// Example: with 6 rows, rows 2 and 3 selected and focus on 2, the handle moves to
				// 4, the first unselected row, and its key becomes the replacement.
				while(rowHandle < gridView.TotalRowCount - 1 && gridView.IsRowSelected(rowHandle))		//increment if the rowHandle below is selected already
					rowHandle= rowHandle + 1;
				bool isLast = (rowHandle == gridView.TotalRowCount - 1);
				object[] replKey = null;
				if(!isLast)	{
					string[] kfNames = _grid.GetColumnView().KeyFields;
					int kfLen = kfNames.Length;
					if(kfLen > 0) {	//should be zero only in case of error in app programming
						DataRow replacementA = gridView.GetDataRow(rowHandle);
						if(replacementA != null) {
							replKey = new object[kfLen];
							for(int j = 0; j < kfLen; j++) {
								replKey[j] = replacementA[kfNames[j]];
							}
						}
					}
				}
				List<object[]> oldKeys = SelectedKeys;
				DataTable dataTbl = _grid.DataTable;

				EventHandler deleteCustomHandler = SLDeleteButtonClick;

				// With no SLDeleteButtonClick subscriber, the rows are deleted here; with one, the
				// deleting is left to the subscriber.
				if(deleteCustomHandler == null) {
					// Deleting from the highest index down keeps the lower indexes valid while
					// rows are removed.
					Array.Sort(rowi);
					Array.Reverse(rowi);
					foreach(int rowj in rowi) {
						_grid.DataView.Delete(rowj);
					}
					dataTbl.AcceptChanges();
				}
				else
					deleteCustomHandler(this, emptyEventArgs);

				if(dataTbl.Rows.Count == 0)	{
					SetEmptyList();
					return;
				}
				else {
					// If nothing is selected after the delete: when the block reached the end of
					// the list, the new last row is selected; otherwise the old selection is
					// restored if any old key survives, or else the replacement row is selected.
					if(gridView.SelectedRowsCount == 0) {
						if(isLast) {
							int lastRow = gridView.TotalRowCount - 1;
							gridView.FocusedRowHandle = lastRow;
							gridView.SelectRow(lastRow);
						}
						else {
							DataView dv = dataTbl.DefaultView;
							bool sorted = dv.Sort.Length > 0;
							// When the view's key fields match the table's primary key in count,
							// Rows.Find can take the old key arrays directly.
							bool primarymatch = _grid.GetColumnView().KeyFields.Length == dataTbl.PrimaryKey.Length;
							bool restoreSelection = false;
							if(sorted || primarymatch) {
								foreach(object[] dbk in oldKeys) {
									if((sorted && dv.Find(dbk) >= 0) || (primarymatch && dataTbl.Rows.Find(dbk) != null)) {
										restoreSelection = true;
										break;
									}
								}
							}
							if(restoreSelection) {
								SelectedKeys = oldKeys;
							}
							else if(replKey != null) {
								oldKeys.Clear();
								oldKeys.Add(replKey);
								SelectedKeys = oldKeys;
							}
						}
					}
				}
			}
		}

		protected virtual void buttonList_EditButtonClick(object sender, EventArgs e) {
			EventHandler func = SLEditButtonClick;	// need this since it will lose handler if another form is opened and returned to after
			if(func != null) func(this, emptyEventArgs);

			// After the Edit handler runs, focus moves to OK when OK is enabled.
			Button okBtn = _buttonList.GetOKButton;
			if( okBtn != null && okBtn.Enabled )
				okBtn.Focus();
		}

		protected virtual void buttonList_OkButtonClick(object sender, EventArgs e) {
			EventHandler func = SLOkButtonClick;
			if(func != null) func(this, emptyEventArgs);
		}

		/// <summary>
		/// With no subscriber, shows the live menu system under the Options button; a subscriber
		/// replaces the menu entirely.
		/// </summary>
		protected virtual void buttonList_OptionsButtonClick(object sender, EventArgs e) {
			EventHandler func = SLOptionsButtonClick;
			if(func == null) {
				Point p = new Point(_buttonList.GetOptionsButton.Left, _buttonList.GetOptionsButton.Height);
				if (_columnHeadSel != ColumnHeaderSelection.UseDefault)
					_optionMenuStrip.Show(_buttonList.GetOptionsButton, p);
				else
					_optionMenu.Show(_buttonList.GetOptionsButton, p);
				_buttonList.GetOptionsButton.Invalidate();
			}
			else {
				func(this, emptyEventArgs);
			}
		}

		/// <summary>
		/// With no subscriber, the Up button does nothing.
		/// </summary>
		protected virtual void buttonList_UpButtonClick(object sender, EventArgs e) {
			EventHandler func = SLUpButtonClick;
			if(func != null) func(this, emptyEventArgs);
		}

		/// <summary>
		/// With no subscriber, the Down button only clears the selection.
		/// </summary>
		protected virtual void buttonList_DownButtonClick(object sender, EventArgs e) {
			EventHandler func = SLDownButtonClick;
			if(func == null) {
				_grid.GridView.ClearSelection();
			}
			else {
				func(this, emptyEventArgs);
			}
		}

		/// <summary>
		/// With no subscriber, selects every row and gives the grid focus.
		/// </summary>
		protected virtual void buttonList_SelectAllButtonClick(object sender, EventArgs e) {
			EventHandler func = SLSelectAllButtonClick;
			if(func == null) {
				_grid.GridView.SelectAll();
				_grid.GridControl.Focus();
			}
			else {
				func(this, emptyEventArgs);
			}
		}

		/// <summary>
		/// Select All and the Send To items are enabled only when the grid has rows, checked each
		/// time the menu opens.
		/// </summary>
		protected virtual void optionMenuStrip_Opened(object sender, System.EventArgs e) {
			bool hasItems = HasItems;
			EnableSelectAll(hasItems);
			EnableSendTo(hasItems);
			OptionsMenuSendToSep.Visible = OptionsMenuSendTo.Visible || OptionsMenuOtherOptions.Visible;
		}

		protected virtual void optionMenu_Popup(object sender, EventArgs e) {
			bool hasItems = HasItems;
			EnableSelectAll(hasItems);
			EnableSendTo(hasItems);
		}

		public bool HasItems
		{
			get { return Grid.GridView.RowCount > 0; }
		}

		protected virtual void menuItemSearch_Click(object sender, EventArgs e) {
			DoSearch();
		}
		/// <summary>
		/// useExtended is not used, and this search is always case-insensitive.
		/// </summary>
		public bool Search(bool useExtended, string toFindStr, bool forward)
		{
			return Search(toFindStr, forward, false);
		}

		/// <summary>
		/// Starts at the focused row, or at the first row (forward) or last row (backward) when
		/// none is focused. After a hit with no selection change since, it first steps one row. It
		/// searches to the end in the search direction, then wraps from the other end back to the
		/// start row.
		/// </summary>
		protected internal virtual bool Search(string toFindStr, bool forward, bool caseSensitive) {
			if(toFindStr == null)
				return false;

			GridView grid = Grid.GridView;
			int curItem = grid.FocusedRowHandle;
			int rowCount = grid.RowCount;
			
			if(curItem < 0 || curItem >= rowCount) {
				if(forward) {
					curItem = 0;
				}
				else {
					curItem = rowCount - 1;
				}
			}
			else if(!_selectionChangedAfterSearch) {
				if(forward) {
					// Stepping past the last row is allowed: the first SearchRows pass then covers
					// nothing, and the wrap pass starts at 0.
					++curItem;
				}
				else {
					--curItem;
					if(curItem < 0) {
						curItem = rowCount - 1;
					}
				}
			}

			// Example: 10 rows, forward from 7: the first pass covers 7 to 9, the second 0 to 6.
			// Backward from 3: the first pass covers 3 down to 0, the second 9 down to 4.
			int solution = SearchRows(curItem, forward ? rowCount : -1, toFindStr, caseSensitive);
			if(solution < 0)
				solution = SearchRows(forward ? 0 : rowCount - 1, curItem, toFindStr, caseSensitive);

			// On a hit, the row becomes the only selection and the focus, and the search window is
			// moved off it.
			if(solution >= 0) {
				grid.ClearSelection();
				grid.SelectRow(solution);
				grid.FocusedRowHandle = solution;
				if (_searchForm != null) {
					Rectangle rect = _grid.GridView.GridControl.RectangleToScreen(grid.GetDataRect(solution));
					MoveSearchForm(rect);
				}
				_selectionChangedAfterSearch = false;
				return true;
			}
			return false;
		}

		/// <summary>
		/// Moves the window only when it covers the found row: first just below the row, and above
		/// the row when the new bottom edge would fall outside the bounds of the screen that shows
		/// the window.
		/// </summary>
		private void MoveSearchForm(Rectangle rowRect) {
			if (_searchForm.Bounds.IntersectsWith(rowRect)) {
				Point newLocation = new Point(_searchForm.Left, rowRect.Bottom);
				Rectangle newBounds = new Rectangle(newLocation, _searchForm.Size);
				if (!Screen.GetBounds(_searchForm).Contains(1,newBounds.Bottom))
					newLocation = new Point(_searchForm.Left, rowRect.Top - _searchForm.Height);
				_searchForm.Location = newLocation;
			}
		}

		/// <summary>
		/// Walks from startIndex toward endIndex, with endIndex excluded, in whichever direction
		/// they differ; an index outside the grid ends the walk. Equal indexes search nothing.
		/// Returns the first matching row, or -1.
		/// </summary>
		protected int SearchRows(int startIndex, int endIndex, string toFindStr, bool caseSensitive) {			
			int direction = 1;
			if(startIndex > endIndex) {
				direction = -1;
			}

			int rowCount = _grid.GridView.RowCount;
			// Upper-casing both the search text and the cell text makes the match
			// case-insensitive.
			string toFindCaseStr = caseSensitive ? toFindStr : toFindStr.ToUpper();
			for(int row = startIndex; row != endIndex; row += direction) {
				if(row < 0 || row >= rowCount) {
					break;
				}				
				if(SearchRow(row, toFindCaseStr, caseSensitive)) {
					return row;
				}
			}
			return -1;
		}

		/// <summary>
		/// Matches against each visible column's display text, so what is searched is the text as
		/// formatted on screen, not the stored value.
		/// </summary>
		protected bool SearchRow(int rowIndex, string toFindCaseStr, bool caseSensitive) {
			GridView gridView = _grid.GridView;

			foreach(GridColumn column in gridView.Columns) {
				if(column.VisibleIndex < 0)
					continue;

				string gridValue = gridView.GetRowCellDisplayText(rowIndex, column);
				if(gridValue != null) {
					int index;
					if(caseSensitive) {
						index = gridValue.IndexOf(toFindCaseStr);
					}
					else {
						index = gridValue.ToUpper().IndexOf(toFindCaseStr);
					}
					if(index >= 0) {
						return true;
					}
				}
			}
			return false;
		}

		protected virtual void menuItemDup_Click(object sender, System.EventArgs e) {
			EventHandler func = SLDuplicateMenuClick;
			if(func != null) func(this, emptyEventArgs);
		}

		private void menuItemCut_Click(object sender, System.EventArgs e) {
			EventHandler func = SLCutMenuClick;
			if(func != null) func(this, emptyEventArgs);
		}

		private void menuItemCopy_Click(object sender, System.EventArgs e) {
			EventHandler func = SLCopyMenuClick;
			if(func != null) func(this, emptyEventArgs);
		}

		private void menuItemPaste_Click(object sender, System.EventArgs e) {
			EventHandler func = SLPasteMenuClick;
			if(func != null) func(this, emptyEventArgs);
		}

		/// <summary>
		/// Shows the item and selected counts without header rows, plus the current position when
		/// the focused row is selectable. Focus returns to the grid right after showing the message
		/// and again when the dialog closes.
		/// </summary>
		protected virtual void menuItemCount_Click(object sender, System.EventArgs e) {
			GridView gridView = Grid.GridView;
			string msg = RS.CUI_ITEMS_INFO(GetItemCount(true), GetSelectedRowsCount(true));
			int rowHandle = gridView.FocusedRowHandle;
			if(rowHandle >= 0 && IsRowSelectable(gridView.GetDataRow(rowHandle))) {
				msg += RS.CURRENT_ITEM_0(GetCurrentItem(true));
			}
			MessageBox.Info(this, msg, delegate(DialogResult result, MessageDialog msgDialog) { 
				_grid.Focus(); 
			});
			_grid.Focus();
		}

		protected virtual void menuItemSelAll_Click(object sender, System.EventArgs e) {
			Grid.GridView.SelectAll();
		}

		protected virtual void menuItemRefresh_Click(object sender, System.EventArgs e) {
			RefreshSL();
		}

		/// <summary>
		/// Runs the reset through OnGridDefaultsRestored, so a GridDefaultsRestored subscriber
		/// replaces the built-in reset.
		/// </summary>
		protected virtual void menuItemReset_Click(object sender, System.EventArgs e) {
			this.OnGridDefaultsRestored(this, emptyEventArgs);
		}

		protected virtual void menuItemPrintSL_Click(object sender, System.EventArgs e) {
			this.PrintSL();
		}

		public virtual void PrintSL() {
			DoPrint(false);
		}

		public string PrintPDFToFile()
		{
			return DoPrint(false, true);
		}

		private void DoPrint(bool preview) {
			DoPrint(preview, false);
		}

		/// <summary>
		/// Sends the grid to GridPrinting as PDF, titled by SmartListPrintTitle or the parent
		/// form's text, and returns the path SendToPDF gives back. Under SL_OVERRIDE_EXPORT_GRID it
		/// saves the layout, prints a view from CreateExportGridView, then reloads the saved
		/// layout; because saving sets _stateSaved, the save at dispose is then skipped.
		/// </summary>
		private string DoPrint(bool preview, bool returnTempFile)
		{
			string printFilePath;
			using(WaitIndicator wi = new WaitIndicator()) {
				string title = _smartListPrintTitle;
				if(title.Length == 0) {
					title = this.ParentForm != null ? this.ParentForm.Text : string.Empty;
				}

				GridPrinting printingObject = new GridPrinting(_scaling, this._printLandscape);
				printingObject.SecondaryView = null;
				_grid.FillNullCells();

				if(SysMath.IsFlagOn((ulong) _flags, (ulong) SmartListModel.SLFlags.SL_OVERRIDE_EXPORT_GRID)) {
					SaveSmartListSettings();
					printingObject.GridView = _grid.CreateExportGridView();
					printFilePath = printingObject.SendToPDF(new string[] { title } , _shortName, !preview, returnTempFile);
					RestoreSmartListSettings();
				}
				else {
					printingObject.GridView = _grid.GridView;
					printFilePath = printingObject.SendToPDF(new string[] { title }, _shortName, !preview, returnTempFile);
				}
			}
			return printFilePath;
		}

		protected virtual void menuItemPrintPreview_Click(object sender, System.EventArgs e) {
			PrintPreview();
		}

		public virtual void PrintPreview() {
			DoPrint(true);
		}

		protected void OptionsMenuExcel_Click(object sender, System.EventArgs e)
		{
			ExportToExcel();
		}

		/// <summary>
		/// Follows the same pattern as DoPrint, but passes the view, the include and exclude column
		/// lists, and the token converter to GridUtils.SendToExcel.
		/// </summary>
		public void ExportToExcel() {
			using (WaitIndicator wi = new WaitIndicator())
				{
					_grid.FillNullCells();

					if(SysMath.IsFlagOn((ulong) Flags, (ulong) SmartListModel.SLFlags.SL_OVERRIDE_EXPORT_GRID))
					{
						SaveSmartListSettings();
						GridUtils.SendToExcel(_grid.CreateExportGridView(), false, _alwaysExportColumns, _neverExportColumns, GetTokenConverter());
						RestoreSmartListSettings();
					}
					else
					{
						GridUtils.SendToExcel(_grid.GridView, false, _alwaysExportColumns, _neverExportColumns, GetTokenConverter());
					}
				}
		}

		protected void _menuItemExcel_Click(object sender, System.EventArgs e)
		{
			ExportToExcel();
		}

		private void GridView_EndSorting(object sender, EventArgs e) {
			EventHandler func = SLEndSorting;
			if(func != null) func(sender, e);
		}

		private void GridView_Click(object sender, EventArgs e) {
			EventHandler func = SLClick;
			if(func != null) func(this, e);
		}

		/// <summary>
		/// Several rows: Cut and Copy are enabled (Cut only when not read-only), Duplicate is
		/// disabled, OK needs SL_OK_MULTIPLE, Edit needs SL_EDIT_MULTIPLE, and Delete is enabled
		/// unless read-only. One row: all of them are enabled. None: SetNothingSelected. Any change
		/// also re-arms the search step.
		/// </summary>
		protected void GridView_SelectionChanged(object sender, SelectionChangedEventArgs e) {
			_selectionChangedAfterSearch = true;
			if(SelectedRowsCount > 1)
			{
				EnableCutCopyDup(true);

				if(_columnHeadSel != ColumnHeaderSelection.UseDefault)
					OptionsMenuDuplicate.Enabled = false;
				else
					_menuItemDup.Enabled = false;

				OKButtonEnabled = SysMath.IsFlagOn((ulong) _flags, (ulong) SmartListModel.SLFlags.SL_OK_MULTIPLE);

				EditButtonEnabled = SysMath.IsFlagOn((ulong) _flags, (ulong) SmartListModel.SLFlags.SL_EDIT_MULTIPLE);
					
				DeleteButtonEnabled = !ReadOnly;
			}
			else if(_grid.GetSelectedRows().Length == 1) {
				EnableCutCopyDup(true);
				OKButtonEnabled = true;
				EditButtonEnabled = true;
				DeleteButtonEnabled = true;
			}
			else{
				SetNothingSelected();
			}
			EventHandler eventHandler = SLSelectionChanged;
			if (eventHandler != null)
				eventHandler(this, emptyEventArgs);
		}

		protected virtual void OnDrawCustomColorCell(DrawColorEventArgs e) {
			CustomColorCellEventHandler eventHandler = DrawCustomColorCell;
			if(eventHandler != null) eventHandler(this, e);
		}

		private void _grid_CustomColorCell(object sender, DrawColorEventArgs e) {
			OnDrawCustomColorCell(e);
		}

		/// <summary>
		/// A header row is painted once, as a bold caption taken from the first visible column and
		/// spread across the whole row, when its last visible cell (or a cell reaching the row's
		/// right edge) is drawn. Every header cell is marked handled, so the grid draws nothing
		/// else in that row.
		/// </summary>
		private void GridView_CustomDrawCell(object sender, RowCellCustomDrawEventArgs e)
		{
			GridView gridView = _grid.GridView;
			int rowHandle = e.RowHandle;
			if(!IsRowSelectable(gridView.GetDataRow(rowHandle))) {
				Rectangle cellsRect = gridView.GetRowRectangle(rowHandle);
				if(gridView.VisibleColumnCount - 1 == e.Column.VisibleIndex || e.Bounds.Right >= cellsRect.Right) {
					Font boldFont = FontCache.GetFont(this.Font.Name, this.Font.Size, FontStyle.Bold);
					// The header background follows read-only mode: the control color when
					// read-only, the window color otherwise.
					e.Graphics.FillRectangle(ReadOnly ? SystemBrushes.Control : SystemBrushes.Window, cellsRect);
					string caption = gridView.GetRowCellDisplayText(rowHandle, gridView.GetVisibleColumn(0));
					e.Graphics.DrawString(caption, boldFont, SystemBrushes.WindowText, cellsRect.X + 2, cellsRect.Y + 2);
				}
				e.Handled = true;
			}
			else {
				// For a normal row, CustomDrawRowCell gets every cell. CustomDrawRow gets one call
				// at the last cell, with the data rectangle widened to the full row width when the
				// row is wider.
				RowCellCustomDrawEventHandler cellHandler = CustomDrawRowCell;
				if(cellHandler != null) cellHandler(this, e);

				RowCellCustomDrawEventHandler eventHandler = CustomDrawRow;
				if(eventHandler != null) {
					Rectangle cellsRect = gridView.GetRowRectangle(rowHandle);
					if(gridView.VisibleColumnCount - 1 == e.Column.VisibleIndex || e.Bounds.Right >= cellsRect.Right) {
						int rowCellWidth = cellsRect.Width;
						cellsRect = gridView.GetDataRect(rowHandle);
						if(rowCellWidth > cellsRect.Width) cellsRect.Width = rowCellWidth;
						RowCellCustomDrawEventArgs ccdEventArgs = new RowCellCustomDrawEventArgs(
							e.Graphics, cellsRect, e.Style, e.RowHandle, e.Column, e.CellValue, e.DisplayText);
						eventHandler(this, ccdEventArgs);
						// The grid skips its own drawing when either the original handler or the
						// row handler handled the cell.
						e.Handled |= ccdEventArgs.Handled;
					}
				}
			}
		}

		/// <summary>
		/// A subscriber replaces the built-in reset; without one, the original layout is put back
		/// and applied to the grid view.
		/// </summary>
		protected virtual void OnGridDefaultsRestored(object sender, EventArgs e) {
			GridDefaultsRestoredEventHandler eventHandler = GridDefaultsRestored;
			if(eventHandler != null)
				eventHandler(this, e);
			else {
				Grid.SavedState = Grid.OriginalState;
				Grid.RestoreGridViewSettings();
			}
		}

		private void _grid_GridDefaultsRestored(object sender, EventArgs e) {
			OnGridDefaultsRestored(this, e);
		}

		protected virtual void OnDrawNullCell(DrawNullCellEventArgs e) {
			DrawNullCellEventHandler eventHandler = DrawNullCell;
			if(eventHandler != null) eventHandler(this, e);
		}

		private void _grid_DrawNullCell(object sender, DrawNullCellEventArgs e) {
			OnDrawNullCell(e);
		}

		protected void OnPreDragMove(PreDragMoveEventArgs e) {
			PreDragMoveEventHander eventHandler = PreDragMove;
			if(null != eventHandler) eventHandler(this, e);
		}

		private void _grid_PreDragMove(object sender, PreDragMoveEventArgs e) {
			OnPreDragMove(e);
		}

		protected virtual void OnDragMoveItem(DragMoveItemEventArgs e) {
			DragMoveItemEventHandler eventHandler = DragMoveItem;
			if(eventHandler != null) eventHandler(this, e);
		}

		protected virtual void OnDragLeaveItem(DragLeaveItemEventArgs e) {
			DragLeaveItemEventHandler eventHandler = DragLeaveItem;
			if(eventHandler != null) eventHandler(this, e);
		}

		protected virtual void OnDragOverItem(DragEventArgs e) {
			DragOverItemEventHandler eventHandler = DragOverItem;
			if(eventHandler != null) eventHandler(this, e);
		}

		protected virtual void OnDragDropItem(DragDropItemEventArgs e) {
			DragDropItemEventHandler eventHandler = DragDropItem;
			if(eventHandler != null) eventHandler(this, e);
		}

		protected void _grid_DragMoveItem(object sender, DragMoveItemEventArgs e) {
			OnDragMoveItem(e);
		}

		protected void _grid_DragLeaveItem(object sender, DragLeaveItemEventArgs e) {
			OnDragLeaveItem(e);
		}

		protected void _grid_DragOverItem(object sender, DragEventArgs e) {
			OnDragOverItem(e);
		}

		protected void _grid_DragDropItem(object sender, DragDropItemEventArgs e) {
			OnDragDropItem(e);
		}

		/// <summary>
		/// On empty space below the rows the add path runs. On a row, the item is activated only
		/// when that row is the one and only selected row.
		/// </summary>
		private void _grid_ItemActivated(object sender, MouseEventArgs e) {
			Point clickedPoint = new Point(e.X, e.Y);
			GridView gridView = _grid.GridView;
			if(gridView.IsEmptyRow(clickedPoint)) {
				AddActivated();
			}
			else {
				GridHitInfo info = gridView.CalcHitInfo(clickedPoint);
				int[] selectedRowHandles = gridView.GetSelectedRows();
				if(info.InRow && selectedRowHandles != null && selectedRowHandles.Length == 1 &&
					selectedRowHandles[0] == info.RowHandle) {
					ItemActivated();
				}
			}			
		}

		/// <summary>
		/// Runs OK unless SL_ITEM_ACTIVATED_IS_DEFAULT is set, then always raises SLItemActivated.
		/// </summary>
		private void ItemActivated() {
			if(SysMath.IsFlagOff((ulong) _flags, (ulong) SmartListModel.SLFlags.SL_ITEM_ACTIVATED_IS_DEFAULT)) {
				OKActivated();
			}
			EventHandler eventHandler = SLItemActivated;
			if(eventHandler != null) eventHandler(this, EventArgs.Empty);
		}

		/// <summary>
		/// Caches whether Excel is available and enables the Send To items, with Excel enabled only
		/// when it is available.
		/// </summary>
		protected void ExistsExcel() {
			_excelExists = GridUtils.ExcelExists;
			EnableSendTo(true);
		}

		/// <summary>
		/// Header rows can never be selected.
		/// </summary>
		private void GridView_BeforeRowSelect(object sender, BeforeRowSelectEventArgs e) {
			if(!IsRowSelectable(e.DataRow)) {
				e.Cancel = true;				
			}
		}

		/// <summary>
		/// Creates the button list and both menu systems with matching items and shortcuts, and
		/// wires their clicks to shared handlers, so each menu action has one handler for both
		/// systems. It also hooks the control's Load and Leave events.
		/// </summary>
		protected void InitializeComponent() {
			this.components = new System.ComponentModel.Container();
			this._buttonList = new ButtonList();
			this._optionMenuStrip = new ContextMenuStrip(components);
			this.OptionsMenuSearch = new System.Windows.Forms.ToolStripMenuItem();
			this.OptionsMenuDuplicate = new System.Windows.Forms.ToolStripMenuItem();
			this.OptionsMenuCut = new System.Windows.Forms.ToolStripMenuItem();
			this.OptionsMenuCopy = new System.Windows.Forms.ToolStripMenuItem();
			this.OptionsMenuPaste = new System.Windows.Forms.ToolStripMenuItem();
			this.OptionsMenuSendToSep = new System.Windows.Forms.ToolStripSeparator();
			this.OptionsMenuSendTo = new System.Windows.Forms.ToolStripMenuItem();
			this.OptionsMenuPrintSL = new System.Windows.Forms.ToolStripMenuItem();
			this.OptionsMenuPrintPreview = new System.Windows.Forms.ToolStripMenuItem();
			this.OptionsMenuExcel = new System.Windows.Forms.ToolStripMenuItem();
			this.OptionsMenuOtherOptions = new System.Windows.Forms.ToolStripMenuItem();
			this.OptionsMenuSelectAll = new System.Windows.Forms.ToolStripMenuItem();
			this.OptionsMenuCount = new System.Windows.Forms.ToolStripMenuItem();
			this.OptionsMenuRefresh = new System.Windows.Forms.ToolStripMenuItem();
			this.OptionsMenuItemReset = new System.Windows.Forms.ToolStripMenuItem();
			this._hiddenSearch = new System.Windows.Forms.ToolStripMenuItem();
			this._optionMenu = new System.Windows.Forms.ContextMenu();
			this._menuItemSearch = new System.Windows.Forms.MenuItem();
			this._menuItemDup = new System.Windows.Forms.MenuItem();
			this._menuItemCut = new System.Windows.Forms.MenuItem();
			this._menuItemCopy = new System.Windows.Forms.MenuItem();
			this._menuItemPaste = new System.Windows.Forms.MenuItem();
			this._menuItemSendToSep = new System.Windows.Forms.MenuItem();
			this._menuItemSendTo = new System.Windows.Forms.MenuItem();
			this._menuItemPrintSL = new System.Windows.Forms.MenuItem();
			this._menuItemPrintPreview = new System.Windows.Forms.MenuItem();
			this._menuItemExcel = new System.Windows.Forms.MenuItem();
			this._menuItemOtherOptions = new System.Windows.Forms.MenuItem();
			this._menuItemSelAll = new System.Windows.Forms.MenuItem();
			this._menuItemCount = new System.Windows.Forms.MenuItem();
			this._menuItemRefresh = new System.Windows.Forms.MenuItem();
			this._menuItemReset = new System.Windows.Forms.MenuItem();
			this._optionMenuStrip.SuspendLayout();
			this.SuspendLayout();//
			//_buttonList
			//
			this._buttonList.AddMenu = null;
			this._buttonList.ButtonLayoutDirection = Core.UI.ButtonDirection.Vertical;
			this._buttonList.Dock = System.Windows.Forms.DockStyle.Right;
			this._buttonList.IsVisibleAddButton = true;
			this._buttonList.IsVisibleCancelButton = true;
			this._buttonList.IsVisibleDeleteButton = true;
			this._buttonList.IsVisibleDownButton = true;
			this._buttonList.IsVisibleEditButton = true;
			this._buttonList.IsVisibleOKButton = true;
			this._buttonList.IsVisibleOptionsButton = true;
			this._buttonList.IsVisibleSelectAllButton = true;
			this._buttonList.IsVisibleUpButton = true;
			this._buttonList.Location = new System.Drawing.Point(756, 0);
			this._buttonList.Name = "_buttonList";
			this._buttonList.OptionsMenu = null;
			this._buttonList.Size = new System.Drawing.Size(84, 336);
			this._buttonList.SpacerDistance = 6;
			this._buttonList.TabIndex = 1;
			this._buttonList.CancelButtonClick += new System.EventHandler(this.buttonList_CancelButtonClick);
			this._buttonList.DownButtonClick += new System.EventHandler(this.buttonList_DownButtonClick);
			this._buttonList.OkButtonClick += new System.EventHandler(this.buttonList_OkButtonClick);
			this._buttonList.EditButtonClick += new System.EventHandler(this.buttonList_EditButtonClick);
			this._buttonList.DeleteButtonClick += new System.EventHandler(this.buttonList_DeleteButtonClick);
			this._buttonList.OptionsButtonClick += new System.EventHandler(this.buttonList_OptionsButtonClick);
			this._buttonList.UpButtonClick += new System.EventHandler(this.buttonList_UpButtonClick);
			this._buttonList.SelectAllButtonClick += new System.EventHandler(this.buttonList_SelectAllButtonClick);
			this._buttonList.AddButtonClick += new System.EventHandler(this.buttonList_AddButtonClick);
			//
			//_optionMenuStrip
			//
			this._optionMenuStrip.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
																							  this.OptionsMenuSearch,
																							  this.OptionsMenuDuplicate,
																							  this.OptionsMenuCut,
																							  this.OptionsMenuCopy,
																							  this.OptionsMenuPaste,
																							  this.OptionsMenuSendToSep,
																							  this.OptionsMenuSendTo,
																							  this.OptionsMenuOtherOptions,
																							  this._hiddenSearch});
			this._optionMenuStrip.Name = "_optionMenuStrip";
			this._optionMenuStrip.Size = new System.Drawing.Size(180, 186);
			this._optionMenuStrip.Opened += new System.EventHandler(this.optionMenuStrip_Opened);
			//
			//OptionsMenuSearch
			//
			this.OptionsMenuSearch.Name = "OptionsMenuSearch";
			this.OptionsMenuSearch.ShortcutKeys = ((System.Windows.Forms.Keys)((System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.F)));
			this.OptionsMenuSearch.Size = new System.Drawing.Size(179, 22);
			this.OptionsMenuSearch.Text = "&Find...";
			this.OptionsMenuSearch.Click += new System.EventHandler(this.menuItemSearch_Click);
			//
			//OptionsMenuDuplicate
			//
			this.OptionsMenuDuplicate.Name = "OptionsMenuDuplicate";
			this.OptionsMenuDuplicate.Size = new System.Drawing.Size(179, 22);
			this.OptionsMenuDuplicate.Text = "&Duplicate...";
			this.OptionsMenuDuplicate.Click += new System.EventHandler(this.menuItemDup_Click);
			//
			//OptionsMenuCut
			//
			this.OptionsMenuCut.Name = "OptionsMenuCut";
			this.OptionsMenuCut.ShortcutKeys = ((System.Windows.Forms.Keys)((System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.X)));
			this.OptionsMenuCut.Size = new System.Drawing.Size(179, 22);
			this.OptionsMenuCut.Text = "Cu&t";
			this.OptionsMenuCut.Click += new System.EventHandler(this.menuItemCut_Click);
			//
			//OptionsMenuCopy
			//
			this.OptionsMenuCopy.Name = "OptionsMenuCopy";
			this.OptionsMenuCopy.ShortcutKeys = ((System.Windows.Forms.Keys)((System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.C)));
			this.OptionsMenuCopy.Size = new System.Drawing.Size(179, 22);
			this.OptionsMenuCopy.Text = "&Copy";
			this.OptionsMenuCopy.Click += new System.EventHandler(this.menuItemCopy_Click);
			//
			//OptionsMenuPaste
			//
			this.OptionsMenuPaste.Name = "OptionsMenuPaste";
			this.OptionsMenuPaste.ShortcutKeys = ((System.Windows.Forms.Keys)((System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.V)));
			this.OptionsMenuPaste.Size = new System.Drawing.Size(179, 22);
			this.OptionsMenuPaste.Text = "Paste";
			this.OptionsMenuPaste.Click += new System.EventHandler(this.menuItemPaste_Click);
			//
			//OptionsMenuSendToSep
			//
			this.OptionsMenuSendToSep.Name = "OptionsMenuSendToSep";
			this.OptionsMenuSendToSep.Size = new System.Drawing.Size(176, 6);
			//
			//OptionsMenuSendTo
			//
			this.OptionsMenuSendTo.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
																										this.OptionsMenuPrintSL,
																										this.OptionsMenuPrintPreview,
																										this.OptionsMenuExcel});
			this.OptionsMenuSendTo.Name = "OptionsMenuSendTo";
			this.OptionsMenuSendTo.Size = new System.Drawing.Size(179, 22);
			this.OptionsMenuSendTo.Text = "Se&nd List to";
			//
			//OptionsMenuPrintSL
			//
			this.OptionsMenuPrintSL.Name = "OptionsMenuPrintSL";
			this.OptionsMenuPrintSL.Size = new System.Drawing.Size(162, 22);
			this.OptionsMenuPrintSL.Text = "&Printer...";
			this.OptionsMenuPrintSL.Click += new System.EventHandler(this.menuItemPrintSL_Click);
			//
			//OptionsMenuPrintPreview
			//
			this.OptionsMenuPrintPreview.Name = "OptionsMenuPrintPreview";
			this.OptionsMenuPrintPreview.Size = new System.Drawing.Size(162, 22);
			this.OptionsMenuPrintPreview.Text = "Print Previe&wer...";
			this.OptionsMenuPrintPreview.Click += new System.EventHandler(this.menuItemPrintPreview_Click);
			//
			//OptionsMenuExcel
			//
			this.OptionsMenuExcel.Name = "OptionsMenuExcel";
			this.OptionsMenuExcel.Size = new System.Drawing.Size(162, 22);
			this.OptionsMenuExcel.Text = "E&xcel";
			this.OptionsMenuExcel.Click += new System.EventHandler(this.OptionsMenuExcel_Click);
			//
			//OptionsMenuOtherOptions
			//
			this.OptionsMenuOtherOptions.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
																											 this.OptionsMenuSelectAll,
																											 this.OptionsMenuCount,
																											 this.OptionsMenuRefresh,
																											 this.OptionsMenuItemReset});
			this.OptionsMenuOtherOptions.Name = "OptionsMenuOtherOptions";
			this.OptionsMenuOtherOptions.Size = new System.Drawing.Size(179, 22);
			this.OptionsMenuOtherOptions.Text = "&Other Options";
			//
			//OptionsMenuSelectAll
			//
			this.OptionsMenuSelectAll.Name = "OptionsMenuSelectAll";
			this.OptionsMenuSelectAll.ShortcutKeys = ((System.Windows.Forms.Keys)((System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.A)));
			this.OptionsMenuSelectAll.Size = new System.Drawing.Size(214, 22);
			this.OptionsMenuSelectAll.Text = "Select &all";
			this.OptionsMenuSelectAll.Click += new System.EventHandler(this.menuItemSelAll_Click);
			//
			//OptionsMenuCount
			//
			this.OptionsMenuCount.Name = "OptionsMenuCount";
			this.OptionsMenuCount.Size = new System.Drawing.Size(214, 22);
			this.OptionsMenuCount.Text = "&Item count...";
			this.OptionsMenuCount.Click += new System.EventHandler(this.menuItemCount_Click);
			//
			//OptionsMenuRefresh
			//
			this.OptionsMenuRefresh.Name = "OptionsMenuRefresh";
			this.OptionsMenuRefresh.Size = new System.Drawing.Size(214, 22);
			this.OptionsMenuRefresh.Text = "&Refresh";
			this.OptionsMenuRefresh.Click += new System.EventHandler(this.menuItemRefresh_Click);
			//
			//OptionsMenuItemReset
			//
			this.OptionsMenuItemReset.Name = "OptionsMenuItemReset";
			this.OptionsMenuItemReset.Size = new System.Drawing.Size(214, 22);
			this.OptionsMenuItemReset.Text = "Reset to Smart&List Defaults";
			this.OptionsMenuItemReset.Click += new System.EventHandler(this.menuItemReset_Click);
			//
			//_hiddenSearch
			//
			this._hiddenSearch.Name = "_hiddenSearch";
			this._hiddenSearch.ShortcutKeys = System.Windows.Forms.Keys.F2;
			this._hiddenSearch.Size = new System.Drawing.Size(179, 22);
			this._hiddenSearch.Text = "Hidden Search...";
			this._hiddenSearch.Visible = false;
			this._hiddenSearch.Click += new System.EventHandler(this._hiddenSearch_Click);
			//
			//_optionMenu
			//
			this._optionMenu.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
																						this._menuItemSearch,
																						this._menuItemDup,
																						this._menuItemCut,
																						this._menuItemCopy,
																						this._menuItemPaste,
																						this._menuItemSendToSep,
																						this._menuItemSendTo,
																						this._menuItemOtherOptions});
			this._optionMenu.Popup += new System.EventHandler(this.optionMenu_Popup);
			//
			//_menuItemSearch
			//
			this._menuItemSearch.Index = 0;
			this._menuItemSearch.MergeOrder = 1;
			this._menuItemSearch.Shortcut = System.Windows.Forms.Shortcut.CtrlF;
			this._menuItemSearch.Text = "&Find...";
			this._menuItemSearch.Click += new System.EventHandler(this.menuItemSearch_Click);
			//
			//_menuItemDup
			//
			this._menuItemDup.Index = 1;
			this._menuItemDup.MergeOrder = 2;
			this._menuItemDup.Text = "&Duplicate...";
			this._menuItemDup.Click += new System.EventHandler(this.menuItemDup_Click);
			//
			//_menuItemCut
			//
			this._menuItemCut.Index = 2;
			this._menuItemCut.MergeOrder = 3;
			this._menuItemCut.Shortcut = System.Windows.Forms.Shortcut.CtrlX;
			this._menuItemCut.Text = "Cu&t";
			this._menuItemCut.Click += new System.EventHandler(this.menuItemCut_Click);
			//
			//_menuItemCopy
			//
			this._menuItemCopy.Index = 3;
			this._menuItemCopy.MergeOrder = 4;
			this._menuItemCopy.Shortcut = System.Windows.Forms.Shortcut.CtrlC;
			this._menuItemCopy.Text = "&Copy";
			this._menuItemCopy.Click += new System.EventHandler(this.menuItemCopy_Click);
			//
			//_menuItemPaste
			//
			this._menuItemPaste.Index = 4;
			this._menuItemPaste.MergeOrder = 5;
			this._menuItemPaste.Shortcut = System.Windows.Forms.Shortcut.CtrlV;
			this._menuItemPaste.Text = "Paste";
			this._menuItemPaste.Click += new System.EventHandler(this.menuItemPaste_Click);
			//
			//_menuItemSendToSep
			//
			this._menuItemSendToSep.Index = 5;
			this._menuItemSendToSep.MergeOrder = 6;
			this._menuItemSendToSep.Text = "-";
			//
			//_menuItemSendTo
			//
			this._menuItemSendTo.Index = 6;
			this._menuItemSendTo.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
																							this._menuItemPrintSL,
																							this._menuItemPrintPreview,
																							this._menuItemExcel});
			this._menuItemSendTo.MergeOrder = 7;
			this._menuItemSendTo.Text = "Se&nd List to";
			//
			//_menuItemPrintSL
			//
			this._menuItemPrintSL.Index = 0;
			this._menuItemPrintSL.MergeOrder = 1;
			this._menuItemPrintSL.Text = "&Printer...";
			this._menuItemPrintSL.Click += new System.EventHandler(this.menuItemPrintSL_Click);
			//
			//_menuItemPrintPreview
			//
			this._menuItemPrintPreview.Index = 1;
			this._menuItemPrintPreview.MergeOrder = 2;
			this._menuItemPrintPreview.Text = "Print Previe&wer...";
			this._menuItemPrintPreview.Click += new System.EventHandler(this.menuItemPrintPreview_Click);
			//
			//_menuItemExcel
			//
			this._menuItemExcel.Index = 2;
			this._menuItemExcel.MergeOrder = 3;
			this._menuItemExcel.Text = "E&xcel";
			this._menuItemExcel.Click += new System.EventHandler(this._menuItemExcel_Click);
			//
			//_menuItemOtherOptions
			//
			this._menuItemOtherOptions.Index = 7;
			this._menuItemOtherOptions.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
																								  this._menuItemSelAll,
																								  this._menuItemCount,
																								  this._menuItemRefresh,
																								  this._menuItemReset});
			this._menuItemOtherOptions.MergeOrder = 8;
			this._menuItemOtherOptions.Text = "&Other Options";
			//
			//_menuItemSelAll
			//
			this._menuItemSelAll.Index = 0;
			this._menuItemSelAll.MergeOrder = 1;
			this._menuItemSelAll.Shortcut = System.Windows.Forms.Shortcut.CtrlA;
			this._menuItemSelAll.Text = "Select &all";
			this._menuItemSelAll.Click += new System.EventHandler(this.menuItemSelAll_Click);
			//
			//_menuItemCount
			//
			this._menuItemCount.Index = 1;
			this._menuItemCount.MergeOrder = 2;
			this._menuItemCount.Text = "&Item count...";
			this._menuItemCount.Click += new System.EventHandler(this.menuItemCount_Click);
			//
			//_menuItemRefresh
			//
			this._menuItemRefresh.Index = 2;
			this._menuItemRefresh.MergeOrder = 3;
			this._menuItemRefresh.Text = "&Refresh";
			this._menuItemRefresh.Click += new System.EventHandler(this.menuItemRefresh_Click);
			//
			//_menuItemReset
			//
			this._menuItemReset.Index = 3;
			this._menuItemReset.MergeOrder = 4;
			this._menuItemReset.Text = "Reset to Smart&List Defaults";
			this._menuItemReset.Click += new System.EventHandler(this.menuItemReset_Click);
			//
			//SmartList3
			//
			this.Controls.Add(this._buttonList);
			this.Name = "SmartList3";
			this.Size = new System.Drawing.Size(840, 336);
			this.Load += new System.EventHandler(this.SmartList3_Load);
			this.Leave += new System.EventHandler(this.SmartList3_Leave);
			this._optionMenuStrip.ResumeLayout(false);
			this.ResumeLayout(false);

		}

		/// <summary>
		/// The hidden item's F2 shortcut opens Find by clicking the visible strip Find item.
		/// </summary>
		private void _hiddenSearch_Click(object sender, EventArgs e)
		{
			OptionsMenuSearch.PerformClick();
		}

		#region IGridSearchParent implementation

		/// <summary>
		/// Explicit implementations so that the search window can focus this control and convert
		/// points to screen coordinates.
		/// </summary>
		bool IGridSearchParent.Focus() {
			return Focus();
		}

		Point IGridSearchParent.PointToScreen(Point p) {
			return PointToScreen(p);
		}

		#endregion
	}
}
