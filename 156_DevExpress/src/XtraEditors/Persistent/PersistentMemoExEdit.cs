/*
 * Holds the settings of a memo editor built on the blob editor: word wrap, Return and Tab
 * acceptance, scroll bars, an icon flag and an optional image list. InitializeComponent sets the
 * defaults and builds a built-in image list from an embedded bitmap strip. mainImages chooses
 * between the user's Images and that built-in list. AssignCore copies the settings after the base
 * copy succeeds, and the setters raise a named change only when a value differs.
 */
#pragma warning disable 1591

namespace DevExpress.XtraEditors.Persistent {
	using System;
	using System.Drawing;
	using System.Drawing.Text;
	using System.Windows.Forms;	
	using DevExpress.XtraEditors.Repository;
	using DevExpress.XtraEditors.ViewInfo;
	using System.ComponentModel;
	using DevExpress.XtraEditors.Drawing;
	using DevExpress.XtraEditors.NativeMask;
	using DevExpress.Utils;
	using DevExpress.XtraEditors.Mask;
	using DevExpress.XtraEditors.Controls;
	using DevExpress.XtraEditors.Formatting;
	using DevExpress.XtraEditors.Convertor;
	using DevExpress.XtraEditors.Painters;
	
	[System.ComponentModel.DesignTimeVisible(false), System.ComponentModel.ToolboxItem(false)]
	public class PersistentMemoExEdit : PersistentBlobEdit {
		#region Default Properties
		bool wordWrap, acceptsReturn, acceptsTabs;
		ScrollBars scrollBars;
		bool showIcon;
		#endregion
		#region Masking
		[Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public override MaskData MaskData { get { return base.MaskData; } }
		#endregion
		/// <summary>
		/// Built-in list filled from the embedded resource; it is never exposed or copied.
		/// </summary>
		System.Windows.Forms.ImageList imagesCore;
		/// <summary>
		/// Optional user-supplied list, set through Images.
		/// </summary>
		System.Windows.Forms.ImageList images;
		/// <summary>
		/// Replaces whatever the reference held with a new list of 16x16 images. AddStrip splits
		/// the bitmap by that width, so a 48x16 strip yields three images. The named manifest
		/// resource must exist in the executing assembly.
		/// </summary>
		static internal void FillImageList(string name, ref System.Windows.Forms.ImageList images) {
			images = new System.Windows.Forms.ImageList();
			images.ImageSize = new Size(16, 16);
			Bitmap bitmap = (Bitmap)Image.FromStream(System.Reflection.Assembly.GetExecutingAssembly().GetManifestResourceStream(name));
			bitmap.MakeTransparent();
			images.Images.AddStrip(bitmap);
		}
		protected override void InitializeComponent() {
			base.InitializeComponent();
			this.useMaskBox = false;
			ClassNameCore = "MemoExEdit";
			wordWrap = true;
			acceptsReturn = true;
			acceptsTabs = true;
			scrollBars = ScrollBars.None;
			showIcon = true;
			maxLength = 0;
			images = null;
			FillImageList("Images.MemoEx.bmp", ref this.imagesCore);
			ShowDropDown = ShowDropDown.SingleClick;
		}
		protected override BaseEdit CreateEditorCore() { return new MemoExEdit(this); }
		protected override BaseEditViewInfo CreateViewInfoCore() { return new MemoExEditViewInfo(this); }
		protected override RepositoryItem CreateRepositoryItemCore() { return new RepositoryItemMemoExEdit(this); }
		protected override PainterBaseEdit CreatePainterCore() { return new PainterMemoExEdit(); }
		/// <summary>
		/// The user list wins only when it holds at least two images. For a null, empty or
		/// one-image list, the built-in list is returned instead.
		/// </summary>
		internal ImageList mainImages{get{ 
			if(images == null || images.Images.Count <= 1) return imagesCore;
			return Images;
		}}
		[DefaultValue(null)]
		public ImageList Images {
			get { return images; }
			set {
				if(images != value){
					images = value;
					this.MessageCenter.RaiseChanged(this, "Images");
				}
			}
		}
		/// <summary>
		/// Overridden only to declare SingleClick as the default, matching what InitializeComponent
		/// sets.
		/// </summary>
		[DefaultValue(ShowDropDown.SingleClick)]
		public override ShowDropDown ShowDropDown {
			get { return base.ShowDropDown; }
			set { base.ShowDropDown = value; }
		}
		/// <summary>
		/// The images reference is shared with the sample rather than cloned. Each instance keeps
		/// its own imagesCore. Fields are written directly, so no change notifications are raised.
		/// </summary>
		protected override bool AssignCore(PersistentBaseEdit sample) {
			if(!base.AssignCore(sample)) return false;
			PersistentMemoExEdit s = sample as PersistentMemoExEdit;
			if(s != null) {
				this.wordWrap = s.WordWrap;
				this.acceptsReturn = s.AcceptsReturn;
				this.acceptsTabs = s.AcceptsTabs;
				this.scrollBars = s.ScrollBars;
				this.maxLength = s.maxLength;
				this.showIcon = s.showIcon;
				this.images = s.images;
			}
			return true;
		}
		#region Properties
		[DefaultValue(true), Localizable(true)]
		public bool ShowIcon {
			get{ return showIcon; }
			set {
				if(showIcon != value){
					showIcon = value;
					this.MessageCenter.RaiseChanged(this, "ShowIcon");
				}
			}
		}
		[DefaultValue(true), Localizable(true)]
		public bool WordWrap {
			get{ return wordWrap; }
			set {
				if(wordWrap != value){
					wordWrap = value;
					this.MessageCenter.RaiseChanged(this, "WordWrap");
				}
			}
		}
		[DefaultValue(true), Localizable(true)]
		public bool AcceptsReturn {
			get{ return acceptsReturn; }
			set {
				if(acceptsReturn != value){
					acceptsReturn = value;
					this.MessageCenter.RaiseChanged(this, "AcceptsReturn");
				}
			}
		}
		[DefaultValue(true), Localizable(true)]
		public bool AcceptsTabs {
			get{ return acceptsTabs; }
			set {
				if(acceptsTabs != value){
					acceptsTabs = value;
					this.MessageCenter.RaiseChanged(this, "AcceptsTabs");
				}
			}
		}
		[DefaultValue(ScrollBars.None), Localizable(true)]
		public ScrollBars ScrollBars {
			get{ return scrollBars; }
			set {
				if(scrollBars != value){
					scrollBars = value;
					this.MessageCenter.RaiseChanged(this, "ScrollBars");
				}
			}
		}
		#endregion
	}
}
