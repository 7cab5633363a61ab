// Stand-in, written for this project: the theme painter that the editors and the grid ask for
// themed parts. No visual-style theme is used here (ThemesEnabled is false), so the controls take
// their own drawing paths; the members draw the parts with ControlPaint. Not the vendor's code.
using System;
using System.Drawing;
using System.Windows.Forms;
using DevExpress.XtraEditors.Controls;

namespace DevExpress.Utils.WXPaint {
	public static class Painter {
		public static bool ThemesEnabled { get { return false; } }
		public static void ThemeChanged() { }
		public static void ClearThemes() { }
		public static Brush ButtonText { get { return SystemBrushes.ControlText; } }

		static ButtonState StateOf(NativeControlPaintArgs e) {
			if(!e.Enabled || e.State == ButtonStates.Disabled) return ButtonState.Inactive;
			if(e.State == ButtonStates.Push || e.State == ButtonStates.Pressed || e.State == ButtonStates.DeepPush) return ButtonState.Pushed;
			return ButtonState.Normal;
		}
		public static Size CalcBorderSize(NativeControlPaintArgs e) { return new Size(2, 2); }
		public static void DrawBorder(NativeControlPaintArgs e) {
			if(e.Graphics == null) return;
			ControlPaint.DrawBorder3D(e.Graphics, e.Bounds, Border3DStyle.Sunken);
		}
		public static void DrawButton(NativeControlPaintArgs e) {
			if(e.Graphics == null || e.Bounds.Width <= 0 || e.Bounds.Height <= 0) return;
			ButtonState st = StateOf(e);
			switch(e.Kind) {
				case ButtonPredefines.Combo:
				case ButtonPredefines.DropDown:
				case ButtonPredefines.Down: ControlPaint.DrawComboButton(e.Graphics, e.Bounds, st); break;
				case ButtonPredefines.Up:
				case ButtonPredefines.SpinUp: ControlPaint.DrawScrollButton(e.Graphics, e.Bounds, ScrollButton.Up, st); break;
				case ButtonPredefines.SpinDown: ControlPaint.DrawScrollButton(e.Graphics, e.Bounds, ScrollButton.Down, st); break;
				case ButtonPredefines.Left:
				case ButtonPredefines.SpinLeft: ControlPaint.DrawScrollButton(e.Graphics, e.Bounds, ScrollButton.Left, st); break;
				case ButtonPredefines.Right:
				case ButtonPredefines.SpinRight: ControlPaint.DrawScrollButton(e.Graphics, e.Bounds, ScrollButton.Right, st); break;
				case ButtonPredefines.Check:
					NativeCheckControlPaintArgs ce = e as NativeCheckControlPaintArgs;
					if(ce != null && ce.CheckState == CheckState.Checked) st |= ButtonState.Checked;
					ControlPaint.DrawCheckBox(e.Graphics, e.Bounds, st);
					break;
				case ButtonPredefines.Radio: ControlPaint.DrawRadioButton(e.Graphics, e.Bounds, st); break;
				default: ControlPaint.DrawButton(e.Graphics, e.Bounds, st); break;
			}
		}
		public static void DrawHeader(NativeControlPaintArgs e) {
			if(e.Graphics == null || e.Bounds.Width <= 0 || e.Bounds.Height <= 0) return;
			ControlPaint.DrawButton(e.Graphics, e.Bounds, StateOf(e));
		}
		public static void DrawCloseButton(NativeControlPaintArgs e) {
			if(e.Graphics == null || e.Bounds.Width <= 0 || e.Bounds.Height <= 0) return;
			ControlPaint.DrawCaptionButton(e.Graphics, e.Bounds, CaptionButton.Close, StateOf(e));
		}
		// Draws a plus (closed) or minus (open) box.
		public static void DrawOpenCloseButton(NativeControlPaintArgs e, bool open) {
			Graphics g = e.Graphics;
			Rectangle r = e.Bounds;
			if(g == null || r.Width <= 2 || r.Height <= 2) return;
			if(e.BackBrush != null) g.FillRectangle(e.BackBrush, r);
			g.DrawRectangle(SystemPens.ControlDark, r.X, r.Y, r.Width - 1, r.Height - 1);
			int cx = r.X + r.Width / 2, cy = r.Y + r.Height / 2;
			g.DrawLine(SystemPens.ControlText, r.X + 2, cy, r.Right - 3, cy);
			if(!open) g.DrawLine(SystemPens.ControlText, cx, r.Y + 2, cx, r.Bottom - 3);
		}
		// The room a button needs: its bounds grown by the 2-pixel frame on each side.
		public static Rectangle CalcButtonBounds(NativeControlPaintArgs e) {
			Rectangle r = e.Bounds;
			r.Inflate(2, 2);
			return r;
		}
		public static Size CalcButtonMinSize(NativeControlPaintArgs e) { return new Size(16, 16); }
		// The inside of a button, within its 2-pixel frame.
		public static Rectangle CalcContentRect(NativeControlPaintArgs e) {
			Rectangle r = e.Bounds;
			r.Inflate(-2, -2);
			return r;
		}
	}
}
