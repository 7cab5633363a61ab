/*
 * Provides a Windows Forms dialog, built on BaseFormulaUI, for entering the dimensions of a sloped
 * concrete wall. Initialize wraps the given storage in a FormulaTRCNCWAL, hands it to the base
 * class, then copies its values and limits into the input controls; SaveFormulaVars copies them
 * back. ValidateXpert checks each input, then requires the short end to be no taller than the tall
 * end. Enter handlers show a status hint and select a dimension line in the picture, and the
 * shared Leave handler clears both. Initialize must run after construction and before saving,
 * because it is the only place the formula field is set.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

using Core.Sys;
using Core.UI;

using Ixrerio.Data.Res;
using Ixrerio.UI.ProjCalcFormulaBase;

namespace Ixrerio.UI.ProjCalcFormula
{
	public class FormulaTRCNCWALUI : BaseFormulaUI
	{

		// ------------------------------------------ Fields --------------------------------------

		Ixrerio.Data.ProjCalcFormula.FormulaTRCNCWAL _formulaTRCNCWAL;

		private System.Windows.Forms.Label label1;
		private System.Windows.Forms.Label label2;
		private System.Windows.Forms.Label label5;
		private System.Windows.Forms.TextBox _inputName;
		private CountSpinner _inputCount;
		private FeetInchesSpinner _inputThick;
		private System.Windows.Forms.Label label9;
		private System.Windows.Forms.Label label11;
		private FeetInchesSpinner _inputShortHeight;
		private FeetInchesSpinner _inputTallHeight;
		private CalcPopUp _inputLength;
		private System.Windows.Forms.Label label3;

		/// <summary>
		/// Designer control container.
		/// </summary>
		private System.ComponentModel.IContainer components;


		/// <summary>
		/// Designer instantiator.
		/// </summary>
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(FormulaTRCNCWALUI));
			this.label1 = new System.Windows.Forms.Label();
			this._inputCount = new Ixrerio.UI.ProjCalcFormulaBase.CountSpinner(this.components);
			this.label2 = new System.Windows.Forms.Label();
			this.label5 = new System.Windows.Forms.Label();
			this._inputName = new System.Windows.Forms.TextBox();
			this._inputThick = new Core.UI.FeetInchesSpinner();
			this.label9 = new System.Windows.Forms.Label();
			this.label11 = new System.Windows.Forms.Label();
			this._inputShortHeight = new Core.UI.FeetInchesSpinner();
			this._inputTallHeight = new Core.UI.FeetInchesSpinner();
			this._inputLength = new Ixrerio.UI.ProjCalcFormulaBase.CalcPopUp();
			this.label3 = new System.Windows.Forms.Label();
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
			this._lowerPanel.Controls.Add(this.label3);
			this._lowerPanel.Controls.Add(this._inputTallHeight);
			this._lowerPanel.Controls.Add(this._inputShortHeight);
			this._lowerPanel.Controls.Add(this.label9);
			this._lowerPanel.Controls.Add(this._inputThick);
			this._lowerPanel.Controls.Add(this._inputLength);
			this._lowerPanel.Controls.Add(this._inputName);
			this._lowerPanel.Controls.Add(this._inputCount);
			this._lowerPanel.Controls.Add(this.label5);
			this._lowerPanel.Controls.Add(this.label2);
			this._lowerPanel.Controls.Add(this.label1);
			this._lowerPanel.Controls.Add(this.label11);
			this._lowerPanel.Location = new System.Drawing.Point(12, 264);
			this._lowerPanel.Name = "_lowerPanel";
			this._lowerPanel.Size = new System.Drawing.Size(512, 200);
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
			this._statusBar.Location = new System.Drawing.Point(12, 472);
			this._statusBar.Name = "_statusBar";
			this._statusBar.TabIndex = 2;
			// 
			// _infoButton
			// 
			this._infoButton.Name = "_infoButton";
			this._infoButton.TabIndex = 3;
			// 
			// label1
			// 
			this.label1.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.label1.Location = new System.Drawing.Point(94, 10);
			this.label1.Name = "label1";
			this.label1.Size = new System.Drawing.Size(94, 20);
			this.label1.TabIndex = 1;
			this.label1.Text = "Name:";
			this.label1.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			// 
			// _inputCount
			// 
			this._inputCount.Increment = 1;
			this._inputCount.Location = new System.Drawing.Point(191, 165);
			this._inputCount.Name = "_inputCount";
			this._inputCount.ShowZero = true;
			this._inputCount.Size = new System.Drawing.Size(96, 23);
			this._inputCount.TabIndex = 5;
			this._inputCount.ZeroAllowed = false;
			this._inputCount.Enter += new System.EventHandler(this._inputCount_Enter);
			this._inputCount.Leave += new System.EventHandler(this._input_Leave);
			// 
			// label2
			// 
			this.label2.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.label2.Location = new System.Drawing.Point(94, 39);
			this.label2.Name = "label2";
			this.label2.Size = new System.Drawing.Size(94, 20);
			this.label2.TabIndex = 3;
			this.label2.Text = "Length:";
			this.label2.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			// 
			// label5
			// 
			this.label5.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.label5.Location = new System.Drawing.Point(8, 69);
			this.label5.Name = "label5";
			this.label5.Size = new System.Drawing.Size(180, 23);
			this.label5.TabIndex = 9;
			this.label5.Text = "Height of Tallest End:";
			this.label5.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			// 
			// _inputName
			// 
			this._inputName.Location = new System.Drawing.Point(191, 10);
			this._inputName.Name = "_inputName";
			this._inputName.Size = new System.Drawing.Size(96, 20);
			this._inputName.TabIndex = 0;
			this._inputName.Text = "";
			this._inputName.Leave += new System.EventHandler(this._input_Leave);
			this._inputName.Enter += new System.EventHandler(this._inputName_Enter);
			// 
			// _inputThick
			// 
			this._inputThick.InchesOnly = false;
			this._inputThick.Location = new System.Drawing.Point(191, 133);
			this._inputThick.MaxLength = 10;
			this._inputThick.MaxValue = 8.3333333333333339D;
			this._inputThick.MinValue = 0D;
			this._inputThick.Name = "_inputThick";
			this._inputThick.ResolveToInchesIfTextIsAmbiguous = false;
			this._inputThick.Size = new System.Drawing.Size(96, 23);
			this._inputThick.TabIndex = 4;
			this._inputThick.Value = 0.25D;
			this._inputThick.ZeroAllowed = false;
			this._inputThick.Enter += new System.EventHandler(this._inputThick_Enter);
			this._inputThick.Leave += new System.EventHandler(this._input_Leave);
			// 
			// label9
			// 
			this.label9.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.label9.Location = new System.Drawing.Point(8, 102);
			this.label9.Name = "label9";
			this.label9.Size = new System.Drawing.Size(180, 20);
			this.label9.TabIndex = 24;
			this.label9.Text = "Height of Shortest End:";
			this.label9.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			// 
			// label11
			// 
			this.label11.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.label11.Location = new System.Drawing.Point(92, 166);
			this.label11.Name = "label11";
			this.label11.Size = new System.Drawing.Size(96, 20);
			this.label11.TabIndex = 26;
			this.label11.Text = "Segments:";
			this.label11.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			// 
			// _inputShortHeight
			// 
			this._inputShortHeight.InchesOnly = false;
			this._inputShortHeight.Location = new System.Drawing.Point(191, 101);
			this._inputShortHeight.MaxLength = 10;
			this._inputShortHeight.MaxValue = 8.3333333333333339D;
			this._inputShortHeight.MinValue = 0D;
			this._inputShortHeight.Name = "_inputShortHeight";
			this._inputShortHeight.ResolveToInchesIfTextIsAmbiguous = false;
			this._inputShortHeight.Size = new System.Drawing.Size(96, 23);
			this._inputShortHeight.TabIndex = 3;
			this._inputShortHeight.Value = 0.25D;
			this._inputShortHeight.ZeroAllowed = false;
			this._inputShortHeight.Enter += new System.EventHandler(this._inputShortHeight_Enter);
			this._inputShortHeight.Leave += new System.EventHandler(this._input_Leave);
			// 
			// _inputTallHeight
			// 
			this._inputTallHeight.InchesOnly = false;
			this._inputTallHeight.Location = new System.Drawing.Point(191, 69);
			this._inputTallHeight.MaxLength = 10;
			this._inputTallHeight.MaxValue = 8.3333333333333339D;
			this._inputTallHeight.MinValue = 0D;
			this._inputTallHeight.Name = "_inputTallHeight";
			this._inputTallHeight.ResolveToInchesIfTextIsAmbiguous = false;
			this._inputTallHeight.Size = new System.Drawing.Size(96, 23);
			this._inputTallHeight.TabIndex = 2;
			this._inputTallHeight.Value = 0.25D;
			this._inputTallHeight.ZeroAllowed = false;
			this._inputTallHeight.Enter += new System.EventHandler(this._inputTallHeight_Enter);
			this._inputTallHeight.Leave += new System.EventHandler(this._input_Leave);
			// 
			// _inputLength
			// 
			this._inputLength.Expression = "";
			this._inputLength.Location = new System.Drawing.Point(191, 39);
			this._inputLength.MaxValue = 8.3333333333333339D;
			this._inputLength.MinValue = 0D;
			this._inputLength.Name = "_inputLength";
			this._inputLength.Size = new System.Drawing.Size(96, 21);
			this._inputLength.TabIndex = 1;
			this._inputLength.ZeroAllowed = false;
			this._inputLength.Enter += new System.EventHandler(this._inputLength_Enter);
			this._inputLength.Leave += new System.EventHandler(this._input_Leave);
			// 
			// label3
			// 
			this.label3.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.label3.Location = new System.Drawing.Point(92, 134);
			this.label3.Name = "label3";
			this.label3.Size = new System.Drawing.Size(96, 20);
			this.label3.TabIndex = 37;
			this.label3.Text = "Thickness:";
			this.label3.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			// 
			// FormulaTRCNCWALUI
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.ClientSize = new System.Drawing.Size(536, 519);
			this.Name = "FormulaTRCNCWALUI";
			this.Text = "Cubic Yards of Concrete in a Trapezoidal (Sloped) Wall";
			this._upperPanel.ResumeLayout(false);
			this._lowerPanel.ResumeLayout(false);
			this.ResumeLayout(false);

		}

		// ------------------------------------------ Constructors -------------------------------

		public FormulaTRCNCWALUI()
		{
			// Builds and lays out the controls before ReplaceLanguage runs, so they already exist
			// when it is called.
			InitializeComponent();

			// Convert language...
			ReplaceLanguage();
		}


		// ------------------------------------------ Methods ------------------------------------

		//*************************************************************************
		//
		//	Method:		Initialize
		//
		//	Description:
		//		Initialises this UI from the formula held in the storage passed.
		//
		//	Inputs:
		//		storage - the document holding the formula.
		//
		//	Outputs:
		//		None
		//
		//*************************************************************************
		public void Initialize(ABSymbolTree3Doc storage)
		{
			// This local shadows the field of the same name; the field itself is assigned
			// afterwards from the base class's _formula.
			Ixrerio.Data.ProjCalcFormula.FormulaTRCNCWAL _formulaTRCNCWAL = new Ixrerio.Data.ProjCalcFormula.FormulaTRCNCWAL(storage);

			base.Initialize(_formulaTRCNCWAL);

			// The cast throws InvalidCastException if _formula does not hold a FormulaTRCNCWAL.
			this._formulaTRCNCWAL = (Ixrerio.Data.ProjCalcFormula.FormulaTRCNCWAL)_formula;

			this._inputName.Text = this._formulaTRCNCWAL.Alias;
			// Length goes through the control's text as feet, and SaveFormulaVars parses it back
			// with StringToFeet, so the value round-trips as text rather than as a numeric Value.
			this._inputLength.Text = SysConvert.FeetToString(this._formulaTRCNCWAL.Length);
			this._inputLength.Expression = this._formulaTRCNCWAL.LengthCalc;
			this._inputLength.MaxValue = Ixrerio.Data.ProjCalcFormula.FormulaTRCNCWAL.MAX_LEN;
			this._inputLength.MinValue = Ixrerio.Data.ProjCalcFormula.FormulaTRCNCWAL.MIN_LEN;
			// These settings replace the limits and increments set in InitializeComponent with the
			// formula's own constants.
			this._inputThick.InchesOnly = true;
			this._inputThick.Increment = 2;
			this._inputThick.MaxValue = Ixrerio.Data.ProjCalcFormula.FormulaTRCNCWAL.MAX_THK;
			this._inputThick.MinValue = Ixrerio.Data.ProjCalcFormula.FormulaTRCNCWAL.MIN_THK;
			this._inputThick.Value = this._formulaTRCNCWAL.Thick;
			this._inputTallHeight.Increment = 6;
			this._inputTallHeight.MaxValue = Ixrerio.Data.ProjCalcFormula.FormulaTRCNCWAL.MAX_TALL_HI;
			this._inputTallHeight.MinValue = Ixrerio.Data.ProjCalcFormula.FormulaTRCNCWAL.MIN_TALL_HI;
			this._inputTallHeight.Value = this._formulaTRCNCWAL.TallHeight;
			this._inputShortHeight.Increment = 6;
			this._inputShortHeight.MaxValue = Ixrerio.Data.ProjCalcFormula.FormulaTRCNCWAL.MAX_SHORT_HI;
			this._inputShortHeight.MinValue = Ixrerio.Data.ProjCalcFormula.FormulaTRCNCWAL.MIN_SHORT_HI;
			this._inputShortHeight.Value = this._formulaTRCNCWAL.ShortHeight;
			// Each checked cast throws OverflowException if the source value is outside the int
			// range. Value is assigned here before the limits, unlike the spinners above, where
			// the limits are set first.
			this._inputCount.Value = checked((int)this._formulaTRCNCWAL.Count);
			this._inputCount.MaxValue = checked((int)Ixrerio.Data.ProjCalcFormula.FormulaTRCNCWAL.MAX_CNT);
			this._inputCount.MinValue = checked((int)Ixrerio.Data.ProjCalcFormula.FormulaTRCNCWAL.MIN_CNT);

			// Places the status bar 8 pixels below the lower panel. With the designer layout, the
			// panel's bottom is 264 + 200 = 464, giving a status bar top of 472, and the form ends
			// 40 pixels below the status bar.
			this._statusBar.Top = this._lowerPanel.Bottom + 8;
			this.Height = this._statusBar.Bottom + 40;

			// The array's indices match the LineIndex values chosen by the Enter handlers.
			this._pictureBox.Lines = GetLines();
		}


		/// <summary>
		/// Stores this UI's 'state' in the formula.
		/// </summary>
		protected override void SaveFormulaVars()
		{

			this._formulaTRCNCWAL.Alias = this._inputName.Text;
			// Reverses the FeetToString conversion done in Initialize.
			this._formulaTRCNCWAL.Length = SysConvert.StringToFeet(this._inputLength.Text);
			this._formulaTRCNCWAL.LengthCalc = this._inputLength.Expression;
			this._formulaTRCNCWAL.Thick = this._inputThick.Value;
			this._formulaTRCNCWAL.TallHeight = this._inputTallHeight.Value;
			this._formulaTRCNCWAL.ShortHeight = this._inputShortHeight.Value;
			this._formulaTRCNCWAL.Count = this._inputCount.Value;
		}


		/// <summary>
		/// Validates if the state of the UI is appropriate to the underlying expert.
		/// </summary>
		protected override bool ValidateXpert()
		{
			// Checks run in tab order and stop at the first failure.
			if (!ValidateName(_inputName, true))
				return false;
			if (!ValidateCalc(_inputLength, true))
				return false;
			if (!ValidateSpinner(_inputThick, true))
				return false;
			if (!ValidateSpinner(_inputTallHeight, true))
				return false;
			if (!ValidateSpinner(_inputShortHeight, true))
				return false;
			if (!ValidateCount(_inputCount, true))
				return false;

			// Equal heights pass. If the short end is higher, for example short 5 and tall 3, the
			// notice is shown, the values are swapped to short 3 and tall 5, and false is
			// returned. The user must then confirm again, and the swapped values then pass this
			// check.
			if (_inputShortHeight.Value > _inputTallHeight.Value)
			{
				
				ShowNoticeMessageBox(RS.PROJCALCFORMULA_UI_TRCNCWAL_DIM_ERROR);

				double tempValue = _inputShortHeight.Value;

				_inputShortHeight.Value = _inputTallHeight.Value;

				_inputTallHeight.Value = tempValue;

				return false;
			}

			return true;
		}


		/// <summary>
		/// Gets the line data for pictures...
		/// </summary>
		LineData[] GetLines()
		{
			// Index 0 is length, 1 is thickness, 2 is tall height and 3 is short height, matching
			// the Enter handlers below.
			LineData[] lines = new LineData[4];

			lines[0] = new LineData(new Point(143, 191), new Point(277, 131), new Point(278, 70), new Point(278, 136), new Point(142, 174), new Point(142, 196));
			lines[1] = new LineData(new Point(129, 191), new Point(141, 192), new Point(128, 173), new Point(128, 195), new Point(142, 174), new Point(142, 196));
			lines[2] = new LineData(new Point(109, 58), new Point(109, 167), new Point(105, 57), new Point(123, 57), new Point(105, 168), new Point(123, 168));
			lines[3] = new LineData(new Point(300, 16), new Point(300, 63), new Point(283, 15), new Point(304, 15), new Point(283, 64), new Point(304, 64));
 
			return lines;
		}

		//*********************************************************************
		//	Event Handlers													   *
		//*********************************************************************

		private void _input_Leave(object sender, System.EventArgs e)
		{
			this._statusBar.Text = "";

			// -1 matches none of the indices 0 to 3 built by GetLines.
			this._pictureBox.LineIndex = -1;
		}

		/// <summary>
		/// Leaves LineIndex alone; the Leave of the previous control has already set it to -1.
		/// </summary>
		private void _inputName_Enter(object sender, System.EventArgs e)
		{
			this._statusBar.Text = RS.PROJCALCFORMULA_UI_NAME;
		}

		private void _inputLength_Enter(object sender, System.EventArgs e)
		{
			this._statusBar.Text = RS.PROJCALCFORMULA_UI_TRCNCWAL_LENGTH;

			this._pictureBox.LineIndex = 0;
		}

		private void _inputThick_Enter(object sender, System.EventArgs e)
		{
			this._statusBar.Text = RS.PROJCALCFORMULA_UI_TRCNCWAL_THICK;

			this._pictureBox.LineIndex = 1;
		}

		private void _inputTallHeight_Enter(object sender, System.EventArgs e)
		{
			this._statusBar.Text = RS.PROJCALCFORMULA_UI_TRCNCWAL_TALL_HEIGHT;

			this._pictureBox.LineIndex = 2;
		}

		private void _inputShortHeight_Enter(object sender, System.EventArgs e)
		{
			this._statusBar.Text = RS.PROJCALCFORMULA_UI_TRCNCWAL_SHORT_HEIGHT;

			this._pictureBox.LineIndex = 3;
		}

		/// <summary>
		/// As with the name field, no picture line is selected for the segment count.
		/// </summary>
		private void _inputCount_Enter(object sender, System.EventArgs e)
		{
			this._statusBar.Text = RS.PROJCALCFORMULA_UI_TRCNCWAL_COUNT;
		}
	}
}
