/*
 * Shows a list of colors, each row drawn as a framed swatch followed by its name, with selection
 * and focus painted by the list itself.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace DevExpress.XtraEditors.Controls {

	internal class ColorListBoxItem {
		public Color Color;
		public string Name;
		internal ColorListBoxItem(Color color, string colorName) {
			Color = color;
			Name = colorName;
		}
	}

	internal class CustomColorItem {
		public Color Color;
		public Rectangle Rect;
		internal CustomColorItem() {
			Color = Color.White;
			Rect = Rectangle.Empty;
		}
	}

	[System.ComponentModel.ToolboxItem(false)]
	public class ColorListBox : ListBoxControl {

		public ColorListBox() {
			// Fixed owner draw makes DrawItem fire for every row, with all rows at one height.
			DrawMode = DrawMode.OwnerDrawFixed;
			DrawItem += new DrawItemEventHandler(OnDrawItem);
			BorderStyle = BorderStyle.Fixed3D;
		}
		protected override void Dispose(bool disposing) {
			if(disposing) {
				DrawItem -= new DrawItemEventHandler(OnDrawItem);
			}
			base.Dispose(disposing);
		}
		private void OnDrawItem(object sender, DrawItemEventArgs e) {
			// A negative index has no item to draw.
			if(e.Index < 0) return;
			Graphics g = e.Graphics;
			// Every item must be a ColorListBoxItem, or this cast throws.
			ColorListBoxItem item = (ColorListBoxItem)Items[e.Index];
			Brush backBrush, foreBrush;
			if((e.State & DrawItemState.Selected) != 0) {
				backBrush = SystemBrushes.ActiveCaption;
				foreBrush = SystemBrushes.ActiveCaptionText;
			}
			else {
				backBrush = SystemBrushes.Window;
				foreBrush = SystemBrushes.WindowText;
			}
			DevExpress.Utils.Paint.XPaint.Graphics.BeginPaint(g);
			try {
				DevExpress.Utils.Paint.XPaint.Graphics.FillRectangle(g, backBrush, e.Bounds);
				if((e.State & DrawItemState.Focus) != 0) 
					ControlPaint.DrawFocusRectangle(g, e.Bounds);
				// The swatch frame sits 2 px in from the row edge and is 22 px wide. Its fill is
				// inset one more pixel, and the text starts 26 px from the left.
				Rectangle rect = Rectangle.Inflate(e.Bounds, -2, -2);
				rect.Width = 22;
				DevExpress.Utils.Paint.XPaint.Graphics.DrawRectangle(g, SystemPens.WindowFrame, rect);
				rect.Inflate(-1, -1);
				DevExpress.Utils.Paint.XPaint.Graphics.FillRectangle(g, new SolidBrush(item.Color), rect);
				Rectangle textBounds = new Rectangle(e.Bounds.Left + 26, e.Bounds.Top, e.Bounds.Width - 26, e.Bounds.Bottom);
				DevExpress.Utils.Paint.XPaint.Graphics.DrawString(g, item.Name, e.Font, foreBrush, textBounds, new StringFormat());
			}
			finally {
				DevExpress.Utils.Paint.XPaint.Graphics.EndPaint(g);
			}
		}
		protected override void RefreshProperties() {}
		/// <summary>
		/// Counts whole rows that fit: a list 100 px tall with 16 px rows gives 6.
		/// </summary>
		public override int RowsCount { get { return (Height / GetItemHeight(0)); } }
	}
}
