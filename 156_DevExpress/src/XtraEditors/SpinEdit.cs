/*
 * A numeric spin editor that keeps a decimal value and limits typed text to a signed integer or
 * decimal pattern, using the decimal separator read from the current culture. Each typed character
 * goes through EditorCheckInputChar to IsIncorrectValue, which tests the regex.
 * ConvertDisplayTextToEditValue turns the accepted text into a decimal. Changes to MinValue,
 * MaxValue or IsFloatValue clamp or round the current value, and an IsFloatValue change also
 * rebuilds the regex. A timer steps the value by Increment and keeps it within the bounds.
 */
namespace DevExpress.XtraEditors {
	using System;
	using System.ComponentModel;
	using System.ComponentModel.Design;
	using System.Text.RegularExpressions;
	using System.Globalization;
 	using System.Windows.Forms;
	using System.Security.Permissions;
	using DevExpress.XtraEditors.Controls;
	using DevExpress.Utils;
	using DevExpress.XtraEditors;
	using DevExpress.XtraEditors.ViewInfo;
	using DevExpress.XtraEditors.Localization;
	using DevExpress.XtraEditors.Registrator;
	using DevExpress.XtraEditors.Persistent;

	[
	ToolboxItem(true)
	]
	public class SpinEdit : SpinEditCore {		// SpinEdit class
		public SpinEdit() : this(null) {}
		public SpinEdit(DevExpress.XtraEditors.Persistent.PersistentSpinEdit p) : base(p) {}

		[
		DefaultValue("0"),
		Bindable(true), 
		DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden),
		Browsable(false)]
		public override object EditValueCore {
			get { return base.EditValueCore; }
			set { base.EditValueCore = value; }
		}
		private Regex checkNumber = null;
		protected void ReCreateRegex() {
			// The sign is optional, and the left side is either a single 0 or a nonzero digit
			// followed by any digits, so "012" fails. Because the whole left side is optional, a
			// lone "-" also matches.
			string pattern = "^(?'Sign'[\\+\\-]?)?" + "(?'LeftSide'(?'LeadZero'0{1,1})|(?'OtherLeftPart'[1-9]{1,1}\\d*){1,1})?";
			if(Properties.IsFloatValue) {
				// Escaping the separator makes '.' or ',' match literally, and this part accepts
				// inputs such as "1." or ".5".
				pattern += "(?'RightSide'(?'Delimiter'\\" + separator + "){1,1}(?'OtherRightPart'\\d*))?";
			} 
			pattern += "$";
			checkNumber = new Regex(pattern, RegexOptions.Singleline | RegexOptions.Compiled);
		}
		/// <summary>
		/// This is read once, when the instance is created, so later culture changes do not reach
		/// the regex.
		/// </summary>
		private string separator = NumberFormatInfo.CurrentInfo.NumberDecimalSeparator;
		protected override void InitializeComponent() {
			base.InitializeComponent();
			ReCreateRegex();
			editValue = 0;
		}
		protected override void CreateProperties() {
			PropertiesCore = new PersistentSpinEdit();
		}

		[TypeConverter(typeof(ExpandableObjectConverter)), Browsable(true), 
		DesignerSerializationVisibility(DesignerSerializationVisibility.Content),
		Category("Appearance")
		]
		public new PersistentSpinEdit Properties {
			get { return base.Properties as PersistentSpinEdit; }
			set { base.Properties = value; }
		}

		protected override void PropertiesChanged(object sender, PropertiesChangedEventArgs e) {
			// The current value is pulled inside the new bound.
			if(e.IsExists("MinValue"))
				DEditValue = Math.Max(DEditValue, Properties.MinValue);
			if(e.IsExists("MaxValue"))
				DEditValue = Math.Min(DEditValue, Properties.MaxValue);
			if(e.IsExists("IsFloatValue")) {
				ReCreateRegex();
				if(!Properties.IsFloatValue) {
					// Math.Round on a decimal rounds half to even, so 2.5 becomes 2.
					DEditValue = Math.Round(DEditValue);
				}
			}
			base.PropertiesChanged(sender, e);
		}

		protected override object ConvertDisplayTextToEditValue(string str) { 
			decimal ret;
			try {
				// Empty text becomes 0, and text that fails to convert keeps the current value.
				if(str == null || str.Length == 0) { 
					ret = 0;
				} else {
					ret = Convert.ToDecimal(str.ToString()); 
				}
			} catch { 
				ret = DEditValue; }
			return ret;
		}
		
		protected override bool IsIncorrectValue(string text) { // force the input chars to accept in specified format
			if(text == null || text.Length == 0) {
				StoreValue(string.Empty);
				return false;
			} else {
				try {
					// Text without the decimal separator that parses to zero, such as "00" or "-0", is accepted
					// without the pattern check; text int.Parse rejects, including a lone "-" or a
					// value beyond int range, is refused by the catch.
					if(text.IndexOf(separator) == -1){
						int v = int.Parse(text);
						if( v != 0 ) {
							if(checkNumber.IsMatch(text) == false)
								return true;
						}
					} else {
						// In integer mode the pattern has no separator part, so any text that
						// contains the separator is refused.
						if(checkNumber.IsMatch(text) == false)
							return true;
					}
				} catch { 
					return true; 
				}
			}
			return false;
		}
		protected override void EditorCheckInputChar(CheckInputCharEventArgs e) {
			// When the keypad Decimal key types '.' but the culture separator is different, the
			// text is checked as if the separator had been typed. The separator is then raised on
			// the text box, and the original '.' is cancelled.
			if(e.NewChar == '.' && lastKeyPressed == Keys.Decimal && e.NewChar != separator[0]) {
				CheckInputCharEventArgs newE = new CheckInputCharEventArgs(separator[0], e.SelectionStart, e.SelectionLength, e.OldText);
				e.Cancel = IsIncorrectValue(newE.NewText);
				if(!e.Cancel) {
					if(textBoxEditor != null)
						textBoxEditor.RaiseInputChar(newE.NewChar);
					e.Cancel = true;
					return;
				}
			} else {
				e.Cancel = IsIncorrectValue(e.NewText);
			}
		}
		private decimal CheckValue(decimal val) { 
			// Clamping applies only when a bound is nonzero. For example, with Min 0 and Max 10 a
			// value of 12 becomes 10, and with both bounds at 0 the value is left unlimited.
			if(Properties.MaxValue != 0 || Properties.MinValue != 0) 
				val = Math.Min(Properties.MaxValue, Math.Max(Properties.MinValue, val));
			return val; 
		}
		private decimal ChangeValue(decimal inc, decimal v) {
			if(Properties.ReadOnly) return v;
			return CheckValue(v + inc);
		}
		protected override void OnValidatingCore(System.ComponentModel.CancelEventArgs e) {
			base.OnValidatingCore (e);
			DEditValue = CheckValue(DEditValue);
		}
		protected override void TimerEventProcessor(object sender, EventArgs e) {	// mouse on button events behaviours
			base.TimerEventProcessor (sender, e);
			// Button 0 steps down and any other button steps up, and each step is clamped by
			// CheckValue.
			if((viewInfo as SpinEditViewInfo).ActiveSpinButton == 0) {
				EditValueCore = ChangeValue(-Properties.Increment, DEditValue);
			} else {
				EditValueCore = ChangeValue(Properties.Increment, DEditValue);
			}
		}
		protected decimal DEditValue{
			get {
				try {
					// If EditValue is null, ToString throws, and that failure, like any failed
					// conversion, gives 0.
					return (decimal)dc.ConvertFromString(EditValue.ToString() );
				} catch { return 0.00M; }
			}
			set { EditValueCore = value; }
		}
		DecimalConverter dc = new DecimalConverter();
		const string minus = "-";
	}	
}
