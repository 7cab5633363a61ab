/*
 * Lays out a picture editor. Setting the edit value turns it into an Image. Each layout pass sets
 * the picture area to the client rectangle and places the image origin by alignment. In Zoom mode
 * it also computes a scaled image rectangle. Compare repaints the old and new rectangles and
 * treats an origin change as a difference.
 */
using DevExpress.Utils;
using DevExpress.XtraEditors.Controls;

namespace DevExpress.XtraEditors.ViewInfo {
	using System;
	using System.Drawing;
	using System.Windows.Forms;
	using DevExpress.XtraEditors;
	using DevExpress.Utils.Drawing;
	using DevExpress.XtraEditors.Persistent;

	public class PictureEditViewInfo : BaseEditViewInfo, IHeightAdaptable
	{
		Image image;
		public Rectangle picRect; 
		public Rectangle imgRect; 
		/// <summary>
		/// The image origin is kept as floats so fractional alignment offsets are not rounded; X
		/// and Y expose it truncated.
		/// </summary>
		float x;
		float y;

		protected override void OffsetCore(int x, int y) {
			base.OffsetCore (x, y);
			picRect.Offset(x, y);
			imgRect.Offset(x, y);
			this.x += x;
			this.y += y;
		}

		public int X { get { return (int)x; } }
		public int Y { get { return (int)y; } }

		public PictureEditViewInfo(PersistentBaseEdit persist) : base(persist) {
		}
		public override void Assign(BaseEditViewInfo viewInfo) {
			PictureEditViewInfo pvi = viewInfo as PictureEditViewInfo;
			base.Assign (viewInfo);
			if(pvi != null) {
				picRect = pvi.picRect;
				imgRect = pvi.imgRect;
				image = pvi.image;
				x = pvi.x;
				y = pvi.y;
			}
		}

		public override bool Compare(BaseEditViewInfo viewInfo) {
			bool result = base.Compare (viewInfo);
			PictureEditViewInfo info = viewInfo as PictureEditViewInfo;
			if(info != null) {
				if(imgRect != info.imgRect) {
					if(UpdateRegion != null) {
						UpdateRegion.Union(info.imgRect);
						UpdateRegion.Union(imgRect);
					}
					result = false;
				}
				if(picRect != info.picRect) {
					if(UpdateRegion != null) {
						UpdateRegion.Union(info.picRect);
						UpdateRegion.Union(picRect);
					}
					result = false;
				}
				if(x != info.x || y != info.y)
					result = false;
			}
			return result;
		}
		public override object EditValue {
			get { return base.EditValue; }
			set {
				base.EditValue = value;
				// Non-image values go through a byte array round trip through ImageConverter to
				// produce an Image.
				if(EditValue is Image)
					image = (Image)EditValue;
				else image = DevExpress.XtraEditors.Controls.ImageConverter.FromByteArray(DevExpress.XtraEditors.Controls.ImageConverter.ToByteArray(EditValue));
			}
		}
		public virtual void RecalcRects()
		{
			PersistentPictureEdit info = Persistent as PersistentPictureEdit;
			// The scale factor c stays 1 outside Zoom, so the alignment offsets use the image's
			// natural size.
			float c = 1;
			float c1 = 0;
			float c2 = 0;
			Rectangle ClientRect = Persistent.BorderStyleTranslated.ClientRectangle(Bounds);
			picRect = ClientRect;
			x = picRect.Left;
			y = picRect.Top;
			if(Image != null)
			{
				if(info.SizeMode == PictureSizeMode.Zoom)
				{
					c1 = (float)picRect.Width / (float)Image.Width;
					c2 = (float)picRect.Height / (float)Image.Height;
					// The smaller ratio makes the whole image fit: an area of 200x100 with an
					// image of 400x100 gives c1 0.5, c2 1 and c 0.5.
					c = Math.Min(c1, c2);
				}
				// TopLeft and any unlisted alignment add no offset. A divisor of 2 centres the
				// image; a divisor of 1 pushes it to the far edge.
				switch(info.PictureAlignment)
				{
					#region Allignment
					case ContentAlignment.TopCenter:
						x += dX(Image.Width, c, 2);
						break;
					case ContentAlignment.TopRight:
						x += dX(Image.Width, c, 1);
						break;
					case ContentAlignment.MiddleLeft:
						y += dY(Image.Height, c, 2);
						break;
					case ContentAlignment.MiddleCenter:
						x += dX(Image.Width, c, 2);
						y += dY(Image.Height, c, 2);
						break;
					case ContentAlignment.MiddleRight:
						x += dX(Image.Width, c, 1);
						y += dY(Image.Height, c, 2);
						break;
					case ContentAlignment.BottomLeft:
						y += dY(Image.Height, c, 1);
						break;
					case ContentAlignment.BottomCenter:
						x += dX(Image.Width, c, 2);
						y += dY(Image.Height, c, 1);
						break;
					case ContentAlignment.BottomRight:
						x += dX(Image.Width, c, 1);
						y += dY(Image.Height, c, 1);
						break;
						#endregion
				}
				if(info.SizeMode == PictureSizeMode.Zoom)
				{
					// When width is the limiting side, the image fills the width, starts at the
					// left edge and is aligned only in Y. Otherwise it fills the height and starts
					// at the top.
					if(c1 < c2)
						imgRect = new Rectangle(picRect.Left, Y, Convert.ToInt32(Image.Width * c), Convert.ToInt32(Image.Height * c));
				    else
						imgRect = new Rectangle(X, picRect.Top, Convert.ToInt32(Image.Width * c), Convert.ToInt32(Image.Height * c));
				}
			}
		}
		/// <summary>
		/// Free space left on the axis after scaling, divided by m; dY does the same for height.
		/// </summary>
		float dX(float w, float c, int m)
		{
			return (picRect.Width - w * c) / m;
		}
		float dY(float h, float c, int m)
		{
			return (picRect.Height - h * c) / m;
		}


		protected override void CalcCore(MouseButtons buttons, Point mousePosition, Rectangle bounds, bool calcBrushes) {
			base.CalcCore(buttons, mousePosition, bounds, calcBrushes);
			RecalcRects();
			// The focus frame covers the whole picture area, not just the image.
			base.focusRect = new Rectangle(picRect.Left, picRect.Top, picRect.Width, picRect.Height);
		}
		public Image Image { get { return image; } }
		protected override Size CalcBestFitCore(Graphics g) {
			Size res;
			// No image or an image of zero size both fall back to 16 by 16, and a positive
			// CustomHeight then overrides the height.
			if(Image != null) {
				res = Image.Size;
				if(res.IsEmpty) res = new Size(16, 16);
			}
			else 
				res = new Size(16, 16);
			if(((PersistentPictureEdit)Persistent).CustomHeight > 0) res.Height = ((PersistentPictureEdit)Persistent).CustomHeight;
			return res;
		}
		int IHeightAdaptable.CalcHeight(Graphics g, int width)
		{
			return CalcMinHeight(g);
		}
	}
}
