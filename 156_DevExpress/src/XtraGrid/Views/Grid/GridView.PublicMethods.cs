/*
 * Exposes the public operations of a grid view: scroll position, copying settings to another view,
 * rules for what the user may drag, group, sort, resize or filter, expanding and collapsing groups
 * and master rows, repainting parts of the view, layout recalculation, and creating detail views.
 * Most commands change state in DataController and then call LayoutChanged, which recalculates
 * ViewInfo, updates scroll bars and repaints. Many queries first compute a default result and then
 * pass it to a handler stored in Events, which may replace it. Detail views are built in two
 * steps: CreateLevelDefault first, then ApplyLevelDefaults with the views and level name it
 * returned.
 */
using DevExpress.Data;
using DevExpress.Utils;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraGrid.Views.Grid.ViewInfo;
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using System.Collections;
using DevExpress.XtraGrid.Views.Base;

namespace DevExpress.XtraGrid.Views.Grid
{
    public partial class GridView : ColumnView
	{
		[ Browsable(false) ]
		public virtual int LevelIndent { get { return 20; } }
		[ Browsable(false) ]
		public GridColumn PressedColumn { 
			// Only non-null while the view is in the ColumnDown state; the column comes from the
			// hit info that the handler recorded when the button went down.
			get { return State == GridState.ColumnDown ? ((GridHandler)Handler).downPointHitInfo.Column : null; } 
		}
		[ Browsable(false) ]
		public int PreviewIndent { get { return 20; } }
		[ Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden) ]
		public int TopRowIndex { 
			get { return topRowIndex; }
			// The clamps run in this order so that an empty view still ends at 0: with RowCount 0,
			// the first clamp gives -1 and the second raises it to 0. With RowCount 10, a value of
			// 15 becomes 9 and -3 becomes 0. An unchanged index returns before
			// InternalSetTopRowIndex, and the accepted value still passes through
			// CheckTopRowIndex.
			set {
				if(value >= RowCount) value = RowCount - 1;
				if(value < 0) value = 0;
				if(value == TopRowIndex) return;
				InternalSetTopRowIndex(this.CheckTopRowIndex(value));
			}
		}
		[Browsable(false)]
		public int TotalRowCount { get { return DataController.DataRowCount; } }
		/// <summary>
		/// A null target is ignored. The target is locked with BeginUpdate so the many assignments
		/// below are applied as one batch, and EndUpdate runs even if a copy throws. A target that
		/// is not a GridView receives only the settings copied by the base class.
		/// </summary>
		public override void AssignTo(BaseView v, bool copyEvents) {
			if(v == null) return;
            v.BeginUpdate();
            try {
                base.AssignTo(v, copyEvents);
                GridView view = v as GridView;
                if (view != null) {
                    view.ColumnPanelRowHeight = this.ColumnPanelRowHeight;
                    view.IndicatorWidth = this.IndicatorWidth;
                    view.RowHeight = this.RowHeight;
                    view.GroupRowHeight = this.GroupRowHeight;
                    view.PrintOptions = this.PrintOptions;
                    // The printStyles and bestFitMaxRowCount fields of the target are written
                    // directly, so their property setters do not run.
                    view.printStyles = this.PrintStyles;
                    view.GroupFooterShowMode = GroupFooterShowMode;
                    view.GroupFormat = this.GroupFormat;
                    view.GroupPanelText = this.GroupPanelText;
                    view.bestFitMaxRowCount = this.BestFitMaxRowCount;
                    view.ViewOptions = this.ViewOptions;
                    view.BehaviorOptions = this.BehaviorOptions;
                    // View styles are cloned, while the other option values are handed to the
                    // target's property setters.
                    view.viewStyles = (ViewStyles)ViewStyles.Clone();
                    view.FocusRectStyle = this.FocusRectStyle;
                    view.PreviewLineCount = PreviewLineCount;
                    view.PreviewFieldName = this.PreviewFieldName;
                    view.FilterPopupMaxRecordsCount = this.FilterPopupMaxRecordsCount;
                    view.FilterPopupRowCount = this.FilterPopupRowCount;
                    view.CustomizationRowCount = this.CustomizationRowCount;
                    view.MenuOptions = this.MenuOptions;
                    // The group summary is copied through its own Assign method rather than by
                    // setting a reference.
                    view.GroupSummary.Assign(GroupSummary);
                    // AddHandler combines each handler of this view with any handler already
                    // registered on the target under the same key, so existing target handlers are
                    // kept and will run as well.
                    if (copyEvents) {
                        view.Events.AddHandler(customDrawHeader, Events[customDrawHeader]);
                        view.Events.AddHandler(customDrawGroupPanel, Events[customDrawGroupPanel]);
                        view.Events.AddHandler(customDrawRowFooter, Events[customDrawRowFooter]);
                        view.Events.AddHandler(customDrawFooter, Events[customDrawFooter]);
                        view.Events.AddHandler(customDrawRowFooterCell, Events[customDrawRowFooterCell]);
                        view.Events.AddHandler(customDrawFooterCell, Events[customDrawFooterCell]);
                        view.Events.AddHandler(customDrawRowIndicator, Events[customDrawRowIndicator]);
                        view.Events.AddHandler(customDrawColumnHeader, Events[customDrawColumnHeader]);
                        view.Events.AddHandler(customDrawRowPreview, Events[customDrawRowPreview]);
                        view.Events.AddHandler(customDrawCell, Events[customDrawCell]);
                        view.Events.AddHandler(customDrawGroupRow, Events[customDrawGroupRow]);
                        view.Events.AddHandler(calcRowHeight, Events[calcRowHeight]);
                        view.Events.AddHandler(rowCellStyle, Events[rowCellStyle]);
                        view.Events.AddHandler(showGridMenu, Events[showGridMenu]);
                        view.Events.AddHandler(gridMenuItemClick, Events[gridMenuItemClick]);
                        view.Events.AddHandler(groupLevelStyle, Events[groupLevelStyle]);
                        view.Events.AddHandler(columnFilterChanged, Events[columnFilterChanged]);
                        view.Events.AddHandler(customRowCellEdit, Events[customRowCellEdit]);
                        view.Events.AddHandler(showFilterPopupListBox, Events[showFilterPopupListBox]);
                        view.Events.AddHandler(customSummaryCalculate, Events[customSummaryCalculate]);
                        view.Events.AddHandler(customSummaryExists, Events[customSummaryExists]);
                        view.Events.AddHandler(calcPreviewText, Events[calcPreviewText]);
                        view.Events.AddHandler(calcVertScrollTip, Events[calcVertScrollTip]);
                        view.Events.AddHandler(selectionChanged, Events[selectionChanged]);
                        view.Events.AddHandler(customFilterDialog, Events[customFilterDialog]);
                        view.Events.AddHandler(leftCoordChanged, Events[leftCoordChanged]);
                        view.Events.AddHandler(topRowChanged, Events[topRowChanged]);
                        view.Events.AddHandler(masterRowEmpty, Events[masterRowEmpty]);
                        view.Events.AddHandler(masterRowOnExpanding, Events[masterRowOnExpanding]);
                        view.Events.AddHandler(masterRowOnExpanded, Events[masterRowOnExpanded]);
                        view.Events.AddHandler(masterRowOnCollapsing, Events[masterRowOnCollapsing]);
                        view.Events.AddHandler(masterRowOnCollapsed, Events[masterRowOnCollapsed]);
                        view.Events.AddHandler(groupRowExpanding, Events[groupRowExpanding]);
                        view.Events.AddHandler(groupRowExpanded, Events[groupRowExpanded]);
                        view.Events.AddHandler(groupRowCollapsing, Events[groupRowCollapsing]);
                        view.Events.AddHandler(groupRowCollapsed, Events[groupRowCollapsed]);
                        view.Events.AddHandler(masterRowGetLevelDefaultView, Events[masterRowGetLevelDefaultView]);
                        view.Events.AddHandler(masterRowGetChildList, Events[masterRowGetChildList]);
                        view.Events.AddHandler(masterRowGetRelationName, Events[masterRowGetRelationName]);
                        view.Events.AddHandler(masterRowGetRelationCount, Events[masterRowGetRelationCount]);
                        view.Events.AddHandler(beforeRowSelect, Events[beforeRowSelect]);
                        view.Events.AddHandler(populateNullCell, Events[populateNullCell]);
                        view.Events.AddHandler(beforeSort, Events[beforeSort]);
                    }
                }
            } finally { v.EndUpdate(); }
        }
		/// <summary>
		/// Each resizable column gets its measured best width, raised to its minimum width if
		/// needed. For example, a best width of 35 with a minimum of 50 gives 50. The width field
		/// is written directly, so widths are recalculated once by RecalcColumnWidthes and a single
		/// LayoutChanged follows, instead of one update per column.
		/// </summary>
		public virtual void BestFitColumns() {
			foreach(GridColumn column in Columns)
				if(CanResizeColumn(column)) {
					int width = CalcColumnBestWidth(column);
					width = Math.Max(GetColumnMinWidth(column), width);
					column.width = width;
				}
			RecalcColumnWidthes(-1);
			LayoutChanged();
		}
		public GridHitInfo CalcHitInfo(Point pt) {
			return ViewInfo.CalcHitInfo(pt);
		}
		public virtual bool CanDragColumn(GridColumn column) {
			// A column without the CanMoved option can never be dragged.
			if(!column.IsOption(ColumnOptions.CanMoved)) return false;
			// When only one column is visible and some column is grouped, only grouped or hidden
			// columns may be dragged. This keeps the last visible column in place. For example,
			// with one visible column and one grouped column, dragging the visible one returns
			// false.
			if(VisibleColumns.Count > 1 || GroupedColumnCount == 0) return true;
			if(column.GroupIndex > -1 || column.VisibleIndex < 0) return true;
			return false;
		}
		public virtual bool CanExpandMasterRow(int rowHandle) { 
			return CanExpandMasterRowEx(rowHandle, DefaultRelationIndex);
		}
		/// <summary>
		/// A row qualifies when it is a master row and either empty details are allowed or the
		/// relation has details. With AllowExpandEmptyDetails set, the emptiness check and its
		/// masterRowEmpty event are skipped by the short-circuit. A masterRowOnExpanding handler
		/// receives this result as its default and has the final word through Allow.
		/// </summary>
		public virtual bool CanExpandMasterRowEx(int rowHandle, int relationIndex) {
			bool result = IsMasterRow(rowHandle) && (IsBehaviorOption(BehaviorOptionsFlags.AllowExpandEmptyDetails) || !IsMasterRowEmptyEx(rowHandle, relationIndex));
			MasterRowCanExpandEventHandler handler = (MasterRowCanExpandEventHandler)Events[masterRowOnExpanding];
			if(handler != null) {
				var e = new MasterRowCanExpandEventArgs(rowHandle, relationIndex, result);
				handler(this, e);
				result = e.Allow;
			}
			return result;
		}
		public virtual bool CanCollapseMasterRowEx(int rowHandle, int relationIndex) {
			// A row that is not expanded for this relation returns false without raising the
			// collapsing event. Otherwise the handler starts from true.
			if(!GetMasterRowExpandedEx(rowHandle, relationIndex)) return false;
			MasterRowCanExpandEventHandler handler = (MasterRowCanExpandEventHandler)Events[masterRowOnCollapsing];
			if(handler != null) {
				var e = new MasterRowCanExpandEventArgs(rowHandle, relationIndex, true);
				handler(this, e);
				return e.Allow;
			}
			return true;
		}
		/// <summary>
		/// Grouping requires that the column can be sorted, that the view allows grouping and that
		/// the column has the CanGrouped option.
		/// </summary>
		public override bool CanGroupColumn(GridColumn column) {
			if(!CanSortColumn(column)) return false;
			if(!IsBehaviorOption(BehaviorOptionsFlags.AllowGroup)) return false;
			if(!column.IsOption(ColumnOptions.CanGrouped)) return false;
			// An already grouped column always passes. Otherwise the view needs more than one
			// column, and grouping must not take away the last visible column. For example, with
			// three columns of which one is visible, the visible one is refused and a hidden one
			// is accepted.
			return column.GroupIndex > -1 || (Columns.Count > 1 && (VisibleColumns.Count > 1 || column.VisibleIndex == -1));
		}
		public override bool CanResizeColumn(GridColumn column) {
			if(!column.IsOption(ColumnOptions.CanResized)) return false;
			return true;
		}
		public virtual bool CanResizeRow(int rowHandle) {
			// Group rows are never resizable, even when row sizing is allowed.
			if(!IsBehaviorOption(BehaviorOptionsFlags.AllowRowSizing)) return false;
			if(IsGroupRow(rowHandle)) return false;
			return true;
		}
		public virtual bool CanResizeDetailRow(int rowHandle) { return true;  } 
		public virtual bool CanShowFilterButton(GridColumn column) {
			// The filter button needs a ready data controller that can filter, both the view
			// option and the column option, and a column that is either visible or grouped.
			return DataController.IsReady && DataController.CanFilter && IsBehaviorOption(BehaviorOptionsFlags.AllowFilter) &&
				column.IsOption(ColumnOptions.CanFiltered) && (column.VisibleIndex > -1 || column.GroupIndex > -1);
		}
		public override bool CanSortColumn(GridColumn column) {
			// A null column returns false. Before data is ready, or in design mode, any column
			// that passes the option checks is sortable. After that, the data controller decides
			// by column handle.
			if(column == null || !IsBehaviorOption(BehaviorOptionsFlags.AllowSort) || !column.IsOption(ColumnOptions.CanSorted)) return false;
			if(DesignMode || !DataController.IsReady || DataController.CanSortColumn(column.ColumnHandle)) return true;
			return false;
		}
		public void ClearGrouping() {
			// The data controller's grouping is cleared first. The column fields are then reset
			// inside one update batch.
			DataController.ClearGrouping();
			BeginUpdate();
            try {
                foreach (GridColumn column in Columns) {
                    if (column.groupIndex != -1) {
                        column.groupIndex = -1;
                        // A grouped column that was hidden is given a visible index past the
                        // current visible count, so it shows again after the existing visible
                        // columns.
                        if (column.VisibleIndex == -1)
                            column.VisibleIndex = VisibleColumnCount + 1;
                    }
                }
            } finally { EndUpdate(); }
		}
		/// <summary>
		/// The sortOrder field is reset directly on each column, so no per-column resort happens,
		/// and a single LayoutChanged follows.
		/// </summary>
		public virtual void ClearSorting() {
			DataController.ClearSorting();
			foreach(GridColumn column in Columns)
				column.sortOrder = ColumnSortOrder.None;
			LayoutChanged();
		}
		public virtual void CollapseAllDetails() {
			DataController.CollapseAllDetails();
			LayoutChanged();
		}
		public virtual void CollapseAllGroups() {
			DataController.CollapseAllGroups();
			LayoutChanged();
		}
		/// <summary>
		/// Group levels are passed as a byte, so only levels 0 to 255 can be addressed.
		/// </summary>
		public virtual void CollapseGroupLevel(byte lev) {
			DataController.CollapseGroupLevel(lev);
			LayoutChanged();
		}
		/// <summary>
		/// Group rows use negative handles from -1 down to -count. For example, with 3 group rows
		/// the loop visits -1, -2 and -3. Each group is collapsed individually through
		/// SetRowExpanded, unlike the bulk data controller call in CollapseAllGroups. The count is
		/// read once before the loop.
		/// </summary>
		public virtual void CollapseAllGroupsFireEvents() {
			int groupHandle;
			int count = DataController.GroupRows.Count;
			if(count == 0) return;
			for(groupHandle = -1; groupHandle > -count - 1; groupHandle-- )
				if(IsGroupRow(groupHandle))
					if(GetRowExpanded(groupHandle)) SetRowExpanded(groupHandle, false);
		}
		/// <summary>
		/// Calls on a non-group row do nothing. Only child rows that are groups are collapsed. With
		/// recurse set, the method also descends into child groups that were already collapsed. The
		/// child count is read once, before any row changes.
		/// </summary>
		public virtual void CollapseChildRows(int rowHandle, bool recurse) {
			if(!IsGroupRow(rowHandle)) return;
			int count = GetChildRowCount(rowHandle), handle;
			for(int i = 0; i < count; i++) {
				handle = GetChildRowHandle(rowHandle, i);
				if(IsGroupRow(handle)) {
					if(GetRowExpanded(handle)) SetRowExpanded(handle, false);
					if(recurse) CollapseChildRows(handle, recurse);
				}
			}
		}
		/// <summary>
		/// Any open customization form is disposed first, so at most one exists. The new form
		/// becomes owned by the form that contains the grid, when there is one, so it stays above
		/// its owner and closes with it.
		/// </summary>
		public void ColumnsCustomization() {
			DestroyCustomization();
			if(GridControl == null) return;
            customizationForm = new CustomizationForm(this);
            if(GridControl.FindForm() != null) 
                GridControl.FindForm().AddOwnedForm(customizationForm);
			customizationForm.ShowCustomization(new Point(-1, -1));
		}
		/// <summary>
		/// Can be called repeatedly; the field is cleared after disposal so later calls do nothing.
		/// </summary>
		public void DestroyCustomization() {
			if(customizationForm != null) {
				customizationForm.Dispose();
				customizationForm = null;
			}
		}
		 /// <summary>
		 /// _viewDisposing is set before the destroying check, so LayoutChanged stops working from
		 /// the first call on. A repeated disposing call returns early without reaching
		 /// base.Dispose. BeginUpdate locks the view before details are collapsed, columns are
		 /// cleared and the editor is hidden. The scroll info is disposed only after the base class
		 /// has finished.
		 /// </summary>
		 protected override void Dispose(bool disposing) {
			if(disposing) {
				_viewDisposing = true;
				if(destroying) return;
				destroying = true;
				detailTip.Dispose();
				gridToolTip.Dispose();
				BeginUpdate();
				if(DataController != null) DataController.CollapseAllDetails();
				Columns.Clear();
				HideEditor();
				DestroyCustomization();			 
			}
			base.Dispose(disposing);
			if(disposing && scrollInfo != null) {
				scrollInfo.Dispose();
				scrollInfo = null;
			}
		}
		public virtual void ExpandAllGroups() {
			DataController.ExpandAllGroups();
			LayoutChanged();
		}
		public virtual void ExpandGroupLevel(byte lev) {
			DataController.ExpandGroupLevel(lev);
			LayoutChanged();
		}
		/// <summary>
		/// Mirror of CollapseAllGroupsFireEvents: visits handles -1 through -count and expands each
		/// collapsed group one at a time.
		/// </summary>
		public virtual void ExpandAllGroupsFireEvents() {
			int groupHandle;
			int count = DataController.GroupRows.Count;
			if(count == 0) return;
			for(groupHandle = -1; groupHandle > -count - 1; groupHandle-- )
				if(IsGroupRow(groupHandle))
					if(!GetRowExpanded(groupHandle)) SetRowExpanded(groupHandle, true);
		}
		/// <summary>
		/// Mirror of CollapseChildRows: only child group rows are expanded, and recursion descends
		/// through every child group.
		/// </summary>
		public virtual void ExpandChildRows(int rowHandle, bool recurse) {
			if(!IsGroupRow(rowHandle)) return;
			int count = GetChildRowCount(rowHandle), handle;
			for(int i = 0; i < count; i++) {
				handle = GetChildRowHandle(rowHandle, i);
				if(IsGroupRow(handle)) {
					if(!GetRowExpanded(handle)) SetRowExpanded(handle, true);
					if(recurse) ExpandChildRows(handle, recurse);
				}
			}
		}
		public virtual void ClearColumnsFilter() {
			ApplyColumnsFilter(true);
		}
		public int GetParentRowHandle(int rowHandle) {
			return DataController.GetParentRowHandle(rowHandle);
		}
		public int GetDataRowHandleByGroupRowHandle(int groupRowHandle) {
			return DataController.GetDataRowHandleByGroupRowHandle(groupRowHandle);
		}
		public int GetChildRowCount(int rowHandle) {
			return DataController.GetChildRowCount(rowHandle);
		}
		public int GetChildRowHandle(int rowHandle, int childIndex) {
			return DataController.GetChildRowHandle(rowHandle, childIndex);
		}
		/// <summary>
		/// Returns null when there is no detail controller, when no detail view exists for the row,
		/// or when the stored object is not a BaseView.
		/// </summary>
		public BaseView GetDetailView(int rowHandle) {
			if(DetailDataController == null) return null;
			object v = DetailDataController.GetDetailDataViewController(rowHandle);
			if(v == null) return null;
			return v as BaseView;
		}
		/// <summary>
		/// With ready data, the index is resolved through the data controller, and a negative
		/// handle means there is no such sort column. Before that, the columns' own SortIndex
		/// values are scanned.
		/// </summary>
		public GridColumn GetSortColumn(int index) {
			if(DataController.IsReady) {
				int handle = DataController.GetSortColumnHandle(index);
				if(handle < 0) return null;
				return GetColumnByHandle(handle);
			}
			foreach(GridColumn column in Columns)
				if(column.SortIndex == index) return column;
			return null;
		}
		public GridColumn GetGroupColumn(int index) {
			if(DataController.IsReady) {
				int handle = DataController.GetGroupColumnHandle(index);
				if(handle < 0) return null;
				return GetColumnByHandle(handle);
			}
			// Without ready data, an index outside 0 to GroupedColumnCount-1 returns null before
			// the columns are scanned.
			if(GroupedColumnCount <= index || index < 0) return null;
			foreach(GridColumn column in Columns)
				if(column.GroupIndex == index) return column;
			return null;
		}
		/// <summary>
		/// A master row counts as expanded when a detail view exists for it; the Ex form asks for
		/// one specific relation.
		/// </summary>
		public bool GetMasterRowExpanded(int rowHandle) {
			if(DetailDataController == null) return false;
			return DetailDataController.IsExistDetailDataView(rowHandle);
		}
		public bool GetMasterRowExpandedEx(int rowHandle, int relationIndex) {
			if(DetailDataController == null) return false;
			return DetailDataController.IsExistDetailDataView(rowHandle, relationIndex);
		}
		public bool GetRowExpanded(int rowHandle) {
			return DataController.IsGroupExpanded(rowHandle);
		}
		public override void HideEditor() {
			// Does nothing when no editor is open or closing is blocked by _allowCloseEditor.
			// After the base class closes the editor, the row that held it is repainted, the
			// editing cell is forgotten and the state returns to Normal.
			if(!IsEditing || !_allowCloseEditor) return;
			base.HideEditor();
			if(editingCell != null) InvalidateRow(editingCell.RowHandle);
			editingCell = null;
			state = GridState.Normal;
		}
		public virtual void InvalidateColumnHeader(GridColumn column) {
			// Does nothing until the view info is ready. A null column repaints the whole column
			// panel. A column without layout info is skipped.
			if(!viewInfo.IsReady) return;
			if(column == null) {
				InvalidateRect(viewInfo.ViewRects.ColumnPanel);
				return;
			}
			GridColumnInfo info = ViewInfo.GetGridColumnInfo(column);
			if(info != null) 
				InvalidateRect(info.Bounds);
		}
		public virtual void InvalidateFilterPanel() {
			if(IsShowFilterPanel)
				InvalidateRect(ViewInfo.ViewRects.FilterPanel);
		}
		public virtual void InvalidateFooter() {
			InvalidateRect(ViewInfo.ViewRects.Footer);
		}
		public virtual void InvalidateGroupPanel() {
			if(!viewInfo.IsReady || !IsShowGroupPanel) return;
			InvalidateRect(viewInfo.ViewRects.GroupPanel);
		}
		/// <summary>
		/// Rows without layout info in ViewInfo are skipped. The whole TotalRowRect is repainted,
		/// not just the cells.
		/// </summary>
		public virtual void InvalidateRow(int rowHandle) {
			GridRowInfo ri = ViewInfo.GetGridRowInfo(rowHandle);
			if(ri == null) return;			
			InvalidateRect(ri.TotalRowRect);
		}
		public virtual void InvalidateRowIndicator(int rowHandle) {
			GridRowInfo ri = ViewInfo.GetGridRowInfo(rowHandle);
			if(ri == null) return;
			InvalidateRect(ri.IndicatorRect);
		}
		public virtual void InvalidateRowCell(int rowHandle, GridColumn column) {
			if(column == null) return;
			// The cell is located by the column's AbsoluteIndex. A cell without layout info is
			// skipped.
			GridCellInfo cell = ViewInfo.GetGridCellInfo(rowHandle, column.AbsoluteIndex);
			if(cell == null) return;
			InvalidateRect(cell.CellRect);
		}
		public virtual void InvalidateRows() {
			InvalidateRect(ViewInfo.ViewRects.Rows);
		}
		/// <summary>
		/// This is a bit test, so a combined flag value returns true when any one of its bits is
		/// set. The same holds for IsViewOption and IsMenuOption.
		/// </summary>
		public bool IsBehaviorOption(BehaviorOptionsFlags option) {
			return (BehaviorOptions & option) != 0;
		}
		public bool IsGroupRow(int rowHandle) {
			return DataController.IsGroupRow(rowHandle);
		}
		public bool IsNewItemRow(int rowHandle) {
			return DataManager.DataController.IsNewRow(rowHandle);
		}
		public bool IsMasterRow(int rowHandle) {
			// Always false unless master-view mode is on and a detail controller exists.
			if(!IsBehaviorOption(BehaviorOptionsFlags.EnableMasterViewMode)) return false;
			return DetailDataController != null && DetailDataController.IsMasterRow(rowHandle);
		}
		public bool IsMasterRowEmpty(int rowHandle) { 
			// With master-view mode off, this reports "not empty", while IsMasterRowEmptyEx does
			// not check the mode at all.
			if(!IsBehaviorOption(BehaviorOptionsFlags.EnableMasterViewMode)) return false;
			return IsMasterRowEmptyEx(rowHandle, DefaultRelationIndex);
		}
		/// <summary>
		/// Without a detail controller, the starting result is false. A single shared event-args
		/// instance is refilled on every call instead of allocating a new one, so a handler that
		/// keeps the args will see them overwritten by the next call. The handler may change
		/// IsEmpty.
		/// </summary>
		public bool IsMasterRowEmptyEx(int rowHandle, int relationIndex) { 
			bool result = DetailDataController != null && DetailDataController.IsMasterRowEmpty(rowHandle, relationIndex);
			isMasterRowEmptyEventArgs.rowHandle = rowHandle;
			isMasterRowEmptyEventArgs.relationIndex = relationIndex;
			isMasterRowEmptyEventArgs.isEmpty = result;
			MasterRowEmptyEventHandler handler = (MasterRowEmptyEventHandler)Events[masterRowEmpty];
			if(handler != null) {
				handler(this, isMasterRowEmptyEventArgs);
				result = isMasterRowEmptyEventArgs.IsEmpty;
			}
			return result;
		}
		/// <summary>
		/// Hidden means the row has no layout info. Only the bottom edge is compared. For example,
		/// with the rows area ending at 300 and the row's total rectangle ending at 310, the result
		/// is Partially.
		/// </summary>
		public RowVisibleState IsRowVisible(int rowHandle) {
			GridRowInfo rowInfo = ViewInfo.GetGridRowInfo(rowHandle);
			if(rowInfo == null) return RowVisibleState.Hidden;
			if(rowInfo.TotalRowRect.Bottom > ViewInfo.ViewRects.Rows.Bottom) return RowVisibleState.Partially;
			return RowVisibleState.Visible;
		}
		/// <summary>
		/// Same test as IsRowVisible, but it uses RowRect, so any extra area counted in
		/// TotalRowRect is ignored.
		/// </summary>
		public RowVisibleState IsSmallRowVisible(int rowHandle) {
			GridRowInfo rowInfo = ViewInfo.GetGridRowInfo(rowHandle);
			if(rowInfo == null) return RowVisibleState.Hidden;
			if(rowInfo.RowRect.Bottom > ViewInfo.ViewRects.Rows.Bottom) return RowVisibleState.Partially;
			return RowVisibleState.Visible;
		}		
		public bool IsViewOption(ViewOptionsFlags option) {
			return (ViewOptions & option) != 0;
		}
		public bool IsMenuOption(MenuOptionsFlags option) { 
			return (MenuOptions & option) != 0; 
		}
		public override void LayoutChanged() {
			// The row height cache is cleared and the editor is hidden even when the layout itself
			// is skipped below.
			AutoRowHeightCache.Clear();
			HideEditor();
			if(_lockUpdate != 0 || initializeCounter != 0 || ViewDisposing || GridControl == null || GridControl.GridDisposing || IsPainting) return;
			Rectangle vr = ViewRect;
			// When both the view rectangle and the stored window rectangle are empty, there is
			// nothing to lay out.
			if(vr.IsEmpty && ViewInfo.ViewRects.Window.IsEmpty) return;
			// The old rectangles are kept so that the parent view is notified only when the client
			// or row areas actually changed.
			GridViewRects oldRects = (GridViewRects)ViewInfo.ViewRects.Clone();
			calculatedRealViewHeight = -1;
			try {
				internalUpdateCount ++;
				RefreshVisibleColumnsList();
				bool oldNeededHScrollBar = IsNeededHScrollBar;
				bool oldNeededVScrollbar = IsNeededVScrollBar;
				bool initComplete = ViewInfo.IsReady;
				DoInternalLayout();
				// A second pass runs when layout info was not ready before, or when the first pass
				// changed whether a scroll bar is needed. For example, rows that fit without a
				// vertical scroll bar may overflow once the first pass shows one, because the bar
				// narrows the area.
				if(!initComplete || oldNeededHScrollBar != IsNeededHScrollBar || oldNeededVScrollbar != IsNeededVScrollBar) DoInternalLayout();
				UpdateScrollBars();
				InvalidateRect(ViewRect);
				// With SmartDetailHeight, the parent view is notified even when no rectangle
				// changed.
				if(stopChildLayout == 0 && ParentView != null && ParentView.IsVisible) {
					if(oldRects.Client != ViewInfo.ViewRects.Client || oldRects.EmptyRows != ViewInfo.ViewRects.EmptyRows ||
						oldRects.Rows != ViewInfo.ViewRects.Rows)
						ParentView.OnChildLayoutChangedCore(this);
					else if(stopChildLayout == 0 && IsBehaviorOption(BehaviorOptionsFlags.SmartDetailHeight)) {
						ParentView.OnChildLayoutChangedCore(this);
					}
				}
			} 
			finally {
				internalUpdateCount --;
			}
			// Reached only when the layout was not skipped.
			if(CustomizationForm != null) CustomizationForm.CheckAndUpdate();
		}
		/// <summary>
		/// Hidden columns, and views with automatic column width, are left alone.
		/// </summary>
		public void MakeColumnVisible(GridColumn column) {
			if(column.VisibleIndex < 0 || IsAutoWidth) return;
			int left = ViewInfo.GetColumnLeftCoord(column);
			int right = left + column.VisibleWidth;
			if(left < LeftCoord) {
				LeftCoord = left;
				return;
			}
			// A column wider than the panel is aligned by its left edge. Otherwise its right edge
			// is aligned with the panel's right edge. For example, with a panel width of 400,
			// LeftCoord 0 and a column at left 350 with width 100, the right edge is 450, so
			// LeftCoord becomes 350 - 400 + 100 = 50.
			if(right > LeftCoord + ViewInfo.ViewRects.ColumnPanelWidth) {
				if(right - left >= ViewInfo.ViewRects.ColumnPanelWidth) {
					LeftCoord = left;
					return;
				}
				LeftCoord = left - ViewInfo.ViewRects.ColumnPanelWidth + column.VisibleWidth;
			}
		}
		public void MakeRowVisible(int rowHandle, bool invalidate) {
			// A row that is already fully visible is only repainted on request.
			if(rowHandle == InvalidRowHandle) return;
			RowVisibleState state = this.IsRowVisible(rowHandle);
			if(state == RowVisibleState.Visible) {
				if(invalidate) InvalidateRow(rowHandle);
				return;	
			}
			if(state == RowVisibleState.Partially) {
				// A partially visible row is scrolled one row down. This is skipped while the grid
				// is handling a mouse press, unless ForceRowVisible is set.
				if(!this.GridControl.HandlingMouseDown || this.GridControl.ForceRowVisible) InternalSetTopRowIndex(TopRowIndex + 1);
				return;	
			}			
			// For a hidden row, the data controller is asked first, and the row's visible index is
			// then looked up. An index of -1 leaves the scroll position unchanged.
			DataController.MakeRowVisible(rowHandle);
			int visibleIndex = DataController.RowHandle2VisibleIndex(rowHandle);
			if(visibleIndex != -1) {
				if(visibleIndex < TopRowIndex) {
					TopRowIndex = visibleIndex;
					return;	
				}
				// Starts by putting the target row one screen below the current layout's row count
				// and moves down one row at a time until it is fully visible. For example, with
				// index 50 and 20 laid-out rows, the top index tries 30, 31 and so on, ending at
				// 50 when rows reaches 0. A negative start is clamped to 0 by the setter.
				int rows = ViewInfo.RowsInfo.Rows.Count;
				while(true) {
					TopRowIndex = visibleIndex - rows;
					state = IsRowVisible(rowHandle);
					if(rows >= 1 && state != RowVisibleState.Visible) rows--;
					else break;
				}
			}
		}
		public override void NormalView() {
			// A top-level view only restores the previously active view. A detail view does this
			// only while zoomed.
			if(!IsDetailView) {
				this.GridControl.NormalView(prevActiveView);
				prevActiveView = null;
				return;
			}
			if(!IsZoomedView) return;
			BeginUpdate();
			try {
				SetViewRect(Rectangle.Empty);
				this.GridControl.NormalView(prevActiveView);
			}
			finally {
				prevActiveView = null;
				// When the parent collapses details automatically, the zoomed view is disposed
				// instead of having its update ended.
				if(ParentView.IsAutoCollapseDetailCore) base.Dispose();
				else EndUpdate();
			}
		}
		public override void PostEditor() {
			// Posts only when an editor is open and its value was modified. The _posting flag
			// blocks a nested post started while the value is being written, and it is cleared in
			// finally even if validation or writing throws. A failed validation leaves the row
			// value unchanged.
			if(ActiveEditor == null || !EditingValueModified || _posting) return;
			_posting = true;
			try {
				if(ValidateEditor()) {
					object newVal = ExtractEditingValue(editingCell.ColumnInfo.Column, EditingValue);
					SetRowCellValue(editingCell.RowHandle, editingCell.ColumnInfo.Column, newVal);
				}
			} finally {
				_posting = false;
			}
		}
		/// <summary>
		/// Screen and print styles are both re-registered inside one update batch.
		/// </summary>
		public override void RestoreDefaultStyles() {
			BeginUpdate();
            try {
                RegisterDefaultStyles(true);
                RegisterDefaultPrintStyles(true);
            } finally { EndUpdate(); }
		}
		public void SetMasterRowExpanded(int rowHandle, bool expand) {
			SetMasterRowExpandedEx(rowHandle, -1, expand);
		}
		/// <summary>
		/// The relation name, which a handler may already have changed, is the key into the
		/// control's LevelDefaults. The masterRowGetLevelDefaultView handler can substitute the
		/// template view, including with null. The ref parameter returns the name that was used.
		/// </summary>
		protected virtual BaseView GetLevelDefault(int rowHandle, int relationIndex, ref string levelName) {
			levelName = GetRelationName(rowHandle, relationIndex);
			BaseView view = GridControl.LevelDefaults[levelName];
			MasterRowGetLevelDefaultViewEventHandler handler = (MasterRowGetLevelDefaultViewEventHandler)Events[masterRowGetLevelDefaultView];
			if(handler != null) {
				var e = new MasterRowGetLevelDefaultViewEventArgs(rowHandle, relationIndex, view);
				handler(this, e);
				view = e.DefaultView;
			}
			return view;
		}
		/// <summary>
		/// The base child list is passed to the masterRowGetChildList handler, which may replace
		/// it.
		/// </summary>
		protected override IList GetChildDataView(int rowHandle, int relationIndex) {
			IList result = base.GetChildDataView(rowHandle, relationIndex);
			MasterRowGetChildListEventHandler handler = (MasterRowGetChildListEventHandler)Events[masterRowGetChildList];
			if(handler != null) {
				var e = new MasterRowGetChildListEventArgs(rowHandle, relationIndex, result);
				handler(this, e);
				result = e.ChildList;
			}
			return result;
		}
		/// <summary>
		/// The name comes from the detail controller and may be replaced by the
		/// masterRowGetRelationName handler.
		/// </summary>
		public virtual string GetRelationName(int rowHandle, int relationIndex) {
			string name = DetailDataController.GetRelationName(rowHandle, relationIndex);
			MasterRowGetRelationNameEventHandler handler = (MasterRowGetRelationNameEventHandler)Events[masterRowGetRelationName];
			if(handler != null) {
				var e = new MasterRowGetRelationNameEventArgs(rowHandle, relationIndex, name);
				handler(this, e);
				name = e.RelationName;
			}
			return name;
		}
		/// <summary>
		/// Returns 0 without a detail controller and raises no event in that case. The controller's
		/// count is the same for every row, but the handler receives the row handle and can return
		/// a different count for each row.
		/// </summary>
		public virtual int GetRelationCount(int rowHandle) {
			if(DetailDataController == null) return 0;
			int result = DetailDataController.RelationCount;
			MasterRowGetRelationCountEventHandler handler = (MasterRowGetRelationCountEventHandler)Events[masterRowGetRelationCount];
			if(handler != null) {
				var e = new MasterRowGetRelationCountEventArgs(rowHandle, result);
				handler(this, e);
				result = e.RelationCount;
			}
			return result;
		}
		/// <summary>
		/// When a template exists, it creates an instance of its own kind and copies its settings
		/// and events into it. Otherwise a plain GridView on the same control receives this view's
		/// settings without events. The defaultView parameter returns the view that was actually
		/// copied, which is this view in the fallback case, and ApplyLevelDefaults relies on that.
		/// The copy runs inside BeginUpdate and ends with CancelUpdateCore, not EndUpdate.
		/// </summary>
		internal virtual BaseView CreateLevelDefault(int rowHandle, int relationIndex, ref BaseView defaultView, ref string levelName) {
			defaultView = GetLevelDefault(rowHandle, relationIndex, ref levelName);
			bool assign = true;
			BaseView newGV;
			if(defaultView != null) {
				newGV = defaultView.CreateInstanceCore();
			} else newGV = new GridView(this.GridControl);
			if(defaultView == null) {
				defaultView = this;
				assign = false;
			}
			newGV.BeginUpdate();
			try {
				defaultView.AssignTo(newGV, assign);
			} finally {
				newGV.CancelUpdateCore();
			}
			return newGV;
		}
		/// <summary>
		/// Links the new view to this parent, its detail info, level name and source view, then
		/// binds it to the detail list using the control's BindingContext.
		/// </summary>
		internal void ApplyLevelDefaults(BaseView newGV, BaseView defaultView, DetailInfo di, string levelName) {
			newGV.ParentView = this;
			newGV.ParentInfoCore = di;
			newGV.levelName = levelName;
			newGV.sourceView = defaultView;
			newGV.DataManager.SetDataSource(di.DetailList, null, GridControl.BindingContext, false);
			// When this view served as the template, the copied columns are discarded and
			// automatic column creation is turned off. The cast to GridView matches the plain
			// GridView that CreateLevelDefault creates in that case.
			if(defaultView == this) {
				GridView gv = newGV as GridView;
				gv.Columns.Clear();
				gv.ViewOptions &= ~ViewOptionsFlags.AutoCreateColumnMode;
			} else {
				GridView gv = newGV as GridView;
				if(gv != null) gv.InternalUpdateSorting();
			}
			// Any column view still without columns is populated from its newly bound detail list.
			if(newGV is ColumnView) {
				ColumnView cv = newGV as ColumnView;
				if(cv.Columns.Count == 0)
					cv.PopulateColumns();
			}			
		}
    }
}
