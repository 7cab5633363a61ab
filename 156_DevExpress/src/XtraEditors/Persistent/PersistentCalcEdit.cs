/*
 * Holds the settings of a calculator popup editor. InitializeComponent sets the defaults straight
 * into fields, turning off the mask box and the drop-down and aligning the text to the far side.
 * The setters store values and report each change through MessageCenter, and Precision is limited
 * to a fixed range. AssignCore copies the calculator settings from another instance, and the
 * factory overrides build the editor, repository item and view info.
 */
using System.ComponentModel;
using System.Drawing;
using DevExpress.XtraEditors.Registrator;
using DevExpress.XtraEditors.ViewInfo;
using DevExpress.XtraEditors.Drawing;
using DevExpress.XtraEditors.Repository;
using DevExpress.XtraEditors.Controls;
using System.Windows.Forms;
using DevExpress.XtraEditors.Persistent;
namespace DevExpress.XtraEditors.Persistent {
[DesignTimeVisible(false), ToolboxItem(false)]
public class PersistentCalcEdit : PersistentPopup {
	[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden), Browsable(false)]
	public override MaskData MaskData {
		get { return base.MaskData; }
	}
	private bool drawButtonFrame;
	private CalcButtonStyle buttonStyle;
	/// <summary>
	/// The defaults are written to fields, not through the setters, so no change notifications are
	/// raised during setup.
	/// </summary>
	protected override void InitializeComponent() {
		base.InitializeComponent();
		useMaskBox = false;
		Style.StrFormat.Alignment = StringAlignment.Far;
		ClassNameCore = "CalcEdit";
		LockTextEditStyle = false;
		textEditStyle = TextEditStyles.Standard;
		ShowDropDown = ShowDropDown.Never;
		drawButtonFrame = false;
		buttonStyle = CalcButtonStyle.Soft;
		precision = 10;
	}
	[DefaultValue(ShowDropDown.Never), Localizable(true)]
	public override ShowDropDown ShowDropDown {
		get {
			return base.ShowDropDown;
		}
		set {
			base.ShowDropDown = value;
		}
	}
	[DefaultValue(TextEditStyles.Standard), Browsable(true)]
	public override TextEditStyles TextEditStyle {
		get {
			return base.TextEditStyle;
		}
		set {
			base.TextEditStyle = value;
		}
	}
	protected override BaseEdit CreateEditorCore() {
		return new CalcEdit(this);
	}
	protected override RepositoryItem CreateRepositoryItemCore() {
		return new RepositoryItemCalcEdit(this);
	}
	protected override BaseEditViewInfo CreateViewInfoCore() {
		return new CalcEditViewInfo(this);
	}
	protected override bool AssignCore(PersistentBaseEdit sample) {
		// Fields are copied directly, so assigning raises no change notifications for these three
		// settings.
		if(!base.AssignCore(sample)) return false;
		PersistentCalcEdit calcEdit = sample as PersistentCalcEdit;
		if(calcEdit != null) {
			drawButtonFrame = calcEdit.drawButtonFrame;
			buttonStyle = calcEdit.ButtonStyle;
			precision = calcEdit.Precision;
		}
		return true;
	}
	[DefaultValue(CalcButtonStyle.Soft), Localizable(true)]
	public CalcButtonStyle ButtonStyle {
		get { return buttonStyle; }
		set {
			if(buttonStyle == value) return;
			buttonStyle = value;
			MessageCenter.RaiseChanged(this, "ButtonStyle");
		}
	}
	int precision;
	[DefaultValue(10), Localizable(true)]
	public int Precision {
		get { return precision; }
		// Values are clamped to 2..15, so 20 becomes 15 and 0 becomes 2. The change is raised even
		// when the stored value stays the same.
		set {
			if(value < 2) value = 2;
			if(value > 15) value = 15;
			precision = value;
			MessageCenter.RaiseChanged(this, "Precision");
		}
	}
	[DefaultValue(false), Localizable(true)]
	public bool ButtonFrame {
		get { return drawButtonFrame; }
		set {
			if(drawButtonFrame == value) return;
			drawButtonFrame = value;
			MessageCenter.RaiseChanged(this, "ButtonFrame");
		}
	}
	/// <summary>
	/// Writes the field directly, without going through the TextEditStyle setter and without a
	/// notification.
	/// </summary>
	internal void SetEditStyle(TextEditStyles style) { textEditStyle = style; }
}
}
