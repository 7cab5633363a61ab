/*
 * Edits the inputs of a vaulted-ceiling roof formula in a dialog derived from BaseFormulaUI.
 * Initialize wraps the given storage in a FormulaVRF and passes it to the base. It then copies the
 * name, length, width, rise, rafter sizes and count into the controls, and sets their bounds from
 * FormulaVRF's constants. ValidateXpert checks the controls in turn and then limits the rafter
 * count by length and spacing, and SaveFormulaVars copies the control values back into the same
 * FormulaVRF. Each input's Enter handler shows a status-bar hint and highlights one of the five
 * picture lines from GetLines, and the shared Leave handler clears both.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;

using Core.Sys;
using Core.UI;
using Core.UI.Extended;

using Ixrerio.Data.Res;
using Ixrerio.Data.ProjCalcFormula;
using Ixrerio.UI.ProjCalcFormulaBase;

namespace Ixrerio.UI.ProjCalcFormula
{
	/// <summary>
	/// Summary description for FormulaVRFUI.
	/// </summary>
	public class FormulaVRFUI : BaseFormulaUI
	{
		/// <summary>
		/// Inch-mark strings shared by both drop-downs; the full array is what GetStringFromDouble
		/// receives when a stored value is turned back into a selected item.
		/// </summary>
		private static string[] LIST_ITEMS = new string[]{"0\"", "4\"", "6\"", "8\"", "10\"", "12\"", "16\"", "19.2\"", "24\""};

		/// <summary>
		/// The base's _formula typed as FormulaVRF; it stays null until Initialize runs, so
		/// SaveFormulaVars can only be used after Initialize.
		/// </summary>
		private FormulaVRF _formulaVRF;
		private System.Windows.Forms.Label label1;
		private System.Windows.Forms.Label label2;
		private System.Windows.Forms.Label label5;
		private System.Windows.Forms.TextBox _inputName;
		private Ixrerio.UI.ProjCalcFormulaBase.CountSpinner _inputCount;
		private System.Windows.Forms.Label label7;
		private System.Windows.Forms.ComboBox _inputRafterCenter;
		private Ixrerio.UI.ProjCalcFormulaBase.CalcPopUp _inputLength;
		private System.Windows.Forms.ComboBox _inputRafterWidth;
		/// <summary>
		/// Indices 0 to 5 give the rafter-width choices 0" through 12"; static LIST_ITEMS is filled
		/// before these instance initializers run.
		/// </summary>
		private string[] _widthList = {LIST_ITEMS[0], LIST_ITEMS[1], LIST_ITEMS[2], LIST_ITEMS[3], LIST_ITEMS[4], LIST_ITEMS[5]};
		/// <summary>
		/// Rafter-center choices 0", 12", 16", 19.2" and 24", taken from indices 0 and 5 to 8.
		/// </summary>
		private string[] _centerList = {LIST_ITEMS[0], LIST_ITEMS[5], LIST_ITEMS[6], LIST_ITEMS[7], LIST_ITEMS[8]};
		private Ixrerio.UI.ProjCalcFormulaBase.CalcPopUp _inputWidth;
		private System.Windows.Forms.Label label3;
		private System.Windows.Forms.Label label4;
		private Core.UI.FeetInchesSpinner _inputRise;
		private System.Windows.Forms.Label label9;
		/// <summary> 
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.IContainer components = null;

		#region UI Designer Functions

		/// <summary>
		/// The min and max given here to the length, width and rise inputs, and the rise value, are
		/// replaced in Initialize by FormulaVRF's values.
		/// </summary>
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(FormulaVRFUI));
			this._inputName = new System.Windows.Forms.TextBox();
			this.label1 = new System.Windows.Forms.Label();
			this.label2 = new System.Windows.Forms.Label();
			this.label5 = new System.Windows.Forms.Label();
			this._inputCount = new Ixrerio.UI.ProjCalcFormulaBase.CountSpinner(this.components);
			this._inputLength = new Ixrerio.UI.ProjCalcFormulaBase.CalcPopUp();
			this.label7 = new System.Windows.Forms.Label();
			this._inputRafterWidth = new System.Windows.Forms.ComboBox();
			this._inputRafterCenter = new System.Windows.Forms.ComboBox();
			this._inputWidth = new Ixrerio.UI.ProjCalcFormulaBase.CalcPopUp();
			this.label3 = new System.Windows.Forms.Label();
			this.label4 = new System.Windows.Forms.Label();
			this._inputRise = new Core.UI.FeetInchesSpinner();
			this.label9 = new System.Windows.Forms.Label();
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
			this._lowerPanel.Controls.Add(this.label9);
			this._lowerPanel.Controls.Add(this._inputRise);
			this._lowerPanel.Controls.Add(this.label4);
			this._lowerPanel.Controls.Add(this.label3);
			this._lowerPanel.Controls.Add(this._inputWidth);
			this._lowerPanel.Controls.Add(this._inputRafterCenter);
			this._lowerPanel.Controls.Add(this._inputRafterWidth);
			this._lowerPanel.Controls.Add(this.label7);
			this._lowerPanel.Controls.Add(this._inputLength);
			this._lowerPanel.Controls.Add(this._inputName);
			this._lowerPanel.Controls.Add(this._inputCount);
			this._lowerPanel.Controls.Add(this.label5);
			this._lowerPanel.Controls.Add(this.label2);
			this._lowerPanel.Controls.Add(this.label1);
			this._lowerPanel.Location = new System.Drawing.Point(12, 264);
			this._lowerPanel.Name = "_lowerPanel";
			this._lowerPanel.Size = new System.Drawing.Size(512, 136);
			this._lowerPanel.TabIndex = 0;
			// 
			// _pictureBox
			// 
			((System.Windows.Forms.PictureBox)_pictureBox).Image = ((System.Drawing.Image)(resources.GetObject("_pictureBox.Image")));
			((System.Windows.Forms.Control)_pictureBox).Name = "_pictureBox";
			// 
			// _okButton
			// 
			_okButton.Name = "_okButton";
			_okButton.TabIndex = 0;
			// 
			// _cancelButton
			// 
			_cancelButton.Name = "_cancelButton";
			_cancelButton.TabIndex = 1;
			// 
			// _statusBar
			// 
			this._statusBar.Location = new System.Drawing.Point(12, 408);
			this._statusBar.Name = "_statusBar";
			this._statusBar.TabIndex = 2;
			// 
			// _infoButton
			// 
			_infoButton.Name = "_infoButton";
			_infoButton.TabIndex = 3;
			// 
			// _inputName
			// 
			this._inputName.Location = new System.Drawing.Point(203, 13);
			this._inputName.Name = "_inputName";
			this._inputName.Size = new System.Drawing.Size(104, 20);
			this._inputName.TabIndex = 0;
			this._inputName.Text = "";
			this._inputName.Leave += new System.EventHandler(this._input_Leave);
			this._inputName.Enter += new System.EventHandler(this._inputName_Enter);
			// 
			// label1
			// 
			this.label1.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.label1.Location = new System.Drawing.Point(144, 13);
			this.label1.Name = "label1";
			this.label1.Size = new System.Drawing.Size(56, 20);
			this.label1.TabIndex = 1;
			this.label1.Text = "Name:";
			this.label1.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			// 
			// label2
			// 
			this.label2.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.label2.Location = new System.Drawing.Point(8, 43);
			this.label2.Name = "label2";
			this.label2.Size = new System.Drawing.Size(100, 20);
			this.label2.TabIndex = 3;
			this.label2.Text = "Roof Length:";
			this.label2.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			// 
			// label5
			// 
			this.label5.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.label5.Location = new System.Drawing.Point(10, 100);
			this.label5.Name = "label5";
			this.label5.Size = new System.Drawing.Size(98, 20);
			this.label5.TabIndex = 8;
			this.label5.Text = "Rise:";
			this.label5.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			// 
			// _inputCount
			// 
			this._inputCount.Increment = 1;
			this._inputCount.Location = new System.Drawing.Point(310, 99);
			this._inputCount.Name = "_inputCount";
			this._inputCount.ShowZero = true;
			this._inputCount.Size = new System.Drawing.Size(88, 23);
			this._inputCount.TabIndex = 6;
			this._inputCount.ZeroAllowed = false;
			this._inputCount.Enter += new System.EventHandler(this._inputCount_Enter);
			this._inputCount.Leave += new System.EventHandler(this._input_Leave);
			// 
			// _inputLength
			// 
			this._inputLength.Expression = "";
			this._inputLength.Location = new System.Drawing.Point(112, 43);
			this._inputLength.MaxValue = 1.7976931348623157E+308;
			this._inputLength.MinValue = 0;
			this._inputLength.Name = "_inputLength";
			this._inputLength.Size = new System.Drawing.Size(88, 20);
			this._inputLength.TabIndex = 1;
			this._inputLength.ZeroAllowed = false;
			this._inputLength.Enter += new System.EventHandler(this._inputLength_Enter);
			this._inputLength.Leave += new System.EventHandler(this._input_Leave);
			// 
			// label7
			// 
			this.label7.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.label7.Location = new System.Drawing.Point(206, 100);
			this.label7.Name = "label7";
			this.label7.Size = new System.Drawing.Size(100, 20);
			this.label7.TabIndex = 11;
			this.label7.Text = "Doubled Rafters:";
			this.label7.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			// 
			// _inputRafterWidth
			// 
			this._inputRafterWidth.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this._inputRafterWidth.Location = new System.Drawing.Point(310, 43);
			this._inputRafterWidth.Name = "_inputRafterWidth";
			this._inputRafterWidth.Size = new System.Drawing.Size(88, 21);
			this._inputRafterWidth.TabIndex = 4;
			this._inputRafterWidth.Leave += new System.EventHandler(this._input_Leave);
			this._inputRafterWidth.Enter += new System.EventHandler(this._inputRafterWidth_Enter);
			// 
			// _inputRafterCenter
			// 
			this._inputRafterCenter.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this._inputRafterCenter.Location = new System.Drawing.Point(310, 71);
			this._inputRafterCenter.Name = "_inputRafterCenter";
			this._inputRafterCenter.Size = new System.Drawing.Size(88, 21);
			this._inputRafterCenter.TabIndex = 5;
			this._inputRafterCenter.Enter += new System.EventHandler(this._inputRafterCenter_Enter);
			// 
			// _inputWidth
			// 
			this._inputWidth.Expression = "";
			this._inputWidth.Location = new System.Drawing.Point(112, 71);
			this._inputWidth.MaxValue = 1.7976931348623157E+308;
			this._inputWidth.MinValue = 0;
			this._inputWidth.Name = "_inputWidth";
			this._inputWidth.Size = new System.Drawing.Size(88, 20);
			this._inputWidth.TabIndex = 2;
			this._inputWidth.ZeroAllowed = false;
			this._inputWidth.Enter += new System.EventHandler(this._inputWidth_Enter);
			this._inputWidth.Leave += new System.EventHandler(this._input_Leave);
			// 
			// label3
			// 
			this.label3.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.label3.Location = new System.Drawing.Point(206, 71);
			this.label3.Name = "label3";
			this.label3.Size = new System.Drawing.Size(100, 20);
			this.label3.TabIndex = 16;
			this.label3.Text = "Rafter Centers:";
			this.label3.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			// 
			// label4
			// 
			this.label4.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.label4.Location = new System.Drawing.Point(8, 71);
			this.label4.Name = "label4";
			this.label4.Size = new System.Drawing.Size(100, 20);
			this.label4.TabIndex = 17;
			this.label4.Text = "Roof Width:";
			this.label4.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			// 
			// _inputRise
			// 
			this._inputRise.InchesOnly = false;
			this._inputRise.Location = new System.Drawing.Point(112, 99);
			this._inputRise.MaxLength = 10;
			this._inputRise.MaxValue = 8.333333333333334;
			this._inputRise.MinValue = 0;
			this._inputRise.Name = "_inputRise";
			this._inputRise.ResolveToInchesIfTextIsAmbiguous = false;
			this._inputRise.Size = new System.Drawing.Size(88, 23);
			this._inputRise.TabIndex = 3;
			this._inputRise.Value = 0.25;
			this._inputRise.ZeroAllowed = false;
			this._inputRise.Enter += new System.EventHandler(this._inputRise_Enter);
			this._inputRise.Leave += new System.EventHandler(this._input_Leave);
			// 
			// label9
			// 
			this.label9.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.label9.Location = new System.Drawing.Point(206, 43);
			this.label9.Name = "label9";
			this.label9.Size = new System.Drawing.Size(100, 20);
			this.label9.TabIndex = 19;
			this.label9.Text = "Rafter Width:";
			this.label9.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			// 
			// FormulaVRFUI
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.ClientSize = new System.Drawing.Size(536, 455);
			this.Name = "FormulaVRFUI";
			this.Text = "Board Feet in a Roof for a Vaulted Ceiling";
			this.Leave += new System.EventHandler(this._input_Leave);
			this._upperPanel.ResumeLayout(false);
			this._lowerPanel.ResumeLayout(false);
			this.ResumeLayout(false);

		}
		#endregion

		/// <summary>
		/// Builds the controls only; Initialize must still be called with storage before the dialog
		/// holds any formula.
		/// </summary>
		public FormulaVRFUI()
		{
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();

			ReplaceLanguage();
		}

		public void Initialize(ABSymbolTree3Doc storage)
		{
			// The cast on the next line assumes the base keeps the FormulaVRF created here in
			// _formula.
			base.Initialize(new FormulaVRF(storage));
			_formulaVRF = (FormulaVRF)_formula;

			#region fill UI

			this._inputName.Text = _formulaVRF.Alias;
			// Length is held as a number of feet and shown as text through SysConvert, with its
			// calculator expression kept alongside in Expression.
			this._inputLength.Text = SysConvert.FeetToString(_formulaVRF.Length);
			this._inputLength.Expression = _formulaVRF.LengthCalc;
			this._inputLength.MaxValue = FormulaVRF.MAX_LEN;
			this._inputLength.MinValue = FormulaVRF.MIN_LEN;
			this._inputWidth.Text = SysConvert.FeetToString(_formulaVRF.Width);
			this._inputWidth.Expression = _formulaVRF.WidthCalc;
			this._inputWidth.MaxValue = FormulaVRF.MAX_WID;
			this._inputWidth.MinValue = FormulaVRF.MIN_WID;
			// Limits are assigned before Value so the stored rise is set under FormulaVRF's range
			// rather than the designer's.
			this._inputRise.Increment = 2;
			this._inputRise.MaxValue = FormulaVRF.MAX_RISE;
			this._inputRise.MinValue = FormulaVRF.MIN_RISE;
			this._inputRise.Value = _formulaVRF.Rise;
			// Items are added before SelectedItem is set so the matching string is already in the
			// list to be selected.
			this._inputRafterWidth.Items.AddRange(_widthList);
			this._inputRafterWidth.SelectedItem = GetStringFromDouble(_formulaVRF.RafterWidth, LIST_ITEMS);
			this._inputRafterCenter.Items.AddRange(_centerList);
			this._inputRafterCenter.SelectedItem = GetStringFromDouble(_formulaVRF.RafterCenter, LIST_ITEMS);
			this._inputCount.ZeroAllowed = true;
			// The checked casts throw OverflowException when a count or limit lies outside the int
			// range instead of wrapping.
			this._inputCount.Value = checked((int)_formulaVRF.Count);
			this._inputCount.MinValue = checked((int)FormulaVRF.MIN_CNT);
			this._inputCount.MaxValue = checked((int)FormulaVRF.MAX_CNT);
			// The status bar sits 8 pixels under the lower panel, and the form ends 40 pixels
			// under the status bar.
			_statusBar.Top = _lowerPanel.Bottom + 8;
			this.Height = _statusBar.Bottom + 40;

			// The order of entries in GetLines must match the LineIndex numbers used by the Enter
			// handlers.
			this._pictureBox.Lines = GetLines();

			# endregion
		}

		/// <summary>
		/// Mirrors the fill in Initialize. Both drop-downs need a selected item here, since
		/// SelectedItem.ToString() is called on each.
		/// </summary>
		protected override void SaveFormulaVars()
		{
			_formulaVRF.Alias = _inputName.Text;
			_formulaVRF.Length = SysConvert.StringToFeet(_inputLength.Text);
			_formulaVRF.LengthCalc = _inputLength.Expression;
			_formulaVRF.Width = SysConvert.StringToFeet(_inputWidth.Text);
			_formulaVRF.WidthCalc = _inputWidth.Expression;
			_formulaVRF.Rise = _inputRise.Value;
			_formulaVRF.RafterWidth = SysConvert.StringToFeet(_inputRafterWidth.SelectedItem.ToString());
			_formulaVRF.RafterCenter = SysConvert.StringToFeet(_inputRafterCenter.SelectedItem.ToString());
			_formulaVRF.Count = _inputCount.Value;
		}

		/// <summary>
		/// Checks run in tab order and stop at the first failure, so only one problem is reported
		/// at a time.
		/// </summary>
		protected override bool ValidateXpert()
		{
			if (!ValidateName(_inputName, true)) return false;
			if (!ValidateCalc(_inputLength, true)) return false;
			if (!ValidateCalc(_inputWidth, true)) return false;
			if (!ValidateSpinner(_inputRise, true)) return false;
			if (!ValidateDropDown(_inputRafterWidth, true)) return false;
			if (!ValidateDropDown(_inputRafterCenter, true)) return false;
			if (!ValidateCount(_inputCount, true)) return false;

			// Count may be at most twice (length / center + 1). Both strings go through
			// StringToFeet, so they share a unit. For example, length 20 and center 1.25 in that
			// unit give (16 + 1) × 2 = 34, so a count of 34 passes and 35 is rejected.
			if (_inputCount.Value > (SysConvert.StringToFeet(_inputLength.Text) / SysConvert.StringToFeet(_inputRafterCenter.SelectedItem.ToString()) + 1) * 2)
			{
				ShowNoticeMessageBox(RS.PROJCALCFORMULA_UI_VRF_RAFTER_ERROR);
				// Focus returns to the count control so the value can be corrected.
				_inputCount.Focus();
				return false;
			}
			return true;
		}

		#region UI Methods

		/// <summary>
		/// Five entries: 0 roof length, 1 roof width, 2 rise, 3 rafter width, 4 rafter center; name
		/// and count have none. The points are positions on the picture's image.
		/// </summary>
		private LineData[] GetLines()
		{
			LineData[] lines = new LineData[5];
			lines[0] = new LineData(new Point(77, 48), new Point(222, 29), new Point(76, 44), new Point(76, 77), new Point(223, 25), new Point(223, 56));
			lines[1] = new LineData(new Point(256, 202), new Point(27, 161), new Point(257, 190), new Point(257, 206));
			lines[2] = new LineData(new Point(15, 73), new Point(15, 131), new Point(11, 72), new Point(68, 82), new Point(11, 131), new Point(253, 175));
			lines[3] = new LineData(new Point(284, 189), new Point(281, 195), new Point(289, 189), new Point(262, 176), new Point(285, 198), new Point(262, 187));
			lines[4] = new LineData(new Point(77, 64), new Point(125, 57), new Point(126, 53), new Point(126, 70), new Point(76, 59), new Point(76, 77));
			return lines;
		}

		#endregion

		#region UI Event Handlers

		/// <summary>
		/// Shared by most inputs and by the form itself; -1 matches none of the GetLines entries.
		/// </summary>
		private void _input_Leave(object sender, System.EventArgs e)
		{
			_statusBar.Text = "";
			_pictureBox.LineIndex = -1;
		}

		/// <summary>
		/// Name and count set only the status text and leave LineIndex as it is.
		/// </summary>
		private void _inputName_Enter(object sender, System.EventArgs e)
		{
			_statusBar.Text = RS.PROJCALCFORMULA_UI_NAME;
		}

		private void _inputLength_Enter(object sender, System.EventArgs e)
		{
			_statusBar.Text = RS.PROJCALCFORMULA_UI_VRF_LENGTH;
			_pictureBox.LineIndex = 0;
		}

		private void _inputWidth_Enter(object sender, System.EventArgs e)
		{
			_statusBar.Text = RS.PROJCALCFORMULA_UI_VRF_WIDTH;
			_pictureBox.LineIndex = 1;
		}

		private void _inputRise_Enter(object sender, System.EventArgs e)
		{
			_statusBar.Text = RS.PROJCALCFORMULA_UI_VRF_RISE;
			_pictureBox.LineIndex = 2;
		}

		private void _inputRafterWidth_Enter(object sender, System.EventArgs e)
		{
			_statusBar.Text = RS.PROJCALCFORMULA_UI_VRF_RAFTER_WIDTH;
			_pictureBox.LineIndex = 3;
		}

		private void _inputRafterCenter_Enter(object sender, System.EventArgs e)
		{
			_statusBar.Text = RS.PROJCALCFORMULA_UI_VRF_RAFTER_CENTER;
			_pictureBox.LineIndex = 4;
		}

		private void _inputCount_Enter(object sender, System.EventArgs e)
		{
			_statusBar.Text = RS.PROJCALCFORMULA_UI_VRF_COUNT;
		}
		#endregion
	}
}
