/*
 * Finds the item whose Value equals EditValue and draws its image, vertically centred, from
 * UsedImages in ImageRect. The text is then painted by the combo box painter.
 */
namespace DevExpress.XtraEditors.Painters {
	using System;
	using System.Drawing;
	using DevExpress.Utils.Paint;
	using DevExpress.XtraEditors.ViewInfo;
	using DevExpress.XtraEditors.Persistent;
	public class PainterPickImage : PainterComboBox {
		#region DrawItem
		/// <summary>
		/// The image is skipped when index is -1 or outside the item or image lists; the text is
		/// still painted.
		/// </summary>
		public void DrawItem(Graphics g, BaseEditViewInfo vi, int index) {
			PickImageViewInfo pvi = vi as PickImageViewInfo;
			PersistentPickImage pie = vi.Persistent as PersistentPickImage;
			if(pvi.UsedImages != null && index >= 0 &&
				index < pie.Items.Count && pie.Items[index].ImageIndex >= 0 &&
				pie.Items[index].ImageIndex < pvi.UsedImages.Images.Count) {
				int imageRectHeight = pvi.ImageRect.Height;
				int imageIconHeight = pvi.UsedImages.ImageSize.Height;
				// Vertical centring clamped at 0: a rect 20 high with a 16 px icon gives offset 2.
				int offs = (imageRectHeight - imageIconHeight) / 2;
				if(offs < 0) offs = 0;
				XPaint.Graphics.DrawImage(g, pvi.UsedImages.Images[pie.Items[index].ImageIndex],
					new Rectangle(pvi.ImageRect.Left, pvi.ImageRect.Top + offs,
					pvi.UsedImages.ImageSize.Width, pvi.UsedImages.ImageSize.Height),
					new Rectangle(0, 0, pvi.UsedImages.ImageSize.Width, pvi.UsedImages.ImageSize.Height), pvi.Enabled);
			}
			base.PaintEditorForeground(g, vi as ButtonEditViewInfo);
		}
		#endregion
		#region PaintEditor
		public override void PaintEditorBackground(Graphics g, TextEditViewInfo vi) {
			base.PaintEditorBackground(g, vi);
			// The image area is filled with the same back brush as the edit area.
			if(vi.FillBackGround)
				XPaint.Graphics.FillRectangle(g, vi.BackBrush, (vi as PickImageViewInfo).ImageRect);
		}
		public override void PaintEditorForeground(Graphics g, TextEditViewInfo vi) {
			int index = -1;
			PersistentPickImage pie = vi.Persistent as PersistentPickImage;
			if(pie.Items != null) {
				for(int i = 0; i < pie.Items.Count; i ++) {
					// The first matching item wins; a null EditValue leaves index at -1.
					if(vi.EditValue != null && vi.EditValue.Equals(pie.Items[i].Value)) {
						index = i;
						break ;
					}
				}				
				// Bounds is swapped to EditRect only for DrawItem and then restored, so later
				// painting sees the original bounds.
				Rectangle rt = vi.Bounds;
				vi.Bounds = vi.EditRect;
				DrawItem(g, vi, index);
				vi.Bounds = rt;
			}
		}
		#endregion
	}
}
