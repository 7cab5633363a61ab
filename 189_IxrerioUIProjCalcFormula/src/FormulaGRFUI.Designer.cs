using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using Ixrerio.MP.ProjCalcFormula;
using Ixrerio.Data.Res;
using Ixrerio.Data.ProjCalcFormula;
using Core.Sys;
using Core.UI;
using LineData = Core.UI.LineData;

namespace Ixrerio.UI.ProjCalcFormula
{
	public class FormulaGRFUI : BaseFormulaUI
	{
		private bool _roof2Exists;
		private bool _roof3Exists;
		private FormulaGRF _formulaGRF;
		private Label label1;
		private Label label2;
		private Label label3;
		private Label label5;
		private TextBox _inputName;
		private Label label8;
		private Ixrerio.UI.ProjCalcFormulaBase.CalcPopUp _inputRoof1Length;
		private Ixrerio.UI.ProjCalcFormulaBase.CalcPopUp _inputRoof1Width;
		private Core.UI.FeetInchesSpinner _inputRoof1Rise;
		private Ixrerio.UI.ProjCalcFormulaBase.CalcPopUp _inputRoof2Length;
		private Ixrerio.UI.ProjCalcFormulaBase.CalcPopUp _inputRoof2Width;
		private Ixrerio.UI.ProjCalcFormulaBase.CalcPopUp _inputRoof3Length;
		private Ixrerio.UI.ProjCalcFormulaBase.CalcPopUp _inputRoof3Width;
		private Label label9;
		private Label label10;
		private Label label11;
		private Label label12;
		private Core.UI.FeetInchesSpinner _inputRoof2Rise;
		private Panel _panel3;
		private Core.UI.FeetInchesSpinner _inputRoof3Rise;
		private Label label6;
		private Panel _panel4;
		private Ixrerio.UI.ProjCalcFormulaBase.CountSpinner _inputBundle;
		private Label label4;
		private Label label13;
		private Label label14;
		private Label label15;

		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.IContainer components = null;

		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(FormulaGRFUI));
			this.label1 = new System.Windows.Forms.Label();
			this._inputRoof1Length = new Ixrerio.UI.ProjCalcFormulaBase.CalcPopUp();
			this.label2 = new System.Windows.Forms.Label();
			this.label3 = new System.Windows.Forms.Label();
			this.label5 = new System.Windows.Forms.Label();
			this._inputName = new System.Windows.Forms.TextBox();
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
			this._inputRoof3Rise = new Core.UI.FeetInchesSpinner();
			this.label6 = new System.Windows.Forms.Label();
			this.label15 = new System.Windows.Forms.Label();
			this._panel4 = new System.Windows.Forms.Panel();
			this.label4 = new System.Windows.Forms.Label();
			this.label13 = new System.Windows.Forms.Label();
			this.label14 = new System.Windows.Forms.Label();
			this._upperPanel.SuspendLayout();
			this._lowerPanel.SuspendLayout();
			this._panel3.SuspendLayout();
			this._panel4.SuspendLayout();
			this.SuspendLayout();
			// 
			// _upperPanel
			// 
			this._upperPanel.Name = "_upperPanel";
			this._upperPanel.TabIndex = 1;
			// 
			// _lowerPanel
			// 
            this._lowerPanel.Controls.Add(this.label14);
            this._lowerPanel.Controls.Add(this.label13);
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
			this._lowerPanel.Size = new System.Drawing.Size(512, 240);
			this._lowerPanel.TabIndex = 0;
			// 
			// _pictureBox
			// 
			((System.Windows.Forms.PictureBox)(this._pictureBox)).Image = ((System.Drawing.Image)(resources.GetObject("_pictureBox.Image")));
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
			this._statusBar.Location = new System.Drawing.Point(12, 520);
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
			this.label1.Location = new System.Drawing.Point(100, 8);
			this.label1.Name = "label1";
			this.label1.Size = new System.Drawing.Size(84, 20);
			this.label1.TabIndex = 1;
			this.label1.Text = "Name:";
			this.label1.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			// 
			// _inputRoof1Length
			// 
			this._inputRoof1Length.Expression = "";
			this._inputRoof1Length.Location = new System.Drawing.Point(84, 62);
			this._inputRoof1Length.MaxValue = 1.7976931348623157E+308;
			this._inputRoof1Length.MinValue = 0;
			this._inputRoof1Length.Name = "_inputRoof1Length";
			this._inputRoof1Length.Size = new System.Drawing.Size(70, 20);
			this._inputRoof1Length.TabIndex = 1;
			this._inputRoof1Length.ZeroAllowed = false;
			this._inputRoof1Length.Enter += new System.EventHandler(this._inputRoof1Length_Enter);
			this._inputRoof1Length.Leave += new System.EventHandler(this._input_Leave);
			// 
			// label2
			// 
			this.label2.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.label2.Location = new System.Drawing.Point(24, 62);
			this.label2.Name = "label2";
			this.label2.Size = new System.Drawing.Size(56, 20);
			this.label2.TabIndex = 3;
			this.label2.Text = "Length:";
			this.label2.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			// 
			// label3
			// 
			this.label3.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.label3.Location = new System.Drawing.Point(296, 61);
			this.label3.Name = "label3";
			this.label3.Size = new System.Drawing.Size(56, 20);
			this.label3.TabIndex = 5;
			this.label3.Text = "Rise:";
			this.label3.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			// 
			// label5
			// 
			this.label5.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.label5.Location = new System.Drawing.Point(24, 118);
			this.label5.Name = "label5";
			this.label5.Size = new System.Drawing.Size(56, 20);
			this.label5.TabIndex = 9;
			this.label5.Text = "Length:";
			this.label5.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			// 
			// _inputName
			// 
			this._inputName.Location = new System.Drawing.Point(188, 8);
			this._inputName.Name = "_inputName";
			this._inputName.Size = new System.Drawing.Size(134, 20);
			this._inputName.TabIndex = 0;
			this._inputName.Text = "";
			this._inputName.Leave += new System.EventHandler(this._input_Leave);
			this._inputName.Enter += new System.EventHandler(this._inputName_Enter);
			// 
			// _inputBundle
			// 
			this._inputBundle.Increment = 1;
			this._inputBundle.Location = new System.Drawing.Point(221, 8);
			this._inputBundle.Name = "_inputBundle";
			this._inputBundle.ShowZero = true;
			this._inputBundle.Size = new System.Drawing.Size(70, 23);
			this._inputBundle.TabIndex = 0;
			this._inputBundle.ZeroAllowed = false;
			this._inputBundle.Enter += new System.EventHandler(this._inputBundle_Enter);
			this._inputBundle.Leave += new System.EventHandler(this._input_Leave);
			// 
			// label8
			// 
			this.label8.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.label8.Location = new System.Drawing.Point(104, 9);
			this.label8.Name = "label8";
			this.label8.Size = new System.Drawing.Size(114, 20);
			this.label8.TabIndex = 17;
			this.label8.Text = "Bundles Per Square:";
			this.label8.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			// 
			// _inputRoof1Width
			// 
			this._inputRoof1Width.Expression = "";
			this._inputRoof1Width.Location = new System.Drawing.Point(220, 62);
			this._inputRoof1Width.MaxValue = 1.7976931348623157E+308;
			this._inputRoof1Width.MinValue = 0;
			this._inputRoof1Width.Name = "_inputRoof1Width";
			this._inputRoof1Width.Size = new System.Drawing.Size(70, 20);
			this._inputRoof1Width.TabIndex = 2;
			this._inputRoof1Width.ZeroAllowed = false;
			this._inputRoof1Width.Enter += new System.EventHandler(this._inputRoof1Width_Enter);
			this._inputRoof1Width.Leave += new System.EventHandler(this._input_Leave);
			// 
			// _inputRoof1Rise
			// 
			this._inputRoof1Rise.InchesOnly = false;
			this._inputRoof1Rise.Location = new System.Drawing.Point(356, 60);
			this._inputRoof1Rise.MaxLength = 10;
			this._inputRoof1Rise.MaxValue = 100;
			this._inputRoof1Rise.MinValue = 0;
			this._inputRoof1Rise.Name = "_inputRoof1Rise";
			this._inputRoof1Rise.ResolveToInchesIfTextIsAmbiguous = false;
			this._inputRoof1Rise.Size = new System.Drawing.Size(70, 23);
			this._inputRoof1Rise.TabIndex = 3;
			this._inputRoof1Rise.Value = 0;
			this._inputRoof1Rise.ZeroAllowed = false;
			this._inputRoof1Rise.Enter += new System.EventHandler(this._inputRoof1Rise_Enter);
			this._inputRoof1Rise.Leave += new System.EventHandler(this._input_Leave);
			// 
			// _inputRoof2Length
			// 
			this._inputRoof2Length.Expression = "";
			this._inputRoof2Length.Location = new System.Drawing.Point(84, 118);
			this._inputRoof2Length.MaxValue = 1.7976931348623157E+308;
			this._inputRoof2Length.MinValue = 0;
			this._inputRoof2Length.Name = "_inputRoof2Length";
			this._inputRoof2Length.Size = new System.Drawing.Size(70, 20);
			this._inputRoof2Length.TabIndex = 4;
			this._inputRoof2Length.ZeroAllowed = false;
			this._inputRoof2Length.Enter += new System.EventHandler(this._inputRoof2Length_Enter);
			this._inputRoof2Length.Leave += new System.EventHandler(this._inputRoof2Length_Leave);
			// 
			// _inputRoof2Width
			// 
			this._inputRoof2Width.Enabled = false;
			this._inputRoof2Width.Expression = "";
			this._inputRoof2Width.Location = new System.Drawing.Point(220, 118);
			this._inputRoof2Width.MaxValue = 1.7976931348623157E+308;
			this._inputRoof2Width.MinValue = 0;
			this._inputRoof2Width.Name = "_inputRoof2Width";
			this._inputRoof2Width.Size = new System.Drawing.Size(70, 20);
			this._inputRoof2Width.TabIndex = 5;
			this._inputRoof2Width.ZeroAllowed = false;
			this._inputRoof2Width.Enter += new System.EventHandler(this._inputRoof2Width_Enter);
			this._inputRoof2Width.Leave += new System.EventHandler(this._input_Leave);
			// 
			// _inputRoof3Length
			// 
			this._inputRoof3Length.Anchor = System.Windows.Forms.AnchorStyles.None;
			this._inputRoof3Length.Expression = "";
			this._inputRoof3Length.Location = new System.Drawing.Point(84, 29);
			this._inputRoof3Length.MaxValue = 1.7976931348623157E+308;
			this._inputRoof3Length.MinValue = 0;
			this._inputRoof3Length.Name = "_inputRoof3Length";
			this._inputRoof3Length.Size = new System.Drawing.Size(70, 20);
			this._inputRoof3Length.TabIndex = 0;
			this._inputRoof3Length.ZeroAllowed = false;
			this._inputRoof3Length.Enter += new System.EventHandler(this._inputRoof3Length_Enter);
			this._inputRoof3Length.Leave += new System.EventHandler(this._inputRoof3Length_Leave);
			// 
			// _inputRoof3Width
			// 
			this._inputRoof3Width.Anchor = System.Windows.Forms.AnchorStyles.None;
			this._inputRoof3Width.Enabled = false;
			this._inputRoof3Width.Expression = "";
			this._inputRoof3Width.Location = new System.Drawing.Point(220, 29);
			this._inputRoof3Width.MaxValue = 1.7976931348623157E+308;
			this._inputRoof3Width.MinValue = 0;
			this._inputRoof3Width.Name = "_inputRoof3Width";
			this._inputRoof3Width.Size = new System.Drawing.Size(70, 20);
			this._inputRoof3Width.TabIndex = 1;
			this._inputRoof3Width.ZeroAllowed = false;
			this._inputRoof3Width.Enter += new System.EventHandler(this._inputRoof3Width_Enter);
			this._inputRoof3Width.Leave += new System.EventHandler(this._input_Leave);
			// 
			// label9
			// 
			this.label9.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.label9.Location = new System.Drawing.Point(160, 118);
			this.label9.Name = "label9";
			this.label9.Size = new System.Drawing.Size(56, 20);
			this.label9.TabIndex = 24;
			this.label9.Text = "Width:";
			this.label9.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			// 
			// label10
			// 
			this.label10.Anchor = System.Windows.Forms.AnchorStyles.None;
			this.label10.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.label10.Location = new System.Drawing.Point(160, 29);
			this.label10.Name = "label10";
			this.label10.Size = new System.Drawing.Size(56, 20);
			this.label10.TabIndex = 25;
			this.label10.Text = "Width:";
			this.label10.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			// 
			// label11
			// 
			this.label11.Anchor = System.Windows.Forms.AnchorStyles.None;
			this.label11.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.label11.Location = new System.Drawing.Point(24, 29);
			this.label11.Name = "label11";
			this.label11.Size = new System.Drawing.Size(56, 20);
			this.label11.TabIndex = 26;
			this.label11.Text = "Length:";
			this.label11.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			// 
			// label12
			// 
			this.label12.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.label12.Location = new System.Drawing.Point(296, 119);
			this.label12.Name = "label12";
			this.label12.Size = new System.Drawing.Size(56, 20);
			this.label12.TabIndex = 27;
			this.label12.Text = "Rise:";
			this.label12.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			// 
			// _inputRoof2Rise
			// 
			this._inputRoof2Rise.Enabled = false;
			this._inputRoof2Rise.InchesOnly = false;
			this._inputRoof2Rise.Location = new System.Drawing.Point(356, 118);
			this._inputRoof2Rise.MaxLength = 10;
			this._inputRoof2Rise.MaxValue = 100;
			this._inputRoof2Rise.MinValue = 0;
			this._inputRoof2Rise.Name = "_inputRoof2Rise";
			this._inputRoof2Rise.ResolveToInchesIfTextIsAmbiguous = false;
			this._inputRoof2Rise.Size = new System.Drawing.Size(70, 23);
			this._inputRoof2Rise.TabIndex = 6;
			this._inputRoof2Rise.Value = 0;
			this._inputRoof2Rise.ZeroAllowed = false;
			this._inputRoof2Rise.Enter += new System.EventHandler(this._inputRoof2Rise_Enter);
			this._inputRoof2Rise.Leave += new System.EventHandler(this._input_Leave);
			// 
			// _panel3
			// 
			this._panel3.Controls.Add(this.label11);
			this._panel3.Controls.Add(this._inputRoof3Length);
			this._panel3.Controls.Add(this.label10);
			this._panel3.Controls.Add(this._inputRoof3Width);
			this._panel3.Controls.Add(this._inputRoof3Rise);
			this._panel3.Controls.Add(this.label6);
			this._panel3.Controls.Add(this.label15);
			this._panel3.Location = new System.Drawing.Point(0, 144);
			this._panel3.Name = "_panel3";
			this._panel3.Size = new System.Drawing.Size(512, 58);
			this._panel3.TabIndex = 7;
			// 
			// _inputRoof3Rise
			// 
			this._inputRoof3Rise.Anchor = System.Windows.Forms.AnchorStyles.None;
			this._inputRoof3Rise.Enabled = false;
			this._inputRoof3Rise.InchesOnly = false;
			this._inputRoof3Rise.Location = new System.Drawing.Point(356, 28);
			this._inputRoof3Rise.MaxLength = 10;
			this._inputRoof3Rise.MaxValue = 100;
			this._inputRoof3Rise.MinValue = 0;
			this._inputRoof3Rise.Name = "_inputRoof3Rise";
			this._inputRoof3Rise.ResolveToInchesIfTextIsAmbiguous = false;
			this._inputRoof3Rise.Size = new System.Drawing.Size(70, 23);
			this._inputRoof3Rise.TabIndex = 2;
			this._inputRoof3Rise.Value = 0;
			this._inputRoof3Rise.ZeroAllowed = false;
			this._inputRoof3Rise.Enter += new System.EventHandler(this._inputRoof3Rise_Enter);
			this._inputRoof3Rise.Leave += new System.EventHandler(this._input_Leave);
			// 
			// label6
			// 
			this.label6.Anchor = System.Windows.Forms.AnchorStyles.None;
			this.label6.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.label6.Location = new System.Drawing.Point(296, 29);
			this.label6.Name = "label6";
			this.label6.Size = new System.Drawing.Size(56, 20);
			this.label6.TabIndex = 34;
			this.label6.Text = "Rise:";
			this.label6.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			// 
			// label15
			// 
			this.label15.Anchor = System.Windows.Forms.AnchorStyles.None;
			this.label15.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.label15.Location = new System.Drawing.Point(6, 5);
			this.label15.Name = "label15";
			this.label15.Size = new System.Drawing.Size(130, 16);
			this.label15.TabIndex = 38;
			this.label15.Text = "Second Tie-in Roof:";
			this.label15.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// _panel4
			// 
			this._panel4.Controls.Add(this._inputBundle);
			this._panel4.Controls.Add(this.label8);
			this._panel4.Location = new System.Drawing.Point(0, 202);
			this._panel4.Name = "_panel4";
			this._panel4.Size = new System.Drawing.Size(512, 38);
			this._panel4.TabIndex = 8;
			// 
			// label4
			// 
			this.label4.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.label4.Location = new System.Drawing.Point(160, 62);
			this.label4.Name = "label4";
			this.label4.Size = new System.Drawing.Size(56, 20);
			this.label4.TabIndex = 35;
			this.label4.Text = "Width:";
			this.label4.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // label13
            // 
            this.label13.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.label13.Location = new System.Drawing.Point(6, 34);
            this.label13.Name = "label13";
            this.label13.Size = new System.Drawing.Size(130, 20);
            this.label13.TabIndex = 36;
            this.label13.Text = "Main Roof:";
            this.label13.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // label14
            // 
            this.label14.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.label14.Location = new System.Drawing.Point(6, 90);
            this.label14.Name = "label14";
            this.label14.Size = new System.Drawing.Size(130, 20);
            this.label14.TabIndex = 37;
            this.label14.Text = "Tie-in Roof:";
            this.label14.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// FormulaGRFUI
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.ClientSize = new System.Drawing.Size(536, 567);
			this.Name = "FormulaGRFUI";
			this.Text = "Squares in a Gable Roof - Using Slope";            this._upperPanel.ResumeLayout(false);            this._lowerPanel.ResumeLayout(false);            this._panel3.ResumeLayout(false);            this._panel4.ResumeLayout(false);            this.ResumeLayout(false);

		}

		public FormulaGRFUI()
		{
			InitializeComponent();
			ReplaceLanguage();
		}

		public void Initialize(ABSymbolTree3Doc storage)
		{
			FormulaGRF formula = new FormulaGRF(storage);

			// base
			Initialize(formula);

			// our version
			_formulaGRF = (FormulaGRF)this._formula;
			
			if (_formulaGRF.Roof2Length != 0)
			{
				EnableRoof2();
				if (_formulaGRF.Roof3Length != 0)
				{
					EnableRoof3();
				}
				else
				{
					DisableRoof3();
				}
			}
			else
			{
				DisableRoof2();
				KillRoof3();
			}

			this._inputName.Text = this._formulaGRF.Alias;
			this._inputRoof1Length.Text = SysConvert.FeetToString(this._formulaGRF.Roof1Length);
			this._inputRoof1Length.Expression = this._formulaGRF.Roof1LengthCalc;
			this._inputRoof1Length.MaxValue = FormulaGRF.MAX_ROOF_LEN;
			this._inputRoof1Length.MinValue = FormulaGRF.MIN_ROOF_LEN;
			this._inputRoof1Width.Text = SysConvert.FeetToString(this._formulaGRF.Roof1Width);
			this._inputRoof1Width.Expression = this._formulaGRF.Roof1WidthCalc;
			this._inputRoof1Width.MaxValue = FormulaGRF.MAX_ROOF_WID;
			this._inputRoof1Width.MinValue = FormulaGRF.MIN_ROOF_WID;
			this._inputRoof1Rise.Increment = 6;
			this._inputRoof1Rise.MaxValue = FormulaGRF.MAX_ROOF_RISE;
			this._inputRoof1Rise.MinValue = FormulaGRF.MIN_ROOF_RISE;
			this._inputRoof1Rise.Value = this._formulaGRF.Roof1Rise;

			this._inputRoof2Length.ZeroAllowed = true;
			this._inputRoof2Length.Text = SysConvert.FeetToString(this._formulaGRF.Roof2Length);
			this._inputRoof2Length.Expression = this._formulaGRF.Roof2LengthCalc;
			this._inputRoof2Length.MaxValue = FormulaGRF.MAX_ROOF_LEN;
			this._inputRoof2Length.MinValue = FormulaGRF.MIN_ROOF_LEN;
			this._inputRoof2Width.Text = SysConvert.FeetToString(this._formulaGRF.Roof2Width);
			this._inputRoof2Width.Expression = this._formulaGRF.Roof2WidthCalc;
			this._inputRoof2Width.MaxValue = FormulaGRF.MAX_ROOF_WID;
			this._inputRoof2Width.MinValue = FormulaGRF.MIN_ROOF_WID;
			this._inputRoof2Rise.Increment = 6;
			this._inputRoof2Rise.MaxValue = FormulaGRF.MAX_ROOF_RISE;
			this._inputRoof2Rise.MinValue = FormulaGRF.MIN_ROOF_RISE;
			this._inputRoof2Rise.Value = this._formulaGRF.Roof2Rise;

			this._inputRoof3Length.ZeroAllowed = true;
			this._inputRoof3Length.Text = SysConvert.FeetToString(this._formulaGRF.Roof3Length);
			this._inputRoof3Length.Expression = this._formulaGRF.Roof3LengthCalc;
			this._inputRoof3Length.MaxValue = FormulaGRF.MAX_ROOF_LEN;
			this._inputRoof3Length.MinValue = FormulaGRF.MIN_ROOF_LEN;
			this._inputRoof3Width.Text = SysConvert.FeetToString(this._formulaGRF.Roof3Width);
			this._inputRoof3Width.Expression = this._formulaGRF.Roof3WidthCalc;
			this._inputRoof3Width.MaxValue = FormulaGRF.MAX_ROOF_WID;
			this._inputRoof3Width.MinValue = FormulaGRF.MIN_ROOF_WID;
			this._inputRoof3Rise.Increment = 6;
			this._inputRoof3Rise.MaxValue = FormulaGRF.MAX_ROOF_RISE;
			this._inputRoof3Rise.MinValue = FormulaGRF.MIN_ROOF_RISE;
			this._inputRoof3Rise.Value = this._formulaGRF.Roof3Rise;
				
			this._inputBundle.Value = (int)this._formulaGRF.Bundle;
			this._inputBundle.MinValue = (int)FormulaGRF.MIN_BUN;
			this._inputBundle.MaxValue = (int)FormulaGRF.MAX_BUN;

			this.Paint += new PaintEventHandler(FormulaGRFUI_Paint);
			this.Refresh();
			_pictureBox.Lines = this.GetLines();
		}

		/// <summary>
		/// Save the formula variables from this formula. This
		/// method is called before the data is saved.
		/// </summary>
		protected override void SaveFormulaVars()
		{
			this._formulaGRF.Alias = this._inputName.Text;
			this._formulaGRF.Roof1Length = SysConvert.StringToFeet(this._inputRoof1Length.Text);
			this._formulaGRF.Roof1LengthCalc = this._inputRoof1Length.Expression;
			this._formulaGRF.Roof1Width = SysConvert.StringToFeet(this._inputRoof1Width.Text);
			this._formulaGRF.Roof1WidthCalc = this._inputRoof1Width.Expression;
			this._formulaGRF.Roof1Rise = this._inputRoof1Rise.Value;

			this._formulaGRF.Roof2Length = SysConvert.StringToFeet(this._inputRoof2Length.Text);
			this._formulaGRF.Roof2LengthCalc = this._inputRoof2Length.Expression;
			this._formulaGRF.Roof2Width = SysConvert.StringToFeet(this._inputRoof2Width.Text);
			this._formulaGRF.Roof2WidthCalc = this._inputRoof2Width.Expression;
			this._formulaGRF.Roof2Rise = this._inputRoof2Rise.Value;

			this._formulaGRF.Roof3Length = SysConvert.StringToFeet(this._inputRoof3Length.Text);
			this._formulaGRF.Roof3LengthCalc = this._inputRoof3Length.Expression;
			this._formulaGRF.Roof3Width = SysConvert.StringToFeet(this._inputRoof3Width.Text);
			this._formulaGRF.Roof3WidthCalc = this._inputRoof3Width.Expression;
			this._formulaGRF.Roof3Rise = this._inputRoof3Rise.Value;

			this._formulaGRF.Bundle = this._inputBundle.Value;
		}

		/// <summary>
		/// Check for validation for this formula (only in Xpert) before
		/// saving. . If false is return the current formula will NOT be saved.
		/// </summary>
		/// <returns></returns>
		protected override bool ValidateXpert()
		{
			if (!ValidateName(this._inputName, true))
				return false;

			if (!ValidateCalc(this._inputRoof1Length, true))
				return false;
			if (!ValidateCalc(this._inputRoof1Width, true))
				return false;
			if (!ValidateSpinner(this._inputRoof1Rise, true))
				return false;

			if (this._roof2Exists)
			{
				if (!ValidateCalc(this._inputRoof2Length, true))
					return false;
				if (!ValidateCalc(this._inputRoof2Width, true))
					return false;
				if (!ValidateSpinner(this._inputRoof2Rise, true))
					return false;
				// widest roof cannot be greater than the roof length
				if (SysConvert.StringToFeet(_inputRoof2Width.Text) > SysConvert.StringToFeet(_inputRoof1Length.Text))
				{
					ShowNoticeMessageBox(RS.PROJCALCFORMULA_UI_GRF_SIZES);
					_inputRoof2Width.Focus();
					return false;
				}
			}

			if (this._roof3Exists)
			{
				if (!ValidateCalc(this._inputRoof3Length, true))
					return false;
				if (!ValidateCalc(this._inputRoof3Width, true))
					return false;
				if (!ValidateSpinner(this._inputRoof3Rise, true))
					return false;
				// widest roof cannot be greater than the roof length
				if (SysConvert.StringToFeet(_inputRoof3Width.Text) > SysConvert.StringToFeet(_inputRoof1Length.Text))
				{
					ShowNoticeMessageBox(RS.PROJCALCFORMULA_UI_GRF_SIZES);
					_inputRoof3Width.Focus();
					return false;
				}
			}

			if (!ValidateCount(this._inputBundle, true))
				return false;
  
			return true;		
		}

		private LineData[] GetLines()
		{
			LineData[] lines = new LineData[6];

			lines[0] = new LineData(
				new Point(98, 35), new Point(216, 24), new Point(217, 20), new Point(217, 33),
				new Point(97, 31), new Point(97, 45));
			lines[1] = new LineData(
				new Point(44, 116), new Point(177, 129), new Point(43, 105), new Point(43, 120),	
				new Point(178, 119), new Point(178, 134));
			lines[2] = new LineData(
				new Point(34, 35), new Point(34, 93), new Point(29, 32), new Point(94, 49), 
				new Point(30, 93), new Point(41, 96));
			lines[3] = new LineData(
				new Point(219, 117), new Point(284, 139), new Point(218, 103), new Point(218, 121),
				new Point(285, 132), new Point(285, 146));
			lines[4] = new LineData(
				new Point(286, 139), new Point(346, 109), new Point(347, 105), new Point(347, 116),
				new Point(285, 132), new Point(285, 146));
			lines[5] = new LineData(
				new Point(357, 58), new Point(357, 93), new Point(360, 56), new Point(310, 81),
				new Point(362, 91), new Point(349, 97));

			return lines;
		}

		private void _input_Leave(object sender, System.EventArgs e) 
		{
			this._statusBar.Text = "";
			this._pictureBox.LineIndex = -1;
		}

		private void _inputName_Enter(object sender, System.EventArgs e) 
		{
			this._statusBar.Text = RS.PROJCALCFORMULA_UI_NAME;
		}

		private void _inputRoof1Length_Enter(object sender, System.EventArgs e)
		{
			this._statusBar.Text = RS.PROJCALCFORMULA_UI_GRF_ROOF1_LENGTH;
			this._pictureBox.LineIndex = 0;
		}

		private void _inputRoof1Width_Enter(object sender, System.EventArgs e)
		{
			this._statusBar.Text = RS.PROJCALCFORMULA_UI_GRF_ROOF1_WIDTH;
			this._pictureBox.LineIndex = 1;
		}

		private void _inputRoof1Rise_Enter(object sender, System.EventArgs e)
		{
			this._statusBar.Text = RS.PROJCALCFORMULA_UI_GRF_ROOF1_RISE;
			this._pictureBox.LineIndex = 2;
		}

		private void _inputRoof2Length_Enter(object sender, System.EventArgs e)
		{
			this._statusBar.Text = RS.PROJCALCFORMULA_UI_GRF_ROOF2_LENGTH;
			this._pictureBox.LineIndex = 3;
		}

		private void _inputRoof2Width_Enter(object sender, System.EventArgs e)
		{
			this._statusBar.Text = RS.PROJCALCFORMULA_UI_GRF_ROOF2_WIDTH;
			this._pictureBox.LineIndex = 4;
		}

		private void _inputRoof2Rise_Enter(object sender, System.EventArgs e)
		{
			this._statusBar.Text = RS.PROJCALCFORMULA_UI_GRF_ROOF2_RISE;
			this._pictureBox.LineIndex = 5;
		}

		private void _inputRoof3Length_Enter(object sender, System.EventArgs e)
		{
			this._statusBar.Text = RS.PROJCALCFORMULA_UI_GRF_ROOF3_LENGTH;
			this._pictureBox.LineIndex = 3;
		}

		private void _inputRoof3Width_Enter(object sender, System.EventArgs e)
		{
			this._statusBar.Text = RS.PROJCALCFORMULA_UI_GRF_ROOF3_WIDTH;
			this._pictureBox.LineIndex = 4;
		}

		private void _inputRoof3Rise_Enter(object sender, System.EventArgs e)
		{
			this._statusBar.Text = RS.PROJCALCFORMULA_UI_GRF_ROOF3_RISE;
			this._pictureBox.LineIndex = 5;
		}

		private void _inputBundle_Enter(object sender, System.EventArgs e)
		{
			this._statusBar.Text = RS.PROJCALCFORMULA_UI_GRF_BUNDLE;
		}

		private void _inputRoof2Length_Leave(object sender, System.EventArgs e)
		{
			this._input_Leave(null, null);
			if (SysConvert.StringToFeet(this._inputRoof2Length.Text) == 0)
			{
				KillRoof3();
				DisableRoof2();
				this._inputBundle.Focus();
				this.Refresh();
			}
			else 
			{
				if (!this._roof3Exists)
					MakeRoof3();
				EnableRoof2();
				this.Refresh();
			}
		}

		private void _inputRoof3Length_Leave(object sender, System.EventArgs e)
		{
			this._input_Leave(null, null);
			if (SysConvert.StringToFeet(this._inputRoof3Length.Text) == 0)
			{
				DisableRoof3();
				this._inputBundle.Focus();
				this.Refresh();
			}
			else
			{
				EnableRoof3();
				this.Refresh();
			}
		}

		private void DisableRoof2()
		{
			this._roof2Exists = false;
			this._inputRoof2Width.Enabled = false;
			this._inputRoof2Rise.Enabled = false;
			_inputRoof2Width.Text = SysConvert.FeetToString(0);
			_inputRoof2Rise.Value = 0;
		}

		private void DisableRoof3()
		{
			this._roof3Exists = false;
			this._inputRoof3Width.Enabled = false;
			this._inputRoof3Rise.Enabled = false;
			_inputRoof3Width.Text = SysConvert.FeetToString(0);
			_inputRoof3Rise.Value = 0;
		}

		private void EnableRoof2()
		{
			this._roof2Exists = true;
			this._inputRoof2Width.Enabled = true;
			this._inputRoof2Rise.Enabled = true;
			this._inputRoof2Width.Focus();
		}

		private void EnableRoof3()
		{
			this._roof3Exists = true;
			this._inputRoof3Width.Enabled = true;
			this._inputRoof3Rise.Enabled = true;
			this._inputRoof3Width.Focus();
		}

		private void MakeRoof3()
		{
			this._panel3.Visible = true;

			// clear out and disable things
			this._inputRoof3Length.Text = SysConvert.FeetToString(0);
			this._inputRoof3Width.Text = SysConvert.FeetToString(0);
			this._inputRoof3Rise.Value = 0;
			this._panel3.Location = new System.Drawing.Point(0, 144);
			this._panel4.Location = new System.Drawing.Point(0, 202);
			DisableRoof3();
		}

		private void KillRoof3()
		{
			this._panel3.Visible = false;
			this._inputRoof3Length.Text = SysConvert.FeetToString(0);
			this._inputRoof3Width.Text = SysConvert.FeetToString(0);
			this._inputRoof3Rise.Value = 0;
			this._panel4.Location = this._panel3.Location;
			DisableRoof3();
		}

		private void FormulaGRFUI_Paint(object sender, System.Windows.Forms.PaintEventArgs e)
		{
			_lowerPanel.Height = this._panel4.Bottom + 11;
			_statusBar.Top = this._lowerPanel.Bottom + 8;
			this.Height = this._statusBar.Bottom + 40;
		}
	}
}
