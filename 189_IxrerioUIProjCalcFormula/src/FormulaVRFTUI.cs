/*
 * Shows and edits one saved roof formula in a Windows Forms dialog titled "Board Feet in a Vaulted
 * Ceiling Tie-in Roof". Initialize builds the formula object from storage, hands it to the base
 * class and copies its values and limits into the spinners and drop-downs. SaveFormulaVars writes
 * the controls back into that object, and ValidateXpert checks the inputs one at a time. Each
 * Enter handler puts help text in the status bar and picks a guide line in the picture, and the
 * shared Leave handler clears both again.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Resources;
using System.Windows.Forms;
using Ixrerio.UI.ProjCalcFormulaBase;
using Core.UI;
using Core.Sys;

namespace Ixrerio.UI.ProjCalcFormula
{
	public class FormulaVRFTUI : BaseFormulaUI
	{
		///////////////////////////////////////////////////////////////////////////
		// MEMBER VARIABLES
		///////////////////////////////////////////////////////////////////////////

		private Ixrerio.Data.ProjCalcFormula.FormulaVRFT _formulaVRFT;
		/// <summary>
		/// Shared inch labels, used to fill both drop-downs; the stored value is looked up against
		/// this whole list, not only the subset shown.
		/// </summary>
		private static string[] LIST_ITEMS = { "0\"", "4\"", "6\"", "8\"", "10\"", "12\"", "16\"", "19.2\"", "24\"" };
		/// <summary>
		/// Rafter widths offered are the first six labels, 0" through 12".
		/// </summary>
		private string[] _rafterWidthList = { LIST_ITEMS[0], LIST_ITEMS[1], LIST_ITEMS[2], LIST_ITEMS[3], LIST_ITEMS[4], LIST_ITEMS[5] };
		/// <summary>
		/// Rafter centers offered are 0", 12", 16", 19.2" and 24".
		/// </summary>
		private string[] _rafterCenterList = { LIST_ITEMS[0], LIST_ITEMS[5], LIST_ITEMS[6], LIST_ITEMS[7], LIST_ITEMS[8] };

		private Label label1;
		private Label label2;
		private Label label4;
		private Label label5;
		private Label label6;
		private TextBox _inputName;
		private CountSpinner _inputCount;
		private Label label7;
		private FeetInchesSpinner _inputRise;
		private ComboBox _inputRafterCenter;
		private FeetInchesSpinner _inputRoofWidth;
		private ComboBox _inputRafterWidth;
		private Label label9;
		private FeetInchesSpinner _inputFasciaLength;
		private Label label10;
		private CountSpinner _inputSlope;
		private IContainer components;


		///////////////////////////////////////////////////////////////////////////
		// PUBLIC METHODS
		///////////////////////////////////////////////////////////////////////////

		public FormulaVRFTUI()
		{
			InitializeComponent();
			ReplaceLanguage();
		}

		/// <summary>
		/// Must run after construction and before SaveFormulaVars, which dereferences _formulaVRFT
		/// and would throw while that field is still null.
		/// </summary>
		public void Initialize(Core.Sys.ABSymbolTree3Doc storage)
		{
			Ixrerio.Data.ProjCalcFormula.FormulaVRFT formula = new Ixrerio.Data.ProjCalcFormula.FormulaVRFT(storage);
			base.Initialize(formula);
			// Reads the object back through the base's _formula field, so this cast only works
			// while that field holds the FormulaVRFT passed in just above.
			_formulaVRFT = (Ixrerio.Data.ProjCalcFormula.FormulaVRFT)_formula;

			_inputName.Text = _formulaVRFT.Alias;

			_inputRoofWidth.Increment = 6;
			_inputRoofWidth.Value = _formulaVRFT.RoofWidth;
			_inputRoofWidth.MaxValue = Ixrerio.Data.ProjCalcFormula.FormulaVRFT.MAX_ROOF_WID;
			_inputRoofWidth.MinValue = Ixrerio.Data.ProjCalcFormula.FormulaVRFT.MIN_ROOF_WID;

			_inputFasciaLength.Increment = 6;
			_inputFasciaLength.Value= _formulaVRFT.FasciaLength;
			_inputFasciaLength.MaxValue = Ixrerio.Data.ProjCalcFormula.FormulaVRFT.MAX_FASCIA_LEN;
			_inputFasciaLength.MinValue = Ixrerio.Data.ProjCalcFormula.FormulaVRFT.MIN_FASCIA_LEN;

			_inputRise.Increment = 2;
			_inputRise.MaxValue = Ixrerio.Data.ProjCalcFormula.FormulaVRFT.MAX_RISE;
			_inputRise.MinValue = Ixrerio.Data.ProjCalcFormula.FormulaVRFT.MIN_RISE;
			_inputRise.Value = _formulaVRFT.Rise;

			_inputRafterWidth.Items.AddRange(_rafterWidthList);
			_inputRafterWidth.SelectedItem = GetStringFromDouble(_formulaVRFT.RafterWidth, LIST_ITEMS);

			_inputRafterCenter.Items.AddRange(_rafterCenterList);
			_inputRafterCenter.SelectedItem = GetStringFromDouble(_formulaVRFT.RafterCenter, LIST_ITEMS);

			// Overrides the designer's ZeroAllowed = false, so zero doubled rafters is accepted
			// here.
			_inputCount.ZeroAllowed = true;
			// The int cast drops any fractional part of the stored count.
			_inputCount.Value = (int)_formulaVRFT.Count;
			_inputCount.MinValue = (int)Ixrerio.Data.ProjCalcFormula.FormulaVRFT.MIN_CNT;
			_inputCount.MaxValue = (int)Ixrerio.Data.ProjCalcFormula.FormulaVRFT.MAX_CNT; 

			_inputSlope.Value = (int)_formulaVRFT.Slope;
			_inputSlope.MinValue = (int)Ixrerio.Data.ProjCalcFormula.FormulaVRFT.MIN_SLOPE;
			_inputSlope.MaxValue = (int)Ixrerio.Data.ProjCalcFormula.FormulaVRFT.MAX_SLOPE; 

			// position the statusbar and determine the minimum height of the form.
			_statusBar.Top = _lowerPanel.Bottom + 8;
			// With the designer layout the lower panel ends at 264 + 168 = 432, so the status bar
			// sits at 440 and the form grows 40 pixels past its bottom.
			this.Height = _statusBar.Bottom + 40;

			// The order of these lines must match the LineIndex numbers set in the Enter handlers.
			_pictureBox.Lines = this.GetLines();
		}

		/// <summary>
		/// Each drop-down needs a selection here, because a null SelectedItem would make ToString
		/// throw.
		/// </summary>
		protected override void SaveFormulaVars()
		{
			_formulaVRFT.Alias = _inputName.Text;

			_formulaVRFT.RoofWidth = (double)_inputRoofWidth.Value;
			_formulaVRFT.FasciaLength = (double)_inputFasciaLength.Value;
			_formulaVRFT.Rise = (double)_inputRise.Value;
			_formulaVRFT.RafterWidth = SysConvert.StringToFeet(_inputRafterWidth.SelectedItem.ToString());
			_formulaVRFT.RafterCenter = SysConvert.StringToFeet(_inputRafterCenter.SelectedItem.ToString());
			_formulaVRFT.Count = _inputCount.Value;
			_formulaVRFT.Slope = _inputSlope.Value;
		}

		/// <summary>
		/// Checks run in tab order and stop at the first input that fails.
		/// </summary>
		protected override bool ValidateXpert()
		{
			// make sure the name is not blank
			if (!ValidateName(_inputName, true))
				return false;

            if (!ValidateSpinner(_inputRoofWidth, true))
                return false;

            if (!ValidateSpinner(_inputFasciaLength, true))
                return false;

            if (!ValidateSpinner(_inputRise, true))
                return false;

			if (!ValidateDropDown(_inputRafterWidth, true))
				return false;
			
			if (!ValidateDropDown(_inputRafterCenter, true))
				return false;
			
			if (!ValidateCount(_inputCount, true))
				return false;
			
			// Slope uses a CountSpinner, so it goes through the count check and not the spinner
			// check.
			if (!ValidateCount(_inputSlope, true))
				return false;

			return true;
		}


		///////////////////////////////////////////////////////////////////////////
		// PRIVATE METHODS
		///////////////////////////////////////////////////////////////////////////

		private void InitializeComponent()
		{
			this.components = new Container();
			ResourceManager resources = new ResourceManager(typeof(FormulaVRFTUI));
			this._inputName = new TextBox();
			this.label1 = new Label();
			this.label2 = new Label();
			this.label4 = new Label();
			this.label5 = new Label();
			this._inputCount = new CountSpinner(this.components);
			this.label6 = new Label();
			this._inputRoofWidth = new FeetInchesSpinner();
			this._inputRafterWidth = new ComboBox();
			this.label7 = new Label();
			this._inputRise = new FeetInchesSpinner();
			this._inputRafterCenter = new ComboBox();
			this.label9 = new Label();
			this._inputFasciaLength = new FeetInchesSpinner();
			this.label10 = new Label();
			this._inputSlope = new CountSpinner(this.components);
			this._upperPanel.SuspendLayout();
			this._lowerPanel.SuspendLayout();
			this.SuspendLayout();
			// 
			// _upperPanel
			// 
			this._upperPanel.Location = new Point(12, 8);
			this._upperPanel.Name = "_upperPanel";
			this._upperPanel.TabIndex = 1;
			// 
			// _lowerPanel
			// 
			this._lowerPanel.Controls.Add(this._inputSlope);
			this._lowerPanel.Controls.Add(this.label10);
			this._lowerPanel.Controls.Add(this._inputFasciaLength);
			this._lowerPanel.Controls.Add(this.label9);
			this._lowerPanel.Controls.Add(this._inputRafterCenter);
			this._lowerPanel.Controls.Add(this._inputRise);
			this._lowerPanel.Controls.Add(this.label7);
			this._lowerPanel.Controls.Add(this._inputRafterWidth);
			this._lowerPanel.Controls.Add(this._inputRoofWidth);
			this._lowerPanel.Controls.Add(this._inputName);
			this._lowerPanel.Controls.Add(this.label6);
			this._lowerPanel.Controls.Add(this._inputCount);
			this._lowerPanel.Controls.Add(this.label5);
			this._lowerPanel.Controls.Add(this.label4);
			this._lowerPanel.Controls.Add(this.label2);
			this._lowerPanel.Controls.Add(this.label1);
			this._lowerPanel.Location = new Point(12, 264);
			this._lowerPanel.Name = "_lowerPanel";
			this._lowerPanel.Size = new Size(512, 168);
			this._lowerPanel.TabIndex = 0;
			// 
			// _pictureBox
			// 
			this._pictureBox.Image = (Image)resources.GetObject("_pictureBox.Image");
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
			this._statusBar.Location = new Point(12, 440);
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
			this._inputName.Location = new Point(195, 10);
			this._inputName.Name = "_inputName";
			this._inputName.Size = new Size(120, 20);
			this._inputName.TabIndex = 0;
			this._inputName.Text = "";
			this._inputName.Leave += new EventHandler(this._input_Leave);
			this._inputName.Enter += new EventHandler(this._inputName_Enter);
			// 
			// label1
			// 
			this.label1.FlatStyle = FlatStyle.System;
			this.label1.Location = new Point(142, 10);
			this.label1.Name = "label1";
			this.label1.Size = new Size(50, 20);
			this.label1.TabIndex = 1;
			this.label1.Text = "Name:";
			this.label1.TextAlign = ContentAlignment.MiddleRight;
			// 
			// label2
			// 
			this.label2.FlatStyle = FlatStyle.System;
			this.label2.Location = new Point(206, 43);
			this.label2.Name = "label2";
			this.label2.Size = new Size(100, 20);
			this.label2.TabIndex = 3;
			this.label2.Text = "Fascia Length:";
			this.label2.TextAlign = ContentAlignment.MiddleRight;
			// 
			// label4
			// 
			this.label4.FlatStyle = FlatStyle.System;
			this.label4.Location = new Point(12, 43);
			this.label4.Name = "label4";
			this.label4.Size = new Size(104, 20);
			this.label4.TabIndex = 7;
			this.label4.Text = "Roof Width:";
			this.label4.TextAlign = ContentAlignment.MiddleRight;
			// 
			// label5
			// 
			this.label5.FlatStyle = FlatStyle.System;
			this.label5.Location = new Point(228, 105);
			this.label5.Name = "label5";
			this.label5.Size = new Size(78, 20);
			this.label5.TabIndex = 8;
			this.label5.Text = "Slope:";
			this.label5.TextAlign = ContentAlignment.MiddleRight;
			// 
			// _inputCount
			// 
			this._inputCount.Increment = 1;
			this._inputCount.Location = new Point(310, 135);
			this._inputCount.Name = "_inputCount";
			this._inputCount.ShowZero = true;
			this._inputCount.Size = new Size(82, 23);
			this._inputCount.TabIndex = 7;
			this._inputCount.ZeroAllowed = false;
			this._inputCount.Enter += new EventHandler(this._inputCount_Enter);
			this._inputCount.Leave += new EventHandler(this._input_Leave);
			// 
			// label6
			// 
			this.label6.FlatStyle = FlatStyle.System;
			this.label6.Location = new Point(10, 102);
			this.label6.Name = "label6";
			this.label6.Size = new Size(106, 20);
			this.label6.TabIndex = 10;
			this.label6.Text = "Rafter Centers:";
			this.label6.TextAlign = ContentAlignment.MiddleRight;
			// 
			// _inputRoofWidth
			// 
			this._inputRoofWidth.InchesOnly = false;
			this._inputRoofWidth.Location = new Point(119, 42);
			this._inputRoofWidth.MaxLength = 10;
			this._inputRoofWidth.MaxValue = 999;
			this._inputRoofWidth.MinValue = 0;
			this._inputRoofWidth.Name = "_inputRoofWidth";
			this._inputRoofWidth.ResolveToInchesIfTextIsAmbiguous = false;
			this._inputRoofWidth.Size = new Size(82, 23);
			this._inputRoofWidth.TabIndex = 1;
			this._inputRoofWidth.Value = 0.25;
			this._inputRoofWidth.ZeroAllowed = false;
			this._inputRoofWidth.Enter += new EventHandler(this._inputRoofWidth_Enter);
			this._inputRoofWidth.Leave += new EventHandler(this._input_Leave);
			// 
			// _inputRafterWidth
			// 
			this._inputRafterWidth.DropDownStyle = ComboBoxStyle.DropDownList;
			this._inputRafterWidth.Location = new Point(119, 73);
			this._inputRafterWidth.Name = "_inputRafterWidth";
			this._inputRafterWidth.Size = new Size(82, 21);
			this._inputRafterWidth.TabIndex = 2;
			this._inputRafterWidth.Leave += new EventHandler(this._input_Leave);
			this._inputRafterWidth.Enter += new EventHandler(this._inputRafterWidth_Enter);
			// 
			// label7
			// 
			this.label7.FlatStyle = FlatStyle.System;
			this.label7.Location = new Point(190, 136);
			this.label7.Name = "label7";
			this.label7.Size = new Size(116, 20);
			this.label7.TabIndex = 11;
			this.label7.Text = "Doubled Rafters:";
			this.label7.TextAlign = ContentAlignment.MiddleRight;
			// 
			// _inputRise
			// 
			this._inputRise.InchesOnly = false;
			this._inputRise.Increment = 2;
			this._inputRise.Location = new Point(310, 73);
			this._inputRise.MaxLength = 10;
			this._inputRise.MaxValue = 100;
			this._inputRise.MinValue = 0;
			this._inputRise.Name = "_inputRise";
			this._inputRise.ResolveToInchesIfTextIsAmbiguous = false;
			this._inputRise.Size = new Size(82, 23);
			this._inputRise.TabIndex = 5;
			this._inputRise.Value = 2;
			this._inputRise.ZeroAllowed = false;
			this._inputRise.Enter += new EventHandler(this._inputRise_Enter);
			this._inputRise.Leave += new EventHandler(this._input_Leave);
			// 
			// _inputRafterCenter
			// 
			this._inputRafterCenter.DropDownStyle = ComboBoxStyle.DropDownList;
			this._inputRafterCenter.Location = new Point(119, 102);
			this._inputRafterCenter.Name = "_inputRafterCenter";
			this._inputRafterCenter.Size = new Size(82, 21);
			this._inputRafterCenter.TabIndex = 3;
			this._inputRafterCenter.Leave += new EventHandler(this._input_Leave);
			this._inputRafterCenter.Enter += new EventHandler(this._inputRafterCenter_Enter);
			// 
			// label9
			// 
			this.label9.FlatStyle = FlatStyle.System;
			this.label9.Location = new Point(226, 74);
			this.label9.Name = "label9";
			this.label9.Size = new Size(80, 20);
			this.label9.TabIndex = 15;
			this.label9.Text = "Rise:";
			this.label9.TextAlign = ContentAlignment.MiddleRight;
			// 
			// _inputFasciaLength
			// 
			this._inputFasciaLength.InchesOnly = false;
			this._inputFasciaLength.Location = new Point(310, 42);
			this._inputFasciaLength.MaxLength = 10;
			this._inputFasciaLength.MaxValue = 100;
			this._inputFasciaLength.MinValue = 0;
			this._inputFasciaLength.Name = "_inputFasciaLength";
			this._inputFasciaLength.ResolveToInchesIfTextIsAmbiguous = false;
			this._inputFasciaLength.Size = new Size(82, 23);
			this._inputFasciaLength.TabIndex = 4;
			this._inputFasciaLength.Value = 2;
			this._inputFasciaLength.ZeroAllowed = false;
			this._inputFasciaLength.Enter += new EventHandler(this._inputFasciaLength_Enter);
			this._inputFasciaLength.Leave += new EventHandler(this._input_Leave);
			// 
			// label10
			// 
			this.label10.FlatStyle = FlatStyle.System;
			this.label10.Location = new Point(12, 73);
			this.label10.Name = "label10";
			this.label10.Size = new Size(104, 20);
			this.label10.TabIndex = 17;
			this.label10.Text = "Rafter Width:";
			this.label10.TextAlign = ContentAlignment.MiddleRight;
			// 
			// _inputSlope
			// 
			this._inputSlope.Increment = 1;
			this._inputSlope.Location = new Point(310, 104);
			this._inputSlope.Name = "_inputSlope";
			this._inputSlope.ShowZero = true;
			this._inputSlope.Size = new Size(82, 23);
			this._inputSlope.TabIndex = 6;
			this._inputSlope.ZeroAllowed = false;
			this._inputSlope.Enter += new EventHandler(this._inputSlope_Enter);
			this._inputSlope.Leave += new EventHandler(this._input_Leave);
			// 
			// FormulaVRFTUI
			// 
			this.AutoScaleBaseSize = new Size(5, 13);
			this.ClientSize = new Size(536, 487);
			this.Name = "FormulaVRFTUI";
			this.Text = "Board Feet in a Vaulted Ceiling Tie-in Roof";
			this.Leave += new EventHandler(this._input_Leave);
			this._upperPanel.ResumeLayout(false);
			this._lowerPanel.ResumeLayout(false);
			this.ResumeLayout(false);
		}

		/// <summary>
		/// Builds five entries of fixed pixel points that belong to the bundled picture and will no
		/// longer line up if that image changes size.
		/// </summary>
		private LineData[] GetLines()
		{
			// returns an array of lines based on the size of the picture.
			LineData[] lines = new LineData[5];

			// This entry leaves its last two points at the default (0,0).
			lines[0] = new LineData(new Point(252,192),new Point(23,151),new Point(253,180), new Point(253,196),new Point(),new Point());
			lines[1] = new LineData(new Point(345,173),new Point(254,192),new Point(253,180), new Point(253,196),new Point(346,161),new Point(346,177));
			lines[2] = new LineData(new Point(12,64),new Point(12,121),new Point(8,62), new Point(64,72),new Point(8,122),new Point(250,165));
			lines[3] = new LineData(new Point(247,35),new Point(243,42),new Point(243,32), new Point(266,43),new Point(239,41),new Point(267,55));
			lines[4] = new LineData(new Point( 73,54),new Point(121,47),new Point(122,43), new Point(122,60),new Point( 72,50),new Point(72,67));
			return lines;
		}

		/// <summary>
		/// Every input and the form itself share this handler; it resets LineIndex to -1, a value
		/// that none of the Enter handlers use.
		/// </summary>
		private void _input_Leave(object sender, EventArgs e)
		{
			_statusBar.Text = "";
			_pictureBox.LineIndex = -1;
		}

		private void _inputName_Enter(object sender, EventArgs e)
		{
			_statusBar.Text = Ixrerio.Data.Res.RS.PROJCALCFORMULA_UI_NAME;
		}

		private void _inputRoofWidth_Enter(object sender, EventArgs e)
		{
			_statusBar.Text = Ixrerio.Data.Res.RS.PROJCALCFORMULA_UI_VRFT_WIDTH;
			// Index 0 in GetLines is the roof width line.
			_pictureBox.LineIndex = 0;
		}

		private void _inputFasciaLength_Enter(object sender, EventArgs e)
		{
			_statusBar.Text = Ixrerio.Data.Res.RS.PROJCALCFORMULA_UI_VRFT_LENGTH;
			_pictureBox.LineIndex = 1;
		}

		private void _inputRise_Enter(object sender, EventArgs e)
		{
			_statusBar.Text = Ixrerio.Data.Res.RS.PROJCALCFORMULA_UI_VRFT_RISE;
			_pictureBox.LineIndex = 2;
		}

		private void _inputRafterWidth_Enter(object sender, EventArgs e)
		{
			_statusBar.Text = Ixrerio.Data.Res.RS.PROJCALCFORMULA_UI_VRFT_RAFTER_WIDTH;
			_pictureBox.LineIndex = 3;
		}

		private void _inputRafterCenter_Enter(object sender, EventArgs e)
		{
			_statusBar.Text = Ixrerio.Data.Res.RS.PROJCALCFORMULA_UI_VRFT_RAFTER_CENTER;
			_pictureBox.LineIndex = 4; 
		}

		/// <summary>
		/// Count and slope set no LineIndex, so after the Leave reset the picture stays at -1.
		/// </summary>
		private void _inputCount_Enter(object sender, EventArgs e)
		{
			_statusBar.Text = Ixrerio.Data.Res.RS.PROJCALCFORMULA_UI_VRFT_COUNT;
		}

		private void _inputSlope_Enter(object sender, EventArgs e)
		{
			_statusBar.Text = Ixrerio.Data.Res.RS.PROJCALCFORMULA_UI_VRFT_SLOPE;
		}
	}
}
