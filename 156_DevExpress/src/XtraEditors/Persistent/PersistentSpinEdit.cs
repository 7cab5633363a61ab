/*
 * Stores the settings of a numeric spin editor: step size, lower and upper bounds, and whether
 * fractional values are allowed. These sit on top of the spin-button handling it inherits. The
 * factory overrides create the spin editor, its view info, painter and repository item. Property
 * changes raise MessageCenter notifications so listeners refresh.
 */
namespace DevExpress.XtraEditors.Persistent {
	using System.Windows.Forms;
	using System.ComponentModel;
	using DevExpress.Data;
	using DevExpress.XtraEditors.Controls;
	using DevExpress.XtraEditors.Repository;
	using DevExpress.XtraEditors.ViewInfo;
	using DevExpress.XtraEditors.Painters;
	using DevExpress.XtraEditors.Drawing;
	using DevExpress.Accessibility;
	using System.ComponentModel.Design.Serialization;

	[DesignTimeVisible(false), ToolboxItem(false)]
	public class PersistentSpinEdit : PersistentSpinEditCore {		
		decimal increment;
		decimal minValue, maxValue;
		bool isFloatValue;

		[Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public override MaskData MaskData { get { return base.MaskData;}}

		protected override void InitializeComponent() {
			base.InitializeComponent();
			useMaskBox = false;
			ClassNameCore = "SpinEdit";
			increment = 1;
			minValue = 0;
			maxValue = 0;
			isFloatValue = true;
		}

		protected override PainterBaseEdit CreatePainterCore() { return new PainterSpinEdit(); }
		protected override BaseEditViewInfo CreateViewInfoCore() { return new SpinEditViewInfo(this); }
		protected override BaseEdit CreateEditorCore() { return new SpinEdit(this); }
		protected override RepositoryItem CreateRepositoryItemCore() { return new RepositoryItemSpinEdit(this); }

		/// <summary>
		/// Increment is serialized only when it differs from its initial value of 1.
		/// </summary>
		internal bool ShouldSerializeIncrement() { return Increment != 1; }
		public decimal Increment { get { return increment; } set { if(increment != value) { increment = value; MessageCenter.RaiseChanged(this, "Increment");} } }
		internal bool ShouldSerializeMinValue() { return MinValue != 0; }
		/// <summary>
		/// Setting MinValue above MaxValue first lifts MaxValue through its own setter, so the
		/// bounds stay ordered. For example, with bounds 0 and 10, setting MinValue to 15 raises
		/// MaxValue's notification, then MinValue's, and leaves both at 15.
		/// </summary>
		[RefreshProperties(RefreshProperties.All)]
		public decimal MinValue { get { return minValue; } set { if(minValue == value) return; minValue = value; if(maxValue< minValue)MaxValue = minValue; MessageCenter.RaiseChanged(this, "MinValue");} }
		internal bool ShouldSerializeMaxValue() { return MaxValue != 0; }
		/// <summary>
		/// Mirrors MinValue: lowering MaxValue below MinValue pulls MinValue down to the same
		/// value.
		/// </summary>
		[RefreshProperties(RefreshProperties.All)]
		public decimal MaxValue {get {return maxValue;} set { if(maxValue == value) return; maxValue = value;if(minValue > maxValue) MinValue = maxValue; MessageCenter.RaiseChanged(this, "MaxValue");}}
		[DefaultValue(true), Localizable(true)]		
		public bool IsFloatValue {get {return isFloatValue;} set {if(isFloatValue != value) {isFloatValue = value; MessageCenter.RaiseChanged(this, "IsFloatValue");}}}

		protected override bool AssignCore(PersistentBaseEdit sample) {
			if(!base.AssignCore(sample)) return false;
			PersistentSpinEdit cp = sample as PersistentSpinEdit;
			if(cp != null) {
				increment = cp.increment;
				minValue = cp.minValue;
				maxValue = cp.maxValue;
				isFloatValue = cp.isFloatValue;
			}
			return true;
		}
	}
}
