using System;
using System.Drawing;
using System.Drawing.Design;
using System.ComponentModel;
using System.ComponentModel.Design;
using System.Windows.Forms;
using System.Security.Permissions;
using DevExpress.XtraEditors.DXErrorProvider;
using DevExpress.XtraEditors.Design;
using DevExpress.XtraEditors.Drawing;
using DevExpress.XtraEditors.Registrator;
using DevExpress.XtraEditors.Persistent;
using DevExpress.Accessibility;
using DevExpress.XtraEditors.ViewInfo;
using DevExpress.XtraEditors.Repository;
using DevExpress.XtraEditors.Mask.Design;
using DevExpress.XtraEditors.Controls;
using DevExpress.XtraEditors.Persistent.Design;
using DevExpress.XtraEditors.ButtonPanel;
using DevExpress.XtraEditors.Popup.Design;
using DevExpress.XtraEditors.Mask.Serialize;
using System.Drawing.Imaging;
using DevExpress.Utils.Drawing;
using DevExpress.XtraEditors.Persistent.Adapters;
using DevExpress.Utils.Serializing;
using DevExpress.Utils.Serializing.Helpers;
using DevExpress.XtraEditors.Widget;
using DevExpress.Utils.Design.Serializable;
using DevExpress.Data.ExpressionEditor;
using DevExpress.XtraEditors.Preview;

namespace DevExpress.XtraEditors.Persistent {
	/// <summary>
	/// Allows image editing with popup image. 
	/// </summary>
	[ToolboxItem(false), DesignTimeVisible(false)]
	public class PersistentImageEdit : PersistentBlobEdit {
		bool drawUnscaled;
		bool showPopupMenu;
		ImageFormat imageformat;
		bool showIcon;
		ImageList imagesCore;
		/// <summary>
		/// Null until the user assigns a list; mainImages then falls back to imagesCore.
		/// </summary>
		ImageList images;
		/// <summary>
		/// Initializes the editor's default settings.
		/// </summary>
		protected override void InitializeComponent() {
			base.InitializeComponent();
			useMaskBox = false;
			ClassNameCore = "ImageEdit";
			drawUnscaled = true;
			ShowDropDown = DevExpress.XtraEditors.Controls.ShowDropDown.SingleClick;
			showPopupMenu = true;
			imageformat = ImageFormat.Jpeg;
			showIcon = true;
			images = null;
			PersistentMemoExEdit.FillImageList("Images.ImageEx.bmp", ref imagesCore);
		}
		/// <summary>
		/// Gets the mask settings. This property is not supported by the PersistentImageEdit class.
		/// </summary>
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden), Browsable(false)]
		public override DevExpress.XtraEditors.Controls.MaskData MaskData {
			get { return base.MaskData; }
		}
		/// <summary>
		/// Gets or sets the button's behavior: shows the button with an associated drop-down window on clicking or using Alt+Down arrow keys. On mouse-hover, the drop-down window can be opened automatically. This property is not supported by the PersistentImageEdit class.
		/// </summary>
		[DefaultValue(DevExpress.XtraEditors.Controls.ShowDropDown.SingleClick)]
		public override DevExpress.XtraEditors.Controls.ShowDropDown ShowDropDown {
			get { return base.ShowDropDown; }
			set { base.ShowDropDown = value; }
		}
		/// <summary>
		/// Creates a ViewInfo for this editor.
		/// </summary>
		/// <returns>A DevExpress.XtraEditors.ViewInfo.ImageEditViewInfo object.</returns>
		protected override BaseEditViewInfo CreateViewInfoCore() {
			return new ImageEditViewInfo(this);
		}
		/// <summary>
		/// Creates an editor instance.
		/// </summary>
		/// <returns>A DevExpress.XtraEditors.ImageEdit object</returns>
		protected override BaseEdit CreateEditorCore() {
			return new ImageEdit(this);
		}
		/// <summary>
		/// Creates a Repository Item for this editor.
		/// </summary>
		/// <returns>A DevExpress.XtraEditors.Repository.RepositoryItemImageEdit object.</returns>
		protected override RepositoryItem CreateRepositoryItemCore() {
			return new RepositoryItemImageEdit(this);
		}
		/// <summary>
		/// Creates a painter for this editor.
		/// </summary>
		/// <returns>A DevExpress.XtraEditors.Painters.PainterImageEdit object.</returns>
		protected override DevExpress.XtraEditors.Painters.PainterBaseEdit CreatePainterCore() {
			return new DevExpress.XtraEditors.Painters.PainterImageEdit();
		}
		/// <summary>
		/// Copies values from another instance.
		/// </summary>
		/// <param name="sample">A PersistentImageEdit instance that provides values to assign.</param>
		/// <returns>true, if the values are copied successfully; otherwise, false.</returns>
		protected override bool AssignCore(PersistentBaseEdit sample) {
			if(!base.AssignCore(sample))
				return false;
			PersistentImageEdit other = sample as PersistentImageEdit;
			if(other != null) {
				// Fields are written directly, so copying raises no change notices for these
				// settings.
				drawUnscaled = other.DrawUnscaled;
				showPopupMenu = other.ShowPopupMenu;
				imageformat = other.imageformat;
				showIcon = other.showIcon;
				// Copies only the reference, so both editors then share one ImageList object.
				images = other.images;
			}
			return true;
		}
		internal ImageList mainImages {
			get {
				// A user list with zero or one image counts as no custom list, and the built-in
				// images are used instead.
				if(images == null || images.Images.Count <= 1)
					return imagesCore;
				return Images;
			}
		}
		/// <summary>
		/// Gets or sets a collection of Image objects used to provide custom images.
		/// </summary>
		[DefaultValue((string)null)]
		public ImageList Images {
			get { return images; }
			set {
				if(images != value) {
					images = value;
					MessageCenter.RaiseChanged(this, "Images");
				}
			}
		}
		/// <summary>
		/// Gets or sets whether to display icons for a specific editor type.
		/// </summary>
		[DefaultValue(true), Localizable(true)]
		public bool ShowIcon {
			get { return showIcon; }
			set {
				if(showIcon != value) {
					showIcon = value;
					MessageCenter.RaiseChanged(this, "ShowIcon");
				}
			}
		}
		/// <summary>
		/// Gets or sets whether an image is drawn without scaling. 
		/// </summary>
		[DefaultValue(true), Localizable(true)]
		public bool DrawUnscaled {
			get { return drawUnscaled; }
			set {
				if(drawUnscaled != value) {
					drawUnscaled = value;
					MessageCenter.RaiseChanged(this, "DrawUnscaled");
				}
			}
		}
		/// <summary>
		/// Gets or sets whether or not the popup menu is shown.
		/// </summary>
		[DefaultValue(true), Localizable(true)]
		public bool ShowPopupMenu {
			get { return showPopupMenu; }
			set {
				if(showPopupMenu != value) {
					showPopupMenu = value;
					MessageCenter.RaiseChanged(this, "ShowPopupMenu");
				}
			}
		}
		internal bool ShouldSerializeImageFormat() {
			// Jpeg is the value set by InitializeComponent, so only a different format is saved.
			return ImageFormat != ImageFormat.Jpeg;
		}
		/// <summary>
		/// Gets or sets the format for the associated images..
		/// </summary>
		public ImageFormat ImageFormat {
			get { return imageformat; }
			set {
				if(imageformat != value) {
					imageformat = value;
					MessageCenter.RaiseChanged(this, "ImageFormat");
				}
			}
		}
		/// <summary>
		/// Returns a display value for the specified edit value.
		/// </summary>
		/// <param name="val">An object that should be converted to its string representation.</param>
		/// <param name="format">A display value format's provider.</param>
		/// <param name="customFormat">A custom format's provider used to generate a display text.</param>
		/// <param name="formatString">The display value format to use.</param>
		/// <returns></returns>
		protected override string GetDisplayTextCore(object val, IFormatProvider format, IFormatProvider customFormat, string formatString) {
			// Only null or DBNull gives the "empty" text; any other value, whatever its contents,
			// is shown as the picture text, never as data.
			if(val == null || val.Equals(DBNull.Value)) return Localizer.Active.GetLocalizedString(StringId.ImagePopupEmpty);
			return Localizer.Active.GetLocalizedString(StringId.ImagePopupPicture);
		}
	}
}
