/*
 * Paints a base editor from its view info: after setting up XPaint graphics and the style's
 * resources it draws the background, then the border edges, then a focus rectangle when the editor
 * is focused and asks for one. The finally block frees both even if drawing throws.
 */
namespace DevExpress.XtraEditors.Painters {
	using System.Drawing;
	using System.Windows.Forms;
	using DevExpress.Utils;
	using DevExpress.Utils.Paint;
	using DevExpress.XtraEditors.ViewInfo;
	using DevExpress.XtraEditors.Controls;

	public class PainterBaseEdit {
		static PainterBaseEdit() {
		}

		public virtual Rectangle PaintBackground(Graphics g, BaseEditViewInfo vi) {
			return vi.Bounds;
		}

		public virtual Rectangle PaintForeground(Graphics g, BaseEditViewInfo vi) {
			// Native themed edges are drawn only when XP painting is on and the border style is
			// Default; any other style draws through its translated border painter.
			if(!vi.UseXPPaint || vi.Persistent.BorderStyle != BorderStyles.Default) {
				return vi.Persistent.BorderStyleTranslated.DrawEdges(g, vi.Bounds, vi.State, vi.LayerColor);
			}
			return DevExpress.XtraEditors.Controls.NativeControlPaint.DrawControlEdges(new NativeControlPaintArgs(g, vi.Bounds,
				ButtonPredefines.Glyph, vi.State, vi.LayerBrush, vi.Enabled) { BorderSides = vi.Persistent.BorderSides });
		}

		public virtual void Paint(Graphics g, BaseEditViewInfo vi) {
			if(!vi.IsValid || g == null) return;
            XPaint.Graphics.BeginPaint(g);
			vi.CreateResources();
			try {
				PaintBackground(g, vi);
				PaintForeground(g, vi);
				if(vi.Focused && vi.DrawFocusRect)
					if(!vi.FocusRect.IsEmpty)
						ControlPaint.DrawFocusRectangle(g, vi.FocusRect);
			} finally {
				vi.ReleaseResources();
                XPaint.Graphics.EndPaint(g);
			}
		}
	}
}
