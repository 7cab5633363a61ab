/*
 * Edits a picture whose edit value is either an Image or data that the ImageConverter turns into
 * bytes and decodes back. The decoded picture is cached in image and fed to the view. The Image
 * setter writes a byte array in Properties.ImageFormat as the edit value, and lockImage stops
 * OnValueChanged from decoding that same array again. Releasing the right mouse button can show a
 * built-in picture menu, and Escape cancels the bound row's pending edit.
 */
using System;
using System.Drawing.Printing;
using System.Windows.Forms;
using DevExpress.XtraEditors.Persistent;
using DevExpress.XtraEditors.ViewInfo;
using DevExpress.XtraEditors.Controls;
using System.ComponentModel;
using System.Drawing;

namespace DevExpress.XtraEditors {
	[ToolboxItem(true)]
	public class PictureEdit : DevExpress.XtraEditors.BaseEdit, DevExpress.XtraEditors.Controls.IPersisters, IPictureMenu {
		public PictureEdit() : this(null) {}

		public PictureEdit(PersistentPictureEdit p) : base(p) { }

		/// <summary>
		/// The view gets the cached Image, never the raw EditValue, which may be a byte array.
		/// </summary>
		protected override void SyncEditValueToViewInfo() {
			viewInfo.EditValue = Image;
		}
		/// <summary>
		/// While the Image setter runs, the cache already holds the new picture, so no conversion
		/// is done. Any other change rebuilds the cache from EditValue, either directly or through
		/// a byte-array round trip.
		/// </summary>
		protected override void OnValueChanged() {
			if(!lockImage)
				if(EditValue is Bitmap || EditValue is Image)
					image = EditValue as Image;
				else image = DevExpress.XtraEditors.Controls.ImageConverter.FromByteArray(DevExpress.XtraEditors.Controls.ImageConverter.ToByteArray(EditValue));
			base.OnValueChanged ();
		}
		/// <summary>
		/// True only for the span of the Image setter.
		/// </summary>
		private bool lockImage = false;
		private Image image = null;
		private ContextMenu cmenu = null;
		[Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public override string Text { get { return base.Text; } }
		protected override void SetupDefaultProperties() {
			base.SetupDefaultProperties();
			Properties.AllowFocused = false;
		}
		protected override void InitializeComponent() {
			base.InitializeComponent();
			cmenu = new DevExpress.XtraEditors.Controls.PictureMenu();
		}
		protected override void CreateProperties() {
			this.PropertiesCore = new PersistentPictureEdit();
		}
		/// <summary>
		/// The bound data edit is cancelled and the key marked handled before the base handler sees
		/// Escape.
		/// </summary>
		protected override void OnKeyDown(KeyEventArgs e) {
			if(e.KeyCode == Keys.Escape && BindingManager != null) {
				BindingManager.CancelCurrentEdit();
				e.Handled = true;
			}
			base.OnKeyDown(e);
		}
		[Browsable(true), DesignerSerializationVisibility(DesignerSerializationVisibility.Content), TypeConverter(typeof(ExpandableObjectConverter)), Category("Appearance")]
		public new PersistentPictureEdit Properties {
			get { return base.Properties as PersistentPictureEdit; }
			set { base.Properties = value; }
		}
		
		private bool ShowPopupMenu { get { return Properties.ShowMenu && !Properties.ReadOnly; } }
		/// <summary>
		/// The built-in menu appears only when no ContextMenu is assigned, the release is inside
		/// the view bounds, ShowMenu is on and the editor is not read-only.
		/// </summary>
		protected override void OnMouseUp(MouseEventArgs e) {
			base.OnMouseUp (e);
			if(ContextMenu == null && (e.Button & MouseButtons.Right) != 0)
				if(viewInfo.Bounds.Contains(e.X, e.Y) && ShowPopupMenu)
					cmenu.Show(this, new Point(e.X, e.Y));			
		}
		/// <summary>
		/// The image is persisted by the designer only when one is set.
		/// </summary>
		protected bool ShouldSerializeImage() {
			return Image != null;
		}
		public virtual void ResetImage() {
			Image = null;
		}
		public Image Image {
			get { return image; }
			// An unchanged reference returns early. The cache is filled and lockImage raised
			// before EditValueCore is assigned, so OnValueChanged keeps this instance. The Image
			// change is announced afterwards.
			set {
				if(image == value) return;
				image = value;
				lockImage = true;
				this.EditValueCore = DevExpress.XtraEditors.Controls.ImageConverter.ToByteArray(image, Properties.ImageFormat);
				Properties.MessageCenter.RaiseChanged(this, "Image");
				lockImage = false;
			}
		}
		DevExpress.XtraEditors.Persistent.PersistentBaseEdit IPersisters.Properties {
			get { return base.Properties; }
		}
	}
}
