/*
 * Paints a check editor's foreground. After the base pass, and an optional background fill over
 * its rectangle, the editor shows either a user picture for the current check state or a check box
 * or radio glyph. The glyph is drawn natively when XP painting is on and by XPaint otherwise. The
 * caption is drawn last.
 */
using System.Drawing;
using System.Windows.Forms;
using System.CodeDom.Compiler;

using DevExpress.XtraEditors.Drawing;
using DevExpress.XtraEditors.ViewInfo;
using DevExpress.XtraEditors.Controls;
using DevExpress.Utils.Paint;
using DevExpress.XtraEditors.Internal;
using DevExpress.XtraEditors.Registrator;
using DevExpress.XtraEditors.Persistent;
using DevExpress.XtraEditors.Repository;

namespace DevExpress.XtraEditors.Painters {
	public class PainterCheckEdit : PainterBaseEdit {
		#region Paint
		/// <summary>
		/// Returns true only when a picture exists for the current state; false tells the caller to
		/// draw the standard glyph instead. An Indeterminate state without PictureGrayed falls back
		/// to PictureChecked and takes the auto-graying path. Centering example: a 20-pixel rect
		/// and a 13-pixel image give an x offset of (20-13)/2 = 3.
		/// </summary>
		private bool DrawImage(Graphics g, CheckEditViewInfo vi, Rectangle rect) {
			Image img = null;
			PersistentCheckEdit properties = vi.Persistent as PersistentCheckEdit;
			bool useAutoGraying = false;
			switch(vi.CheckState) {
				case CheckState.Checked: img = properties.PictureChecked; break;
				case CheckState.Unchecked: img = properties.PictureUnchecked; break;
				case CheckState.Indeterminate: 
					if(properties.PictureGrayed == null) { 
						img = properties.PictureChecked;
						useAutoGraying = true;
					}
					else
						img = properties.PictureGrayed; 
					break;
			}
			if (img != null) {
				// While pushed, the image is drawn once centered in the original rect. The rect is
				// then shifted one pixel up and left, so the draw below lands offset from that
				// first copy.
				if (vi.CheckPushed) {
                    XPaint.Graphics.DrawImage(g, img, new Rectangle(rect.X + (rect.Width - img.Width) / 2, rect.Y + (rect.Height - img.Height) / 2, img.Width, img.Height),
                      new Rectangle(0, 0, img.Width, img.Height), false);
					rect.X--;
					rect.Y--;
				}
				if (useAutoGraying) {
					XPaint.Graphics.DrawImage(g, img, new Rectangle(rect.X + (rect.Width - img.Width)/2, rect.Y + (rect.Height - img.Height)/2, img.Width, img.Height),
						new Rectangle(0, 0, img.Width, img.Height), false);
				} else if (properties.StretchImage)
					XPaint.Graphics.DrawImage(g, img, rect);
				else 
					XPaint.Graphics.DrawImage(g, img, new Rectangle(rect.X + (rect.Width - img.Width)/2, rect.Y + (rect.Height - img.Height)/2, img.Width, img.Height));
				return true;
			}
			return false;
		}
		/// <summary>
		/// The native paint args are created only under XP painting; a null value selects the
		/// XPaint fallback. Each check style then sets the args' Kind to Check or Radio before the
		/// native draw. Styles other than Standard and Radio draw nothing.
		/// </summary>
		private void DrawCheckBox(Graphics g, Rectangle bounds, CheckEditViewInfo viewInfo) {
			NativeControlPaintArgs nap = null;
			if(viewInfo.UseXPPaint)
				nap = new NativeCheckControlPaintArgs(g, bounds, 
				ButtonPredefines.Check, viewInfo.State, viewInfo.BackBrush, viewInfo.Enabled, viewInfo.CheckState);
			switch(((PersistentCheckEdit)viewInfo.Persistent).CheckStyle) { 
				case CheckStyles.Standard: 
					if(nap != null) {
						nap.Kind = ButtonPredefines.Check;
						NativeControlPaint.DrawControl(nap);
					}
					else
						XPaint.Graphics.DrawCheckBox(g, bounds, viewInfo.NullState);
					break;
				case CheckStyles.Radio: 
					if(nap != null) {
						nap.Kind = ButtonPredefines.Radio;
						NativeControlPaint.DrawControl(nap);
					}
					else
						XPaint.Graphics.DrawRadioButton(g, bounds, viewInfo.NullState);
					break;
			}
		}
		#endregion
		public override Rectangle PaintForeground(Graphics g, BaseEditViewInfo vi) {
			CheckEditViewInfo viewInfo = vi as CheckEditViewInfo;
			Rectangle res = base.PaintForeground(g, vi); 
			if (vi.FillBackGround)
				XPaint.Graphics.FillRectangle(g, viewInfo.BackBrush, res);
			// When no picture is available, the glyph goes into CheckRectNoStretch unless
			// StretchImage is set, in which case the full CheckRect is used.
			if (viewInfo.UseImage) {				
				if (!DrawImage(g, viewInfo, viewInfo.CheckRect)) {
					if (!((PersistentCheckEdit)viewInfo.Persistent).StretchImage) {
						DrawCheckBox(g, viewInfo.CheckRectNoStretch, viewInfo);
					}
					else {
						DrawCheckBox(g, viewInfo.CheckRect, viewInfo);
					}
				}
			} else {
				DrawCheckBox(g, viewInfo.CheckRect, viewInfo);
			}
			// The caption is drawn only when the text rect starts to the right of x = 0.
			if (viewInfo.TextRect.X > 0) {
				vi.Style.DrawString(g, ((PersistentCheckEdit)viewInfo.Persistent).Caption, viewInfo.TextRect, viewInfo.ForeBrush);
			}
			return res;
		}
	}
}
