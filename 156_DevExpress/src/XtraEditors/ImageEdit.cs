/*
 * An image editor with a dropdown popup that keeps an Image and a byte-array edit value in step.
 * Setting Image encodes it into the edit value in the configured format, and a value change
 * decodes back to an Image; both paths notify the popup. A copy taken while the popup is hidden
 * lets a rejected close restore the earlier image. The built-in right-click menu shows only when
 * no ContextMenu is assigned, popup menus are enabled and the editor is not read-only.
 */
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using DevExpress.XtraEditors.Controls;
using DevExpress.XtraEditors.Persistent;
using ImageConverter = DevExpress.XtraEditors.Controls.ImageConverter;
namespace DevExpress.XtraEditors {
	[ToolboxItem(true)]
	public class ImageEdit : PopupBase, IPictureMenu {
		private Image savedImage;
		private Image image;
		public ImageEdit() : this(null) {
		}
		public ImageEdit(PersistentImageEdit p) : base(p) {
		}
		[Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public override string Text { get { return base.Text; } }
		ContextMenu cmenu;
		protected override void InitializeComponent() {
			base.InitializeComponent();
			cmenu = new PictureMenu();
			savePopupSize = true;
		}
		protected override bool CanPopupOpen { get { return true; } }
		internal new ImagePopup Popup {	get { return base.Popup as ImagePopup; } set { base.Popup = value; }}
		protected void SyncImageToPopup() {
			if(Popup != null) Popup.ImageChanged();
			// The restore point moves only while the popup is hidden, so edits made inside an open
			// popup stay undoable.
			if(Popup == null || !Popup.IsVisible) savedImage = image;
		}
		protected override void OnPopupCloseUp(object sender, CloseUpEventArgs e) {
			// Restoring goes through the Image setter, so the edit value is re-encoded too.
			if(!e.AcceptValue) Image = savedImage;
			base.OnPopupCloseUp(sender, e);
		}
		public void ShowContextMenu(Control control, Point pt) {
			if(ContextMenu == null) {
				if(Properties.ShowPopupMenu && !Properties.ReadOnly) cmenu.Show(control, pt);
			}
			else ContextMenu.Show(control, pt);
		}
		protected override void OnMouseUp(MouseEventArgs e) {
			base.OnMouseUp(e);
			if(ContextMenu == null && (e.Button & MouseButtons.Right) != 0 && Properties.ShowPopupMenu && !Properties.ReadOnly)
				cmenu.Show(this, new Point(e.X, e.Y));
		}
		protected override void OnValueChanged() {
			if(EditValue is Image)
				image = EditValue as Image;
			else
				image = ImageConverter.FromByteArray(ImageConverter.ToByteArray(EditValue));
			SyncImageToPopup();
			base.OnValueChanged();
		}
		public Image Image {
			get { return image; }
			set {
				// A reference check skips re-encoding and the change notice when the same instance
				// is assigned again.
				if(image == value) return;
				image = value;
				EditValueCore = ImageConverter.ToByteArray(image, Properties.ImageFormat);
				SyncImageToPopup();
				Properties.MessageCenter.RaiseChanged(this, "Image");
			}
		}
		internal bool ShouldSerializeImage() {
			return Image != null;
		}
		protected override void CreatePopup() {
			Popup = new ImagePopup(this);
		}
		[Browsable(true), Category("Appearance"), DesignerSerializationVisibility(DesignerSerializationVisibility.Content), TypeConverter(typeof(ExpandableObjectConverter))]
		public new PersistentImageEdit Properties {
			get { return base.Properties as PersistentImageEdit; }
			set { base.Properties = value; }
		}
		protected override void CreateProperties() {
			PropertiesCore = new PersistentImageEdit();
		}
	}
}
