/*
 * Edits a concrete slab formula's name, length, width and thickness in a dialog. Initialize wraps
 * the given storage in a FormulaSL, passes it to the base class, then copies its values and limits
 * into the controls. SaveFormulaVars copies the control values back the other way. ValidateXpert
 * checks each input and rejects a width larger than the length. The Enter handlers set the status
 * text and highlight one dimension line in the picture, and the Leave handler clears both;
 * Initialize must run before saving or validating, since those use _formulaSL.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using Ixrerio.Data.Res;
using Core.Sys;
using Ixrerio.Data.ProjCalcFormula;
using Core.UI;

namespace Ixrerio.UI.ProjCalcFormula
{
	/// <summary>
	/// Summary description for Formula_SL.
	/// </summary>
	public class FormulaSLUI : BaseFormulaUI
	{
        /// <summary>
        /// Typed view of the base _formula, set in Initialize and null before it.
        /// </summary>
        FormulaSL _formulaSL;

        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.Label label6;
        private System.Windows.Forms.TextBox _inputName;
        private FeetInchesSpinner _inputThick;
        private Ixrerio.UI.ProjCalcFormulaBase.CalcPopUp _inputLength;
        private Ixrerio.UI.ProjCalcFormulaBase.CalcPopUp _inputWidth;
        private System.Windows.Forms.Label label4;
        
		public FormulaSLUI()
		{
			InitializeComponent();

            base.ReplaceLanguage();
		}
		
        #region Component Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(FormulaSLUI));
			this._inputName = new System.Windows.Forms.TextBox();
			this.label1 = new System.Windows.Forms.Label();
			this.label2 = new System.Windows.Forms.Label();
			this.label6 = new System.Windows.Forms.Label();
			this._inputLength = new Ixrerio.UI.ProjCalcFormulaBase.CalcPopUp();
			this._inputThick = new Core.UI.FeetInchesSpinner();
			this._inputWidth = new Ixrerio.UI.ProjCalcFormulaBase.CalcPopUp();
			this.label4 = new System.Windows.Forms.Label();
			this._upperPanel.SuspendLayout();
			this._lowerPanel.SuspendLayout();
			this.SuspendLayout();
			// 
			// _upperPanel
			// 
			this._upperPanel.Location = new System.Drawing.Point(12, 8);
			this._upperPanel.Name = "_upperPanel";
			this._upperPanel.TabIndex = 1;
			// 
			// _lowerPanel
			// 
			this._lowerPanel.Controls.Add(this.label4);
			this._lowerPanel.Controls.Add(this._inputWidth);
			this._lowerPanel.Controls.Add(this._inputThick);
			this._lowerPanel.Controls.Add(this._inputLength);
			this._lowerPanel.Controls.Add(this._inputName);
			this._lowerPanel.Controls.Add(this.label6);
			this._lowerPanel.Controls.Add(this.label2);
			this._lowerPanel.Controls.Add(this.label1);
			this._lowerPanel.Location = new System.Drawing.Point(12, 264);
			this._lowerPanel.Name = "_lowerPanel";
			this._lowerPanel.Size = new System.Drawing.Size(512, 136);
			this._lowerPanel.TabIndex = 0;
			// 
			// _pictureBox
			// 
			this._pictureBox.Image = ((System.Drawing.Image)(resources.GetObject("_pictureBox.Image")));
			this._pictureBox.Name = "_pictureBox";
			// 
			// _okButton
			// 
			this._okButton.Name = "_okButton";
			this._okButton.TabIndex = 0;
			// 
			// _cancelButton
			// 
			this._cancelButton.Name = "_cancelButton";
			this._cancelButton.TabIndex = 1;
			// 
			// _statusBar
			// 
			this._statusBar.Location = new System.Drawing.Point(12, 416);
			this._statusBar.Name = "_statusBar";
			this._statusBar.TabIndex = 2;
			// 
			// _infoButton
			// 
			this._infoButton.Name = "_infoButton";
			this._infoButton.TabIndex = 3;
			// 
			// _inputName
			// 
			this._inputName.Location = new System.Drawing.Point(211, 11);
			this._inputName.Name = "_inputName";
			this._inputName.Size = new System.Drawing.Size(88, 20);
			this._inputName.TabIndex = 0;
			this._inputName.Text = "";
			this._inputName.Leave += new System.EventHandler(this._input_Leave);
			this._inputName.Enter += new System.EventHandler(this._inputName_Enter);
			// 
			// label1
			// 
			this.label1.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.label1.Location = new System.Drawing.Point(108, 11);
			this.label1.Name = "label1";
			this.label1.Size = new System.Drawing.Size(100, 20);
			this.label1.TabIndex = 1;
			this.label1.Text = "Name:";
			this.label1.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			// 
			// label2
			// 
			this.label2.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.label2.Location = new System.Drawing.Point(108, 41);
			this.label2.Name = "label2";
			this.label2.Size = new System.Drawing.Size(100, 20);
			this.label2.TabIndex = 3;
			this.label2.Text = "Length:";
			this.label2.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			// 
			// label6
			// 
			this.label6.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.label6.Location = new System.Drawing.Point(108, 102);
			this.label6.Name = "label6";
			this.label6.Size = new System.Drawing.Size(100, 20);
			this.label6.TabIndex = 10;
			this.label6.Text = "Thickness:";
			this.label6.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			// 
			// _inputLength
			// 
			this._inputLength.Expression = "";
			this._inputLength.Location = new System.Drawing.Point(211, 41);
			this._inputLength.MaxValue = 1.7976931348623157E+308;
			this._inputLength.MinValue = 0;
			this._inputLength.Name = "_inputLength";
			this._inputLength.Size = new System.Drawing.Size(88, 20);
			this._inputLength.TabIndex = 1;
			this._inputLength.ZeroAllowed = false;
			this._inputLength.Enter += new System.EventHandler(this._inputLength_Enter);
			this._inputLength.Leave += new System.EventHandler(this._input_Leave);
			// 
			// _inputThick
			// 
			this._inputThick.InchesOnly = false;
			this._inputThick.Location = new System.Drawing.Point(211, 101);
			this._inputThick.MaxLength = 10;
			this._inputThick.MaxValue = 8.333333333333334;
			this._inputThick.MinValue = 0;
			this._inputThick.Name = "_inputThick";
			this._inputThick.ResolveToInchesIfTextIsAmbiguous = false;
			this._inputThick.Size = new System.Drawing.Size(88, 23);
			this._inputThick.TabIndex = 3;
			this._inputThick.Value = 0.25;
			this._inputThick.ZeroAllowed = false;
			this._inputThick.Enter += new System.EventHandler(this._inputThick_Enter);
			this._inputThick.Leave += new System.EventHandler(this._input_Leave);
			// 
			// _inputWidth
			// 
			this._inputWidth.Expression = "";
			this._inputWidth.Location = new System.Drawing.Point(211, 71);
			this._inputWidth.MaxValue = 1.7976931348623157E+308;
			this._inputWidth.MinValue = 0;
			this._inputWidth.Name = "_inputWidth";
			this._inputWidth.Size = new System.Drawing.Size(88, 20);
			this._inputWidth.TabIndex = 2;
			this._inputWidth.ZeroAllowed = false;
			this._inputWidth.Enter += new System.EventHandler(this._inputWidth_Enter);
			this._inputWidth.Leave += new System.EventHandler(this._input_Leave);
			// 
			// label4
			// 
			this.label4.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.label4.Location = new System.Drawing.Point(108, 71);
			this.label4.Name = "label4";
			this.label4.Size = new System.Drawing.Size(100, 20);
			this.label4.TabIndex = 17;
			this.label4.Text = "Width:";
			this.label4.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			// 
			// FormulaSLUI
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.ClientSize = new System.Drawing.Size(536, 463);
			this.Name = "FormulaSLUI";
			this.Text = "Cubic Yards of Concrete in a Slab";
			this.Leave += new System.EventHandler(this._input_Leave);
			this._upperPanel.ResumeLayout(false);
			this._lowerPanel.ResumeLayout(false);
			this.ResumeLayout(false);
		}
		#endregion
        #region Xpert
        /// <summary>
        /// initialize dialog
        /// </summary>
        public void Initialize( ABSymbolTree3Doc storage )
        {
            // initialize base class
            base.Initialize(new FormulaSL(storage));

            // The cast expects _formula to be the FormulaSL just passed in, and throws
            // InvalidCastException otherwise.
            _formulaSL = (FormulaSL)_formula;

            // populate controls 
            _inputName.Text = _formulaSL.Alias;
            // Text shows the stored number as a feet string, while Expression keeps the
            // calculation that produced it.
            _inputLength.Text = SysConvert.FeetToString(_formulaSL.Length);
            _inputLength.Expression = _formulaSL.LengthCalc;
            _inputLength.MaxValue = FormulaSL.MAX_LEN;
            _inputLength.MinValue = FormulaSL.MIN_LEN;
            _inputWidth.Text = SysConvert.FeetToString(_formulaSL.Width);
            _inputWidth.Expression = _formulaSL.WidthCalc;
            _inputWidth.MaxValue = FormulaSL.MAX_WID;
            _inputWidth.MinValue = FormulaSL.MIN_WID;
            // These override the designer's InchesOnly = false, so thickness is edited in inches
            // with a step of 2.
            _inputThick.Increment = 2;
            _inputThick.InchesOnly = true;
            _inputThick.Value = _formulaSL.Thick;
            _inputThick.MinValue = FormulaSL.MIN_THK;
            _inputThick.MaxValue = FormulaSL.MAX_THK;

            // move dialog lower to accomodate statusbar
            _statusBar.Top = _lowerPanel.Bottom + 8;
            // With the designer layout, the lower panel ends at 264 + 136 = 400, so the status bar
            // moves to 408.
            this.Height = _statusBar.Bottom + 40;

            // picture box
            _pictureBox.Lines = GetLines();
        }
        protected override void SaveFormulaVars()
        {
            _formulaSL.Alias = _inputName.Text;
            // StringToFeet parses the text back, which reverses the FeetToString call in
            // Initialize.
            _formulaSL.Length = SysConvert.StringToFeet(_inputLength.Text);
            _formulaSL.LengthCalc = _inputLength.Expression;
            _formulaSL.Width = SysConvert.StringToFeet(_inputWidth.Text);
            _formulaSL.WidthCalc = _inputWidth.Expression;
            _formulaSL.Thick = _inputThick.Value;
        }

        /// <summary>
        /// validate xpert
        /// </summary>
        protected override bool ValidateXpert()
        {
            // Checks stop at the first failure, so only one problem is reported at a time.
            if (!ValidateName(_inputName, true))
            {
                return false;
            }
            if (!ValidateCalc(_inputLength, true))
            {
                return false;
            }
            if (!ValidateCalc(_inputWidth, true))
            {
                return false;
            }
            if (!ValidateSpinner(_inputThick, true))
            {
                return false;
            }

            // Parsed feet values are compared, so equal width and length pass. With length 10 and
            // width 12, the notice shows, the fields swap to length 12 and width 10, and false is
            // returned so the user must confirm again.
            if ( SysConvert.StringToFeet(_inputWidth.Text) > SysConvert.StringToFeet(_inputLength.Text) )
            {
                ShowNoticeMessageBox(RS.PROJCALCFORMULA_UI_SL_DIM_ERROR);
                // The expressions are swapped with the texts, so LengthCalc and WidthCalc still
                // match the numbers shown.
                string s = _inputWidth.Text;
                _inputWidth.Text = _inputLength.Text;
                _inputLength.Text = s;
                s = _inputWidth.Expression;
                _inputWidth.Expression = _inputLength.Expression;
                _inputLength.Expression = s;
                return false;
            }
            return true;
        }
        #endregion
        #region Picture Box
        private LineData[] GetLines()
        {
            // Array positions match the LineIndex values used by the Enter handlers: 0 length, 1
            // width, 2 thickness.
            LineData[] line = new LineData[3];

            line[0] = new LineData(new Point(247,179), new Point(357,69), new Point(358, 59), new Point(358, 73), new Point(246, 171), new Point(246, 184));
            line[1] = new LineData(new Point(245,180), new Point(97,180), new Point(96, 171), new Point(96, 184), new Point(246, 171), new Point(246, 184));
            line[2] = new LineData(new Point(82,154), new Point(82,165), new Point(78, 153), new Point(91, 153), new Point(78, 166), new Point(91, 166));

            return line;
        }
        #endregion
        #region Event Handlers
        private void _input_Leave(object sender, System.EventArgs e)
        {
            _statusBar.Text = "";
            // -1 matches none of the three lines from GetLines, so no line is highlighted.
            _pictureBox.LineIndex = -1;
        }
        private void _inputName_Enter(object sender, System.EventArgs e)
        {
            // The name has no line in the picture, so LineIndex is left unchanged.
            _statusBar.Text = RS.PROJCALCFORMULA_UI_NAME;
        }
        private void _inputLength_Enter(object sender, System.EventArgs e)
        {
            _statusBar.Text = RS.PROJCALCFORMULA_UI_SL_LENGTH;
            _pictureBox.LineIndex = 0;
        }
        private void _inputWidth_Enter(object sender, System.EventArgs e)
        {
            _statusBar.Text = RS.PROJCALCFORMULA_UI_SL_WIDTH;
            _pictureBox.LineIndex = 1;
        }
        private void _inputThick_Enter(object sender, System.EventArgs e)
        {
            _statusBar.Text = RS.PROJCALCFORMULA_UI_SL_THICK;
            _pictureBox.LineIndex = 2;
        }
        #endregion
    }
}
