/*
 * Dialog for editing a roof formula made of a main roof and up to two tie-in roofs, plus bundles
 * per square and, for one formula variant, a waste percentage. Initialize picks the formula type,
 * loads its values into the controls and sets which tie-in rows are active. While editing, leaving
 * a tie-in length field shows, enables or hides the rows below it, and the paint handler then
 * resizes the form to fit. ValidateXpert checks the inputs and SaveFormulaVars copies them back to
 * the formula. Enter handlers put hint text in the status bar and select a picture line; the
 * shared Leave handler clears both.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Xml.Serialization;
using System.Windows.Forms;
using Core;
using Core.Sys;
using Core.UI;
using LineData = Core.UI.LineData;
using Core.MP;
using Ixrerio.MP.ProjCalcFormula;
using Ixrerio.Data.Res;
using Ixrerio.Data.ProjCalcFormula;
using Ixrerio.UI.ProjCalcFormulaBase;

namespace Ixrerio.UI.ProjCalcFormula
{
	/// <summary>
	/// Summary description for FormulaHRFUI.
	/// </summary>
	public class FormulaHRFUI : BaseFormulaUI
	{
		/// <summary>
		/// True while the second roof's width and rise are enabled; set only by EnableRoof2 and
		/// DisableRoof2, and ValidateXpert checks the second roof's fields only when it is true.
		/// </summary>
		private bool _roof2Exists;
		/// <summary>
		/// True while the third roof's width and rise are enabled; set only by EnableRoof3 and
		/// DisableRoof3, and it decides whether roof 3 is validated and whether MakeRoof3 runs.
		/// </summary>
		private bool _roof3Exists;

		/// <summary>
		/// Set once in Initialize. It selects FormulaHRFW over FormulaHRF, shows the waste
		/// controls, and controls whether waste is loaded, validated and saved.
		/// </summary>
		private bool _userDefWst;
		/// <summary>
		/// Typed view of the base _formula. It is assigned only in Initialize, so SaveFormulaVars
		/// and the validation code depend on Initialize having run first.
		/// </summary>
		private FormulaHRFBase _formulaHRF;

		private System.Windows.Forms.Label label1;
		private System.Windows.Forms.Label label2;
		private System.Windows.Forms.Label label3;
		private System.Windows.Forms.Label label5;
		private System.Windows.Forms.TextBox _inputName;
		private System.Windows.Forms.Label label7;
		private System.Windows.Forms.Label label8;
		private Ixrerio.UI.ProjCalcFormulaBase.CalcPopUp _inputRoof1Length;
		private Ixrerio.UI.ProjCalcFormulaBase.CalcPopUp _inputRoof1Width;
		private Core.UI.FeetInchesSpinner _inputRoof1Rise;
		private Ixrerio.UI.ProjCalcFormulaBase.CalcPopUp _inputRoof2Length;
		private Ixrerio.UI.ProjCalcFormulaBase.CalcPopUp _inputRoof2Width;
		private Ixrerio.UI.ProjCalcFormulaBase.CalcPopUp _inputRoof3Length;
		private Ixrerio.UI.ProjCalcFormulaBase.CalcPopUp _inputRoof3Width;
		private System.Windows.Forms.Label label9;
		private System.Windows.Forms.Label label10;
		private System.Windows.Forms.Label label11;
		private System.Windows.Forms.Label label12;
		private Core.UI.FeetInchesSpinner _inputRoof2Rise;
		private System.Windows.Forms.Panel _panel3;
		private Core.UI.FeetInchesSpinner _inputRoof3Rise;
		private System.Windows.Forms.Label label6;
		private System.Windows.Forms.Panel _panel4;
		private Ixrerio.UI.ProjCalcFormulaBase.CountSpinner _inputBundle;
		private Ixrerio.UI.ProjCalcFormulaBase.CountSpinner _inputWaste;
		private System.Windows.Forms.Label label4;
		private System.Windows.Forms.Label label14;
		private System.Windows.Forms.Label label15;
		private System.Windows.Forms.Label label16;

		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.IContainer components;

		public FormulaHRFUI()
        {
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();
            ReplaceLanguage();
		}

		#region Component Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
            this.components = new System.ComponentModel.Container();
            System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(FormulaHRFUI));
            this.label1 = new System.Windows.Forms.Label();
            this._inputRoof1Length = new Ixrerio.UI.ProjCalcFormulaBase.CalcPopUp();
            this.label2 = new System.Windows.Forms.Label();
            this.label3 = new System.Windows.Forms.Label();
            this.label5 = new System.Windows.Forms.Label();
            this._inputName = new System.Windows.Forms.TextBox();
            this.label7 = new System.Windows.Forms.Label();
            this._inputBundle = new Ixrerio.UI.ProjCalcFormulaBase.CountSpinner(this.components);
            this.label8 = new System.Windows.Forms.Label();
            this._inputRoof1Width = new Ixrerio.UI.ProjCalcFormulaBase.CalcPopUp();
            this._inputRoof1Rise = new Core.UI.FeetInchesSpinner();
            this._inputRoof2Length = new Ixrerio.UI.ProjCalcFormulaBase.CalcPopUp();
            this._inputRoof2Width = new Ixrerio.UI.ProjCalcFormulaBase.CalcPopUp();
            this._inputRoof3Length = new Ixrerio.UI.ProjCalcFormulaBase.CalcPopUp();
            this._inputRoof3Width = new Ixrerio.UI.ProjCalcFormulaBase.CalcPopUp();
            this.label9 = new System.Windows.Forms.Label();
            this.label10 = new System.Windows.Forms.Label();
            this.label11 = new System.Windows.Forms.Label();
            this.label12 = new System.Windows.Forms.Label();
            this._inputRoof2Rise = new Core.UI.FeetInchesSpinner();
            this._panel3 = new System.Windows.Forms.Panel();
            this.label16 = new System.Windows.Forms.Label();
            this._inputRoof3Rise = new Core.UI.FeetInchesSpinner();
            this.label6 = new System.Windows.Forms.Label();
            this._panel4 = new System.Windows.Forms.Panel();
            this._inputWaste = new Ixrerio.UI.ProjCalcFormulaBase.CountSpinner(this.components);
            this.label4 = new System.Windows.Forms.Label();
            this.label14 = new System.Windows.Forms.Label();
            this.label15 = new System.Windows.Forms.Label();
            this._upperPanel.SuspendLayout();
            this._lowerPanel.SuspendLayout();
            this._panel3.SuspendLayout();
            this._panel4.SuspendLayout();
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
            this._lowerPanel.Controls.Add(this.label15);
            this._lowerPanel.Controls.Add(this.label14);
            this._lowerPanel.Controls.Add(this.label4);
            this._lowerPanel.Controls.Add(this._panel4);
            this._lowerPanel.Controls.Add(this._panel3);
            this._lowerPanel.Controls.Add(this._inputRoof2Rise);
            this._lowerPanel.Controls.Add(this.label12);
            this._lowerPanel.Controls.Add(this.label9);
            this._lowerPanel.Controls.Add(this._inputRoof2Width);
            this._lowerPanel.Controls.Add(this._inputRoof2Length);
            this._lowerPanel.Controls.Add(this._inputRoof1Rise);
            this._lowerPanel.Controls.Add(this._inputRoof1Width);
            this._lowerPanel.Controls.Add(this._inputName);
            this._lowerPanel.Controls.Add(this._inputRoof1Length);
            this._lowerPanel.Controls.Add(this.label5);
            this._lowerPanel.Controls.Add(this.label3);
            this._lowerPanel.Controls.Add(this.label2);
            this._lowerPanel.Controls.Add(this.label1);
            this._lowerPanel.Location = new System.Drawing.Point(12, 264);
            this._lowerPanel.Name = "_lowerPanel";
            this._lowerPanel.Size = new System.Drawing.Size(512, 264);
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
            this._statusBar.Location = new System.Drawing.Point(12, 536);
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
            this.label1.Location = new System.Drawing.Point(152, 8);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(50, 20);
            this.label1.TabIndex = 1;
            this.label1.Text = "Name:";
            this.label1.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // _inputRoof1Length
            // 
            this._inputRoof1Length.Expression = "";
            this._inputRoof1Length.Location = new System.Drawing.Point(98, 60);
            this._inputRoof1Length.MaxValue = 1.7976931348623157E+308;
            this._inputRoof1Length.MinValue = 0;
            this._inputRoof1Length.Name = "_inputRoof1Length";
            this._inputRoof1Length.Size = new System.Drawing.Size(72, 20);
            this._inputRoof1Length.TabIndex = 1;
            this._inputRoof1Length.ZeroAllowed = false;
            this._inputRoof1Length.Enter += new System.EventHandler(this._inputRoof1Length_Enter);
            this._inputRoof1Length.Leave += new System.EventHandler(this._input_Leave);
            // 
            // label2
            // 
            this.label2.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.label2.Location = new System.Drawing.Point(174, 60);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(42, 20);
            this.label2.TabIndex = 3;
            this.label2.Text = "Width:";
            this.label2.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // label3
            // 
            this.label3.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.label3.Location = new System.Drawing.Point(294, 61);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(42, 20);
            this.label3.TabIndex = 5;
            this.label3.Text = "Rise:";
            this.label3.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // label5
            // 
            this.label5.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.label5.Location = new System.Drawing.Point(10, 86);
            this.label5.Name = "label5";
            this.label5.Size = new System.Drawing.Size(104, 20);
            this.label5.TabIndex = 9;
            this.label5.Text = "Tie-in Roof:";
            this.label5.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // _inputName
            // 
            this._inputName.Location = new System.Drawing.Point(205, 8);
            this._inputName.Name = "_inputName";
            this._inputName.TabIndex = 0;
            this._inputName.Text = "";
            this._inputName.Leave += new System.EventHandler(this._input_Leave);
            this._inputName.Enter += new System.EventHandler(this._inputName_Enter);
            // 
            // label7
            // 
            this.label7.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.label7.Location = new System.Drawing.Point(102, 9);
            this.label7.Name = "label7";
            this.label7.Size = new System.Drawing.Size(115, 20);
            this.label7.TabIndex = 14;
            this.label7.Text = "Bundles Per Square:";
            this.label7.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // _inputBundle
            // 
            this._inputBundle.Increment = 1;
            this._inputBundle.Location = new System.Drawing.Point(221, 8);
            this._inputBundle.Name = "_inputBundle";
            this._inputBundle.ShowZero = true;
            this._inputBundle.Size = new System.Drawing.Size(72, 23);
            this._inputBundle.TabIndex = 0;
            this._inputBundle.ZeroAllowed = false;
            this._inputBundle.Enter += new System.EventHandler(this._inputBundle_Enter);
            this._inputBundle.Leave += new System.EventHandler(this._input_Leave);
            // 
            // label8
            // 
            this.label8.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.label8.Location = new System.Drawing.Point(65, 39);
            this.label8.Name = "label8";
            this.label8.Size = new System.Drawing.Size(152, 20);
            this.label8.TabIndex = 17;
            this.label8.Text = "Anticipated waste percentage:";
            this.label8.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // _inputRoof1Width
            // 
            this._inputRoof1Width.Expression = "";
            this._inputRoof1Width.Location = new System.Drawing.Point(219, 60);
            this._inputRoof1Width.MaxValue = 1.7976931348623157E+308;
            this._inputRoof1Width.MinValue = 0;
            this._inputRoof1Width.Name = "_inputRoof1Width";
            this._inputRoof1Width.Size = new System.Drawing.Size(72, 20);
            this._inputRoof1Width.TabIndex = 2;
            this._inputRoof1Width.ZeroAllowed = false;
            this._inputRoof1Width.Enter += new System.EventHandler(this._inputRoof1Width_Enter);
            this._inputRoof1Width.Leave += new System.EventHandler(this._input_Leave);
            // 
            // _inputRoof1Rise
            // 
            this._inputRoof1Rise.InchesOnly = false;
            this._inputRoof1Rise.Location = new System.Drawing.Point(340, 60);
            this._inputRoof1Rise.MaxLength = 10;
            this._inputRoof1Rise.MaxValue = 100;
            this._inputRoof1Rise.MinValue = 0;
            this._inputRoof1Rise.Name = "_inputRoof1Rise";
            this._inputRoof1Rise.ResolveToInchesIfTextIsAmbiguous = false;
            this._inputRoof1Rise.Size = new System.Drawing.Size(72, 23);
            this._inputRoof1Rise.TabIndex = 3;
            this._inputRoof1Rise.Value = 0;
            this._inputRoof1Rise.ZeroAllowed = false;
            this._inputRoof1Rise.Enter += new System.EventHandler(this._inputRoof1Rise_Enter);
            this._inputRoof1Rise.Leave += new System.EventHandler(this._input_Leave);
            // 
            // _inputRoof2Length
            // 
            this._inputRoof2Length.Expression = "";
            this._inputRoof2Length.Location = new System.Drawing.Point(97, 112);
            this._inputRoof2Length.MaxValue = 1.7976931348623157E+308;
            this._inputRoof2Length.MinValue = 0;
            this._inputRoof2Length.Name = "_inputRoof2Length";
            this._inputRoof2Length.Size = new System.Drawing.Size(72, 20);
            this._inputRoof2Length.TabIndex = 4;
            this._inputRoof2Length.ZeroAllowed = false;
            this._inputRoof2Length.Enter += new System.EventHandler(this._inputRoof2Length_Enter);
            this._inputRoof2Length.Leave += new System.EventHandler(this._inputRoof2Length_Leave);
            // 
            // _inputRoof2Width
            // 
            this._inputRoof2Width.Enabled = false;
            this._inputRoof2Width.Expression = "";
            this._inputRoof2Width.Location = new System.Drawing.Point(220, 112);
            this._inputRoof2Width.MaxValue = 1.7976931348623157E+308;
            this._inputRoof2Width.MinValue = 0;
            this._inputRoof2Width.Name = "_inputRoof2Width";
            this._inputRoof2Width.Size = new System.Drawing.Size(72, 20);
            this._inputRoof2Width.TabIndex = 5;
            this._inputRoof2Width.ZeroAllowed = false;
            this._inputRoof2Width.Enter += new System.EventHandler(this._inputRoof2Width_Enter);
            this._inputRoof2Width.Leave += new System.EventHandler(this._input_Leave);
            // 
            // _inputRoof3Length
            // 
            this._inputRoof3Length.Expression = "";
            this._inputRoof3Length.Location = new System.Drawing.Point(98, 28);
            this._inputRoof3Length.MaxValue = 1.7976931348623157E+308;
            this._inputRoof3Length.MinValue = 0;
            this._inputRoof3Length.Name = "_inputRoof3Length";
            this._inputRoof3Length.Size = new System.Drawing.Size(72, 20);
            this._inputRoof3Length.TabIndex = 0;
            this._inputRoof3Length.ZeroAllowed = false;
            this._inputRoof3Length.Enter += new System.EventHandler(this._inputRoof3Length_Enter);
            this._inputRoof3Length.Leave += new System.EventHandler(this._inputRoof3Length_Leave);
            // 
            // _inputRoof3Width
            // 
            this._inputRoof3Width.Enabled = false;
            this._inputRoof3Width.Expression = "";
            this._inputRoof3Width.Location = new System.Drawing.Point(221, 28);
            this._inputRoof3Width.MaxValue = 1.7976931348623157E+308;
            this._inputRoof3Width.MinValue = 0;
            this._inputRoof3Width.Name = "_inputRoof3Width";
            this._inputRoof3Width.Size = new System.Drawing.Size(72, 20);
            this._inputRoof3Width.TabIndex = 1;
            this._inputRoof3Width.ZeroAllowed = false;
            this._inputRoof3Width.Enter += new System.EventHandler(this._inputRoof3Width_Enter);
            this._inputRoof3Width.Leave += new System.EventHandler(this._input_Leave);
            // 
            // label9
            // 
            this.label9.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.label9.Location = new System.Drawing.Point(174, 112);
            this.label9.Name = "label9";
            this.label9.Size = new System.Drawing.Size(42, 20);
            this.label9.TabIndex = 24;
            this.label9.Text = "Width:";
            this.label9.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // label10
            // 
            this.label10.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.label10.Location = new System.Drawing.Point(174, 28);
            this.label10.Name = "label10";
            this.label10.Size = new System.Drawing.Size(44, 20);
            this.label10.TabIndex = 25;
            this.label10.Text = "Width:";
            this.label10.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // label11
            // 
            this.label11.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.label11.Location = new System.Drawing.Point(10, 2);
            this.label11.Name = "label11";
            this.label11.Size = new System.Drawing.Size(184, 20);
            this.label11.TabIndex = 26;
            this.label11.Text = "Second Tie-in Roof:";
            this.label11.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // label12
            // 
            this.label12.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.label12.Location = new System.Drawing.Point(296, 113);
            this.label12.Name = "label12";
            this.label12.Size = new System.Drawing.Size(42, 20);
            this.label12.TabIndex = 27;
            this.label12.Text = "Rise:";
            this.label12.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // _inputRoof2Rise
            // 
            this._inputRoof2Rise.Enabled = false;
            this._inputRoof2Rise.InchesOnly = false;
            this._inputRoof2Rise.Location = new System.Drawing.Point(341, 112);
            this._inputRoof2Rise.MaxLength = 10;
            this._inputRoof2Rise.MaxValue = 100;
            this._inputRoof2Rise.MinValue = 0;
            this._inputRoof2Rise.Name = "_inputRoof2Rise";
            this._inputRoof2Rise.ResolveToInchesIfTextIsAmbiguous = false;
            this._inputRoof2Rise.Size = new System.Drawing.Size(72, 23);
            this._inputRoof2Rise.TabIndex = 6;
            this._inputRoof2Rise.Value = 0;
            this._inputRoof2Rise.ZeroAllowed = false;
            this._inputRoof2Rise.Enter += new System.EventHandler(this._inputRoof2Rise_Enter);
            this._inputRoof2Rise.Leave += new System.EventHandler(this._input_Leave);
            // 
            // _panel3
            // 
            this._panel3.Controls.Add(this.label16);
            this._panel3.Controls.Add(this.label11);
            this._panel3.Controls.Add(this._inputRoof3Length);
            this._panel3.Controls.Add(this.label10);
            this._panel3.Controls.Add(this._inputRoof3Width);
            this._panel3.Controls.Add(this._inputRoof3Rise);
            this._panel3.Controls.Add(this.label6);
            this._panel3.Location = new System.Drawing.Point(0, 136);
            this._panel3.Name = "_panel3";
            this._panel3.Size = new System.Drawing.Size(512, 54);
            this._panel3.TabIndex = 7;
            // 
            // label16
            // 
            this.label16.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.label16.Location = new System.Drawing.Point(36, 28);
            this.label16.Name = "label16";
            this.label16.Size = new System.Drawing.Size(58, 20);
            this.label16.TabIndex = 35;
            this.label16.Text = "Length:";
            this.label16.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // _inputRoof3Rise
            // 
            this._inputRoof3Rise.Enabled = false;
            this._inputRoof3Rise.InchesOnly = false;
            this._inputRoof3Rise.Location = new System.Drawing.Point(342, 28);
            this._inputRoof3Rise.MaxLength = 10;
            this._inputRoof3Rise.MaxValue = 100;
            this._inputRoof3Rise.MinValue = 0;
            this._inputRoof3Rise.Name = "_inputRoof3Rise";
            this._inputRoof3Rise.ResolveToInchesIfTextIsAmbiguous = false;
            this._inputRoof3Rise.Size = new System.Drawing.Size(72, 23);
            this._inputRoof3Rise.TabIndex = 2;
            this._inputRoof3Rise.Value = 0;
            this._inputRoof3Rise.ZeroAllowed = false;
            this._inputRoof3Rise.Enter += new System.EventHandler(this._inputRoof3Rise_Enter);
            this._inputRoof3Rise.Leave += new System.EventHandler(this._input_Leave);
            // 
            // label6
            // 
            this.label6.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.label6.Location = new System.Drawing.Point(296, 29);
            this.label6.Name = "label6";
            this.label6.Size = new System.Drawing.Size(42, 20);
            this.label6.TabIndex = 34;
            this.label6.Text = "Rise:";
            this.label6.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // _panel4
            // 
            this._panel4.Controls.Add(this._inputWaste);
            this._panel4.Controls.Add(this.label7);
            this._panel4.Controls.Add(this._inputBundle);
            this._panel4.Controls.Add(this.label8);
            this._panel4.Location = new System.Drawing.Point(0, 194);
            this._panel4.Name = "_panel4";
            this._panel4.Size = new System.Drawing.Size(512, 64);
            this._panel4.TabIndex = 8;
            // 
            // _inputWaste
            // 
            this._inputWaste.Increment = 1;
            this._inputWaste.Location = new System.Drawing.Point(221, 38);
            this._inputWaste.Name = "_inputWaste";
            this._inputWaste.ShowZero = true;
            this._inputWaste.Size = new System.Drawing.Size(72, 23);
            this._inputWaste.TabIndex = 1;
            this._inputWaste.ZeroAllowed = false;
            this._inputWaste.Enter += new System.EventHandler(this._inputWaste_Enter);
            this._inputWaste.Leave += new System.EventHandler(this._input_Leave);
            // 
            // label4
            // 
            this.label4.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.label4.Location = new System.Drawing.Point(10, 34);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(104, 20);
            this.label4.TabIndex = 35;
            this.label4.Text = "Main Roof:";
            this.label4.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // label14
            // 
            this.label14.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.label14.Location = new System.Drawing.Point(36, 112);
            this.label14.Name = "label14";
            this.label14.Size = new System.Drawing.Size(58, 20);
            this.label14.TabIndex = 36;
            this.label14.Text = "Length:";
            this.label14.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // label15
            // 
            this.label15.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.label15.Location = new System.Drawing.Point(42, 60);
            this.label15.Name = "label15";
            this.label15.Size = new System.Drawing.Size(52, 20);
            this.label15.TabIndex = 37;
            this.label15.Text = "Length:";
            this.label15.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // FormulaHRFUI
            // 
            this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
            this.ClientSize = new System.Drawing.Size(536, 583);
            this.Name = "FormulaHRFUI";
            this.Text = "";
            this._upperPanel.ResumeLayout(false);
            this._lowerPanel.ResumeLayout(false);
            this._panel3.ResumeLayout(false);
            this._panel4.ResumeLayout(false);
            this.ResumeLayout(false);

        }
		#endregion

        /// <summary>
        /// Builds the formula over the given storage and fills every control from it. The
        /// userDefinedWaste flag chooses the formula variant that also carries a waste value.
        /// </summary>
        public  void Initialize(Core.Sys.ABSymbolTree3Doc storage, bool userDefinedWaste)
		{
			_userDefWst = userDefinedWaste;
			if(_userDefWst)
			{
				FormulaHRFW f = new FormulaHRFW(storage);
				// The base Initialize stores the formula in _formula, which the next line casts to
				// the shared base type.
				Initialize(f);
                _formulaHRF = (FormulaHRFBase)_formula;
			}
			else
			{
                FormulaHRF f = new FormulaHRF(storage);
				Initialize(f);
                _formulaHRF = (FormulaHRFBase)_formula;
			}

			// The waste label and spinner appear only for the user-defined-waste variant.
			label8.Visible = _userDefWst;
			_inputWaste.Visible = _userDefWst;

			Text = _userDefWst ? RS.FRMLA_HRFW_DESC : RS.FRMLA_HRF_DESC;

			// Row state comes from the stored lengths. If roof 2's length is zero, the roof 3
			// panel is hidden even when roof 3 has a stored length. Example: Roof2Length 12 and
			// Roof3Length 0 enable roof 2 and leave roof 3 disabled. The width and rise values
			// loaded below replace the zeros that the Disable and Kill calls write.
			if(_formulaHRF.Roof2Length != 0)
			{
				EnableRoof2();
			
				if(_formulaHRF.Roof3Length != 0)
				{
					EnableRoof3();
				}
				else
					DisableRoof3();
			}
			else
			{
				DisableRoof2();
				KillRoof3();
			}

			_inputName.Text = _formulaHRF.Alias;

			_inputRoof1Length.Text = SysConvert.FeetToString(_formulaHRF.Roof1Length);
			_inputRoof1Length.Expression = _formulaHRF.Roof1LengthCalc;
			_inputRoof1Length.MaxValue = FormulaHRFBase.MAX_ROOF_LEN;
			_inputRoof1Length.MinValue = FormulaHRFBase.MIN_ROOF_LEN;

			_inputRoof1Width.Text = SysConvert.FeetToString(_formulaHRF.Roof1Width);
			_inputRoof1Width.Expression = _formulaHRF.Roof1WidthCalc;
			_inputRoof1Width.MaxValue = FormulaHRFBase.MAX_ROOF_WID;
			_inputRoof1Width.MinValue = FormulaHRFBase.MIN_ROOF_WID;

			_inputRoof1Rise.Increment = 6;
			_inputRoof1Rise.MaxValue = FormulaHRFBase.MAX_ROOF_RISE;
			_inputRoof1Rise.MinValue = FormulaHRFBase.MIN_ROOF_RISE;
			_inputRoof1Rise.Value = _formulaHRF.Roof1Rise;

			// Zero is allowed for the tie-in lengths because a zero length is how a tie-in roof is
			// marked absent. Roof 1 keeps the designer's ZeroAllowed of false.
			_inputRoof2Length.ZeroAllowed = true;
			_inputRoof2Length.Text = SysConvert.FeetToString(_formulaHRF.Roof2Length);
			_inputRoof2Length.Expression = _formulaHRF.Roof2LengthCalc;
			_inputRoof2Length.MaxValue = FormulaHRFBase.MAX_ROOF_LEN;
			_inputRoof2Length.MinValue = FormulaHRFBase.MIN_ROOF_LEN;

			_inputRoof2Width.Text = SysConvert.FeetToString(_formulaHRF.Roof2Width);
			_inputRoof2Width.Expression = _formulaHRF.Roof2WidthCalc;
			_inputRoof2Width.MaxValue = FormulaHRFBase.MAX_ROOF_WID;
			_inputRoof2Width.MinValue = FormulaHRFBase.MIN_ROOF_WID;

			_inputRoof2Rise.Increment = 6;
			_inputRoof2Rise.MaxValue = FormulaHRFBase.MAX_ROOF_RISE;
			_inputRoof2Rise.MinValue = FormulaHRFBase.MIN_ROOF_RISE;
			_inputRoof2Rise.Value = _formulaHRF.Roof2Rise;

			_inputRoof3Length.ZeroAllowed = true;
			_inputRoof3Length.Text = SysConvert.FeetToString(_formulaHRF.Roof3Length);
			_inputRoof3Length.Expression = _formulaHRF.Roof3LengthCalc;
			_inputRoof3Length.MaxValue = FormulaHRFBase.MAX_ROOF_LEN;
			_inputRoof3Length.MinValue = FormulaHRFBase.MIN_ROOF_LEN;

			_inputRoof3Width.Text = SysConvert.FeetToString(_formulaHRF.Roof3Width);
			_inputRoof3Width.Expression = _formulaHRF.Roof3WidthCalc;
			_inputRoof3Width.MaxValue = FormulaHRFBase.MAX_ROOF_WID;
			_inputRoof3Width.MinValue = FormulaHRFBase.MIN_ROOF_WID;

			_inputRoof3Rise.Increment = 6;
			_inputRoof3Rise.MaxValue = FormulaHRFBase.MAX_ROOF_RISE;
			_inputRoof3Rise.MinValue = FormulaHRFBase.MIN_ROOF_RISE;
			_inputRoof3Rise.Value = _formulaHRF.Roof3Rise;


			// The spinner holds integers, so a stored value such as 3.7 is truncated to 3 by the
			// cast.
			_inputBundle.Value = (int)_formulaHRF.Bundle;
			_inputBundle.MinValue = (int)FormulaHRFBase.MIN_BUN;
			_inputBundle.MaxValue = (int)FormulaHRFBase.MAX_BUN;

			if(_userDefWst)
			{
				_inputWaste.Increment = 5;
				_inputWaste.ZeroAllowed = true;
				// This cast is valid because the _userDefWst branch above created a FormulaHRFW.
				_inputWaste.Value = (int)((FormulaHRFW)_formulaHRF).Waste;
				_inputWaste.MinValue = (int)FormulaHRFBase.MIN_WST;
				_inputWaste.MaxValue = (int)FormulaHRFBase.MAX_WST;
			}

			this.Paint += new PaintEventHandler(FormulaHRFUI_Paint);

			// Refresh raises a paint, which runs FormulaHRFUI_Paint to fit the form height to the
			// current panel layout.
			Refresh();
			_pictureBox.Lines = GetLines();
		}

		/// <summary>
		/// Copies every control back into the formula. Lengths and widths are parsed from text with
		/// StringToFeet, and each field's expression is saved beside its value. Roof 2 and roof 3
		/// fields are written whatever _roof2Exists and _roof3Exists hold.
		/// </summary>
		protected override void SaveFormulaVars()
		{
			_formulaHRF.Alias = _inputName.Text;

			_formulaHRF.Roof1Length = SysConvert.StringToFeet(_inputRoof1Length.Text);
			_formulaHRF.Roof1LengthCalc = _inputRoof1Length.Expression;
			_formulaHRF.Roof1Width = SysConvert.StringToFeet(_inputRoof1Width.Text);
			_formulaHRF.Roof1WidthCalc = _inputRoof1Width.Expression;
			_formulaHRF.Roof1Rise = _inputRoof1Rise.Value;

			_formulaHRF.Roof2Length = SysConvert.StringToFeet(_inputRoof2Length.Text);
			_formulaHRF.Roof2LengthCalc = _inputRoof2Length.Expression;
			_formulaHRF.Roof2Width = SysConvert.StringToFeet(_inputRoof2Width.Text);
			_formulaHRF.Roof2WidthCalc = _inputRoof2Width.Expression;
			_formulaHRF.Roof2Rise = _inputRoof2Rise.Value;

			_formulaHRF.Roof3Length = SysConvert.StringToFeet(_inputRoof3Length.Text);
			_formulaHRF.Roof3LengthCalc = _inputRoof3Length.Expression;
			_formulaHRF.Roof3Width = SysConvert.StringToFeet(_inputRoof3Width.Text);
			_formulaHRF.Roof3WidthCalc = _inputRoof3Width.Expression;
			_formulaHRF.Roof3Rise = _inputRoof3Rise.Value;

			// Converts the integer spinner value back to the formula's double.
			_formulaHRF.Bundle = (double)_inputBundle.Value;

			if(_userDefWst)
			{
				((FormulaHRFW)_formulaHRF).Waste = (double)_inputWaste.Value;
			}
		}

		/// <summary>
		/// Checks the fields in tab order and returns false at the first one that fails. The second
		/// and third roofs are checked only while their rows are enabled.
		/// </summary>
		protected override bool ValidateXpert()
		{
			if(!ValidateName(_inputName, true))
				return false;

			if(!ValidateCalc(_inputRoof1Length, true))
				return false;

			if(!ValidateCalc(_inputRoof1Width, true))
				return false;

			if(!ValidateSpinner(_inputRoof1Rise, true))
				return false;

			if(_roof2Exists)
			{
				if(!ValidateCalc(_inputRoof2Length, true))
					return false;

				if(!ValidateCalc(_inputRoof2Width, true))
					return false;

				if(!ValidateSpinner(_inputRoof2Rise, true))
					return false;

				// A tie-in roof may not be wider than the main roof is long. Example: main length
				// 30 and roof 2 width 32 show the notice, focus the width and return false; a
				// width of exactly 30 passes.
				if(SysConvert.StringToFeet(_inputRoof2Width.Text) > SysConvert.StringToFeet(_inputRoof1Length.Text))
				{
					ShowNoticeMessageBox(RS.PROJCALCFORMULA_UI_HRF_ROOF2_ERROR);
					_inputRoof2Width.Focus();
					return false;
				}
			}

			if(_roof3Exists)
			{
				if(!ValidateCalc(_inputRoof3Length, true))
					return false;

				if(!ValidateCalc(_inputRoof3Width, true))
					return false;

				if(!ValidateSpinner(_inputRoof3Rise, true))
					return false;

				if(SysConvert.StringToFeet(_inputRoof3Width.Text) > SysConvert.StringToFeet(_inputRoof1Length.Text))
				{
					ShowNoticeMessageBox(RS.PROJCALCFORMULA_UI_HRF_ROOF3_ERROR);
					_inputRoof3Width.Focus();
					return false;
				}
			}

			// The bundle count is always checked; the waste count is checked only for the waste
			// variant.
			if(!ValidateCount(_inputBundle, true))
				return false;

			if(_userDefWst)
			{
				if(!ValidateCount(_inputWaste, true))
					return false;
			}

			return true;
		}

		/// <summary>
		/// Returns six picture lines, each built from six points. Their positions 0 to 5 are the
		/// LineIndex values the Enter handlers use, so changing the order here changes which field
		/// highlights which line.
		/// </summary>
		private LineData[] GetLines()
		{
			LineData[] l = new LineData[6];

			l[0] = new LineData(new Point(287,94),new Point(161,140), new Point(288, 89), new Point(288, 97), new Point(160, 131), new Point(160, 144));
			l[1] = new LineData(new Point(159,140),new Point(36,120), new Point(35, 112), new Point(35, 124), new Point(160, 131), new Point(160, 144));
			l[2] = new LineData(new Point(25,40), new Point(25,97), new Point(21, 38), new Point(124, 52), new Point(20, 97), new Point(32, 99));

			l[3] = new LineData(new Point(212,38), new Point(317,52), new Point(211, 34), new Point(211, 69), new Point(318, 48), new Point(318, 83));
			l[4] = new LineData(new Point(318,142),new Point(360,127), new Point(317, 130), new Point(317, 145), new Point(361, 115), new Point(361, 131));
			l[5] = new LineData(new Point(369,75), new Point(369,102), new Point(373, 73), new Point(321, 86), new Point(373, 101), new Point(363, 104));


			return l;
		}

		/// <summary>
		/// Clears the hint and sets LineIndex to -1, a value outside the 0 to 5 range of GetLines,
		/// so no line is selected.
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

		/// <summary>
		/// Each Enter handler sets its field's hint and, for roof dimensions, the index of its line
		/// from GetLines.
		/// </summary>
		private void _inputRoof1Length_Enter(object sender, System.EventArgs e)
		{
			_statusBar.Text = RS.PROJCALCFORMULA_UI_HRF_ROOF1_LENGTH;
			_pictureBox.LineIndex = 0;
		}

		private void _inputRoof1Width_Enter(object sender, System.EventArgs e)
		{
			_statusBar.Text = RS.PROJCALCFORMULA_UI_HRF_ROOF1_WIDTH;
			_pictureBox.LineIndex = 1;
		}

		private void _inputRoof1Rise_Enter(object sender, System.EventArgs e)
		{
			_statusBar.Text = RS.PROJCALCFORMULA_UI_HRF_ROOF1_RISE;
			_pictureBox.LineIndex = 2;
		}

		private void _inputRoof2Length_Enter(object sender, System.EventArgs e)
		{
			_statusBar.Text = RS.PROJCALCFORMULA_UI_HRF_ROOF2_LENGTH;
			_pictureBox.LineIndex = 3;
		}

		private void _inputRoof2Width_Enter(object sender, System.EventArgs e)
		{
			_statusBar.Text = RS.PROJCALCFORMULA_UI_HRF_ROOF2_WIDTH;
			_pictureBox.LineIndex = 4;
		}

		private void _inputRoof2Rise_Enter(object sender, System.EventArgs e)
		{
			_statusBar.Text = RS.PROJCALCFORMULA_UI_HRF_ROOF2_RISE;
			_pictureBox.LineIndex = 5;
		}

		/// <summary>
		/// The third roof reuses indices 3 to 5, the same lines as the second roof.
		/// </summary>
		private void _inputRoof3Length_Enter(object sender, System.EventArgs e)
		{
			_statusBar.Text = RS.PROJCALCFORMULA_UI_HRF_ROOF3_LENGTH;
			_pictureBox.LineIndex = 3;
		}

		private void _inputRoof3Width_Enter(object sender, System.EventArgs e)
		{
			_statusBar.Text = RS.PROJCALCFORMULA_UI_HRF_ROOF3_WIDTH;
			_pictureBox.LineIndex = 4;
		}

		private void _inputRoof3Rise_Enter(object sender, System.EventArgs e)
		{
			_statusBar.Text = RS.PROJCALCFORMULA_UI_HRF_ROOF3_RISE;
			_pictureBox.LineIndex = 5;
		}

		private void _inputBundle_Enter(object sender, System.EventArgs e)
		{
			_statusBar.Text = RS.PROJCALCFORMULA_UI_HRF_BUNDLE;
		}

		private void _inputWaste_Enter(object sender, System.EventArgs e)
		{
			_statusBar.Text = RS.PROJCALCFORMULA_UI_HRFW_WASTE;
		}

		/// <summary>
		/// Runs the shared leave step and then updates the layout. A zero length hides roof 3,
		/// disables roof 2 and moves focus to the bundle spinner. Any other length shows a fresh
		/// roof 3 row if roof 3 is not enabled, then enables roof 2 and focuses its width. Example:
		/// typing 20 and tabbing out shows roof 3 below roof 2 with its width and rise disabled.
		/// </summary>
		private void _inputRoof2Length_Leave(object sender, System.EventArgs e)
		{
			_input_Leave(null, null);

			if(SysConvert.StringToFeet(_inputRoof2Length.Text) == 0)
			{
				KillRoof3();
				DisableRoof2();
				_inputBundle.Focus();
				Refresh();
				return;
			}
			if(!_roof3Exists)
			{
				MakeRoof3();
			}
			EnableRoof2();
			Refresh();
		}

		/// <summary>
		/// A zero length disables roof 3's width and rise and moves focus to the bundle spinner;
		/// any other length enables them and focuses the width.
		/// </summary>
		private void _inputRoof3Length_Leave(object sender, System.EventArgs e)
		{
			_input_Leave(null, null);

			if(SysConvert.StringToFeet(_inputRoof3Length.Text) == 0)
			{
				DisableRoof3();
				_inputBundle.Focus();
				Refresh();
				return;
			}
			EnableRoof3();
			Refresh();
		}

		/// <summary>
		/// Clears the flag, disables width and rise, and zeroes them. The length field stays
		/// editable so roof 2 can be turned back on.
		/// </summary>
		private void DisableRoof2()
		{
			_roof2Exists = false;

			_inputRoof2Width.Enabled = false;
			_inputRoof2Rise.Enabled = false;

			_inputRoof2Width.Text = SysConvert.FeetToString(0);
			_inputRoof2Rise.Value = 0;
		}

		/// <summary>
		/// Same as DisableRoof2 for the third roof; its length field stays editable.
		/// </summary>
		private void DisableRoof3()
		{
			_roof3Exists = false;

			_inputRoof3Width.Enabled = false;
			_inputRoof3Rise.Enabled = false;

			_inputRoof3Width.Text = SysConvert.FeetToString(0);
			_inputRoof3Rise.Value = 0;
		}

		/// <summary>
		/// Sets the flag, enables width and rise, and moves focus to the width so entry continues
		/// there.
		/// </summary>
		private void EnableRoof2()
		{
			_roof2Exists = true;

			_inputRoof2Width.Enabled = true;
			_inputRoof2Rise.Enabled = true;

			_inputRoof2Width.Focus();
		}

		/// <summary>
		/// Same as EnableRoof2 for the third roof.
		/// </summary>
		private void EnableRoof3()
		{
			_roof3Exists = true;

			_inputRoof3Width.Enabled = true;
			_inputRoof3Rise.Enabled = true;

			_inputRoof3Width.Focus();
		}

		/// <summary>
		/// Shows roof 3 with zeroed values, places it 4 pixels below roof 2's rise spinner, and
		/// moves the bundle/waste panel directly under it. Roof 3 stays disabled until its own
		/// length is entered.
		/// </summary>
		private void MakeRoof3()
		{
			_panel3.Visible = true;
			_inputRoof3Length.Text = SysConvert.FeetToString(0);
			_inputRoof3Width.Text = SysConvert.FeetToString(0);
			_inputRoof3Rise.Value = 0;
			_panel3.Location = new Point(0, _inputRoof2Rise.Bottom + 4);
			_panel4.Location = new Point(0, _panel3.Bottom);
			DisableRoof3();
		}

		/// <summary>
		/// Hides and zeroes roof 3 and moves the bundle/waste panel into roof 3's place, closing
		/// the gap.
		/// </summary>
		private void KillRoof3()
		{
			_panel3.Visible = false;
			_inputRoof3Length.Text = SysConvert.FeetToString(0);
			_inputRoof3Width.Text = SysConvert.FeetToString(0);
			_inputRoof3Rise.Value = 0;
			_panel4.Location = _panel3.Location;
			DisableRoof3();
		}

		/// <summary>
		/// Fits the layout on each paint: the lower panel ends 4 pixels below the bundle panel, the
		/// status bar sits 8 below that, and the form ends 40 below the status bar. Example: a
		/// bundle panel at y 194 with height 64 ends at 258, so the lower panel height becomes 262.
		/// </summary>
		private void FormulaHRFUI_Paint(object sender, System.Windows.Forms.PaintEventArgs e)
		{
			_lowerPanel.Height = _panel4.Bottom + 4;
			_statusBar.Top = _lowerPanel.Bottom + 8;
			Height = _statusBar.Bottom + 40;
		}
	}
}
