/*
 * PaintForeground lets the base paint first and then the editor area. The area fills EditRect when
 * FillBackGround is set, and draws text only while the in-place text box is not active.
 */
namespace DevExpress.XtraEditors.Painters {
	using System.Drawing;
	using DevExpress.Utils.Paint;
	using DevExpress.XtraEditors.ViewInfo;
	using DevExpress.XtraEditors.Persistent;
	using DevExpress.XtraEditors.Drawing;
	using DevExpress.Skins;
	using DevExpress.Utils.Text;
	public class PainterTextEdit : PainterBaseEdit {
		#region PaintEditor
		public virtual void PaintEditorBackground(Graphics g, TextEditViewInfo vi) {
			if(vi.FillBackGround)
				XPaint.Graphics.FillRectangle(g, vi.BackBrush, vi.EditRect);
		}
		public virtual void PaintEditorForeground(Graphics g, TextEditViewInfo vi) {
			// Text is inset 1 px on the left and right; when MatchedStringParams is set, its
			// multi-colour drawing replaces the plain string.
			Rectangle r = vi.EditRect;
			r.Inflate(-1, 0);
			if(vi.MatchedStringParams == null) {
				vi.Style.DrawString(g, vi.DisplayText, r, vi.ForeBrush);
			}
			else {
				XPaint.Graphics.MultiColorDrawString(g, vi.MatchedStringParams);
			}
		}
		public virtual void PaintEditorArea(Graphics g, TextEditViewInfo vi) {
			PaintEditorBackground(g, vi);
			if(!vi.IsTextBoxActive)
				PaintEditorForeground(g, vi);
		}
		public override Rectangle PaintForeground(Graphics g, BaseEditViewInfo vi) {
			Rectangle res = base.PaintForeground(g, vi);
			PaintEditorArea(g, vi as TextEditViewInfo);
			return res;
		}
		#endregion
	}
}
