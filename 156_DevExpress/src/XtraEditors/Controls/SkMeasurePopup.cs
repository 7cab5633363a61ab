/*
 * Popup editor for an SkMeasureData value, with a unit combo box and text boxes for default,
 * minimum, maximum, increment and decrement. SetData copies the data object into the controls, and
 * UpdateData parses them back, clamping the default between minimum and maximum. OnClickOk runs
 * UpdateData and stores the object as the editor's value. UpdateControl applies the editor
 * properties to the text boxes and reloads the data whenever properties change.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using DevExpress.XtraEditors.Persistent;
using DevExpress.XtraEditors.Controls;
using DevExpress.Utils;

namespace DevExpress.XtraEditors.Controls
{
	/// <summary>
	/// SkMeasure popup.
	/// </summary>
	public class SkMeasurePopup : BlobPopup
	{
		const int LBL_OFFSET = 2;

		private System.Windows.Forms.Label _unitLbl;
		private System.Windows.Forms.ComboBox _units;
		private System.Windows.Forms.Label _defLbl;
		private System.Windows.Forms.Label _minLbl;
		private System.Windows.Forms.Label _maxLbl;
		private System.Windows.Forms.Label _incLbl;
		private System.Windows.Forms.Label _decLbl;
		private System.Windows.Forms.TextBox _def;
		private System.Windows.Forms.TextBox _min;
		private System.Windows.Forms.TextBox _max;
		private System.Windows.Forms.TextBox _inc;
		private System.Windows.Forms.TextBox _dec;

		private DevExpress.XtraEditors.SkMeasureData _data;

		public SkMeasurePopup(PopupBase be, DevExpress.XtraEditors.SkMeasureData data) : base(be) {
			_data = data;
			SetData();
		}

		protected override void FocusEditor() {
			editor.Focus();
		}

		/// <summary>
		/// Only the unit box and the four limit fields follow EditAll; the default field is
		/// governed by Properties.ReadOnly alone.
		/// </summary>
		private void SetEachRO()
		{
			bool ro = !Properties.EditAll;
			_units.Enabled = !ro;
			_min.ReadOnly = ro;
			_max.ReadOnly = ro;
			_inc.ReadOnly = ro;
			_dec.ReadOnly = ro;
		}

		private void UpdateControl() {
			// setup controls...
			foreach (Control control in Controls) {
				if (control is TextBox) {
					TextBox ctrl = control as TextBox;
					ctrl.SuspendLayout();
					ctrl.ReadOnly = Properties.ReadOnly;
					ctrl.MaxLength = Properties.MaxLength;
					ctrl.ForeColor = Properties.Style.ForeColor;
					ctrl.Font = Properties.Style.Font;
					ctrl.BorderStyle = BorderStyle.Fixed3D;
					ctrl.Multiline = false;
					ctrl.ResumeLayout();
				}
			}

			// Runs after the loop, so for the four limit fields EditAll decides ReadOnly even
			// where Properties.ReadOnly differs.
			SetEachRO();
			if (editor.EditValueCore is SkMeasureData) {
				_data = (SkMeasureData) editor.EditValueCore;
				SetData();
			}
		}

		/// <summary>
		/// Builds and places the labels and fields. Change handlers and the key-press filter are
		/// attached only if the properties are not read-only at this point, while KeyDown handling
		/// for commit and cancel is always attached.
		/// </summary>
		protected override void InitializeComponent() {
			base.InitializeComponent();

			this._unitLbl = new System.Windows.Forms.Label();
			this._units = new System.Windows.Forms.ComboBox();
			this._defLbl = new System.Windows.Forms.Label();
			this._minLbl = new System.Windows.Forms.Label();
			this._maxLbl = new System.Windows.Forms.Label();
			this._incLbl = new System.Windows.Forms.Label();
			this._decLbl = new System.Windows.Forms.Label();
			this._def = new System.Windows.Forms.TextBox();
			this._min = new System.Windows.Forms.TextBox();
			this._max = new System.Windows.Forms.TextBox();
			this._inc = new System.Windows.Forms.TextBox();
			this._dec = new System.Windows.Forms.TextBox();
			
			this._unitLbl.Location = new System.Drawing.Point(4, 8);
			this._units.Location   = new System.Drawing.Point(76, 8);
			this._defLbl.Location  = new System.Drawing.Point(6, 34);
			this._minLbl.Location  = new System.Drawing.Point(6, 60);
			this._maxLbl.Location  = new System.Drawing.Point(6, 86);
			this._incLbl.Location  = new System.Drawing.Point(6, 112);
			this._decLbl.Location  = new System.Drawing.Point(6, 138);
			this._def.Location     = new System.Drawing.Point(76, 34);
			this._min.Location     = new System.Drawing.Point(76, 60);
			this._max.Location     = new System.Drawing.Point(76, 86);
			this._inc.Location     = new System.Drawing.Point(76, 112);
			this._dec.Location     = new System.Drawing.Point(76, 138);

			_unitLbl.AutoSize = true;
			_defLbl.AutoSize = true;
			_minLbl.AutoSize = true;
			_maxLbl.AutoSize = true;
			_incLbl.AutoSize = true;
			_decLbl.AutoSize = true;

			this._units.Size = new System.Drawing.Size(120, 22);
			this._def.Size   = new System.Drawing.Size(120, 22);
			this._min.Size   = new System.Drawing.Size(120, 22);
			this._max.Size   = new System.Drawing.Size(120, 22);
			this._inc.Size   = new System.Drawing.Size(120, 22);
			this._dec.Size   = new System.Drawing.Size(120, 22);

			this._def.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
			this._min.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
			this._max.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
			this._inc.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
			this._dec.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;

			this._unitLbl.Text = Localizer.Active.GetLocalizedString(StringId.LblUnits);
			this._unitLbl.Name = "_unitLbl";
			this._defLbl.Text  = Localizer.Active.GetLocalizedString(StringId.LblDefault);
			this._defLbl.Name = "_defLbl";
			this._minLbl.Text  = Localizer.Active.GetLocalizedString(StringId.LblMinimum);
			this._minLbl.Name = "_minLbl";
			this._maxLbl.Text  = Localizer.Active.GetLocalizedString(StringId.LblMaximum);
			this._maxLbl.Name = "_maxLbl";
			this._incLbl.Text  = Localizer.Active.GetLocalizedString(StringId.LblIncrement);
			this._incLbl.Name = "_incLbl";
			this._decLbl.Text  = Localizer.Active.GetLocalizedString(StringId.LblDecrement);
			this._decLbl.Name = "_decLbl";

			_unitLbl.FlatStyle = FlatStyle.System;
			_defLbl.FlatStyle  = FlatStyle.System;
			_minLbl.FlatStyle  = FlatStyle.System;
			_maxLbl.FlatStyle  = FlatStyle.System;
			_decLbl.FlatStyle  = FlatStyle.System;
			_incLbl.FlatStyle  = FlatStyle.System;

			SetData();
			UpdateControl();
			if (!Properties.ReadOnly) {
				this._units.SelectedIndexChanged += new System.EventHandler(this.OnTextChanged);
				this._def.TextChanged += new System.EventHandler(this.OnTextChanged);
				this._min.TextChanged += new System.EventHandler(this.OnTextChanged);
				this._max.TextChanged += new System.EventHandler(this.OnTextChanged);
				this._inc.TextChanged += new System.EventHandler(this.OnTextChanged);
				this._dec.TextChanged += new System.EventHandler(this.OnTextChanged);
				this._def.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.OnKeyPress);
				this._min.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.OnKeyPress);
				this._max.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.OnKeyPress);
				this._inc.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.OnKeyPress);
				this._dec.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.OnKeyPress);
			}

			this._def.KeyDown += new System.Windows.Forms.KeyEventHandler(this.OnKeyDown);
			this._min.KeyDown += new System.Windows.Forms.KeyEventHandler(this.OnKeyDown);
			this._max.KeyDown += new System.Windows.Forms.KeyEventHandler(this.OnKeyDown);
			this._inc.KeyDown += new System.Windows.Forms.KeyEventHandler(this.OnKeyDown);
			this._dec.KeyDown += new System.Windows.Forms.KeyEventHandler(this.OnKeyDown);

			this.Controls.Add(this._unitLbl);
			this.Controls.Add(this._units);
			this.Controls.Add(this._defLbl);
			this.Controls.Add(this._minLbl);
			this.Controls.Add(this._maxLbl);
			this.Controls.Add(this._incLbl);
			this.Controls.Add(this._decLbl);
			this.Controls.Add(this._def);
			this.Controls.Add(this._min);
			this.Controls.Add(this._max);
			this.Controls.Add(this._inc);
			this.Controls.Add(this._dec);
		}

		private void SetData() {
			_units.Items.Clear();
			if (_data != null) {
				_units.Items.AddRange(Localizer.Active.GetLocalizedSkMeasureDataUnits());
				_units.SelectedIndex = _data.Unit;
				// A Default of -1 is shown as the localized multiple-values text; UpdateData and
				// ConvertStrVal turn that text back into -1.
				if (_data.Default == -1) {
					_def.Text = Localizer.Active.GetLocalizedString(StringId.OptMultiple);
				}
				else {
					_def.Text = _data.Default.ToString();
				}
				_min.Text = _data.Minimum.ToString();
				_max.Text = _data.Maximum.ToString();
				_inc.Text = _data.Increment.ToString();
				_dec.Text = _data.Decrement.ToString();
			}
		}

		void UpdateData() {
			if (_data == null)
				_data = new SkMeasureData();
			_data.Unit = _units.SelectedIndex;
			_data.Minimum = ConvertStrVal(_min.Text);
			_data.Maximum = ConvertStrVal(_max.Text);
			_data.Increment = ConvertStrVal(_inc.Text);
			_data.Decrement = ConvertStrVal(_dec.Text);
			if (_def.Text == Localizer.Active.GetLocalizedString(StringId.OptMultiple)) {
				_data.Default = -1.0;
			} else {
				_data.Default = ConvertStrVal(_def.Text);
				// Clamping checks the maximum first, then the minimum. With minimum 10, maximum 5
				// and default 7, the default becomes 5 and then 10.
				if (_data.Default > _data.Maximum)
					_data.Default = _data.Maximum;
				if (_data.Default < _data.Minimum)
					_data.Default = _data.Minimum;
			}
		}
		private double ConvertStrVal(string val) {
			if (val == null || val.Length == 0) {
				return 0;
			}
			try {
				if (val == Localizer.Active.GetLocalizedString(StringId.OptMultiple)) {
					return -1.0;
				}
				else {
					return Convert.ToDouble(val);
				}
			}
			catch {
			}
			return 0;
		}
		public SkMeasureData Data {
			get { return _data; }
			set {
				_data = value;
				SetData();
			}
		}
		public override void ShowPopup() {
			base.ShowPopup();
			_def.Focus();
		}
		protected override void PaintImageRect(System.Drawing.Graphics g) {
		}
		protected override void OnPaintBackground(System.Windows.Forms.PaintEventArgs e) {
			base.OnPaintBackground(e);
			using (SolidBrush brush = new SolidBrush(SystemColors.Control)) {
				e.Graphics.FillRectangle(brush, e.ClipRectangle);
			}
		}
		/// <summary>
		/// Enables OK on any edit unless the editor is read-only.
		/// </summary>
		protected virtual void OnTextChanged(object sender, EventArgs e) {
			btnOk.Enabled = !editor.Properties.ReadOnly;
		}
		/// <summary>
		/// The editor's close-up key and Ctrl+Enter commit, Escape cancels, and Alt+F4 is only
		/// marked handled.
		/// </summary>
		protected virtual void OnKeyDown(object sender, KeyEventArgs e) {
			if (editor.IsCloseUpKey(e)) {
				OnClickOk(sender, e);
				e.Handled = true;
				return;
			}

			switch (e.KeyCode) {
				case Keys.Escape:
					OnClickCancel(sender, e);
					e.Handled = true;
					return;
				case Keys.Enter:
					if (e.Control) {
						OnClickOk(sender, e);
						e.Handled = true;
					}
					break;
				case Keys.F4:
					if (e.Alt) {
						e.Handled = true;
					}
					break;
			}
		}
		protected override void OnClickOk(object sender, EventArgs e) {
			// Config editor
			UpdateData();
			// UpdateData has already run, so the object reflects the fields before it becomes the
			// edit value.
			editor.EditValueCore = _data;
			// Base
			base.OnClickOk(sender, e);
		}
		protected override void PropertiesChanged(object sender, PropertiesChangedEventArgs e) {
			UpdateControl();
			base.PropertiesChanged(sender, e);
		}

		protected override void LayoutChanged() {
			base.LayoutChanged(); // always
		}

		PersistentSkMeasureEdit Properties {
			get { return editor.Properties as PersistentSkMeasureEdit; }
		}

		/// <summary>
		/// Joins the unit index and the five field texts with commas, writing 0 for empty fields.
		/// Index 1 with texts "5", "", "10", "1", "1" gives "1,5,0,10,1,1".
		/// </summary>
		protected virtual string GetMeasureStr() {
			const string doubleZero = "0";
			string res = "";
			string str = "";
			str = _units.SelectedIndex.ToString();
			res += str + ",";
			str = _def.Text;
			if (str.Length == 0) str = doubleZero;
			res += str + ",";
			str = _min.Text;
			if (str.Length == 0) str = doubleZero;
			res += str + ",";
			str = _max.Text;
			if (str.Length == 0) str = doubleZero;
			res += str + ",";
			str = _inc.Text;
			if (str.Length == 0) str = doubleZero;
			res += str + ",";
			str = _dec.Text;
			if (str.Length == 0) str = doubleZero;
			res += str;
			return res;
		}
		private void OnKeyPress(object sender, System.Windows.Forms.KeyPressEventArgs e) {
			// Lets through digits, control characters such as backspace, and the separator
			// character defined by CalcEdit; every other character is discarded.
			if (!(Char.IsDigit(e.KeyChar) || Char.IsControl(e.KeyChar) || e.KeyChar == CalcEdit.CharSeparator))
				e.Handled = true;
		}

	}

}
