/*
 * A Windows Forms dialog for editing a hand-framed-roof-with-tie-in board-feet formula: its inputs
 * cover a main roof and a tie-in roof. Initialize builds an FormulaHFRT from the given storage,
 * hands it to the base class and fills every control from it, using the formula's constants as
 * spinner and calculator limits. SaveFormulaVars writes the controls back into that same object,
 * and ValidateXpert checks them first. While a field has focus, its Enter handler shows a help
 * string in the status bar and, for some fields, a picture line index from GetLines; the shared
 * Leave handler clears both.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Drawing;

using Core.Sys;
using Core.UI;

using Ixrerio.UI.ProjCalcFormulaBase;
using Ixrerio.Data.Res;

namespace Ixrerio.UI.ProjCalcFormula
{
	public class FormulaHFRTUI : BaseFormulaUI
	{
		/// <summary>
		/// Shared inch labels. Both drop-down lists below are built by index from this array, so
		/// reordering it changes both. GetStringFromDouble searches the full array, so a stored
		/// value can map to a label that a given drop-down does not contain.
		/// </summary>
		[NotNull]private static string[] LIST_ITEMS = new string[] { "0\"", "4\"", "6\"", "8\"", "10\"", "12\"", "16\"", "19.2\"", "24\"" };

		/// <summary>
		/// Width choices 0" through 12" (indices 0 to 5); both rafter-width drop-downs use this
		/// list.
		/// </summary>
		private string[] _rafterWidthList = new string[] {
			LIST_ITEMS[0],
			LIST_ITEMS[1],
			LIST_ITEMS[2],
			LIST_ITEMS[3],
			LIST_ITEMS[4],
			LIST_ITEMS[5] };

		/// <summary>
		/// Spacing choices 0", 12", 16", 19.2" and 24"; both rafter-center drop-downs use this
		/// list.
		/// </summary>
		private string[] _rafterCenterList = new string[] {
			LIST_ITEMS[0],
			LIST_ITEMS[5],
			LIST_ITEMS[6],
			LIST_ITEMS[7],
			LIST_ITEMS[8] };

		/// <summary>
		/// Typed alias of the base _formula. It is set only in Initialize, so SaveFormulaVars must
		/// not run before Initialize.
		/// </summary>
		private Ixrerio.Data.ProjCalcFormula.FormulaHFRT _formulaHFRT;
		private System.Windows.Forms.Label label2;
		private System.Windows.Forms.Label label6;
		private System.Windows.Forms.TextBox _inputName;
		private System.Windows.Forms.Label label7;
		private System.Windows.Forms.Label label17;
		private Core.UI.FeetInchesSpinner _inputRafterLength;
		private System.Windows.Forms.ComboBox _inputRoof2RafterWidth;
		private System.Windows.Forms.ComboBox _inputRafterCenter;
		private CalcPopUp _inputRoofLength;
		private System.Windows.Forms.Label label20;
		private System.Windows.Forms.Label label5;
		private System.Windows.Forms.Label label8;
		private System.Windows.Forms.Label label3;
		private System.Windows.Forms.Label label9;
		private System.Windows.Forms.Label label11;
		private System.Windows.Forms.Label label12;
		private System.Windows.Forms.Label label13;
		private Core.UI.FeetInchesSpinner _inputRoof2Length;
		private CountSpinner _inputCount2;
		private System.Windows.Forms.ComboBox _inputRafterWidth;
		private CountSpinner _inputCount;
		private Core.UI.FeetInchesSpinner _inputRoof2FasciaLength;
		private Core.UI.FeetInchesSpinner _inputRoof2RafterLength;
		private System.Windows.Forms.ComboBox _inputRoof2RafterCenter;
		private System.ComponentModel.IContainer components;
		/// <summary>
		/// Creates the controls and places them on _lowerPanel. Each input's Enter event is wired
		/// to its own handler, and each Leave event to the shared _input_Leave. Initialize later
		/// overwrites the spinner Max/MinValue set here, and it sets both counts' ZeroAllowed to
		/// true.
		/// </summary>
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(FormulaHFRTUI));
			this._inputName = new System.Windows.Forms.TextBox();
			this._inputRoof2Length = new Core.UI.FeetInchesSpinner();
			this.label2 = new System.Windows.Forms.Label();
			this._inputRafterLength = new Core.UI.FeetInchesSpinner();
			this._inputCount2 = new Ixrerio.UI.ProjCalcFormulaBase.CountSpinner(this.components);
			this.label6 = new System.Windows.Forms.Label();
			this._inputRafterWidth = new System.Windows.Forms.ComboBox();
			this._inputRafterCenter = new System.Windows.Forms.ComboBox();
			this.label7 = new System.Windows.Forms.Label();
			this.label17 = new System.Windows.Forms.Label();
			this._inputRoofLength = new Ixrerio.UI.ProjCalcFormulaBase.CalcPopUp();
			this.label20 = new System.Windows.Forms.Label();
			this.label5 = new System.Windows.Forms.Label();
			this.label8 = new System.Windows.Forms.Label();
			this._inputCount = new Ixrerio.UI.ProjCalcFormulaBase.CountSpinner(this.components);
			this.label3 = new System.Windows.Forms.Label();
			this.label9 = new System.Windows.Forms.Label();
			this._inputRoof2FasciaLength = new Core.UI.FeetInchesSpinner();
			this.label11 = new System.Windows.Forms.Label();
			this._inputRoof2RafterWidth = new System.Windows.Forms.ComboBox();
			this.label12 = new System.Windows.Forms.Label();
			this._inputRoof2RafterLength = new Core.UI.FeetInchesSpinner();
			this.label13 = new System.Windows.Forms.Label();
			this._inputRoof2RafterCenter = new System.Windows.Forms.ComboBox();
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
			this._lowerPanel.Controls.Add(this._inputRoof2RafterCenter);
			this._lowerPanel.Controls.Add(this.label13);
			this._lowerPanel.Controls.Add(this._inputRoof2RafterLength);
			this._lowerPanel.Controls.Add(this.label12);
			this._lowerPanel.Controls.Add(this._inputRoof2RafterWidth);
			this._lowerPanel.Controls.Add(this.label11);
			this._lowerPanel.Controls.Add(this._inputRoof2FasciaLength);
			this._lowerPanel.Controls.Add(this.label9);
			this._lowerPanel.Controls.Add(this.label3);
			this._lowerPanel.Controls.Add(this._inputCount);
			this._lowerPanel.Controls.Add(this.label8);
			this._lowerPanel.Controls.Add(this.label5);
			this._lowerPanel.Controls.Add(this.label20);
			this._lowerPanel.Controls.Add(this._inputRoofLength);
			this._lowerPanel.Controls.Add(this.label17);
			this._lowerPanel.Controls.Add(this._inputRafterLength);
			this._lowerPanel.Controls.Add(this._inputRoof2Length);
			this._lowerPanel.Controls.Add(this._inputName);
			this._lowerPanel.Controls.Add(this.label7);
			this._lowerPanel.Controls.Add(this._inputRafterCenter);
			this._lowerPanel.Controls.Add(this._inputRafterWidth);
			this._lowerPanel.Controls.Add(this.label6);
			this._lowerPanel.Controls.Add(this._inputCount2);
			this._lowerPanel.Controls.Add(this.label2);
			this._lowerPanel.Location = new System.Drawing.Point(12, 264);
			this._lowerPanel.Name = "_lowerPanel";
			this._lowerPanel.Size = new System.Drawing.Size(512, 248);
			this._lowerPanel.TabIndex = 0;
			// 
			// _pictureBox
			// 
			this._pictureBox.Image = (System.Drawing.Image)(resources.GetObject("_pictureBox.Image"));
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
			this._statusBar.Location = new System.Drawing.Point(12, 528);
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
			this._inputName.Location = new System.Drawing.Point(196, 14);
			this._inputName.Name = "_inputName";
			this._inputName.Size = new System.Drawing.Size(119, 20);
			this._inputName.TabIndex = 0;
			this._inputName.Text = "";
			this._inputName.Leave += new System.EventHandler(this._input_Leave);
			this._inputName.Enter += new System.EventHandler(this._inputName_Enter);
			// 
			// _inputRoof2Length
			// 
			this._inputRoof2Length.InchesOnly = false;
			this._inputRoof2Length.Location = new System.Drawing.Point(314, 44);
			this._inputRoof2Length.MaxLength = 10;
			this._inputRoof2Length.MaxValue = 8.333333333333334;
			this._inputRoof2Length.MinValue = 0;
			this._inputRoof2Length.Name = "_inputRoof2Length";
			this._inputRoof2Length.ResolveToInchesIfTextIsAmbiguous = false;
			this._inputRoof2Length.Size = new System.Drawing.Size(88, 23);
			this._inputRoof2Length.TabIndex = 6;
			this._inputRoof2Length.Value = 0.25;
			this._inputRoof2Length.ZeroAllowed = false;
			this._inputRoof2Length.Enter += new System.EventHandler(this._inputRoof2Length_Enter);
			this._inputRoof2Length.Leave += new System.EventHandler(this._input_Leave);
			// 
			// label2
			// 
			this.label2.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.label2.Location = new System.Drawing.Point(6, 144);
			this.label2.Name = "label2";
			this.label2.Size = new System.Drawing.Size(104, 27);
			this.label2.TabIndex = 3;
			this.label2.Text = "Rafter Centers:";
			this.label2.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// _inputRafterLength
			// 
			this._inputRafterLength.InchesOnly = false;
			this._inputRafterLength.Location = new System.Drawing.Point(110, 78);
			this._inputRafterLength.MaxLength = 10;
			this._inputRafterLength.MaxValue = 8.333333333333334;
			this._inputRafterLength.MinValue = 0;
			this._inputRafterLength.Name = "_inputRafterLength";
			this._inputRafterLength.ResolveToInchesIfTextIsAmbiguous = false;
			this._inputRafterLength.Size = new System.Drawing.Size(88, 23);
			this._inputRafterLength.TabIndex = 2;
			this._inputRafterLength.Value = 0.25;
			this._inputRafterLength.ZeroAllowed = false;
			this._inputRafterLength.Enter += new System.EventHandler(this._inputRafterLength_Enter);
			this._inputRafterLength.Leave += new System.EventHandler(this._input_Leave);
			// 
			// _inputCount2
			// 
			this._inputCount2.Increment = 1;
			this._inputCount2.Location = new System.Drawing.Point(314, 210);
			this._inputCount2.Name = "_inputCount2";
			this._inputCount2.ShowZero = true;
			this._inputCount2.Size = new System.Drawing.Size(88, 23);
			this._inputCount2.TabIndex = 11;
			this._inputCount2.ZeroAllowed = false;
			this._inputCount2.Enter += new System.EventHandler(this._inputCount2_Enter);
			this._inputCount2.Leave += new System.EventHandler(this._input_Leave);
			// 
			// label6
			// 
			this.label6.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.label6.Location = new System.Drawing.Point(6, 112);
			this.label6.Name = "label6";
			this.label6.Size = new System.Drawing.Size(104, 27);
			this.label6.TabIndex = 10;
			this.label6.Text = "Rafter Width:";
			this.label6.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// _inputRafterWidth
			// 
			this._inputRafterWidth.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this._inputRafterWidth.Location = new System.Drawing.Point(110, 112);
			this._inputRafterWidth.Name = "_inputRafterWidth";
			this._inputRafterWidth.Size = new System.Drawing.Size(88, 21);
			this._inputRafterWidth.TabIndex = 3;
			this._inputRafterWidth.Leave += new System.EventHandler(this._input_Leave);
			this._inputRafterWidth.Enter += new System.EventHandler(this._inputRafterWidth_Enter);
			// 
			// _inputRafterCenter
			// 
			this._inputRafterCenter.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this._inputRafterCenter.Location = new System.Drawing.Point(110, 144);
			this._inputRafterCenter.Name = "_inputRafterCenter";
			this._inputRafterCenter.Size = new System.Drawing.Size(88, 21);
			this._inputRafterCenter.TabIndex = 4;
			this._inputRafterCenter.Leave += new System.EventHandler(this._input_Leave);
			this._inputRafterCenter.Enter += new System.EventHandler(this._inputRafterCenter_Enter);
			// 
			// label7
			// 
			this.label7.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.label7.Location = new System.Drawing.Point(160, 14);
			this.label7.Name = "label7";
			this.label7.Size = new System.Drawing.Size(32, 20);
			this.label7.TabIndex = 14;
			this.label7.Text = "Name:";
			this.label7.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			// 
			// label17
			// 
			this.label17.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.label17.Location = new System.Drawing.Point(204, 210);
			this.label17.Name = "label17";
			this.label17.Size = new System.Drawing.Size(110, 27);
			this.label17.TabIndex = 31;
			this.label17.Text = "Tie-in Doubled Rafters:";
			this.label17.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// _inputRoofLength
			// 
			this._inputRoofLength.Expression = "";
			this._inputRoofLength.Location = new System.Drawing.Point(110, 46);
			this._inputRoofLength.MaxValue = System.Double.MaxValue;
			this._inputRoofLength.MinValue = 0;
			this._inputRoofLength.Name = "_inputRoofLength";
			this._inputRoofLength.Size = new System.Drawing.Size(88, 20);
			this._inputRoofLength.TabIndex = 1;
			this._inputRoofLength.ZeroAllowed = false;
			this._inputRoofLength.Enter += new System.EventHandler(this._inputRoofLength_Enter);
			this._inputRoofLength.Leave += new System.EventHandler(this._input_Leave);
			// 
			// label20
			// 
			this.label20.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.label20.Location = new System.Drawing.Point(6, 178);
			this.label20.Name = "label20";
			this.label20.Size = new System.Drawing.Size(104, 27);
			this.label20.TabIndex = 36;
			this.label20.Text = "Doubled Rafters:";
			this.label20.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// label5
			// 
			this.label5.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.label5.Location = new System.Drawing.Point(6, 46);
			this.label5.Name = "label5";
			this.label5.Size = new System.Drawing.Size(104, 27);
			this.label5.TabIndex = 37;
			this.label5.Text = "Roof Length:";
			this.label5.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// label8
			// 
			this.label8.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.label8.Location = new System.Drawing.Point(6, 78);
			this.label8.Name = "label8";
			this.label8.Size = new System.Drawing.Size(104, 27);
			this.label8.TabIndex = 38;
			this.label8.Text = "Rafter Length:";
			this.label8.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// _inputCount
			// 
			this._inputCount.Increment = 1;
			this._inputCount.Location = new System.Drawing.Point(110, 178);
			this._inputCount.Name = "_inputCount";
			this._inputCount.ShowZero = true;
			this._inputCount.Size = new System.Drawing.Size(88, 23);
			this._inputCount.TabIndex = 5;
			this._inputCount.ZeroAllowed = false;
			this._inputCount.Enter += new System.EventHandler(this._inputCount_Enter);
			this._inputCount.Leave += new System.EventHandler(this._input_Leave);
			// 
			// label3
			// 
			this.label3.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.label3.Location = new System.Drawing.Point(204, 44);
			this.label3.Name = "label3";
			this.label3.Size = new System.Drawing.Size(110, 27);
			this.label3.TabIndex = 40;
			this.label3.Text = "Tie-in Ridge Length:";
			this.label3.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// label9
			// 
			this.label9.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.label9.Location = new System.Drawing.Point(204, 144);
			this.label9.Name = "label9";
			this.label9.Size = new System.Drawing.Size(110, 27);
			this.label9.TabIndex = 41;
			this.label9.Text = "Tie-in Fascia Length:";
			this.label9.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// _inputRoof2FasciaLength
			// 
			this._inputRoof2FasciaLength.InchesOnly = false;
			this._inputRoof2FasciaLength.Location = new System.Drawing.Point(314, 144);
			this._inputRoof2FasciaLength.MaxLength = 10;
			this._inputRoof2FasciaLength.MaxValue = 8.333333333333334;
			this._inputRoof2FasciaLength.MinValue = 0;
			this._inputRoof2FasciaLength.Name = "_inputRoof2FasciaLength";
			this._inputRoof2FasciaLength.ResolveToInchesIfTextIsAmbiguous = false;
			this._inputRoof2FasciaLength.Size = new System.Drawing.Size(88, 23);
			this._inputRoof2FasciaLength.TabIndex = 9;
			this._inputRoof2FasciaLength.Value = 0.25;
			this._inputRoof2FasciaLength.ZeroAllowed = false;
			this._inputRoof2FasciaLength.Enter += new System.EventHandler(this._inputRoof2FasciaLength_Enter);
			this._inputRoof2FasciaLength.Leave += new System.EventHandler(this._input_Leave);
			// 
			// label11
			// 
			this.label11.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.label11.Location = new System.Drawing.Point(204, 112);
			this.label11.Name = "label11";
			this.label11.Size = new System.Drawing.Size(110, 27);
			this.label11.TabIndex = 44;
			this.label11.Text = "Tie-in Rafter Width:";
			this.label11.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// _inputRoof2RafterWidth
			// 
			this._inputRoof2RafterWidth.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this._inputRoof2RafterWidth.Location = new System.Drawing.Point(314, 112);
			this._inputRoof2RafterWidth.Name = "_inputRoof2RafterWidth";
			this._inputRoof2RafterWidth.Size = new System.Drawing.Size(88, 21);
			this._inputRoof2RafterWidth.TabIndex = 8;
			this._inputRoof2RafterWidth.Leave += new System.EventHandler(this._input_Leave);
			this._inputRoof2RafterWidth.Enter += new System.EventHandler(this._inputRoof2RafterWidth_Enter);
			// 
			// label12
			// 
			this.label12.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.label12.Location = new System.Drawing.Point(204, 78);
			this.label12.Name = "label12";
			this.label12.Size = new System.Drawing.Size(110, 27);
			this.label12.TabIndex = 46;
			this.label12.Text = "Tie-in Rafter Length:";
			this.label12.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// _inputRoof2RafterLength
			// 
			this._inputRoof2RafterLength.InchesOnly = false;
			this._inputRoof2RafterLength.Location = new System.Drawing.Point(314, 78);
			this._inputRoof2RafterLength.MaxLength = 10;
			this._inputRoof2RafterLength.MaxValue = 8.333333333333334;
			this._inputRoof2RafterLength.MinValue = 0;
			this._inputRoof2RafterLength.Name = "_inputRoof2RafterLength";
			this._inputRoof2RafterLength.ResolveToInchesIfTextIsAmbiguous = false;
			this._inputRoof2RafterLength.Size = new System.Drawing.Size(88, 23);
			this._inputRoof2RafterLength.TabIndex = 7;
			this._inputRoof2RafterLength.Value = 0.25;
			this._inputRoof2RafterLength.ZeroAllowed = false;
			this._inputRoof2RafterLength.Enter += new System.EventHandler(this._inputRoof2RafterLength_Enter);
			this._inputRoof2RafterLength.Leave += new System.EventHandler(this._input_Leave);
			// 
			// label13
			// 
			this.label13.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.label13.Location = new System.Drawing.Point(204, 178);
			this.label13.Name = "label13";
			this.label13.Size = new System.Drawing.Size(110, 27);
			this.label13.TabIndex = 48;
			this.label13.Text = "Tie-in Rafter Centers:";
			this.label13.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// _inputRoof2RafterCenter
			// 
			this._inputRoof2RafterCenter.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this._inputRoof2RafterCenter.Location = new System.Drawing.Point(314, 178);
			this._inputRoof2RafterCenter.Name = "_inputRoof2RafterCenter";
			this._inputRoof2RafterCenter.Size = new System.Drawing.Size(88, 21);
			this._inputRoof2RafterCenter.TabIndex = 10;
			this._inputRoof2RafterCenter.Leave += new System.EventHandler(this._input_Leave);
			this._inputRoof2RafterCenter.Enter += new System.EventHandler(this._inputRoof2RafterCenter_Enter);
			// 
			// FormulaHFRTUI
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.ClientSize = new System.Drawing.Size(536, 575);
			this.Name = "FormulaHFRTUI";
			this.Text = "Board Feet in a Hand Framed Roof with a Tie-in";
			this._upperPanel.ResumeLayout(false);
			this._lowerPanel.ResumeLayout(false);
			this.ResumeLayout(false);
		}

		public FormulaHFRTUI()
		{
			// ReplaceLanguage runs after InitializeComponent so that the controls it may touch
			// already exist. The form still has no formula until Initialize is called.
			this.InitializeComponent();
			this.ReplaceLanguage();
		}

		public void Initialize(ABSymbolTree3Doc storage)
		{
			// The base Initialize stores the new formula in _formula; the cast on the next line
			// depends on that.
			this.Initialize(new Ixrerio.Data.ProjCalcFormula.FormulaHFRT(storage));
			this._formulaHFRT = (Ixrerio.Data.ProjCalcFormula.FormulaHFRT)this._formula;

			this._inputName.Text = this._formulaHFRT.Alias;
			// Roof length is kept as both text and its calculator expression; SaveFormulaVars
			// reads both back.
			this._inputRoofLength.Text = SysConvert.FeetToString(this._formulaHFRT.RoofLength);
			this._inputRoofLength.Expression = this._formulaHFRT.RoofLengthCalc;
			this._inputRoofLength.MaxValue = Ixrerio.Data.ProjCalcFormula.FormulaHFRT.MAX_ROOF_LEN;
			this._inputRoofLength.MinValue = Ixrerio.Data.ProjCalcFormula.FormulaHFRT.MIN_ROOF_LEN;
			// Items are added before SelectedItem is set. A ComboBox only selects a value already
			// in its list; otherwise it is left with no selection.
			this._inputRafterWidth.Items.AddRange(this._rafterWidthList);
			this._inputRafterWidth.SelectedItem = GetStringFromDouble(this._formulaHFRT.RafterWidth, LIST_ITEMS);
			this._inputRafterLength.Increment = 6;
			this._inputRafterLength.MaxValue = Ixrerio.Data.ProjCalcFormula.FormulaHFRT.MAX_RAFTER_LEN;
			this._inputRafterLength.MinValue = Ixrerio.Data.ProjCalcFormula.FormulaHFRT.MIN_RAFTER_LEN;
			this._inputRafterLength.Value = this._formulaHFRT.RafterLength;
			this._inputRafterCenter.Items.AddRange(this._rafterCenterList);
			this._inputRafterCenter.SelectedItem = GetStringFromDouble(this._formulaHFRT.RafterCenter, LIST_ITEMS);
			// Zero is allowed here, overriding the designer's false; the formula's MIN_CNT still
			// bounds the value.
			this._inputCount.ZeroAllowed = true;
			this._inputCount.Value = (int)this._formulaHFRT.Count;
			this._inputCount.MinValue = (int)Ixrerio.Data.ProjCalcFormula.FormulaHFRT.MIN_CNT;
			this._inputCount.MaxValue = (int)Ixrerio.Data.ProjCalcFormula.FormulaHFRT.MAX_CNT;
			this._inputRoof2Length.Increment = 6;
			this._inputRoof2Length.MaxValue = Ixrerio.Data.ProjCalcFormula.FormulaHFRT.MAX_ROOF_LEN;
			this._inputRoof2Length.MinValue = Ixrerio.Data.ProjCalcFormula.FormulaHFRT.MIN_ROOF_LEN;
			this._inputRoof2Length.Value = this._formulaHFRT.Roof2Length;
			this._inputRoof2FasciaLength.Increment = 6;
			this._inputRoof2FasciaLength.MaxValue = Ixrerio.Data.ProjCalcFormula.FormulaHFRT.MAX_ROOF_LEN;
			this._inputRoof2FasciaLength.MinValue = Ixrerio.Data.ProjCalcFormula.FormulaHFRT.MIN_ROOF_LEN;
			this._inputRoof2FasciaLength.Value = this._formulaHFRT.Roof2FasciaLength;
			this._inputRoof2RafterWidth.Items.AddRange(this._rafterWidthList);
			this._inputRoof2RafterWidth.SelectedItem = GetStringFromDouble(this._formulaHFRT.Roof2RafterWidth, LIST_ITEMS);
			this._inputRoof2RafterLength.Increment = 6;
			this._inputRoof2RafterLength.MaxValue = Ixrerio.Data.ProjCalcFormula.FormulaHFRT.MAX_RAFTER_LEN;
			this._inputRoof2RafterLength.MinValue = Ixrerio.Data.ProjCalcFormula.FormulaHFRT.MIN_RAFTER_LEN;
			this._inputRoof2RafterLength.Value = this._formulaHFRT.Roof2RafterLength;
			this._inputRoof2RafterCenter.Items.AddRange(this._rafterCenterList);
			this._inputRoof2RafterCenter.SelectedItem = GetStringFromDouble(this._formulaHFRT.Roof2RafterCenter, LIST_ITEMS);
			this._inputCount2.ZeroAllowed = true;
			this._inputCount2.Value = (int)this._formulaHFRT.Count2;
			this._inputCount2.MinValue = (int)Ixrerio.Data.ProjCalcFormula.FormulaHFRT.MIN_CNT;
			this._inputCount2.MaxValue = (int)Ixrerio.Data.ProjCalcFormula.FormulaHFRT.MAX_CNT;

			// The info button is hidden unless a form opts in; this one shows it and wires the
			// click handler.
			this._infoButton.Visible = true;
			this._infoButton.Click += new EventHandler(this._infoButton_Click);

			// Moves the status bar 8 pixels below the lower panel and sizes the form to end 40
			// pixels below the bar.
			this._statusBar.Top = this._lowerPanel.Bottom + 8;
			this.Height = this._statusBar.Bottom + 40;

			// The picture's line list must line up with the LineIndex values 0 to 6 used in the
			// Enter handlers.
			this._pictureBox.Lines = this.GetLines();
		}

		protected override void SaveFormulaVars()
		{
			// Each SelectedItem.ToString() assumes its drop-down has a selection; a null
			// SelectedItem would throw here. Labels such as "16\"" are converted back to feet by
			// SysConvert.StringToFeet.
			this._formulaHFRT.Alias = this._inputName.Text;
			this._formulaHFRT.RoofLength = SysConvert.StringToFeet(this._inputRoofLength.Text);
			this._formulaHFRT.RoofLengthCalc = this._inputRoofLength.Expression;
			this._formulaHFRT.RafterWidth = SysConvert.StringToFeet(this._inputRafterWidth.SelectedItem.ToString());
			this._formulaHFRT.RafterLength = this._inputRafterLength.Value;
			this._formulaHFRT.RafterCenter = SysConvert.StringToFeet(this._inputRafterCenter.SelectedItem.ToString());
			this._formulaHFRT.Count = (double)this._inputCount.Value;
			this._formulaHFRT.Roof2Length = this._inputRoof2Length.Value;
			this._formulaHFRT.Roof2FasciaLength = this._inputRoof2FasciaLength.Value;
			this._formulaHFRT.Roof2RafterWidth = SysConvert.StringToFeet(this._inputRoof2RafterWidth.SelectedItem.ToString());
			this._formulaHFRT.Roof2RafterLength = this._inputRoof2RafterLength.Value;
			this._formulaHFRT.Roof2RafterCenter = SysConvert.StringToFeet(this._inputRoof2RafterCenter.SelectedItem.ToString());
			this._formulaHFRT.Count2 = (double)this._inputCount2.Value;
		}

		protected override bool ValidateXpert()
		{
			// Checks run in tab order and stop at the first failure, so only one problem is
			// reported at a time.
			if (!this.ValidateName(this._inputName, true)) return false;
			if (!this.ValidateCalc(this._inputRoofLength, true)) return false;
			if (!this.ValidateDropDown(this._inputRafterWidth, true)) return false;
			if (!this.ValidateSpinner(this._inputRafterLength, true)) return false;
			if (!this.ValidateDropDown(this._inputRafterCenter, true)) return false;
			if (!this.ValidateCount(this._inputCount, true)) return false;
			if (!this.ValidateSpinner(this._inputRoof2Length, true)) return false;
			if (!this.ValidateSpinner(this._inputRoof2FasciaLength, true)) return false;
			if (!this.ValidateDropDown(this._inputRoof2RafterWidth, true)) return false;
			if (!this.ValidateSpinner(this._inputRoof2RafterLength, true)) return false;
			if (!this.ValidateDropDown(this._inputRoof2RafterCenter, true)) return false;
			if (!this.ValidateCount(this._inputCount2, true)) return false;

			// A cross-field rule the per-control checks cannot see: the tie-in fascia length may
			// not exceed the tie-in ridge length. For example, ridge 10 ft with fascia 12 ft shows
			// the notice and focuses the fascia field; equal lengths pass.
			if (this._inputRoof2FasciaLength.Value > this._inputRoof2Length.Value)
			{
				ShowNoticeMessageBox(RS.PROJCALCFORMULA_UI_HFRT_LENGTH_ERROR);
				this._inputRoof2FasciaLength.Focus();
				return false;
			}

			return true;
		}

		private LineData[] GetLines()
		{
			// Seven entries; the index is the picture LineIndex the Enter handlers use. 0 is roof
			// length, 1 rafter length, 2 rafter centers, 3 tie-in ridge length, 4 tie-in fascia, 5
			// tie-in rafter length and 6 tie-in rafter centers. Coordinates are in the picture
			// box's own space.
			LineData[] lines = new LineData[7];
			lines[0] = new LineData(new Point(114, 90), new Point(274, 10), new Point(113, 86), new Point(113, 100), new Point(275, 6), new Point(275, 19));
			lines[1] = new LineData(new Point(112, 91), new Point(25, 134), new Point(113, 86), new Point(113, 100), new Point(24, 129), new Point(24, 143));
			lines[2] = new LineData(new Point(132, 85), new Point(114, 94), new Point(113, 86), new Point(113, 100), new Point(133, 76), new Point(133, 90));
			lines[3] = new LineData(new Point(236, 73), new Point(312, 102), new Point(235, 70), new Point(235, 80), new Point(312, 99), new Point(312, 118));
			lines[4] = new LineData(new Point(223, 182), new Point(279, 210), new Point(222, 172), new Point(222, 186), new Point(280, 201), new Point(280, 214));
			lines[5] = new LineData(new Point(289, 194), new Point(322, 128), new Point(282, 192), new Point(293, 197), new Point(315, 123), new Point(322, 127));
			lines[6] = new LineData(new Point(255, 191), new Point(279, 203), new Point(254, 188), new Point(254, 201), new Point(280, 201), new Point(280, 214));
			return lines;
		}

		private void _input_Leave(object sender, System.EventArgs e)
		{
			// Shared by every input. Setting LineIndex to -1 clears the highlight, so fields whose
			// Enter handler sets no index (name, widths, counts) show none.
			this._statusBar.Text = "";
			this._pictureBox.LineIndex = -1;
		}

		private void _inputName_Enter(object sender, System.EventArgs e)
		{
			this._statusBar.Text = RS.PROJCALCFORMULA_UI_NAME;
		}

		private void _inputRoofLength_Enter(object sender, System.EventArgs e)
		{
			this._statusBar.Text = RS.PROJCALCFORMULA_UI_HFRT_ROOF_LENGTH;
			this._pictureBox.LineIndex = 0;
		}

		private void _inputRafterWidth_Enter(object sender, System.EventArgs e)
		{
			this._statusBar.Text = RS.PROJCALCFORMULA_UI_HFRT_RAFTER_WIDTH;
		}

		private void _inputRafterLength_Enter(object sender, System.EventArgs e)
		{
			this._statusBar.Text = RS.PROJCALCFORMULA_UI_HFRT_RAFTER_LENGTH;
			this._pictureBox.LineIndex = 1;
		}

		private void _inputRafterCenter_Enter(object sender, System.EventArgs e)
		{
			this._statusBar.Text = RS.PROJCALCFORMULA_UI_HFRT_RAFTER_CENTER;
			this._pictureBox.LineIndex = 2;
		}

		private void _inputCount_Enter(object sender, System.EventArgs e)
		{
			this._statusBar.Text = RS.PROJCALCFORMULA_UI_HFRT_COUNT;
		}

		private void _inputRoof2Length_Enter(object sender, EventArgs e)
		{
			this._statusBar.Text = RS.PROJCALCFORMULA_UI_HFRT_ROOF2_LENGTH;
			this._pictureBox.LineIndex = 3;
		}

		private void _inputRoof2FasciaLength_Enter(object sender, EventArgs e)
		{
			this._statusBar.Text = RS.PROJCALCFORMULA_UI_HFRT_ROOF2_FASCIA_LENGTH;
			this._pictureBox.LineIndex = 4;
		}

		private void _inputRoof2RafterWidth_Enter(object sender, EventArgs e)
		{
			this._statusBar.Text = RS.PROJCALCFORMULA_UI_HFRT_ROOF2_RAFTER_WIDTH;
		}

		private void _inputRoof2RafterLength_Enter(object sender, EventArgs e)
		{
			this._statusBar.Text = RS.PROJCALCFORMULA_UI_HFRT_ROOF2_RAFTER_LENGTH;
			this._pictureBox.LineIndex = 5;
		}

		private void _inputRoof2RafterCenter_Enter(object sender, EventArgs e)
		{
			this._statusBar.Text = RS.PROJCALCFORMULA_UI_HFRT_ROOF2_RAFTER_CENTER;
			this._pictureBox.LineIndex = 6;
		}

		private void _inputCount2_Enter(object sender, System.EventArgs e)
		{
			this._statusBar.Text = RS.PROJCALCFORMULA_UI_HFRT_COUNT2;
		}

		private void _infoButton_Click(object sender, EventArgs e)
		{
			// The using block disposes the window after the modal ShowDialog returns.
			using (InfoWindow win = new InfoWindow())
			{
				win.Initialize(23);
				win.Message = RS.PROJCALCFORMULA_UI_HFRT_INFO;
				win.ShowDialog(this);
			}
		}
	}
}
