/*
 * Paints an image editor's foreground as a centered icon when ShowIcon is set and an image list
 * exists. Otherwise the inherited popup-editor painting runs.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using DevExpress.Utils;
using DevExpress.XtraEditors.Drawing;
using DevExpress.XtraEditors.ViewInfo;
using DevExpress.XtraEditors.Persistent;
using DevExpress.XtraEditors.Registrator;
using DevExpress.XtraEditors.Internal;
using DevExpress.Utils.Paint;

namespace DevExpress.XtraEditors.Painters {
	public class PainterImageEdit : PainterPopup {
		#region Paint
		public override void PaintEditorForeground(Graphics g, TextEditViewInfo vi) {
			PersistentImageEdit properties = vi.Persistent as PersistentImageEdit;
			if(vi != null && properties.ShowIcon && properties.mainImages != null) {
				// Index 0 is used when EditValue is non-null and not DBNull; otherwise index 1.
				// Centering example: an EditRect 30 wide with a 16-pixel image gives x +
				// (30-16+1)/2 = x + 7.
				int imageIndex = (vi.EditValue != null && !vi.EditValue.Equals(DBNull.Value)) ? 0 : 1;
				Point p = new Point(vi.EditRect.X + (vi.EditRect.Width - properties.mainImages.ImageSize.Width + 1) / 2,
					vi.EditRect.Y + (vi.EditRect.Height - properties.mainImages.ImageSize.Height + 1) / 2);
				// When the edit rect is not wider than the image width minus 2, the icon branch
				// draws nothing and does not fall through to the base painting.
				if(vi.EditRect.Width > properties.mainImages.ImageSize.Width - 2) {
					XPaint.Graphics.DrawImage(g, properties.mainImages.Images[imageIndex], p);
					return ;
				}
			} else {
				base.PaintEditorForeground (g, vi);
			}
		}
		#endregion
	}
}
