/*
 * Shows progress as an integer position kept in EditValue. The position is clamped through
 * Properties.CheckValueBounds both when it is read and when it is written. Changing Minimum or
 * Maximum re-clamps the current position. Increment and Decrement clamp at the ends, while
 * PerformStep wraps around.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;
using DevExpress.XtraEditors.Persistent;
using DevExpress.XtraEditors.ViewInfo;
using DevExpress.XtraEditors.Controls;

namespace DevExpress.XtraEditors {
	[
	ToolboxItem(true),
	]
	public class ProgressBar : DevExpress.XtraEditors.BaseEdit {
		/// <summary>
		/// The view is given the clamped position, never the raw edit value.
		/// </summary>
		protected override void SetupViewInfo() {
			base.SetupViewInfo ();
			(viewInfo as ProgressBarViewInfo).Position = Position;
		}

		public ProgressBar() : this(null) {}

		public ProgressBar(PersistentProgressBar p) : base(p) { }
		
		[Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public override string Text { get { return base.Text; } set { base.Text = value; } }
		/// <summary>
		/// Shrinking the range pulls the stored position back inside it before the base handler
		/// runs.
		/// </summary>
		protected override void  PropertiesChanged(object sender, PropertiesChangedEventArgs e) {
			if(e.IsExists("Minimum") || e.IsExists("Maximum")) {
				Position = Properties.CheckValueBounds(Position);
			}
			base.PropertiesChanged (sender, e);
		}
		protected override void SetupDefaultProperties() {
			base.SetupDefaultProperties ();
			Properties.AutoHeight = false;
		}
		/// <summary>
		/// A numeric start value gives Convert.ToInt32 in Position something to convert.
		/// </summary>
		protected override void InitializeComponent() {
			base.InitializeComponent ();
			editValue = 0;
		}
		protected override void CreateProperties() {
			this.PropertiesCore = new PersistentProgressBar();
		}
		[Browsable(true), DesignerSerializationVisibility(DesignerSerializationVisibility.Content), TypeConverter(typeof(ExpandableObjectConverter)), Category("Appearance")]
		public new PersistentProgressBar Properties {
			get { return base.Properties as PersistentProgressBar; }
			set { base.Properties = value; }
		}
		public void Increment(int value) {
			this.Position += value;
		}
		public void Decrement(int value) {
			this.Position -= value;
		}
		[DefaultValue(0)]
		public int Position {
			get { return Properties.CheckValueBounds(Convert.ToInt32(EditValue)); }
			set { this.EditValueCore = Properties.CheckValueBounds(value); }
		}
		/// <summary>
		/// Stepping past Maximum wraps to Minimum, and falling below Minimum wraps to Maximum. With
		/// a range of 0 to 100 and step 10, position 95 becomes 105 and then 0.
		/// </summary>
		public void PerformStep() {
			int v = this.Position + Properties.Step;
			if (v > Properties.Maximum) v = Properties.Minimum;
			else if (v < Properties.Minimum) v = Properties.Maximum;
			this.Position = v;
		}		
	}
}
