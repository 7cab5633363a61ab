/*
 * Runs a Windows Forms dialog for editing a gable-roof formula made of a main roof and up to two
 * tie-in roofs. Initialize wraps the storage in a FormulaGRF2, decides which tie-in sections are
 * usable and loads every input from it, while SaveFormulaVars copies the inputs back. The Leave
 * handlers on the roof 2 and roof 3 length inputs enable, disable, show or hide the dependent
 * inputs and keep _roof2Exists and _roof3Exists in step, and ValidateXpert reads those flags to
 * decide which inputs to check. Enter handlers put help text in the status bar and pick a
 * highlight line from GetLines, and the Paint handler resizes the form around wherever _panel4 has
 * been moved.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using Ixrerio.Data.ProjCalcFormula;
using Ixrerio.Data.Res;
using Core.Sys;
using Core.UI;
using Ixrerio.UI.ProjCalcFormulaBase;

namespace Ixrerio.UI.ProjCalcFormula
{
	public class FormulaGRF2UI : BaseFormulaUI
	{
		/// <summary>
		/// Set only by EnableRoof2/DisableRoof2 and read by ValidateXpert, so a disabled tie-in
		/// roof's inputs are never validated.
		/// </summary>
		private bool _roof2Exists; // whether or not the second roof exists
		private bool _roof3Exists; // whether or not the third roof exists
		/// <summary>
		/// Typed view of the base _formula, assigned in Initialize; SaveFormulaVars dereferences
		/// it, so Initialize must run first.
		/// </summary>
		private FormulaGRF2 _formulaGRF2; // used for copying all the get methods of the base formula

		#region Designer Stuff

		private System.Windows.Forms.Label label1;
		private System.Windows.Forms.Label label2;
		private System.Windows.Forms.Label label3;
		private System.Windows.Forms.Label label5;
		private System.Windows.Forms.TextBox _inputName;
		private System.Windows.Forms.Label label7;
		private CalcPopUp _inputRoof1Length;
		private CalcPopUp _inputRoof2Length;
		private CalcPopUp _inputRoof2Width;
		private CalcPopUp _inputRoof3Length;
		private CalcPopUp _inputRoof3Width;
		private System.Windows.Forms.Label label11;
		private System.Windows.Forms.Panel _panel3;
		private System.Windows.Forms.Panel _panel4;
		private CountSpinner _inputBundle;
		private System.Windows.Forms.Label label6;
		private System.Windows.Forms.Label label10;
		private System.Windows.Forms.Label label12;
		private System.Windows.Forms.Label label13;
		private FeetInchesSpinner _inputRoof1RafterLength;
		private FeetInchesSpinner _inputRoof2RafterLength;
		private FeetInchesSpinner _inputRoof3RafterLength;
		private System.Windows.Forms.Label label4;
		private System.Windows.Forms.Label label14;
		private System.Windows.Forms.Label label15;

		private System.ComponentModel.IContainer components = null;

		/// <summary>
		/// The roof 2 and roof 3 width and rafter inputs start disabled here and are only enabled
		/// by EnableRoof2/EnableRoof3; _panel3 holds the third-roof inputs and _panel4 the bundle
		/// row, so moving or hiding them reshapes _lowerPanel.
		/// </summary>
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(FormulaGRF2UI));
			this.label1 = new System.Windows.Forms.Label();
			this._inputRoof1Length = new Ixrerio.UI.ProjCalcFormulaBase.CalcPopUp();
			this.label2 = new System.Windows.Forms.Label();
			this.label3 = new System.Windows.Forms.Label();
			this.label5 = new System.Windows.Forms.Label();
			this._inputName = new System.Windows.Forms.TextBox();
			this.label7 = new System.Windows.Forms.Label();
			this._inputBundle = new Ixrerio.UI.ProjCalcFormulaBase.CountSpinner(components);
			this._inputRoof1RafterLength = new Core.UI.FeetInchesSpinner();
			this._inputRoof2Length = new Ixrerio.UI.ProjCalcFormulaBase.CalcPopUp();
			this._inputRoof2Width = new Ixrerio.UI.ProjCalcFormulaBase.CalcPopUp();
			this._inputRoof3Length = new Ixrerio.UI.ProjCalcFormulaBase.CalcPopUp();
			this._inputRoof3Width = new Ixrerio.UI.ProjCalcFormulaBase.CalcPopUp();
			this.label11 = new System.Windows.Forms.Label();
			this._inputRoof2RafterLength = new Core.UI.FeetInchesSpinner();
			this._panel3 = new System.Windows.Forms.Panel();
			this._inputRoof3RafterLength = new Core.UI.FeetInchesSpinner();
			this.label10 = new System.Windows.Forms.Label();
			this.label13 = new System.Windows.Forms.Label();
			this.label15 = new System.Windows.Forms.Label();
			this._panel4 = new System.Windows.Forms.Panel();
			this.label6 = new System.Windows.Forms.Label();
			this.label12 = new System.Windows.Forms.Label();
			this.label4 = new System.Windows.Forms.Label();
			this.label14 = new System.Windows.Forms.Label();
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
			this._lowerPanel.Controls.Add(this.label14);
			this._lowerPanel.Controls.Add(this.label4);
			this._lowerPanel.Controls.Add(this.label12);
			this._lowerPanel.Controls.Add(this.label6);
			this._lowerPanel.Controls.Add(this._panel4);
			this._lowerPanel.Controls.Add(this._panel3);
			this._lowerPanel.Controls.Add(this._inputRoof2RafterLength);
			this._lowerPanel.Controls.Add(this._inputRoof2Width);
			this._lowerPanel.Controls.Add(this._inputRoof2Length);
			this._lowerPanel.Controls.Add(this._inputName);
			this._lowerPanel.Controls.Add(this._inputRoof1Length);
			this._lowerPanel.Controls.Add(this._inputRoof1RafterLength);
			this._lowerPanel.Controls.Add(this.label5);
			this._lowerPanel.Controls.Add(this.label3);
			this._lowerPanel.Controls.Add(this.label2);
			this._lowerPanel.Controls.Add(this.label1);
			this._lowerPanel.Location = new System.Drawing.Point(12, 264);
			this._lowerPanel.Name = "_lowerPanel";
			this._lowerPanel.Size = new System.Drawing.Size(512, 296);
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
			this._statusBar.Location = new System.Drawing.Point(12, 568);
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
			this.label1.Location = new System.Drawing.Point(78, 8);
			this.label1.Name = "label1";
			this.label1.Size = new System.Drawing.Size(84, 20);
			this.label1.TabIndex = 1;
			this.label1.Text = "Name:";
			this.label1.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			// 
			// _inputRoof1Length
			// 
			this._inputRoof1Length.Expression = "";
			this._inputRoof1Length.Location = new System.Drawing.Point(123, 64);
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
			this.label2.Location = new System.Drawing.Point(206, 66);
			this.label2.Name = "label2";
			this.label2.Size = new System.Drawing.Size(106, 20);
			this.label2.TabIndex = 3;
			this.label2.Text = "Rafter Length:";
			this.label2.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			// 
			// label3
			// 
			this.label3.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.label3.Location = new System.Drawing.Point(14, 64);
			this.label3.Name = "label3";
			this.label3.Size = new System.Drawing.Size(106, 20);
			this.label3.TabIndex = 5;
			this.label3.Text = "Length:";
			this.label3.TextAlign = System.Drawing.ContentAlignment.TopRight;
			// 
			// label5
			// 
			this.label5.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.label5.Location = new System.Drawing.Point(14, 118);
			this.label5.Name = "label5";
			this.label5.Size = new System.Drawing.Size(106, 20);
			this.label5.TabIndex = 9;
			this.label5.Text = "Length:";
			this.label5.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			// 
			// _inputName
			// 
			this._inputName.Location = new System.Drawing.Point(167, 8);
			this._inputName.Name = "_inputName";
			this._inputName.Size = new System.Drawing.Size(176, 20);
			this._inputName.TabIndex = 0;
			this._inputName.Text = "";
			this._inputName.Leave += new System.EventHandler(this._input_Leave);
			this._inputName.Enter += new System.EventHandler(this._inputName_Enter);
			// 
			// label7
			// 
			this.label7.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.label7.Location = new System.Drawing.Point(88, 7);
			this.label7.Name = "label7";
			this.label7.Size = new System.Drawing.Size(128, 20);
			this.label7.TabIndex = 14;
			this.label7.Text = "Bundles Per Square:";
			this.label7.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			// 
			// _inputBundle
			// 
			this._inputBundle.Increment = 1;
			this._inputBundle.Location = new System.Drawing.Point(220, 6);
			this._inputBundle.Name = "_inputBundle";
			this._inputBundle.ShowZero = true;
			this._inputBundle.Size = new System.Drawing.Size(72, 23);
			this._inputBundle.TabIndex = 0;
			this._inputBundle.Value = 3;
			this._inputBundle.ZeroAllowed = false;
			this._inputBundle.Enter += new System.EventHandler(this._inputBundle_Enter);
			this._inputBundle.Leave += new System.EventHandler(this._input_Leave);
			// 
			// _inputRoof1RafterLength
			// 
			this._inputRoof1RafterLength.InchesOnly = false;
			this._inputRoof1RafterLength.Location = new System.Drawing.Point(315, 64);
			this._inputRoof1RafterLength.MaxLength = 10;
			this._inputRoof1RafterLength.MaxValue = 100;
			this._inputRoof1RafterLength.MinValue = 0;
			this._inputRoof1RafterLength.Name = "_inputRoof1RafterLength";
			this._inputRoof1RafterLength.ResolveToInchesIfTextIsAmbiguous = false;
			this._inputRoof1RafterLength.Size = new System.Drawing.Size(72, 23);
			this._inputRoof1RafterLength.TabIndex = 2;
			this._inputRoof1RafterLength.Value = 0;
			this._inputRoof1RafterLength.ZeroAllowed = false;
			this._inputRoof1RafterLength.Enter += new System.EventHandler(this._inputRoof1RafterLength_Enter);
			this._inputRoof1RafterLength.Leave += new System.EventHandler(this._input_Leave);
			// 
			// _inputRoof2Length
			// 
			this._inputRoof2Length.Expression = "";
			this._inputRoof2Length.Location = new System.Drawing.Point(123, 118);
			this._inputRoof2Length.MaxValue = 1.7976931348623157E+308;
			this._inputRoof2Length.MinValue = 0;
			this._inputRoof2Length.Name = "_inputRoof2Length";
			this._inputRoof2Length.Size = new System.Drawing.Size(72, 20);
			this._inputRoof2Length.TabIndex = 3;
			this._inputRoof2Length.ZeroAllowed = false;
			this._inputRoof2Length.Enter += new System.EventHandler(this._inputRoof2Length_Enter);
			this._inputRoof2Length.Leave += new System.EventHandler(this._inputRoof2Length_Leave);
			// 
			// _inputRoof2Width
			// 
			this._inputRoof2Width.Enabled = false;
			this._inputRoof2Width.Expression = "";
			this._inputRoof2Width.Location = new System.Drawing.Point(315, 118);
			this._inputRoof2Width.MaxValue = 1.7976931348623157E+308;
			this._inputRoof2Width.MinValue = 0;
			this._inputRoof2Width.Name = "_inputRoof2Width";
			this._inputRoof2Width.Size = new System.Drawing.Size(72, 20);
			this._inputRoof2Width.TabIndex = 4;
			this._inputRoof2Width.ZeroAllowed = false;
			this._inputRoof2Width.Enter += new System.EventHandler(this._inputRoof2Width_Enter);
			this._inputRoof2Width.Leave += new System.EventHandler(this._input_Leave);
			// 
			// _inputRoof3Length
			// 
			this._inputRoof3Length.Expression = "";
			this._inputRoof3Length.Location = new System.Drawing.Point(125, 32);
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
			this._inputRoof3Width.Location = new System.Drawing.Point(317, 32);
			this._inputRoof3Width.MaxValue = 1.7976931348623157E+308;
			this._inputRoof3Width.MinValue = 0;
			this._inputRoof3Width.Name = "_inputRoof3Width";
			this._inputRoof3Width.Size = new System.Drawing.Size(72, 20);
			this._inputRoof3Width.TabIndex = 1;
			this._inputRoof3Width.ZeroAllowed = false;
			this._inputRoof3Width.Enter += new System.EventHandler(this._inputRoof3Width_Enter);
			this._inputRoof3Width.Leave += new System.EventHandler(this._input_Leave);
			// 
			// label11
			// 
			this.label11.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.label11.Location = new System.Drawing.Point(16, 32);
			this.label11.Name = "label11";
			this.label11.Size = new System.Drawing.Size(106, 20);
			this.label11.TabIndex = 26;
			this.label11.Text = "Length:";
			this.label11.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			// 
			// _inputRoof2RafterLength
			// 
			this._inputRoof2RafterLength.Enabled = false;
			this._inputRoof2RafterLength.InchesOnly = false;
			this._inputRoof2RafterLength.Location = new System.Drawing.Point(315, 144);
			this._inputRoof2RafterLength.MaxLength = 10;
			this._inputRoof2RafterLength.MaxValue = 100;
			this._inputRoof2RafterLength.MinValue = 0;
			this._inputRoof2RafterLength.Name = "_inputRoof2RafterLength";
			this._inputRoof2RafterLength.ResolveToInchesIfTextIsAmbiguous = false;
			this._inputRoof2RafterLength.Size = new System.Drawing.Size(72, 23);
			this._inputRoof2RafterLength.TabIndex = 5;
			this._inputRoof2RafterLength.Value = 0;
			this._inputRoof2RafterLength.ZeroAllowed = false;
			this._inputRoof2RafterLength.Enter += new System.EventHandler(this._inputRoof2RafterLength_Enter);
			this._inputRoof2RafterLength.Leave += new System.EventHandler(this._input_Leave);
			// 
			// _panel3
			// 
			this._panel3.Controls.Add(this.label11);
			this._panel3.Controls.Add(this._inputRoof3Length);
			this._panel3.Controls.Add(this._inputRoof3Width);
			this._panel3.Controls.Add(this._inputRoof3RafterLength);
			this._panel3.Controls.Add(this.label10);
			this._panel3.Controls.Add(this.label13);
			this._panel3.Controls.Add(this.label15);
			this._panel3.Location = new System.Drawing.Point(-2, 170);
			this._panel3.Name = "_panel3";
			this._panel3.Size = new System.Drawing.Size(512, 84);
			this._panel3.TabIndex = 6;
			// 
			// _inputRoof3RafterLength
			// 
			this._inputRoof3RafterLength.Enabled = false;
			this._inputRoof3RafterLength.InchesOnly = false;
			this._inputRoof3RafterLength.Location = new System.Drawing.Point(317, 59);
			this._inputRoof3RafterLength.MaxLength = 10;
			this._inputRoof3RafterLength.MaxValue = 100;
			this._inputRoof3RafterLength.MinValue = 0;
			this._inputRoof3RafterLength.Name = "_inputRoof3RafterLength";
			this._inputRoof3RafterLength.ResolveToInchesIfTextIsAmbiguous = false;
			this._inputRoof3RafterLength.Size = new System.Drawing.Size(72, 23);
			this._inputRoof3RafterLength.TabIndex = 2;
			this._inputRoof3RafterLength.Value = 0;
			this._inputRoof3RafterLength.ZeroAllowed = false;
			this._inputRoof3RafterLength.Enter += new System.EventHandler(this._inputRoof3RafterLength_Enter);
			this._inputRoof3RafterLength.Leave += new System.EventHandler(this._input_Leave);
			// 
			// label10
			// 
			this.label10.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.label10.Location = new System.Drawing.Point(208, 60);
			this.label10.Name = "label10";
			this.label10.Size = new System.Drawing.Size(106, 20);
			this.label10.TabIndex = 37;
			this.label10.Text = "Rafter Length:";
			this.label10.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			// 
			// label13
			// 
			this.label13.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.label13.Location = new System.Drawing.Point(208, 32);
			this.label13.Name = "label13";
			this.label13.Size = new System.Drawing.Size(106, 20);
			this.label13.TabIndex = 38;
			this.label13.Text = "Width:";
			this.label13.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			// 
			// label15
			// 
			this.label15.Location = new System.Drawing.Point(8, 6);
			this.label15.Name = "label15";
			this.label15.Size = new System.Drawing.Size(166, 20);
			this.label15.TabIndex = 2;
			this.label15.Text = "Second Tie-in Roof:";
			this.label15.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// _panel4
			// 
			this._panel4.Controls.Add(this.label7);
			this._panel4.Controls.Add(this._inputBundle);
			this._panel4.Location = new System.Drawing.Point(-2, 256);
			this._panel4.Name = "_panel4";
			this._panel4.Size = new System.Drawing.Size(512, 32);
			this._panel4.TabIndex = 7;
			// 
			// label6
			// 
			this.label6.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.label6.Location = new System.Drawing.Point(206, 145);
			this.label6.Name = "label6";
			this.label6.Size = new System.Drawing.Size(106, 20);
			this.label6.TabIndex = 36;
			this.label6.Text = "Rafter Length:";
			this.label6.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			// 
			// label12
			// 
			this.label12.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.label12.Location = new System.Drawing.Point(206, 118);
			this.label12.Name = "label12";
			this.label12.Size = new System.Drawing.Size(106, 20);
			this.label12.TabIndex = 37;
			this.label12.Text = "Width:";
			this.label12.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			// 
			// label4
			// 
			this.label4.Location = new System.Drawing.Point(8, 36);
			this.label4.Name = "label4";
			this.label4.Size = new System.Drawing.Size(122, 20);
			this.label4.TabIndex = 38;
			this.label4.Text = "Main Roof:";
			this.label4.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// label14
			// 
			this.label14.Location = new System.Drawing.Point(8, 92);
			this.label14.Name = "label14";
			this.label14.Size = new System.Drawing.Size(164, 20);
			this.label14.TabIndex = 39;
			this.label14.Text = "Tie-in Roof:";
			this.label14.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// FormulaGRF2UI
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.ClientSize = new System.Drawing.Size(536, 615);
			this.Name = "FormulaGRF2UI";
			this.Text = "Squares in a Gable Roof";
			this._upperPanel.ResumeLayout(false);
			this._lowerPanel.ResumeLayout(false);
			this._panel3.ResumeLayout(false);
			this._panel4.ResumeLayout(false);
			this.ResumeLayout(false);
		}

		#endregion

		#region Initialize and SetOutputs

		public FormulaGRF2UI()
		{
			InitializeComponent();
			ReplaceLanguage();
		}

		public void Initialize(ABSymbolTree3Doc storage)
		{
			// The roof sections are switched before any values are loaded, so the zeros written by
			// DisableRoof2/DisableRoof3 are then overwritten by the stored widths and rafter
			// lengths below. Example: Roof2Length 12 and Roof3Length 0 enable roof 2 and leave the
			// roof 3 panel visible but with width and rafter disabled; Roof2Length 0 disables roof
			// 2 and hides the roof 3 panel.
			base.Initialize(new FormulaGRF2(storage));
			_formulaGRF2 = (FormulaGRF2)_formula;

			// setup roofs
			if (_formulaGRF2.Roof2Length != 0)
			{
				EnableRoof2();
				if (_formulaGRF2.Roof3Length != 0)
					EnableRoof3();
				else
					DisableRoof3();
			}
			else
			{
				DisableRoof2();
				KillRoof3();
			}

			_inputName.Text = _formulaGRF2.Alias;
			
			// The box shows the formatted feet value while Expression keeps the calculator
			// expression; both are written back by SaveFormulaVars.
			_inputRoof1Length.Text = SysConvert.FeetToString(_formulaGRF2.Roof1Length);
			_inputRoof1Length.Expression = _formulaGRF2.Roof1LengthCalc;
			_inputRoof1Length.MaxValue = Ixrerio.Data.ProjCalcFormula.FormulaGRF2.MAX_ROOF_LEN;
			_inputRoof1Length.MinValue = Ixrerio.Data.ProjCalcFormula.FormulaGRF2.MIN_ROOF_LEN;

			_inputRoof1RafterLength.Increment = 6;
			_inputRoof1RafterLength.MaxValue = Ixrerio.Data.ProjCalcFormula.FormulaGRF2.MAX_MAIN_RAFTER_LENGTH;
			_inputRoof1RafterLength.MinValue = Ixrerio.Data.ProjCalcFormula.FormulaGRF2.MIN_MAIN_RAFTER_LENGTH;
			_inputRoof1RafterLength.Value = _formulaGRF2.Roof1RafterLength;

			// Zero is allowed here because entering 0 is how a tie-in roof is removed by
			// _inputRoof2Length_Leave; the same holds for roof 3 below.
			_inputRoof2Length.ZeroAllowed = true;
			_inputRoof2Length.Text = SysConvert.FeetToString(_formulaGRF2.Roof2Length);
			_inputRoof2Length.Expression = _formulaGRF2.Roof2LengthCalc;
			_inputRoof2Length.MaxValue = Ixrerio.Data.ProjCalcFormula.FormulaGRF2.MAX_ROOF_LEN;
			_inputRoof2Length.MinValue = Ixrerio.Data.ProjCalcFormula.FormulaGRF2.MIN_ROOF_LEN;

			_inputRoof2Width.Text = SysConvert.FeetToString(_formulaGRF2.Roof2Width);
			_inputRoof2Width.Expression = _formulaGRF2.Roof2WidthCalc;
			_inputRoof2Width.MaxValue = Ixrerio.Data.ProjCalcFormula.FormulaGRF2.MAX_ROOF_WID;
			_inputRoof2Width.MinValue = Ixrerio.Data.ProjCalcFormula.FormulaGRF2.MIN_ROOF_WID;

			_inputRoof2RafterLength.Increment = 6;
			_inputRoof2RafterLength.MaxValue = Ixrerio.Data.ProjCalcFormula.FormulaGRF2.MAX_OTHER_RAFTER_LENGTH;
			_inputRoof2RafterLength.MinValue = Ixrerio.Data.ProjCalcFormula.FormulaGRF2.MIN_OTHER_RAFTER_LENGTH;
			_inputRoof2RafterLength.Value = _formulaGRF2.Roof2RafterLength;

			_inputRoof3Length.ZeroAllowed = true;
			_inputRoof3Length.Text = SysConvert.FeetToString(_formulaGRF2.Roof3Length);
			_inputRoof3Length.Expression = _formulaGRF2.Roof3LengthCalc;
			_inputRoof3Length.MaxValue = Ixrerio.Data.ProjCalcFormula.FormulaGRF2.MAX_ROOF_LEN;
			_inputRoof3Length.MinValue = Ixrerio.Data.ProjCalcFormula.FormulaGRF2.MIN_ROOF_LEN;

			_inputRoof3Width.Text = SysConvert.FeetToString(_formulaGRF2.Roof3Width);
			_inputRoof3Width.Expression = _formulaGRF2.Roof3WidthCalc;
			_inputRoof3Width.MaxValue = Ixrerio.Data.ProjCalcFormula.FormulaGRF2.MAX_ROOF_WID;
			_inputRoof3Width.MinValue = Ixrerio.Data.ProjCalcFormula.FormulaGRF2.MIN_ROOF_WID;

			_inputRoof3RafterLength.Increment = 6;
			_inputRoof3RafterLength.MaxValue = Ixrerio.Data.ProjCalcFormula.FormulaGRF2.MAX_OTHER_RAFTER_LENGTH;
			_inputRoof3RafterLength.MinValue = Ixrerio.Data.ProjCalcFormula.FormulaGRF2.MIN_OTHER_RAFTER_LENGTH;
			_inputRoof3RafterLength.Value = _formulaGRF2.Roof3RafterLength;

			// The cast to int drops any fractional part of the stored bundle count.
			_inputBundle.Value = (int)_formulaGRF2.Bundle;
			_inputBundle.MinValue = (int)Ixrerio.Data.ProjCalcFormula.FormulaGRF2.MIN_BUN;
			_inputBundle.MaxValue = (int)Ixrerio.Data.ProjCalcFormula.FormulaGRF2.MAX_BUN;

			// Subscribing before Refresh makes the forced repaint run FormulaGRF2UI_Paint, sizing
			// the form for the roof layout chosen above.
			Paint += new PaintEventHandler(FormulaGRF2UI_Paint);
			Refresh();
			_pictureBox.Lines = GetLines();
		}

		/// <summary>
		/// Writes every input regardless of the roof flags; a removed roof is stored with whatever
		/// its inputs hold, which is zero width and rafter after DisableRoof2/DisableRoof3 have
		/// run.
		/// </summary>
		protected override void SaveFormulaVars()
		{
			_formulaGRF2.Alias = _inputName.Text;

			_formulaGRF2.Roof1Length = SysConvert.StringToFeet(_inputRoof1Length.Text);
			_formulaGRF2.Roof1LengthCalc = _inputRoof1Length.Expression;
			_formulaGRF2.Roof1RafterLength = _inputRoof1RafterLength.Value;
			_formulaGRF2.Roof2Length = SysConvert.StringToFeet(_inputRoof2Length.Text);
			_formulaGRF2.Roof2LengthCalc = _inputRoof2Length.Expression;
			_formulaGRF2.Roof2Width = SysConvert.StringToFeet(_inputRoof2Width.Text);
			_formulaGRF2.Roof2WidthCalc = _inputRoof2Width.Expression;
			_formulaGRF2.Roof2RafterLength = _inputRoof2RafterLength.Value;
			_formulaGRF2.Roof3Length = SysConvert.StringToFeet(_inputRoof3Length.Text);
			_formulaGRF2.Roof3LengthCalc = _inputRoof3Length.Expression;
			_formulaGRF2.Roof3Width = SysConvert.StringToFeet(_inputRoof3Width.Text);
			_formulaGRF2.Roof3WidthCalc = _inputRoof3Width.Expression;
			_formulaGRF2.Roof3RafterLength = _inputRoof3RafterLength.Value;

			_formulaGRF2.Bundle = _inputBundle.Value;
		}

		#endregion

		#region Validation

		/// <summary>
		/// Checks inputs in on-screen order and stops at the first failure, so the user is sent to
		/// one field at a time.
		/// </summary>
		protected override bool ValidateXpert()
		{
			if (!ValidateName(_inputName, true))
				return false;

			if (!ValidateCalc(_inputRoof1Length, true))
				return false;
			if (!ValidateSpinner(_inputRoof1RafterLength, true))
				return false;

			if (_roof2Exists)
			{
				if (!ValidateCalc(_inputRoof2Length, true))
					return false;
				if (!ValidateCalc(_inputRoof2Width, true))
					return false;
				if (!ValidateSpinner(_inputRoof2RafterLength, true))
					return false;

				// A tie-in roof may not be wider than the main roof is long; with a main length of
				// 30 and a roof 2 width of 32 the notice is shown, focus moves to the width and
				// validation fails. Both values come from the box text, not from the expressions.
				if (SysConvert.StringToFeet(_inputRoof2Width.Text) > SysConvert.StringToFeet(_inputRoof1Length.Text))
				{
					ShowNoticeMessageBox(RS.PROJCALCFORMULA_UI_GRF2_ROOF2_WIDTHS);
					_inputRoof2Width.Focus();
					return false;
				}
			}

			if (_roof3Exists)
			{
				if (!ValidateCalc(_inputRoof3Length, true))
					return false;
				if (!ValidateCalc(_inputRoof3Width, true))
					return false;
				if (!ValidateSpinner(_inputRoof3RafterLength, true))
					return false;

				if (SysConvert.StringToFeet(_inputRoof3Width.Text) > SysConvert.StringToFeet(_inputRoof1Length.Text))
				{
					ShowNoticeMessageBox(RS.PROJCALCFORMULA_UI_GRF2_ROOF3_WIDTHS);
					_inputRoof3Width.Focus();
					return false;
				}
			}

			if (!ValidateCount(_inputBundle, true))
				return false;

			return true;
		}

		#endregion

		#region Lines

		/// <summary>
		/// Index order must match the LineIndex values set by the Enter handlers: 0 main length, 1
		/// main rafter, 2 tie-in length, 3 tie-in width, 4 tie-in rafter.
		/// </summary>
		private LineData[] GetLines() // set up the lines for help
		{
			const int numLines = 5;

			LineData[] lines = new LineData[numLines];
			lines[0] = new LineData(new Point(101, 35), new Point(219, 24), new Point(220, 20),
				new Point(220, 33), new Point(100, 31), new Point(100, 45));
			lines[1] = new LineData(new Point(99, 36), new Point(47, 82), new Point(46, 78),
				new Point(46, 92), new Point(100, 31), new Point(100, 45));
			lines[2] = new LineData(new Point(222, 117), new Point(287, 139), new Point(221, 103),
				new Point(221, 121), new Point(288, 132), new Point(288, 146));
			lines[3] = new LineData(new Point(289, 139), new Point(349, 109), new Point(350, 105),
				new Point(350, 116), new Point(288, 132), new Point(288, 146));
			lines[4] = new LineData(new Point(311, 72), new Point(349, 85), new Point(310, 69),
				new Point(310, 81), new Point(350, 83), new Point(350, 94));

			return lines;
		}

		#endregion

		#region Status Bar Help

		/// <summary>
		/// LineIndex -1 means no help line is highlighted. The roof length Leave handlers also call
		/// this directly with null arguments.
		/// </summary>
		private void _input_Leave(object sender, System.EventArgs e)
		{
			_statusBar.Text = "";
			_pictureBox.LineIndex = -1;
		}

		/// <summary>
		/// Sets no LineIndex, so the picture keeps the -1 left by the previous Leave.
		/// </summary>
		private void _inputName_Enter(object sender, System.EventArgs e)
		{
			_statusBar.Text = RS.PROJCALCFORMULA_UI_NAME;
		}

		private void _inputRoof1Length_Enter(object sender, System.EventArgs e)
		{
			_statusBar.Text = RS.PROJCALCFORMULA_UI_GRF2_ROOF1_LENGTH;
			_pictureBox.LineIndex = 0;
		}

		private void _inputRoof1RafterLength_Enter(object sender, System.EventArgs e)
		{
			_statusBar.Text = RS.PROJCALCFORMULA_UI_GRF2_ROOF1_RAFTER_LENGTH;
			_pictureBox.LineIndex = 1;
		}

		private void _inputRoof2Length_Enter(object sender, System.EventArgs e)
		{
			_statusBar.Text = RS.PROJCALCFORMULA_UI_GRF2_ROOF2_LENGTH;
			_pictureBox.LineIndex = 2;
		}

		private void _inputRoof2Width_Enter(object sender, System.EventArgs e)
		{
			_statusBar.Text = RS.PROJCALCFORMULA_UI_GRF2_ROOF2_WIDTH;
			_pictureBox.LineIndex = 3;
		}

		private void _inputRoof2RafterLength_Enter(object sender, System.EventArgs e)
		{
			_statusBar.Text = RS.PROJCALCFORMULA_UI_GRF2_ROOF2_RAFTER_LENGTH;
			_pictureBox.LineIndex = 4;
		}

		private void _inputRoof3Length_Enter(object sender, System.EventArgs e)
		{
			_statusBar.Text = RS.PROJCALCFORMULA_UI_GRF2_ROOF3_LENGTH;
			_pictureBox.LineIndex = 2;
		}

		private void _inputRoof3Width_Enter(object sender, System.EventArgs e)
		{
			_statusBar.Text = RS.PROJCALCFORMULA_UI_GRF2_ROOF3_WIDTH;
			_pictureBox.LineIndex = 3;
		}

		private void _inputRoof3RafterLength_Enter(object sender, System.EventArgs e)
		{
			_statusBar.Text = RS.PROJCALCFORMULA_UI_GRF2_ROOF3_RAFTER_LENGTH;
			_pictureBox.LineIndex = 4;
		}

		private void _inputBundle_Enter(object sender, System.EventArgs e)
		{
			_statusBar.Text = RS.PROJCALCFORMULA_UI_GRF2_BUNDLE;
		}

		#endregion

		#region Roof 2 & Roof 3 Controls

		/// <summary>
		/// A length of zero removes roof 3 before disabling roof 2, then sends focus to the bundle
		/// spinner. A nonzero length calls MakeRoof3 whenever roof 3 is not enabled, which also
		/// resets a visible but unused roof 3 length to zero. EnableRoof2 then moves focus to the
		/// roof 2 width, and Refresh reruns the paint-time resizing.
		/// </summary>
		private void _inputRoof2Length_Leave(object sender, System.EventArgs e)
		{
			_input_Leave(null, null);

			if (SysConvert.StringToFeet(_inputRoof2Length.Text) == 0)
			{
				KillRoof3();
				DisableRoof2();
				_inputBundle.Focus();
				Refresh();
			}
			else
			{
				if (!_roof3Exists) MakeRoof3();
				EnableRoof2();
				Refresh();
			}
		}

		/// <summary>
		/// Mirrors the roof 2 handler without a further roof: zero disables roof 3's width and
		/// rafter and focuses the bundle spinner, and any other length enables them.
		/// </summary>
		private void _inputRoof3Length_Leave(object sender, System.EventArgs e)
		{
			_input_Leave(null, null);

			if (SysConvert.StringToFeet(_inputRoof3Length.Text) == 0)
			{
				DisableRoof3();
				_inputBundle.Focus();
				Refresh();
			}
			else
			{
				EnableRoof3();
				Refresh();
			}
		}

		/// <summary>
		/// Leaves the roof 2 length untouched, since that box is what turns the roof back on.
		/// </summary>
		private void DisableRoof2() // turns off the 2nd roof
		{
			_roof2Exists = false;
			_inputRoof2Width.Enabled = false;
			_inputRoof2RafterLength.Enabled = false;
			_inputRoof2Width.Text = SysConvert.FeetToString(0.0);
			_inputRoof2RafterLength.Value = 0.0;
		}

		private void DisableRoof3() // turns off the 3rd roof
		{
			_roof3Exists = false;
			_inputRoof3Width.Enabled = false;
			_inputRoof3RafterLength.Enabled = false;
			_inputRoof3Width.Text = SysConvert.FeetToString(0.0);
			_inputRoof3RafterLength.Value = 0.0;
		}

		/// <summary>
		/// Also moves focus to the roof 2 width, including when Initialize calls it.
		/// </summary>
		private void EnableRoof2() // sets the second roof to exists
		{
			_roof2Exists = true;
			_inputRoof2Width.Enabled = true;
			_inputRoof2RafterLength.Enabled = true;
			_inputRoof2Width.Focus();
		}

		private void EnableRoof3() // sets the third roof to exists
		{
			_roof3Exists = true;
			_inputRoof3Width.Enabled = true;
			_inputRoof3RafterLength.Enabled = true;
			_inputRoof3Width.Focus();
		}

		/// <summary>
		/// Places the bundle row (_panel4) directly below the third-roof panel at 170 + 86.
		/// DisableRoof3 leaves the roof 3 length as its only usable input until a nonzero length is
		/// entered.
		/// </summary>
		private void MakeRoof3() // moves roof3 panel into place
		{
			_panel3.Visible = true;
			_inputRoof3Length.Text = SysConvert.FeetToString(0.0);
			_inputRoof3Width.Text = SysConvert.FeetToString(0.0);
			_inputRoof3RafterLength.Value = 0.0;
			
			_panel3.Location = new System.Drawing.Point(0, 170);
			_panel4.Location = new System.Drawing.Point(0, 256);
			
			DisableRoof3();
		}

		/// <summary>
		/// The bundle row takes the hidden panel's position, closing the gap; _panel3 keeps its own
		/// position so MakeRoof3 can show it again.
		/// </summary>
		private void KillRoof3() // removes roof3 panel
		{
			_panel3.Visible = false;
			_inputRoof3Length.Text = SysConvert.FeetToString(0.0);
			_inputRoof3Width.Text = SysConvert.FeetToString(0.0);
			_inputRoof3RafterLength.Value = 0.0;

			_panel4.Location = _panel3.Location;

			DisableRoof3();
		}

		#endregion

		#region Form Size/Position Adjustments
		/// <summary>
		/// Runs on every paint, so each layout change is followed by Refresh. Example: _panel4 at
		/// 256 with height 32 ends at 288, giving _lowerPanel a height of 299; from its top at 264
		/// it ends at 563, so the status bar moves to 571.
		/// </summary>
		private void FormulaGRF2UI_Paint(object sender, System.Windows.Forms.PaintEventArgs e)
		{
			// At first glance this logic looks reversed so here's the explanation.  The current size of the dialog box will stay 
			// the same no matter what the translated language so to make up for the change we want to adjust the bottom of it.  

			_lowerPanel.Height = _panel4.Bottom + 11;
			_statusBar.Top = _lowerPanel.Bottom + 8;
			this.Height = _statusBar.Bottom + 40;
		}
		#endregion
	}
}
