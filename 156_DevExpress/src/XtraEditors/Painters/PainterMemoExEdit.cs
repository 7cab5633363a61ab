/*
 * Shows one of two icons centred in the edit rectangle instead of text when ShowIcon is on and
 * images exist; otherwise it paints as a normal popup editor.
 */
namespace DevExpress.XtraEditors.Painters {
	using System.Drawing;
	using DevExpress.Utils;
	using DevExpress.Utils.Paint;
	using DevExpress.XtraEditors.ViewInfo;
	using DevExpress.XtraEditors.Persistent;
	public class PainterMemoExEdit : PainterPopup {
		#region PaintEditor
		public override void PaintEditorForeground(Graphics g, TextEditViewInfo vi) {
			PersistentMemoExEdit pm = vi.Persistent as PersistentMemoExEdit;
			if(vi != null && pm.ShowIcon && pm.mainImages != null) {
				// Image 0 when there is text, image 1 when it is null or empty.
				int imageIndex = vi.DisplayText != null && vi.DisplayText.Length > 0? 0: 1;
				// Centres the icon: with an edit width of 50 and an icon of 16, X offset is
				// (50-16+1)/2=17.
				Point pt = new Point(
					vi.EditRect.X + (vi.EditRect.Width - pm.mainImages.ImageSize.Width + 1) / 2,
					vi.EditRect.Y + (vi.EditRect.Height - pm.mainImages.ImageSize.Height + 1) / 2);
				// When the rectangle is too narrow, neither icon nor text is drawn.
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
