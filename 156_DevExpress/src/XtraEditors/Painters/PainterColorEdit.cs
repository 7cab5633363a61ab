/*
 * Paints the color editor's swatch before the inherited popup-editor foreground. The swatch is
 * filled with the color brush and outlined with the WindowText pen. Its frame region, if present,
 * is then filled with the editor back brush.
 */
using System.Drawing;
using System.Windows.Forms;

using DevExpress.XtraEditors.Drawing;
using DevExpress.XtraEditors.ViewInfo;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Internal;
using DevExpress.Utils.Paint;

namespace DevExpress.XtraEditors.Painters {
	public class PainterColorEdit : PainterPopup {
		#region Paint
		public override void PaintEditorForeground(Graphics g, TextEditViewInfo vi) {
			ColorEditViewInfo info = vi as ColorEditViewInfo;
			// The swatch is drawn only when the view info is a ColorEditViewInfo with a brush and
			// non-empty bounds. The base painting runs in every case.
			if(info != null && info.ColorBoxBrush != null && !info.ColorBoxBounds.IsEmpty) {
				XPaint.Graphics.FillRectangle(g, info.ColorBoxBrush, info.ColorBoxBounds);
				XPaint.Graphics.DrawRectangle(g, SystemPens.WindowText, info.ColorBoxBounds);
				if (info.ColorBoxFrame != null)
					XPaint.Graphics.FillRegion(g, info.BackBrush, info.ColorBoxFrame);
			}
			base.PaintEditorForeground(g, vi);
		}
		#endregion
	}
}
