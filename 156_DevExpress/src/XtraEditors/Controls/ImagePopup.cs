/*
 * A popup that shows the ImageEdit's picture, or localized "empty" text when there is none, and
 * offers the editor's context menu on right-click. OK is disabled on each showing until
 * ImageChanged is called. pcount makes the base background paint run once per showing: HidePopup
 * resets it to 0, and the first paint with an image sets it to -1.
 */
namespace DevExpress.XtraEditors.Controls {
	using System;
	using System.ComponentModel;
	using System.Windows.Forms;
	using System.Drawing;
	using DevExpress.XtraEditors.Persistent;

	public class ImagePopup : BlobPopup, IPersisters {
		int pcount;

		[DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
		public PersistentBaseEdit Properties { get { return base.Properties; }}

		public ImagePopup(PopupBase be) : base(be) {
		}

		public override void HidePopup() {
			base.HidePopup ();
			pcount = 0;
		}
		public override void ShowPopup() {
			btnOk.Enabled = false;
			base.ShowPopup ();
		}
		public void ImageChanged() {
			btnOk.Enabled = true;
			Invalidate();
		}
		protected override void PaintImageRect(Graphics g) {
			PersistentImageEdit pr = Properties as PersistentImageEdit;
			Image image = (editor != null && editor is ImageEdit) ? ((ImageEdit)editor).Image : null;
			if(image == null) {
				base.PaintImageRect (g);
				new DevExpress.Utils.ViewStyle("Paint", string.Empty) { HAlignment = DevExpress.Utils.HorzAlignment.Center }.DrawString(g, Localizer.Active.GetLocalizedString(StringId.DataEmpty), ImageRect);
				return;
			}
			if(pcount == 0) {
				base.PaintImageRect(g);
				pcount = -1;
			}
			Rectangle r = ImageRect;
			// With DrawUnscaled set, the image is fitted into ImageRect with its aspect ratio kept
			// and its top-left corner fixed. Example: a 200x100 area and a 400x400 image give
			// ratio min(0.5, 0.25) = 0.25, so it is drawn at 100x100.
			if(pr.DrawUnscaled) {
				float ratio1, ratio2;
				ratio1 = (float)r.Width / image.Width;
				ratio2 = (float)r.Height / image.Height;
				ratio1 = Math.Min(ratio1, ratio2);
				r.Height = (int)(ratio1 * image.Height);
				r.Width = (int)(ratio1 * image.Width);
			}
			DevExpress.Utils.Paint.XPaint.Graphics.DrawImage(g, image, r);
			// XOR of ImageRect with the drawn rectangle leaves the strip the image doesn't cover,
			// which is filled with the window color.
			Region reg = new Region(ImageRect);
			reg.Xor(r);
			DevExpress.Utils.Paint.XPaint.Graphics.FillRegion(g, SystemBrushes.Window, reg);
		}
	
		bool ShowPopupMenu { 
			get{ 
				// The menu is allowed only when the editor is not read-only and, for
				// PersistentImageEdit, only when its ShowPopupMenu is also set.
				if(Properties is PersistentImageEdit) 
					return ((PersistentImageEdit)Properties).ShowPopupMenu && !Properties.ReadOnly; 
				return !Properties.ReadOnly; 
			}
		}

		protected override void OnMouseUp(MouseEventArgs e) {
			if((e.Button & MouseButtons.Right) != 0) {
				Point pt = new Point(e.X, e.Y);
				BlobPopup.BlobHitTest hit = MouseHitTest(pt);
				// Press and release must both be on the image. The point is converted from popup
				// coordinates to editor coordinates through the screen.
				if(mouseDownInfo.hitTest == BlobPopup.BlobHitTest.Image && hit == BlobPopup.BlobHitTest.Image && ShowPopupMenu)
				if(editor != null && editor is ImageEdit)
					((ImageEdit)editor).ShowContextMenu(editor, editor.PointToClient(this.PointToScreen(pt)));
			}
			base.OnMouseUp (e);
		}
	}
}
