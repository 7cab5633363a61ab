/*
 * Modal dialog where the user chooses between a single tax rate and multiple rates, with two
 * rate-name boxes and two code boxes. Initialize fills the controls and then runs SetEnabled.
 * SetEnabled also runs on every checkbox or name-box change, and it enables the input fields and
 * decides whether OK is allowed. After the dialog closes, the caller reads the properties. Each
 * text property returns trimmed text only while the checkbox is checked and an empty string
 * otherwise.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Core.UI;

namespace Ixrerio.UI.PLControls
{
    /// <summary>
    /// Allows user to set tax job type decisions.
    /// </summary>
    public class TaxJobType : Core.UI.FormBase
    {
        private System.Windows.Forms.CheckBox _multTypes;
        private System.Windows.Forms.TextBox _tax1;
        private System.Windows.Forms.TextBox _tax2;
        private System.Windows.Forms.Button _ok;
        private System.Windows.Forms.Button _cancel;
        private System.Windows.Forms.Label _name1Lbl;
        private System.Windows.Forms.Label _name2Lbl;
        private System.Windows.Forms.TextBox _code2;
        private System.Windows.Forms.TextBox _code1;
        private System.Windows.Forms.Label _code2Lbl;
        private System.Windows.Forms.Label _code1Lbl;
        private System.ComponentModel.Container components = null;

        #region Constructors
        public TaxJobType()
        {
            InitializeComponent();
            base.ReplaceLanguage();
            // Caps each rate name at 40 characters. The code boxes are limited to 2 characters in
            // InitializeComponent.
            _tax1.MaxLength = 40;
            _tax2.MaxLength = 40;
        }
        #endregion

        #region Public Members
        /// <summary>
        /// Initializes the window.
        /// </summary>
        public void Initialize(bool mult, string tax1, string tax2, string code1, string code2)
        {
            _multTypes.Checked = mult;
            _tax1.Text = tax1;
            _tax2.Text = tax2;
            _code1.Text = code1;
            _code2.Text = code2;

            // Assigning Checked or Text only raises the change events when the value actually
            // differs, so this call keeps the enabled state correct even when nothing changed.
            SetEnabled();
        }
        #endregion

        /// <summary> 
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                if (components != null)
                {
                    components.Dispose();
                }
            }
            base.Dispose(disposing);
        }

        #region Component Designer generated code
        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(TaxJobType));
            _multTypes = new System.Windows.Forms.CheckBox();
            _name1Lbl = new System.Windows.Forms.Label();
            _name2Lbl = new System.Windows.Forms.Label();
            _tax1 = new System.Windows.Forms.TextBox();
            _tax2 = new System.Windows.Forms.TextBox();
            _ok = new System.Windows.Forms.Button();
            _cancel = new System.Windows.Forms.Button();
            _code2 = new System.Windows.Forms.TextBox();
            _code1 = new System.Windows.Forms.TextBox();
            _code2Lbl = new System.Windows.Forms.Label();
            _code1Lbl = new System.Windows.Forms.Label();
            this.SuspendLayout();
            // 
            // _multTypes
            // 
            _multTypes.FlatStyle = System.Windows.Forms.FlatStyle.System;
            _multTypes.Location = new System.Drawing.Point(16, 8);
            _multTypes.Name = "_multTypes";
            _multTypes.Size = new System.Drawing.Size(320, 24);
            _multTypes.TabIndex = 0;
            _multTypes.Text = "Use multiple tax rates";
            _multTypes.CheckedChanged += new System.EventHandler(this.ValueChanged);
            // 
            // _name1Lbl
            // 
            _name1Lbl.FlatStyle = System.Windows.Forms.FlatStyle.System;
            _name1Lbl.Location = new System.Drawing.Point(40, 40);
            _name1Lbl.Name = "_name1Lbl";
            _name1Lbl.Size = new System.Drawing.Size(152, 20);
            _name1Lbl.TabIndex = 1;
            _name1Lbl.Text = "First Tax Rate Name:";
            // 
            // _name2Lbl
            // 
            _name2Lbl.FlatStyle = System.Windows.Forms.FlatStyle.System;
            _name2Lbl.Location = new System.Drawing.Point(40, 66);
            _name2Lbl.Name = "_name2Lbl";
            _name2Lbl.Size = new System.Drawing.Size(152, 20);
            _name2Lbl.TabIndex = 3;
            _name2Lbl.Text = "Second Tax Rate Name:";
            // 
            // _tax1
            // 
            _tax1.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            _tax1.Location = new System.Drawing.Point(201, 40);
            _tax1.Name = "_tax1";
            _tax1.Size = new System.Drawing.Size(160, 20);
            _tax1.TabIndex = 2;
            _tax1.TextChanged += new System.EventHandler(this.ValueChanged);
            // 
            // _tax2
            // 
            _tax2.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            _tax2.Location = new System.Drawing.Point(201, 66);
            _tax2.Name = "_tax2";
            _tax2.Size = new System.Drawing.Size(160, 20);
            _tax2.TabIndex = 4;
            _tax2.TextChanged += new System.EventHandler(this.ValueChanged);
            // 
            // _ok
            // 
            _ok.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            _ok.DialogResult = System.Windows.Forms.DialogResult.OK;
            _ok.Enabled = false;
            _ok.FlatStyle = System.Windows.Forms.FlatStyle.System;
            _ok.Location = new System.Drawing.Point(212, 145);
            _ok.Name = "_ok";
            _ok.Size = new System.Drawing.Size(75, 23);
            _ok.TabIndex = 9;
            _ok.Text = "OK";
            _ok.Click += new System.EventHandler(this._ok_Click);
            // 
            // _cancel
            // 
            _cancel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            _cancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            _cancel.FlatStyle = System.Windows.Forms.FlatStyle.System;
            _cancel.Location = new System.Drawing.Point(292, 145);
            _cancel.Name = "_cancel";
            _cancel.Size = new System.Drawing.Size(75, 23);
            _cancel.TabIndex = 10;
            _cancel.Text = "Cancel";
            _cancel.Click += new System.EventHandler(this._cancel_Click);
            // 
            // _code2
            // 
            _code2.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            _code2.CharacterCasing = System.Windows.Forms.CharacterCasing.Upper;
            _code2.Location = new System.Drawing.Point(201, 118);
            _code2.MaxLength = 2;
            _code2.Name = "_code2";
            _code2.Size = new System.Drawing.Size(32, 20);
            _code2.TabIndex = 8;
            _code2.Visible = false;
            // 
            // _code1
            // 
            _code1.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            _code1.CharacterCasing = System.Windows.Forms.CharacterCasing.Upper;
            _code1.Location = new System.Drawing.Point(201, 92);
            _code1.MaxLength = 2;
            _code1.Name = "_code1";
            _code1.Size = new System.Drawing.Size(32, 20);
            _code1.TabIndex = 6;
            _code1.Visible = false;
            // 
            // _code2Lbl
            // 
            _code2Lbl.FlatStyle = System.Windows.Forms.FlatStyle.System;
            _code2Lbl.Location = new System.Drawing.Point(40, 118);
            _code2Lbl.Name = "_code2Lbl";
            _code2Lbl.Size = new System.Drawing.Size(152, 20);
            _code2Lbl.TabIndex = 7;
            _code2Lbl.Text = "Second Tax Rate Code:";
            _code2Lbl.Visible = false;
            // 
            // _code1Lbl
            // 
            _code1Lbl.FlatStyle = System.Windows.Forms.FlatStyle.System;
            _code1Lbl.Location = new System.Drawing.Point(40, 92);
            _code1Lbl.Name = "_code1Lbl";
            _code1Lbl.Size = new System.Drawing.Size(152, 20);
            _code1Lbl.TabIndex = 5;
            _code1Lbl.Text = "First Tax Rate Code:";
            _code1Lbl.Visible = false;
            // 
            // TaxJobType
            // 
            this.AcceptButton = _ok;
            this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
            this.CancelButton = _cancel;
            this.ClientSize = new System.Drawing.Size(371, 175);
            this.Controls.Add(_code2);
            this.Controls.Add(_code1);
            this.Controls.Add(_tax2);
            this.Controls.Add(_tax1);
            this.Controls.Add(_code2Lbl);
            this.Controls.Add(_code1Lbl);
            this.Controls.Add(_cancel);
            this.Controls.Add(_ok);
            this.Controls.Add(_name2Lbl);
            this.Controls.Add(_name1Lbl);
            this.Controls.Add(_multTypes);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "TaxJobType";
            this.Text = "Tax Job Type";
            this.ResumeLayout(false);
            this.PerformLayout();
        }
        #endregion


        #region Private Members
        /// <summary>
        /// Shared handler for the checkbox and both name boxes. The code boxes are not wired to it,
        /// so editing a code never changes whether OK is enabled.
        /// </summary>
        private void ValueChanged(object sender, System.EventArgs e)
        {
            SetEnabled();
        }

        private void SetEnabled()
        {
            if (_multTypes.Checked)
            {
                _tax1.Enabled = true;
                _tax2.Enabled = true;
                _code1.Enabled = true;
                _code2.Enabled = true;

                // With multiple rates, at least one name must be non-blank after trimming. For
                // example, names "  " and "" trim to lengths 0 and 0, so OK stays disabled, while
                // "VAT" and "" enable it.
                _ok.Enabled = (_tax1.Text.Trim().Length > 0 || _tax2.Text.Trim().Length > 0);
            }
            else
            {
                _tax1.Enabled = false;
                _tax2.Enabled = false;
                _code1.Enabled = false;
                _code2.Enabled = false;

                // A single rate needs no input, so OK is always allowed.
                _ok.Enabled = true;
            }
        }
        #endregion

        #region Event Handling
        private void _ok_Click(object sender, System.EventArgs e)
        {
            // The button's own DialogResult is OK as well, and setting it here before Close makes
            // ShowDialog report OK.
            this.DialogResult = DialogResult.OK;
            Close();
        }
        private void _cancel_Click(object sender, System.EventArgs e)
        {
            // The button's DialogResult is Cancel, so closing is all that is left to do.
            Close();
        }
        #endregion

        #region Public Properties
        public bool MultTypes
        {
            get
            {
                return _multTypes.Checked;
            }
        }
        public string Tax1
        {
            get
            {
                // While unchecked, any leftover text is hidden, so single-rate callers get empty
                // strings.
                if (_multTypes.Checked)
                {
                    return _tax1.Text.Trim();
                }
                else
                {
                    return "";
                }
            }
        }
        public string Tax2
        {
            get
            {
                if (_multTypes.Checked)
                {
                    return _tax2.Text.Trim();
                }
                else
                {
                    return "";
                }
            }
        }
        public string Code1
        {
            get
            {
                if (_multTypes.Checked)
                {
                    // Code text is forced to uppercase by the box itself and then trimmed here.
                    return _code1.Text.Trim();
                }
                else
                {
                    return "";
                }
            }
        }
        public string Code2
        {
            get
            {
                if (_multTypes.Checked)
                {
                    return _code2.Text.Trim();
                }
                else
                {
                    return "";
                }
            }
        }
        #endregion
    }
}
