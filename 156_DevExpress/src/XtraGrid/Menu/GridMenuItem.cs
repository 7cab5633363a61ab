/*
 * Owner-drawn Windows Forms menu item that paints an optional 16-pixel image or check mark in a
 * left gutter, with the text to its right. The constructor hooks its own measure and draw handlers
 * and fixes the row height from the system menu font.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace DevExpress.XtraGrid.Menu {
	internal class GridMenuItem : MenuItem {
		private Bitmap image;
		private bool compsiteWidth;
		private const int indention = 20;
		private int textheight;

		/// <summary>
		/// This overload turns owner drawing off; the other shorthand overloads turn it on.
		/// </summary>
		public GridMenuItem(string s) : this (s, null, null, false, false) {
		}

		public GridMenuItem(string s, EventHandler e) : this (s, e, null, true, false) {
		}

		public GridMenuItem(string s, EventHandler e, Image im) : this (s, e, im, true, false) {
		}

		public GridMenuItem(string s, EventHandler e, Image im, bool ownerdraw) : this(s, e, im, ownerdraw, false) {
		}

		public GridMenuItem(string s, EventHandler e, Image im, bool ownerdraw, bool compositewidth) {
			compsiteWidth = compositewidth;
			Text = s;
			Click += e;
			// The image must be a Bitmap or this cast throws, and MakeTransparent then alters the
			// caller's bitmap itself.
			image = (Bitmap)im;
			if(image != null)
				image.MakeTransparent();
			DrawItem += new DrawItemEventHandler(mi_DrawItem);
			MeasureItem += new MeasureItemEventHandler(mi_MeasureItem);
			OwnerDraw = ownerdraw;
			// Row height is the menu font height plus 4 but never under 20; for example, a
			// 13-pixel font gives max(17, 20) = 20.
			textheight = Math.Max(SystemInformation.MenuFont.Height + 4, indention);
		}

		private void mi_MeasureItem(object sender, MeasureItemEventArgs e) {
			e.ItemWidth = (int)e.Graphics.MeasureString(Text, SystemInformation.MenuFont).Width;
			e.ItemHeight = textheight;
			if(compsiteWidth)
				e.ItemWidth += indention;
		}

		private void mi_DrawItem(object sender, DrawItemEventArgs e) {
			Cursor.Hide();
			try {
				MenuItem mi = sender as MenuItem;
				SolidBrush sb = new SolidBrush(e.ForeColor);
				// Text starts 24 pixels in, the gutter plus 4. Text and the 16x16 box are centred
				// vertically in the row, so a 20-pixel row puts the box 2 pixels below the top.
				int textleftpos = e.Bounds.Left + indention + 4;
				int texttoppos = e.Bounds.Top + (textheight - e.Font.Height) / 2;
				int boxtoppos = e.Bounds.Top + (textheight - 16) / 2;
				Rectangle boximgpos = new Rectangle(4, boxtoppos, 16, 16);
				Graphics g = e.Graphics;
				// With an image, the box grows to 18x18 so that a checked item's sunken border
				// frames the image.
				if(image != null)
					boximgpos.Inflate(1, 1);
				e.DrawBackground();
				e.DrawFocusRectangle();
				if((e.State & DrawItemState.Selected) == 0) {
					g.FillRectangle(new SolidBrush(SystemColors.Menu), e.Bounds);
					// A disabled, unselected item first gets a white copy of its text shifted one
					// pixel; the grey text drawn last lies over it to look embossed.
					if((e.State & DrawItemState.Disabled) != 0) {
						sb = new SolidBrush(Color.White);
						g.DrawString(mi.Text, e.Font, sb, textleftpos + 1, texttoppos + 1);
					}
				}
				if((e.State & DrawItemState.Checked) != 0) {
					g.FillRectangle(SystemBrushes.ControlLightLight, boximgpos);
					ControlPaint.DrawBorder3D(g, boximgpos, Border3DStyle.SunkenOuter);
					if(image == null)
						ControlPaint.DrawCheckBox(g, boximgpos, ButtonState.Checked | ButtonState.Flat);
				}
				if((e.State & DrawItemState.Disabled) != 0) {
					sb = new SolidBrush(SystemColors.ControlDark);
					if((e.State & DrawItemState.Selected) != 0)
						g.FillRectangle(new SolidBrush(SystemColors.ControlDarkDark), e.Bounds);
					if(image != null)
						ControlPaint.DrawImageDisabled(g, image, 4, boxtoppos, Color.Black);
				} else
					if(image != null)
					g.DrawImageUnscaled(image, 4, boxtoppos);
				g.DrawString(mi.Text, e.Font, sb, textleftpos, texttoppos);
			} finally {
				Cursor.Show();
			}
		}
	}
}
