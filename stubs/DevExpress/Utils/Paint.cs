// Stand-in, written for this project: the painting helper of the controls (XPaint) and the
// parameters of its multi-colour text drawing, written from how the project's controls call them.
// It paints with plain GDI+ through System.Drawing. Not the vendor's code.
using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;

namespace DevExpress.Utils.Paint {
	// One run of characters drawn with its own brushes.
	public class CharacterRangeWithFormat {
		public int First;
		public int Length;
		public Brush ForeBrush;
		public Brush BackBrush;
		public CharacterRangeWithFormat(int first, int length, Brush foreBrush, Brush backBrush) {
			First = first;
			Length = length;
			ForeBrush = foreBrush;
			BackBrush = backBrush;
		}
	}

	public class MultiColorDrawStringParams {
		public string Text;
		public Font Font;
		public Rectangle Bounds;
		public Brush BackBrush;
		public StringFormat Format;
		public CharacterRangeWithFormat[] Ranges;
	}

	public class XPaint : IDisposable {
		static XPaint graphics = new XPaint();
		// The painter the controls draw through; GridPainter swaps it for a while and puts it back.
		public static XPaint Graphics {
			get { return graphics; }
			set { graphics = value == null ? new XPaint() : value; }
		}

		public XPaint() { }
		public virtual void Dispose() { }

		public virtual void BeginPaint(System.Drawing.Graphics g) { }
		public virtual void EndPaint(System.Drawing.Graphics g) { }
		public virtual void BeginCalc(System.Drawing.Graphics g) { }
		public virtual void EndCalc(System.Drawing.Graphics g) { }

		public virtual void FillRectangle(System.Drawing.Graphics g, Brush brush, Rectangle r) {
			if(brush == null || r.Width <= 0 || r.Height <= 0) return;
			g.FillRectangle(brush, r);
		}
		public virtual void FillRectangle(System.Drawing.Graphics g, Brush brush, int l, int t, int w, int h) {
			FillRectangle(g, brush, new Rectangle(l, t, w, h));
		}
		public virtual void FillGradientRectangle(System.Drawing.Graphics g, Brush brush, Rectangle r) {
			FillRectangle(g, brush, r);
		}
		public virtual void FillRegion(System.Drawing.Graphics g, Brush brush, Region region) {
			if(brush == null || region == null) return;
			g.FillRegion(brush, region);
		}
		// Draws the outline inside r, so the frame stays within the rectangle.
		public virtual void DrawRectangle(System.Drawing.Graphics g, Pen pen, Rectangle r) {
			if(pen == null || r.Width <= 0 || r.Height <= 0) return;
			g.DrawRectangle(pen, r.X, r.Y, r.Width - 1, r.Height - 1);
		}
		public virtual void DrawFocusRectangle(System.Drawing.Graphics g, Rectangle r, Color foreColor, Color backColor) {
			if(r.Width <= 0 || r.Height <= 0) return;
			ControlPaint.DrawFocusRectangle(g, r, foreColor, backColor);
		}
		public void DrawString(System.Drawing.Graphics g, string s, Font font, Brush foreBrush, Rectangle r, StringFormat strFormat) {
			if(string.IsNullOrEmpty(s) || font == null || foreBrush == null) return;
			InternalDrawString(g, s, font, r, foreBrush, strFormat == null ? StringFormat.GenericDefault : strFormat);
		}
		protected virtual void InternalDrawString(System.Drawing.Graphics g, string s, Font font, Rectangle r, Brush foreBrush, StringFormat strFormat) {
			g.DrawString(s, font, foreBrush, r, strFormat);
		}
		// Draws each range of the text with its brushes; the ranges follow each other from the left.
		public virtual void MultiColorDrawString(System.Drawing.Graphics g, MultiColorDrawStringParams p) {
			if(p == null || string.IsNullOrEmpty(p.Text) || p.Font == null) return;
			StringFormat sf = p.Format == null ? new StringFormat() : new StringFormat(p.Format);
			if(p.BackBrush != null) FillRectangle(g, p.BackBrush, p.Bounds);
			if(p.Ranges == null || p.Ranges.Length == 0) {
				InternalDrawString(g, p.Text, p.Font, p.Bounds, SystemBrushes.WindowText, sf);
				return;
			}
			sf.Alignment = StringAlignment.Near;
			float x = p.Bounds.X;
			foreach(CharacterRangeWithFormat range in p.Ranges) {
				if(range == null || range.Length <= 0 || range.First >= p.Text.Length) continue;
				string part = p.Text.Substring(range.First, Math.Min(range.Length, p.Text.Length - range.First));
				float w = g.MeasureString(part, p.Font, PointF.Empty, StringFormat.GenericTypographic).Width;
				RectangleF rf = new RectangleF(x, p.Bounds.Y, Math.Min(w, p.Bounds.Right - x), p.Bounds.Height);
				if(rf.Width <= 0) break;
				if(range.BackBrush != null) g.FillRectangle(range.BackBrush, rf);
				g.DrawString(part, p.Font, range.ForeBrush == null ? SystemBrushes.WindowText : range.ForeBrush, rf, StringFormat.GenericTypographic);
				x += w;
			}
		}
		public virtual SizeF CalcTextSize(System.Drawing.Graphics g, string s, Font font, StringFormat strFormat, int maxWidth) {
			if(s == null || font == null) return SizeF.Empty;
			if(strFormat == null) strFormat = StringFormat.GenericDefault;
			if(maxWidth <= 0) return g.MeasureString(s, font, PointF.Empty, strFormat);
			return g.MeasureString(s, font, maxWidth, strFormat);
		}
		public virtual void DrawImage(System.Drawing.Graphics g, Image image, Point p) {
			if(image == null) return;
			g.DrawImage(image, p.X, p.Y, image.Width, image.Height);
		}
		// Draws the src part of image with its top-left corner at (x, y).
		public virtual void DrawImage(System.Drawing.Graphics g, Image image, int x, int y, Rectangle src) {
			if(image == null) return;
			g.DrawImage(image, x, y, src, GraphicsUnit.Pixel);
		}
		public virtual void DrawImage(System.Drawing.Graphics g, Image image, Rectangle r) {
			if(image == null) return;
			g.DrawImage(image, r);
		}
		public virtual void DrawImage(System.Drawing.Graphics g, Image image, Rectangle r, Rectangle src, bool enabled) {
			if(image == null) return;
			if(enabled) g.DrawImage(image, r, src, GraphicsUnit.Pixel);
			else ControlPaint.DrawImageDisabled(g, image, r.X, r.Y, Color.Transparent);
		}
		public virtual void DrawCheckBox(System.Drawing.Graphics g, Rectangle r, ButtonState state) {
			ControlPaint.DrawCheckBox(g, r, state);
		}
		public virtual void DrawRadioButton(System.Drawing.Graphics g, Rectangle r, ButtonState state) {
			ControlPaint.DrawRadioButton(g, r, state);
		}
	}
}
