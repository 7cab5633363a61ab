/*
 * Like the memo popup painter, shows one of two icons centred in the edit rectangle when ShowIcon
 * is on and images exist, and paints normally otherwise.
 */
namespace DevExpress.XtraEditors.Painters {
	using System.Drawing;
	using DevExpress.Utils;
	using DevExpress.Utils.Paint;
	using DevExpress.XtraEditors.ViewInfo;
	using DevExpress.XtraEditors.Persistent;
	public class PainterSkMeasureEdit : PainterPopup {
		#region PaintEditor
		public override void PaintEditorForeground(Graphics g, TextEditViewInfo vi) {
			PersistentSkMeasureEdit pm = vi.Persistent as PersistentSkMeasureEdit;
			if(vi != null && pm.ShowIcon && pm.mainImages != null) {
				// Image 0 for non-empty text, image 1 for empty text.
				int imageIndex = vi.DisplayText.Length > 0? 0: 1;
				Point pt = new Point(
					vi.EditRect.X + (vi.EditRect.Width - pm.mainImages.ImageSize.Width + 1) / 2,
					vi.EditRect.Y + (vi.EditRect.Height - pm.mainImages.ImageSize.Height + 1) / 2);
				// Below this width nothing is drawn, neither icon nor text.
				if (vi.EditRect.Width > pm.mainImages.ImageSize.Width - 2)
					XPaint.Graphics.DrawImage(g, pm.mainImages.Images[imageIndex], pt);
			}
			else {
				base.PaintEditorForeground(g, vi);
			}
		}
		#endregion
	}
}
