/*
 * Implements a grid-style view on top of ColumnView: it holds scroll, layout, selection, summary
 * and option state, and forwards user actions and data changes to the data manager, view info and
 * handler. The constructor fills every field with its default, then attaches to the owner grid. It
 * then shares the group and total summary collections with the DataManager and subscribes to its
 * summary and selection events, so later summary and selection changes arrive back here as
 * callbacks. Selection calls go to the DataManager in multi-select mode; otherwise the focused row
 * acts as the only selected row. Hot-tracking recomputes a cell's editor view info and repaints
 * only when it changed; the Raise methods look up subscribers in the Events list by key.
 */
#region Usings
using System;
using System.Collections;
using System.Drawing;
using System.Windows.Forms;
using System.Resources;
using System.ComponentModel;
using System.ComponentModel.Design;
using System.Drawing.Drawing2D;
using System.Drawing.Design;
using System.Windows.Forms.Design;
using System.Security.Permissions;
using System.Security;

using DevExpress.Utils;
using DevExpress.Utils.Menu;
using DevExpress.Data;
using DevExpress.Data.Filtering;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.ViewInfo;
using DevExpress.XtraEditors.Controls;
using DevExpress.XtraEditors.Drawing;
using DevExpress.XtraGrid.Views.Printing;
using DevExpress.XtraGrid.Drawing;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraPrinting;
using DevExpress.XtraGrid.Commands;
using DevExpress.XtraGrid.Export;
using DevExpress.XtraGrid.Scrolling;
using DevExpress.XtraGrid.Views.Grid.ViewInfo;
using DevExpress.XtraGrid.Frames;
using DevExpress.XtraGrid.Printing;
using DevExpress.XtraGrid.Views.Base;
using DevExpress.XtraGrid.Views.Base.ViewInfo;
#endregion Usings

namespace DevExpress.XtraGrid.Views.Grid {
	#region GridView

	[DesignTimeVisible(false), ToolboxItem(false)]
	public partial class GridView : ColumnView {
		#region Events

		/// <summary>
		/// Reused argument object for master-row-empty queries, created once with (0, 0, true) as
		/// its starting values.
		/// </summary>
		protected MasterRowEmptyEventArgs isMasterRowEmptyEventArgs = new MasterRowEmptyEventArgs(0, 0, true);

		#endregion Events

		#region Fields

		/// <summary>
		/// Sentinel row handle meaning "no row". The selection anchor, the mouse-down row, the last
		/// non-dragged focused row and the detail tip all start with it, and the selection and
		/// focus checks below compare against it.
		/// </summary>
		internal const int InvalidRowHandle = -999999;
		protected DevExpress.XtraGrid.Columns.GridColumn _focusedColumn = null;
		private DrawFocusRectStyle focusRectStyle;
		internal DevExpress.XtraGrid.Views.Grid.ViewInfo.GridCellInfo editingCell = null;
		private int topRowIndex;
		private int leftCoord;
		private int lockScrollUpdate;
		private int customizationRowCount;
		/// <summary>
		/// Starting value of groupFormat; the three placeholders take three arguments in order.
		/// </summary>
		private const string defaultGroupFormat = "{0}: {1} {2}";
		private const string defaultGroupPanelText = "Drag a column header here to group by that column";
		private int lockLayout;
		/// <summary>
		/// Starts at InvalidRowHandle until an anchor is set through SelectionAnchorRowHandle.
		/// </summary>
		private int selectionAnchorRowHandle;
		private int filterPopupMaxRecordsCount;
		private int filterPopupRowCount;
		private DevExpress.Utils.ViewStyleHashtable printStyles;
		private GridRows visibleRows;
		private GridState state;
		internal DetailTip detailTip;
		internal GridView.FilterPopup filterPopup;
		internal DevExpress.XtraGrid.Views.Grid.ViewInfo.GridViewInfo viewInfo;
		private int calculatedRealViewHeight;
		private int internalUpdateCount;
		private int stopChildLayout;
		/// <summary>
		/// rowHeight and groupRowHeight start at -1 in the constructor, as do columnPanelRowHeight,
		/// bestFitMaxRowCount and filterPopupMaxRecordsCount.
		/// </summary>
		private int rowHeight;
		private int groupRowHeight;
		private int indicatorWidth;
		private int columnPanelRowHeight;
		GridViewPrintInfo printInfo;
		private DevExpress.XtraGrid.Views.Base.BaseView prevActiveView;
		private string headerText;
		private int headerHeight;
		private string groupFormat;
		private string groupPanelText;
		private string previewFieldName;
		private string vertScrollTipFieldName;
		private GroupFooterShowMode groupFooterShowMode;
		private bool _posting;
		private bool _vScrolling;
		private ViewOptionsFlags viewOptions;
		private Columns.GridColumn stopFilterPopupColumn;
		private PrintOptionsFlags printOptions;
		private BehaviorOptionsFlags behaviorOptions;
		private MenuOptionsFlags menuOptions;
		private int previewLineCount;
		private int previewFieldHandle;
		private int bestFitMaxRowCount;
		private ViewBorderStyle borderStyle;
		private bool destroying;
		private Utils.Win.ToolTipWindow gridToolTip;
		private bool lockSelectionInvalidate;
		private CustomizationForm customizationForm;
		private DevExpress.Utils.ViewStyles viewStyles;
		internal GridPainter gridPainter;
		internal GridHandler gridHandler;
		internal DevExpress.XtraGrid.Scrolling.ScrollInfo scrollInfo;
		internal System.Drawing.Rectangle viewRect = System.Drawing.Rectangle.Empty;
		internal System.Drawing.Rectangle savedNormalRectangle = System.Drawing.Rectangle.Empty;

		DevExpress.XtraGrid.Views.Base.ScrollVisibility horzScrollVisibility;
		DevExpress.XtraGrid.Views.Base.ScrollVisibility vertScrollVisibility;
		ScrollStyleFlags scrollStyle;
		Hashtable autoRowHeightCache;
		Hashtable groupLevelHideFooters;
		internal int _lastNonDraggedFocusedRow = InvalidRowHandle;
		internal int _mouseDownRow = InvalidRowHandle;

		#endregion Fields

		/// <summary>
		/// Only stored here; setting it changes no other state in this class.
		/// </summary>
		private bool _disableGroupRowExpansion = false;
		[DefaultValue(false), Category("Behavior")]
		public bool DisableGroupRowExpansion {
			get { return _disableGroupRowExpansion; }
			set { _disableGroupRowExpansion = value; }
		}

		private bool _doubleClickEdit = false;
		[DefaultValue(false), Category("Behavior")]
		public bool DoubleClickEdit {
			get { return _doubleClickEdit; }
			set { _doubleClickEdit = value; }
		}

		private object reSizingObject = null;

		/// <summary>
		/// Per-row height cache, cleared on every data reset and every list change, so cached
		/// heights never outlive a data change.
		/// </summary>
		protected virtual System.Collections.Hashtable AutoRowHeightCache { get { return autoRowHeightCache; } }
		[Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public System.Collections.Hashtable GroupLevelHideFooters { get { return groupLevelHideFooters; } set { groupLevelHideFooters = value; } }

		public virtual int SelectionAnchorRowHandle { get { return selectionAnchorRowHandle; } set { selectionAnchorRowHandle = value; } }
		protected DevExpress.Utils.Win.ToolTipWindow GridToolTip { get { return gridToolTip; } }

		/// <summary>
		/// Auto height is derived from the RowAutoHeight behavior flag, not stored separately.
		/// </summary>
		protected override bool IsAutoHeight { get { return IsBehaviorOption(BehaviorOptionsFlags.RowAutoHeight);} }

		public GridView() : this(null) { }

		/// <summary>
		/// Every field gets its default before SetGridControl runs. The summary collections must
		/// exist before the DataManager receives them, and the DataManager is only wired after
		/// SetGridControl. Total summary items cannot change which column shows them, unlike group
		/// summary items.
		/// </summary>
		public GridView(GridControl ownerGrid) : base(ownerGrid) {
			this.indicatorWidth = 12;
			this.columnPanelRowHeight = -1;
			this.vertScrollVisibility = this.horzScrollVisibility = DevExpress.XtraGrid.Views.Base.ScrollVisibility.Auto;
			this.scrollStyle = DefaultScrollStyle;
			this.groupRowHeight = this.rowHeight = -1;
			this.stopFilterPopupColumn = null;
			this.focusRectStyle = DrawFocusRectStyle.CellFocus;
			this.selectionAnchorRowHandle = InvalidRowHandle;
			this.filterPopupMaxRecordsCount = -1;
			this.bestFitMaxRowCount = -1;
			this.filterPopupRowCount = 20;
			this.lockLayout = 0;
			this.autoRowHeightCache = new Hashtable();
			this.groupLevelHideFooters = new Hashtable();
			this._groupSummary = new GridSummaryItems(this);
			this._totalSummary = new GridSummaryItems(this);
			this._totalSummary.CanChangeShowInColumn = false;
			this.lockSelectionInvalidate = false;
			this.groupPanelText = defaultGroupPanelText;
			this.headerText = "";
			this.headerHeight = 20;
			this.filterPopup = null;
			this.detailTip = new DetailTip(this, InvalidRowHandle);
			this.destroying = false;
			this.customizationForm = null;
			this.customizationRowCount = 7;
			this.prevActiveView = null;
			this.previewFieldName = "";
			this.editingCell = null;
            this.viewStyles = new DevExpress.Utils.ViewStyles();
			this.viewInfo = new DevExpress.XtraGrid.Views.Grid.ViewInfo.GridViewInfo(this);
			this.gridHandler = new GridHandler(this);
			this.gridPainter = new GridPainter();
			this.visibleRows = new GridRows();
			this.leftCoord = this.topRowIndex = this.lockScrollUpdate = 0;
			this.state = GridState.Normal;
			this.borderStyle = ViewBorderStyle.ThinFlat;
			this._focusedColumn = null;
			this.internalUpdateCount = this.stopChildLayout = 0;
			this.previewFieldHandle = -1;
			this.calculatedRealViewHeight = -1;
			this.reSizingObject = null;
			this.groupFormat = defaultGroupFormat;
			this.printOptions = DefaultPrintOptions;
			this.behaviorOptions = DefaultBehaviorOptions;
			this.viewOptions = DefaultViewOptions;
			this.menuOptions = this.DefaultMenuOptions;
			this.groupFooterShowMode = DevExpress.XtraGrid.Views.Grid.GroupFooterShowMode.VisibleIfExpanded;
			this.previewLineCount = 1;
			this.scrollInfo = new DevExpress.XtraGrid.Scrolling.ScrollInfo();
			// Each scroll bar feeds two handlers: one for Scroll events and one for ValueChanged.
			this.scrollInfo.VScroll.Scroll += new ScrollEventHandler(OnVertScroll);
			this.scrollInfo.HScroll.Scroll += new ScrollEventHandler(OnHorzScroll);
			this.scrollInfo.VScroll.ValueChanged += new EventHandler(OnVScroll);
			this.scrollInfo.HScroll.ValueChanged += new EventHandler(OnHScroll);
			this.scrollInfo.ScrollInfoChanged += new ScrollInfoChangedHandler(this.OnScrollInfoChanged);
			this.printStyles = new Utils.ViewStyleHashtable();
			this.printStyles.StyleAdded += new EventHandler(OnStyleAdded);
			this.printStyles.IsNeedSerializeStyle += new CheckIsNeedSerializeStyleEventHandler(this.OnCheckIsNeedSerializeStyle);
			FillViewStyles(this.ViewStyles, defaultStyleNames);
			gridToolTip = new DevExpress.Utils.Win.ToolTipWindow();
			// Attaching to the owner grid comes before the DataManager wiring below, which relies
			// on the DataManager being available at that point.
			SetGridControl(ownerGrid);
			DataManager.GroupSummary = GroupSummary;
			DataManager.TotalSummary = TotalSummary;
			DataManager.GroupSummary.SummaryChanged += new EventHandler(SummaryChanged);
			DataManager.TotalSummary.SummaryChanged += new EventHandler(SummaryChanged);
			this.DataManager.CustomSummary += new DevExpress.XtraGrid.CustomSummaryEventHandler(this.OnDataManager_CustomSummaryEvent);
			this.DataManager.CustomSummaryExists += new DevExpress.XtraGrid.CustomSummaryExistEventHandler(this.OnDataManager_CustomSummaryExistEvent);
			DataManager.SelectionChanged += new SelectionChangedEventHandler(OnDataManager_SelectionChanged);
		}

		/// <summary>
		/// After the owner grid changes, view styles are checked again and the default and print
		/// styles are re-registered for the new control.
		/// </summary>
		protected override void OnGridControlChanged() {
			base.OnGridControlChanged();
			CheckViewStylesLoaded(ViewStyles, defaultStyleNames);
			RegisterDefaultStyles(false);
			RegisterDefaultPrintStyles(false);
		}

		protected override void RaiseShownEditor() {
			// The editor text is selected before the base raises the shown event, so handlers
			// already see the selection.
			if(ActiveEditor != null && IsBehaviorOption(BehaviorOptionsFlags.AutoSelectAllInEditor)) ActiveEditor.SelectAll();
			base.RaiseShownEditor();
		}

		/// <summary>
		/// Flips one row's selection state; does nothing in single-select mode, where selection
		/// follows focus.
		/// </summary>
		public virtual void InvertRowSelection(int rowHandle) {
			if(!IsMultiSelect) return;
			if(IsRowSelected(rowHandle)) UnselectRow(rowHandle);
			else SelectRow(rowHandle);
		}

		public virtual void SelectAll() {
			if(!IsMultiSelect) return;
			DataManager.SelectAll();
		}

		/// <summary>
		/// Selects every visible row between two handles, inclusive and in either order. Example:
		/// handles at visible indexes 5 and 2 are swapped to 2..5, and rows 2, 3, 4 and 5 are
		/// selected. If the two handles are equal, only that one row is selected.
		/// </summary>
		public virtual void SelectRange(int startRowHandle, int endRowHandle) {
			if(startRowHandle == InvalidRowHandle || endRowHandle == InvalidRowHandle) return;
			if(startRowHandle == endRowHandle) {
				SelectRow(startRowHandle);
				return;
			}
			int start = DataController.RowHandle2VisibleIndex(startRowHandle);
			int end = DataController.RowHandle2VisibleIndex(endRowHandle);
			// -1 means a handle has no visible index; then nothing is selected at all.
			if(start == -1 || end == -1) return;
			if(start > end) {
				int tmp = end;
				end = start;
				start = tmp;
			}
			// EndSelection sits in finally so the selection bracket is closed even if a SelectRow
			// call throws.
			BeginSelection();
			try {
				for(int i = start; i < end + 1; i ++) {
					int rowHandle = GetVisibleRowHandle(i);
					SelectRow(rowHandle);
				}
			}
			finally {
				EndSelection();
			}
		}

		/// <summary>
		/// In single-select mode a row counts as selected only when it is the focused row.
		/// </summary>
		public virtual bool IsRowSelected(int rowHandle) {
			if(IsMultiSelect)
				return DataManager.IsRowSelected(rowHandle);
			return rowHandle == FocusedRowHandle;
		}
		public virtual void SelectRow(int rowHandle) {
			if(!IsMultiSelect) return;
			DataManager.AddSelected(rowHandle);
		}
		public virtual void UnselectRow(int rowHandle) {
			if(!IsMultiSelect) return;
			DataManager.RemoveSelected(rowHandle);
		}
		public virtual void ClearSelection() {
			if(!IsMultiSelect) return;
			DataManager.ClearSelection();
		}

		public Rectangle GetRowRectangle(int rowHandle) { return ViewInfo.GetRowRectangle(rowHandle); }
		public Rectangle GetDataRect(int rowHandle) { return ViewInfo.GetDataRect(rowHandle); }
		
		/// <summary>
		/// Re-announces focus without moving it. If the focused handle is invalid and rows exist,
		/// handle 0 is used instead. FocusedRowChanged is then raised with the same handle as old
		/// and new value. With no rows and an invalid focus, nothing is raised.
		/// </summary>
		public virtual void ResetFocusedRow() {
			int finalRow = FocusedRowHandle;
			if(finalRow == InvalidRowHandle || !DataController.IsValidRowHandle(finalRow))
				if(RowCount > 0)finalRow = 0;
			if(DataController.IsValidRowHandle(finalRow)) RaiseFocusedRowChanged(finalRow, finalRow);
		}

		[Browsable(false)]
		public virtual int SelectedRowsCount {
			// Single-select mode reports 0 when nothing is focused and 1 otherwise.
			get {
				if(IsMultiSelect) return DataManager.SelectedRowsCount;
				if(FocusedRowHandle == InvalidRowHandle) return 0;
				return 1;
			}
		}

		/// <summary>
		/// In single-select mode with no focused row this returns null, not an empty array; callers
		/// must check for null.
		/// </summary>
		public virtual int[] GetSelectedRows() {
			if(!IsMultiSelect) {
				if(FocusedRowHandle == InvalidRowHandle) return null;
				return new int[] {FocusedRowHandle};
			}
			return DataManager.GetSelectedRows();
		}

		/// <summary>
		/// Both navigation helpers cast Handler to GridHandler, so they require the view's handler
		/// to be that type.
		/// </summary>
		public virtual bool IsNavKey(Keys key) { return ((GridHandler)Handler).IsNavKey(key); }
		public virtual void KeyNav(KeyEventArgs e) { ((GridHandler)Handler).DoNavigation(e); }

		/// <summary>
		/// After the base stores the value, the cached row view info is rebuilt before the cell is
		/// repainted, so the repaint uses the new value.
		/// </summary>
		public override void SetRowCellValue(int rowHandle, DevExpress.XtraGrid.Columns.GridColumn column, object value) {
			base.SetRowCellValue(rowHandle, column, value);
			UpdateRowViewInfo(rowHandle);
			InvalidateRowCell(rowHandle, column);
		}

		public void UpdateSummary() {
			DataController.CalcSummary();
			LayoutChanged();
		}

		/// <summary>
		/// Skips the recalculation and the relayout when the data controller reports that no total
		/// summary needs computing.
		/// </summary>
		public void UpdateTotalSummary() {
			if(!this.DataController.ShouldCalcTotalSummary) return;
			DataController.CalcTotalSummary();
			LayoutChanged();
		}

		public void UpdateGroupSummary() {
			DataController.CalcGroupsSummary();
			LayoutChanged();
		}

		/// <summary>
		/// The first edit in the new-item row turns it into a real row through AddNewRow.
		/// _allowCloseEditor is false during that call so the editor stays open, and the finally
		/// block restores it. The cell layout may have moved, so editingCell is fetched again after
		/// editing mode is set, and the editor is moved and resized to the cell's value rectangle.
		/// </summary>
		protected override void OnActiveEditor_ValueModified(object sender, EventArgs e) {
			if(EditingValueModified && IsNewItemRow(FocusedRowHandle)) {
				try {
					this._allowCloseEditor = false;
					editingCell = null;
					DataManager.DataController.AddNewRow(true);
				} finally {
					this._allowCloseEditor = true;
				}
				DataManager.SetEditingMode();
				editingCell = ViewInfo.GetGridCellInfo(FocusedRowHandle, FocusedColumn.AbsoluteIndex);
				if(editingCell != null) {
					ActiveEditor.Location = editingCell.CellValueRect.Location;
					ActiveEditor.Size = editingCell.CellValueRect.Size;
				}
				RefreshRow(FocusedRowHandle, false);
			}
			// The row indicator is repainted after every value change, not only for the new-item
			// row.
			InvalidateRowIndicator(FocusedRowHandle);
			base.OnActiveEditor_ValueModified(sender, e);
		}

		protected override void OnDataManager_Reset(object sender, EventArgs e) {
			AutoRowHeightCache.Clear();
			base.OnDataManager_Reset(sender, e);
		}

		/// <summary>
		/// Row heights may change with any list change, so the cache is cleared after the base has
		/// handled the change. Reset and ItemMoved skip the total summary update; every other
		/// change type recalculates it when AutoUpdateTotalSummary is set.
		/// </summary>
		protected override void OnDataManager_ListChanged(object sender, System.ComponentModel.ListChangedEventArgs e) {
			base.OnDataManager_ListChanged(sender, e);
			AutoRowHeightCache.Clear();
			switch(e.ListChangedType) {
				case System.ComponentModel.ListChangedType.Reset:
					break;
				case System.ComponentModel.ListChangedType.ItemMoved:
					break;
				default:
					if(IsBehaviorOption(BehaviorOptionsFlags.AutoUpdateTotalSummary))
						UpdateTotalSummary();
					break;
			}
			// With AutoFocusNewRow, the added item's list index is used directly as the new
			// focused row handle.
			if(e.ListChangedType == System.ComponentModel.ListChangedType.ItemAdded && IsBehaviorOption(BehaviorOptionsFlags.AutoFocusNewRow)) FocusedRowHandle = e.NewIndex;
		}

		protected override void OnColumnAdded(Columns.GridColumn column) {
			base.OnColumnAdded(column);
			// Every added column puts its summary item into the total summary collection.
			TotalSummary.Add(column.SummaryItem);
		}

		/// <summary>
		/// Only rechecks the view styles; the base method is not called here.
		/// </summary>
		protected override void OnGridControlLoaded() {
			CheckViewStylesLoaded(ViewStyles, defaultStyleNames);
		}

		public override void BeginSort() {
			base.BeginSort();
			// BeforeSort is raised after the base has begun sorting.
			RaiseBeforeSort(EventArgs.Empty);
		}
		
		/// <summary>
		/// Rebuilds sorting, grouping and the total summary from the values stored in the columns.
		/// Everything is cleared first; then a copy of the column list is ordered by
		/// ColumnSortIndexComparer and each stored value is written back through its property, so
		/// the data controller receives them in that order. An empty column list returns at once
		/// and leaves the current state as it is.
		/// </summary>
		protected override void InternalUpdateSorting() {
			if(Columns.Count == 0) return;
			RefreshVisibleColumnsList();
			TotalSummary.BeginUpdate();
			TotalSummary.Clear();
			BeginSort();
			DataController.ClearSorting();
			DataController.ClearGrouping();
			System.Collections.ArrayList cols = new System.Collections.ArrayList();
			cols.AddRange(Columns);
			cols.Sort(new ColumnSortIndexComparer());
			try {
				foreach(DevExpress.XtraGrid.Columns.GridColumn col in cols) {
					TotalSummary.Add(col.SummaryItem);
					// A groupIndex of -1 means the column is not grouped, so only its sort order
					// is reapplied; otherwise its group index is.
					if(col.groupIndex == -1) col.SortOrder = col.sortOrder;
					else col.GroupIndex = col.groupIndex;
				}
			}
			finally {
				// EndSort and TotalSummary.EndUpdate run in finally, so both brackets close even
				// if reapplying a column throws.
				EndSort();
				TotalSummary.EndUpdate();
			}
		}

		protected override void OnLoaded() {
			base.OnLoaded();
			BeginUpdate();
			try {
				// The rebuild runs inside BeginUpdate/EndUpdate, which brackets the whole sequence
				// of changes it makes.
				InternalUpdateSorting();
			} finally {
				EndUpdate();
			}
		}

		/// <summary>
		/// In single-select mode selection changes are ignored entirely: no repaint and no event.
		/// lockSelectionInvalidate suppresses only the repaint; SelectionChanged is still raised.
		/// </summary>
		protected virtual void OnDataManager_SelectionChanged(object sender, SelectionChangedEventArgs e) {
			if(IsMultiSelect) {
				if(!this.lockSelectionInvalidate) {
					// A change to all rows repaints every row; otherwise only the affected row is
					// repainted.
					if(e.AllSelectionChanged)
						this.InvalidateRows();
					else
						this.InvalidateRow(e.RowHandle);
				}
				RaiseSelectionChanged(e);
			}
		}

		/// <summary>
		/// Forwards the DataManager's custom summary request to this view's subscribers, passing
		/// the original sender through unchanged.
		/// </summary>
		protected virtual void OnDataManager_CustomSummaryEvent(object sender, DevExpress.XtraGrid.CustomSummaryEventArgs e) {
            CustomSummaryEventHandler handler = (CustomSummaryEventHandler)this.Events[global::DevExpress.XtraGrid.Views.Grid.GridView.customSummaryCalculate];
			if(handler != null) handler(sender, e);
		}

		/// <summary>
		/// Same forwarding for the check of whether a custom summary exists.
		/// </summary>
		protected virtual void OnDataManager_CustomSummaryExistEvent(object sender, DevExpress.XtraGrid.CustomSummaryExistEventArgs e) {
            CustomSummaryExistEventHandler handler = (CustomSummaryExistEventHandler)this.Events[global::DevExpress.XtraGrid.Views.Grid.GridView.customSummaryExists];
			if(handler != null) handler(sender, e);
		}

		/// <summary>
		/// Notifies the grid control only when one is attached; the relayout always happens.
		/// </summary>
		protected virtual void SummaryChanged(object sender, EventArgs e) {
			if (GridControl != null)
				GridControl.FireChanged();
			LayoutChanged();
		}

		protected GridSummaryItems _groupSummary;
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Content), Browsable(false)]
		public virtual GridSummaryItems GroupSummary { get { return _groupSummary; } }
		protected GridSummaryItems _totalSummary;
		protected virtual GridSummaryItems TotalSummary { get { return _totalSummary; } }

		/// <summary>
		/// Default print settings: auto width, all groups expanded, header, footers, and both
		/// horizontal and vertical lines.
		/// </summary>
		protected virtual PrintOptionsFlags DefaultPrintOptions {
			get { return PrintOptionsFlags.AutoWidth |
				PrintOptionsFlags.ExpandAllGroups |
				PrintOptionsFlags.PrintFooter |
				PrintOptionsFlags.PrintGroupFooter |
				PrintOptionsFlags.PrintHeader |
				PrintOptionsFlags.PrintHorzLines | PrintOptionsFlags.PrintVertLines;
			}
		}

		protected virtual ScrollStyleFlags DefaultScrollStyle { get { return ScrollStyleFlags.LiveHorzScroll | ScrollStyleFlags.LiveVertScroll; } }

		/// <summary>
		/// Default behavior: editing, filtering, sorting, grouping, tab-key use, detail zoom,
		/// master view mode, the smart vertical scroll bar and automatic total summary updates.
		/// </summary>
		protected virtual BehaviorOptionsFlags DefaultBehaviorOptions { get {
			return BehaviorOptionsFlags.AllowZoomDetail | BehaviorOptionsFlags.UseTabKey
				| BehaviorOptionsFlags.Editable | BehaviorOptionsFlags.AllowFilter | BehaviorOptionsFlags.AllowSort | BehaviorOptionsFlags.AllowGroup
				| BehaviorOptionsFlags.SmartVertScrollBar| BehaviorOptionsFlags.EnableMasterViewMode
				| BehaviorOptionsFlags.AutoUpdateTotalSummary;
		} }

		protected virtual MenuOptionsFlags DefaultMenuOptions { get {
			return MenuOptionsFlags.EnableColumnMenu | MenuOptionsFlags.EnableFooterMenu | MenuOptionsFlags.EnableGroupPanelMenu;
		} }

		protected virtual ViewOptionsFlags DefaultViewOptions {
			get {
				return ViewOptionsFlags.AutoWidth | ViewOptionsFlags.ShowFilterPanel | ViewOptionsFlags.ShowGroupPanel | 
					ViewOptionsFlags.ShowHorzLines | ViewOptionsFlags.ShowIndicator | ViewOptionsFlags.ShowVertLines |
					ViewOptionsFlags.ShowDetailButtons | ViewOptionsFlags.ShowColumns | ViewOptionsFlags.SingleFocusStyle;
			}
		}

		/// <summary>
		/// Does nothing when the view info holds no row info for this handle.
		/// </summary>
		internal virtual void UpdateRowViewInfo(int rowHandle) {
			DevExpress.XtraGrid.Views.Grid.ViewInfo.GridRowInfo ri = ViewInfo.GetGridRowInfo(rowHandle);
			if(ri == null) return;
			ViewInfo.UpdateRowData(ri, true);
		}

		/// <summary>
		/// Ignores a null column or the invalid handle; sets the Focused flag only if cell info
		/// exists.
		/// </summary>
		protected void UpdateCellViewInfoFocus(int rowHandle, DevExpress.XtraGrid.Columns.GridColumn column, bool focused) {
			if(column == null || rowHandle == InvalidRowHandle) return;
			DevExpress.XtraGrid.Views.Grid.ViewInfo.GridCellInfo ci = ViewInfo.GetGridCellInfo(rowHandle, column.AbsoluteIndex);
			if(ci != null) ci.ViewInfo.Focused = focused;
		}

		/// <summary>
		/// Recalculates the cell's editor view info for the given mouse position; the cell info
		/// passed on may be null.
		/// </summary>
		internal virtual void UpdateCellViewInfo(int rowHandle, Columns.GridColumn column, Point mousePos) {
			if(column == null || rowHandle == InvalidRowHandle) return;
			DevExpress.XtraGrid.Views.Grid.ViewInfo.GridCellInfo cellInfo = ViewInfo.GetGridCellInfo(rowHandle, column.AbsoluteIndex);
			ViewInfo.UpdateCellViewInfo(cellInfo, mousePos, true);
		}

		/// <summary>
		/// Always allows pressing; the hit info is not examined.
		/// </summary>
		internal bool CanMousePressObject(GridHitInfo hitInfo) { return true; }

		/// <summary>
		/// Each hit test is checked separately, and since HitTest holds one value, at most one
		/// action runs. A header click sorts using the current modifier keys. The group-panel
		/// filter button also passes that column's group-panel info to the popup. The column button
		/// toggles zoom only in a detail view.
		/// </summary>
		internal virtual void DoClickAction(GridHitInfo hitInfo) {
			if(hitInfo.HitTest == GridHitTest.FilterCloseButton) ApplyColumnsFilter(true);
			if(hitInfo.HitTest == GridHitTest.Column || hitInfo.HitTest == GridHitTest.GroupPanelColumn) ((GridHandler)Handler).DoMouseSortColumn(hitInfo.Column, Control.ModifierKeys);
			if(hitInfo.HitTest == GridHitTest.ColumnFilterButton) ShowFilterPopup(hitInfo.Column, null);
			if(hitInfo.HitTest == GridHitTest.GroupPanelColumnFilterButton) ShowFilterPopup(hitInfo.Column, ViewInfo.GetGridGroupColumnInfo(hitInfo.Column));
			if(hitInfo.HitTest == GridHitTest.ColumnButton && IsDetailView) {
				if(IsZoomedView)
					NormalView();
				else
					ZoomView();
			}
		}

		/// <summary>
		/// Group panel and column invalidation can both run for one hit. The column button repaints
		/// the header area with a null column.
		/// </summary>
		internal virtual void InvalidateHitObject(GridHitInfo hitInfo) {
			if(hitInfo.InGroupPanel) InvalidateGroupPanel();
			if(hitInfo.InColumn) InvalidateColumnHeader(hitInfo.Column);
			else {
				if(hitInfo.HitTest == GridHitTest.ColumnButton) InvalidateColumnHeader(null);
				else if(hitInfo.HitTest == GridHitTest.FilterCloseButton) InvalidateFilterPanel();
				else if(hitInfo.InRowCell) InvalidateRowCell(hitInfo.RowHandle, hitInfo.Column);
			}
		}

		/// <summary>
		/// On leave, the cell is unfocused and its editor view info recomputed with no mouse point.
		/// If that result matches the cached one, both the update and the repaint are skipped.
		/// </summary>
		internal void HotTrackLeave(GridHitInfo hitInfo) {
			bool canInvalidate = true;
			if(hitInfo.InRowCell) {
				UpdateCellViewInfoFocus(hitInfo.RowHandle, hitInfo.Column, false);
				canInvalidate = !IsValidCellInfo(hitInfo, null, Point.Empty);
				if(canInvalidate) UpdateCellViewInfo(hitInfo.RowHandle, hitInfo.Column, Point.Empty);
			}
			if(canInvalidate)
				InvalidateHitObject(hitInfo);
		}

		/// <summary>
		/// Same check as HotTrackLeave, but using the actual hit point and setting the cell
		/// focused.
		/// </summary>
		internal void HotTrackEnter(GridHitInfo hitInfo) {
			bool canInvalidate = true;
			if(hitInfo.InRowCell) {
				UpdateCellViewInfoFocus(hitInfo.RowHandle, hitInfo.Column, true);
				canInvalidate = !IsValidCellInfo(hitInfo, null, hitInfo.HitPoint);
				if(canInvalidate) UpdateCellViewInfo(hitInfo.RowHandle, hitInfo.Column, hitInfo.HitPoint);
			}
			if(canInvalidate)
				InvalidateHitObject(hitInfo);
		}

		/// <summary>
		/// Builds a fresh editor view info from the cell's repository item, copies the cached state
		/// into it and recalculates it with no buttons pressed at the given point. Returns false
		/// only if the result differs. Returns true when there is no cell or no repository item.
		/// When cell is null, hitInfo.Column must be non-null.
		/// </summary>
		protected bool IsValidCellInfo(GridHitInfo hitInfo, DevExpress.XtraGrid.Views.Grid.ViewInfo.GridCellInfo cell, Point pHitPoint) {
			if(cell == null) cell = ViewInfo.GetGridCellInfo(hitInfo.RowHandle, hitInfo.Column.AbsoluteIndex);
			if(cell != null && cell.Persistent != null) {
				BaseEditViewInfo viewInfo2 = cell.Persistent.CreateViewInfo();
				viewInfo2.Assign(cell.ViewInfo);
				viewInfo2.Calc(MouseButtons.None, pHitPoint, cell.CellValueRect);
				if(!viewInfo2.Compare(cell.ViewInfo)) return false;
			}
			return true;
		}

		/// <summary>
		/// Re-checks only in cells whose editor needs updates on mouse move, and repaints only when
		/// its view info actually changed.
		/// </summary>
		public void CheckHotTrackMouseMove(GridHitInfo hitInfo) {
			if(hitInfo.InRowCell) {
				DevExpress.XtraGrid.Views.Grid.ViewInfo.GridCellInfo cell = ViewInfo.GetGridCellInfo(hitInfo.RowHandle, hitInfo.Column.AbsoluteIndex);
				if(!IsNeedCellHotTrackCheck(cell)) return;
				if(!IsValidCellInfo(hitInfo, cell, hitInfo.HitPoint)) {
					UpdateCellViewInfo(hitInfo.RowHandle, hitInfo.Column, hitInfo.HitPoint);
					InvalidateHitObject(hitInfo);
				}
			}
		}

		/// <summary>
		/// Expects a non-null cell; a cell without a repository item never needs the check.
		/// </summary>
		internal virtual bool IsNeedCellHotTrackCheck(DevExpress.XtraGrid.Views.Grid.ViewInfo.GridCellInfo cell) {
			if(cell.Persistent == null) return false;
			return cell.Persistent.IsRequiredUpdateOnMouseMove;
		}
		/// <summary>
		/// The style is passed by reference, so handlers may replace it; whatever they leave is
		/// returned.
		/// </summary>
		internal virtual DevExpress.Utils.ViewStyle GetRowCellStyle(int rowHandle, Columns.GridColumn column, DevExpress.Utils.ViewStyle cellStyle) {
			RaiseGetRowCellStyle(rowHandle, column, ref cellStyle);
			return cellStyle;
		}

		RowCellStyleEventArgs styleEventArgs = new RowCellStyleEventArgs(0, null, null);
		private GridView.GridSummaryComparer summaryComparer = new GridView.GridSummaryComparer();

		#region Style events raise

		/// <summary>
		/// Each Raise method reads its handler from the Events list by its key; with no subscribers
		/// the entry is null and nothing is called.
		/// </summary>
		internal void RaiseBeforeSort(EventArgs e) {
			EventHandler handler = (EventHandler)this.Events[global::DevExpress.XtraGrid.Views.Grid.GridView.beforeSort];
			if(handler != null) handler(this, e);
		}

		internal void RaiseBeforeRowSelect(BeforeRowSelectEventArgs e) {
			BeforeRowSelectEventHandler select = (BeforeRowSelectEventHandler)this.Events[global::DevExpress.XtraGrid.Views.Grid.GridView.beforeRowSelect];
			if(select != null) select(this, e);
		}

		internal void RaiseCustomDrawGroupPanel(DevExpress.XtraGrid.Views.Base.CustomDrawEventArgs e) {
			DevExpress.XtraGrid.Views.Base.CustomDrawEventHandler draw = (DevExpress.XtraGrid.Views.Base.CustomDrawEventHandler)this.Events[global::DevExpress.XtraGrid.Views.Grid.GridView.customDrawGroupPanel];
			if(draw != null) draw(this, e);
		}

		internal void RaiseCustomDrawRowFooter(DevExpress.XtraGrid.Views.Base.RowCustomDrawEventArgs e) {
			DevExpress.XtraGrid.Views.Base.RowCustomDrawEventHandler draw = (DevExpress.XtraGrid.Views.Base.RowCustomDrawEventHandler)this.Events[global::DevExpress.XtraGrid.Views.Grid.GridView.customDrawRowFooter];
			if(draw != null) draw(this, e);
		}

		internal void RaiseCustomDrawFooter(DevExpress.XtraGrid.Views.Base.RowCustomDrawEventArgs e) {
			DevExpress.XtraGrid.Views.Base.RowCustomDrawEventHandler draw = (DevExpress.XtraGrid.Views.Base.RowCustomDrawEventHandler)this.Events[global::DevExpress.XtraGrid.Views.Grid.GridView.customDrawFooter];
			if(draw != null) draw(this, e);
		}

		internal void RaiseCustomDrawRowIndicator(RowIndicatorCustomDrawEventArgs e) {
			RowIndicatorCustomDrawEventHandler draw = (RowIndicatorCustomDrawEventHandler)this.Events[global::DevExpress.XtraGrid.Views.Grid.GridView.customDrawRowIndicator];
			if(draw != null) draw(this, e);
		}

		internal void RaiseCustomDrawColumnHeader(ColumnHeaderCustomDrawEventArgs e) {
			ColumnHeaderCustomDrawEventHandler draw = (ColumnHeaderCustomDrawEventHandler)this.Events[global::DevExpress.XtraGrid.Views.Grid.GridView.customDrawColumnHeader];
			if(draw != null) draw(this, e);
		}

		internal void RaiseCustomDrawFooterCell(DevExpress.XtraGrid.Views.Base.RowCellCustomDrawEventArgs e) {
			DevExpress.XtraGrid.Views.Base.RowCellCustomDrawEventHandler draw = (DevExpress.XtraGrid.Views.Base.RowCellCustomDrawEventHandler)this.Events[global::DevExpress.XtraGrid.Views.Grid.GridView.customDrawFooterCell];
			if(draw != null) draw(this, e);
		}

		internal void RaiseCustomDrawRowFooterCell(DevExpress.XtraGrid.Views.Base.RowCellCustomDrawEventArgs e) {
			DevExpress.XtraGrid.Views.Base.RowCellCustomDrawEventHandler draw = (DevExpress.XtraGrid.Views.Base.RowCellCustomDrawEventHandler)this.Events[global::DevExpress.XtraGrid.Views.Grid.GridView.customDrawRowFooterCell];
			if(draw != null) draw(this, e);
		}

		#endregion Style events raise
	}
		#endregion GridView
}
