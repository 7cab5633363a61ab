// Stand-in, written for this project: the mouse and keyboard handler of a GridView, written from
// how GridView, GridControl and CustomizationForm call it: focusing rows and cells, opening the
// editor, sorting by header clicks, sizing columns and rows, dragging columns to the group panel
// or to another position, context menus, the wheel and the navigation keys. Not the vendor's code.
using System;
using System.Drawing;
using System.Windows.Forms;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraGrid.Menu;
using DevExpress.XtraGrid.Views.Base;
using DevExpress.XtraGrid.Views.Grid.ViewInfo;

namespace DevExpress.XtraGrid.Views.Grid {
	// The state of a column drag: the effect the drop would have where the mouse is now.
	public class GridDragMaster {
		public DragDropEffects LastEffect = DragDropEffects.None;
		public GridColumn Column;
		public Point StartPoint;
	}

	public class GridHandler : BaseViewHandler {
		const int DragStartDistance = 5;
		internal GridHitInfo downPointHitInfo = new GridHitInfo();
		internal GridDragMaster dragMaster = new GridDragMaster();
		bool cancellingDrag;

		public GridHandler(GridView view) : base(view) { }
		public new GridView View { get { return (GridView)base.View; } }

		protected override bool RequireMouse(MouseEventArgs e) {
			GridState s = View.State;
			return s == GridState.ColumnSizing || s == GridState.RowSizing || s == GridState.RowDetailSizing ||
				s == GridState.ColumnDragging || s == GridState.ColumnDown;
		}

		#region mouse
		protected override bool OnMouseDown(MouseEventArgs e) {
			GridView view = View;
			Point pt = new Point(e.X, e.Y);
			GridHitInfo hit = view.CalcHitInfo(pt);
			downPointHitInfo = hit;
			base.OnMouseDown(e);
			if(e.Button == MouseButtons.Right) {
				ShowMenu(hit, pt);
				return true;
			}
			if(e.Button != MouseButtons.Left) return false;
			switch(hit.HitTest) {
				case GridHitTest.ColumnEdge:
					view.StartColumnSizing(hit.Column, pt);
					return true;
				case GridHitTest.RowEdge:
					view.StartRowSizing(hit.RowHandle, pt);
					return true;
				case GridHitTest.RowDetailEdge:
					view.StartRowDetailSizing(hit.RowHandle, pt);
					return true;
				case GridHitTest.Column:
				case GridHitTest.GroupPanelColumn:
					view.SetState(GridState.ColumnDown);
					view.ViewInfo.SelectionInfo.SetPressedInfo(hit);
					return true;
				case GridHitTest.ColumnFilterButton:
				case GridHitTest.GroupPanelColumnFilterButton:
				case GridHitTest.FilterCloseButton:
				case GridHitTest.ColumnButton:
					view.ViewInfo.SelectionInfo.SetPressedInfo(hit);
					return true;
				case GridHitTest.RowGroupButton:
					view.FocusedRowHandle = hit.RowHandle;
					if(!view.DisableGroupRowExpansion) view.SetRowExpanded(hit.RowHandle, !view.GetRowExpanded(hit.RowHandle));
					return true;
				case GridHitTest.CellButton:
					view.FocusedRowHandle = hit.RowHandle;
					view.SetMasterRowExpanded(hit.RowHandle, !view.GetMasterRowExpanded(hit.RowHandle));
					return true;
				case GridHitTest.RowCell:
				case GridHitTest.Row:
				case GridHitTest.RowIndicator:
				case GridHitTest.RowPreview:
					FocusRow(hit);
					return true;
			}
			return false;
		}
		// Focuses the clicked row (and cell), updates the selection and, unless editing starts with
		// a double click, opens the editor of a clicked cell that already had the focus.
		void FocusRow(GridHitInfo hit) {
			GridView view = View;
			int prev = view.FocusedRowHandle;
			bool wasFocusedCell = prev == hit.RowHandle && hit.Column != null && view.FocusedColumn == hit.Column;
			view.FocusedRowHandle = hit.RowHandle;
			if(view.FocusedRowHandle != hit.RowHandle) return;
			if(hit.HitTest == GridHitTest.RowCell && hit.Column != null) view.FocusedColumn = hit.Column;
			view.DoAfterMoveFocusedRow(0, Keys.None, prev);
			if(hit.HitTest == GridHitTest.RowCell && !view.DoubleClickEdit && wasFocusedCell) view.ShowEditor();
		}
		protected override bool OnMouseMove(MouseEventArgs e) {
			GridView view = View;
			Point pt = new Point(e.X, e.Y);
			base.OnMouseMove(e);
			switch(view.State) {
				case GridState.ColumnSizing:
				case GridState.RowSizing:
				case GridState.RowDetailSizing:
					view.DoSizing(pt);
					return true;
				case GridState.ColumnDown:
					if(e.Button == MouseButtons.Left && downPointHitInfo.Column != null &&
						(Math.Abs(pt.X - downPointHitInfo.HitPoint.X) > DragStartDistance || Math.Abs(pt.Y - downPointHitInfo.HitPoint.Y) > DragStartDistance)) {
						if(view.CanDragColumn(downPointHitInfo.Column)) DoStartColumnDragging(downPointHitInfo.Column, pt, Size.Empty);
					}
					return true;
				case GridState.ColumnDragging:
					DoColumnDragging(e);
					return true;
			}
			GridHitInfo hit = view.CalcHitInfo(pt);
			view.ViewInfo.SelectionInfo.SetHotTrackInfo(hit);
			view.CheckHotTrackMouseMove(hit);
			if(view.GridControl != null) {
				if(hit.HitTest == GridHitTest.ColumnEdge && view.CanResizeColumn(hit.Column)) view.GridControl.Cursor = Cursors.SizeWE;
				else if((hit.HitTest == GridHitTest.RowEdge && view.CanResizeRow(hit.RowHandle)) || hit.HitTest == GridHitTest.RowDetailEdge) view.GridControl.Cursor = Cursors.SizeNS;
				else view.GridControl.Cursor = Cursors.Default;
			}
			return false;
		}
		protected override bool OnMouseUp(MouseEventArgs e) {
			GridView view = View;
			Point pt = new Point(e.X, e.Y);
			base.OnMouseUp(e);
			switch(view.State) {
				case GridState.ColumnSizing:
				case GridState.RowSizing:
				case GridState.RowDetailSizing:
					view.EndSizing();
					view.SetState(GridState.Normal);
					return true;
				case GridState.ColumnDragging:
					DoEndDragging(e, dragMaster.LastEffect);
					return true;
			}
			GridSelectionInfo si = view.ViewInfo.SelectionInfo;
			if(si.PressedInfo.IsValid) {
				GridHitInfo pressed = si.PressedInfo;
				GridHitInfo hit = view.CalcHitInfo(pt);
				bool same = hit.HitTest == pressed.HitTest && hit.Column == pressed.Column;
				if(view.State == GridState.ColumnDown) view.SetState(GridState.Normal);
				si.ClearPressedInfo();
				if(same && e.Button == MouseButtons.Left) view.DoClickAction(pressed);
				return true;
			}
			if(view.State == GridState.ColumnDown) view.SetState(GridState.Normal);
			return false;
		}
		protected override bool OnMouseWheel(MouseEventArgs e) {
			base.OnMouseWheel(e);
			GridView view = View;
			if(view.IsEditing) view.CloseEditor();
			int lines = SystemInformation.MouseWheelScrollLines;
			if(lines <= 0) lines = 3;
			view.TopRowIndex -= e.Delta / 120 * lines;
			return true;
		}
		protected override void OnMouseLeave(EventArgs e) {
			base.OnMouseLeave(e);
			if(View.ViewInfo != null) View.ViewInfo.SelectionInfo.SetHotTrackInfo(new GridHitInfo());
		}
		protected override void OnDoubleClick(EventArgs e) {
			base.OnDoubleClick(e);
			GridView view = View;
			GridHitInfo hit = downPointHitInfo;
			if(!hit.IsValid) return;
			if(hit.HitTest == GridHitTest.RowCell && view.DoubleClickEdit) view.ShowEditor();
			else if(hit.InRow && view.IsGroupRow(hit.RowHandle) && hit.HitTest != GridHitTest.RowGroupButton && !view.DisableGroupRowExpansion)
				view.SetRowExpanded(hit.RowHandle, !view.GetRowExpanded(hit.RowHandle));
		}
		// The column, footer and group panel menus, as far as the menu options allow.
		void ShowMenu(GridHitInfo hit, Point pt) {
			GridView view = View;
			if(hit.InColumn || hit.HitTest == GridHitTest.ColumnPanel) {
				if(!view.IsMenuOption(MenuOptionsFlags.EnableColumnMenu)) return;
				GridColumnMenu menu = new GridColumnMenu();
				menu.InitMenu(hit.Column, view);
				view.DoShowGridMenu(menu, pt);
			} else if(view.ViewInfo.ViewRects.Footer.Contains(pt)) {
				if(!view.IsMenuOption(MenuOptionsFlags.EnableFooterMenu)) return;
				GridColumn column = ColumnAtX(pt.X);
				if(column == null) return;
				GridFooterMenu menu = new GridFooterMenu();
				menu.InitMenu(column, null);
				view.DoShowGridMenu(menu, pt);
			} else if(hit.InGroupPanel) {
				if(!view.IsMenuOption(MenuOptionsFlags.EnableGroupPanelMenu)) return;
				GridGroupPanelMenu menu = new GridGroupPanelMenu();
				menu.InitMenu(view);
				view.DoShowGridMenu(menu, pt);
			}
		}
		GridColumn ColumnAtX(int x) {
			foreach(GridColumnInfo ci in View.ViewInfo.ColumnsInfo.Columns)
				if(ci.Type == GridColumnInfoType.DataColumn && x >= ci.Bounds.Left && x < ci.Bounds.Right) return ci.Column;
			return null;
		}
		#endregion

		#region sorting
		// A header click sorts by the column: ascending first, then reversing; Ctrl removes the
		// column's sorting and Shift keeps the other sorted columns.
		internal void DoMouseSortColumn(GridColumn column, Keys modifiers) {
			GridView view = View;
			if(column == null || !view.CanSortColumn(column)) return;
			ColumnSortOrder order;
			if((modifiers & Keys.Control) != 0) order = ColumnSortOrder.None;
			else order = column.SortOrder == ColumnSortOrder.Ascending ? ColumnSortOrder.Descending : ColumnSortOrder.Ascending;
			view.BeginSort();
			try {
				if((modifiers & (Keys.Shift | Keys.Control)) == 0) {
					foreach(GridColumn col in view.Columns)
						if(col != column && col.GroupIndex < 0 && col.SortOrder != ColumnSortOrder.None) col.SortOrder = ColumnSortOrder.None;
				}
				column.SortOrder = order;
			} finally {
				view.EndSort();
			}
		}
		#endregion

		#region column dragging
		internal void DoStartColumnDragging(GridColumn column, Point p, Size size) {
			if(column == null) return;
			dragMaster.Column = column;
			dragMaster.StartPoint = p;
			dragMaster.LastEffect = DragDropEffects.None;
			View.SetState(GridState.ColumnDragging);
			if(View.GridControl != null) View.GridControl.Capture = true;
		}
		// A drop on the column headers or the group panel moves the column there.
		internal void DoColumnDragging(MouseEventArgs e) {
			GridHitInfo hit = View.CalcHitInfo(new Point(e.X, e.Y));
			bool canDrop = hit.InColumnPanel || (hit.InGroupPanel && View.CanGroupColumn(dragMaster.Column));
			dragMaster.LastEffect = canDrop ? DragDropEffects.Move : DragDropEffects.None;
			if(View.GridControl != null) View.GridControl.Cursor = canDrop ? Cursors.Hand : Cursors.No;
		}
		internal void DoEndDragging(MouseEventArgs e, DragDropEffects effect) {
			GridView view = View;
			GridColumn column = dragMaster.Column;
			Point pt = new Point(e.X, e.Y);
			DoCancelDragging();
			if(column == null || effect != DragDropEffects.Move) return;
			GridHitInfo hit = view.CalcHitInfo(pt);
			view.BeginUpdate();
			try {
				if(hit.InGroupPanel) {
					if(!view.CanGroupColumn(column)) return;
					int index = 0;
					foreach(GridColumnInfo ci in view.ViewInfo.GroupColumnsInfo.Columns)
						if(ci.Column != column && pt.X > ci.Bounds.Left + ci.Bounds.Width / 2) index++;
					column.GroupIndex = index;
				} else if(hit.InColumnPanel) {
					int index = 0;
					foreach(GridColumnInfo ci in view.ViewInfo.ColumnsInfo.Columns)
						if(ci.Type == GridColumnInfoType.DataColumn && ci.Column != column && pt.X > ci.Bounds.Left + ci.Bounds.Width / 2) index++;
					if(column.GroupIndex >= 0) column.GroupIndex = -1;
					column.VisibleIndex = index;
				}
			} finally {
				view.EndUpdate();
			}
		}
		internal void DoCancelDragging() {
			if(cancellingDrag) return;
			cancellingDrag = true;
			try {
				dragMaster.Column = null;
				dragMaster.LastEffect = DragDropEffects.None;
				if(View.GridControl != null) {
					View.GridControl.Capture = false;
					View.GridControl.Cursor = Cursors.Default;
				}
				if(View.State == GridState.ColumnDragging) View.SetState(GridState.Normal);
			} finally {
				cancellingDrag = false;
			}
		}
		#endregion

		#region keyboard
		protected override bool NeedTab() { return View.IsBehaviorOption(BehaviorOptionsFlags.UseTabKey); }
		protected override bool NeedEscape() { return View.IsEditing; }
		protected override bool NeedEnterKey() { return true; }

		internal bool IsNavKey(Keys key) {
			switch(key & Keys.KeyCode) {
				case Keys.Up: case Keys.Down: case Keys.PageUp: case Keys.PageDown:
				case Keys.Home: case Keys.End: case Keys.Left: case Keys.Right:
					return true;
			}
			return false;
		}
		// Moves the focus for a navigation key: rows with Up, Down, PageUp, PageDown and
		// Ctrl+Home/End, cells with Left, Right, Home and End; Left and Right collapse and expand
		// a focused group row.
		internal void DoNavigation(KeyEventArgs e) {
			GridView view = View;
			int page = Math.Max(1, view.ViewInfo.RowsInfo.Rows.Count - 1);
			switch(e.KeyCode) {
				case Keys.Up: view.DoMoveFocusedRowCore(-1, Keys.Up); break;
				case Keys.Down: view.DoMoveFocusedRowCore(1, Keys.Down); break;
				case Keys.PageUp: view.DoMoveFocusedRowCore(-page, Keys.PageUp); break;
				case Keys.PageDown: view.DoMoveFocusedRowCore(page, Keys.PageDown); break;
				case Keys.Home:
					if(e.Control) view.DoMoveFocusedRowCore(-view.RowCount, Keys.Home);
					else view.FocusedColumn = FirstFocusableColumn(false);
					break;
				case Keys.End:
					if(e.Control) view.DoMoveFocusedRowCore(view.RowCount, Keys.End);
					else view.FocusedColumn = FirstFocusableColumn(true);
					break;
				case Keys.Left:
				case Keys.Right:
					bool right = e.KeyCode == Keys.Right;
					if(view.IsGroupRow(view.FocusedRowHandle)) {
						if(!view.DisableGroupRowExpansion) view.SetRowExpanded(view.FocusedRowHandle, right);
					} else view.DoMoveFocusedColumn(right ? 1 : -1);
					break;
				default: return;
			}
			e.Handled = true;
		}
		GridColumn FirstFocusableColumn(bool fromEnd) {
			GridView view = View;
			int count = view.VisibleColumns.Count;
			for(int i = 0; i < count; i++) {
				GridColumn col = view.GetVisibleColumn(fromEnd ? count - 1 - i : i);
				if(col.IsOption(ColumnOptions.CanFocused)) return col;
			}
			return view.FocusedColumn;
		}
		protected override bool ProcessGridKey(KeyEventArgs e) {
			GridView view = View;
			if(view.IsEditing) {
				switch(e.KeyCode) {
					case Keys.Enter: view.CloseEditor(); return true;
					case Keys.Escape: view.HideEditor(); return true;
					case Keys.Up: case Keys.Down: case Keys.PageUp: case Keys.PageDown:
						view.CloseEditor();
						DoNavigation(e);
						return true;
				}
				return false;
			}
			if(IsNavKey(e.KeyData & ~(Keys.Control | Keys.Shift))) {
				DoNavigation(e);
				return e.Handled;
			}
			switch(e.KeyCode) {
				case Keys.Enter:
				case Keys.F2:
					view.ShowEditor();
					return true;
				case Keys.Escape:
					if(view.FocusedRowModified) {
						view.CancelUpdateCurrentRow();
						view.InvalidateRow(view.FocusedRowHandle);
						return true;
					}
					return false;
				case Keys.Tab:
					if(!NeedTab()) return false;
					view.DoMoveFocusedColumn(e.Shift ? -1 : 1);
					return true;
				case Keys.A:
					if(e.Control && view.IsMultiSelect) {
						view.SelectAll();
						return true;
					}
					return false;
			}
			return false;
		}
		#endregion
	}
}
