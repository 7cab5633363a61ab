/*
 * Handles the grid view's interactive state, layout and printing. Starting a column, row or
 * detail-row resize records the pointer position and enters a sizing state through SetState, and
 * that state machine closes editors, commits the current row and stops sizing or dragging as each
 * state is left. View-rectangle changes, style changes and loading visible rows all feed the
 * row-height helpers, which add up each row's cell, preview, group-footer and detail heights.
 * Column widths are spread over the panel in auto-width mode. Grouping and sorting go through the
 * DataController once it is ready, and are kept in the column's own fields until then. Public
 * events are stored in the shared Events list under per-event keys.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using DevExpress.Utils;
using System.ComponentModel;
using DevExpress.XtraGrid;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraPrinting;
using DevExpress.XtraGrid.Printing;
using DevExpress.Data;
using DevExpress.XtraGrid.Design;
using DevExpress.XtraGrid.Views.Printing;
using DevExpress.Data.Filtering;
using DevExpress.XtraGrid.Filter;
using DevExpress.XtraGrid.Columns.Serializing;
using DevExpress.XtraGrid.Controls;
using DevExpress.XtraEditors;
using DevExpress.XtraGrid.Views.Grid.ViewInfo;
using DevExpress.XtraGrid.Layout;
using DevExpress.Utils.Drawing;
using DevExpress.XtraGrid.Views.Base;
using DevExpress.Utils.Menu;
using DevExpress.XtraGrid.Views.Layout;
using DevExpress.XtraGrid.Scrolling;
using System.Collections.Generic;
using DevExpress.XtraGrid.Drawing;
using DevExpress.XtraEditors.Drawing;
using DevExpress.XtraGrid.Popup;
using DevExpress.XtraEditors.Repository;
using DevExpress.Utils.Frames;
using DevExpress.Utils.Paint;
using DevExpress.XtraGrid.Printing.Native;
using DevExpress.XtraGrid.Frames;

namespace DevExpress.XtraGrid.Views.Grid {
	#region Grid
	public partial class GridView : ColumnView {
		#region Property
		/// <summary>
		/// The getter is hard-coded, so it reports false for every instance.
		/// </summary>
		internal bool IsDoubleBuffer { get {return false;}}
		#endregion

		#region Resize

		/// <summary>
		/// Does nothing if the column cannot be resized. Any earlier sizer line is hidden before
		/// the start position is recorded. Start and current positions both begin at the pointer's
		/// X, so a zero drag means no width change. The column stays in reSizingObject until
		/// StopSizing clears it.
		/// </summary>
		internal void StartColumnSizing(GridColumn column, Point p) {
			if(!CanResizeColumn(column)) return;
			HideSizerLine();
			_currentSizerPos = _startSizerPos = p.X;
			SetState(GridState.ColumnSizing);
			ShowSizerLine();
			reSizingObject = column;
			Cursor.Current = Cursors.SizeWE;
		}

		/// <summary>
		/// This is the vertical counterpart of column sizing: it tracks the pointer's Y and stores
		/// the row handle, boxed, as the object being resized.
		/// </summary>
		internal void StartRowDetailSizing(int rowHandle, Point p) {
			if(!CanResizeDetailRow(rowHandle)) return;
			HideSizerLine();
			_currentSizerPos = _startSizerPos = p.Y;
			SetState(GridState.RowDetailSizing);
			reSizingObject = rowHandle;
			ShowSizerLine();
			Cursor.Current = Cursors.SizeNS;
		}

		/// <summary>
		/// Same sequence as detail sizing, but it checks CanResizeRow and enters
		/// GridState.RowSizing.
		/// </summary>
		internal void StartRowSizing(int rowHandle, Point p) {
			if(!CanResizeRow(rowHandle)) return;
			HideSizerLine();
			_currentSizerPos = _startSizerPos = p.Y;
			SetState(GridState.RowSizing);
			reSizingObject = rowHandle;
			ShowSizerLine();
			Cursor.Current = Cursors.SizeNS;
		}

		/// <summary>
		/// SetState calls this after leaving ColumnDragging, so the handler's drag is cancelled and
		/// the pressed header highlight is cleared.
		/// </summary>
		internal virtual void StopColumnDragging() {
			((GridHandler)Handler).DoCancelDragging();
			viewInfo.SelectionInfo.ClearPressedInfo();
		}

		/// <summary>
		/// Clears the resized column or row after the base class finishes, so a later sizing start
		/// never sees a stale target.
		/// </summary>
		protected override void StopSizing() {
			base.StopSizing();
			reSizingObject = null;
		}

		#endregion

		#region Sizing

		[Browsable(false)]
		public override Rectangle ViewRect { 
			get { return viewRect; } 
		}

		/// <summary>
		/// A negative width or height collapses the rectangle to Rectangle.Empty. If only the
		/// position changes, for example (0,0,200,100) to (10,0,200,100), the cached real view
		/// height is kept and child layout is suppressed. Resizing to 200x150 instead triggers a
		/// top-row recheck.
		/// </summary>
		protected override void SetViewRect(Rectangle newValue) {
			if(ViewRect == newValue) return;
			if(newValue.Width < 0 || newValue.Height < 0) newValue = Rectangle.Empty;
			if(viewRect != newValue) {
				bool shouldRecalcTop = true;
				int stopHeight = -1;
				if(newValue.Width == viewRect.Width && newValue.Height == viewRect.Height) {
					stopHeight = calculatedRealViewHeight;
					shouldRecalcTop = false;
				}
				// For an empty rectangle the scroll area is emptied too. Storing -1 clears the
				// cached real view height, so it is worked out again.
				if(newValue.IsEmpty) {
					ScrollInfo.ClientRect = newValue;
					stopHeight = -1;
					shouldRecalcTop = false;
				}
				// The counter goes up here and down in the finally block, so it stays balanced
				// even if LayoutChanged throws.
				if(!shouldRecalcTop) stopChildLayout++;
				try {
					viewRect = newValue;
					LayoutChanged();
				}
				finally {
					if(!shouldRecalcTop) {
						stopChildLayout--;
						calculatedRealViewHeight = stopHeight;
					}
				}
				// Only a real size change on a visible view re-clamps the top row, because the new
				// height can hold a different number of rows.
				if(shouldRecalcTop && IsVisible) {
					InternalSetTopRowIndex(CheckTopRowIndex(TopRowIndex));
				}
			}
		}
		#endregion
		#region properties
		protected override BaseViewPainter Painter { get {return gridPainter;}}
		protected override BaseViewHandler Handler { get {return gridHandler;}}
		/// <summary>
		/// Each read builds a new UserControl hosting a GridViewPrinting frame. AutoApply is off
		/// and the host is sized to the frame's UserControlSize.
		/// </summary>
		protected override System.Windows.Forms.UserControl PrintDesigner { 
			get {
				UserControl printDesigner = new UserControl();
				GridViewPrinting previewOptions = new GridViewPrinting();
				previewOptions.InitFrame(new XtraFrameGridInit("GridView", false, GridControl, this, "GridView", new Bitmap(16, 16)));
				previewOptions.AutoApply = false;
				previewOptions.Dock = DockStyle.Fill;
				printDesigner.Controls.Add(previewOptions);
				printDesigner.Visible = true;
				printDesigner.Dock = DockStyle.Fill;
				printDesigner.Size = previewOptions.UserControlSize;
				return printDesigner;
			} 
		}

		protected override bool IsSupportPrinting { get { return true; } }
		#endregion
		#region custom draw
		/// <summary>
		/// Each event's add and remove go through the component's Events list, keyed by a field
		/// with the matching name, so handlers are stored only while subscribed.
		/// </summary>
		[Category("CustomDraw")]
		public event CustomDrawEventHandler CustomDrawGroupPanel {
			add { Events.AddHandler(customDrawGroupPanel, value); }
			remove { Events.RemoveHandler(customDrawGroupPanel, value); }
		}
		[Category("CustomDraw")]
		public event ColumnHeaderCustomDrawEventHandler CustomDrawColumnHeader {
			add { Events.AddHandler(customDrawColumnHeader, value); }
			remove { Events.RemoveHandler(customDrawColumnHeader, value); }
		}
		[Category("CustomDraw")]
		public event RowIndicatorCustomDrawEventHandler CustomDrawRowIndicator {
			add { Events.AddHandler(customDrawRowIndicator, value); }
			remove { Events.RemoveHandler(customDrawRowIndicator, value); }
		}
		[Category("CustomDraw")]
		public event RowCellCustomDrawEventHandler CustomDrawCell {
			add { Events.AddHandler(customDrawCell, value); }
			remove { Events.RemoveHandler(customDrawCell, value); }
		}
		[Category("CustomDraw")]
		public event RowCellCustomDrawEventHandler CustomDrawRowFooterCell {
			add { Events.AddHandler(customDrawRowFooterCell, value); }
			remove { Events.RemoveHandler(customDrawRowFooterCell, value); }
		}
		[Category("CustomDraw")]
		public event RowCellCustomDrawEventHandler CustomDrawFooterCell {
			add { Events.AddHandler(customDrawFooterCell, value); }
			remove { Events.RemoveHandler(customDrawFooterCell, value); }
		}
		[Category("CustomDraw")]
		public event RowCustomDrawEventHandler CustomDrawRowPreview {
			add { Events.AddHandler(customDrawRowPreview, value); }
			remove { Events.RemoveHandler(customDrawRowPreview, value); }
		}
		[Category("CustomDraw")]
		public event RowCustomDrawEventHandler CustomDrawGroupRow {
			add { Events.AddHandler(customDrawGroupRow, value); }
			remove { Events.RemoveHandler(customDrawGroupRow, value); }
		}
		[Category("CustomDraw")]
		public event RowCustomDrawEventHandler CustomDrawRowFooter {
			add { Events.AddHandler(customDrawRowFooter, value); }
			remove { Events.RemoveHandler(customDrawRowFooter, value); }
		}
		[Category("CustomDraw")]
		public event RowCustomDrawEventHandler CustomDrawFooter {
			add { Events.AddHandler(customDrawFooter, value); }
			remove { Events.RemoveHandler(customDrawFooter, value); }
		}
		#endregion
		#region Styles
		/// <summary>
		/// Appearance events use the same keyed Events storage as the custom-draw events.
		/// </summary>
		[Category("Appearance")]
		public event GroupLevelStyleEventHandler GroupLevelStyle {
			add { Events.AddHandler(groupLevelStyle, value); }
			remove { Events.RemoveHandler(groupLevelStyle, value); }
		}
		[Category("Appearance")]
		public event RowCellStyleEventHandler RowCellStyle {
			add { Events.AddHandler(rowCellStyle, value); }
			remove { Events.RemoveHandler(rowCellStyle, value); }
		}
		#endregion
		#region MasterDetail
		/// <summary>
		/// Master-detail events are stored by key in the same way; the expanding and collapsing
		/// pair share the MasterRowCanExpandEventHandler signature.
		/// </summary>
		[Category("MasterDetail")]
		public event MasterRowEmptyEventHandler MasterRowEmpty {
			add { Events.AddHandler(masterRowEmpty, value); }
			remove { Events.RemoveHandler(masterRowEmpty, value); }
		}
		[Category("MasterDetail")]
		public event MasterRowCanExpandEventHandler MasterRowExpanding {
			add { Events.AddHandler(masterRowOnExpanding, value); }
			remove { Events.RemoveHandler(masterRowOnExpanding, value); }
		}
		[Category("MasterDetail")]
		public event CustomMasterRowEventHandler MasterRowExpanded {
			add { Events.AddHandler(masterRowOnExpanded, value); }
			remove { Events.RemoveHandler(masterRowOnExpanded, value); }
		}
		[Category("MasterDetail")]
		public event MasterRowCanExpandEventHandler MasterRowCollapsing {
			add { Events.AddHandler(masterRowOnCollapsing, value); }
			remove { Events.RemoveHandler(masterRowOnCollapsing, value); }
		}
		[Category("MasterDetail")]
		public event CustomMasterRowEventHandler MasterRowCollapsed {
			add { Events.AddHandler(masterRowOnCollapsed, value); }
			remove { Events.RemoveHandler(masterRowOnCollapsed, value); }
		}
		[Category("MasterDetail")]
		public event MasterRowGetLevelDefaultViewEventHandler MasterRowGetLevelDefaultView {
			add { Events.AddHandler(masterRowGetLevelDefaultView, value); }
			remove { Events.RemoveHandler(masterRowGetLevelDefaultView, value); }
		}
		[Category("MasterDetail")]
		public event MasterRowGetChildListEventHandler MasterRowGetChildList {
			add { Events.AddHandler(masterRowGetChildList, value); }
			remove { Events.RemoveHandler(masterRowGetChildList, value); }
		}
		[Category("MasterDetail")]
		public event MasterRowGetRelationNameEventHandler MasterRowGetRelationName {
			add { Events.AddHandler(masterRowGetRelationName, value); }
			remove { Events.RemoveHandler(masterRowGetRelationName, value); }
		}
		#endregion
		#region internal methods
		/// <summary>
		/// Registers every name in defaultStyleNames in order, passing refresh through to AddStyle.
		/// </summary>
		internal virtual void RegisterDefaultStyles(bool refresh) {
			for(int i = 0; i < defaultStyleNames.Length; i++) {
				AddStyle(defaultStyleNames[i], refresh);
			}
		}
		/// <summary>
		/// An expanded group row never shows its own footer. A collapsed group row shows one only
		/// when GroupFooterShowMode is VisibleAlways. A data row shows one only when it is last
		/// before a group row or at the end of the list. In each case at least one visible column
		/// must have a footer cell.
		/// </summary>
		internal virtual bool IsShowCurrentRowFooter(int rowVisibleIndex) {
			if(!IsShowRowFooters()) return false;
			int rowHandle = GetVisibleRowHandle(rowVisibleIndex);
			bool isGroupRow = IsGroupRow(rowHandle);
			bool isExpanded = GetRowExpanded(rowHandle);
			if(isGroupRow) {
				if(isExpanded)
					return false;
				if(!isExpanded && GroupFooterShowMode != GroupFooterShowMode.VisibleAlways)
					return false;
				if(IsExistAnyRowFooterCell(rowHandle))
					return true;
				return false;
			}
			int nextRowHandle = GetVisibleRowHandle(GetNextVisibleRow(rowVisibleIndex));
			if(nextRowHandle == InvalidRowHandle || IsGroupRow(nextRowHandle)){
				if(IsExistAnyRowFooterCell(rowHandle)) return true;
			}
			return false;
		}
		/// <summary>
		/// Columns with VisibleIndex -1 are skipped, and the loop stops at the first column that
		/// reports a footer cell.
		/// </summary>
		internal virtual bool IsExistAnyRowFooterCell(int rowHandle) {
			foreach(GridColumn col in Columns) {
				if(col.VisibleIndex == -1) continue;
				if(IsShowRowFooterCell(rowHandle, col)) return true;
			}
			return false;
		}
		/// <summary>
		/// Counts how many group footers follow a row by comparing its level with the next row's.
		/// Each skip counter counts the levels above that row that are not listed in
		/// GroupLevelHideFooters. Example: a data row at level 3 followed by a group row at level
		/// 1, with no hidden levels, gives 3 - 1 = 2 footers; if level 1 is hidden, it gives 2 - 1
		/// = 1.
		/// </summary>
		internal virtual int GetRowFooterCount(int rowHandle, int nextRowHandle, bool isExpanded) {
			int footerRows = 0;
			bool isGroupRow = IsGroupRow(rowHandle);
			// With no next row the next level is taken as 0, so the last row closes every
			// enclosing group.
			int nextLevel = nextRowHandle == InvalidRowHandle ? 0 : GetRowLevel(nextRowHandle);
			int thisLevel = GetRowLevel(rowHandle);
			int skipThisLevels = 0;
			int skipNextLevels = 0;
			for(int i = 0; i < thisLevel; i++) {
				if(!GroupLevelHideFooters.Contains(i)) skipThisLevels++;
			}
			for(int i = 0; i < nextLevel; i++) {
				if(!GroupLevelHideFooters.Contains(i)) skipNextLevels++;
			}
			if(isGroupRow) {
				if(isExpanded) return 0;
				// A collapsed group row gets its own footer only under VisibleAlways and when its
				// level is not hidden. Closing footers for outer levels are added only when the
				// next row is at a shallower level.
				footerRows = (GroupFooterShowMode == GroupFooterShowMode.VisibleAlways && (!GroupLevelHideFooters.Contains(thisLevel)) ? 1 : 0);
				if(nextLevel >= thisLevel) return footerRows;
				footerRows += (skipThisLevels - skipNextLevels);
			} else {
				// A data row followed by another data row has footerRows still at 0 and gets no
				// footers.
				if(nextRowHandle == InvalidRowHandle || IsGroupRow(nextRowHandle)) {
					if(nextLevel >= thisLevel) return 0;
					footerRows = skipThisLevels - skipNextLevels;
				}
			}
			// The counted footers are dropped if no visible column has a footer cell for this row.
			if(footerRows > 0 && !IsExistAnyRowFooterCell(rowHandle))
				footerRows = 0;
			return footerRows;
		}
		/// <summary>
		/// Returns 0 when row footers are off. Otherwise it resolves the handles of this row and
		/// the next visible row and passes them to the overload above.
		/// </summary>
		internal virtual int GetRowFooterCount(int rowVisibleIndex) {
			if(!IsShowRowFooters()) return 0;
			int rowHandle = GetVisibleRowHandle(rowVisibleIndex);
			bool isExpanded = GetRowExpanded(rowHandle);
			int nextRowHandle = GetVisibleRowHandle(GetNextVisibleRow(rowVisibleIndex));
			return GetRowFooterCount(rowHandle, nextRowHandle, isExpanded);
		}
		/// <summary>
		/// A stored GroupFooterRowHeight of 0 means it has not been worked out yet, so the height
		/// is calculated on each call without being cached here.
		/// </summary>
		internal virtual int GetRowFooterHeight() {
			if(ViewInfo == null) return 0;
			if(ViewInfo.GroupFooterRowHeight == 0) return ViewInfo.CalcGroupFooterHeight(this);
			return ViewInfo.GroupFooterRowHeight;
		}
		/// <summary>
		/// Multiplies the footer count by the single footer height; for example 2 footers of 18
		/// pixels add 36.
		/// </summary>
		internal virtual int GetTotalFooterRowHeight(int rowVisibleIndex) {
			int footer = GetRowFooterCount(rowVisibleIndex);
			if(footer == 0) return 0;
			return GetRowFooterHeight() * footer;
		}
		/// <summary>
		/// The width is measured only when there is a detail area, so a collapsed or non-master row
		/// returns Size(0, 0).
		/// </summary>
		internal virtual Size GetDetailRowSize(int rowHandle) {
			Size size = new Size(0, GetDetailRowHeight(rowHandle));
			if(size.Height > 0) size.Width = GetDetailRowWidth(rowHandle);
			return size;
		}
		/// <summary>
		/// Here we should return additional rowHeight fore detail area in graphic context of _grid_ (not MasterView or DetailView)
		/// </summary>
		internal virtual int GetDetailRowHeight(int rowHandle) {
			// Only an expanded master row adds height. A detail view is measured at its own width,
			// or at the detail row width when its width is still 0, with DetailHeight as the
			// requested height. Without a detail view, this view's DetailHeight is used.
			int extraHeight = 0;
			if(IsMasterRow(rowHandle) && GetMasterRowExpanded(rowHandle)) {
				BaseView view = GetDetailView(rowHandle);
				if(view != null) {
					Rectangle rect = new Rectangle(0, 0, view.ViewRect.Width, view.DetailHeight);
					if(rect.Width == 0) rect.Width = GetDetailRowWidth(rowHandle);
					extraHeight += view.CalcRealViewHeightCore(rect);
				}
				else
					extraHeight += DetailHeight;
			}
			return extraHeight;
		}
		/// <summary>
		/// Adds the cell, preview, group-footer and detail heights. LoadVisibleRows uses this total
		/// to decide how many rows fit.
		/// </summary>
		internal int GetTotalRowHeight(Graphics g, int rowVisibleIndex) {
			int rowHandle = GetVisibleRowHandle(rowVisibleIndex);
			return GetRowHeight(g, rowHandle) + GetRowPreviewHeight(rowHandle) + GetTotalFooterRowHeight(rowVisibleIndex) + GetDetailRowHeight(rowHandle);
		}
		internal virtual int GetVisibleRowLevel(int rowVisibleIndex) {
			return GetRowLevel(DataController.GetVisibleRowHandle(rowVisibleIndex));
		}
		/// <summary>
		/// Measures the sample text "Wg" in the fonts of the Row, EvenRow and OddRow styles with a
		/// layout width of 100. The first non-null style is always taken, and later ones replace it
		/// only when strictly wider. Returns null if none of the three styles exists.
		/// </summary>
		internal virtual DevExpress.Utils.ViewStyle GetWidestRowStyle() {
			string[] names = new string[] {"Row", "EvenRow", "OddRow"};
			ViewStyle st = null;
			// The Graphics object comes from the grid control and is disposed when the loop ends.
			using(Graphics gr = GridControl.CreateGraphics()) {
				int maxWidth = 0;
				for(int i = 0; i < names.Length; i++) {
					ViewStyle opInfo = GetStyleByViewName(names[i]);
					if(opInfo != null) {
						int width = Convert.ToInt32(gr.MeasureString("Wg", opInfo.Font, 100).Width);
						if((width > maxWidth) || (st == null)) {
							st = opInfo;
							maxWidth = width;
						}
					} 
				}
			}
			return st;
		}
		/// <summary>
		/// Ignored while InternalFocusLock is non-zero. The focused row is repainted, and so are
		/// all rows when multi-select has a selection, because selection colours depend on focus.
		/// </summary>
		protected override void OnGotFocus() {
			if(InternalFocusLock != 0) return;
			base.OnGotFocus();
			InvalidateRow(FocusedRowHandle);
			if(IsMultiSelect && SelectedRowsCount > 0) InvalidateRows();
		}
		/// <summary>
		/// Mirrors OnGotFocus: it honours the same lock and repaints the same rows.
		/// </summary>
		protected override void OnLostFocus() {
			if(InternalFocusLock != 0) return;
			base.OnLostFocus();
			InvalidateRow(FocusedRowHandle);
			if(IsMultiSelect && SelectedRowsCount > 0) InvalidateRows();
		}
		internal void HideDetailTip() {
			detailTip.HideTip();
		}
		/// <summary>
		/// Leaves the tip alone when it already belongs to the hovered row. Otherwise it hides the
		/// tip and clears its row, so a row whose only relation is already expanded ends up with no
		/// tip.
		/// </summary>
		internal void ShowDetailTip(GridHitInfo hi) {
			if(!IsBehaviorOption(BehaviorOptionsFlags.EnableDetailToolTip) || DetailDataController == null || GetRelationCount(hi.RowHandle) < 1) return;
			if(detailTip.RowHandle == hi.RowHandle) return;
			HideDetailTip();
			detailTip.RowHandle = -1;
			if(GetRelationCount(hi.RowHandle) == 1 && GetMasterRowExpanded(hi.RowHandle)) return;
			GridCellInfo cell = ViewInfo.GetGridCellInfo(hi.RowHandle, hi.Column.AbsoluteIndex);
			ViewStyle tipStyle = GetStyleByViewName("DetailTip");
			detailTip.RowHandle = hi.RowHandle;
			// The tip is anchored at the cell's value left edge and the cell's top, and uses the
			// DetailTip style's font and colours.
			detailTip.Location = new Point(cell.CellValueRect.Left, cell.CellRect.Top);
			detailTip.Font = tipStyle.Font;
			detailTip.ForeColor = tipStyle.ForeColor;
			detailTip.BackColor = tipStyle.BackColor;
			detailTip.Size = detailTip.CalcSize();
			if(!detailTip.CanShowTip) return;
			// A tip past the client's right edge is narrowed. For example, a width of 80 that
			// overflows by 75 leaves 5, which is under the 10-pixel minimum, so the tip is hidden.
			if(detailTip.Right > ViewInfo.ViewRects.Client.Right) {
				int tipWidth = detailTip.Size.Width - (detailTip.Right - ViewInfo.ViewRects.Client.Right);
				if(tipWidth < 10) {
					HideDetailTip();
					return;
				}
				detailTip.Size = new Size(tipWidth, detailTip.Size.Height);
			}
			// Overflow at the bottom is not trimmed; the tip is hidden instead.
			if(detailTip.Bottom > ViewInfo.ViewRects.Client.Bottom) {
				HideDetailTip();
				return;
			}
			// The tip is added to the grid's controls only the first time it is shown.
			if(GridControl.Controls.GetChildIndex(detailTip, false) == -1) GridControl.Controls.Add(detailTip);
			detailTip.ShowTip();
		}
		/// <summary>
		/// Clamps the index to the range 0 to RowCount - 1; with no rows it becomes -1 and then 0.
		/// The editor is closed before the top row moves, and DoTopRowIndexChanged runs only when
		/// the index really changes.
		/// </summary>
		internal virtual void InternalSetTopRowIndex(int newTopRowIndex) {
			if(newTopRowIndex >= RowCount) newTopRowIndex = RowCount - 1;
			if(newTopRowIndex < 0) newTopRowIndex = 0;
			if(newTopRowIndex == TopRowIndex) return;
			CloseEditor();
			topRowIndex = newTopRowIndex;
			DoTopRowIndexChanged();
		}
		/// <summary>
		/// Tests the StyleEnabled bit of the named style's options.
		/// </summary>
		internal bool IsUseStyle(string styleName) {
			return ( GetStyleByViewName(styleName).Options & DevExpress.Utils.StyleOptions.StyleEnabled) != 0;
		}

		/// <summary>
		/// Starting at topRowIndex, adds rows while the height gathered so far is below the rows
		/// area. The last row can therefore run past the bottom: with an area of 100 and rows of
		/// 30, four rows totalling 120 are taken. With calcOnly set, rows are only counted;
		/// otherwise a new row list replaces visibleRows, and the old and new lists are passed to
		/// DoUnloadRows.
		/// </summary>
		int LoadVisibleRows(Graphics g, GridViewInfo viewInfo, int topRowIndex, bool calcOnly, out int resultRowsHeight) {
			int maxHeight = viewInfo.ViewRects.Rows.Height; 
			int resultRows = 0;
			resultRowsHeight = 0;
			GridRows oldRows = visibleRows;
			if(!calcOnly) visibleRows = new GridRows();
			// A starting index with no visible row handle makes the loop stop at once and return
			// 0.
			if(GetVisibleRowHandle(topRowIndex) == InvalidRowHandle) 
				topRowIndex = InvalidRowHandle;
			while(topRowIndex != InvalidRowHandle && resultRowsHeight < maxHeight) {
				int height = GetTotalRowHeight(g, topRowIndex);
				if(!calcOnly) visibleRows.Add(GetVisibleRowHandle(topRowIndex), topRowIndex, GetVisibleRowLevel(topRowIndex)); 
				resultRows++;
				resultRowsHeight += height;
				topRowIndex = GetNextVisibleRow(topRowIndex);
			}
			if(!calcOnly) DoUnloadRows(oldRows, visibleRows);
			return resultRows;
		}

		/// <summary>
		/// Relayouts and re-clamps the top row when the sender is null, is one of this view's
		/// styles by name, or has no StyleCreator. The base handler always runs afterwards.
		/// </summary>
		protected override void OnStyleChanged(object sender, EventArgs e) {
			ViewStyle st = (ViewStyle)sender;
			if(st == null || ViewStyles.ContainsValue(st.StyleName) || st.StyleCreator == null) {
				LayoutChanged();
				InternalSetTopRowIndex(CheckTopRowIndex(TopRowIndex));
			}
			base.OnStyleChanged(sender, e);
		}

		/// <summary>
		/// Uses the current column panel width and the view's auto-width setting.
		/// </summary>
		protected virtual void RecalcColumnWidthes(int startColumn) {
			RecalcColumnWidthes(startColumn, viewInfo.ViewRects.ColumnPanelWidth, IsAutoWidth);
		}

		/// <summary>
		/// The first pass copies Width into visible width when auto width is off. It also adds up
		/// fixed-width and flexible widths for columns from startColumn on, or for all columns when
		/// it is -1. Auto width gives each column but the last its share of the free width, raised
		/// to its minimum and cut until the total fits, and the last column takes the remainder.
		/// Example: a width of 300 and flexible columns of 100, 100 and 200 give 75, 75 and 150.
		/// </summary>
		internal virtual void RecalcColumnWidthes(int startColumn, int visibleWidth, bool isAutoWidth) {
			int columnPanelWidth = 0;
			int vc = VisibleColumns.Count;
			int totalWidth = 0;
			int totalVW = 0, fixedWidths = 0;
			for(int i = 0; i < vc; i++) {
				GridColumn col = GetVisibleColumn(i);
				if(!isAutoWidth) { col.visibleWidth = col.Width; totalVW += col.VisibleWidth; }
				if(startColumn == -1 || i >= startColumn) {
					if(col.IsOption(ColumnOptions.FixedWidth)) fixedWidths += col.Width;
					else totalWidth += col.Width;
				}
			}
			int cw = visibleWidth;
			visibleWidth -= fixedWidths;
			if(isAutoWidth) {
				// Forcing the flexible total to 1 avoids dividing by zero when every width counted
				// is fixed or zero.
				if(totalWidth == 0) totalWidth = 1;
				for(int i = 0; i < vc; i++) {
					int w = visibleWidth;
					if(w < 0) w = 1;
					GridColumn col = GetVisibleColumn(i);
					int minWidth = GetColumnMinWidth(col);
					int colWidth;
					if(i == vc - 1) {
						colWidth = cw - totalVW;
					} else {
						int k = col.Width;
						if(startColumn == -1)
							colWidth = (w * k) / totalWidth;
						else
							colWidth = ((w - columnPanelWidth) * k) / totalWidth;
						if(colWidth < minWidth) colWidth = minWidth;
						while(colWidth + totalVW > cw) colWidth--;
					}
					if(col.IsOption(ColumnOptions.FixedWidth)) colWidth = col.Width;
					// Columns before startColumn keep their current visible width. That width is
					// added to columnPanelWidth and taken off the space shared among the later
					// columns.
					if(startColumn != -1 && i < startColumn && !col.IsOption(ColumnOptions.FixedWidth)) {
						colWidth = col.VisibleWidth;
						columnPanelWidth += colWidth;
					}
					col.visibleWidth = colWidth;
					totalVW += colWidth;
				}
			}
		}

		/// <summary>
		/// Only in auto-width mode, copies each column's worked-out visible width back into its
		/// stored width, raised to the column's minimum width.
		/// </summary>
		internal virtual void RecalcRealColumnWidthes() {
			if(!IsAutoWidth) return;
			int vc = VisibleColumns.Count;
			for(int i = 0; i < vc; i++) {
				GridColumn col = GetVisibleColumn(i);
				int minWidth = GetColumnMinWidth(col);
				col.width = col.VisibleWidth;
				if(col.width < minWidth) col.width = minWidth;
			}
		}
		#endregion
		/// <summary>
		/// Takes the horizontal and vertical scroll bars out of the grid control's child controls.
		/// </summary>
		protected override void RemoveFromGridControl() {
			GridControl.Controls.Remove(ScrollInfo.HScroll);
			GridControl.Controls.Remove(ScrollInfo.VScroll);
		}
		#region Sorting
		/// <summary>
		/// Negative indexes mean ungroup (-1). Grouping needs CanGroupColumn, but ungrouping is
		/// always allowed. Update and sort brackets are closed in finally blocks even if grouping
		/// throws.
		/// </summary>
		protected override void SetColumnGroupIndex(GridColumn column, int newValue) {
			if(newValue < 0) newValue = -1;
			if(column.GroupIndex == newValue) return;
			if(newValue > -1 && !CanGroupColumn(column)) return;
			BeginUpdate();
			try {
				ColumnSortOrder oldOrder = column.SortOrder;
				int oldIndex = column.GroupIndex;
				BeginSort();
				try {
					// When the data controller is ready, the index is read back after grouping
					// because the controller decides the final position. Before that, the
					// requested value is stored as it is.
					if(DataController.IsReady) {
						DataController.GroupByColumn(column.ColumnHandle, newValue);
						column.groupIndex = GetColumnGroupIndex(column);
					}
					else
						column.groupIndex = newValue;
					if(oldIndex != column.GroupIndex) {
						// Grouping records whether the column was sorted beforehand and hides it
						// unless grouped columns are shown. Ungrouping clears the sort only when
						// the column had not been sorted before it was grouped.
						if(newValue > -1) {
							column.sortedBeforeGrouping = oldOrder != ColumnSortOrder.None;
							if(!IsShowGroupedColumns) SetColumnVisibleIndex(column, -1);
						}
						else {
							if(!column.sortedBeforeGrouping) column.SortOrder = ColumnSortOrder.None;
						}
						UpdateColumnsCustomization();
					}
				}
				finally {
					EndSort();
				}
			}
			finally {
				EndUpdate();
			}
		}

		/// <summary>
		/// Returns -1 for a null column. Until the data controller is ready, the stored sortIndex
		/// is returned instead of the controller's value.
		/// </summary>
		protected override int GetColumnSortIndex(GridColumn column) {
			if(column == null) return -1;
			if(!DataController.IsReady) return column.sortIndex;
			return DataController.GetSortIndexByColumnHandle(column.ColumnHandle);
		}

		/// <summary>
		/// Before the data controller is ready, the order is only stored. Afterwards, an unchanged
		/// order or an invalid column handle does nothing. Otherwise the data is sorted, the stored
		/// order is replaced with GetColumnSortOrder's result, and the layout is rebuilt.
		/// </summary>
		protected override void SetColumnSortOrder(GridColumn column, ColumnSortOrder newValue) {
			if(!DataController.IsReady) {
				column.sortOrder = newValue;
				return;
			}
			if(newValue == column.SortOrder) return;
			if(DataController.IsValidColumnHandle(column.ColumnHandle)) {
				DataController.SortByColumn(column.ColumnHandle, newValue);
				column.sortOrder = newValue;
				column.sortOrder = GetColumnSortOrder(column);
				LayoutChanged();
			}
		}
		/// <summary>
		/// The customization list is refreshed after every visible-index change, including the
		/// hiding done during grouping.
		/// </summary>
		protected override void SetColumnVisibleIndex(GridColumn column, int newValue) {
			base.SetColumnVisibleIndex(column, newValue);
			UpdateColumnsCustomization();
		}
		#endregion Sorting
	
		/// <summary>
		/// False only when the single-focus style is on and this view is not the focused view.
		/// </summary>
		internal bool CanDrawFocused { get { bool res = IsSingleFocusStyle ? !IsFocusedView : false; return !res; } }
		protected override bool IsAutoCollapseDetail { get { return IsBehaviorOption(BehaviorOptionsFlags.AutoZoomDetail); } }
		protected override bool IsAllowZoomDetail { get { return IsBehaviorOption(BehaviorOptionsFlags.AllowZoomDetail); } }

        #region state
		[Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public virtual GridState State {
			get{ return state;}
		}

		/// <summary>
		/// Setting the current state again does nothing. Leaving a sizing state stops sizing, and
		/// leaving Editing closes the editor. If _allowCloseEditor is false, the view stays in
		/// Editing. Leaving Normal for any state except Editing first requires UpdateCurrentRow to
		/// succeed, otherwise nothing changes.
		/// </summary>
		internal virtual void SetState(GridState value) {
			if(State == value) return;
			HideFilterPopup(null);
			GridState oldState = state;
			if(state == GridState.ColumnSizing || state == GridState.RowDetailSizing) StopSizing();
			if(state == GridState.Editing) CloseEditor();
			if(state == GridState.Editing && !_allowCloseEditor) return;
			if(oldState == GridState.Normal && value != GridState.Editing) {
				if(!UpdateCurrentRow()) return;
			}
			state = value;
			// Pressed-element info is cleared on return to Normal, and column dragging is stopped
			// only after the new state has been stored.
			if(state == GridState.Normal) viewInfo.SelectionInfo.ClearPressedInfo();
			if(oldState == GridState.ColumnDragging) StopColumnDragging();
		}

		internal virtual GridViewInfo ViewInfo { get{ return viewInfo;}}
		protected override BaseViewInfo BaseViewInfo { get { return ViewInfo; }}
		#endregion
		#region	isNeeded
		/// <summary>
		/// Always and Never decide directly. Otherwise a bar is needed only when ViewInfo is ready
		/// and the total column width is greater than the column panel width.
		/// </summary>
		internal bool IsNeededHScrollBar {
			get {
				if(HorzScrollVisibility == ScrollVisibility.Always) return true;
				if(HorzScrollVisibility == ScrollVisibility.Never) return false;
				if(!ViewInfo.IsReady) return false;
				if(ViewInfo.ViewRects.ColumnTotalWidth > ViewInfo.ViewRects.ColumnPanelWidth) {
					return true;
				}
				return false;
			}
		}
		/// <summary>
		/// Always and Never decide directly. Otherwise a bar is needed when rows exist beyond those
		/// loaded, or when the loaded rows run past the rows area, as LoadVisibleRows allows for
		/// the last row.
		/// </summary>
		internal bool IsNeededVScrollBar {
			get {
				if(VertScrollVisibility == ScrollVisibility.Always) return true;
				if(VertScrollVisibility == ScrollVisibility.Never) return false;
				return RowCount > visibleRows.Count || (viewInfo.ViewRects.RowsTotalHeight > viewInfo.ViewRects.Rows.Height);
			}
		}
		#endregion

		/// <summary>
		/// Visible means the rectangle is not empty and its right and bottom edges lie past zero,
		/// so some part is on screen.
		/// </summary>
		public override bool IsVisible{ get { return !ViewRect.IsEmpty && ViewRect.Right > 0 && ViewRect.Bottom > 0; } }
		internal DevExpress.XtraGrid.Scrolling.ScrollInfo ScrollInfo { get { return scrollInfo; }}

		protected override bool NeedReLayout {  get { return true; } }
		/// <summary>
		/// A visibility change only updates the scroll bars' visibility.
		/// </summary>
		protected override void OnVisibleChanged() {
			ScrollInfo.UpdateVisiblity();
		}
		#region miscelleaneous
		internal GridRows VisibleRows{ get{ return visibleRows;}}
		/// <summary>
		/// The DetailHeader area creates a new print info, and the Detail and DetailFooter areas
		/// reuse it. If none exists, nothing is printed, and any other area name is ignored.
		/// </summary>
		protected override void CreatePrintArea(IPrintingSystem ps, string areaName, IBrickGraphics graph) {
			if(areaName == "DetailHeader") CreatePrintInfo(ps, graph);
			if(printInfo == null) return;
			if(areaName == "DetailHeader") printInfo.PrintHeader(graph);
			else
				if(areaName == "Detail") printInfo.PrintRows(graph);
				else
					if(areaName == "DetailFooter") printInfo.PrintFooter(graph);
		}
		/// <summary>
		/// Builds print arguments from this view, the printing system, the brick graphics and the
		/// grid control's printIndent, with 0 as the last argument.
		/// </summary>
		protected virtual void CreatePrintInfo(IPrintingSystem ps, IBrickGraphics graph) {
			printInfo = new GridViewPrintInfo(new PrintInfoArgs(this, ps, graph, GridControl.printIndent, 0));
		}
		#endregion
	}
	#endregion
}
