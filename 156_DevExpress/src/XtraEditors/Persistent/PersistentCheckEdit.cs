using System;
using System.Collections;
using System.ComponentModel;
using System.Drawing;
using System.Reflection;
using DevExpress.Utils;
using DevExpress.XtraEditors.Registrator;
using DevExpress.XtraEditors.Repository;
using DevExpress.XtraEditors.ViewInfo;
using DevExpress.XtraEditors.Drawing;
using DevExpress.XtraEditors.Controls;
using System.Resources;
using System.Windows.Forms;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Persistent;
namespace DevExpress.XtraEditors.Persistent {
	[DesignTimeVisible(false), ToolboxItem(false)]
	public class PersistentCheckEdit : PersistentBaseEdit {
		int captionWidth;
		StyleIndeterminate nullStyle;
		bool allowGrayed;
		bool stretchImage;
		bool fullFocusRect;
		bool border3D;
		string caption;
		CheckStyles checkStyle;
		CheckAlignStyles checkAlign;
		object valueChecked, valueUnchecked, valueGrayed;
		Image pictureChecked, pictureUnchecked, pictureGrayed;
		/// <summary>
		/// The Core pictures are the ones actually drawn and returned by the getters. The other
		/// three fields hold the user-supplied pictures, and these take effect only under the
		/// UserDefined style.
		/// </summary>
		Image pictureCheckedCore, pictureUncheckedCore, pictureGrayedCore;
		int radioGroupIndex;
		/// <summary>
		/// Shared by all instances and filled only once by LoadImages.
		/// </summary>
		static ArrayList images;
		static Size imagesSize;
		/// <summary>
		/// Recomputes the cached maximum size from the effective pictures; it must run after any
		/// Core picture changes.
		/// </summary>
		protected void SetupImageSize() {
			MaxImageHeight = this.GetMaxImageHeight();
			MaxImageWidth = this.GetMaxImageWidth();
		}
		protected override DevExpress.XtraEditors.ViewInfo.BaseEditViewInfo CreateViewInfoCore() {
			return new CheckEditViewInfo(this);
		}
		protected override BaseEdit CreateEditorCore() {
			return new CheckEdit(this);
		}
		protected override DevExpress.XtraEditors.Painters.PainterBaseEdit CreatePainterCore() {
			return new DevExpress.XtraEditors.Painters.PainterCheckEdit();
		}
		protected override RepositoryItem CreateRepositoryItemCore() {
			return new RepositoryItemCheckEdit(this);
		}
		/// <summary>
		/// Two nulls, or the same reference, count as equal. Otherwise the first object's Equals
		/// decides, so two boxed ints of the same value match.
		/// </summary>
		bool IsObjectsEquals(object o1, object o2) {
			if(ReferenceEquals(o1, o2) || (o1 != null && o1.Equals(o2)))
				return true;
			return false;
		}
		internal CheckState GetCheckState(object val) {
			return GetCheckStateCore(val);
		}
		/// <summary>
		/// A QueryCheckStateByValue handler that sets Handled decides alone. Otherwise ValueChecked
		/// is tested first, then ValueUnchecked. With the defaults true and false, a null value
		/// gives Indeterminate when AllowGrayed is on and Unchecked when it is off.
		/// </summary>
		protected virtual CheckState GetCheckStateCore(object val) {
			QueryCheckStateByValueEventArgs e = new QueryCheckStateByValueEventArgs(val);
			if(QueryCheckStateByValue != null) QueryCheckStateByValue(this, e);
			if(e.Handled) return e.CheckState;
			return IsObjectsEquals(ValueChecked, val) ? CheckState.Checked :
					IsObjectsEquals(ValueUnchecked, val) ? CheckState.Unchecked :
					AllowGrayed ? CheckState.Indeterminate : CheckState.Unchecked;
		}
		/// <summary>
		/// A handled QueryValueByCheckState result wins. Otherwise Indeterminate maps to
		/// ValueGrayed only when AllowGrayed is on; without it, Indeterminate falls back to
		/// ValueUnchecked.
		/// </summary>
		protected virtual object SetCheckStateCore(CheckState val) {
			QueryValueByCheckStateEventArgs e = new QueryValueByCheckStateEventArgs(val);
			if(QueryValueByCheckState != null) QueryValueByCheckState(this, e);
			if(e.Handled) return e.Value;
			object value = ValueUnchecked;
			if(AllowGrayed && val == CheckState.Indeterminate)
				value = ValueGrayed;
			if(val == CheckState.Checked)
				value = ValueChecked;
			return value;
		}
		internal object SetCheckState(CheckState val) {
			return SetCheckStateCore(val);
		}
		/// <summary>
		/// Runs its body only while the static list is still null. The name without the leading dot
		/// is tried first.
		/// </summary>
		protected static void LoadImages() {
			if(images == null) {
				int picDim = 18;
				ResourceManager resMan;
				try {
					resMan = new ResourceManager("DevExpress.XtraEditors.CheckEdit", Assembly.GetExecutingAssembly());
				}
				catch { resMan = new ResourceManager(".DevExpress.XtraEditors.CheckEdit", Assembly.GetExecutingAssembly()); }
				Bitmap bmp = (Bitmap)resMan.GetObject("CheckBox");
				imagesSize = new Size(picDim, picDim);
				images = new ArrayList();
				RectangleF destRect = new RectangleF(0, 0, picDim, picDim);
				RectangleF srcRect = destRect;
				// The rectangle named destRect is passed as the source region and moves 18 pixels
				// right on each pass, while srcRect stays at the origin as the target. A
				// 72-pixel-wide strip therefore yields 4 tiles, and Magenta becomes transparent in
				// each.
				while(destRect.Left < bmp.Width) {
					Bitmap img = new Bitmap(picDim, picDim);
					using(Graphics g = Graphics.FromImage(img)) {
						try {
							g.DrawImage(bmp, srcRect, destRect, GraphicsUnit.Pixel);
							img.MakeTransparent(Color.Magenta);
							images.Add(img);
						}
						finally { destRect.Offset(picDim, 0); }
					}
				}
			}
		}
		protected override void InitializeComponent() {
			base.InitializeComponent();
			isRequiredUpdateOnMouseMove = true;
			ClassNameCore = "CheckEdit";
			nullStyle = StyleIndeterminate.InactiveChecked;
			allowGrayed = false;
			stretchImage = false;
			fullFocusRect = true;
			border3D = false;
			checkStyle = CheckStyles.Standard;
			checkAlign = CheckAlignStyles.NoText;
			pictureCheckedCore = pictureUncheckedCore = pictureGrayedCore = null;
			pictureChecked = pictureUnchecked = pictureGrayed = null;
			valueChecked = true; valueUnchecked = false; valueGrayed = null;
			caption = string.Empty;
			radioGroupIndex = -1;
			LoadImages();
		}
		Image GetImage(int npic) {
			int i = ((int)checkStyle) * 4 + npic;
			if(i < 0 || i >= images.Count) return null;
			return images[i] as Image;
		}
		/// <summary>
		/// Returns -1 when no effective picture exists; with heights 16 and 20 it returns 20.
		/// GetMaxImageWidth works the same way.
		/// </summary>
		protected virtual int GetMaxImageHeight() {
			int result = -1;
			if(pictureCheckedCore != null)
				result = pictureCheckedCore.Height;
			if(pictureUncheckedCore != null)
				result = Math.Max(result, pictureUncheckedCore.Height);
			if(pictureGrayedCore != null)
				result = Math.Max(result, pictureGrayedCore.Height);
			return result;
		}
		protected virtual int GetMaxImageWidth() {
			int result = -1;
			if(pictureCheckedCore != null)
				result = pictureCheckedCore.Width;
			if(pictureUncheckedCore != null)
				result = Math.Max(result, pictureUncheckedCore.Width);
			if(pictureGrayedCore != null)
				result = Math.Max(result, pictureGrayedCore.Width);
			return result;
		}
		[DefaultValue(false), RefreshProperties(RefreshProperties.All)]
		public bool AllowGrayed {
			get { return allowGrayed; }
			set {
				if(allowGrayed == value) return;
				allowGrayed = value;
				MessageCenter.RaiseChanged(this, "AllowGrayed");
			}
		}
		internal void CaptionWidthCalc() {
			// Measures the caption on a Graphics created for the desktop window, so no control
			// handle is needed. The result is cached in captionWidth.
			using(Graphics g = Graphics.FromHwnd(IntPtr.Zero)) {
				captionWidth = (int)(Style.CalcTextSize(g, caption, 0).Width);
			}
		}
		[Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public int CaptionWidth {
			get { return captionWidth; }
		}
		[DefaultValue(StyleIndeterminate.InactiveChecked), Localizable(true)]
		public StyleIndeterminate NullStyle {
			get { return nullStyle; }
			set {
				if(nullStyle == value) return;
				nullStyle = value;
				MessageCenter.RaiseChanged(this, "NullStyle");
			}
		}
		[DefaultValue(CheckStyles.Standard), RefreshProperties(RefreshProperties.All), Localizable(true)]
		public CheckStyles CheckStyle {
			get { return checkStyle; }
			set {
				if(checkStyle == value) return;
				checkStyle = value;
				// Switching style swaps all three effective pictures: to the stored user pictures
				// for UserDefined, otherwise to the built-in tiles for the new style.
				if(CheckStyle == CheckStyles.UserDefined) {
					pictureCheckedCore = pictureChecked;
					pictureUncheckedCore = pictureUnchecked;
					pictureGrayedCore = pictureGrayed;
				}
				else {
					pictureCheckedCore = GetImage((int)CheckImageOption.Checked);
					pictureUncheckedCore = GetImage((int)CheckImageOption.UnChecked);
					pictureGrayedCore = GetImage((int)CheckImageOption.Grayed);
				}
				SetupImageSize();
				MessageCenter.RaiseChanged(this, "CheckStyle");
			}
		}
		[DefaultValue(CheckAlignStyles.RightText), Localizable(true)]
		public CheckAlignStyles CheckAlign {
			get { return checkAlign; }
			set {
				if(checkAlign == value) return;
				checkAlign = value;
				MessageCenter.RaiseChanged(this, "CheckAlign");
			}
		}
		[DefaultValue(false)]
		public bool StretchImage {
			get { return stretchImage; }
			set {
				if(stretchImage == value) return;
				stretchImage = value;
				MessageCenter.RaiseChanged(this, "StretchImage");
			}
		}
		[DefaultValue(true), Localizable(true)]
		public bool FullFocusRect {
			get { return fullFocusRect; }
			set {
				if(fullFocusRect == value) return;
				fullFocusRect = value;
				MessageCenter.RaiseChanged(this, "FullFocusRect");
			}
		}
		[DefaultValue(false), Localizable(true)]
		public bool Border3D {
			get { return border3D; }
			set {
				if(border3D == value) return;
				border3D = value;
				MessageCenter.RaiseChanged(this, "Border3D");
			}
		}
		internal bool ShouldSerializeCaption() {
			return Caption != null && Caption.Length > 0;
		}
		public string Caption {
			get { return caption; }
			set {
				if(caption == value) return;
				caption = value;
				MessageCenter.RaiseChanged(this, "Caption");
			}
		}
		internal bool ShouldSerializePictureChecked() {
			if(CheckStyle != CheckStyles.UserDefined) return false;
			return PictureChecked != null;
		}
		public virtual void ResetPictureChecked() {
			PictureChecked = null;
		}
		/// <summary>
		/// The getter returns the effective picture, but the setter stores the user picture. Under
		/// another style, the new value is kept for later and the getter still returns the built-in
		/// tile. The same holds for PictureUnchecked and PictureGrayed.
		/// </summary>
		public Image PictureChecked {
			get { return pictureCheckedCore; }
			set {
				if(ReferenceEquals(pictureChecked, value)) return;
				pictureChecked = value;
				if(CheckStyle == CheckStyles.UserDefined)
					pictureCheckedCore = pictureChecked;
				(pictureCheckedCore as Bitmap)?.MakeTransparent();
				SetupImageSize();
				MessageCenter.RaiseChanged(this, "PictureChecked");
			}
		}
		internal bool ShouldSerializePictureUnchecked() {
			if(CheckStyle != CheckStyles.UserDefined) return false;
			return PictureUnchecked != null;
		}
		public virtual void ResetPictureUnchecked() {
			PictureUnchecked = null;
		}
		public Image PictureUnchecked {
			get { return pictureUncheckedCore; }
			set {
				if(ReferenceEquals(pictureUnchecked, value)) return;
				pictureUnchecked = value;
				if(CheckStyle == CheckStyles.UserDefined)
					pictureUncheckedCore = pictureUnchecked;
				(pictureUncheckedCore as Bitmap)?.MakeTransparent();
				SetupImageSize();
				MessageCenter.RaiseChanged(this, "PictureUnchecked");
			}
		}
		internal bool ShouldSerializePictureGrayed() {
			if(CheckStyle != CheckStyles.UserDefined) return false;
			return PictureGrayed != null;
		}
		public virtual void ResetPictureGrayed() {
			PictureGrayed = null;
		}
		public Image PictureGrayed {
			get { return pictureGrayedCore; }
			set {
				if(ReferenceEquals(pictureGrayed, value)) return;
				pictureGrayed = value;
				(pictureGrayed as Bitmap)?.MakeTransparent();
				if(CheckStyle == CheckStyles.UserDefined)
					pictureGrayedCore = pictureGrayed;
				SetupImageSize();
				MessageCenter.RaiseChanged(this, "PictureGrayed");
			}
		}
		[DefaultValue(true), Localizable(true), Editor("DevExpress.Utils.Editors.UIObjectEditor, DevExpress.Utils", typeof(System.Drawing.Design.UITypeEditor))]
		public object ValueChecked {
			get { return valueChecked; }
			set {
				// The == operator on object compares references, so a newly boxed value that is
				// equal still counts as a change and raises a notification.
				if(valueChecked == value) return;
				valueChecked = value;
				MessageCenter.RaiseChanged(this, "ValueChecked");
			}
		}
		[DefaultValue(false), Localizable(true), Editor("DevExpress.Utils.Editors.UIObjectEditor, DevExpress.Utils", typeof(System.Drawing.Design.UITypeEditor))]
		public object ValueUnchecked {
			get { return valueUnchecked; }
			set {
				if(valueUnchecked == value) return;
				valueUnchecked = value;
				MessageCenter.RaiseChanged(this, "ValueUnchecked");
			}
		}
		[DefaultValue(null), Localizable(true), Editor("DevExpress.Utils.Editors.UIObjectEditor, DevExpress.Utils", typeof(System.Drawing.Design.UITypeEditor))]
		public object ValueGrayed {
			get { return valueGrayed; }
			set {
				if(valueGrayed == value) return;
				valueGrayed = value;
				MessageCenter.RaiseChanged(this, "ValueGrayed");
			}
		}
		[DefaultValue(-1), Localizable(true)]
		public int RadioGroupIndex {
			get { return radioGroupIndex; }
			set {
				if(radioGroupIndex == value) return;
				radioGroupIndex = value;
				MessageCenter.RaiseChanged(this, "RadioGroupIndex");
			}
		}
		protected override bool AssignCore(PersistentBaseEdit sample) {
			// Every field, the cached sizes and both query events are copied directly from the
			// sample, with no change notifications and no recomputation of image sizes.
			if(!base.AssignCore(sample)) return false;
			PersistentCheckEdit checkEdit = sample as PersistentCheckEdit;
			if(checkEdit != null) {
				this.nullStyle = checkEdit.nullStyle;
				this.allowGrayed = checkEdit.allowGrayed;
				this.stretchImage = checkEdit.stretchImage;
				this.fullFocusRect = checkEdit.fullFocusRect;
				this.checkStyle = checkEdit.checkStyle;
				this.checkAlign = checkEdit.checkAlign;
				this.border3D = checkEdit.border3D;
				this.caption = checkEdit.caption;
				this.valueChecked = checkEdit.valueChecked;
				this.valueUnchecked = checkEdit.valueUnchecked;
				this.valueGrayed = checkEdit.valueGrayed;
				this.pictureChecked = checkEdit.pictureChecked;
				this.pictureUnchecked = checkEdit.pictureUnchecked;
				this.pictureGrayed = checkEdit.pictureGrayed;
				this.pictureCheckedCore = checkEdit.pictureCheckedCore;
				this.pictureUncheckedCore = checkEdit.pictureUncheckedCore;
				this.pictureGrayedCore = checkEdit.pictureGrayedCore;
				this.radioGroupIndex = checkEdit.radioGroupIndex;
				this.MaxImageHeight = checkEdit.MaxImageHeight;
				this.MaxImageWidth = checkEdit.MaxImageWidth;
				this.QueryCheckStateByValue = checkEdit.QueryCheckStateByValue;
				this.QueryValueByCheckState = checkEdit.QueryValueByCheckState;
			}
			return true;
		}
		[Browsable(false)]
		public event QueryCheckStateByValueEventHandler QueryCheckStateByValue;
		[Browsable(false)]
		public event QueryValueByCheckStateEventHandler QueryValueByCheckState;
		/// <summary>
		/// -1 means that no effective picture has been measured yet; SetupImageSize and AssignCore
		/// write these values.
		/// </summary>
		internal int MaxImageWidth = -1;
		internal int MaxImageHeight = -1;
	}
}
