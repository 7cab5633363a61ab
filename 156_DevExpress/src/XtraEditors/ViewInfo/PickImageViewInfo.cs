/*
 * Adds an image column to a combo box layout. Update picks the image list; CalcCore then carves a
 * slot of image width plus 5 from the left of the edit area and narrows the text area. Best fit
 * grows to hold an image. Compare repaints both the old and the new slots when the value, slot or
 * list changes.
 */
namespace DevExpress.XtraEditors.ViewInfo {
	using System;
	using System.Drawing;
	using System.Windows.Forms;
	using DevExpress.XtraEditors;
	using DevExpress.XtraEditors.Persistent;
	using DevExpress.XtraEditors.Controls;

	public class PickImageViewInfo : ComboBoxViewInfo {
		public Rectangle ImageRect;
		public ImageList UsedImages;

		protected override void OffsetCore(int x, int y) {
			base.OffsetCore (x, y);
			ImageRect.Offset(x, y);
		}

		protected override Size CalcBestFitCore(Graphics g) {
			Size s = base.CalcBestFitCore (g);
			if(UsedImages != null) {
				s.Height = Math.Max(UsedImages.ImageSize.Height, s.Height);
				// The extra 5 pixels match the slot padding used in CalcCore.
				s.Width = s.Width + (UsedImages.ImageSize.Width + 5);
			}
			return s;
		}

		public PickImageViewInfo(PersistentBaseEdit persist) : base(persist) {
			ImageRect = Rectangle.Empty;
			UsedImages = null;
		}

		public override void Update(PersistentBaseEdit p) {
			base.Update (p);
			PersistentPickImage persist = p as PersistentPickImage;
			if(persist != null) {
				// Small images win when present; otherwise the large list is used, which may
				// itself be null.
				if(persist.SmallImages == null)
					UsedImages = persist.LargeImages; 
				else UsedImages = persist.SmallImages;
			}
			else UsedImages = null;
		}

		public override void Assign(BaseEditViewInfo viewInfo) {
			base.Assign (viewInfo);
			if(viewInfo is PickImageViewInfo) {
				ImageRect = ((PickImageViewInfo)viewInfo).ImageRect;
				UsedImages = ((PickImageViewInfo)viewInfo).UsedImages;
			}
		}

		public override bool Compare(BaseEditViewInfo viewInfo) {
			bool result = base.Compare (viewInfo);
			PickImageViewInfo info = viewInfo as PickImageViewInfo;
			if(info != null) {
				if(EditValue != info.EditValue || !this.ImageRect.Equals(info.ImageRect) ||
						UsedImages != info.UsedImages) {
					if(UpdateRegion != null) {
						UpdateRegion.Union(info.ImageRect);
						UpdateRegion.Union(ImageRect);
					}
					result = false;
				}
			}
			return result;
		}
		protected override void CalcCore(MouseButtons buttons, Point mousePosition, Rectangle bounds, bool calcBrushes) {
			base.CalcCore (buttons, mousePosition, bounds, calcBrushes);
			if(UsedImages != null) {
				ImageRect = new Rectangle(EditRect.X, EditRect.Y, UsedImages.ImageSize.Width + 5, EditRect.Height);
				EditRect = new Rectangle(EditRect.Left + ImageRect.Width, EditRect.Top, EditRect.Width - ImageRect.Width, EditRect.Height);
				// The focus frame starts 5 pixels back inside the image slot. For example, an edit
				// area at X 0 with 16-pixel images gives a slot width of 21, text from 21 and
				// focus from 16.
				CalcFocusRect(new Rectangle(ImageRect.Right - 5, EditRect.Y, EditRect.Width + 5, EditRect.Height));
			}
		}
	}
}
