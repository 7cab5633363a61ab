/*
 * Edits a FormulaMONO (slab length, width and thickness plus optional perimeter and interior
 * footings) in a form whose drawing highlights the dimension being edited. Initialize builds the
 * formula from storage, fills the controls and sets their limits, then hands the picture its lines
 * and labels. Enter and Leave handlers set status text and LineIndex, and leaving either footing
 * length field enables or disables that footing's width and depth spinners. The ValidateXpert and
 * SaveFormulaVars overrides read the same controls and the _perExists/_intExists flags. Initialize
 * must run before the handlers or overrides, since _formulaMONO is null until then.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Core.Sys;
using Core.UI;
using LineData = Core.UI.LineData;
using StringData = Core.UI.StringData;
using Ixrerio.Data.Res;
using Ixrerio.Data.ProjCalcFormula;//adding FormulaData class
using Ixrerio.UI.ProjCalcFormulaBase;//must add for CalcPopUp
using Ixrerio.MP.ProjCalcFormula;

namespace Ixrerio.UI.ProjCalcFormula
{
	public class FormulaMONOUI : BaseFormulaUI 
	{
		
		/// <summary>
		/// True while the perimeter width and depth spinners are enabled; only EnablePer and
		/// DisablePer change it, and ValidateXpert checks those spinners only when it is set.
		/// </summary>
		private bool              _perExists=false;
		private bool              _intExists=false;
		/// <summary>
		/// Once a notice has been shown, these flags stay set for the life of the form, so a second
		/// out-of-range entry gets no further notice.
		/// </summary>
		private bool              _perimeterWarningGiven=false;
		private bool              _interiorWarningGiven=false;
		/// <summary>
		/// Typed view of the base _formula, assigned in Initialize.
		/// </summary>
		private FormulaMONO       _formulaMONO;

		public FormulaMONOUI()
		{
			InitializeComponent();
			ReplaceLanguage();
		}
				
		#region Public
		public void Initialize (ABSymbolTree3Doc storage)
		{
			base.Initialize(new FormulaMONO(storage));
			// The cast throws if _formula does not hold a FormulaMONO.
			_formulaMONO = (FormulaMONO)_formula;

			//-------
			//// enable/disable perimeter stuff
			//-------
			if (_formulaMONO.PerLength != 0)
				EnablePer();
			else
				DisablePer();
			// A zero stored length counts as no footing, so the matching spinners start disabled.
			if (_formulaMONO.IntLength != 0)
				EnableInt();
			else
				DisableInt();

			//-------
			//// show defaults
			//-------
			_inputName.Text = _formulaMONO.Alias;

			// Lengths are numbers in feet shown as text through FeetToString; the Expression holds
			// the calc expression kept with the value.
			_inputSlabLength.Text = SysConvert.FeetToString( _formulaMONO.SlabLength);
			_inputSlabLength.Expression = _formulaMONO.SlabLengthCalc;
			_inputSlabLength.MaxValue = FormulaMONO.MAX_LEN;
			_inputSlabLength.MinValue = FormulaMONO.MIN_LEN;

			_inputSlabWidth.Text = SysConvert.FeetToString( _formulaMONO.SlabWidth);
			_inputSlabWidth.Expression = _formulaMONO.SlabWidthCalc;
			_inputSlabWidth.MaxValue = FormulaMONO.MAX_SLAB_WID;
			_inputSlabWidth.MinValue = FormulaMONO.MIN_SLAB_WID;

			// Thickness is entered in inches only and steps by 2; the footing spinners below step
			// by 1.
			_inputSlabThick.InchesOnly = true;
			_inputSlabThick.Increment = 2;
			_inputSlabThick.MaxValue = FormulaMONO.MAX_THK;
			_inputSlabThick.MinValue = FormulaMONO.MIN_THK;
			_inputSlabThick.Value = _formulaMONO.SlabThick;
			
			// Zero is allowed here because a zero footing length turns the footing off in the
			// Leave handlers.
			_inputPerLength.ZeroAllowed = true;
			_inputPerLength.Text = SysConvert.FeetToString( _formulaMONO.PerLength);
			_inputPerLength.Expression = _formulaMONO.PerLengthCalc;
			_inputPerLength.MaxValue = FormulaMONO.MAX_LEN;
			_inputPerLength.MinValue = FormulaMONO.MIN_LEN;

			_inputPerWidth.InchesOnly = true;
			_inputPerWidth.Increment = 1;
			_inputPerWidth.MaxValue = FormulaMONO.MAX_PER_WID;
			_inputPerWidth.MinValue = FormulaMONO.MIN_PER_WID;
			_inputPerWidth.Value = _formulaMONO.PerWidth;

			_inputPerDepth.InchesOnly = true;
			_inputPerDepth.Increment = 1;
			_inputPerDepth.MaxValue = FormulaMONO.MAX_PER_DEP;
			_inputPerDepth.MinValue = FormulaMONO.MIN_PER_DEP;
			_inputPerDepth.Value = _formulaMONO.PerDepth;
			
			_inputIntLength.ZeroAllowed = true;
			_inputIntLength.Text = SysConvert.FeetToString( _formulaMONO.IntLength);
			_inputIntLength.Expression = _formulaMONO.IntLengthCalc;
			_inputIntLength.MaxValue = FormulaMONO.MAX_LEN;
			_inputIntLength.MinValue = FormulaMONO.MIN_LEN;

			_inputIntWidth.InchesOnly = true;
			_inputIntWidth.Increment = 1;
			_inputIntWidth.MaxValue = FormulaMONO.MAX_INT_WID;
			_inputIntWidth.MinValue = FormulaMONO.MIN_INT_WID;
			_inputIntWidth.Value = _formulaMONO.IntWidth;

			_inputIntDepth.InchesOnly = true;
			_inputIntDepth.Increment = 1;
			_inputIntDepth.MaxValue = FormulaMONO.MAX_INT_DEP;
			_inputIntDepth.MinValue = FormulaMONO.MIN_INT_DEP;
			_inputIntDepth.Value = _formulaMONO.IntDepth;		

			//-------
			//// picture box
			//-------
			_pictureBox.Lines = GetLines();
			// The Enter handlers set LineIndex to an index into this Lines array.
			_pictureBox.Strings = GetStrings();
		}
		#endregion

		#region Private
		/// <summary>
		/// Mirrors Initialize: text fields are parsed back to feet with StringToFeet and each
		/// Expression is stored beside its value. A disabled footing's spinners were set to 0 by
		/// DisablePer, so 0 is what gets saved.
		/// </summary>
		protected override void SaveFormulaVars()
		{
			_formulaMONO.Alias = _inputName.Text;
			_formulaMONO.SlabLength = SysConvert.StringToFeet(_inputSlabLength.Text);
			_formulaMONO.SlabLengthCalc = _inputSlabLength.Expression;
			_formulaMONO.SlabWidth = SysConvert.StringToFeet(_inputSlabWidth.Text);
			_formulaMONO.SlabWidthCalc = _inputSlabWidth.Expression;
			_formulaMONO.SlabThick = _inputSlabThick.Value;
			_formulaMONO.PerLength = SysConvert.StringToFeet(_inputPerLength.Text);
			_formulaMONO.PerLengthCalc = _inputPerLength.Expression;
			_formulaMONO.PerWidth = _inputPerWidth.Value;
			_formulaMONO.PerDepth = _inputPerDepth.Value;
			_formulaMONO.IntLength = SysConvert.StringToFeet(_inputIntLength.Text);
			_formulaMONO.IntLengthCalc = _inputIntLength.Expression;
			_formulaMONO.IntWidth = _inputIntWidth.Value;
			_formulaMONO.IntDepth = _inputIntDepth.Value;
		}

		/// <summary>
		/// Checks stop at the first failure, in tab order. Footing fields are checked only while
		/// their section is enabled, so a turned-off footing never blocks the form.
		/// </summary>
		protected override bool ValidateXpert()
		{
			if( !ValidateName(_inputName, true) )return false;
			if( !ValidateCalc(_inputSlabLength, true) )return false;
			if( !ValidateCalc(_inputSlabWidth, true) )return false;
			if( !ValidateSpinner(_inputSlabThick, true) )return false;
			if( _perExists )
			{
				if( !ValidateCalc(_inputPerLength, true) )return false;
				if( !ValidateSpinner(_inputPerWidth, true) )return false;
				if( !ValidateSpinner(_inputPerDepth, true) )return false;
			}
			if( _intExists )
			{
				if( !ValidateCalc(_inputIntLength, true) )return false;
				if( !ValidateSpinner(_inputIntWidth, true) )return false;
				if( !ValidateSpinner(_inputIntDepth, true) )return false;
			}		

			// When width exceeds length, the two texts are swapped and false is returned. The user
			// sees the corrected values and must confirm again. Their expressions are swapped with
			// them.
			if( SysConvert.StringToFeet( _inputSlabWidth.Text ) > SysConvert.StringToFeet( _inputSlabLength.Text ) )
			{
				// Example: width 40 and length 30 show the notice and swap, leaving length 40 and
				// width 30; the method still returns false, so the user confirms again.
				BaseFormulaUI.ShowNoticeMessageBox(RS.PROJCALCFORMULA_UI_MONO_DIM_ERROR);
				string temp = _inputSlabWidth.Text;
				_inputSlabWidth.Text = _inputSlabLength.Text;
				_inputSlabLength.Text= temp;
				temp = _inputSlabWidth.Expression;
				_inputSlabWidth.Expression = _inputSlabLength.Expression;
				_inputSlabLength.Expression = temp;
				return false;
			}
			
			return true;			
		}

		/// <summary>
		/// Builds seven six-point dimension lines whose indexes match the Enter handlers: 0 slab
		/// length, 1 slab width, 2 thickness, 3 and 4 perimeter width and depth, 5 and 6 interior
		/// width and depth. Only lines[6] passes Point.Empty for its last two points.
		/// </summary>
		LineData[] GetLines()
		{
			LineData[] lines = new LineData[7];
			lines[0] = new LineData(new Point(292,139),
				new Point(374,13),
				new Point(375,8),
				new Point(375,20),
				new Point(291,133),
				new Point(291,149));
			lines[1] = new LineData(new Point(129,12),
				new Point(374,12),
				new Point(375,8),
				new Point(375,20),
				new Point(128,8),
				new Point(128,20));
			lines[2] = new LineData(new Point (88,156),
				new Point (88,163),
				new Point (80,163),
				new Point (96,163),
				new Point (80,156),
				new Point (96,156));
			lines[3] = new LineData(new Point (266,214),
				new Point (290,214),
				new Point (265,190),
				new Point (265,217),
				new Point (291,204),
				new Point (291,217));
			lines[4] = new LineData(new Point (323,165),
				new Point (323,205),
				new Point (264,164),
				new Point (330,164),
				new Point (289,206),
				new Point (330,206));
			lines[5] = new LineData(new Point(142,183),
				new Point(168,183),
				new Point(141,177),
				new Point(141,186),
				new Point(169,177),
				new Point(169,186));
			lines[6] = new LineData(new Point(179,165),
				new Point(179,174),
				new Point(171,175),
				new Point(183,175),
				Point.Empty,
				Point.Empty);
			return lines;
		}
		
		StringData[] GetStrings()
		{
			string crossSectionLabel, interiorFootingLabel, exteriorFootingLabel;
			
			crossSectionLabel = RS.PROJ_AS_CROSS_SECTION_SHOWN;
			interiorFootingLabel = RS.PROJ_AS_INTERIOR_FOOTING;
			exteriorFootingLabel = RS.PROJ_AS_EXTERIOR_FOOTING;

			// One size value shared by all three labels.
			float stringAreasPoint = 8.25f;
			StringData[] lsd = new StringData[3];
			lsd[0] = new StringData(
				new RectangleF( 27, 69, 230, 17) ,
				crossSectionLabel,
				stringAreasPoint,
				StringAlignment.Near);
			lsd[1] = new StringData(
				new RectangleF(50, 130, 110, 17),
				interiorFootingLabel,
				stringAreasPoint,
				StringAlignment.Far);
			lsd[2] = new StringData(
				new RectangleF( 57, 202, 150, 17) ,
				exteriorFootingLabel,
				stringAreasPoint,
				StringAlignment.Near);
			return lsd;
		}		

		#region Events
		/// <summary>
		/// Shared Leave handler that clears the status text and sets LineIndex to -1, outside the 0
		/// to 6 range the Enter handlers use. The other Leave handlers call it first.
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

		private void _inputSlabLength_Enter(object sender, System.EventArgs e)
		{
			_statusBar.Text = RS.PROJCALCFORMULA_UI_MONO_LENGTH;
			_pictureBox.LineIndex = 0;
		}

		private void _inputSlabWidth_Enter(object sender, System.EventArgs e)
		{
			_statusBar.Text = RS.PROJCALCFORMULA_UI_MONO_WIDTH;
			_pictureBox.LineIndex = 1;
		}

		private void _inputSlabThick_Enter(object sender, System.EventArgs e)
		{
			_statusBar.Text = RS.PROJCALCFORMULA_UI_MONO_THICK;
			_pictureBox.LineIndex = 2;
		}

		/// <summary>
		/// No LineIndex is set here, so the -1 from the previous Leave stays in effect; the
		/// interior length handler works the same way.
		/// </summary>
		private void _inputPerLength_Enter(object sender, System.EventArgs e)
		{
			_statusBar.Text = RS.PROJCALCFORMULA_UI_MONO_PERIMETER;
		}

		private void _inputPerWidth_Enter(object sender, System.EventArgs e)
		{
			_statusBar.Text = RS.PROJCALCFORMULA_UI_MONO_PER_WIDTTH;
			_pictureBox.LineIndex = 3;
		}

		private void _inputPerDepth_Enter(object sender, System.EventArgs e)
		{
			_statusBar.Text = RS.PROJCALCFORMULA_UI_MONO_PER_DEPTH;
			_pictureBox.LineIndex = 4;
		}

		private void _inputIntLength_Enter(object sender, System.EventArgs e)
		{
			_statusBar.Text = RS.PROJCALCFORMULA_UI_MONO_INT_LENGTH;
		}

		private void _inputIntWidth_Enter(object sender, System.EventArgs e)
		{
			_statusBar.Text = RS.PROJCALCFORMULA_UI_MONO_INT_WIDTH;
			_pictureBox.LineIndex = 5;
		}

		private void _inputIntDepth_Enter(object sender, System.EventArgs e)
		{
			_statusBar.Text = RS.PROJCALCFORMULA_UI_MONO_INT_DEPTH;
			_pictureBox.LineIndex = 6;
		}

		/// <summary>
		/// A zero perimeter length disables the perimeter spinners and moves focus to the interior
		/// length. Otherwise the length is compared with twice the slab length plus twice the
		/// width. Example: slab 30 by 20 allows 100, so 120 shows the notice once. The spinners are
		/// then enabled either way.
		/// </summary>
		private void _inputPerLength_Leave(object sender, System.EventArgs e)
		{
			_input_Leave(null,null);
			if ( SysConvert.StringToFeet(_inputPerLength.Text) == 0)
			{
				DisablePer();
				_inputIntLength.Focus();
				return;
			}
			//Exception for perimeter length greater than twice the length plus twice the width
			try
			{
				double length = SysConvert.StringToFeet(_inputSlabLength.Text);
				double width = SysConvert.StringToFeet(_inputSlabWidth.Text);
				if (SysConvert.StringToFeet(_inputPerLength.Text) > 2*length+2*width)
					if (_perimeterWarningGiven == false)
					{
						BaseFormulaUI.ShowNoticeMessageBox(RS.PROJCALCFORMULA_UI_MONO_PER_LENGTH_ERROR);
						_perimeterWarningGiven = true;
					}
			}
			catch
			{
			}
			EnablePer();
			_inputPerWidth.Focus();		
		}
	
		/// <summary>
		/// Same pattern for the interior footing. A zero length disables it and moves focus to the
		/// OK button. Otherwise a length greater than the slab length shows a one-time notice
		/// before the spinners are enabled.
		/// </summary>
		private void _inputIntLength_Leave(object sender, System.EventArgs e)
		{
			_input_Leave(null,null);
			if (SysConvert.StringToFeet(_inputIntLength.Text) == 0)
			{
				DisableInt();
				_okButton.Focus();
				return;
			}
			try
			{
				if (SysConvert.StringToFeet(_inputIntLength.Text) > SysConvert.StringToFeet(_inputSlabLength.Text))
					if (_interiorWarningGiven == false)
					{
						BaseFormulaUI.ShowNoticeMessageBox(RS.PROJCALCFORMULA_UI_MONO_INT_ERROR);
						_interiorWarningGiven = true;
					}
			}
			catch
			{
			}
			EnableInt();
			_inputIntWidth.Focus();
		}

		/// <summary>
		/// Disabling also sets both spinners to 0, so a footing that is turned off and back on
		/// starts from zero.
		/// </summary>
		private void DisablePer()
		{
			_perExists = false;
			_inputPerWidth.Enabled = false;
			_inputPerDepth.Enabled = false;
			_inputPerWidth.Value = 0;
			_inputPerDepth.Value = 0;
		}
		private void DisableInt()
		{
			_intExists = false;
			_inputIntWidth.Enabled = false;
			_inputIntDepth.Enabled = false;
			_inputIntWidth.Value = 0;
			_inputIntDepth.Value = 0;
		}
		/// <summary>
		/// Enabling does not restore earlier values; the spinners keep whatever they hold.
		/// </summary>
		private void EnablePer()
		{
			_perExists = true;
			_inputPerWidth.Enabled = true;
			_inputPerDepth.Enabled = true;
		}
		private void EnableInt()
		{
			_intExists = true;
			_inputIntWidth.Enabled = true;
			_inputIntDepth.Enabled = true;
		}

		/// <summary>
		/// Caps the perimeter length at twice the slab length plus twice the width. Example: slab
		/// 30 by 20 and perimeter 120 gives a perimeter of 100. Only the text changes, and the
		/// perimeter Expression is left as it was.
		/// </summary>
		private void _inputSlabWidth_Leave(object sender, System.EventArgs e)
		{
			_input_Leave(null,null);
			try
			{
				double width = SysConvert.StringToFeet(_inputSlabWidth.Text);
				double length = SysConvert.StringToFeet(_inputSlabLength.Text);
				//Exception for perimeter length greater than twice the length plus twice the width
				if (SysConvert.StringToFeet(_inputPerLength.Text) > 2*length+2*width)
					_inputPerLength.Text = SysConvert.FeetToString(2*length+2*width);
			}
			catch
			{
			}
		}
		#endregion
		#endregion

		#region Windows Form Designer generated code
		/// <summary>
		/// This method is required for Windows Form Designer support. Do not change
		/// the contents of this method with the code editor.
		/// </summary>
		private System.Windows.Forms.Label label1;
		private System.Windows.Forms.Label label2;
		private System.Windows.Forms.Label label3;
		private System.Windows.Forms.Label label5;
		private System.Windows.Forms.TextBox _inputName;
		/// <summary>
		/// The CalcPopUp fields hold text plus an Expression, while the FeetInchesSpinner fields
		/// hold a numeric Value.
		/// </summary>
		private Ixrerio.UI.ProjCalcFormulaBase.CalcPopUp _inputSlabLength;
		private Ixrerio.UI.ProjCalcFormulaBase.CalcPopUp _inputSlabWidth;
		private Core.UI.FeetInchesSpinner _inputSlabThick;
		private Ixrerio.UI.ProjCalcFormulaBase.CalcPopUp _inputPerLength;
		private Ixrerio.UI.ProjCalcFormulaBase.CalcPopUp _inputIntLength;
		private System.Windows.Forms.Label label9;
		private System.Windows.Forms.Label label10;
		private System.Windows.Forms.Label label11;
		private Core.UI.FeetInchesSpinner _inputPerDepth;
		private Core.UI.FeetInchesSpinner _inputIntDepth;
		private System.Windows.Forms.Label label4;
		private System.Windows.Forms.Label label7;
		private System.Windows.Forms.Label label6;
		private System.Windows.Forms.Label label8;
		private System.Windows.Forms.Label label12;
		private Core.UI.FeetInchesSpinner _inputPerWidth;
		private Core.UI.FeetInchesSpinner _inputIntWidth;
		/// <summary>
		/// Several designer values are replaced at run time: Initialize overwrites every MaxValue
		/// and MinValue, the starting values and InchesOnly. It also re-enables or disables the
		/// footing spinners no matter the designer Enabled setting.
		/// </summary>
		private void InitializeComponent()
		{
			System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(FormulaMONOUI));
			this.label1 = new System.Windows.Forms.Label();
			this._inputSlabLength = new Ixrerio.UI.ProjCalcFormulaBase.CalcPopUp();
			this.label2 = new System.Windows.Forms.Label();
			this.label3 = new System.Windows.Forms.Label();
			this.label5 = new System.Windows.Forms.Label();
			this._inputName = new System.Windows.Forms.TextBox();
			this._inputSlabWidth = new Ixrerio.UI.ProjCalcFormulaBase.CalcPopUp();
			this._inputSlabThick = new Core.UI.FeetInchesSpinner();
			this._inputPerLength = new Ixrerio.UI.ProjCalcFormulaBase.CalcPopUp();
			this._inputIntLength = new Ixrerio.UI.ProjCalcFormulaBase.CalcPopUp();
			this.label9 = new System.Windows.Forms.Label();
			this.label10 = new System.Windows.Forms.Label();
			this.label11 = new System.Windows.Forms.Label();
			this._inputPerDepth = new Core.UI.FeetInchesSpinner();
			this._inputIntDepth = new Core.UI.FeetInchesSpinner();
			this.label4 = new System.Windows.Forms.Label();
			this.label7 = new System.Windows.Forms.Label();
			this.label6 = new System.Windows.Forms.Label();
			this.label8 = new System.Windows.Forms.Label();
			this.label12 = new System.Windows.Forms.Label();
			this._inputPerWidth = new Core.UI.FeetInchesSpinner();
			this._inputIntWidth = new Core.UI.FeetInchesSpinner();
			this._upperPanel.SuspendLayout();
			this._lowerPanel.SuspendLayout();
			this.SuspendLayout();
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
			// _upperPanel
			// 
			this._upperPanel.Name = "_upperPanel";
			this._upperPanel.TabIndex = 1;
			// 
			// _lowerPanel
			// 
			this._lowerPanel.Controls.Add(this._inputIntWidth);
			this._lowerPanel.Controls.Add(this._inputPerWidth);
			this._lowerPanel.Controls.Add(this.label12);
			this._lowerPanel.Controls.Add(this.label8);
			this._lowerPanel.Controls.Add(this.label6);
			this._lowerPanel.Controls.Add(this.label7);
			this._lowerPanel.Controls.Add(this.label4);
			this._lowerPanel.Controls.Add(this._inputPerDepth);
			this._lowerPanel.Controls.Add(this.label9);
			this._lowerPanel.Controls.Add(this._inputPerLength);
			this._lowerPanel.Controls.Add(this._inputSlabThick);
			this._lowerPanel.Controls.Add(this._inputSlabWidth);
			this._lowerPanel.Controls.Add(this._inputName);
			this._lowerPanel.Controls.Add(this._inputSlabLength);
			this._lowerPanel.Controls.Add(this.label5);
			this._lowerPanel.Controls.Add(this.label3);
			this._lowerPanel.Controls.Add(this.label2);
			this._lowerPanel.Controls.Add(this.label1);
			this._lowerPanel.Controls.Add(this.label10);
			this._lowerPanel.Controls.Add(this._inputIntLength);
			this._lowerPanel.Controls.Add(this._inputIntDepth);
			this._lowerPanel.Controls.Add(this.label11);
			this._lowerPanel.Location = new System.Drawing.Point(12, 264);
			this._lowerPanel.Name = "_lowerPanel";
			this._lowerPanel.Size = new System.Drawing.Size(512, 184);
			this._lowerPanel.TabIndex = 0;
			// 
			// _statusBar
			// 
			this._statusBar.Location = new System.Drawing.Point(12, 456);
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
			this.label1.Location = new System.Drawing.Point(128, 12);
			this.label1.Name = "label1";
			this.label1.Size = new System.Drawing.Size(48, 20);
			this.label1.TabIndex = 1;
			this.label1.Text = "Name:";
			this.label1.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			// 
			// _inputSlabLength
			// 
			this._inputSlabLength.Expression = "";
			this._inputSlabLength.Location = new System.Drawing.Point(78, 40);
			this._inputSlabLength.MaxValue = 1.7976931348623157E+308;
			this._inputSlabLength.MinValue = 0;
			this._inputSlabLength.Name = "_inputSlabLength";
			this._inputSlabLength.Size = new System.Drawing.Size(72, 20);
			this._inputSlabLength.TabIndex = 1;
			this._inputSlabLength.ZeroAllowed = false;
			this._inputSlabLength.Enter += new System.EventHandler(this._inputSlabLength_Enter);
			this._inputSlabLength.Leave += new System.EventHandler(this._input_Leave);
			// 
			// label2
			// 
			this.label2.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.label2.Location = new System.Drawing.Point(14, 40);
			this.label2.Name = "label2";
			this.label2.Size = new System.Drawing.Size(60, 20);
			this.label2.TabIndex = 3;
			this.label2.Text = "Length:";
			this.label2.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			// 
			// label3
			// 
			this.label3.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.label3.Location = new System.Drawing.Point(156, 40);
			this.label3.Name = "label3";
			this.label3.Size = new System.Drawing.Size(60, 20);
			this.label3.TabIndex = 5;
			this.label3.Text = "Width:";
			this.label3.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			// 
			// label5
			// 
			this.label5.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.label5.Location = new System.Drawing.Point(6, 68);
			this.label5.Name = "label5";
			this.label5.Size = new System.Drawing.Size(162, 20);
			this.label5.TabIndex = 9;
			this.label5.Text = "Exterior Footing/Foundation:";
			this.label5.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// _inputName
			// 
			this._inputName.Location = new System.Drawing.Point(179, 12);
			this._inputName.Name = "_inputName";
			this._inputName.Size = new System.Drawing.Size(152, 20);
			this._inputName.TabIndex = 0;
			this._inputName.Text = "";
			this._inputName.Leave += new System.EventHandler(this._input_Leave);
			this._inputName.Enter += new System.EventHandler(this._inputName_Enter);
			// 
			// _inputSlabWidth
			// 
			this._inputSlabWidth.Expression = "";
			this._inputSlabWidth.Location = new System.Drawing.Point(219, 40);
			this._inputSlabWidth.MaxValue = 1.7976931348623157E+308;
			this._inputSlabWidth.MinValue = 0;
			this._inputSlabWidth.Name = "_inputSlabWidth";
			this._inputSlabWidth.Size = new System.Drawing.Size(72, 20);
			this._inputSlabWidth.TabIndex = 2;
			this._inputSlabWidth.ZeroAllowed = false;
			this._inputSlabWidth.Enter += new System.EventHandler(this._inputSlabWidth_Enter);
			this._inputSlabWidth.Leave += new System.EventHandler(this._inputSlabWidth_Leave);
			// 
			// _inputSlabThick
			// 
			this._inputSlabThick.InchesOnly = false;
			this._inputSlabThick.Location = new System.Drawing.Point(360, 40);
			this._inputSlabThick.MaxLength = 10;
			this._inputSlabThick.MaxValue = 100;
			this._inputSlabThick.MinValue = 0;
			this._inputSlabThick.Name = "_inputSlabThick";
			this._inputSlabThick.ResolveToInchesIfTextIsAmbiguous = false;
			this._inputSlabThick.Size = new System.Drawing.Size(72, 23);
			this._inputSlabThick.TabIndex = 3;
			this._inputSlabThick.Value = 0;
			this._inputSlabThick.ZeroAllowed = false;
			this._inputSlabThick.Enter += new System.EventHandler(this._inputSlabThick_Enter);
			this._inputSlabThick.Leave += new System.EventHandler(this._input_Leave);
			// 
			// _inputPerLength
			// 
			this._inputPerLength.Expression = "";
			this._inputPerLength.Location = new System.Drawing.Point(78, 94);
			this._inputPerLength.MaxValue = 1.7976931348623157E+308;
			this._inputPerLength.MinValue = 0;
			this._inputPerLength.Name = "_inputPerLength";
			this._inputPerLength.Size = new System.Drawing.Size(72, 20);
			this._inputPerLength.TabIndex = 4;
			this._inputPerLength.ZeroAllowed = false;
			this._inputPerLength.Enter += new System.EventHandler(this._inputPerLength_Enter);
			this._inputPerLength.Leave += new System.EventHandler(this._inputPerLength_Leave);
			// 
			// _inputIntLength
			// 
			this._inputIntLength.Expression = "";
			this._inputIntLength.Location = new System.Drawing.Point(78, 148);
			this._inputIntLength.MaxValue = 1.7976931348623157E+308;
			this._inputIntLength.MinValue = 0;
			this._inputIntLength.Name = "_inputIntLength";
			this._inputIntLength.Size = new System.Drawing.Size(72, 20);
			this._inputIntLength.TabIndex = 7;
			this._inputIntLength.ZeroAllowed = false;
			this._inputIntLength.Enter += new System.EventHandler(this._inputIntLength_Enter);
			this._inputIntLength.Leave += new System.EventHandler(this._inputIntLength_Leave);
			// 
			// label9
			// 
			this.label9.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.label9.Location = new System.Drawing.Point(14, 94);
			this.label9.Name = "label9";
			this.label9.Size = new System.Drawing.Size(60, 20);
			this.label9.TabIndex = 24;
			this.label9.Text = "Length:";
			this.label9.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			// 
			// label10
			// 
			this.label10.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.label10.Location = new System.Drawing.Point(14, 148);
			this.label10.Name = "label10";
			this.label10.Size = new System.Drawing.Size(60, 20);
			this.label10.TabIndex = 25;
			this.label10.Text = "Length:";
			this.label10.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			// 
			// label11
			// 
			this.label11.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.label11.Location = new System.Drawing.Point(6, 122);
			this.label11.Name = "label11";
			this.label11.Size = new System.Drawing.Size(214, 20);
			this.label11.TabIndex = 26;
			this.label11.Text = "Interior (Shovel) Footing:";
			this.label11.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// _inputPerDepth
			// 
			this._inputPerDepth.Enabled = false;
			this._inputPerDepth.InchesOnly = false;
			this._inputPerDepth.Location = new System.Drawing.Point(360, 92);
			this._inputPerDepth.MaxLength = 10;
			this._inputPerDepth.MaxValue = 100;
			this._inputPerDepth.MinValue = 0;
			this._inputPerDepth.Name = "_inputPerDepth";
			this._inputPerDepth.ResolveToInchesIfTextIsAmbiguous = false;
			this._inputPerDepth.Size = new System.Drawing.Size(72, 23);
			this._inputPerDepth.TabIndex = 6;
			this._inputPerDepth.Value = 0;
			this._inputPerDepth.ZeroAllowed = false;
			this._inputPerDepth.Enter += new System.EventHandler(this._inputPerDepth_Enter);
			this._inputPerDepth.Leave += new System.EventHandler(this._input_Leave);
			// 
			// _inputIntDepth
			// 
			this._inputIntDepth.InchesOnly = false;
			this._inputIntDepth.Location = new System.Drawing.Point(360, 148);
			this._inputIntDepth.MaxLength = 10;
			this._inputIntDepth.MaxValue = 8.3333333333333339;
			this._inputIntDepth.MinValue = 0;
			this._inputIntDepth.Name = "_inputIntDepth";
			this._inputIntDepth.ResolveToInchesIfTextIsAmbiguous = false;
			this._inputIntDepth.Size = new System.Drawing.Size(72, 23);
			this._inputIntDepth.TabIndex = 9;
			this._inputIntDepth.Value = 0.25;
			this._inputIntDepth.ZeroAllowed = false;
			this._inputIntDepth.Enter += new System.EventHandler(this._inputIntDepth_Enter);
			this._inputIntDepth.Leave += new System.EventHandler(this._input_Leave);
			// 
			// label4
			// 
			this.label4.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.label4.Location = new System.Drawing.Point(296, 41);
			this.label4.Name = "label4";
			this.label4.Size = new System.Drawing.Size(60, 20);
			this.label4.TabIndex = 27;
			this.label4.Text = "Thickness:";
			this.label4.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			// 
			// label7
			// 
			this.label7.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.label7.Location = new System.Drawing.Point(296, 93);
			this.label7.Name = "label7";
			this.label7.Size = new System.Drawing.Size(60, 20);
			this.label7.TabIndex = 29;
			this.label7.Text = "Depth:";
			this.label7.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			// 
			// label6
			// 
			this.label6.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.label6.Location = new System.Drawing.Point(296, 149);
			this.label6.Name = "label6";
			this.label6.Size = new System.Drawing.Size(60, 20);
			this.label6.TabIndex = 30;
			this.label6.Text = "Depth:";
			this.label6.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			// 
			// label8
			// 
			this.label8.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.label8.Location = new System.Drawing.Point(156, 149);
			this.label8.Name = "label8";
			this.label8.Size = new System.Drawing.Size(60, 20);
			this.label8.TabIndex = 31;
			this.label8.Text = "Width:";
			this.label8.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			// 
			// label12
			// 
			this.label12.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.label12.Location = new System.Drawing.Point(156, 93);
			this.label12.Name = "label12";
			this.label12.Size = new System.Drawing.Size(60, 20);
			this.label12.TabIndex = 32;
			this.label12.Text = "Width:";
			this.label12.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			// 
			// _inputPerWidth
			// 
			this._inputPerWidth.InchesOnly = false;
			this._inputPerWidth.Location = new System.Drawing.Point(219, 92);
			this._inputPerWidth.MaxLength = 10;
			this._inputPerWidth.MaxValue = 100;
			this._inputPerWidth.MinValue = 0;
			this._inputPerWidth.Name = "_inputPerWidth";
			this._inputPerWidth.ResolveToInchesIfTextIsAmbiguous = false;
			this._inputPerWidth.Size = new System.Drawing.Size(72, 23);
			this._inputPerWidth.TabIndex = 5;
			this._inputPerWidth.Value = 0;
			this._inputPerWidth.ZeroAllowed = false;
			this._inputPerWidth.Enter += new System.EventHandler(this._inputPerWidth_Enter);
			this._inputPerWidth.Leave += new System.EventHandler(this._input_Leave);
			// 
			// _inputIntWidth
			// 
			this._inputIntWidth.InchesOnly = false;
			this._inputIntWidth.Location = new System.Drawing.Point(219, 148);
			this._inputIntWidth.MaxLength = 10;
			this._inputIntWidth.MaxValue = 100;
			this._inputIntWidth.MinValue = 0;
			this._inputIntWidth.Name = "_inputIntWidth";
			this._inputIntWidth.ResolveToInchesIfTextIsAmbiguous = false;
			this._inputIntWidth.Size = new System.Drawing.Size(72, 23);
			this._inputIntWidth.TabIndex = 8;
			this._inputIntWidth.Value = 0;
			this._inputIntWidth.ZeroAllowed = false;
			this._inputIntWidth.Enter += new System.EventHandler(this._inputIntWidth_Enter);
			this._inputIntWidth.Leave += new System.EventHandler(this._input_Leave);
			// 
			// FormulaMONOUI
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.ClientSize = new System.Drawing.Size(536, 503);
			this.Name = "FormulaMONOUI";
			this.Text = "Cubic Yards of Concrete in a Monolithic Slab";
			this._upperPanel.ResumeLayout(false);
			this._lowerPanel.ResumeLayout(false);
			this.ResumeLayout(false);

		}
		#endregion
	}
}
