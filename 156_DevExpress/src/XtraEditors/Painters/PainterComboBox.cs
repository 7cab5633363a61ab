/*
 * Paints combo box text so that the typed search text keeps the normal colours and the rest of the
 * display text uses the system highlight colours. Otherwise it falls back to the plain base
 * painting.
 */
namespace DevExpress.XtraEditors.Painters {
	using System.Drawing;
	using DevExpress.Utils.Paint;
	using DevExpress.XtraEditors.ViewInfo;
	public class PainterComboBox : PainterPopup {
		#region PaintEditor
		public override void PaintEditorForeground(Graphics g, TextEditViewInfo vi) {
			ComboBoxViewInfo info = vi as ComboBoxViewInfo;
			if(info != null) {
				string highligtedText = info.FindString;
				// For FindString "Ap" and DisplayText "Apple", chars 0-2 use the style brushes and
				// chars 2-5 use the highlight brushes; when the two strings are equal, plain
				// drawing is used.
				if(highligtedText != null && highligtedText.Length > 0 && highligtedText != info.DisplayText) {
					MultiColorDrawStringParams parameters = new DevExpress.Utils.Paint.MultiColorDrawStringParams();
					parameters.Font = info.Style.Font;
					parameters.Text = info.DisplayText;
					parameters.Bounds = info.EditRect;
					parameters.BackBrush = info.Style.BackBrush;
					parameters.Format = info.Style.StrFormat;
					parameters.Ranges = new CharacterRangeWithFormat[] { 
					new CharacterRangeWithFormat(0, highligtedText.Length,
						  info.Style.ForeBrush, info.Style.BackBrush),
					new CharacterRangeWithFormat(highligtedText.Length, info.DisplayText.Length - highligtedText.Length,
						  SystemBrushes.HighlightText, SystemBrushes.Highlight)};
					XPaint.Graphics.MultiColorDrawString(g, parameters);
				}
				else base.PaintEditorForeground(g, vi);
			}
		}
		#endregion
	}
}
