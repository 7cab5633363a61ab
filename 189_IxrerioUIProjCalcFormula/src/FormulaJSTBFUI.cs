/*
 * Edits the joist-system board-feet formula: Initialize wraps the storage object in a
 * FormulaJSTBF, fills the name box, two calc pop-ups, two drop-downs and a spinner from it, and
 * sizes the form. ValidateXpert checks the inputs and SaveFormulaVars writes them back to the
 * formula object. Both overrides use _formulaJSTBF, which is set only in Initialize, so Initialize
 * must run first. Enter handlers put a hint in the status bar and, for length and width, highlight
 * a picture line; every Leave clears both.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

using Ixrerio.UI.ProjCalcFormulaBase;

using Core.Sys;
using Ixrerio.Data.ProjCalcFormula;
using Ixrerio.Data.Res;
using Core.UI;

namespace Ixrerio.UI.ProjCalcFormula
{
	public class FormulaJSTBFUI : BaseFormulaUI
	{
		/// <summary>
		/// Inch texts shared by both drop-downs; stored joist values are also turned back into one
		/// of these strings when a drop-down is filled.
		/// </summary>
		private static String[] LIST_ITEMS = {
												 "0\"",
												 "4\"",
												 "6\"",
												 "8\"",
												 "10\"",
												 "12\"",
												 "16\"",
												 "19.2\"",
												 "24\""
												 };

		/// <summary>
		/// The base _formula cast to its concrete type, so its typed properties can be used without
		/// a cast each time.
		/// </summary>
		private FormulaJSTBF _formulaJSTBF;
		private System.Windows.Forms.Label label1;
		private System.Windows.Forms.Label label2;
		private System.Windows.Forms.TextBox _inputName;
		private CountSpinner _inputCount;
		private System.Windows.Forms.Label label7;
		private System.Windows.Forms.ComboBox _inputJoistCenter;
		private System.Windows.Forms.Label label8;
		private CalcPopUp _inputLength;
		private System.Windows.Forms.ComboBox _inputJoistWidth;
		private CalcPopUp _inputWidth;
		private System.Windows.Forms.Label label3;
		private System.Windows.Forms.Label label4;
		/// <summary> 
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.IContainer components = null;

		public FormulaJSTBFUI()
		{
			InitializeComponent();

			ReplaceLanguage();
		}

		#region Windows Form Designer generated code

		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(FormulaJSTBFUI));
			this._inputName = new System.Windows.Forms.TextBox();
			this.label1 = new System.Windows.Forms.Label();
			this.label2 = new System.Windows.Forms.Label();
			this._inputCount = new Ixrerio.UI.ProjCalcFormulaBase.CountSpinner(this.components);
			this._inputLength = new Ixrerio.UI.ProjCalcFormulaBase.CalcPopUp();
			this.label7 = new System.Windows.Forms.Label();
			this._inputJoistWidth = new System.Windows.Forms.ComboBox();
			this._inputJoistCenter = new System.Windows.Forms.ComboBox();
			this.label8 = new System.Windows.Forms.Label();
			this._inputWidth = new Ixrerio.UI.ProjCalcFormulaBase.CalcPopUp();
			this.label3 = new System.Windows.Forms.Label();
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
			this._lowerPanel.Controls.Add(this.label3);
			this._lowerPanel.Controls.Add(this._inputWidth);
			this._lowerPanel.Controls.Add(this.label8);
			this._lowerPanel.Controls.Add(this._inputJoistCenter);
			this._lowerPanel.Controls.Add(this._inputJoistWidth);
			this._lowerPanel.Controls.Add(this.label7);
			this._lowerPanel.Controls.Add(this._inputLength);
			this._lowerPanel.Controls.Add(this._inputName);
			this._lowerPanel.Controls.Add(this._inputCount);
			this._lowerPanel.Controls.Add(this.label2);
			this._lowerPanel.Controls.Add(this.label1);
			this._lowerPanel.Location = new System.Drawing.Point(12, 264);
			this._lowerPanel.Name = "_lowerPanel";
			this._lowerPanel.Size = new System.Drawing.Size(512, 128);
			this._lowerPanel.TabIndex = 0;
			// 
			// _pictureBox
			// 
			((System.Windows.Forms.PictureBox)(this._pictureBox)).Image = ((System.Drawing.Image)(resources.GetObject("_pictureBox.Image")));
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
			this._statusBar.Location = new System.Drawing.Point(12, 400);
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
			this._inputName.Location = new System.Drawing.Point(186, 12);
			this._inputName.Name = "_inputName";
			this._inputName.Size = new System.Drawing.Size(139, 20);
			this._inputName.TabIndex = 0;
			this._inputName.Text = "";
			this._inputName.Leave += new System.EventHandler(this._input_Leave);
			this._inputName.Enter += new System.EventHandler(this._inputName_Enter);
			// 
			// label1
			// 
			this.label1.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.label1.Location = new System.Drawing.Point(142, 12);
			this.label1.Name = "label1";
			this.label1.Size = new System.Drawing.Size(40, 20);
			this.label1.TabIndex = 1;
			this.label1.Text = "Name:";
			this.label1.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			// 
			// label2
			// 
			this.label2.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.label2.Location = new System.Drawing.Point(18, 40);
			this.label2.Name = "label2";
			this.label2.Size = new System.Drawing.Size(104, 20);
			this.label2.TabIndex = 3;
			this.label2.Text = "System Length:";
			this.label2.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			// 
			// _inputCount
			// 
			this._inputCount.Increment = 1;
			((System.Windows.Forms.Control)(this._inputCount)).Location = new System.Drawing.Point(308, 92);
			((System.Windows.Forms.Control)(this._inputCount)).Name = "_inputCount";
			this._inputCount.ShowZero = true;
			((System.Windows.Forms.Control)(this._inputCount)).Size = new System.Drawing.Size(78, 23);
			((System.Windows.Forms.Control)(this._inputCount)).TabIndex = 5;
			this._inputCount.ZeroAllowed = false;
			this._inputCount.Enter += new System.EventHandler(this._inputCount_Enter);
			this._inputCount.Leave += new System.EventHandler(this._input_Leave);
			// 
			// _inputLength
			// 
			this._inputLength.Expression = "";
			((System.Windows.Forms.Control)(this._inputLength)).Location = new System.Drawing.Point(125, 40);
			this._inputLength.MaxValue = 1.7976931348623157E+308;
			this._inputLength.MinValue = 0;
			((System.Windows.Forms.Control)(this._inputLength)).Name = "_inputLength";
			((System.Windows.Forms.Control)(this._inputLength)).Size = new System.Drawing.Size(78, 20);
			((System.Windows.Forms.Control)(this._inputLength)).TabIndex = 1;
			this._inputLength.ZeroAllowed = false;
			this._inputLength.Enter += new System.EventHandler(this._inputLength_Enter);
			this._inputLength.Leave += new System.EventHandler(this._input_Leave);
			// 
			// label7
			// 
			this.label7.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.label7.Location = new System.Drawing.Point(208, 40);
			this.label7.Name = "label7";
			this.label7.Size = new System.Drawing.Size(96, 20);
			this.label7.TabIndex = 11;
			this.label7.Text = "Joist Width:";
			this.label7.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			// 
			// _inputJoistWidth
			// 
			this._inputJoistWidth.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this._inputJoistWidth.Location = new System.Drawing.Point(308, 40);
			this._inputJoistWidth.Name = "_inputJoistWidth";
			this._inputJoistWidth.Size = new System.Drawing.Size(78, 21);
			this._inputJoistWidth.TabIndex = 3;
			this._inputJoistWidth.Leave += new System.EventHandler(this._input_Leave);
			this._inputJoistWidth.Enter += new System.EventHandler(this._inputJoistWidth_Enter);
			// 
			// _inputJoistCenter
			// 
			this._inputJoistCenter.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this._inputJoistCenter.Location = new System.Drawing.Point(308, 66);
			this._inputJoistCenter.Name = "_inputJoistCenter";
			this._inputJoistCenter.Size = new System.Drawing.Size(78, 21);
			this._inputJoistCenter.TabIndex = 4;
			this._inputJoistCenter.Leave += new System.EventHandler(this._input_Leave);
			this._inputJoistCenter.Enter += new System.EventHandler(this._inputJoistCenter_Enter);
			// 
			// label8
			// 
			this.label8.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.label8.Location = new System.Drawing.Point(208, 93);
			this.label8.Name = "label8";
			this.label8.Size = new System.Drawing.Size(96, 20);
			this.label8.TabIndex = 14;
			this.label8.Text = "Spans:";
			this.label8.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			// 
			// _inputWidth
			// 
			this._inputWidth.Expression = "";
			((System.Windows.Forms.Control)(this._inputWidth)).Location = new System.Drawing.Point(125, 66);
			this._inputWidth.MaxValue = 1.7976931348623157E+308;
			this._inputWidth.MinValue = 0;
			((System.Windows.Forms.Control)(this._inputWidth)).Name = "_inputWidth";
			((System.Windows.Forms.Control)(this._inputWidth)).Size = new System.Drawing.Size(78, 20);
			((System.Windows.Forms.Control)(this._inputWidth)).TabIndex = 2;
			this._inputWidth.ZeroAllowed = false;
			this._inputWidth.Enter += new System.EventHandler(this._inputWidth_Enter);
			this._inputWidth.Leave += new System.EventHandler(this._input_Leave);
			// 
			// label3
			// 
			this.label3.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.label3.Location = new System.Drawing.Point(208, 66);
			this.label3.Name = "label3";
			this.label3.Size = new System.Drawing.Size(96, 20);
			this.label3.TabIndex = 16;
			this.label3.Text = "Joist Centers:";
			this.label3.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			// 
			// label4
			// 
			this.label4.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.label4.Location = new System.Drawing.Point(18, 66);
			this.label4.Name = "label4";
			this.label4.Size = new System.Drawing.Size(104, 20);
			this.label4.TabIndex = 17;
			this.label4.Text = "System Width:";
			this.label4.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			// 
			// FormulaJSTBFUI
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.ClientSize = new System.Drawing.Size(536, 447);
			this.Name = "FormulaJSTBFUI";
			this.Text = "Board Feet in a Joist System";
			this.Leave += new System.EventHandler(this._input_Leave);
			this._upperPanel.ResumeLayout(false);
			this._lowerPanel.ResumeLayout(false);
			this.ResumeLayout(false);

		}

		#endregion
		public void Initialize(ABSymbolTree3Doc    storage)
		{
			// The base Initialize is expected to store this object in _formula, which is read back
			// and cast on the next line.
			Initialize(new FormulaJSTBF(storage));
			_formulaJSTBF = (FormulaJSTBF)_formula;

			//initialize user input
			_inputName.Text = _formulaJSTBF.Alias;

			_inputLength.Text = SysConvert.FeetToString(_formulaJSTBF.Length);
			_inputLength.Expression = _formulaJSTBF.LengthCalc;
			_inputLength.MaxValue = FormulaJSTBF.MAX_LEN;
			_inputLength.MinValue = FormulaJSTBF.MIN_LEN;

			_inputWidth.Text = SysConvert.FeetToString(_formulaJSTBF.Width);
			_inputWidth.Expression = _formulaJSTBF.WidthCalc;
			_inputWidth.MaxValue = FormulaJSTBF.MAX_WID;
			_inputWidth.MinValue = FormulaJSTBF.MIN_WID;

			//initialize combox boxes
			_inputJoistWidth.Items.AddRange(_widthList);
			// The lookup searches the full LIST_ITEMS, but the drop-down holds only _widthList, so
			// the matched string must also be one of those six entries.
			_inputJoistWidth.SelectedItem = GetStringFromDouble( _formulaJSTBF.JoistWidth, LIST_ITEMS );

			_inputJoistCenter.Items.AddRange(_centerList);
			_inputJoistCenter.SelectedItem = GetStringFromDouble( _formulaJSTBF.JoistCenter, LIST_ITEMS );

			//initialize counting spinner
			_inputCount.Value = (int)_formulaJSTBF.Count;
			_inputCount.MinValue = (int)FormulaJSTBF.MIN_CNT;
			_inputCount.MaxValue = (int)FormulaJSTBF.MAX_CNT;

			//resize the tool according to it components
			_statusBar.Top = _lowerPanel.Bottom + 8;
			// With the designer layout the lower panel ends at 264 + 128 = 392, so the status bar
			// moves to 400 and the form is 40 px taller than the status bar's bottom.
			Height = _statusBar.Bottom + 40;

			//_pictureBox
			_pictureBox.Lines = GetLines();
			_pictureBox.Strings = GetStrings();
		}
 
		protected override void SaveFormulaVars()
		{
			//save user input
			_formulaJSTBF.Alias = _inputName.Text;

			_formulaJSTBF.Length = SysConvert.StringToFeet(_inputLength.Text);
			_formulaJSTBF.LengthCalc = _inputLength.Expression;

			_formulaJSTBF.Width = SysConvert.StringToFeet(_inputWidth.Text);
			_formulaJSTBF.WidthCalc = _inputWidth.Expression;

			// SelectedItem must be non-null here, which ValidateDropDown in ValidateXpert checks
			// for both drop-downs.
			_formulaJSTBF.JoistWidth = SysConvert.StringToFeet(_inputJoistWidth.SelectedItem.ToString());
			_formulaJSTBF.JoistCenter = SysConvert.StringToFeet(_inputJoistCenter.SelectedItem.ToString());

			_formulaJSTBF.Count = _inputCount.Value;
		}

		/// <summary>
		/// Stops at the first failed check in the order name, length, width, count, joist width,
		/// joist centers, and only then compares width with length.
		/// </summary>
		protected override bool ValidateXpert()
		{
			//validate user input
			if(!ValidateName(_inputName, true)) return false;
			if(!ValidateCalc(_inputLength, true)) return false;
			if(!ValidateCalc(_inputWidth, true)) return false;
			if(!ValidateCount(_inputCount, true)) return false;
			if(!ValidateDropDown(_inputJoistWidth, true)) return false;
			if(!ValidateDropDown(_inputJoistCenter, true)) return false;

			// if wid > len, revert and reject the input 
			if(	SysConvert.StringToFeet(_inputWidth.Text) > 
				SysConvert.StringToFeet(_inputLength.Text))
			{
						
				// Example: width 20' and length 12' show the notice, swap the fields to length 20'
				// and width 12', and return false.
				ShowNoticeMessageBox(RS.PROJCALCFORMULA_UI_JSTBF_ERROR);
				
				//switch len to wid
				String tmpStr = _inputWidth.Text;
				// Swapping the two texts and their expressions puts the larger value in Length and
				// returns false, so the user sees the corrected values and has to confirm again before
				// anything is saved.
				_inputWidth.Text = _inputLength.Text;
				_inputLength.Text = tmpStr;
				tmpStr = _inputWidth.Expression;
				_inputWidth.Expression = _inputLength.Expression;
				_inputLength.Expression = tmpStr;
				
				return false;
			}

			return true;
		}

		private LineData[] GetLines()
		{
			LineData[] lines = new LineData[2];

			// Each line takes six picture-space points; which handler highlights which index is
			// set by the Enter handlers below.
			lines[0] = new LineData(new Point(363, 104), new Point(301, 197), new Point(283, 197), new Point(304, 199), new Point(350, 101), new Point(368, 103));
			lines[1] = new LineData(new Point(32, 177),  new Point(268, 210), new Point(40, 170),  new Point(27, 180), new Point(275, 201), new Point(265, 214));

			return lines;
		}

		private StringData[] GetStrings()
		{
			StringData[] strings = new StringData[1];

			// One caption placed in the upper-left area of the picture at 8.25 pt, aligned near.
			strings[0] = new StringData(new RectangleF(13,17,130,34), RS.PROJCALCFORMULA_UI_JSTBF_JOIST_SYS, 8.25f, StringAlignment.Near);

			return strings;
		}

		/// <summary>
		/// Joist width choices are the first six entries, 0" through 12".
		/// </summary>
		private String[] _widthList = {LIST_ITEMS[0], 
										  LIST_ITEMS[1], 
										  LIST_ITEMS[2], 
										  LIST_ITEMS[3],
										  LIST_ITEMS[4],
										  LIST_ITEMS[5]};

		/// <summary>
		/// Joist center choices are 0" plus the entries 12" through 24".
		/// </summary>
		private String[] _centerList = {LIST_ITEMS[0],
									   LIST_ITEMS[5],
									   LIST_ITEMS[6],
									   LIST_ITEMS[7],
									   LIST_ITEMS[8]};
 
		#region Status bar
		//-------------------------[status bar]-------------------------
		private void _input_Leave(object sender, System.EventArgs e)
		{
			// Shared Leave handler for every input and the form; LineIndex -1 lies outside the two
			// line indices set by the Enter handlers.
			_statusBar.Text = "";
			_pictureBox.LineIndex = -1;
		}
		private void _inputName_Enter(object sender, System.EventArgs e)
		{
			_statusBar.Text = RS.PROJCALCFORMULA_UI_NAME;
		}
		private void _inputLength_Enter(object sender, System.EventArgs e)
		{
			_statusBar.Text = RS.PROJCALCFORMULA_UI_JSTBF_LENGTH;
			_pictureBox.LineIndex = 0;
		}
		private void _inputWidth_Enter(object sender, System.EventArgs e)
		{
			_statusBar.Text = RS.PROJCALCFORMULA_UI_JSTBF_WIDTH;
			_pictureBox.LineIndex = 1;
		}
		private void _inputCount_Enter(object sender, System.EventArgs e)
		{
			_statusBar.Text = RS.PROJCALCFORMULA_UI_JSTBF_COUNT;
		}
		private void _inputJoistWidth_Enter(object sender, System.EventArgs e)
		{
			_statusBar.Text = RS.PROJCALCFORMULA_UI_JSTBF_HEIGHT;
		}
		private void _inputJoistCenter_Enter(object sender, System.EventArgs e)
		{
			_statusBar.Text = RS.PROJCALCFORMULA_UI_JSTBF_CENTER;
		}
		#endregion
	}
}
