/*
 * Runs the dialog for a concrete footing: a name, a length in feet that can come from a calculator
 * expression, and a width and thickness in whole inches, all held in a FormulaFTG. Initialize must
 * run after construction. It builds the formula from the document, fills the controls from it, and
 * replaces the designer's limits with the formula's own. SaveFormulaVars copies the controls back
 * into that same formula object. Enter handlers show help text and pick a highlight line in the
 * picture, and the shared Leave handler clears both.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using Core.Sys;
using Core.UI;
using Ixrerio.Data.ProjCalcFormula;
using Ixrerio.Data.Res;
using Ixrerio.UI.ProjCalcFormulaBase;

namespace Ixrerio.UI.ProjCalcFormula
{
	/// <summary>
	/// Cubic Yards of Concrete in a Footing
	/// </summary>
	public class FormulaFTGUI : BaseFormulaUI
	{
		private FormulaFTG _formulaFTG;
		private Label label1;
		private CalcPopUp _inputLength;
		private FeetInchesSpinner _inputWidth;
		private Label label2;
		private Label label3;
		private Label label4;
		private TextBox _inputName;
		private FeetInchesSpinner _inputThick;

		public FormulaFTGUI()
		{
			InitializeComponent();
			ReplaceLanguage();
		}

		private void InitializeComponent()
		{
			System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(FormulaFTGUI));
			this.label1 = new System.Windows.Forms.Label();
			this._inputLength = new Ixrerio.UI.ProjCalcFormulaBase.CalcPopUp();
			this.label3 = new System.Windows.Forms.Label();
			this._inputWidth = new Core.UI.FeetInchesSpinner();
			this._inputThick = new Core.UI.FeetInchesSpinner();
			this._inputName = new System.Windows.Forms.TextBox();
			this.label2 = new System.Windows.Forms.Label();
			this.label4 = new System.Windows.Forms.Label();
			this._upperPanel.SuspendLayout();
			this._lowerPanel.SuspendLayout();
			this.SuspendLayout();
			//
			// _upperPanel
			//
			this._upperPanel.Location = new System.Drawing.Point(12, 8);
			this._upperPanel.Name = "_upperPanel";
			//
			// _lowerPanel
			//
			this._lowerPanel.Controls.Add(this.label4);
			this._lowerPanel.Controls.Add(this.label2);
			this._lowerPanel.Controls.Add(this._inputName);
			this._lowerPanel.Controls.Add(this._inputThick);
			this._lowerPanel.Controls.Add(this._inputWidth);
			this._lowerPanel.Controls.Add(this._inputLength);
			this._lowerPanel.Controls.Add(this.label3);
			this._lowerPanel.Controls.Add(this.label1);
			this._lowerPanel.Location = new System.Drawing.Point(12, 264);
			this._lowerPanel.Name = "_lowerPanel";
			this._lowerPanel.TabIndex = 0;
			//
			// _pictureBox
			//
			((System.Windows.Forms.PictureBox)(this._pictureBox)).Image = (System.Drawing.Image)resources.GetObject("_pictureBox.Image");
			((System.Windows.Forms.Control)(this._pictureBox)).Name = "_pictureBox";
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
			this._statusBar.Location = new System.Drawing.Point(12, 352);
			this._statusBar.Name = "_statusBar";
			this._statusBar.TabIndex = 1;
			//
			// _infoButton
			//
			this._infoButton.Name = "_infoButton";
			this._infoButton.TabIndex = 3;
			//
			// label1
			//
			this.label1.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.label1.Location = new System.Drawing.Point(76, 10);
			this.label1.Name = "label1";
			this.label1.Size = new System.Drawing.Size(40, 20);
			this.label1.TabIndex = 1;
			this.label1.Text = "Name:";
			this.label1.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			//
			// _inputLength
			//
			this._inputLength.Expression = "";
			((System.Windows.Forms.Control)(this._inputLength)).Location = new System.Drawing.Point(291, 10);
			this._inputLength.MaxValue = 1.7976931348623157E+308;
			this._inputLength.MinValue = 0;
			((System.Windows.Forms.Control)(this._inputLength)).Name = "_inputLength";
			((System.Windows.Forms.Control)(this._inputLength)).Size = new System.Drawing.Size(100, 20);
			((System.Windows.Forms.Control)(this._inputLength)).TabIndex = 2;
			this._inputLength.ZeroAllowed = false;
			((System.Windows.Forms.Control)(this._inputLength)).Enter += new System.EventHandler(this._inputLength_Enter);
			((System.Windows.Forms.Control)(this._inputLength)).Leave += new System.EventHandler(this._input_Leave);
			//
			// label3
			//
			this.label3.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.label3.Location = new System.Drawing.Point(234, 10);
			this.label3.Name = "label3";
			this.label3.Size = new System.Drawing.Size(54, 20);
			this.label3.TabIndex = 3;
			this.label3.Text = "Length:";
			this.label3.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			//
			// _inputWidth
			//
			this._inputWidth.InchesOnly = false;
			((System.Windows.Forms.Control)(this._inputWidth)).Location = new System.Drawing.Point(291, 38);
			((Core.UI.AsymSpinner2)(this._inputWidth)).MaxLength = 10;
			this._inputWidth.MaxValue = 8.333333333333334;
			this._inputWidth.MinValue = 0;
			((System.Windows.Forms.Control)(this._inputWidth)).Name = "_inputWidth";
			this._inputWidth.ResolveToInchesIfTextIsAmbiguous = false;
			((Core.UI.AsymSpinner2)(this._inputWidth)).Size = new System.Drawing.Size(100, 23);
			((System.Windows.Forms.Control)(this._inputWidth)).TabIndex = 3;
			this._inputWidth.Value = 0.25;
			this._inputWidth.ZeroAllowed = false;
			((System.Windows.Forms.Control)(this._inputWidth)).Enter += new System.EventHandler(this._inputWidth_Enter);
			((System.Windows.Forms.Control)(this._inputWidth)).Leave += new System.EventHandler(this._input_Leave);
			//
			// _inputThick
			//
			this._inputThick.InchesOnly = false;
			((System.Windows.Forms.Control)(this._inputThick)).Location = new System.Drawing.Point(119, 38);
			((Core.UI.AsymSpinner2)(this._inputThick)).MaxLength = 10;
			this._inputThick.MaxValue = 8.333333333333334;
			this._inputThick.MinValue = 0;
			((System.Windows.Forms.Control)(this._inputThick)).Name = "_inputThick";
			this._inputThick.ResolveToInchesIfTextIsAmbiguous = false;
			((Core.UI.AsymSpinner2)(this._inputThick)).Size = new System.Drawing.Size(100, 23);
			((System.Windows.Forms.Control)(this._inputThick)).TabIndex = 1;
			this._inputThick.Value = 0.25;
			this._inputThick.ZeroAllowed = false;
			((System.Windows.Forms.Control)(this._inputThick)).Enter += new System.EventHandler(this._inputThick_Enter);
			((System.Windows.Forms.Control)(this._inputThick)).Leave += new System.EventHandler(this._input_Leave);
			//
			// _inputName
			//
			this._inputName.Location = new System.Drawing.Point(119, 10);
			this._inputName.Name = "_inputName";
			this._inputName.TabIndex = 0;
			this._inputName.Text = "";
			this._inputName.Leave += new System.EventHandler(this._input_Leave);
			this._inputName.Enter += new System.EventHandler(this._inputName_Enter);
			//
			// label2
			//
			this.label2.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.label2.Location = new System.Drawing.Point(62, 39);
			this.label2.Name = "label2";
			this.label2.Size = new System.Drawing.Size(54, 20);
			this.label2.TabIndex = 5;
			this.label2.Text = "Thickness:";
			this.label2.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			//
			// label4
			//
			this.label4.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.label4.Location = new System.Drawing.Point(234, 39);
			this.label4.Name = "label4";
			this.label4.Size = new System.Drawing.Size(54, 20);
			this.label4.TabIndex = 6;
			this.label4.Text = "Width:";
			this.label4.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			//
			// FormulaFTGUI
			//
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.ClientSize = new System.Drawing.Size(536, 399);
			this.Name = "FormulaFTGUI";
			this.Text = "Cubic Yards of Concrete in a Footing";
			this._upperPanel.ResumeLayout(false);
			this._lowerPanel.ResumeLayout(false);
			this.ResumeLayout(false);
		}


		public void Initialize(ABSymbolTree3Doc storage)
		{
			base.Initialize(new FormulaFTG(storage));
			// The cast relies on _formula being the FormulaFTG just handed to the base, and it
			// keeps a typed reference for the other methods.
			_formulaFTG = (FormulaFTG)_formula;

			_inputName.Text = _formulaFTG.Alias;

			// Both the length in feet, shown as text, and the expression that produced it are
			// restored, and SaveFormulaVars writes both back.
			_inputLength.Text = SysConvert.FeetToString(_formulaFTG.Length);
			_inputLength.Expression = _formulaFTG.LengthCalc;
			_inputLength.MaxValue = FormulaFTG.MAX_LEN;
			_inputLength.MinValue = FormulaFTG.MIN_LEN;

			// Whole-inch entry stepping by 1 and the formula's limits replace the designer's
			// settings.
			_inputWidth.InchesOnly = true;
			_inputWidth.Increment = 1;
			_inputWidth.MaxValue = FormulaFTG.MAX_WID;
			_inputWidth.MinValue = FormulaFTG.MIN_WID;
			_inputWidth.Value = _formulaFTG.Width;

			_inputThick.InchesOnly = true;
			_inputThick.Increment = 1;
			_inputThick.MaxValue = FormulaFTG.MAX_THK;
			_inputThick.MinValue = FormulaFTG.MIN_THK;
			_inputThick.Value = _formulaFTG.Thick;

			// The status bar sits 8 pixels below the lower panel, and the window ends 40 pixels
			// below the bar.
			_statusBar.Top = (_lowerPanel.Bottom + 8);
			this.Height = (_statusBar.Bottom + 40);

			_pictureBox.Lines = GetLines();
		}


		protected override void SaveFormulaVars()
		{
			_formulaFTG.Alias = _inputName.Text;

			_formulaFTG.Length = SysConvert.StringToFeet(_inputLength.Text);
			_formulaFTG.LengthCalc = _inputLength.Expression;

			_formulaFTG.Width = _inputWidth.Value;
			_formulaFTG.Thick = _inputThick.Value;
		}


		/// <summary>
		/// The array order is what LineIndex selects: 0 for width and 1 for thickness.
		/// </summary>
		private static LineData[] GetLines()
		{
			LineData[] lines = new LineData[2];

			lines[0] = new LineData(
				new Point(302, 121),
				new Point(280, 121), new Point(279, 116), new Point(279, 139),
				new Point(303, 116), new Point(303, 138));

			lines[1] = new LineData(
				new Point(66, 178),
				new Point(66, 189), new Point(61, 177), new Point(71, 177),
				new Point(61, 190), new Point(71, 190));

			return lines;
		}


		/// <summary>
		/// Shared by all four inputs, so leaving any field clears the help text and sets no
		/// highlight line (-1).
		/// </summary>
		private void _input_Leave(object sender, System.EventArgs e)
		{
			_statusBar.Text = "";
			_pictureBox.LineIndex = -1;
		}


		/// <summary>
		/// Name and length set no LineIndex, so no line is highlighted while they have focus.
		/// </summary>
		private void _inputName_Enter(object sender, System.EventArgs e)
		{
			_statusBar.Text = RS.PROJCALCFORMULA_UI_NAME;
		}


		private void _inputLength_Enter(object sender, System.EventArgs e)
		{
			_statusBar.Text = RS.PROJCALCFORMULA_UI_FT_LENGTH;
		}


		private void _inputWidth_Enter(object sender, System.EventArgs e)
		{
			_statusBar.Text = RS.PROJCALCFORMULA_UI_FT_WIDTH;
			_pictureBox.LineIndex = 0;
		}


		private void _inputThick_Enter(object sender, System.EventArgs e)
		{
			_statusBar.Text = RS.PROJCALCFORMULA_UI_FT_THICK;
			_pictureBox.LineIndex = 1;
		}


		/// <summary>
		/// Checks run name, length, width, thickness, and the first failure returns false without
		/// checking the rest.
		/// </summary>
		protected override bool ValidateXpert()
		{
			if (!ValidateName(_inputName, true))
				return false;
			if (!ValidateCalc(_inputLength, true))
				return false;
			if (!ValidateSpinner(_inputWidth, true))
				return false;
			if (!ValidateSpinner(_inputThick, true))
				return false;
			return true;
		}
	}
}
