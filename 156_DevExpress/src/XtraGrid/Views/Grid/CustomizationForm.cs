/*
 * Shows a floating tool window that lists the grid's hidden, ungrouped columns that are allowed in
 * customization, and lets the user drag one back into the grid. The owner-drawn list box paints
 * each entry with the grid painter's column drag bitmap, drawing the pressed column in its pressed
 * look. A left press records the pressed column and captures the mouse. Moving more than 5 pixels
 * starts a column drag in the grid's handler, with points converted from form coordinates to grid
 * control coordinates. Mouse up ends the drag and clears the pressed column, and the form repaints
 * only the rows whose pressed state changed.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using System.ComponentModel;
using System.Drawing.Design;

using DevExpress.Utils;
using DevExpress.XtraGrid;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraGrid.Views.Grid;
using DevExpress.XtraGrid.Views.Grid.ViewInfo;
using DevExpress.Utils.Paint;
namespace DevExpress.XtraGrid.Views.Grid {
	/// <summary>
	/// Top-level tool window bound to one GridView; it is created hidden and shown by
	/// ShowCustomization.
	/// </summary>
	[ToolboxItem(false)]
	public class CustomizationForm : Form {
		GridView gridView;
		CustomizationListBox listBox;
		/// <summary>
		/// Column under the left button from mouse down until mouse up; the list box draws this
		/// item pressed, and null means no item is pressed.
		/// </summary>
		GridColumn pressedColumn;
		[ToolboxItem(false)]
		public class CustomizationListBox : ListBox {
			protected GridView GridView { get { return CustomizationForm.GridView; } }
			Point downPoint = Point.Empty;
			/// <summary>
			/// The cast requires the list box to be placed directly on a CustomizationForm; any
			/// other parent makes every GridView or PressedColumn access throw
			/// InvalidCastException.
			/// </summary>
			protected CustomizationForm CustomizationForm { get { return (CustomizationForm)Parent; } }
			internal CustomizationListBox() {
				this.SetStyle(ControlStyles.DoubleBuffer | ControlStyles.SupportsTransparentBackColor, true);
			}
			protected override void OnDrawItem(DrawItemEventArgs e) {
				Graphics g = e.Graphics;
				// DrawItem can arrive with index -1 when there is no item to draw, so nothing is
				// painted then.
				if(e.Index < 0) return;
				// The shared static XPaint is swapped for a fresh one while this item is drawn,
				// and the finally block restores it even if painting throws.
				DevExpress.Utils.Paint.XPaint savedGraphics = DevExpress.Utils.Paint.XPaint.Graphics;
				DevExpress.Utils.Paint.XPaint.Graphics = new DevExpress.Utils.Paint.XPaint();
				DevExpress.Utils.Paint.XPaint.Graphics.BeginPaint(e.Graphics);
				try {
				GridColumn column = this.Items[e.Index] as GridColumn;
				GridPainter painter = (GridPainter)this.GridView.PainterCore;
				GridViewInfo viewInfo = this.GridView.ViewInfo;
				GridColumn gc = column;
				Rectangle rr = GetItemRectangle(e.Index);
				// The bitmap matches the item rectangle, and the pressed flag is a reference
				// comparison with the form's PressedColumn.
				Bitmap columnBmp = painter.GetColumnDragBitmap(viewInfo, gc, rr.Size, (object)column == (object)this.CustomizationForm.PressedColumn, false);
				g.DrawImageUnscaled(columnBmp, e.Bounds);
				} finally {
					DevExpress.Utils.Paint.XPaint.Graphics.EndPaint(e.Graphics);
					DevExpress.Utils.Paint.XPaint.Graphics = savedGraphics;
				}
			}
			protected override void OnPaint(PaintEventArgs e) {
				DevExpress.Utils.Paint.XPaint.Graphics.BeginPaint(e.Graphics);
				try {
					base.OnPaint(e);
				} finally {
					DevExpress.Utils.Paint.XPaint.Graphics.EndPaint(e.Graphics);
				}
			}
			protected GridColumn ColumnByPoint(Point pt) {
				for(int i = 0; i < this.Items.Count; i ++) {
					GridColumn column = this.Items[i] as GridColumn;
					// Returns the first item whose rectangle holds the point, or null when the
					// point lies below the last item.
					if(GetItemRectangle(i).Contains(pt)) return column;
				}
				return null;
			}
			protected override void OnMouseDown(MouseEventArgs e) {
				base.OnMouseDown(e);
				downPoint = new Point(e.X, e.Y);
				if((e.Button & MouseButtons.Left) != 0) {
					GridColumn column = ColumnByPoint(downPoint);
					if(column != null) {
						this.CustomizationForm.PressedColumn = column;
						// Capture keeps move and up events coming to the list box after the
						// pointer leaves it, which the drag onto the grid relies on.
						this.Capture = true;
					}
				}
			}
			protected Point PointToGridView(Point p) {
				// Uses the form's PointToScreen because the list box fills the form's client area,
				// so their client coordinates are the same.
				return this.GridView.GridControl.PointToClient(this.CustomizationForm.PointToScreen(p));
			}
			protected override void OnMouseUp(MouseEventArgs e) {
				base.OnMouseUp(e);
				this.Capture = false;
				this.CustomizationForm.PressedColumn = null;
				// The drag is finished only if one was started, at the grid-relative point and
				// with the drag master's last drop effect.
				if(this.GridView.State == GridState.ColumnDragging) {
					Point p = PointToGridView(new Point(e.X, e.Y));
					MouseEventArgs gme = new MouseEventArgs(e.Button, e.Clicks, p.X, p.Y, e.Delta);
					Handler.DoEndDragging(gme, Handler.dragMaster.LastEffect);
				}
			}
			protected GridHandler Handler { get { return(GridHandler)this.GridView.HandlerCore; } }
			protected override void OnMouseMove(MouseEventArgs e) {
				Point pp = new Point(e.X, e.Y);
				Point p = PointToGridView(pp);
				MouseEventArgs gme = new MouseEventArgs(e.Button, e.Clicks, p.X, p.Y, e.Delta);
				if(this.GridView.State == GridState.ColumnDragging) {
					// During a drag, any button state other than the left button alone cancels it.
					if(gme.Button != MouseButtons.Left) Handler.DoCancelDragging();
					else Handler.DoColumnDragging(gme);
					return;
				}
				if(this.CustomizationForm.PressedColumn != null && (e.Button & MouseButtons.Left) != 0) {
					// Threshold of 5 pixels on either axis: a press at (10,10) starts a drag at
					// (16,10) but not at (15,10).
					if(Math.Abs(pp.X - downPoint.X) > 5 || Math.Abs(pp.Y - downPoint.Y) > 5) {
						// The handler's down-point hit info must be set before
						// DoStartColumnDragging.
						Handler.downPointHitInfo = this.GridView.CalcHitInfo(p);
						// The drag image is as wide as the list box and one item high.
						Handler.DoStartColumnDragging(this.CustomizationForm.PressedColumn, p, new Size(this.ClientSize.Width, ItemHeight));
						this.Capture = true; // Bug with DoDragDrop in .NET, that affects MouseUp unregistration
					}
				}
			}
			/// <summary>
			/// Repaints only the row of the given column; null or an unlisted column does nothing.
			/// </summary>
			internal void InvalidateColumn(GridColumn column) {
				if(column == null) return;
				for(int i = 0; i < this.Items.Count; i ++) {
					GridColumn gc = this.Items[i] as GridColumn;
					if((object)column == (object)gc) {
						this.Invalidate(GetItemRectangle(i));
						return;
					}
				}
			}
		}
		/// <summary>
		/// The item height is copied from the grid's column row height before the first UpdateSize,
		/// and size is updated again after the list is filled.
		/// </summary>
		internal CustomizationForm(GridView gridView) {
			this.pressedColumn = null;
			this.Visible = false;
			this.gridView = gridView;
			this.Text = "Customization";
			listBox = new CustomizationListBox();
			listBox.DrawMode = DrawMode.OwnerDrawFixed;
			listBox.Dock = DockStyle.Fill;
			listBox.ItemHeight = gridView.ViewInfo.ColumnRowHeight;
			this.Controls.Add(listBox);
			UpdateSize();
			this.StartPosition = FormStartPosition.Manual;
			this.ShowInTaskbar = false;
			this.MinimizeBox = false;
			this.FormBorderStyle = FormBorderStyle.FixedToolWindow;
			this.TopLevel = true;
			this.TopMost = true;
			FillListBox();
			UpdateSize();
		}
		internal void CheckAndUpdate() {
			// The form is resized only when the grid's column row height changed, but it is always
			// repainted.
			if(listBox.ItemHeight != gridView.ViewInfo.ColumnRowHeight) {
				listBox.ItemHeight = gridView.ViewInfo.ColumnRowHeight;
				UpdateSize();
			}
			Refresh();
		}
		public void UpdateSize() {
			// Width is fixed at 120; height is item height times CustomizationRowCount plus 4, so
			// 20 and 7 give 144.
			ClientSize = new Size(120, listBox.ItemHeight * gridView.CustomizationRowCount + 4);
		}
		public virtual void ShowCustomization(Point location) {
			// X of -1 means no location was given: the form's bottom-right corner is put at the
			// bottom-right corner of the grid control's parent client area, in screen coordinates.
			if(location.X == -1) {
				location = gridView.GridControl.Parent.PointToScreen(new Point(gridView.GridControl.Parent.ClientRectangle.Right, 
					gridView.GridControl.Parent.ClientRectangle.Bottom));
				location.Offset(-this.Size.Width, -this.Size.Height);
			}
			this.Location = location;
			this.Visible = true;
			this.gridView.GridControl.Focus();
		}
		public virtual void UpdateColumns() {
			FillListBox();
		}
		protected virtual void FillListBox() {
			listBox.BeginUpdate();
			try {
				listBox.Items.Clear();
				foreach(GridColumn column in this.GridView.Columns) {
					// A column is listed only when it has no visible index, no group index and the
					// ShowInCustomizationForm option set.
					if(column.VisibleIndex < 0 && column.GroupIndex < 0 && column.IsOption(ColumnOptions.ShowInCustomizationForm)) 
						listBox.Items.Add(column);
				}
			}
			finally {
				listBox.EndUpdate();
			}
		}
		public GridColumn PressedColumn {
			get { return pressedColumn; }
			set {
				// Both the old and the new pressed item are invalidated, so the previous one loses
				// its pressed look and the new one gains it.
				if(this.PressedColumn != value) {
					listBox.InvalidateColumn(pressedColumn);
					this.pressedColumn = value;
					listBox.InvalidateColumn(pressedColumn);
				}
			}
		}
		public GridView GridView { get { return gridView; } }
	}
}
