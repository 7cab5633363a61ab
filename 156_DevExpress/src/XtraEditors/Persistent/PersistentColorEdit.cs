using System.Drawing;
using System.ComponentModel;
using System.ComponentModel.Design;
using System.Windows.Forms;
using System.Drawing.Design;
using System.Security.Permissions;
using DevExpress.XtraEditors.DXErrorProvider;
using DevExpress.XtraEditors.Design;
using DevExpress.XtraEditors.Drawing;
using DevExpress.XtraEditors.Registrator;
using DevExpress.XtraEditors.Persistent;
using DevExpress.Accessibility;
using DevExpress.XtraEditors.Repository;
using DevExpress.XtraEditors.Mask.Design;
using DevExpress.XtraEditors.Controls;
using DevExpress.XtraEditors.Persistent.Design;
using DevExpress.XtraEditors.ViewInfo;
using DevExpress.XtraEditors.ButtonPanel;
using DevExpress.XtraEditors.Popup.Design;
using DevExpress.XtraEditors.Mask.Serialize;
using DevExpress.Utils.Drawing;
using DevExpress.XtraEditors.Designer;
using DevExpress.XtraEditors.Persistent.Adapters;
using DevExpress.XtraEditors.Design.ColorSelector.Designer;
using DevExpress.Utils.Serializing;
using DevExpress.Utils.Serializing.Helpers;
using DevExpress.XtraEditors.Widget;
using DevExpress.Utils.Design.Serializable;
using DevExpress.Data.ExpressionEditor;
using DevExpress.XtraEditors.Preview;

namespace DevExpress.XtraEditors.Persistent {
	/// <summary>
	/// Represents a coloredit (color chooser) editor.
	/// </summary>
	[ToolboxItem(false), DesignTimeVisible(false)]
	public class PersistentColorEdit : PersistentPopup {
		/// <summary>
		/// Set to true by InitializeComponent; AssignCore copies it without a change notice.
		/// </summary>
		bool showColorBox;
		DevExpress.XtraEditors.Controls.CellViewStyle cellViewStyle;
		internal bool isIntValue;
		Color[] customColors;
		/// <summary>
		/// Initializes the editor's default settings.
		/// </summary>
		protected override void InitializeComponent() {
			base.InitializeComponent();
			useMaskBox = false;
			ShowColorBox = true;
			ShowDropDown = DevExpress.XtraEditors.Controls.ShowDropDown.SingleClick;
			cellViewStyle = DevExpress.XtraEditors.Controls.CellViewStyle.Flat;
			isIntValue = false;
			ClassNameCore = "ColorEdit";
			customColors = new Color[16];
			for(int i = 0; i < 16; i++)
				customColors[i] = Color.White;
		}
		/// <summary>
		/// Gets the mask settings. This property is not supported by the PersistentColorEdit class.
		/// </summary>
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden), Browsable(false)]
		public override DevExpress.XtraEditors.Controls.MaskData MaskData {
			get { return base.MaskData; }
		}
		/// <summary>
		/// Gets or sets the button's behavior: shows the button with an associated drop-down window on clicking or using Alt+Down arrow keys. On mouse-hover, the drop-down window can be opened automatically. This property is not supported by the PersistentColorEdit class.
		/// </summary>
		[DefaultValue(DevExpress.XtraEditors.Controls.ShowDropDown.SingleClick)]
		public override DevExpress.XtraEditors.Controls.ShowDropDown ShowDropDown {
			get { return base.ShowDropDown; }
			set { base.ShowDropDown = value; }
		}
		/// <summary>
		/// Creates a ViewInfo for this editor.
		/// </summary>
		/// <returns>A DevExpress.XtraEditors.ViewInfo.ColorEditViewInfo object.</returns>
		protected override BaseEditViewInfo CreateViewInfoCore() {
			return new ColorEditViewInfo(this);
		}
		/// <summary>
		/// Creates an editor instance.
		/// </summary>
		/// <returns>A DevExpress.XtraEditors.ColorEdit object.</returns>
		protected override BaseEdit CreateEditorCore() {
			return new ColorEdit(this);
		}
		/// <summary>
		/// Creates a painter for this editor.
		/// </summary>
		/// <returns>A DevExpress.XtraEditors.Painters.PainterColorEdit object.</returns>
		protected override DevExpress.XtraEditors.Painters.PainterBaseEdit CreatePainterCore() {
			return new DevExpress.XtraEditors.Painters.PainterColorEdit();
		}
		/// <summary>
		/// Creates a Repository Item for this editor.
		/// </summary>
		/// <returns>A DevExpress.XtraEditors.Repository.RepositoryItemColorEdit object.</returns>
		protected override RepositoryItem CreateRepositoryItemCore() {
			return new RepositoryItemColorEdit(this);
		}
		/// <summary>
		/// Assign new property's values into this Persistent Color Edit
		/// </summary>
		/// <param name="sample">A sample to asign values from</param>
		/// <returns>True - if all values was assigned, False otherwise.</returns>
		protected override bool AssignCore(PersistentBaseEdit sample) {
			// When the base copy fails, nothing specific to the colour editor is copied.
			if(!base.AssignCore(sample))
				return false;
			PersistentColorEdit other = sample as PersistentColorEdit;
			if(other != null) {
				// Writes fields directly, so copying raises no ShowColorBox or IsIntValue change
				// notices; CellViewStyle is read through its property but also stored in the
				// field.
				showColorBox = other.showColorBox;
				cellViewStyle = other.CellViewStyle;
				isIntValue = other.isIntValue;
				// Copies item by item into this instance's own array, so the two editors do not
				// share one palette afterwards.
				for(int i = 0; i < 16; i++)
					customColors[i] = other.customColors[i];
			}
			return true;
		}
		/// <summary>
		/// Gets or sets whether a color box should be displayed near the editor's button.
		/// </summary>
		[DefaultValue(true), Localizable(true)]
		public virtual bool ShowColorBox {
			get { return showColorBox; }
			set {
				if(showColorBox != value) {
					showColorBox = value;
					MessageCenter.RaiseChanged(this, "ShowColorBox");
				}
			}
		}
		/// <summary>
		/// Gets or sets whether integral values are returned instead of pre-defined Color values.
		/// </summary>
		[DefaultValue(false), Localizable(true)]
		public virtual bool IsIntValue {
			get { return isIntValue; }
			set {
				if(isIntValue != value) {
					isIntValue = value;
					MessageCenter.RaiseChanged(this, "IsIntValue");
				}
			}
		}
		/// <summary>
		/// Gets or sets a value which specifies the view-style for the editor.
		/// </summary>
		[DefaultValue(DevExpress.XtraEditors.Controls.CellViewStyle.Flat), Localizable(true)]
		public DevExpress.XtraEditors.Controls.CellViewStyle CellViewStyle {
			get { return cellViewStyle; }
			set {
				if(CellViewStyle != value) {
					cellViewStyle = value;
					MessageCenter.RaiseChanged(this, "CellViewStyle");
				}
			}
		}
		internal bool ShouldSerializeCustomColors() {
			// Serialized only when at least one of the 16 slots differs from White, the fill that
			// InitializeComponent gives every slot; an all-white palette is left out of the saved
			// settings.
			for(int i = 0; i < CustomColors.Length; i++)
				if(CustomColors[i] != Color.White)
					return true;
			return false;
		}
		/// <summary>
		/// Gets or sets a collection of custom colors.
		/// </summary>
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
		public Color[] CustomColors {
			get { return customColors; }
			set {
				if(value == null) return;
				// Arrays that are null or not exactly 16 long are dropped without notice, so
				// AssignCore and ShouldSerializeCustomColors can always index slots 0 to 15.
				if(value.Length != 16) return; //invalid value
				// Compares references, so writing back the same array after changing its items
				// raises no change notice.
				if(CustomColors != value) {
					customColors = value;
					MessageCenter.RaiseChanged(this, "CustomColors");
				}
			}
		}
	}
}
