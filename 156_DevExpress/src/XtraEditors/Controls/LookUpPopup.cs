/*
 * Implements the drop-down table of a lookup editor: it draws rows under a column header, moves a
 * highlight bar with mouse, keyboard, wheel and typed characters, and writes the chosen row's key
 * back to the editor. Mouse handling starts with MouseHitTest, which classifies a point as size
 * grip, close button, column, column edge or row. The hit recorded on press in mouseDownInfo
 * decides what later moves and releases do, and it is cleared on release. The row index at open
 * time is kept in oldValueIndex so cancelling through OnExit can restore the earlier value, while
 * SavePopupOptions stores the popup's size and column widths in Properties.
 * CheckInputCharEventArgs previews the text a typed character would produce.
 */
using System;
using System.Collections;
using System.Drawing;
using System.Windows.Forms;
using System.ComponentModel;
using System.Security.Permissions;
using DevExpress.Utils;
using DevExpress.Data;
using DevExpress.Data.Mask;
using DevExpress.XtraEditors.Drawing;
using DevExpress.XtraEditors.Controls;
using DevExpress.XtraEditors.ViewInfo;
using DevExpress.XtraEditors.Popup;
using DevExpress.Utils.Drawing;
using DevExpress.XtraEditors.Persistent;
using DevExpress.Data.Filtering;
using DevExpress.Utils.Controls;

namespace DevExpress.XtraEditors.Controls {
    public class LookUpPopup : LookUpDecorator {
		protected enum LookUpHitTest { None = -1, SizeGrip, Close, Column, ColumnEdge, Row, TableArea }
		protected struct MouseHitInfo {
			public LookUpHitTest hitTest;
			public Point hitPoint;
			public int Index;
			public MouseHitInfo(LookUpHitTest lht) { 
				hitTest = lht;
				hitPoint = new Point();
				Index = -1;
			}
			public void Clear() {
				hitTest = LookUpHitTest.None;
				hitPoint = new Point();
				Index = -1;
			}
		}
		/// <summary>
		/// Area currently under the pointer; used to switch cursors and the close button's hot
		/// state only when the pointer crosses into a different area.
		/// </summary>
		private LookUpHitTest mouseOwner;
		/// <summary>
		/// Hit captured on left-button press; it stays set until release so that drags (grip,
		/// column edge, row) keep their meaning even when the pointer leaves the original area.
		/// </summary>
		private MouseHitInfo mouseDownInfo;
		private MouseButtons lastButton;  
		/// <summary>
		/// Row index of the value when the popup opened; OnExit restores it when the popup closes
		/// without applying.
		/// </summary>
		internal int oldValueIndex;
		private Timer scrollTimer;
		public LookUpPopup(PopupBase be) : base(be) {
			OnResize(EventArgs.Empty);
			// FirstTime is set only after the OnResize call, so the one-time best-size layout runs
			// on a later resize rather than this one.
			this.sizeInfo.FirstTime = true;
		}
		protected override void InitializeComponent() {
			base.InitializeComponent();
			this.mouseDownInfo = new MouseHitInfo(LookUpHitTest.None);
			this.mouseOwner = LookUpHitTest.None;
            this.vScrollBar.Scroll += new ScrollEventHandler(OnScroll);
			this.vScrollBar.ValueChanged += new EventHandler(OnScrollValueChanged);
			this.lastButton = MouseButtons.None;  
			this.oldValueIndex = Table.ValueIndex;  
			this.scrollTimer = new Timer();
			this.scrollTimer.Interval = 30;
			this.scrollTimer.Tick += new EventHandler(ScrollTimer_Tick);
		}
		protected override void Dispose(bool disposing) {
			base.Dispose(disposing);
			if(disposing) {
				this.vScrollBar.Scroll -= new ScrollEventHandler(OnScroll);
				this.vScrollBar.ValueChanged -= new EventHandler(OnScrollValueChanged);
			}
		}
		public override void ShowPopup() {
			// Snapshot for cancel, and the typed search text restarts with each opening.
			this.oldValueIndex = Table.ValueIndex;
			Table.SearchInfo.searchValue = string.Empty;
			base.ShowPopup();
		}
		protected override void OnMouseDown(MouseEventArgs e) {
			base.OnMouseDown(e);
			this.lastButton = e.Button;  
			if((e.Button & MouseButtons.Left) == 0) return;
			this.mouseDownInfo = MouseHitTest(new Point(e.X, e.Y));
			switch(mouseDownInfo.hitTest) {  
				case LookUpHitTest.SizeGrip:
					// Index -1 means the whole client area is being sized rather than one column.
					this.BeginColumnSizing(-1);
					break;
				case LookUpHitTest.Close:
					viewInfo.ClosePushed = true;
					this.Invalidate(viewInfo.CloseRect);
					break;
				case LookUpHitTest.Row:
					// Pressing on a row selects it at once; the value is committed on release in
					// OnMouseUp.
					MoveBar(mouseDownInfo.Index, true);
					break;
				case LookUpHitTest.ColumnEdge:
					this.BeginColumnSizing(mouseDownInfo.Index);
					break;
			}
		}
		protected override void OnDoubleClick(EventArgs e) {
			base.OnDoubleClick(e);
			// Only a left-button double click on a column edge auto-fits that column, wrapped in a
			// begin/end sizing pair like a drag.
			if(lastButton != MouseButtons.Left) return;
			MouseHitInfo lmhi = MouseHitTest(PointToClient(MousePosition));
			if(lmhi.hitTest == LookUpHitTest.ColumnEdge) {
				this.BeginColumnSizing(lmhi.Index);
				FitColumn(lmhi.Index);
				EndColumnSizing();
			}
		}
		protected override void OnMouseMove(MouseEventArgs e) {
			base.OnMouseMove(e);
			Point pt = new Point(e.X, e.Y);
			MouseHitInfo mi = MouseHitTest(pt);
			if(this.mouseDownInfo.hitTest == LookUpHitTest.SizeGrip) {  
				// New size is the size recorded at press plus the pointer's displacement since
				// then, e.g. 300x200 dragged by (+20,-10) gives 320x190, then GetCorrectSize
				// adjusts it.
				Size newSize = new Size(sizeInfo.SizeBefore.Width + pt.X - mouseDownInfo.hitPoint.X, 
					sizeInfo.SizeBefore.Height + pt.Y - mouseDownInfo.hitPoint.Y);
				newSize = GetCorrectSize(newSize);
				if(Size != newSize) Size = newSize;
			}
			if(mouseDownInfo.hitTest == LookUpHitTest.Row) {  
				if(mi.hitTest == LookUpHitTest.Row) MoveBar(mi.Index, true);
				// Once a row drag is under way the timer runs; ScrollTimer_Tick scrolls only while
				// the pointer is vertically outside the popup.
				if(vScrollBar.Visible) scrollTimer.Enabled = true;
			}
			// Hot tracking moves the bar without changing the editor value.
			if(mi.hitTest == LookUpHitTest.Row && Properties.HotTrackRows) MoveBar(mi.Index, false);
			if(this.mouseDownInfo.hitTest == LookUpHitTest.ColumnEdge) 
				ProcessColumnSizing(this.mouseDownInfo.Index, pt.X);
			if(this.mouseOwner != mi.hitTest && !IsSizingMode) OnChangeMouseFocus(mi.hitTest);
		}
		protected override void OnMouseUp(MouseEventArgs e) {
			base.OnMouseUp(e);
			if((e.Button & MouseButtons.Left) == 0) return;
			Point pt = new Point(e.X, e.Y);
			MouseHitInfo mi = MouseHitTest(pt);
			if(this.mouseDownInfo.hitTest == LookUpHitTest.Close) {
				viewInfo.ClosePushed = false;
				this.Invalidate(viewInfo.CloseRect);
				// The close button acts only if the button is released over it too; the hit is
				// cleared before RaiseCloseUp so later code sees no pending press.
				if(mi.hitTest == this.mouseDownInfo.hitTest) {
					this.mouseDownInfo.hitTest = LookUpHitTest.None;
					RaiseCloseUp(false);
					return;
				}
			}
			if(this.mouseDownInfo.hitTest == LookUpHitTest.Column) {
				// A header click switches the auto-search column only when press and release hit
				// the same column and it differs from the current one; the search text is reset.
				if(this.mouseDownInfo.hitTest == mi.hitTest && this.mouseDownInfo.Index == mi.Index &&
					Table.SearchInfo.columnIndex != mi.Index) {
					InvalidateSelection();
					Properties.AutoSearchColumnIndex = mi.Index;
					Table.SearchInfo.columnIndex = mi.Index;
					Table.SearchInfo.searchValue = string.Empty;
					this.Invalidate(viewInfo.HeaderRect);
				}
			}  
			if(mouseDownInfo.hitTest == LookUpHitTest.Row) {  
				scrollTimer.Enabled = false;
				// Releasing over any row commits that row, which closes the popup.
				if(mouseDownInfo.hitTest == mi.hitTest)
					OnEnterValue(mi.Index, Table.DisplayColumnIndex);
			} 
			if(this.mouseDownInfo.hitTest == LookUpHitTest.SizeGrip) EndColumnSizing();
			if(mouseDownInfo.hitTest == LookUpHitTest.ColumnEdge) EndColumnSizing();
			this.mouseDownInfo.Clear();
			if(this.mouseOwner != mi.hitTest) OnChangeMouseFocus(mi.hitTest);
		}
		protected override void OnMouseEnter(EventArgs e) {
			base.OnMouseEnter(e);
			Point pt = PointToClient(Cursor.Position);
			MouseHitInfo mi = MouseHitTest(pt);
			if(this.mouseOwner != mi.hitTest) OnChangeMouseFocus(mi.hitTest);
		}
		protected override void OnMouseLeave(EventArgs e) {
			base.OnMouseLeave(e);
			if(!IsSizingMode) OnChangeMouseFocus(LookUpHitTest.None);
		}
		internal void PopupMouseWheel(MouseEventArgs e) {
			// One row per wheel notch direction, regardless of delta size.
			int cy = e.Delta > 0 ? -1 : 1;
			ChangeVScrollBarValue(cy);
		}
		protected virtual void ScrollTimer_Tick(object sender, EventArgs e) {
			int dr = GetScrollDirection();
			if(dr == 0) return;
			ChangeVScrollBarValue(dr);
		}
		private void ChangeVScrollBarValue(int cy) {
			if(vScrollBar.Visible) {
				// Clamps to 0..Maximum-LargeChange+1, the highest value that still shows a full
				// page; e.g. Maximum 49, LargeChange 10 caps at 40.
				int Value = Math.Max(0, this.vScrollBar.Value + cy);
				Value = Math.Min(Value, this.vScrollBar.Maximum - vScrollBar.LargeChange + 1);
				this.vScrollBar.Value = Value;
			}
		}
		private int GetScrollDirection() {
			Point mp = MousePosition;
			// Returns 0 while the pointer is vertically within the popup, 1 when below it, -1 when
			// above.
			if(Bounds.Contains(mp)) return 0;
			if(mp.Y >= Bounds.Top && mp.Y <= Bounds.Bottom) return 0;
			if(mp.Y >= Bounds.Top) return 1;
			return -1;
		}
		protected override void OnKeyDown(KeyEventArgs e) {
			// Assumed handled; the default branch clears it for keys this popup ignores.
			e.Handled = true;
			int cy = 0;
			switch(e.KeyCode) {
				case Keys.Prior : cy = -Table.VisibleRowCount; break;
				case Keys.Next : cy = Table.VisibleRowCount; break;
				case Keys.Up : cy = -1; break;
				case Keys.Down : cy = 1; break;
				// Home and End move by the full record count so SetBarPosition's clamp lands on
				// the first or last row.
				case Keys.Home : cy = -Properties.RecordCount; break;
				case Keys.End : cy = Properties.RecordCount; break;
				case Keys.Return : 
					if(!e.Control && !e.Shift)
						OnEnterValue(viewInfo.BarPosition, Table.DisplayColumnIndex);
					return;
				// Escape cancels unless a size-grip drag is in progress.
				case Keys.Escape : if(this.mouseDownInfo.hitTest != LookUpHitTest.SizeGrip) RaiseCloseUp(false); return;
				case Keys.Delete :
					if(e.Control)
						RaiseCloseUp(false);
					return;
				default : e.Handled = false; return;
			}
			this.SetBarPosition(cy);
		}
		protected override void OnKeyPress(KeyPressEventArgs e) {
			// Characters consumed by the incremental search are not passed on.
			e.Handled = IncrementalSearch(e);
			if(e.Handled) InvalidateSelection();
		}
		protected override void OnResize(EventArgs e) {
			if(viewInfo != null) {
				LayoutChanged();
				// On the first layout the popup takes its best size, then the last column is
				// widened to reach the table's right edge and the list is scrolled to show the
				// current value.
				if(sizeInfo.FirstTime) {
					Size = CalcBestPopupSize();
					sizeInfo.FirstTime = false;
					UpdateLeftSides();
					if(this.Table.Columns.Count != 0 && !sizeInfo.IsClientSizing) {
						LookUpColumnInfo lookUpColumnInfo = Table.Columns[Table.Columns.Count - 1];
						BeginColumnSizing(-1);
						ResizeColumns(0, viewInfo.TableRect.Right - lookUpColumnInfo.LeftSide - lookUpColumnInfo.Width);
						EndColumnSizing();
					}
					this.vScrollBar.Value = MakeBarVisible();
					Invalidate();
				}
			}
			base.OnResize(e);
		}
		protected virtual Size CalcBestPopupSize() {
			// Never plans more rows than records, but never fewer than three; e.g. 10 rows with 2
			// records becomes 3.
			if(Properties.DropDownRows > Properties.RecordCount)
				Properties.DropDownRows = Math.Max(Properties.RecordCount, 3);
			// Height grows by one RowHeight for each row beyond three above
			// viewInfo.MinSize.Height.
			Size retSize = new Size(Properties.PopupWidth, viewInfo.MinSize.Height + (Properties.DropDownRows - 3) * Table.RowHeight);

			Point pt = editor.PointToScreen(Point.Empty);
			Point location = ControlUtils.CalcLocation(new Point(pt.X, pt.Y + editor.Height), pt, retSize);
			Rectangle workingArea = Screen.FromPoint(location).WorkingArea;
			int dRows = 0;
			// If the popup would cross the screen's working area, rows are removed for the
			// overflow, at least one; e.g. 50 px past the bottom with 18 px rows removes 2.
			if(location.Y < workingArea.Top)
				dRows = Math.Max(1, (workingArea.Top - location.Y) / Table.RowHeight);
			else if(location.Y + retSize.Height > workingArea.Bottom)
				dRows = Math.Max(1, (location.Y + retSize.Height - workingArea.Bottom) / Table.RowHeight);
			if(dRows != 0) {
				Properties.DropDownRows -= dRows;
				retSize = new Size(Properties.PopupWidth, viewInfo.MinSize.Height + (Properties.DropDownRows - 3) * Table.RowHeight);
			}
			return retSize;
		}
		public virtual void UpdateView() { LayoutChanged(); }
		protected override bool CanShowShadow {
			get { 
				// No shadow while the user drags the size grip.
				if(sizeInfo != null && sizeInfo.IsClientSizing) return false;
				return base.CanShowShadow;
			}
		}
		/// <summary>
		/// Puts the bar on the value row and returns the scroll value to show it: 0 inside the
		/// first page, the last page's start near the end, otherwise the row itself at top. E.g.
		/// LargeChange 10, Maximum 49: index 5 gives 0, 45 gives 40, 20 gives 20.
		/// </summary>
		private int MakeBarVisible() {
			viewInfo.BarPosition = Table.ValueIndex; 
			int Value = Table.ValueIndex;  
			if(vScrollBar.Visible) {
				if(Value < vScrollBar.LargeChange) {
					Value = 0;
				}
				else if(Value > vScrollBar.Maximum - vScrollBar.LargeChange) {
					Value = vScrollBar.Maximum - vScrollBar.LargeChange + 1;
				}
			}
			else Value = 0;
			return Value;
		}   
		private void FitColumn(int i) {
			LookUpColumnInfo column = Table.Columns[i];
			int newWidth = 0;
			using(Graphics g = CreateGraphics())
				newWidth = Editor.Properties.MeasureColumn(g, column, i);
			// Fits only if the widened column still leaves 5 px for each column to its right.
			if(column.LeftSide + newWidth < viewInfo.TableRect.Right - (Table.Columns.Count - i - 1) * 5)
				ResizeThe(i, newWidth - column.Width);
		}
		protected virtual void OnScroll(object sender, ScrollEventArgs e) {
			RefreshParentsTitle();
			// Back at the top the scroll bar's visibility is rechecked; it stays only if all
			// records do not fit the table height.
			if(e.NewValue == 0) {
				vScrollBar.Visible = viewInfo.TableRect.Height < Table.RowHeight * Properties.RecordCount;
				if(!vScrollBar.Visible) { LayoutChanged(); return; }
			}
		}
		protected virtual void OnScrollValueChanged(Object sender, EventArgs e) {
			// Any scroll value change refreshes the visible rows and repaints the table.
			RecalcVisibleStringsInfo(TopVisibleRow);
			Invalidate(viewInfo.TableRect);
		}
		protected virtual void SetBarPosition(int cy) {
			if(Properties.RecordCount == 0) return;
			int oldValue = viewInfo.BarPosition;
			// Clamps to 0..RecordCount-1; e.g. bar 5, cy +10, 8 records gives 7.
			viewInfo.BarPosition = Math.Max(0, Math.Min(Properties.RecordCount - 1, viewInfo.BarPosition + cy));
			// If the bar leaves the visible page the scroll bar follows, e.g. value 0, page 10,
			// bar 12 scrolls by 3. Inside the page the old position is restored and MoveBar
			// repaints both rows and raises the selection change itself.
			if(viewInfo.BarPosition < vScrollBar.Value)
				vScrollBar.Value = viewInfo.BarPosition;
			else if(viewInfo.BarPosition >= vScrollBar.Value + vScrollBar.LargeChange)
				vScrollBar.Value += viewInfo.BarPosition - (vScrollBar.Value + vScrollBar.LargeChange) + 1;
			else if(oldValue != viewInfo.BarPosition) {
				cy = viewInfo.BarPosition - oldValue;
				viewInfo.BarPosition = oldValue;
				MoveBar(oldValue + cy, true);
				return;
			}
			OnSelectedRowChanged(viewInfo.BarPosition);
		}
		protected virtual void MoveBar(int absoluteIndex, bool changeSelection) {
			if(absoluteIndex == viewInfo.BarPosition) return;
			viewInfo.DrawBar = true;
			// Rectangles are by visible row, so the scroll offset is subtracted from absolute
			// indexes; the old row is invalidated before the move and the new one after.
			int delta = vScrollBar.Visible ? vScrollBar.Value : 0;
			Rectangle rect = GetBarRectByIndex(viewInfo.BarPosition - delta);
			viewInfo.BarPosition = absoluteIndex;
			this.Invalidate(rect);
			rect = GetBarRectByIndex(viewInfo.BarPosition - delta);
			this.Invalidate(rect);
			if(changeSelection) OnSelectedRowChanged(absoluteIndex);
		}
		protected virtual void BeginColumnSizing(int columnIndex) {
			sizeInfo.SizedColumnIndex = columnIndex;  
			if(columnIndex < 0) {  
				// Client sizing also records the client size and row so the drag is measured
				// against them.
				sizeInfo.SizeBefore = ClientSize;
				sizeInfo.SelectedRow = TopVisibleRow + viewInfo.BarPosition;
				sizeInfo.IsClientSizing = true;
			}
			else {
				sizeInfo.SizeBefore.Width = Table.Columns[columnIndex].Width;
			}
			sizeInfo.WidthBefore = viewInfo.TableRect.Width;
			sizeInfo.InfoBefore.Clear();
			// Copies of every column's caption, width and left side are kept as the state before
			// sizing.
			foreach(LookUpColumnInfo lookUpColumnInfo in Table.Columns) {
				LookUpColumnInfo column = new LookUpColumnInfo();
				column.Caption = lookUpColumnInfo.Caption;
				column.Width = lookUpColumnInfo.Width;
				column.LeftSide = lookUpColumnInfo.LeftSide;
				sizeInfo.InfoBefore.Add(column);
			}
		}
		protected virtual void ProcessColumnSizing(int columnIndex, int pt_X) {
			LookUpColumnInfo column = Table.Columns[columnIndex];
			// The limit leaves MinColumnWidth for each column right of the sized one; the pointer
			// is clamped between the column's minimum and that limit.
			int Right = viewInfo.TableRect.Right - (Table.Columns.Count - mouseDownInfo.Index - 1) * MinColumnWidth;
			if(pt_X < column.LeftSide + MinColumnWidth)
				pt_X = column.LeftSide + MinColumnWidth;
			if(pt_X > Right)
				pt_X = Right;
			int delta = 0;
			if(pt_X >= column.LeftSide + MinColumnWidth && pt_X <= Right)
				delta = pt_X - mouseDownInfo.hitPoint.X;
			ResizeThe(mouseDownInfo.Index, delta);
		}
		protected virtual void EndColumnSizing() {
			sizeInfo.Clear(); 
			// Shadows are rebuilt because the popup's bounds may have changed.
			DestroyShadows();
			UpdateShadows();
		}
		/// <summary>
		/// Order matters: size grip and close button win over the header, and the header over the
		/// table.
		/// </summary>
		protected virtual MouseHitInfo MouseHitTest(Point pt) {
			MouseHitInfo mi = new MouseHitInfo(LookUpHitTest.None);
			mi.hitPoint = pt;
			if(viewInfo.SizeGripRect.Contains(pt)) {
				mi.hitTest = LookUpHitTest.SizeGrip;
				return mi;
			}
			if(viewInfo.CloseRect.Contains(pt)) {
				mi.hitTest = LookUpHitTest.Close;
				return mi;
			}
			if(viewInfo.HeaderRect.Contains(pt) && Table.Columns.Count > 0) {
				LookUpColumnInfo lookUpColumnInfo = Table.Columns[0];
				// Left walks the right edges of the columns; a point within (edge-1, edge+2] is an
				// edge hit, a point left of it selects column i. With one column Right stays -1,
				// so the loop is skipped.
				int Left = viewInfo.HeaderRect.Left + lookUpColumnInfo.Width;
				int i = 0;
				int Right = -1;
				if(Table.Columns.Count > 1) {
					lookUpColumnInfo = Table.Columns[Table.Columns.Count - 1];
					Right = lookUpColumnInfo.LeftSide + lookUpColumnInfo.Width;
				}
				while(Left <= Right) {
					if(IntInRange(pt.X, Left - 1, Left + 2)) {
						mi.hitTest = LookUpHitTest.ColumnEdge;
						mi.Index = i;
						return mi;
					}
					if(pt.X < Left - 1) {
						mi.hitTest = LookUpHitTest.Column;
						mi.Index = i;
						return mi;
					}
					// When the next column lookup yields null, the point is given to the last
					// column examined.
					if((lookUpColumnInfo = Table.Columns[++i]) == null) {
						mi.hitTest = LookUpHitTest.Column;
						mi.Index = i - 1;
						return mi;
					}
					Left += lookUpColumnInfo.Width;
				}
			}
			if(viewInfo.TableRect.Contains(pt)) {
				// Row under the point, e.g. 40 px below the top with 18 px rows gives visible row
				// 2, then offset by TopVisibleRow; past the record count it counts as empty table
				// area.
				int ind = (pt.Y - viewInfo.TableRect.Top) / Table.RowHeight;
				if(ind >= Properties.RecordCount) {
					mi.hitTest = LookUpHitTest.TableArea;
					return mi;
				}
				mi.hitTest = LookUpHitTest.Row;
				mi.Index = ind + TopVisibleRow;
				return mi;
			}
			return mi;
		}
		protected override void OnSelectedRowChanged(int absoluteIndex) {
			// Indexes outside the record range are ignored.
			if(absoluteIndex < 0 || absoluteIndex >= Properties.RecordCount) return;
			Table.SearchInfo.searchValue = string.Empty;
			this.Editor.valueFound = true;
			// oldValueIndex is saved around the EditValueCore assignment so it still holds the
			// open-time index for a later cancel.
			int oVI = oldValueIndex;
			Editor.EditValueCore = LookUpDataAdapter.GetValueByIndex(Properties,
				Properties.LookUpData.KeyField, absoluteIndex);
			oldValueIndex = oVI;
			Editor.SelectionLength = 0;
		}
		private void OnChangeMouseFocus(LookUpHitTest newFocus) {
			// Each special cursor is set on entering its area and reset to the arrow only when
			// leaving that same area.
			if(newFocus == LookUpHitTest.SizeGrip) Cursor = Cursors.SizeNWSE;
			else 
				if(this.mouseOwner == LookUpHitTest.SizeGrip && !this.IsSizingMode) Cursor = Cursors.Arrow;
			if(newFocus == LookUpHitTest.ColumnEdge) this.Cursor = Cursors.SizeWE;
			else 
				if(this.mouseOwner == LookUpHitTest.ColumnEdge) this.Cursor = Cursors.Arrow;
			if(newFocus == LookUpHitTest.Close) {
				CloseFocused = true;
				// The close button shows pressed only if the press that is still held started on
				// it.
				viewInfo.ClosePushed = (this.mouseDownInfo.hitTest == LookUpHitTest.Close);
			}
			else 
				if(this.mouseOwner == LookUpHitTest.Close) CloseFocused = false;
			this.mouseOwner = newFocus;
		}
		protected virtual bool IncrementalSearch(KeyPressEventArgs e) {
			// No search without a valid search column, or when the editor returns no criterion for
			// this key.
			if(Table.SearchInfo.columnIndex < 0 || Table.SearchInfo.columnIndex > Table.Columns.Count - 1)
				return false;
			LookUpAutoSearchCriterion sc = ((LookUpEdit)this.editor).GetSearchCriterion(ModifierKeys,
				Math.Max(0, viewInfo.BarPosition), Table.SearchInfo.searchValue, e.KeyChar);
			if(sc == null) return false;
			LookUpColumnInfo column = Table.Columns[Table.SearchInfo.columnIndex];  
			// Scans from FirstEl up to, not including, LastEl by Step; the first row whose text
			// starts with the search string takes the bar and its string is kept for the next key.
			for(int i = sc.FirstEl; i != sc.LastEl; i += sc.Step) {  
				string s = LookUpDataAdapter.GetStringByObject(LookUpDataAdapter.GetValueByIndex(Properties, column.FieldName, i), column);
				if(s.Length >= sc.SearchFor.Length) {
					if(!Properties.CaseSensitiveSearch && !s.StartsWith(sc.SearchFor))
						s = s.ToLower();
					if(s.StartsWith(sc.SearchFor)) {
						SetBarPosition(i - viewInfo.BarPosition);
						Table.SearchInfo.searchValue = sc.SearchFor; 
						return true;  
					}
				}
			}
			return false; 
		}
		protected virtual void OnEnterValue(int rowIndex, int cellIndex) {
			IList list = Properties.DataSource;
			// A row outside the data source restores the previous value instead of committing.
			if(list == null || rowIndex < 0 || rowIndex >= list.Count) {
				OnExit();  
				return;
			}
			editor.EditValueCore = LookUpDataAdapter.GetValueByIndex(Properties, Properties.LookUpData.KeyField, rowIndex);
			LookUpEdit le = (LookUpEdit)editor;
			if(!le.valueFound) {
				le.valueFound = true;
				// If the editor had not matched its value, its text is rebuilt from the new key.
				le.Text = le.Properties.GetDisplayText(editor.EditValue);
				viewInfo.DrawBar = true;
			}
			Table.ValueIndex = viewInfo.BarPosition;
			SavePopupOptions();
			RaiseCloseUp(true);
		}
		protected virtual void SavePopupOptions() {
			Properties.BeginUpdate();
			try {
				Properties.LookUpData.KeyValue = this.editor.EditValue;
				// The current row count, width and column widths are stored so the next opening
				// reproduces this layout.
				Properties.DropDownRows = Table.VisibleRowCount;
				Properties.PopupWidth = this.ClientSize.Width;
				for(int i = 0; i < Table.Columns.Count; i++) {
					LookUpColumnInfo column = Table.Columns[i];
					LookUpColumnInfo pColumn = Properties.LookUpData.ListFields[column.FieldName];
					pColumn.Width = column.Width;
					if(i == Table.Columns.Count - 1)
						pColumn.Width += (vScrollBar.Visible ? vScrollBar.Width : 0) + 2 * BorderWidth;  
				}
			} finally {
				Properties._wasUserModified = true;
				// Ends the batch started by BeginUpdate, after marking the properties as changed
				// by the user.
				Properties.CancelUpdate();
			}
		}
		protected virtual void OnExit() {
			if(viewInfo == null) return;
			IList list = Properties.DataSource;
			// With no data or an out-of-range saved index the value becomes DBNull.
			if(list == null || oldValueIndex < 0 || oldValueIndex >= list.Count) 
				editor.EditValueCore = System.DBNull.Value;
			else {
				editor.EditValueCore = LookUpDataAdapter.GetValueByIndex(Properties, Properties.LookUpData.KeyField, oldValueIndex);
				Properties.LookUpData.KeyValue = editor.EditValue;
			}
			Table.ValueIndex = oldValueIndex;
			SavePopupOptions();
		}
		public override void RaiseCloseUp(bool apply) {
			// Closing without applying restores the old value first; the auto-scroll timer is
			// stopped in both cases.
			if(!apply)	OnExit();
			if(this.scrollTimer != null) this.scrollTimer.Enabled = false;
			base.RaiseCloseUp(apply);
		}
		private bool IntInRange(int x, int left, int right) {
			// True when left < x <= right.
			return (x > left) && !(x > right);
		}
		private bool IsSizingMode { get { 
				return mouseDownInfo.hitTest == LookUpHitTest.SizeGrip || mouseDownInfo.hitTest == LookUpHitTest.ColumnEdge;
			} }
		private bool CloseFocused {
			get { return viewInfo.CloseFocused; }
			set { 
				viewInfo.CloseFocused  = value; 
				// Repaints the close button whenever its hot state changes.
				Invalidate(viewInfo.CloseRect);
			}
		}
		internal bool IsClientSizing { get { return sizeInfo.IsClientSizing; } }
	}
	public class CheckInputCharEventArgs : CancelEventArgs {
		/// <summary>
		/// Holds the edit state before and after one typed character, for handlers to inspect or
		/// cancel.
		/// </summary>
		string oldText, newText;
		int start, length;
		char newChar;
		public string OldText { get { return oldText; } }
		public string NewText { get { return newText; } }
		public int SelectionStart { get { return start; } }
		public int SelectionLength { get { return length; } }
		public char NewChar { get { return newChar; } }
		public CheckInputCharEventArgs(char newChar, int selectionStart, int selectionLength, string text) {
			this.newChar = newChar;
			if(!System.Char.IsControl(newChar) && newChar != 8) // '8' is backspace
				newText = text.Substring(0, selectionStart) + newChar + text.Substring(selectionStart + selectionLength);
			else 
				newText = text;
			this.start = selectionStart;
			this.length = selectionLength;
			this.oldText = text;

			Cancel = false;
		}
	}
}
