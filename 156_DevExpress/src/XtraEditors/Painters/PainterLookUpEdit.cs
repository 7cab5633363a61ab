/*
 * Paints a lookup editor's text so the part typed so far, lookUpBoxText, keeps the normal colors
 * while the rest of the display text is highlighted. When there is no such prefix, the inherited
 * popup painting is used.
 */
using System.Drawing;
using System.Windows.Forms;
using DevExpress.XtraEditors.Drawing;
using DevExpress.XtraEditors.ViewInfo;
using DevExpress.XtraEditors.Controls;
using DevExpress.Utils.Paint;
using DevExpress.XtraEditors.Registrator;

namespace DevExpress.XtraEditors.Painters {
	public class PainterLookUpEdit : PainterPopup	{
		#region Paint
		public override void PaintEditorForeground(Graphics g, TextEditViewInfo vi) {
			LookUpEditViewInfo lvi = vi as LookUpEditViewInfo;
			if (lvi != null || !vi.Enabled) {			
				string lookUpString = lvi.lookUpBoxText;
				// Multi-color drawing applies only when the lookup text is non-empty and differs
				// from the display text. Example: with lookup text "Lon" and display "London",
				// range (0,3) is normal and range (3,3) uses the highlight brushes.
				if (lookUpString != null && lookUpString.Length > 0 && lvi.DisplayText != lookUpString) {
					MultiColorDrawStringParams pars = new MultiColorDrawStringParams();
					pars.Text = lvi.DisplayText;
					pars.Bounds = lvi.EditRect;
					pars.Font = lvi.Style.Font;
					pars.BackBrush = lvi.Style.BackBrush;
					pars.Format = lvi.Style.StrFormat;
					pars.Ranges = new CharacterRangeWithFormat[] {
						new CharacterRangeWithFormat(0, lookUpString.Length, lvi.Style.ForeBrush, lvi.Style.BackBrush),
						new CharacterRangeWithFormat(lookUpString.Length, lvi.DisplayText.Length - lookUpString.Length, SystemBrushes.HighlightText, SystemBrushes.Highlight)
					};
					XPaint.Graphics.MultiColorDrawString(g, pars);
					// The return skips the base text painting, because the text has already been
					// drawn.
					return ;
				} 
				base.PaintEditorForeground(g, vi);
			}
		}
		#endregion
	}
}
