/*
 * Edits a hip-roof squares formula with one main roof and up to two tie-in roofs. Initialize wraps
 * the document storage in a FormulaHRF2 and copies its stored lengths, expressions, rafter lengths
 * and bundle count into the input controls, with limits taken from the formula's constants. It
 * then decides which tie-in sections are active. Each Enter handler shows a status message and
 * highlights one diagram line. Leaving the second or third tie-in length field turns the following
 * section on or off, depending on whether the entry parses to zero feet. ValidateXpert checks only
 * the active sections, SaveFormulaVars writes every control back, and the Paint handler restacks
 * the lower panel, the status bar and the form height after panels move.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Ixrerio.Data.ProjCalcFormula;
using Ixrerio.Data.Res;
using Ixrerio.UI.ProjCalcFormulaBase;
using Core.Sys;
using Core.UI;

namespace Ixrerio.UI.ProjCalcFormula
{
	public class FormulaHRF2UI : BaseFormulaUI
	{
		private System.Windows.Forms.Label label1;
		private System.Windows.Forms.Label label2;
		private System.Windows.Forms.Label label5;
		private System.Windows.Forms.TextBox _inputName;
		private System.Windows.Forms.Label label7;
		private Ixrerio.UI.ProjCalcFormulaBase.CalcPopUp _inputRoof1Length;
		private Ixrerio.UI.ProjCalcFormulaBase.CalcPopUp _inputRoof2Length;
		private Ixrerio.UI.ProjCalcFormulaBase.CalcPopUp _inputRoof3Length;
		private System.Windows.Forms.Label label9;
		private System.Windows.Forms.Label label11;
		private System.Windows.Forms.Panel _panel3;
		private System.Windows.Forms.Panel _panel4;
		private Ixrerio.UI.ProjCalcFormulaBase.CountSpinner _inputBundle;
		private Core.UI.FeetInchesSpinner _inputRoof2RafterLength;
		private Core.UI.FeetInchesSpinner _inputRoof3RafterLength;
		private System.Windows.Forms.Label label18;
		private System.Windows.Forms.Label label19;
		private System.Windows.Forms.Label label3;
		private System.Windows.Forms.Label label6;
		private System.Windows.Forms.Label label10;
		private Ixrerio.UI.ProjCalcFormulaBase.CalcPopUp _inputRoofWidth;
		private Core.UI.FeetInchesSpinner _inputRafterLength;
		private System.Windows.Forms.Label label4;		/// <summary> 
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.IContainer components = null;

		/// <summary>
		/// True while the second tie-in roof is active; ValidateXpert checks the roof 2 inputs only
		/// when this is set, and EnableRoof2 and DisableRoof2 keep it in step with the rafter
		/// spinner's Enabled state.
		/// </summary>
		private bool _roof2Exists = false;
		/// <summary>
		/// Same role for the third tie-in roof; MakeRoof3 and KillRoof3 clear it through
		/// DisableRoof3.
		/// </summary>
		private bool _roof3Exists = false;
		/// <summary>
		/// Typed view of the base _formula, assigned in Initialize and null before it, so
		/// SaveFormulaVars needs Initialize to have run first.
		/// </summary>
		private FormulaHRF2 _formulaHRF2 = null;

		#region Constructor/Initialize
		public FormulaHRF2UI()
		{
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();
			ReplaceLanguage();
		}		/// <summary>
		/// This form is call every other time a formula is used in the Xm Files.
		/// </summary>
		public void Initialize(Core.Sys.ABSymbolTree3Doc storage)
		{
			//initialize default
			base.Initialize(new FormulaHRF2(storage));  //_formula is defined here

			// The cast holds because base.Initialize was just given a FormulaHRF2, which becomes
			// _formula.
			_formulaHRF2 = (FormulaHRF2)_formula;
			// Roof 3 is looked at only when roof 2 has a nonzero length; with Roof2Length 0 and
			// Roof3Length 12, panel 3 is hidden and its fields are reset to zero by KillRoof3.
			if (_formulaHRF2.Roof2Length != 0)
			{
				//Enabled Roof2
				EnableRoof2();
				if (_formulaHRF2.Roof3Length != 0)
					EnableRoof3();
				else        //Disable Roof3
					DisableRoof3();
			}
			else        //Disable Roof2
			{
				DisableRoof2();
				// Hides panel 3 and moves panel 4 up into its place, so the bundle field sits
				// right under roof 2.
				KillRoof3();
			}

			_inputName.Text			= _formulaHRF2.Alias;
			_inputRoof1Length.Text	= SysConvert.FeetToString(_formulaHRF2.Roof1Length);
			_inputRoof1Length.Expression = _formulaHRF2.Roof1LengthCalc;
			_inputRoof1Length.MaxValue = FormulaHRF2.MAX_ROOF_LEN;
			_inputRoof1Length.MinValue = FormulaHRF2.MIN_ROOF_LEN;
			_inputRoofWidth.Text	= SysConvert.FeetToString(_formulaHRF2.RoofWidth);
			_inputRoofWidth.Expression = _formulaHRF2.RoofWidthCalc;
			_inputRoofWidth.MaxValue = FormulaHRF2.MAX_ROOF_WID;
			_inputRoofWidth.MinValue = FormulaHRF2.MIN_ROOF_WID;
			// All three rafter spinners get this increment and the MIN/MAX_RAFTER_LEN range,
			// replacing the differing limits set in InitializeComponent.
			_inputRafterLength.Increment = 6;
			_inputRafterLength.MaxValue = FormulaHRF2.MAX_RAFTER_LEN;
			_inputRafterLength.MinValue = FormulaHRF2.MIN_RAFTER_LEN;
			_inputRafterLength.Value	= _formulaHRF2.RafterLength;

			// Zero must be accepted here because a zero roof 2 or roof 3 length is how a tie-in
			// section is switched off in the Leave handlers.
			_inputRoof2Length.ZeroAllowed = true; //120214 - bug 16230
			_inputRoof2Length.Text	= SysConvert.FeetToString(_formulaHRF2.Roof2Length);
			_inputRoof2Length.Expression = _formulaHRF2.Roof2LengthCalc;
			_inputRoof2Length.MaxValue = FormulaHRF2.MAX_ROOF_LEN;
			_inputRoof2Length.MinValue = FormulaHRF2.MIN_ROOF_LEN;
			_inputRoof2RafterLength.Increment = 6;
			_inputRoof2RafterLength.MaxValue = FormulaHRF2.MAX_RAFTER_LEN;
			_inputRoof2RafterLength.MinValue = FormulaHRF2.MIN_RAFTER_LEN;
			_inputRoof2RafterLength.Value	= _formulaHRF2.Roof2RafterLength;

			_inputRoof3Length.ZeroAllowed = true; //120214 - bug 16230
			_inputRoof3Length.Text	= SysConvert.FeetToString(_formulaHRF2.Roof3Length);
			_inputRoof3Length.Expression = _formulaHRF2.Roof3LengthCalc;
			_inputRoof3Length.MaxValue = FormulaHRF2.MAX_ROOF_LEN;
			_inputRoof3Length.MinValue = FormulaHRF2.MIN_ROOF_LEN;
			_inputRoof3RafterLength.Increment = 6;
			_inputRoof3RafterLength.MaxValue = FormulaHRF2.MAX_RAFTER_LEN;
			_inputRoof3RafterLength.MinValue = FormulaHRF2.MIN_RAFTER_LEN;
			_inputRoof3RafterLength.Value	= _formulaHRF2.Roof3RafterLength;

			// The spinner takes an int, so any fractional part of the stored Bundle is dropped.
			_inputBundle.Value		= (int) _formulaHRF2.Bundle;
			_inputBundle.MinValue	= (int) FormulaHRF2.MIN_BUN;
			_inputBundle.MaxValue	= (int) FormulaHRF2.MAX_BUN;

			//make sure rafter third roof and its label are painted correctly as part of panel3
			_inputRoof3RafterLength.BringToFront();

			//resize the panels and the form on paint.
			this.Paint += new System.Windows.Forms.PaintEventHandler(this.FormulaHRF2UI_Paint);

			// Forces a repaint so FormulaHRF2UI_Paint resizes the form to the panel layout chosen
			// above.
			Refresh();

			// The diagram's LineIndex values set by the Enter handlers index into this array.
			_pictureBox.Lines = GetLines();
		}
		#endregion

		#region SaveVariables		
		/// <summary>
		/// Copies every field whether or not its section is active; inactive sections save as zero
		/// because DisableRoof2, DisableRoof3 and KillRoof3 zero their rafter values and leaving a
		/// length field at zero is what disabled them.
		/// </summary>
		protected override void SaveFormulaVars()
		{
			_formulaHRF2.Alias			= _inputName.Text;
			_formulaHRF2.Roof1Length	= SysConvert.StringToFeet(_inputRoof1Length.Text);
			_formulaHRF2.Roof1LengthCalc = _inputRoof1Length.Expression;
			_formulaHRF2.RoofWidth		= SysConvert.StringToFeet(_inputRoofWidth.Text);
			_formulaHRF2.RoofWidthCalc  = _inputRoofWidth.Expression;
			_formulaHRF2.RafterLength	= _inputRafterLength.Value;
			_formulaHRF2.Roof2Length	= SysConvert.StringToFeet(_inputRoof2Length.Text);
			_formulaHRF2.Roof2LengthCalc = _inputRoof2Length.Expression;
			_formulaHRF2.Roof2RafterLength = _inputRoof2RafterLength.Value;
			_formulaHRF2.Roof3Length	= SysConvert.StringToFeet(_inputRoof3Length.Text);
			_formulaHRF2.Roof3LengthCalc = _inputRoof3Length.Expression;
			_formulaHRF2.Roof3RafterLength = _inputRoof3RafterLength.Value;
			_formulaHRF2.Bundle			= _inputBundle.Value;
		}		
		#endregion

		#region Validate
		/// <summary>
		/// Stops at the first failing control, in the order name, roof 1 length, width, rafter,
		/// roof 2, roof 3, bundle.
		/// </summary>
		protected override bool ValidateXpert()
		{
			if (! ValidateName(_inputName, true))
				return false;
			if (! ValidateCalc(_inputRoof1Length, true))
				return false;
			if (! ValidateCalc(_inputRoofWidth, true))
				return false;
			if (!ValidateSpinner(_inputRafterLength, true))
				return false;

			if (_roof2Exists)		//only if panel2 visible
			{
				if (! ValidateCalc(_inputRoof2Length, true))
					return false;
				if (!ValidateSpinner(_inputRoof2RafterLength, true))
					return false;
			}
			if (_roof3Exists)		//only if panel3 visible
			{
				if (! ValidateCalc(_inputRoof3Length, true))
					return false;
				if (!ValidateSpinner(_inputRoof3RafterLength, true))
					return false;
			}

			if (!ValidateCount(_inputBundle, true))
				return false;

			return true;
		}
		#endregion

		#region Lines
		/// <summary>
		/// Five diagram lines in picture-box pixels: 0 roof 1 length, 1 width, 2 rafter, 3 the roof
		/// 2 and roof 3 lengths, 4 the roof 2 and roof 3 rafters. Each gives from and to points,
		/// then optional arrowhead and crossbar points as marked.
		/// </summary>
		private Core.UI.LineData[] GetLines()
		{
			Core.UI.LineData[] lines = new Core.UI.LineData[5];
			lines[0]		= new LineData(
				new Point(163,131),		//from
				new Point(289,85),		//to
				new Point(290,81),		//arrow 1
				new Point(290,88),
				new Point(162,122),		//cross 1
				new Point(162,135));
			lines[1]		= new LineData(
				new Point(161,131),		//from
				new Point(38,111),		//to
				new Point(37,103),		//arrow 1
				new Point(37,115),
				new Point(162,122),		//cross 1
				new Point(162,135));
			lines[2]		= new LineData(
				new Point(202,97),
				new Point(148,43),
				new Point(201,97),		//arrow 1
				new Point(147,43));
			lines[3]		= new LineData(
				new Point(214,115),
				new Point(318,132),
				new Point(319,122),		//arrow 1
				new Point(319,135),
				new Point(213,104),	//cross 1
				new Point(213,118));
			lines[4]		= new LineData(
				new Point(288,105),
				new Point(311,77));
			return lines;
		}
		#endregion

		#region Mouse and Keyboard State
		/////////////////////
		// Status
		private void _input_Leave(object sender, System.EventArgs e)
		{
			_statusBar.Text = "";
			// -1 selects no line, so the diagram shows no highlight.
			_pictureBox.LineIndex = -1;
		}
		
		private void _inputName_Enter(object sender, System.EventArgs e)
		{
			_statusBar.Text = RS.PROJCALCFORMULA_UI_NAME;
		}

		private void _inputRoof1Length_Enter(object sender, System.EventArgs e)
		{
			_statusBar.Text = RS.PROJCALCFORMULA_UI_HRF2_ROOF1_LENGTH;
			_pictureBox.LineIndex = 0;
		}

		private void _inputRoofWidth_Enter(object sender, System.EventArgs e)
		{
			_statusBar.Text = RS.PROJCALCFORMULA_UI_HRF2_ROOF1_WIDTH;
			_pictureBox.LineIndex = 1;
		}

		private void _inputRafterLength_Enter(object sender, System.EventArgs e)
		{
			_statusBar.Text = RS.PROJCALCFORMULA_UI_HRF2_RAFTER_LENGTH;
			_pictureBox.LineIndex = 2;
		}

		private void _inputRoof2Length_Enter(object sender, System.EventArgs e)
		{
			_statusBar.Text = RS.PROJCALCFORMULA_UI_HRF2_ROOF2_LENGTH;
			_pictureBox.LineIndex = 3;
		}

		private void _inputRoof2RafterLength_Enter(object sender, System.EventArgs e)
		{
			_statusBar.Text = RS.PROJCALCFORMULA_UI_HRF2_ROOF2_RAFTER_LENGTH;
			_pictureBox.LineIndex = 4;
		}

		private void _inputRoof3Length_Enter(object sender, System.EventArgs e)
		{
			_statusBar.Text = RS.PROJCALCFORMULA_UI_HRF2_ROOF3_LENGTH;
			_pictureBox.LineIndex = 3;
		}

		private void _inputRoof3RafterLength_Enter(object sender, System.EventArgs e)
		{
			_statusBar.Text = RS.PROJCALCFORMULA_UI_HRF2_ROOF3_RAFTER_LENGTH;
			_pictureBox.LineIndex = 4;
		}

		private void _inputBundle_Enter(object sender, System.EventArgs e)
		{
			_statusBar.Text = RS.PROJCALCFORMULA_UI_HRF2_BUNDLE;
		}

		/// <summary>
		/// Zero length removes both tie-ins past roof 1 and sends focus to the bundle field.
		/// Nonzero length enables roof 2's rafter, and if roof 3 is not active, it first shows
		/// panel 3 with zeroed, disabled fields. When roof 3 is already active, its values are
		/// kept.
		/// </summary>
		private void _inputRoof2Length_Leave(object sender, System.EventArgs e)
		{
			// Clears the status and highlight as the other fields do on Leave, since this handler
			// replaces _input_Leave for this control.
			_input_Leave(null, null);
			if (SysConvert.StringToFeet(_inputRoof2Length.Text) == 0)
			{
				//tear panel 3 here
				KillRoof3();
				DisableRoof2();
				_inputBundle.Focus();
				// Repaint so the Paint handler shrinks the form to panel 4's new position.
				Refresh();
			}
			else
			{
				if (_roof3Exists == false)
					MakeRoof3();
				EnableRoof2();
				Refresh();
			}	
		}

		/// <summary>
		/// Unlike roof 2, a zero here only disables the roof 3 rafter; panel 3 stays visible so a
		/// length can be entered again.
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
		/// Length text is left untouched; only the flag and the rafter value change.
		/// </summary>
		private void DisableRoof2()
		{
			_roof2Exists = false;
			_inputRoof2RafterLength.Enabled = false;
			_inputRoof2RafterLength.Value	= 0;
		}

		private void DisableRoof3()
		{
			_roof3Exists = false;
			_inputRoof3RafterLength.Enabled = false;
			_inputRoof3RafterLength.Value	= 0;
		}

		private void EnableRoof2()
		{
			_roof2Exists = true;
			_inputRoof2RafterLength.Enabled = true;
			// Moves the cursor to the rafter spinner so it is filled in next.
			_inputRoof2RafterLength.Focus();
		}

		private void EnableRoof3()
		{
			_roof3Exists = true;
			_inputRoof3RafterLength.Enabled = true;
			_inputRoof3RafterLength.Focus();
		}

		/// <summary>
		/// Places panel 3 six pixels below the roof 2 length box and panel 4 directly under it.
		/// With the designer sizes, the roof 2 box at y 142 and height 20 gives panel 3 at 168 and
		/// panel 4 at 168 + 54 = 222.
		/// </summary>
		private void MakeRoof3()
		{
			_panel3.Visible = true;
			_inputRoof3Length.Text = SysConvert.FeetToString(0);
			_inputRoof3RafterLength.Value  = 0;
			_panel3.Location = new Point(0, _inputRoof2Length.Bottom + 6);
			_panel4.Location = new Point(0, _panel3.Bottom);
			DisableRoof3();
		}
		
		private void KillRoof3()
		{
			_panel3.Visible = false;
			_inputRoof3Length.Text  = SysConvert.FeetToString(0);
			_inputRoof3RafterLength.Value = 0;
			// Panel 3's own location is not changed; MakeRoof3 recomputes it when the section
			// returns.
			_panel4.Location = _panel3.Location;
			DisableRoof3();
		}

		/// <summary>
		/// With panel 4 at 222 and height 36, the lower panel becomes 264 high. At its top of 264
		/// that puts the status bar at 536, matching the designer layout.
		/// </summary>
		private void FormulaHRF2UI_Paint(object sender, System.Windows.Forms.PaintEventArgs e)
		{
			_lowerPanel.Height = _panel4.Bottom + 6;
			_statusBar.Top = _lowerPanel.Bottom + 8;
			Height = _statusBar.Bottom + 40;
		}
		#endregion
		
		#region Windows Form Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify 
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(FormulaHRF2UI));
			this.label1 = new System.Windows.Forms.Label();
			this._inputRoof1Length = new Ixrerio.UI.ProjCalcFormulaBase.CalcPopUp();
			this.label2 = new System.Windows.Forms.Label();
			this.label5 = new System.Windows.Forms.Label();
			this._inputName = new System.Windows.Forms.TextBox();
			this.label7 = new System.Windows.Forms.Label();
			this._inputBundle = new Ixrerio.UI.ProjCalcFormulaBase.CountSpinner(this.components);
			this._inputRoof2Length = new Ixrerio.UI.ProjCalcFormulaBase.CalcPopUp();
			this._inputRoofWidth = new Ixrerio.UI.ProjCalcFormulaBase.CalcPopUp();
			this._inputRoof3Length = new Ixrerio.UI.ProjCalcFormulaBase.CalcPopUp();
			this.label9 = new System.Windows.Forms.Label();
			this.label11 = new System.Windows.Forms.Label();
			this._inputRoof2RafterLength = new Core.UI.FeetInchesSpinner();
			this._panel3 = new System.Windows.Forms.Panel();
			this._inputRoof3RafterLength = new Core.UI.FeetInchesSpinner();
			this.label6 = new System.Windows.Forms.Label();
			this.label10 = new System.Windows.Forms.Label();
			this._panel4 = new System.Windows.Forms.Panel();
			this._inputRafterLength = new Core.UI.FeetInchesSpinner();
			this.label18 = new System.Windows.Forms.Label();
			this.label19 = new System.Windows.Forms.Label();
			this.label3 = new System.Windows.Forms.Label();
			this.label4 = new System.Windows.Forms.Label();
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
			this._lowerPanel.Controls.Add(this.label4);
			this._lowerPanel.Controls.Add(this.label3);
			this._lowerPanel.Controls.Add(this.label19);
			this._lowerPanel.Controls.Add(this.label18);
			this._lowerPanel.Controls.Add(this._inputRafterLength);
			this._lowerPanel.Controls.Add(this._panel4);
			this._lowerPanel.Controls.Add(this._panel3);
			this._lowerPanel.Controls.Add(this._inputRoof2RafterLength);
			this._lowerPanel.Controls.Add(this.label9);
			this._lowerPanel.Controls.Add(this._inputRoofWidth);
			this._lowerPanel.Controls.Add(this._inputRoof2Length);
			this._lowerPanel.Controls.Add(this._inputName);
			this._lowerPanel.Controls.Add(this._inputRoof1Length);
			this._lowerPanel.Controls.Add(this.label5);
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
			this._statusBar.Location = new System.Drawing.Point(8, 536);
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
			this.label1.Location = new System.Drawing.Point(134, 8);
			this.label1.Name = "label1";
			this.label1.Size = new System.Drawing.Size(68, 20);
			this.label1.TabIndex = 1;
			this.label1.Text = "Name:";
			this.label1.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			// 
			// _inputRoof1Length
			// 
			this._inputRoof1Length.Expression = "";
			this._inputRoof1Length.Location = new System.Drawing.Point(111, 60);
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
			this.label2.Location = new System.Drawing.Point(48, 60);
			this.label2.Name = "label2";
			this.label2.Size = new System.Drawing.Size(60, 20);
			this.label2.TabIndex = 3;
			this.label2.Text = "Length:";
			this.label2.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			// 
			// label5
			// 
			this.label5.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.label5.Location = new System.Drawing.Point(24, 116);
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
			this.label7.Location = new System.Drawing.Point(102, 11);
			this.label7.Name = "label7";
			this.label7.Size = new System.Drawing.Size(114, 20);
			this.label7.TabIndex = 14;
			this.label7.Text = "Bundles Per Square:";
			this.label7.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			// 
			// _inputBundle
			// 
			this._inputBundle.Increment = 1;
			this._inputBundle.Location = new System.Drawing.Point(220, 10);
			this._inputBundle.Name = "_inputBundle";
			this._inputBundle.ShowZero = true;
			this._inputBundle.Size = new System.Drawing.Size(72, 23);
			this._inputBundle.TabIndex = 0;
			this._inputBundle.ZeroAllowed = false;
			this._inputBundle.Enter += new System.EventHandler(this._inputBundle_Enter);
			this._inputBundle.Leave += new System.EventHandler(this._input_Leave);
			// 
			// _inputRoof2Length
			// 
			this._inputRoof2Length.Expression = "";
			this._inputRoof2Length.Location = new System.Drawing.Point(111, 142);
			this._inputRoof2Length.MaxValue = 1.7976931348623157E+308;
			this._inputRoof2Length.MinValue = 0;
			this._inputRoof2Length.Name = "_inputRoof2Length";
			this._inputRoof2Length.Size = new System.Drawing.Size(72, 20);
			this._inputRoof2Length.TabIndex = 4;
			this._inputRoof2Length.ZeroAllowed = false;
			this._inputRoof2Length.Enter += new System.EventHandler(this._inputRoof2Length_Enter);
			this._inputRoof2Length.Leave += new System.EventHandler(this._inputRoof2Length_Leave);
			// 
			// _inputRoofWidth
			// 
			this._inputRoofWidth.Expression = "";
			this._inputRoofWidth.Location = new System.Drawing.Point(327, 60);
			this._inputRoofWidth.MaxValue = 1.7976931348623157E+308;
			this._inputRoofWidth.MinValue = 0;
			this._inputRoofWidth.Name = "_inputRoofWidth";
			this._inputRoofWidth.Size = new System.Drawing.Size(72, 20);
			this._inputRoofWidth.TabIndex = 2;
			this._inputRoofWidth.ZeroAllowed = false;
			this._inputRoofWidth.Enter += new System.EventHandler(this._inputRoofWidth_Enter);
			this._inputRoofWidth.Leave += new System.EventHandler(this._input_Leave);
			// 
			// _inputRoof3Length
			// 
			this._inputRoof3Length.Expression = "";
			this._inputRoof3Length.Location = new System.Drawing.Point(111, 28);
			this._inputRoof3Length.MaxValue = 1.7976931348623157E+308;
			this._inputRoof3Length.MinValue = 0;
			this._inputRoof3Length.Name = "_inputRoof3Length";
			this._inputRoof3Length.Size = new System.Drawing.Size(72, 20);
			this._inputRoof3Length.TabIndex = 0;
			this._inputRoof3Length.ZeroAllowed = false;
			this._inputRoof3Length.Enter += new System.EventHandler(this._inputRoof3Length_Enter);
			this._inputRoof3Length.Leave += new System.EventHandler(this._inputRoof3Length_Leave);
			// 
			// label9
			// 
			this.label9.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.label9.Location = new System.Drawing.Point(48, 142);
			this.label9.Name = "label9";
			this.label9.Size = new System.Drawing.Size(60, 20);
			this.label9.TabIndex = 24;
			this.label9.Text = "Length:";
			this.label9.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			// 
			// label11
			// 
			this.label11.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.label11.Location = new System.Drawing.Point(24, 2);
			this.label11.Name = "label11";
			this.label11.Size = new System.Drawing.Size(160, 20);
			this.label11.TabIndex = 26;
			this.label11.Text = "Second Tie-in Roof:";
			this.label11.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// _inputRoof2RafterLength
			// 
			this._inputRoof2RafterLength.InchesOnly = false;
			this._inputRoof2RafterLength.Location = new System.Drawing.Point(327, 142);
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
			this._panel3.Controls.Add(this._inputRoof3RafterLength);
			this._panel3.Controls.Add(this.label6);
			this._panel3.Controls.Add(this.label10);
			this._panel3.Location = new System.Drawing.Point(0, 166);
			this._panel3.Name = "_panel3";
			this._panel3.Size = new System.Drawing.Size(512, 54);
			this._panel3.TabIndex = 6;
			// 
			// _inputRoof3RafterLength
			// 
			this._inputRoof3RafterLength.InchesOnly = false;
			this._inputRoof3RafterLength.Location = new System.Drawing.Point(327, 28);
			this._inputRoof3RafterLength.MaxLength = 10;
			this._inputRoof3RafterLength.MaxValue = 100;
			this._inputRoof3RafterLength.MinValue = 0;
			this._inputRoof3RafterLength.Name = "_inputRoof3RafterLength";
			this._inputRoof3RafterLength.ResolveToInchesIfTextIsAmbiguous = false;
			this._inputRoof3RafterLength.Size = new System.Drawing.Size(72, 23);
			this._inputRoof3RafterLength.TabIndex = 1;
			this._inputRoof3RafterLength.Value = 0;
			this._inputRoof3RafterLength.ZeroAllowed = false;
			this._inputRoof3RafterLength.Enter += new System.EventHandler(this._inputRoof3RafterLength_Enter);
			this._inputRoof3RafterLength.Leave += new System.EventHandler(this._input_Leave);
			// 
			// label6
			// 
			this.label6.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.label6.Location = new System.Drawing.Point(46, 28);
			this.label6.Name = "label6";
			this.label6.Size = new System.Drawing.Size(62, 20);
			this.label6.TabIndex = 43;
			this.label6.Text = "Length:";
			this.label6.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			// 
			// label10
			// 
			this.label10.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.label10.Location = new System.Drawing.Point(196, 29);
			this.label10.Name = "label10";
			this.label10.Size = new System.Drawing.Size(128, 20);
			this.label10.TabIndex = 43;
			this.label10.Text = "Rafter Length:";
			this.label10.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			// 
			// _panel4
			// 
			this._panel4.Controls.Add(this.label7);
			this._panel4.Controls.Add(this._inputBundle);
			this._panel4.Location = new System.Drawing.Point(0, 224);
			this._panel4.Name = "_panel4";
			this._panel4.Size = new System.Drawing.Size(512, 36);
			this._panel4.TabIndex = 7;
			// 
			// _inputRafterLength
			// 
			this._inputRafterLength.InchesOnly = false;
			this._inputRafterLength.Location = new System.Drawing.Point(327, 86);
			this._inputRafterLength.MaxLength = 10;
			this._inputRafterLength.MaxValue = 8.333333333333334;
			this._inputRafterLength.MinValue = 0;
			this._inputRafterLength.Name = "_inputRafterLength";
			this._inputRafterLength.ResolveToInchesIfTextIsAmbiguous = false;
			this._inputRafterLength.Size = new System.Drawing.Size(72, 23);
			this._inputRafterLength.TabIndex = 3;
			this._inputRafterLength.Value = 0.25;
			this._inputRafterLength.ZeroAllowed = false;
			this._inputRafterLength.Enter += new System.EventHandler(this._inputRafterLength_Enter);
			this._inputRafterLength.Leave += new System.EventHandler(this._input_Leave);
			// 
			// label18
			// 
			this.label18.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.label18.Location = new System.Drawing.Point(196, 87);
			this.label18.Name = "label18";
			this.label18.Size = new System.Drawing.Size(128, 20);
			this.label18.TabIndex = 40;
			this.label18.Text = "Rafter Length:";
			this.label18.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			// 
			// label19
			// 
			this.label19.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.label19.Location = new System.Drawing.Point(264, 60);
			this.label19.Name = "label19";
			this.label19.Size = new System.Drawing.Size(60, 20);
			this.label19.TabIndex = 41;
			this.label19.Text = "Width:";
			this.label19.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			// 
			// label3
			// 
			this.label3.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.label3.Location = new System.Drawing.Point(196, 143);
			this.label3.Name = "label3";
			this.label3.Size = new System.Drawing.Size(128, 20);
			this.label3.TabIndex = 42;
			this.label3.Text = "Rafter Length:";
			this.label3.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			// 
			// label4
			// 
			this.label4.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.label4.Location = new System.Drawing.Point(24, 34);
			this.label4.Name = "label4";
			this.label4.Size = new System.Drawing.Size(94, 20);
			this.label4.TabIndex = 43;
			this.label4.Text = "Main Roof:";
			this.label4.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// FormulaHRF2UI
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.ClientSize = new System.Drawing.Size(536, 583);
			this.Name = "FormulaHRF2UI";
			this.Text = "Squares in a Hip Roof";
			this.Enter += new System.EventHandler(this._inputRafterLength_Enter);
			this._upperPanel.ResumeLayout(false);
			this._lowerPanel.ResumeLayout(false);
			this._panel3.ResumeLayout(false);
			this._panel4.ResumeLayout(false);
			this.ResumeLayout(false);

		}
		#endregion
	}
}
