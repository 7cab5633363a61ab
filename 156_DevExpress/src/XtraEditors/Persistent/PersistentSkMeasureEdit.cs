/*
 * Holds the design-time settings for the editor class named "SkMeasureEdit": icon visibility, an
 * optional user image list, an edit-all flag and a SkMeasureData instance. The factory overrides
 * build the matching editor, view info, repository item and painter, and the editor receives this
 * same data object. A built-in image strip, loaded from an embedded resource, backs the images
 * when the user list is missing or too small.
 */
namespace DevExpress.XtraEditors.Persistent {	
	using System;
	using System.Drawing;
	using System.ComponentModel;
	using System.Drawing.Design;
	using System.Windows.Forms;
	using System.ComponentModel.Design;
	using DevExpress.Data;
	using DevExpress.XtraEditors.Repository;
	using DevExpress.XtraEditors.ViewInfo;
	using DevExpress.XtraEditors.Painters;
	using DevExpress.XtraEditors.Controls;
	using System.ComponentModel.Design.Serialization;

	[DesignTimeVisible(false), ToolboxItem(false)]
	public class PersistentSkMeasureEdit : PersistentBlobEdit {
		private bool showIcon;
		private bool _editAll;
		private ImageList imagesCore;
		private ImageList images;
		private SkMeasureData _data = new SkMeasureData();

		protected override void InitializeComponent() { 
			base.InitializeComponent();
			ClassNameCore = "SkMeasureEdit";
			ShowDropDown = ShowDropDown.SingleClick;
			Sizeable = false;
			showIcon = true;
			images = null;
			_editAll = false;
			FillImageList("Images.Measure.bmp", ref imagesCore);
		}

		/// <summary>
		/// Loads the named manifest resource from the executing assembly and cuts it into 48 by 16
		/// pixel images with AddStrip, so the bitmap width must be a multiple of 48.
		/// </summary>
		internal static void FillImageList(string name, ref ImageList images) {
			images = new ImageList();
			images.ImageSize = new Size(48, 16);
			Bitmap b = (Bitmap)Image.FromStream(System.Reflection.Assembly.GetExecutingAssembly().GetManifestResourceStream(name));
			b.MakeTransparent();
			images.Images.AddStrip(b);
		}

		public SkMeasureData Data { 
			get { return _data; } 
			set { _data = value; }}

		protected override BaseEdit CreateEditorCore() {
			return new SkMeasureEdit(this, _data);
		}

		protected override BaseEditViewInfo CreateViewInfoCore() {
			return new DevExpress.XtraEditors.ViewInfo.SkMeasureEditViewInfo(this);
		}

		protected override RepositoryItem CreateRepositoryItemCore() {
			return new RepositoryItemSkMeasureEdit(this);
		}

		protected override PainterBaseEdit CreatePainterCore() {
			return new PainterSkMeasureEdit();
		}

		/// <summary>
		/// The user list replaces the built-in strip only when it holds at least two images; null,
		/// empty or single-image lists fall back to the strip.
		/// </summary>
		internal ImageList mainImages { 
			get {
				if(images == null || images.Images.Count <= 1) 
					return imagesCore;
				else
					return images;
			}
		}

		[DefaultValue(null)]
		public ImageList Images { get { return images; } set { if (images != value) { images = value; MessageCenter.RaiseChanged(this, "Images"); } } }

		[DefaultValue(DevExpress.XtraEditors.Controls.ShowDropDown.SingleClick)]
		public override DevExpress.XtraEditors.Controls.ShowDropDown ShowDropDown {
			get { return base.ShowDropDown; }
			set { base.ShowDropDown = value; }
		}
		/// <summary>
		/// Copies the icon flag, the image list reference and the edit-all flag directly, without
		/// raising change notifications.
		/// </summary>
		protected override bool AssignCore(PersistentBaseEdit sample) {
			if(!base.AssignCore(sample)) return false;
			PersistentSkMeasureEdit cp = sample as PersistentSkMeasureEdit;
			if(cp != null) {
				showIcon = cp.showIcon;
				images = cp.images;
				_editAll = cp._editAll;
			}
			return true;
		}

		[DefaultValue(true), Localizable(true)]
		public bool ShowIcon { get { return showIcon; } set { if(showIcon != value) {showIcon = value; MessageCenter.RaiseChanged(this, "ShowIcon"); } } }
		[DefaultValue(false)]
		public bool EditAll { get { return _editAll; } set { _editAll = value; } }
	}
}
