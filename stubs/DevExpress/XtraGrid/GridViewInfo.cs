// Stand-in, written for this project: the layout of a GridView (GridViewInfo) and its pressed and
// hot-tracked state (GridSelectionInfo), written from how GridView, GridPainter, GridHandler and
// CustomizationForm use them. GridView loads the visible rows; this class places the group panel,
// column headers, rows, cells, lines, footers and filter panel in the view's rectangle, answers hit
// tests and finds the laid-out parts again. Not the vendor's code.
using System;
using System.Collections;
using System.Drawing;
using System.Windows.Forms;
using DevExpress.Utils;
using DevExpress.XtraEditors.Persistent;
using DevExpress.XtraEditors.Repository;
using DevExpress.XtraEditors.ViewInfo;
using DevExpress.XtraGrid.Columns;

namespace DevExpress.XtraGrid.Views.Grid.ViewInfo {
	// One filled indent area at the left of a row.
	public class IndentInfo {
		public Rectangle Bounds;
		public ViewStyle Style;
		public IndentInfo(Rectangle bounds, ViewStyle style) {
			Bounds = bounds;
			Style = style;
		}
	}

	// What is pressed or under the mouse in a view; the painter draws those parts accordingly.
	public class GridSelectionInfo {
		GridView view;
		public GridColumn PressedColumn, PressedColumnInGroup, PressedColumnFilter;
		public GridColumn HotTrackedColumn, HotTrackedColumnFilterButton;
		public bool HotTrackedColumnFilterButtonInGroup;
		public bool PressedFilterCloseButton;
		GridHitInfo pressedInfo = new GridHitInfo(), hotTrackInfo = new GridHitInfo();
		public GridSelectionInfo(GridView view) { this.view = view; }
		public GridHitInfo PressedInfo { get { return pressedInfo; } }
		public GridHitInfo HotTrackInfo { get { return hotTrackInfo; } }
		public bool IsPressed(GridHitTest hitTest) { return pressedInfo.IsValid && pressedInfo.HitTest == hitTest; }
		public bool IsHotTrack(GridHitTest hitTest) { return hotTrackInfo.IsValid && hotTrackInfo.HitTest == hitTest; }
		// Records the part pressed under the mouse.
		public void SetPressedInfo(GridHitInfo hit) {
			ClearPressedInfo();
			if(hit == null) return;
			pressedInfo = hit;
			switch(hit.HitTest) {
				case GridHitTest.Column: PressedColumn = hit.Column; break;
				case GridHitTest.GroupPanelColumn: PressedColumnInGroup = hit.Column; break;
				case GridHitTest.ColumnFilterButton:
				case GridHitTest.GroupPanelColumnFilterButton: PressedColumnFilter = hit.Column; break;
				case GridHitTest.FilterCloseButton: PressedFilterCloseButton = true; break;
			}
			view.InvalidateHitObject(hit);
		}
		public void ClearPressedInfo() {
			GridHitInfo old = pressedInfo;
			pressedInfo = new GridHitInfo();
			PressedColumn = PressedColumnInGroup = PressedColumnFilter = null;
			PressedFilterCloseButton = false;
			if(old.IsValid) view.InvalidateHitObject(old);
		}
		// Records the part under the mouse; the old part and the new one are repainted.
		public void SetHotTrackInfo(GridHitInfo hit) {
			GridHitInfo old = hotTrackInfo;
			if(old.IsValid && hit.IsValid && old.HitTest == hit.HitTest && old.Column == hit.Column && old.RowHandle == hit.RowHandle) {
				hotTrackInfo = hit;
				return;
			}
			hotTrackInfo = hit;
			HotTrackedColumn = hit.IsValid && (hit.HitTest == GridHitTest.Column || hit.HitTest == GridHitTest.GroupPanelColumn) ? hit.Column : null;
			HotTrackedColumnFilterButton = hit.IsValid && (hit.HitTest == GridHitTest.ColumnFilterButton || hit.HitTest == GridHitTest.GroupPanelColumnFilterButton) ? hit.Column : null;
			HotTrackedColumnFilterButtonInGroup = hit.HitTest == GridHitTest.GroupPanelColumnFilterButton;
			if(old.IsValid) view.HotTrackLeave(old);
			if(hit.IsValid) view.HotTrackEnter(hit);
		}
	}

	public class GridViewInfo : DevExpress.XtraGrid.Views.Base.BaseViewInfo {
		const int FilterButtonSize = 13, SortShapeSize = 9, GroupButtonSize = 9, SizingEdge = 3;

		GridView view;
		GridViewRects viewRects = new GridViewRects();
		GridColumnsInfo columnsInfo = new GridColumnsInfo(), groupColumnsInfo = new GridColumnsInfo();
		GridRowsInfo rowsInfo = new GridRowsInfo();
		GridRowFooterInfo footerInfo = new GridRowFooterInfo();
		GridSelectionInfo selectionInfo;
		Hashtable styles = new Hashtable();
		public Graphics Graphics;
		public bool IsReady;
		public Rectangle FilterPanelButtonRect = Rectangle.Empty;
		int columnRowHeight, minRowHeight, groupFooterRowHeight;

		public GridViewInfo(GridView view) {
			this.view = view;
			this.selectionInfo = new GridSelectionInfo(view);
		}

		public GridView View { get { return view; } }
		public DevExpress.XtraGrid.Views.Base.ColumnView ColumnView { get { return view; } }
		public GridViewRects ViewRects { get { return viewRects; } }
		public GridColumnsInfo ColumnsInfo { get { return columnsInfo; } }
		public GridColumnsInfo GroupColumnsInfo { get { return groupColumnsInfo; } }
		public GridRowsInfo RowsInfo { get { return rowsInfo; } }
		public GridRowFooterInfo FooterInfo { get { return footerInfo; } }
		public GridSelectionInfo SelectionInfo { get { return selectionInfo; } }
		// The styles the laid-out parts use; the painter prepares them before drawing.
		public Hashtable Styles { get { return styles; } }
		public bool UseXPTheme { get { return view.GridControl != null && view.GridControl.CanUseTheme; } }
		public bool ShowColumnPanel { get { return view.IsShowColumns; } }
		public int ColumnRowHeight { get { if(columnRowHeight == 0) CalcHeights(); return columnRowHeight; } }
		public int MinRowHeight { get { if(minRowHeight == 0) CalcHeights(); return minRowHeight; } }
		public int GroupFooterRowHeight { get { return groupFooterRowHeight; } }

		public void Clear() {
			viewRects.Clear();
			columnsInfo.Columns.Clear();
			groupColumnsInfo.Columns.Clear();
			rowsInfo.Rows.Clear();
			footerInfo.Clear();
			styles.Clear();
			FilterPanelButtonRect = Rectangle.Empty;
			IsReady = false;
		}

		ViewStyle Style(string name) {
			ViewStyle s = view.GetStyleByViewName(name);
			if(s != null && !styles.ContainsKey(name)) styles[name] = s;
			return s;
		}
		int FontHeight(string styleName, int extra) {
			ViewStyle s = view.GridControl == null ? null : Style(styleName);
			Font f = s == null || s.Font == null ? Control.DefaultFont : s.Font;
			return f.Height + extra;
		}
		void CalcHeights() {
			columnRowHeight = view.ColumnPanelRowHeight > 0 ? view.ColumnPanelRowHeight : FontHeight("HeaderPanel", 6);
			minRowHeight = Math.Max(16, FontHeight("Row", 4));
		}
		public int CalcGroupFooterHeight(GridView view) {
			groupFooterRowHeight = Math.Max(view.GetFooterRowHeight(), FontHeight("GroupFooter", 6));
			return groupFooterRowHeight;
		}
		int BorderWidth {
			get {
				switch(view.BorderStyle) {
					case ViewBorderStyle.NoBorder: return 0;
					case ViewBorderStyle.Style3D: return 2;
					default: return 1;
				}
			}
		}
		// The view's rectangle inside its border; the scroll bars are placed along its right and bottom.
		public Rectangle CalcScrollRect(GridView view, Rectangle viewRect) {
			Rectangle r = viewRect;
			r.Inflate(-BorderWidth, -BorderWidth);
			if(r.Width < 0 || r.Height < 0) return Rectangle.Empty;
			return r;
		}

		// Places the panels of the view from top to bottom: group panel, column headers, rows,
		// footer and filter panel.
		public void CalcViewRects(GridView view, Rectangle viewRect, bool useColumnWidths) {
			CalcHeights();
			viewRects.Window = viewRect;
			Rectangle client = CalcScrollRect(view, viewRect);
			if(view.ScrollInfo != null) {
				if(view.ScrollInfo.VScrollVisible) client.Width -= view.ScrollInfo.ScrollSize;
				if(view.ScrollInfo.HScrollVisible) client.Height -= view.ScrollInfo.ScrollSize;
			}
			if(client.Width < 0) client.Width = 0;
			if(client.Height < 0) client.Height = 0;
			viewRects.Client = client;
			viewRects.IndicatorWidth = view.IsShowIndicator ? view.IndicatorWidth : 0;
			int top = client.Top, bottom = client.Bottom;
			viewRects.GroupPanel = Rectangle.Empty;
			if(view.IsShowGroupPanel) {
				int h;
				if(view.GroupedColumnCount == 0) h = FontHeight("GroupPanel", 20);
				else h = 10 + ColumnRowHeight + (view.GroupedColumnCount - 1) * (ColumnRowHeight / 2 + 2);
				viewRects.GroupPanel = new Rectangle(client.X, top, client.Width, h);
				top += h;
			}
			viewRects.ColumnPanel = Rectangle.Empty;
			if(view.IsShowColumns) {
				viewRects.ColumnPanel = new Rectangle(client.X, top, client.Width, ColumnRowHeight);
				top += ColumnRowHeight;
			} else viewRects.ColumnPanel = new Rectangle(client.X, top, client.Width, 0);
			viewRects.FilterPanel = Rectangle.Empty;
			if(view.IsShowFilterPanel) {
				int h = FontHeight("FilterPanel", 8);
				viewRects.FilterPanel = new Rectangle(client.X, bottom - h, client.Width, h);
				bottom -= h;
				FilterPanelButtonRect = new Rectangle(viewRects.FilterPanel.X + 4, viewRects.FilterPanel.Y + (h - FilterButtonSize) / 2, FilterButtonSize, FilterButtonSize);
			} else FilterPanelButtonRect = Rectangle.Empty;
			viewRects.Footer = Rectangle.Empty;
			if(view.IsShowFooter) {
				int h = Math.Max(view.GetFooterRowHeight(), FontHeight("FooterPanel", 8));
				viewRects.Footer = new Rectangle(client.X, bottom - h, client.Width, h);
				bottom -= h;
			}
			viewRects.Rows = new Rectangle(client.X, top, client.Width, Math.Max(0, bottom - top));
			int total = 0;
			for(int i = 0; i < view.VisibleColumns.Count; i++) {
				GridColumn col = view.GetVisibleColumn(i);
				total += useColumnWidths ? col.VisibleWidth : col.Width;
			}
			viewRects.ColumnTotalWidth = total;
			CalcGroupFooterHeight(view);
		}

		public void PrepareCalcRealViewHeight(Rectangle viewRect, GridViewInfo oldInfo) {
			CalcViewRects(view, viewRect, oldInfo != null && oldInfo.IsReady);
		}
		// The height the view needs to show its loaded rows: everything but the row area, plus the rows.
		public int CalcRealViewHeight(Rectangle viewRect) {
			int rowsHeight = 0;
			using(Graphics g = view.GridControl.CreateGraphics()) {
				foreach(GridRow row in view.VisibleRows) rowsHeight += view.GetTotalRowHeight(g, row.VisibleIndex);
			}
			return viewRect.Height - viewRects.Rows.Height + rowsHeight;
		}

		// Builds the headers, the rows and the footer from the view's loaded rows.
		public void CalcViewInfo(GridView view, bool partial) {
			if(view.GridControl == null || viewRects.Window.IsEmpty && view.ViewRect.IsEmpty) {
				IsReady = false;
				return;
			}
			bool ownGraphics = Graphics == null;
			Graphics g = ownGraphics ? view.GridControl.CreateGraphics() : Graphics;
			try {
				styles.Clear();
				CalcColumnsInfo();
				CalcGroupColumnsInfo();
				CalcRowsInfo(g);
				CalcFooterInfo();
				IsReady = true;
			} finally {
				if(ownGraphics) g.Dispose();
			}
		}

		int ColumnLeft(int visibleIndex) {
			int x = viewRects.ColumnPanelLeft - view.LeftCoord;
			for(int i = 0; i < visibleIndex; i++) x += view.GetVisibleColumn(i).VisibleWidth;
			return x;
		}
		public int GetColumnLeftCoord(GridColumn column) {
			int x = 0;
			for(int i = 0; i < column.VisibleIndex && i < view.VisibleColumns.Count; i++) x += view.GetVisibleColumn(i).VisibleWidth;
			return x;
		}

		void CalcColumnsInfo() {
			columnsInfo.Columns.Clear();
			Rectangle panel = viewRects.ColumnPanel;
			if(viewRects.IndicatorWidth > 0) {
				GridColumnInfo ind = new GridColumnInfo();
				ind.type = GridColumnInfoType.Indicator;
				ind.bounds = new Rectangle(panel.X, panel.Y, viewRects.IndicatorWidth, panel.Height);
				ind.Style = Style("HeaderPanel");
				columnsInfo.Columns.Add(ind);
			}
			for(int i = 0; i < view.VisibleColumns.Count; i++) {
				GridColumn col = view.GetVisibleColumn(i);
				GridColumnInfo ci = new GridColumnInfo();
				CalcColumnInfo(ci, col, new Size(col.VisibleWidth, panel.Height), false);
				ci.bounds.Offset(ColumnLeft(i), panel.Y);
				ci.captionRect.Offset(ColumnLeft(i), panel.Y);
				foreach(BaseObjectInfo obj in ci.ColumnObjects) obj.Bounds.Offset(ColumnLeft(i), panel.Y);
				columnsInfo.Columns.Add(ci);
			}
		}

		// Fills a header info for column at the origin with the given size: caption area, sort
		// shape and filter button.
		public void CalcColumnInfo(GridColumnInfo ci, GridColumn column, Size size, bool forDrag) {
			ci.column = column;
			ci.type = GridColumnInfoType.DataColumn;
			ci.bounds = new Rectangle(Point.Empty, size);
			ci.Style = column.Style != null && !forDrag ? Style("HeaderPanel") : Style("HeaderPanel");
			ci.defaultCellTextAlignment = DefaultAlignment(column);
			ci.ColumnObjects.Clear();
			Rectangle caption = new Rectangle(2, 0, Math.Max(0, size.Width - 4), size.Height);
			if(!forDrag && view.CanShowFilterButton(column)) {
				GridColumnButton btn = new GridColumnButton();
				btn.Bounds = new Rectangle(size.Width - FilterButtonSize - 2, (size.Height - FilterButtonSize) / 2, FilterButtonSize, FilterButtonSize);
				ci.ColumnObjects.Add(btn);
				caption.Width -= FilterButtonSize + 2;
			}
			if(column.SortOrder != ColumnSortOrder.None) {
				GridColumnSortShape shape = new GridColumnSortShape();
				shape.SortOrder = column.SortOrder;
				int right = caption.Right;
				shape.Bounds = new Rectangle(right - SortShapeSize - 2, (size.Height - SortShapeSize) / 2, SortShapeSize, SortShapeSize);
				ci.ColumnObjects.Add(shape);
				caption.Width -= SortShapeSize + 4;
			}
			if(caption.Width < 0) caption.Width = 0;
			ci.captionRect = caption;
		}
		static HorzAlignment DefaultAlignment(GridColumn column) {
			Type t = column.ColumnType;
			if(t == typeof(int) || t == typeof(long) || t == typeof(short) || t == typeof(decimal) || t == typeof(double) ||
				t == typeof(float) || t == typeof(byte) || t == typeof(uint) || t == typeof(ulong) || t == typeof(ushort))
				return HorzAlignment.Far;
			if(t == typeof(bool)) return HorzAlignment.Center;
			return HorzAlignment.Near;
		}

		// Grouped columns are drawn as headers in the group panel, each a little lower and to the
		// right of the one before.
		void CalcGroupColumnsInfo() {
			groupColumnsInfo.Columns.Clear();
			if(viewRects.GroupPanel.IsEmpty) return;
			int x = viewRects.GroupPanel.X + 10, y = viewRects.GroupPanel.Y + 5;
			using(Graphics g = view.GridControl.CreateGraphics()) {
				for(int i = 0; i < view.GroupedColumnCount; i++) {
					GridColumn col = view.GetGroupColumn(i);
					if(col == null) continue;
					ViewStyle hs = Style("HeaderPanel");
					int w = (int)hs.CalcTextSize(g, col.Caption, 0).Width + 20;
					if(view.CanShowFilterButton(col)) w += FilterButtonSize + 2;
					if(col.SortOrder != ColumnSortOrder.None) w += SortShapeSize + 4;
					GridColumnInfo ci = new GridColumnInfo();
					CalcColumnInfo(ci, col, new Size(Math.Max(w, 60), ColumnRowHeight), false);
					ci.inGroup = true;
					ci.bounds.Offset(x, y);
					ci.captionRect.Offset(x, y);
					foreach(BaseObjectInfo obj in ci.ColumnObjects) obj.Bounds.Offset(x, y);
					groupColumnsInfo.Columns.Add(ci);
					x = ci.Bounds.Right + 10;
					y += ColumnRowHeight / 2 + 2;
				}
			}
		}

		void CalcRowsInfo(Graphics g) {
			rowsInfo.Rows.Clear();
			Rectangle rows = viewRects.Rows;
			int y = rows.Top;
			int total = 0;
			foreach(GridRow row in view.VisibleRows) {
				GridRowInfo ri = CalcRowInfo(g, row, y);
				rowsInfo.Rows.Add(ri);
				y = ri.TotalRowRect.Bottom;
				total += ri.TotalRowRect.Height;
			}
			viewRects.RowsTotalHeight = total;
			viewRects.EmptyRows = y < rows.Bottom ? new Rectangle(rows.X, y, rows.Width, rows.Bottom - y) : Rectangle.Empty;
		}

		GridRowInfo CalcRowInfo(Graphics g, GridRow row, int top) {
			Rectangle rows = viewRects.Rows;
			int rowHandle = row.RowHandle;
			GridRowInfo ri = new GridRowInfo();
			ri.RowHandle = rowHandle;
			ri.VisibleIndex = row.VisibleIndex;
			ri.Level = row.Level;
			ri.IsGroupRow = view.IsGroupRow(rowHandle);
			ri.IsNewItemRow = view.IsNewItemRow(rowHandle);
			ri.GroupExpanded = ri.IsGroupRow && view.GetRowExpanded(rowHandle);
			ri.IsMasterRow = !ri.IsGroupRow && view.IsMasterRow(rowHandle);
			ri.MasterRowExpanded = ri.IsMasterRow && view.GetMasterRowExpanded(rowHandle);
			ri.IsMasterRowEmpty = !ri.IsMasterRow || view.IsMasterRowEmpty(rowHandle);
			ri.Style = GetRowStyle(rowHandle, ri.IsGroupRow);
			int rowHeight = view.GetRowHeight(g, rowHandle);
			int previewHeight = view.GetRowPreviewHeight(rowHandle);
			int footerHeight = view.GetTotalFooterRowHeight(row.VisibleIndex);
			int detailHeight = view.GetDetailRowHeight(rowHandle);
			int total = rowHeight + previewHeight + footerHeight + detailHeight;
			ri.TotalRowRect = new Rectangle(rows.X, top, rows.Width, total);
			ri.IndicatorRect = viewRects.IndicatorWidth > 0 ? new Rectangle(rows.X, top, viewRects.IndicatorWidth, rowHeight + previewHeight) : Rectangle.Empty;
			int left = viewRects.ColumnPanelLeft - view.LeftCoord;
			int width = viewRects.ColumnTotalWidth;
			int dataHeight = rowHeight - (view.IsShowHorzLines ? 1 : 0);
			ri.RowRect = new Rectangle(left, top, width, rowHeight);
			ri.Indent = ri.Level * view.LevelIndent;
			if(ri.Indent > 0) {
				ri.IndentRect = new Rectangle(left, top, ri.Indent, total - detailHeight);
				for(int i = 0; i < ri.Level; i++)
					ri.Indents.Add(new IndentInfo(new Rectangle(left + i * view.LevelIndent, top, view.LevelIndent, rowHeight + previewHeight + footerHeight), Style("GroupRow")));
			}
			if(ri.IsGroupRow) {
				ri.DataRect = new Rectangle(left + ri.Indent, top, Math.Max(0, Math.Max(width, rows.Right - left) - ri.Indent), dataHeight);
				ri.ButtonRect = new Rectangle(ri.DataRect.X + 4, top + (dataHeight - GroupButtonSize) / 2, GroupButtonSize, GroupButtonSize);
				ri.DisplayText = view.GetRowGroupDisplayText(rowHandle);
			} else {
				ri.DataRect = new Rectangle(left, top, width, dataHeight);
				CalcRowCellsDrawInfo(ri, columnsInfo);
			}
			if(view.IsShowHorzLines) ri.AddLineInfo(left, top + rowHeight - 1, Math.Max(width, ri.DataRect.Right - left), 1, Style("HorzLine"));
			if(previewHeight > 0) {
				ri.PreviewIndent = view.PreviewIndent;
				ri.PreviewRect = new Rectangle(left + ri.Indent, top + rowHeight, Math.Max(0, width - ri.Indent), previewHeight);
				ri.PreviewText = view.GetRowPreviewDisplayText(rowHandle);
				ri.PreviewStyle = Style("Preview");
			}
			int y = top + rowHeight + previewHeight;
			CalcRowFooters(ri, row, y, left, width);
			y += footerHeight;
			if(detailHeight > 0) {
				ri.DetailRect = new Rectangle(left + view.LevelIndent * (ri.Level + 1), y, view.GetDetailRowWidth(rowHandle), detailHeight);
				ri.DetailIndentRect = new Rectangle(left, y, view.LevelIndent * (ri.Level + 1), detailHeight);
				if(viewRects.IndicatorWidth > 0) ri.DetailIndicatorRect = new Rectangle(rows.X, y, viewRects.IndicatorWidth, detailHeight);
				DevExpress.XtraGrid.Views.Base.BaseView detail = view.GetDetailView(rowHandle);
				if(detail != null) detail.InternalSetViewRectCore(ri.DetailRect);
			}
			return ri;
		}

		void CalcRowFooters(GridRowInfo ri, GridRow row, int y, int left, int width) {
			ri.RowFooters.Clear();
			int count = view.GetRowFooterCount(row.VisibleIndex);
			if(count == 0) return;
			int h = view.GetRowFooterHeight();
			for(int n = 0; n < count; n++) {
				GridRowFooterInfo fi = new GridRowFooterInfo();
				fi.RowHandle = ri.RowHandle;
				fi.Level = Math.Max(0, ri.Level - n - (ri.IsGroupRow ? 0 : 1));
				fi.Indent = fi.Level * view.LevelIndent;
				fi.RowRect = new Rectangle(left + fi.Indent, y, Math.Max(0, width - fi.Indent), h);
				if(viewRects.IndicatorWidth > 0) fi.IndicatorRect = new Rectangle(viewRects.Rows.X, y, viewRects.IndicatorWidth, h);
				foreach(GridColumnInfo ci in columnsInfo.Columns) {
					if(ci.Type != GridColumnInfoType.DataColumn) continue;
					FooterCellInfo cell = new FooterCellInfo();
					cell.ColumnInfo = ci;
					cell.CellRect = new Rectangle(ci.Bounds.X, y + 2, ci.Bounds.Width, h - 4);
					cell.Visible = view.IsShowRowFooterCell(ri.RowHandle, ci.Column);
					cell.Text = cell.Visible ? view.GetRowFooterCellText(ri.RowHandle, ci.Column) : string.Empty;
					DictionaryEntry de = view.GetRowSummaryItem(ri.RowHandle, ci.Column);
					cell.Value = de.Value;
					fi.Cells.Add(cell);
				}
				ri.RowFooters.Add(fi);
				y += h;
			}
			ri.RowFooters.RowFooterCount = count;
			ri.RowFooters.RowFootersHeight = count * h;
			ri.RowFooters.RowFootersRect = new Rectangle(left, ((GridRowFooterInfo)ri.RowFooters[0]).RowRect.Y, width, count * h);
		}

		void CalcFooterInfo() {
			footerInfo.Clear();
			if(viewRects.Footer.IsEmpty) return;
			footerInfo.RowRect = viewRects.Footer;
			foreach(GridColumnInfo ci in columnsInfo.Columns) {
				if(ci.Type != GridColumnInfoType.DataColumn) continue;
				FooterCellInfo cell = new FooterCellInfo();
				cell.ColumnInfo = ci;
				cell.CellRect = new Rectangle(ci.Bounds.X, viewRects.Footer.Y + 2, ci.Bounds.Width, viewRects.Footer.Height - 4);
				cell.Visible = ci.Column.SummaryItem.SummaryType != SummaryItemType.None;
				cell.Value = ci.Column.SummaryItem.SummaryValue;
				cell.Text = ci.Column.SummaryText;
				footerInfo.Cells.Add(cell);
			}
		}

		// The style a row is drawn with: group rows use GroupRow (or the level style), data rows
		// use EvenRow or OddRow when that style is enabled and uses its back colour (the view
		// registers both with the back colour turned off), else Row.
		public ViewStyle GetRowStyle(int rowHandle, bool isGroupRow) {
			if(isGroupRow || view.IsGroupRow(rowHandle)) return view.GetLevelStyle(view.GetRowLevel(rowHandle));
			int visibleIndex = view.DataController.RowHandle2VisibleIndex(rowHandle);
			string name = visibleIndex % 2 == 0 ? "EvenRow" : "OddRow";
			ViewStyle alt = view.GetStyleByViewName(name);
			if(view.IsUseStyle(name) && alt != null && (alt.Options & StyleOptions.UseBackColor) != 0) return Style(name);
			return Style("Row");
		}

		// Makes one cell per data column of info for the row: the cell's rectangles, value and
		// editor view info.
		public void CalcRowCellsDrawInfo(GridRowInfo row, GridColumnsInfo info) {
			row.Cells.Clear();
			int dataHeight = row.RowRect.Height - (view.IsShowHorzLines ? 1 : 0);
			foreach(GridColumnInfo ci in info.Columns) {
				if(ci.Type != GridColumnInfoType.DataColumn) continue;
				Rectangle r = new Rectangle(ci.Bounds.X, row.RowRect.Y, ci.Bounds.Width, dataHeight);
				if(view.IsShowVertLines) {
					r.Width -= 1;
					row.AddLineInfo(r.Right, row.RowRect.Y, 1, dataHeight, Style("VertLine"));
				}
				GridCellInfo cell = new GridCellInfo(ci, row.RowHandle, r, row.Style);
				int indent = view.GetColumnIndent(ci.Column);
				if(indent > 0) {
					cell.CellIndentRect = new Rectangle(r.X, r.Y, Math.Min(indent, r.Width), r.Height);
					cell.CellValueRect = new Rectangle(r.X + indent, r.Y, Math.Max(0, r.Width - indent), r.Height);
					if(view.IsShowDetailButtons && row.IsMasterRow)
						cell.CellButtonRect = new Rectangle(r.X + row.Indent + 1, r.Y + (r.Height - GroupButtonSize) / 2, GroupButtonSize, GroupButtonSize);
				}
				cell.Style = ci.Column.Style;
				UpdateCellData(cell);
				row.Cells.Add(cell);
			}
		}

		void UpdateCellData(GridCellInfo cell) {
			GridColumn column = cell.ColumnInfo.Column;
			cell.CellValue = view.GetRowCellValue(cell.RowHandle, column);
			if(cell.CellValue == null || cell.CellValue is DBNull) {
				PopulateNullCellEventArgs e = new PopulateNullCellEventArgs(column, cell.RowHandle, cell.CellValue);
				view.RaisePopulateNullCell(e);
				cell.CellValue = e.val;
			}
			RepositoryItem ri = view.GetRowCellRepositoryItemCore(cell.RowHandle, column);
			cell.Persistent = ri == null ? null : ri.Properties;
			if(cell.Persistent == null) {
				cell.ViewInfo = null;
				return;
			}
			cell.ViewInfo = cell.Persistent.CreateViewInfo();
			UpdateEditViewInfo(cell.ViewInfo, column, cell.RowHandle);
			cell.ViewInfo.EditValue = cell.CellValue;
			cell.ViewInfo.Style = view.GetRowCellStyle(cell.RowHandle, column, cell.RealStyle);
			UpdateCellViewInfo(cell, Point.Empty, false);
		}

		// Gives an editor view info the column's format.
		public void UpdateEditViewInfo(BaseEditViewInfo ei, GridColumn column, int rowHandle) {
			if(column.Format != null) ei.Format = column.Format;
			if(column.CustomFormat != null) ei.CustomFormat = column.CustomFormat;
			if(column.FormatString != null && column.FormatString.Length > 0) ei.FormatString = column.FormatString;
		}

		// Recalculates the cell's editor view info for the mouse at mousePos.
		public void UpdateCellViewInfo(GridCellInfo cell, Point mousePos, bool invalidate) {
			if(cell == null || cell.ViewInfo == null) return;
			cell.ViewInfo.Calc(MouseButtons.None, mousePos, cell.CellValueRect);
			if(invalidate) view.InvalidateRect(cell.CellRect);
		}

		// Reloads the values of a laid-out row.
		public void UpdateRowData(GridRowInfo ri, bool updateCells) {
			if(ri == null) return;
			if(ri.IsGroupRow) {
				ri.DisplayText = view.GetRowGroupDisplayText(ri.RowHandle);
				return;
			}
			if(!updateCells) return;
			foreach(GridCellInfo cell in ri.Cells) UpdateCellData(cell);
		}

		public GridRowInfo GetGridRowInfo(int rowHandle) {
			foreach(GridRowInfo ri in rowsInfo.Rows) if(ri.RowHandle == rowHandle) return ri;
			return null;
		}
		public GridCellInfo GetGridCellInfo(int rowHandle, int absoluteIndex) {
			GridRowInfo ri = GetGridRowInfo(rowHandle);
			if(ri == null) return null;
			foreach(GridCellInfo cell in ri.Cells)
				if(cell.ColumnInfo.Column != null && cell.ColumnInfo.Column.AbsoluteIndex == absoluteIndex) return cell;
			return null;
		}
		public GridColumnInfo GetGridColumnInfo(GridColumn column) {
			foreach(GridColumnInfo ci in columnsInfo.Columns) if(ci.Column == column && ci.Column != null) return ci;
			return null;
		}
		public GridColumnInfo GetGridGroupColumnInfo(GridColumn column) {
			foreach(GridColumnInfo ci in groupColumnsInfo.Columns) if(ci.Column == column) return ci;
			return null;
		}
		public Rectangle GetRowRectangle(int rowHandle) {
			GridRowInfo ri = GetGridRowInfo(rowHandle);
			return ri == null ? Rectangle.Empty : ri.TotalRowRect;
		}
		public Rectangle GetDataRect(int rowHandle) {
			GridRowInfo ri = GetGridRowInfo(rowHandle);
			return ri == null ? Rectangle.Empty : ri.DataRect;
		}

		// What is at pt: a panel, a header or its parts, a row or a cell.
		public GridHitInfo CalcHitInfo(Point pt) {
			GridHitInfo hi = new GridHitInfo();
			hi.HitPoint = pt;
			if(!viewRects.Client.Contains(pt)) return hi;
			if(viewRects.GroupPanel.Contains(pt)) {
				hi.HitTest = GridHitTest.GroupPanel;
				foreach(GridColumnInfo ci in groupColumnsInfo.Columns) {
					if(!ci.Bounds.Contains(pt)) continue;
					hi.Column = ci.Column;
					hi.HitTest = GridHitTest.GroupPanelColumn;
					foreach(BaseObjectInfo obj in ci.ColumnObjects)
						if(obj is GridColumnButton && obj.Bounds.Contains(pt)) hi.HitTest = GridHitTest.GroupPanelColumnFilterButton;
					break;
				}
				return hi;
			}
			if(!viewRects.ColumnPanel.IsEmpty && viewRects.ColumnPanel.Contains(pt)) {
				hi.HitTest = GridHitTest.ColumnPanel;
				foreach(GridColumnInfo ci in columnsInfo.Columns) {
					if(!ci.Bounds.Contains(pt)) continue;
					if(ci.Type == GridColumnInfoType.Indicator) {
						hi.HitTest = GridHitTest.ColumnButton;
						return hi;
					}
					hi.Column = ci.Column;
					if(pt.X >= ci.Bounds.Right - SizingEdge) {
						hi.HitTest = GridHitTest.ColumnEdge;
						return hi;
					}
					hi.HitTest = GridHitTest.Column;
					foreach(BaseObjectInfo obj in ci.ColumnObjects)
						if(obj is GridColumnButton && obj.Bounds.Contains(pt)) hi.HitTest = GridHitTest.ColumnFilterButton;
					return hi;
				}
				// The left edge of the first column also resizes the column before it.
				return hi;
			}
			if(viewRects.FilterPanel.Contains(pt)) {
				if(FilterPanelButtonRect.Contains(pt)) hi.HitTest = GridHitTest.FilterCloseButton;
				return hi;
			}
			// A point in the view footer gets a hit info with no footer hit test in this stub,
			// unlike XtraGrid, which reports GridHitTest.Footer with the column under the point.
			if(viewRects.Footer.Contains(pt)) return hi;
			if(!viewRects.Rows.Contains(pt)) return hi;
			foreach(GridRowInfo ri in rowsInfo.Rows) {
				if(!ri.TotalRowRect.Contains(pt)) continue;
				hi.RowHandle = ri.RowHandle;
				if(!ri.IndicatorRect.IsEmpty && ri.IndicatorRect.Contains(pt)) {
					hi.HitTest = pt.Y >= ri.RowRect.Bottom - SizingEdge && pt.Y < ri.RowRect.Bottom ? GridHitTest.RowEdge : GridHitTest.RowIndicator;
					return hi;
				}
				if(!ri.DetailIndicatorRect.IsEmpty && ri.DetailIndicatorRect.Contains(pt)) {
					hi.HitTest = pt.Y >= ri.DetailIndicatorRect.Bottom - SizingEdge ? GridHitTest.RowDetailEdge : GridHitTest.RowDetailIndicator;
					return hi;
				}
				if(!ri.DetailRect.IsEmpty && ri.DetailRect.Contains(pt)) {
					hi.HitTest = GridHitTest.RowDetail;
					return hi;
				}
				if(!ri.PreviewRect.IsEmpty && ri.PreviewRect.Contains(pt)) {
					hi.HitTest = GridHitTest.RowPreview;
					return hi;
				}
				// A point in a row's group footer area, inside TotalRowRect but below the preview,
				// falls through to Row or RowCell here; XtraGrid reports it as
				// GridHitTest.RowFooter.
				hi.HitTest = GridHitTest.Row;
				if(ri.IsGroupRow) {
					if(ri.ButtonRect.Contains(pt)) hi.HitTest = GridHitTest.RowGroupButton;
					return hi;
				}
				foreach(GridCellInfo cell in ri.Cells) {
					if(!cell.CellRect.Contains(pt)) continue;
					hi.Column = cell.ColumnInfo.Column;
					hi.HitTest = !cell.CellButtonRect.IsEmpty && cell.CellButtonRect.Contains(pt) ? GridHitTest.CellButton : GridHitTest.RowCell;
					return hi;
				}
				return hi;
			}
			hi.HitTest = GridHitTest.EmptyRow;
			return hi;
		}
	}
}
