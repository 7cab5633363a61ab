/*
 * Static painting routines for grid parts: header-style buttons, outlook expand/collapse buttons,
 * sort arrows and filter buttons, plus a hit test. Most drawing methods first check a themed flag
 * (CanXP or the xp parameter) and hand off to NativeControlPaint or Painter. Otherwise they draw
 * classic borders with ControlPaint and fill through XPaint.Graphics. Callers pass args objects
 * carrying Graphics, bounds, styles and states, and the class keeps no state. DrawButton reports
 * through an out parameter the inner rectangle left for content.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

using DevExpress.Utils;
using DevExpress.Utils.WXPaint;
using DevExpress.Utils.Paint;
using DevExpress.XtraEditors.Controls;

namespace DevExpress.XtraGrid.Drawing {
	public class GridDrawing {
		/// <summary>
		/// In the themed path the out rectangle is whatever DrawHeader returns. Otherwise it is the
		/// area inside the drawn border, e.g. raised bounds 0,0,20,20 inflated by -2 give
		/// 2,2,16,16.
		/// </summary>
		public static void DrawButton(DrawButtonArgs a, out Rectangle ret) {
			ButtonStates state;
			if(a.CanXP) {
				state = a.HotTracked ? ButtonStates.Hottrack : ButtonStates.None;
				// Down is applied after HotTracked, so a pressed button draws pushed even while
				// hovered.
				state = a.Down ? ButtonStates.Push : state;
				NativeControlPaintArgs xa = new NativeControlPaintArgs(a.Graphics, a.Bounds,
					ButtonPredefines.Glyph, state, a.Style.BackBrush, true);
				ret = NativeControlPaint.DrawHeader(xa);
				return;
			}
			Rectangle r = a.Bounds;
			if(!a.Flat) {
				if(a.Down) {
					ControlPaint.DrawBorder3D(a.Graphics, r, Border3DStyle.RaisedInner, Border3DSide.Right | Border3DSide.Bottom);
					// Pressed: the bottom-right edge is drawn first, then the rectangle shrinks by
					// one so the sunken top-left edge sits inside it. The interior is then moved
					// in, e.g. 0,0,20,20 becomes 0,0,19,19 and then 1,1,18,18.
					r.Height--; r.Width--;
					ControlPaint.DrawBorder3D(a.Graphics, r, Border3DStyle.SunkenOuter, Border3DSide.Left | Border3DSide.Top);
					r.X++; r.Y++; r.Height -= 1; r.Width -= 1;
				}
				else {
					ControlPaint.DrawBorder3D(a.Graphics, r, Border3DStyle.Raised);
					r.Inflate(-2, -2);
				}
				XPaint.Graphics.FillRectangle(a.Graphics, a.Style.BackBrush, r);
			}
			else {
				if(!a.Down) {
					ControlPaint.DrawBorder3D(a.Graphics, r, Border3DStyle.RaisedInner);
				}
				else {
					ControlPaint.DrawBorder3D(a.Graphics, r, Border3DStyle.SunkenInner, Border3DSide.Left | Border3DSide.Top);
					ControlPaint.DrawBorder3D(a.Graphics, r, Border3DStyle.RaisedOuter, Border3DSide.Right | Border3DSide.Bottom);
				}
				// Flat: the fill sits one pixel inside the border and the returned area loses one
				// more pixel per side horizontally, e.g. 0,0,20,20 fills 1,1,18,18 and returns
				// 2,1,16,18.
				r.Inflate(-1, -1);
				XPaint.Graphics.FillRectangle(a.Graphics, a.Style.BackBrush, r);
				r.Inflate(-1, 0);
			}
			ret = r;
		}
		public static int GetOutlookButtonSize(bool simple) {
			// Pixel size of the outlook button: 11 for the simple style, 12 otherwise.
			return simple ? 11 : 12;
		}
		public static void DrawOutlookButton(DrawOutlookButtonArgs e, bool xp) {
			Rectangle r = e.Rect;
			Graphics g = e.Graphics;
			Brush fore, back;
			if(e.SimpleStyle) {
				Pen border;
				if(e.Disabled) {
					fore = SystemBrushes.ControlLightLight;
					back = SystemBrushes.ControlLight;
					border = SystemPens.ControlLightLight;
				}
				else {
					fore = SystemBrushes.ControlDarkDark;
					back = SystemBrushes.ControlLightLight;
					border = SystemPens.ControlDark;
				}
				// Simple style uses a one-pixel border, with lighter colors when disabled, and the
				// fill goes inside it.
				XPaint.Graphics.DrawRectangle(g, border, r);
				r.Inflate(-1, -1);
			} 
			else {
				if(xp) {
					// The themed path draws the native open/close glyph and returns; !Collapsed
					// passes the expanded state.
					NativeControlPaint.DrawOpenCloseButton(new NativeControlPaintArgs(g, r, ButtonPredefines.Glyph, ButtonStates.None, e.BackBrush, true), !e.Collapsed);
					return;
				}
				back = e.BackBrush;
				fore = e.ForeBrush;
				ControlPaint.DrawBorder3D(g, r, Border3DStyle.RaisedInner, Border3DSide.Left | Border3DSide.Top);
				ControlPaint.DrawBorder3D(g, r, Border3DStyle.RaisedOuter, Border3DSide.Right | Border3DSide.Bottom);
				r.Inflate(-1, -1);
				ControlPaint.DrawBorder3D(g, r, Border3DStyle.RaisedInner, Border3DSide.Right | Border3DSide.Bottom);
				r.Width--;
				r.Height--;
			}
			XPaint.Graphics.FillRectangle(g, back, r);
			// A horizontal bar 5 px wide at offset 2,4 forms a minus. When collapsed, a vertical
			// bar at offset 4,2 crosses it to make a plus.
			XPaint.Graphics.FillRectangle(g, fore, new Rectangle(r.Left + 2, r.Top + 4, 5, 1));
			if(e.Collapsed) {
				XPaint.Graphics.FillRectangle(g, fore, new Rectangle(r.Left + 4, r.Top + 2, 1, 5));
			}
		}
		public static void DrawSortedShape(Graphics g, Rectangle rect, ColumnSortOrder sortOrder) {
			// An 8x7 box centred in rect, e.g. rect 0,0,20,20 gives a box at 6,7.
			Rectangle buttonRect = new Rectangle((rect.Left + rect.Right) / 2 - 4, (rect.Top + rect.Bottom) / 2 - 3, 8, 7);
			Point[] ptsOk;
			// Ascending draws an upward triangle with a dark left edge and light bottom and right
			// edges. Any other value draws the downward form.
			if(sortOrder == ColumnSortOrder.Ascending) {
				ptsOk = new Point[2] { new Point(buttonRect.Left + 8 / 2 - 1, buttonRect.Top), new Point(buttonRect.Left, buttonRect.Bottom - 1) };
				g.DrawLines(SystemPens.ControlDark, ptsOk);
				ptsOk = new Point[2] { new Point(buttonRect.Left + 8 / 2 - 2, buttonRect.Top), new Point(buttonRect.Left, buttonRect.Bottom - 1) };
				g.DrawLines(SystemPens.ControlDark, ptsOk);
				ptsOk = new Point[3] { new Point(buttonRect.Left + 1, buttonRect.Bottom - 1), new Point(buttonRect.Left + 8 - 1, buttonRect.Bottom - 1), new Point(buttonRect.Left + 8 / 2, buttonRect.Top - 1) };
				g.DrawLines(SystemPens.ControlLightLight, ptsOk);
				ptsOk = new Point[2] { new Point(buttonRect.Left + 8 / 2, buttonRect.Top + 1), new Point(buttonRect.Left + 8 - 1, buttonRect.Bottom - 1) };
				g.DrawLines(SystemPens.ControlLightLight, ptsOk);
			} else {
				ptsOk = new Point[3] { new Point(buttonRect.Left + 8 -1, buttonRect.Top), new Point(buttonRect.Left, buttonRect.Top), new Point(buttonRect.Left + 8 / 2 - 1, buttonRect.Top) };
				g.DrawLines(SystemPens.ControlDark, ptsOk);
				ptsOk = new Point[2] { new Point(buttonRect.Left + 1, buttonRect.Top + 1), new Point(buttonRect.Left + 8 / 2 - 1, buttonRect.Bottom - 1) };
				g.DrawLines(SystemPens.ControlDark, ptsOk);
				ptsOk = new Point[2] { new Point(buttonRect.Left + 8 - 1, buttonRect.Top + 1), new Point(buttonRect.Left + 8 / 2, buttonRect.Bottom) };
				g.DrawLines(SystemPens.ControlLightLight, ptsOk);
				ptsOk = new Point[2] { new Point(buttonRect.Left + 8 - 2, buttonRect.Top + 1), new Point(buttonRect.Left + 8 / 2, buttonRect.Bottom - 1) };
				g.DrawLines(SystemPens.ControlLightLight, ptsOk);
			}
		}
		protected static void DrawFilterPanelButtonXP(FilterButtonPaintArgs e) {
			ButtonStates state = ButtonStates.None;
			if(e.HotTracked)
				state = ButtonStates.Hottrack;
			// Pressed is checked last, so it overrides hot tracking.
			if(e.Pressed)
				state = ButtonStates.Push;
			Rectangle r = e.Bounds;
			Painter.DrawCloseButton(new NativeControlPaintArgs(e.Graphics, r, ButtonPredefines.Combo, state, SystemBrushes.Control, true));
		}
		public static void DrawFilterPanelButton(FilterButtonPaintArgs e) {
			if(e.CanXP) {
				DrawFilterPanelButtonXP(e);
				return;
			}
			Rectangle r = e.Bounds;
			Brush bb = e.Style.BackBrush;
			Pen pb = e.Style.ForePen;
			if(e.HotTracked) {
				// Hot tracking darkens the back colour. The cast requires the style's BackBrush to
				// be a SolidBrush, and a new brush is created on each call.
				bb = new SolidBrush(ControlPaint.Dark(((SolidBrush)e.Style.BackBrush).Color));
			}
			// Pressed replaces both the fill brush and the pen with the pressed style.
			if(e.Pressed) {
				bb = e.StylePressed.BackBrush;
				pb = e.StylePressed.ForePen;
			}
			XPaint.Graphics.FillRectangle(e.Graphics, bb, r);
			r.Inflate(-2, -2);
			// Each closed polyline covers a two-pixel-wide diagonal of the area inset by 2, and
			// together they draw an X.
			Point[] pts = new Point[5] { new Point(r.Left, r.Top), new Point(r.Right - 2, r.Bottom - 1), new Point(r.Right - 1, r.Bottom - 1), new Point(r.Left + 1, r.Top), new Point(r.Left, r.Top) };
			e.Graphics.DrawLines(pb, pts);
			pts = new Point[5] { new Point(r.Right - 1, r.Top), new Point(r.Left + 1, r.Bottom - 1), new Point(r.Left, r.Bottom - 1), new Point(r.Right - 2, r.Top), new Point(r.Right - 1, r.Top) };
			e.Graphics.DrawLines(pb, pts);
		}
		protected static void DrawFilterButtonXP(FilterButtonPaintArgs e) {
			ButtonStates state = ButtonStates.None;
			// Precedence is Pressed, then HotTracked, then inactive (Disabled), then None, because
			// later assignments overwrite earlier ones.
			if(!e.Activated)
				state = ButtonStates.Disabled;
			if(e.HotTracked)
				state = ButtonStates.Hottrack;
			if(e.Pressed)
				state = ButtonStates.Push;
			Rectangle r = e.Bounds;
			// The themed control is drawn inset by 1 px horizontally and 3 px vertically.
			r.Inflate(-1, -3);
			NativeControlPaint.DrawControl(new NativeControlPaintArgs(e.Graphics, r, ButtonPredefines.Combo, state, SystemBrushes.Control, true));
		}
		public static void DrawFilterButton(FilterButtonPaintArgs e) {
			if(e.CanXP) {
				DrawFilterButtonXP(e);
				return;
			}
			Rectangle r = e.Bounds;
			r.Inflate(-1, -2);
			XPaint.Graphics.DrawRectangle(e.Graphics, SystemPens.ControlDark, r);
			r.Inflate(-1, -1);
			Brush b = e.Style.BackBrush;
			if(e.HotTracked) {
				b = new SolidBrush(ControlPaint.Dark(((SolidBrush)e.Style.BackBrush).Color));
			}
			if(e.Pressed) {
				b = e.StylePressed.BackBrush;
			}
			XPaint.Graphics.FillRectangle(e.Graphics, b, r);
			// The arrow uses the back colour when hot or pressed, the pressed style's fore colour
			// when Activated, and the normal fore colour otherwise.
			b = e.Style.ForeBrush;
			if(e.HotTracked || e.Pressed) {
				b = e.Style.BackBrush;
			}
			else if(e.Activated) {
				b = e.StylePressed.ForeBrush;
			}
			// The arrow is half the inner width, forced odd so the tip falls on a centre pixel,
			// e.g. width 12 gives 6, which becomes 7.
			int count = r.Width/2;
			if(count % 2 == 0) count ++;
			// x centres the arrow's width. y centres half its width vertically and moves up one
			// pixel when the height is odd.
			int x = (r.X + r.Right - count) / 2, y = (r.Y + r.Bottom - count / 2) / 2 - ((r.Height % 2 == 1) ? 1 : 0);
			Point[] pts = new Point[3] { new Point(x, y), new Point(x + count, y), new Point(x + count / 2, y + count / 2 + 1) };
			e.Graphics.FillPolygon(b, pts);
		}
		public static bool PtInRect(Rectangle r, Point pt) {
			// An empty rectangle is reported as no hit before Contains is asked.
			if(r.IsEmpty)
				return false;
			return r.Contains(pt);
		}

	}
}
