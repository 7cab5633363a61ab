/*
 * Holds one calculator key as public fields (bounds, caption, colors, state flags) and paints it
 * onto a supplied Graphics. OnDraw fills the face, picks a 3D border from flat, focused and
 * pressed, optionally adds a rounded inner frame, and centers the caption. New keys start flat,
 * focused, unpressed and in system control colors.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using DevExpress.Utils;
using DevExpress.Utils.Design;
using DevExpress.Utils.Drawing;
using DevExpress.Utils.Paint;

namespace DevExpress.XtraEditors.Controls {
	public class CalcButton {
		public Rectangle place;
		public bool pressed;
		public bool flat;
		public bool rndRect;
		public bool focused;
		public Color faceColor;
		public Color textColor;
		public string caption;
		/// <summary>
		/// Numeric tag; CalcDecorator stores each key's ButtonType here.
		/// </summary>
		public long userData;
		public CalcButton() : this(Rectangle.Empty) { }
		public CalcButton(int l, int t, int w, int h) : this(new Rectangle(l, t, w, h)) { }
		public CalcButton(Rectangle r) {
			place = r;
			pressed = false;
			rndRect = false;
			focused = true;
			flat = true;
			faceColor = SystemColors.Control;
			textColor = SystemColors.ControlText;
			userData = 0;
			caption = string.Empty;
		}
		public void OnDraw(Graphics g, Font font) {
			DrawButton(g, font);
		}
		/// <summary>
		/// Draws the straight edges as one-pixel filled strips and the corners as quarter arcs of
		/// radii w and h; nothing is drawn if two radii exceed a side. Example: for a 20x10
		/// rectangle with w=h=5, the side strips get height 0 and the top and bottom strips width
		/// 10.
		/// </summary>
		public static void RoundRect(Graphics g, Pen pen, Rectangle r, int w, int h) {
			if(2 * w > r.Width || 2 * h > r.Height) return;
			Rectangle[] rs = new Rectangle[] {
												 new Rectangle(r.Left, r.Top + h, 1, r.Height - 2 * h),
												 new Rectangle(r.Right - 1, r.Top + h, 1, r.Height - 2 * h),
												 new Rectangle(r.Left + w, r.Top, r.Width - 2 * w, 1),
												 new Rectangle(r.Left + w, r.Bottom - 1, r.Width - 2 * w, 1),
											 };
			g.FillRectangles(new SolidBrush(pen.Color), rs);
			// GDI+ angles run clockwise from the positive x axis, so 180, 270, 0 and 90 start the
			// top-left, top-right, bottom-right and bottom-left corners.
			g.DrawArc(pen, r.Left, r.Top, 2 * w, 2 * h, 180, 90);
			g.DrawArc(pen, r.Right - 2 * w, r.Top, 2 * w, 2 * h, 270, 90);
			// Bottom arcs sit one pixel higher to meet the bottom strip drawn at Bottom - 1.
			g.DrawArc(pen, r.Right - 2 * w, r.Bottom - 2 * h - 1, 2 * w, 2 * h, 0, 90);
			g.DrawArc(pen, r.Left, r.Bottom - 2 * h - 1, 2 * w, 2 * h, 90, 90);
		}
		protected virtual void DrawButton(Graphics g, Font font) {
			if(place.IsEmpty) return;
			XPaint.Graphics.FillRectangle(g, new SolidBrush(faceColor), place);
			// Raised or sunken full borders are used for non-flat keys; flat keys get a thin
			// border only when focused.
			if(!flat) {
				ControlPaint.DrawBorder3D(g, place, pressed ? Border3DStyle.Sunken : Border3DStyle.Raised);
			} else {
				if(focused) ControlPaint.DrawBorder3D(g, place, pressed ? Border3DStyle.SunkenOuter : Border3DStyle.RaisedInner);
			}
			Rectangle drawRect;
			// Shifting the caption down and right when pressed gives the pushed look.
			if(pressed) drawRect = new Rectangle(place.Left + 1, place.Top + 2, place.Width - 1, place.Height - 2);
			else drawRect = new Rectangle(place.Left - 1, place.Top, place.Width + 1, place.Height);
			if(rndRect) {
				// The frame is inset 3 pixels with a radius of half its shorter side, so its ends
				// are semicircles; a 40x30 key gives a 34x24 frame with radius 12.
				Rectangle r = Rectangle.Inflate(place, -3, -3);
				int rad = Math.Min(r.Width, r.Height) / 2;
				if(pressed) r.Offset(1, 1);
				RoundRect(g, SystemPens.ControlDark, r, rad, rad);
			}
			StringFormat drawFormat = new StringFormat();
			drawFormat.Alignment = StringAlignment.Center;
			drawFormat.LineAlignment = StringAlignment.Center;
			g.DrawString(caption , font, new SolidBrush(textColor), drawRect, drawFormat);
		}
	}
}
