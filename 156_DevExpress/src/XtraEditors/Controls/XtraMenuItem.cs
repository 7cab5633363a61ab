/*
 * Defines a menu item that can draw itself: it measures its own size and paints its text, a 16×16
 * image, a checked mark and a disabled look, using handlers wired in the constructor. Each
 * constructor chains to the five-argument one. The single-string constructor turns owner drawing
 * off and the others turn it on unless told otherwise.
 */
namespace DevExpress.XtraEditors.Controls {
    using System;
    using System.ComponentModel;
    using System.ComponentModel.Design;
    using System.Drawing;
    using System.Drawing.Drawing2D;
    using System.Drawing.Text;
    using System.Windows.Forms;
    using System.Drawing.Design;
    using System.Drawing.Imaging;
    using DevExpress.Utils;
    using DevExpress.XtraEditors.ViewInfo;
    using DevExpress.XtraEditors.Drawing;
    using DevExpress.XtraEditors.Registrator;
    using DevExpress.XtraEditors.Repository;

    /// <summary>
    ///   <para>An owner-drawn menu item that can display an image.</para>
    /// </summary>
    [ToolboxItem(false)]
    public class XtraMenuItem : MenuItem {
		private Bitmap image;
		/// <summary>
		/// When set, the measured width is widened by indention to leave room for the image column.
		/// </summary>
		private bool compsiteWidth;
		const int indention = 20;
		/// <summary>
		/// Item height: the menu font height plus 4, but at least indention (20), so a 16-pixel
		/// image always fits.
		/// </summary>
		private int textheight;

		/// <summary>
		///   <para>Initializes a new instance of the XtraMenuItem class.</para>
		/// </summary>
		public XtraMenuItem(string s) : this(s, null, null, false, false) {
		}
		/// <summary>
		///   <para>Initializes a new instance of the XtraMenuItem class.</para>
		/// </summary>
		public XtraMenuItem(string s, EventHandler e) : this(s, e, null, true, false) {
		}
		/// <summary>
		///   <para>Initializes a new instance of the XtraMenuItem class.</para>
		/// </summary>
		public XtraMenuItem(string s, EventHandler e, Image im) : this(s, e, im, true, false) {
		}
		/// <summary>
		///   <para>Initializes a new instance of the XtraMenuItem class.</para>
		/// </summary>
		public XtraMenuItem(string s, EventHandler e, Image im, bool ownerdraw) : this(s, e, im, ownerdraw, false) {
		}
		
        /// <summary>
        ///   <para>Initializes a new instance of the XtraMenuItem class.</para>
        /// </summary>
        public XtraMenuItem(string s, EventHandler e, Image im, bool ownerdraw, bool compositewidth) {
			this.compsiteWidth = compositewidth;
			Text = s;
			Click += e;
			this.image = (Bitmap)im;
			if(image != null)
				image.MakeTransparent();
			DrawItem += new DrawItemEventHandler(mi_DrawItem);
			MeasureItem += new MeasureItemEventHandler(mi_MeasureItem);
			OwnerDraw = ownerdraw;
			textheight = Math.Max(SystemInformation.MenuFont.Height + 4, indention);
		}

		void mi_MeasureItem(object sender, MeasureItemEventArgs e) {
			e.ItemWidth = (int)e.Graphics.MeasureString(Text, SystemInformation.MenuFont).Width;
			e.ItemHeight = textheight;
			if(compsiteWidth) 
				e.ItemWidth += indention;
		}
		void mi_DrawItem(object sender, DrawItemEventArgs e) {
			MenuItem mi = sender as MenuItem;
			SolidBrush brush = new SolidBrush(e.ForeColor);
			int tx = e.Bounds.Left + indention + 4;
			// Text starts after the 20-pixel image column plus 4 pixels, and both the text and the
			// 16-pixel image are centred vertically in textheight.
			int ty = e.Bounds.Top + (textheight - e.Font.Height) / 2;
			int iy = e.Bounds.Top + (textheight - 16) / 2;
			Rectangle ri = new Rectangle(4, iy, 16, 16);
			Graphics g = e.Graphics;
			StringFormat format = new StringFormat();
			if(image != null)
				ri.Inflate(1, 1);
			format.HotkeyPrefix = HotkeyPrefix.Show;
			e.DrawBackground();
			e.DrawFocusRectangle();
			if((e.State & DrawItemState.Selected) == 0) {
				g.FillRectangle(SystemBrushes.Menu, e.Bounds);
				if((e.State & DrawItemState.Disabled) != 0) {
					// A disabled, unselected item first gets white text offset by one pixel. The
					// gray text drawn at the end lands on top of it, which gives an embossed look.
					brush = Brushes.White as SolidBrush;
					g.DrawString(mi.Text, e.Font, brush, tx + 1, ty + 1, format);
				}
			}
			if((e.State & DrawItemState.Checked) != 0) {
				g.FillRectangle(SystemBrushes.ControlLightLight, ri);
				ControlPaint.DrawBorder3D(g, ri, Border3DStyle.SunkenOuter);
				// With no image, a checked item shows a checkbox glyph inside the sunken box
				// instead.
				if(image == null)
					ControlPaint.DrawCheckBox(g, ri, ButtonState.Checked | ButtonState.Flat);
			}
			if((e.State & DrawItemState.Disabled) != 0) {
				brush = SystemBrushes.ControlDark as SolidBrush;
				// A disabled item that is selected gets a dark background before its text is
				// drawn.
				if((e.State & DrawItemState.Selected) != 0) 
					g.FillRectangle(SystemBrushes.ControlDarkDark, e.Bounds);
				if(image != null) 
					ControlPaint.DrawImageDisabled(g, image, 4, iy, Color.Black);
			} else if(image != null)
				g.DrawImageUnscaled(image, 4, iy);
			g.DrawString(mi.Text, e.Font, brush, tx, ty, format);
		}
		
    }

}	
