/*
 * Paints a button editor's foreground: the side indents are filled with the back brush, the editor
 * buttons are drawn, and then the inherited text painting runs and supplies the returned
 * rectangle. Buttons in their plain state are painted before buttons in any other state.
 */
using System.Drawing;
using System.Windows.Forms;
using DevExpress.XtraEditors.Drawing;
using DevExpress.XtraEditors.ViewInfo;
using DevExpress.XtraEditors.Controls;
using DevExpress.Utils.Paint;
using DevExpress.XtraEditors.Registrator;

namespace DevExpress.XtraEditors.Painters {
	public class PainterButtonEdit : PainterTextEdit {
		#region Paint
		/// <summary>
		/// Out-of-range indexes and a missing button array are ignored. A button uses the view
		/// info's BackColor when either the editor border or the button's own border resolves to
		/// UltraFlat; otherwise it uses LayerColor.
		/// </summary>
		protected virtual void PaintButton(Graphics g, ButtonEditViewInfo viButtons, int buttonIndex) {
			if (viButtons.Buttons == null || buttonIndex < 0 || buttonIndex >= viButtons.Buttons.Length) return;
			EditorButton eb = viButtons.Buttons[buttonIndex];
			if (eb != null) {
				Color color;
				if (viButtons.Persistent.BorderStyleTranslated.Value == BorderStyles.UltraFlat || eb.realBorderStyle.Value == BorderStyles.UltraFlat)
					color = viButtons.BackColor;
				else color = viButtons.LayerColor;
				eb.DoDraw(g, color);
			}
		}
		
		/// <summary>
		/// Both indent rectangles are filled with the same back brush, and empty ones are skipped.
		/// The brush is returned to the caller.
		/// </summary>
		protected virtual Brush DrawAdditionalRectangles(Graphics g, ButtonEditViewInfo bvi) {
			Brush brush = bvi.BackBrush;
			if (!bvi.LeftIndent.IsEmpty)
				XPaint.Graphics.FillRectangle(g, brush, bvi.LeftIndent);
			if (!bvi.RightIndent.IsEmpty)
				XPaint.Graphics.FillRectangle(g, brush, bvi.RightIndent);
			return brush;
		}
		
		public override Rectangle PaintForeground(Graphics g, BaseEditViewInfo vi) {
			ButtonEditViewInfo bvi = vi as ButtonEditViewInfo;
			DrawAdditionalRectangles(g, bvi);
			// Two passes: buttons in state None are drawn first, then the rest, so hot or pressed
			// buttons are painted last and end up on top of their neighbours.
			if (bvi.ShowButtons && bvi.Buttons != null) {
				for (int n = 0; n < bvi.Buttons.Length; n++) {
					if (bvi.Buttons[n] != null && bvi.Buttons[n].State == ButtonStates.None)
						PaintButton(g, bvi, n);
				}
				for (int n = 0; n < bvi.Buttons.Length; n++) {
					if (bvi.Buttons[n] != null && bvi.Buttons[n].State != ButtonStates.None)
						PaintButton(g, bvi, n);
				}
			}
			return base.PaintForeground(g, vi);
		}
		#endregion		
	}
}
