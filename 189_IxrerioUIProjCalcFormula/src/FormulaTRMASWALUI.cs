/*
 * A dialog for editing a FormulaTRMASWAL (a sloped masonry wall formula) with name, length,
 * thickness, tall and short end heights, and segment count. Initialize builds the formula from the
 * storage document through the base class, loads its values and limits into the controls, sizes
 * the form around the status bar, and gives the picture box its diagram lines. SaveFormulaVars
 * copies the controls back into the same formula object, and ValidateXpert checks every field and
 * that the short end is not taller than the tall end. Each Enter handler shows a help string and
 * highlights the matching entry from GetLines, and the shared Leave handler clears both.
 * Initialize must run before saving or validating, because _formulaTRMASWAL is only set there.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;

using Core.Sys;
using Core.UI;

using Ixrerio.Data.ProjCalcFormula;
using Ixrerio.Data.Res;
using Ixrerio.UI.ProjCalcFormulaBase;


namespace Ixrerio.UI.ProjCalcFormula
{
	/// <summary>
	/// Summary description for FormulaTRMASWALUI.
	/// </summary>
	public class FormulaTRMASWALUI: BaseFormulaUI
	{
		// Input
		private System.Windows.Forms.TextBox _inputName;
		/// <summary>
		/// Copies the five LIST_ITEMS strings. LIST_ITEMS is declared further down, but it is
		/// static, so it is already filled before this instance initializer runs.
		/// </summary>
		private string[] _thickList = new string[]{LIST_ITEMS[0], LIST_ITEMS[1], LIST_ITEMS[2],
												  LIST_ITEMS[3], LIST_ITEMS[4]}; 


		// Labels
		private System.Windows.Forms.Label label1;
		private System.Windows.Forms.Label label2;
		private System.Windows.Forms.Label label5;
		private System.Windows.Forms.Label label6;
		private System.Windows.Forms.Label label4;
		private System.Windows.Forms.Label label3;

		// Data 
		private FormulaTRMASWAL _formulaTRMASWAL;

		// Custom controls
		private Ixrerio.UI.ProjCalcFormulaBase.CountSpinner _inputCount;
		/// <summary>
		/// The designer makes this a DropDownList, so only the thickness strings from _thickList
		/// can be chosen.
		/// </summary>
		private System.Windows.Forms.ComboBox	_inputThick;
		private Ixrerio.UI.ProjCalcFormulaBase.CalcPopUp	_inputLength;
		private FeetInchesSpinner _inputTallHeight;
		private FeetInchesSpinner _inputShortHeight;
		
		// C O N S T R U C T O R ///////////////////////////////////////////////
		public FormulaTRMASWALUI()
		{
			// This call is required by the Windows.Forms Designer.
			InitializeComponent();
			
			// Code to replace the language-specific strings in the storyboard controls
			ReplaceLanguage();
		}


		/// <summary>
		/// Inits the Formula User Interface
		/// </summary>
		/// <param name="storage"></param>
		////////////////////////////////////////////////////////////////////////
		public void Initialize( ABSymbolTree3Doc storage )
		{
			// Init the common controls
			base.Initialize( new FormulaTRMASWAL( storage ) );
			// The cast assumes the base class kept the formula it was given in _formula; any other
			// type would throw InvalidCastException.
			_formulaTRMASWAL = (FormulaTRMASWAL)base._formula;

			// Set values on the UI
			_inputName.Text = _formulaTRMASWAL.Alias;
			// Text holds the value formatted as feet, and Expression keeps the calculator
			// expression that produced it. Both are saved back in SaveFormulaVars.
			_inputLength.Text = SysConvert.FeetToString( _formulaTRMASWAL.Length );
			_inputLength.Expression = _formulaTRMASWAL.LengthCalc;
			// These limits replace the designer's defaults of 0 and double.MaxValue.
			_inputLength.MaxValue = FormulaTRMASWAL.MAX_LEN;
			_inputLength.MinValue = FormulaTRMASWAL.MIN_LEN;

			// The list is filled here rather than in the designer. The stored thickness is then
			// mapped back to one of the LIST_ITEMS strings, so the matching entry becomes
			// selected.
			_inputThick.Items.AddRange(_thickList);
			_inputThick.SelectedItem = GetStringFromDouble( _formulaTRMASWAL.Thick, LIST_ITEMS );

			// Both height spinners get the formula's height limits here, replacing the designer's
			// 0 to 8.333… range.
			_inputTallHeight.Increment = 6;
			_inputTallHeight.MaxValue = FormulaTRMASWAL.MAX_HI;
			_inputTallHeight.MinValue = FormulaTRMASWAL.MIN_HI;
			_inputTallHeight.Value =  _formulaTRMASWAL.TallHeight;

			_inputShortHeight.Increment = 6;
			_inputShortHeight.MaxValue = FormulaTRMASWAL.MAX_HI;
			_inputShortHeight.MinValue = FormulaTRMASWAL.MIN_HI;
			_inputShortHeight.Value = _formulaTRMASWAL.ShortHeight;

			// Count is cast to int for the spinner. Unlike the heights, the value is set here
			// before its limits.
			_inputCount.Value = (int)_formulaTRMASWAL.Count;
			_inputCount.MinValue = (int)FormulaTRMASWAL.MIN_CNT;
			_inputCount.MaxValue = (int)FormulaTRMASWAL.MAX_CNT;

			// preset statusbar
			_statusBar.Top = _lowerPanel.Bottom + 8;
			// With the designer layout, the lower panel ends at 264 + 192 = 456, so the status bar
			// sits at 464, and the form ends 40 pixels below it.
			this.Height = _statusBar.Bottom + 40;

			// Set the data for our diagram
			_pictureBox.Lines = GetLines();
		}

		/// <summary>
		/// Saves UI values to the formula
		/// </summary>
		////////////////////////////////////////////////////////////////////////
		protected override void SaveFormulaVars()
		{
			// Writes straight into the formula object that Initialize created, so Initialize must
			// have run first.
			_formulaTRMASWAL.Alias = _inputName.Text;
			_formulaTRMASWAL.Length = SysConvert.StringToFeet( _inputLength.Text );
			_formulaTRMASWAL.LengthCalc = _inputLength.Expression;

			// The selected string, for example "8\"", is turned back into feet. This needs an item
			// to be selected, because a null SelectedItem would throw on ToString.
			_formulaTRMASWAL.Thick = SysConvert.StringToFeet( _inputThick.SelectedItem.ToString() );
			_formulaTRMASWAL.TallHeight = _inputTallHeight.Value;
			_formulaTRMASWAL.ShortHeight = _inputShortHeight.Value;
			_formulaTRMASWAL.Count = _inputCount.Value;
		}
		

		/// <summary>
		/// Validate UI values
		/// </summary>
		////////////////////////////////////////////////////////////////////////
		protected override bool ValidateXpert()
		{
			// The checks run in tab order and stop at the first failing field, so only one problem
			// is reported at a time.
			if ( ! ValidateName( _inputName, true) ) 
				return false;
			
			if ( ! ValidateCalc( _inputLength, true ) )
				return false;

			if ( ! ValidateDropDown( _inputThick, true ) )
				return false;

			if ( ! ValidateSpinner( _inputTallHeight, true ) )
				return false;

			if ( ! ValidateSpinner( _inputShortHeight, true ) )
				return false;
		
			if ( ! ValidateCount( _inputCount, true ) )
				return false;

			// More on Input Validation (ride them HARD!!)
			if ( _inputShortHeight.Value > _inputTallHeight.Value )
			{
				// Example: short = 6, tall = 4 shows the notice, then swaps the values so tall = 6
				// and short = 4.
				ShowNoticeMessageBox( RS.PROJCALCFORMULA_UI_TRMASWAL_DIM_ERROR );
			
				double saveData = _inputShortHeight.Value;
				_inputShortHeight.Value = _inputTallHeight.Value;
				_inputTallHeight.Value = saveData;

				// Returns false even after the swap, so the user sees the corrected values and
				// must confirm again.
				return false;
			}
			
			// Equal heights pass, because only a strictly greater short height is rejected.
			return true;
		}

		
		/// <summary>
		/// Initializes the data to be used in the diagram
		/// </summary>
		/// <returns>LineData Array</returns>
		////////////////////////////////////////////////////////////////////////
		private LineData[] GetLines()
		{
			// The array index is the LineIndex used by the Enter handlers: 0 is the wall (length),
			// 1 the thickness, 2 the tall end and 3 the short end. Each entry takes six points.
			LineData[] lines = new LineData[4];

			// Inits for the wall
			lines[0] = new LineData( new Point(152, 189), new Point(285, 135), new Point(286, 75),
									 new Point(286, 139), new Point(151, 171), new Point(151, 193) );

			// Init for thickness
			lines[1] = new LineData(new Point(138, 188), new Point(150, 189), new Point(137, 170),
									new Point(137, 193), new Point(151, 171), new Point(151, 193) );

			// Init for height of tallest end 
			lines[2] = new LineData( new Point(118, 58), new Point(118, 163), new Point(111, 56),
									 new Point(132, 58),new Point(111, 163), new Point(132, 165) );

			// Init for height of shortest end
			lines[3] = new LineData( new Point(308, 16), new Point(308, 70), new Point(291, 15),
									 new Point(312, 15), new Point(291, 71), new Point(312, 71) );

			return lines;
		}

		
		// UI Event Response RoUtines //////////////////////////////////////////
		private void _input_Leave(object sender, System.EventArgs e)
		{	
			// A LineIndex of -1 matches no entry from GetLines, so leaving any field removes the
			// highlight as well as the help text.
			_statusBar.Text = "";
			_pictureBox.LineIndex = -1;
		}

		private void _inputName_Enter(object sender, System.EventArgs e)
		{
			// The name has no diagram entry, so LineIndex is left as the preceding Leave set it.
			_statusBar.Text = RS.PROJCALCFORMULA_UI_NAME;
		}

		private void _inputLength_Enter(object sender, System.EventArgs e)
		{
			_statusBar.Text = RS.PROJCALCFORMULA_UI_TRMASWAL_LENGTH;
			_pictureBox.LineIndex = 0;
		}

		private void _inputThick_Enter(object sender, System.EventArgs e)
		{
			_statusBar.Text = RS.PROJCALCFORMULA_UI_TRMASWAL_THICK;
			_pictureBox.LineIndex = 1;
		}

		private void _inputTallHeight_Enter(object sender, System.EventArgs e)
		{
			_statusBar.Text = RS.PROJCALCFORMULA_UI_TRMASWAL_TALL_HEIGHT;
			_pictureBox.LineIndex = 2;
		}

		private void _inputShortHeight_Enter(object sender, System.EventArgs e)
		{
			_statusBar.Text = RS.PROJCALCFORMULA_UI_TRMASWAL_SHORT_HEIGHT;
			_pictureBox.LineIndex = 3;
		}

		private void _inputCount_Enter(object sender, System.EventArgs e)
		{
			// Segments have no diagram entry. The designer also wires the form's own Enter event
			// to this handler.
			_statusBar.Text = RS.PROJCALCFORMULA_UI_TRMASWAL_COUNT;
		}
		
		
		// ASSISTING CODE //////////////////////////////////////////////////////
		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.IContainer components = null;
		
		// CONSTANTS ///////////////////////////////////////////////////////////
		private static string[]	LIST_ITEMS 	= new string[]{"0\"", "6\"", "8\"", "10\"", "12\""};

		#region Windows Form Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof (FormulaTRMASWALUI));
			this._inputName = new System.Windows.Forms.TextBox();
			this.label1 = new System.Windows.Forms.Label();
			this.label2 = new System.Windows.Forms.Label();
			this.label5 = new System.Windows.Forms.Label();
			this._inputCount = new Ixrerio.UI.ProjCalcFormulaBase.CountSpinner(this.components);
			this.label6 = new System.Windows.Forms.Label();
			this._inputLength = new Ixrerio.UI.ProjCalcFormulaBase.CalcPopUp();
			this._inputThick = new System.Windows.Forms.ComboBox();
			this.label4 = new System.Windows.Forms.Label();
			this.label3 = new System.Windows.Forms.Label();
			this._inputTallHeight = new Core.UI.FeetInchesSpinner();
			this._inputShortHeight = new Core.UI.FeetInchesSpinner();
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
			this._lowerPanel.Controls.Add(this._inputShortHeight);
			this._lowerPanel.Controls.Add(this._inputTallHeight);
			this._lowerPanel.Controls.Add(this.label3);
			this._lowerPanel.Controls.Add(this.label4);
			this._lowerPanel.Controls.Add(this._inputThick);
			this._lowerPanel.Controls.Add(this._inputLength);
			this._lowerPanel.Controls.Add(this._inputName);
			this._lowerPanel.Controls.Add(this.label6);
			this._lowerPanel.Controls.Add(this._inputCount);
			this._lowerPanel.Controls.Add(this.label5);
			this._lowerPanel.Controls.Add(this.label2);
			this._lowerPanel.Controls.Add(this.label1);
			this._lowerPanel.Location = new System.Drawing.Point(12, 264);
			this._lowerPanel.Name = "_lowerPanel";
			this._lowerPanel.Size = new System.Drawing.Size(512, 192);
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
			this._statusBar.Location = new System.Drawing.Point(12, 464);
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
			this._inputName.Location = new System.Drawing.Point(203, 10);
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
			this.label1.Location = new System.Drawing.Point(122, 10);
			this.label1.Name = "label1";
			this.label1.Size = new System.Drawing.Size(78, 20);
			this.label1.TabIndex = 1;
			this.label1.Text = "Name:";
			this.label1.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			// 
			// label2
			// 
			this.label2.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.label2.Location = new System.Drawing.Point(122, 38);
			this.label2.Name = "label2";
			this.label2.Size = new System.Drawing.Size(78, 20);
			this.label2.TabIndex = 3;
			this.label2.Text = "Length:";
			this.label2.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			// 
			// label5
			// 
			this.label5.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.label5.Location = new System.Drawing.Point(118, 158);
			this.label5.Name = "label5";
			this.label5.Size = new System.Drawing.Size(82, 20);
			this.label5.TabIndex = 8;
			this.label5.Text = "Segments:";
			this.label5.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			// 
			// _inputCount
			// 
			this._inputCount.Increment = 1;
			this._inputCount.Location = new System.Drawing.Point(203, 157);
			this._inputCount.Name = "_inputCount";
			this._inputCount.ShowZero = true;
			this._inputCount.Size = new System.Drawing.Size(104, 23);
			this._inputCount.TabIndex = 5;
			this._inputCount.ZeroAllowed = false;
			this._inputCount.Enter += new System.EventHandler(this._inputCount_Enter);
			this._inputCount.Leave += new System.EventHandler(this._input_Leave);
			// 
			// label6
			// 
			this.label6.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.label6.Location = new System.Drawing.Point(120, 128);
			this.label6.Name = "label6";
			this.label6.Size = new System.Drawing.Size(80, 20);
			this.label6.TabIndex = 10;
			this.label6.Text = "Thickness:";
			this.label6.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			// 
			// _inputLength
			// 
			this._inputLength.Expression = "";
			this._inputLength.Location = new System.Drawing.Point(203, 38);
			this._inputLength.MaxValue = 1.7976931348623157E+308;
			this._inputLength.MinValue = 0;
			this._inputLength.Name = "_inputLength";
			this._inputLength.Size = new System.Drawing.Size(104, 20);
			this._inputLength.TabIndex = 1;
			this._inputLength.ZeroAllowed = false;
			this._inputLength.Enter += new System.EventHandler(this._inputLength_Enter);
			this._inputLength.Leave += new System.EventHandler(this._input_Leave);
			// 
			// _inputThick
			// 
			this._inputThick.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this._inputThick.Location = new System.Drawing.Point(203, 128);
			this._inputThick.Name = "_inputThick";
			this._inputThick.Size = new System.Drawing.Size(104, 21);
			this._inputThick.TabIndex = 4;
			this._inputThick.Leave += new System.EventHandler(this._input_Leave);
			this._inputThick.Enter += new System.EventHandler(this._inputThick_Enter);
			// 
			// label4
			// 
			this.label4.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.label4.Location = new System.Drawing.Point(10, 98);
			this.label4.Name = "label4";
			this.label4.Size = new System.Drawing.Size(190, 20);
			this.label4.TabIndex = 17;
			this.label4.Text = "Height of Shortest End:";
			this.label4.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			// 
			// label3
			// 
			this.label3.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.label3.Location = new System.Drawing.Point(10, 67);
			this.label3.Name = "label3";
			this.label3.Size = new System.Drawing.Size(190, 20);
			this.label3.TabIndex = 18;
			this.label3.Text = "Height of Tallest End:";
			this.label3.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			// 
			// _inputTallHeight
			// 
			this._inputTallHeight.InchesOnly = false;
			this._inputTallHeight.Location = new System.Drawing.Point(203, 66);
			this._inputTallHeight.MaxLength = 10;
			this._inputTallHeight.MaxValue = 8.333333333333334;
			this._inputTallHeight.MinValue = 0;
			this._inputTallHeight.Name = "_inputTallHeight";
			this._inputTallHeight.ResolveToInchesIfTextIsAmbiguous = false;
			this._inputTallHeight.Size = new System.Drawing.Size(104, 23);
			this._inputTallHeight.TabIndex = 2;
			this._inputTallHeight.Value = 0.25;
			this._inputTallHeight.ZeroAllowed = false;
			this._inputTallHeight.Enter += new System.EventHandler(this._inputTallHeight_Enter);
			this._inputTallHeight.Leave += new System.EventHandler(this._input_Leave);
			// 
			// _inputShortHeight
			// 
			this._inputShortHeight.InchesOnly = false;
			this._inputShortHeight.Location = new System.Drawing.Point(203, 97);
			this._inputShortHeight.MaxLength = 10;
			this._inputShortHeight.MaxValue = 8.333333333333334;
			this._inputShortHeight.MinValue = 0;
			this._inputShortHeight.Name = "_inputShortHeight";
			this._inputShortHeight.ResolveToInchesIfTextIsAmbiguous = false;
			this._inputShortHeight.Size = new System.Drawing.Size(104, 23);
			this._inputShortHeight.TabIndex = 3;
			this._inputShortHeight.Value = 0.25;
			this._inputShortHeight.ZeroAllowed = false;
			this._inputShortHeight.Enter += new System.EventHandler(this._inputShortHeight_Enter);
			this._inputShortHeight.Leave += new System.EventHandler(this._input_Leave);
			// 
			// FormulaTRMASWALUI
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.ClientSize = new System.Drawing.Size(536, 511);
			this.Name = "FormulaTRMASWALUI";
			this.Text = "Square Feet of Block in a Trapezoid (Sloped) Masonry Wall";
			this.Leave += new System.EventHandler(this._input_Leave);
			this.Enter += new System.EventHandler(this._inputCount_Enter);
			this._upperPanel.ResumeLayout(false);
			this._lowerPanel.ResumeLayout(false);
			this.ResumeLayout(false);

		}
		#endregion

	}
}
