/*
 * Runs the dialog for a foundation wall. It takes a name, a length and a height in feet, each of
 * which can come from a calculator expression, a thickness in inches, and a segment count, all
 * held in a FormulaFW. Initialize must follow construction. It builds the formula from the
 * document, fills the controls and applies the formula's limits. SaveFormulaVars writes every
 * field back to the same object. Enter handlers show help text, and for length, thickness and
 * height they also pick a highlight line in the picture. Leave clears the text and the highlight.
 */
using System;
using System.ComponentModel;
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
	/// Cubic Yards of Concrete in a Foundation Wall
	/// </summary>
	public class FormulaFWUI : BaseFormulaUI
	{
		private FormulaFW _formulaFW;
		private Label label1;
		private CalcPopUp _inputLength;
		private Label label2;
		private CalcPopUp _inputHeight;
		private FeetInchesSpinner _inputThick;
		private CountSpinner _inputCount;
		/// <summary>
		/// Container passed to the CountSpinner's constructor.
		/// </summary>
		private System.ComponentModel.IContainer components;
		private TextBox _inputName;
		private Label label3;
		private Label label4;
		private Label label5;

		public FormulaFWUI()
		{
			InitializeComponent();
			ReplaceLanguage();
		}

		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(FormulaFWUI));
			this.label1 = new System.Windows.Forms.Label();
			this._inputLength = new Ixrerio.UI.ProjCalcFormulaBase.CalcPopUp();
			this.label2 = new System.Windows.Forms.Label();
			this._inputHeight = new Ixrerio.UI.ProjCalcFormulaBase.CalcPopUp();
			this._inputThick = new Core.UI.FeetInchesSpinner();
			this._inputName = new System.Windows.Forms.TextBox();
			this._inputCount = new Ixrerio.UI.ProjCalcFormulaBase.CountSpinner(this.components);
			this.label3 = new System.Windows.Forms.Label();
			this.label4 = new System.Windows.Forms.Label();
			this.label5 = new System.Windows.Forms.Label();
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
			this._lowerPanel.Controls.Add(this.label5);
			this._lowerPanel.Controls.Add(this.label4);
			this._lowerPanel.Controls.Add(this.label3);
			this._lowerPanel.Controls.Add(this._inputCount);
			this._lowerPanel.Controls.Add(this._inputName);
			this._lowerPanel.Controls.Add(this._inputThick);
			this._lowerPanel.Controls.Add(this._inputHeight);
			this._lowerPanel.Controls.Add(this._inputLength);
			this._lowerPanel.Controls.Add(this.label2);
			this._lowerPanel.Controls.Add(this.label1);
			this._lowerPanel.Location = new System.Drawing.Point(12, 264);
			this._lowerPanel.Name = "_lowerPanel";
			this._lowerPanel.Size = new System.Drawing.Size(512, 104);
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
			this._statusBar.Location = new System.Drawing.Point(12, 384);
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
			this.label1.Location = new System.Drawing.Point(142, 12);
			this.label1.Name = "label1";
			this.label1.Size = new System.Drawing.Size(60, 20);
			this.label1.TabIndex = 1;
			this.label1.Text = "Name:";
			this.label1.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			//
			// _inputLength
			//
			this._inputLength.Expression = "";
			((System.Windows.Forms.Control)(this._inputLength)).Location = new System.Drawing.Point(129, 42);
			this._inputLength.MaxValue = 1.7976931348623157E+308;
			this._inputLength.MinValue = 0;
			((System.Windows.Forms.Control)(this._inputLength)).Name = "_inputLength";
			((System.Windows.Forms.Control)(this._inputLength)).Size = new System.Drawing.Size(88, 20);
			((System.Windows.Forms.Control)(this._inputLength)).TabIndex = 1;
			this._inputLength.ZeroAllowed = false;
			((System.Windows.Forms.Control)(this._inputLength)).Enter += new System.EventHandler(this._inputLength_Enter);
			((System.Windows.Forms.Control)(this._inputLength)).Leave += new System.EventHandler(this._input_Leave);
			//
			// label2
			//
			this.label2.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.label2.Location = new System.Drawing.Point(66, 42);
			this.label2.Name = "label2";
			this.label2.Size = new System.Drawing.Size(60, 20);
			this.label2.TabIndex = 3;
			this.label2.Text = "Length:";
			this.label2.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			//
			// _inputHeight
			//
			this._inputHeight.Expression = "";
			((System.Windows.Forms.Control)(this._inputHeight)).Location = new System.Drawing.Point(129, 68);
			this._inputHeight.MaxValue = 1.7976931348623157E+308;
			this._inputHeight.MinValue = 0;
			((System.Windows.Forms.Control)(this._inputHeight)).Name = "_inputHeight";
			((System.Windows.Forms.Control)(this._inputHeight)).Size = new System.Drawing.Size(88, 20);
			((System.Windows.Forms.Control)(this._inputHeight)).TabIndex = 2;
			this._inputHeight.ZeroAllowed = false;
			((System.Windows.Forms.Control)(this._inputHeight)).Enter += new System.EventHandler(this._inputHeight_Enter);
			((System.Windows.Forms.Control)(this._inputHeight)).Leave += new System.EventHandler(this._input_Leave);
			//
			// _inputThick
			//
			this._inputThick.InchesOnly = false;
			((System.Windows.Forms.Control)(this._inputThick)).Location = new System.Drawing.Point(293, 42);
			((Core.UI.AsymSpinner2)(this._inputThick)).MaxLength = 10;
			this._inputThick.MaxValue = 8.333333333333334;
			this._inputThick.MinValue = 0;
			((System.Windows.Forms.Control)(this._inputThick)).Name = "_inputThick";
			this._inputThick.ResolveToInchesIfTextIsAmbiguous = false;
			((Core.UI.AsymSpinner2)(this._inputThick)).Size = new System.Drawing.Size(88, 23);
			((System.Windows.Forms.Control)(this._inputThick)).TabIndex = 3;
			this._inputThick.Value = 0.25;
			this._inputThick.ZeroAllowed = false;
			((System.Windows.Forms.Control)(this._inputThick)).Enter += new System.EventHandler(this._inputThick_Enter);
			((System.Windows.Forms.Control)(this._inputThick)).Leave += new System.EventHandler(this._input_Leave);
			//
			// _inputName
			//
			this._inputName.Location = new System.Drawing.Point(205, 12);
			this._inputName.Name = "_inputName";
			this._inputName.TabIndex = 0;
			this._inputName.Text = "";
			this._inputName.Leave += new System.EventHandler(this._input_Leave);
			this._inputName.Enter += new System.EventHandler(this._inputName_Enter);
			//
			// _inputCount
			//
			this._inputCount.Increment = 1;
			((System.Windows.Forms.Control)(this._inputCount)).Location = new System.Drawing.Point(293, 68);
			((System.Windows.Forms.Control)(this._inputCount)).Name = "_inputCount";
			this._inputCount.ShowZero = true;
			((Core.UI.AsymSpinner2)(this._inputCount)).Size = new System.Drawing.Size(88, 23);
			((System.Windows.Forms.Control)(this._inputCount)).TabIndex = 4;
			this._inputCount.ZeroAllowed = false;
			((System.Windows.Forms.Control)(this._inputCount)).Enter += new System.EventHandler(this._inputCount_Enter);
			((System.Windows.Forms.Control)(this._inputCount)).Leave += new System.EventHandler(this._input_Leave);
			//
			// label3
			//
			this.label3.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.label3.Location = new System.Drawing.Point(66, 68);
			this.label3.Name = "label3";
			this.label3.Size = new System.Drawing.Size(60, 20);
			this.label3.TabIndex = 6;
			this.label3.Text = "Height:";
			this.label3.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			//
			// label4
			//
			this.label4.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.label4.Location = new System.Drawing.Point(230, 43);
			this.label4.Name = "label4";
			this.label4.Size = new System.Drawing.Size(60, 20);
			this.label4.TabIndex = 7;
			this.label4.Text = "Thickness:";
			this.label4.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			//
			// label5
			//
			this.label5.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.label5.Location = new System.Drawing.Point(230, 69);
			this.label5.Name = "label5";
			this.label5.Size = new System.Drawing.Size(60, 20);
			this.label5.TabIndex = 8;
			this.label5.Text = "Segments:";
			this.label5.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			//
			// FormulaFWUI
			//
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.ClientSize = new System.Drawing.Size(536, 431);
			this.Name = "FormulaFWUI";
			this.Text = "Cubic Yards of Concrete in a Foundation Wall";
			this._upperPanel.ResumeLayout(false);
			this._lowerPanel.ResumeLayout(false);
			this.ResumeLayout(false);
		}


		public void Initialize(ABSymbolTree3Doc storage)
		{
			base.Initialize(new FormulaFW(storage));
			// The cast relies on _formula being the FormulaFW just passed to base.Initialize.
			_formulaFW = (FormulaFW)_formula;

			_inputName.Text = _formulaFW.Alias;

			_inputLength.Text = SysConvert.FeetToString(_formulaFW.Length);
			_inputLength.Expression = _formulaFW.LengthCalc;
			_inputLength.MaxValue = FormulaFW.MAX_LEN;
			_inputLength.MinValue = FormulaFW.MIN_LEN;

			// Thickness is entered in whole inches and steps by 2, within the formula's own
			// limits.
			_inputThick.InchesOnly = true;
			_inputThick.Increment = 2;
			_inputThick.MaxValue = FormulaFW.MAX_THK;
			_inputThick.MinValue = FormulaFW.MIN_THK;
			_inputThick.Value = _formulaFW.Thick;

			// Height works like length: the text shows feet, and the expression is kept so it can
			// be saved again.
			_inputHeight.Text = SysConvert.FeetToString(_formulaFW.Height);
			_inputHeight.Expression = _formulaFW.HeightCalc;
			_inputHeight.MaxValue = FormulaFW.MAX_HGT;
			_inputHeight.MinValue = FormulaFW.MIN_HGT;

			// The stored count and its limits are cast to int for the spinner. Here the value is
			// set before the limits, while thickness gets its limits first.
			_inputCount.Value = (int)_formulaFW.Count;
			_inputCount.MinValue = (int)FormulaFW.MIN_CNT;
			_inputCount.MaxValue = (int)FormulaFW.MAX_CNT;

			_statusBar.Top = (_lowerPanel.Bottom + 8);
			this.Height = (_statusBar.Bottom + 40);

			_pictureBox.Lines = GetLines();
		}


		protected override void SaveFormulaVars()
		{
			_formulaFW.Alias = _inputName.Text;

			// Length and height are parsed from their text back to feet, and the expressions are
			// saved alongside.
			_formulaFW.Length = SysConvert.StringToFeet(_inputLength.Text);
			_formulaFW.LengthCalc = _inputLength.Expression;

			_formulaFW.Thick = _inputThick.Value;

			_formulaFW.Height = SysConvert.StringToFeet(_inputHeight.Text);
			_formulaFW.HeightCalc = _inputHeight.Expression;

			_formulaFW.Count = _inputCount.Value;
		}


		private static LineData[] GetLines()
		{
			LineData[] lines = new LineData[3];

			lines[0] = new LineData(
				new Point(153, 191),
				new Point(287, 131), new Point(288, 116), new Point(288, 136),
				new Point(152, 173), new Point(152, 194));

			lines[1] = new LineData(
				new Point(139, 189),
				new Point(151, 190), new Point(138, 172), new Point(138, 192),
				new Point(152, 173), new Point(152, 194));

			lines[2] = new LineData(
				new Point(119, 55),
				new Point(119, 162), new Point(112, 53), new Point(133, 55),
				new Point(110, 162), new Point(132, 165));

			return lines;
		}


		/// <summary>
		/// Shared by all five inputs, so leaving any field clears the help text and the highlight.
		/// </summary>
		private void _input_Leave(object sender, System.EventArgs e)
		{
			_statusBar.Text = "";
			_pictureBox.LineIndex = -1;
		}


		private void _inputName_Enter(object sender, System.EventArgs e)
		{
			_statusBar.Text = RS.PROJCALCFORMULA_UI_NAME;
		}


		private void _inputLength_Enter(object sender, System.EventArgs e)
		{
			_statusBar.Text = RS.PROJCALCFORMULA_UI_FW_LENGTH;
			_pictureBox.LineIndex = 0;
		}


		private void _inputThick_Enter(object sender, System.EventArgs e)
		{
			_statusBar.Text = RS.PROJCALCFORMULA_UI_FW_THICK;
			_pictureBox.LineIndex = 1;
		}


		private void _inputHeight_Enter(object sender, System.EventArgs e)
		{
			_statusBar.Text = RS.PROJCALCFORMULA_UI_FW_HEIGHT;
			_pictureBox.LineIndex = 2;
		}

		/// <summary>
		/// Like the name field, the count sets no LineIndex, so nothing is highlighted.
		/// </summary>
		private void _inputCount_Enter(object sender, System.EventArgs e)
		{
			_statusBar.Text = RS.PROJCALCFORMULA_UI_FW_COUNT;
		}


		/// <summary>
		/// Checks run name, length, height, thickness, count, each with true as the second
		/// argument, and the first failure stops validation.
		/// </summary>
		protected override bool ValidateXpert()
		{
			if (!ValidateName(_inputName, true))
				return false;
			if (!ValidateCalc(_inputLength, true))
				return false;
			if (!ValidateCalc(_inputHeight, true))
				return false;
			if (!ValidateSpinner(_inputThick, true))
				return false;
			if (!ValidateCount(_inputCount, true))
				return false;
			return true;
		}
	}
}
