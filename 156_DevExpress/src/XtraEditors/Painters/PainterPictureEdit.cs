/*
 * Paints a picture editor. It either fills the whole background or only computes the bordered
 * client area, draws the image according to SizeMode, and, when the background was not filled,
 * uses DrawControlNew to fill just the margins around the image. With no image it shows localized
 * placeholder text. The edges are drawn last, over everything.
 */
namespace DevExpress.XtraEditors.Painters {
	using System.Drawing;
	using DevExpress.Utils;
	using DevExpress.Utils.Paint;
	using DevExpress.XtraEditors.ViewInfo;
	using DevExpress.XtraEditors.Controls;
	using DevExpress.Skins;
	using DevExpress.XtraEditors.Persistent;
	public class PainterPictureEdit : PainterBaseEdit {
		#region PainterPictureEdit
		/// <summary>
		/// Draws the edges, then fills up to four strips of the client rect outside irect. For rect
		/// (0,0,100,80) and irect (20,10,60,60), it fills left width 20, top height 10, right from
		/// x=80 width 20 and bottom from y=70 height 10; the corners are filled twice.
		/// </summary>
		internal static Rectangle DrawControlNew(Graphics g, BaseEditViewInfo vi, ButtonStates state, Rectangle irect) {
			Rectangle rect = vi.Persistent.BorderStyleTranslated.DrawEdges(g, vi.Bounds, state, SystemColors.Window);
			if(irect.Left > rect.Left) {
				XPaint.Graphics.FillRectangle(g, vi.Style.BackBrush, new Rectangle(rect.Left, rect.Top, irect.Left - rect.Left, rect.Height));
			}
			if(irect.Top > rect.Top)
				XPaint.Graphics.FillRectangle(g, vi.Style.BackBrush, new Rectangle(rect.Left, rect.Top, rect.Width, irect.Top - rect.Top));
			if(irect.Right < rect.Right)
				XPaint.Graphics.FillRectangle(g, vi.Style.BackBrush, new Rectangle(irect.Right, rect.Top, rect.Right - irect.Right, rect.Height));
			if(irect.Bottom < rect.Bottom)
				XPaint.Graphics.FillRectangle(g, vi.Style.BackBrush, new Rectangle(rect.Left, irect.Bottom, rect.Width, rect.Bottom - irect.Bottom));
			return rect;
		}
		/// <summary>
		/// Uses classic border drawing with the back colour (Disabled state when disabled) or
		/// native XP painting, and returns the inner rectangle each produces.
		/// </summary>
		protected Rectangle FillBackGround(Graphics g, BaseEditViewInfo vi) {
			if(!vi.UseXPPaint)
				return vi.Persistent.BorderStyleTranslated.Draw(g, vi.Bounds, vi.Enabled ? vi.State : ButtonStates.Disabled, vi.Style.BackColor);
			else return NativeControlPaint.DrawControl(new NativeControlPaintArgs(g, vi.Bounds,
						ButtonPredefines.Glyph, vi.State, vi.Style.BackBrush, vi.Enabled));
		}
		#endregion
		#region PaintForeground
		public override Rectangle PaintForeground(System.Drawing.Graphics g, BaseEditViewInfo vi) {
			PictureEditViewInfo pvi = vi as PictureEditViewInfo;
			PersistentPictureEdit pcitureEdit = vi.Persistent as PersistentPictureEdit;
			Rectangle rect = vi.Bounds;
			if(pvi.Image != null) {
				// True when erasebackgroundEx is set and the image is smaller than picRect in
				// either dimension.
				bool inflatePicture = pcitureEdit.erasebackgroundEx && (pvi.Image.Width < pvi.picRect.Width || pvi.Image.Height < pvi.picRect.Height);
				// A full fill happens for EraseBackground, or for a smaller image that is not
				// clipped; otherwise only the client rectangle is computed, without painting.
				if(pcitureEdit.EraseBackground || ((inflatePicture) && pcitureEdit.SizeMode != PictureSizeMode.Clip))
					rect = FillBackGround(g, vi);
				else rect = vi.Persistent.BorderStyleTranslated.ClientRectangle(vi.Bounds);
				switch(pcitureEdit.SizeMode) {
					case PictureSizeMode.Clip:
						if(!pcitureEdit.EraseBackground)
							DrawControlNew(g, vi, vi.State, new Rectangle(pvi.X, pvi.Y, pvi.Image.Width, pvi.Image.Height));
						// A positive offset moves the draw point inward, while a negative one
						// shifts the source instead: pvi.X 10 px left of rect gives a draw at
						// rect.X from source x=10.
						int offsX = pvi.X - rect.X;
						int offsY = pvi.Y - rect.Y;
						XPaint.Graphics.DrawImage(g, pvi.Image, rect.X + (offsX > 0 ? offsX : 0), rect.Y + (offsY > 0 ? offsY : 0),
							new Rectangle(0 - ((offsX < 0) ? offsX : 0), 0 - ((offsY < 0) ? offsY : 0), rect.Width, rect.Height));
						break;
					case PictureSizeMode.Zoom:
						// Margins are filled only if no full fill was done above.
						if(!(pcitureEdit.EraseBackground || inflatePicture))
							DrawControlNew(g, vi, vi.State, pvi.imgRect);
						XPaint.Graphics.DrawImage(g, pvi.Image, pvi.imgRect);
						break;
					// Stretches across the full rect width and applies the same vertical offset
					// rule as Clip.
					case PictureSizeMode.StretchHorizontal:
						if(!pcitureEdit.EraseBackground)
							DrawControlNew(g, vi, vi.State, new Rectangle(rect.X, pvi.Y, rect.Width, pvi.Image.Height));
						offsY = pvi.Y - rect.Y;
						XPaint.Graphics.DrawImage(g, pvi.Image, new Rectangle(rect.X, rect.Y + (offsY > 0 ? offsY : 0), rect.Width, rect.Height),
							new Rectangle(0, 0 - ((offsY < 0) ? offsY : 0), pvi.Image.Width, rect.Height), true);
						break;
					case PictureSizeMode.StretchVertical:
						if(!pcitureEdit.EraseBackground)
							DrawControlNew(g, vi, vi.State, new Rectangle(pvi.X, rect.Y, pvi.Image.Width, rect.Height));
						offsX = pvi.X - rect.X;
						XPaint.Graphics.DrawImage(g, pvi.Image, new Rectangle(rect.X + (offsX > 0 ? offsX : 0), rect.Y, rect.Width, rect.Height),
							new Rectangle(0 - ((offsX < 0) ? offsX : 0), 0, rect.Width, pvi.Image.Height), true);
						break;
					default:
						if(!(pcitureEdit.EraseBackground || inflatePicture))
							DrawControlNew(g, vi, vi.State, pvi.picRect);
						XPaint.Graphics.DrawImage(g, pvi.Image, pvi.picRect);
						break;
				}
			}
			else {
				// No image: full background, then the localized text inside picRect.
				rect = FillBackGround(g, vi);
				if(pvi.Image != null) {	// Image is invalid
					vi.Style.DrawString(g, Localizer.Active.GetLocalizedString(DevExpress.XtraEditors.Controls.StringId.UnknownPictureFormat), pvi.picRect);
				}
				else {
					vi.Style.DrawString(g, Localizer.Active.GetLocalizedString(DevExpress.XtraEditors.Controls.StringId.DataEmpty), pvi.picRect);
				}
			}
			// Edges are painted last with LayerColor, over the image and fills.
			vi.Persistent.BorderStyleTranslated.DrawEdges(g, vi.Bounds, vi.State, vi.LayerColor);
			return rect;
		}
		#endregion
	}
}
