/*
 * A dialog for editing a FormulaTR (linear feet of truss) with name, length, width and truss
 * centre spacing. Initialize builds the formula from the storage document through the base class,
 * loads values and limits into the controls, places the status bar, and gives the picture box
 * three diagram lines. SaveFormulaVars writes the controls back into that formula, and
 * ValidateXpert checks each field in tab order. The Enter handlers show help text and highlight
 * the diagram line at the same index used in GetLines, and the shared Leave handler clears them.
 * Initialize must run before saving or validating, since it sets _formulaTR.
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
	/// Summary description for FormulaTRUI.
	/// </summary>
	public class FormulaTRUI: BaseFormulaUI
	{
		// Input
		private System.Windows.Forms.TextBox _inputName;
		/// <summary>
		/// Copies the five static LIST_ITEMS spacing strings, which are initialized before any
		/// instance field.
		/// </summary>
		private string[] _centerList = new string[]{LIST_ITEMS[0], LIST_ITEMS[1], LIST_ITEMS[2],
													LIST_ITEMS[3], LIST_ITEMS[4]}; 


		// Labels
		private System.Windows.Forms.Label label1;
		private System.Windows.Forms.Label label2;
		private System.Windows.Forms.Label label5;
		private System.Windows.Forms.Label label4;

		// Data 
		private FormulaTR _formulaTR;

		// Custom controls
		private System.Windows.Forms.ComboBox	_inputTrussCenter;
		private Ixrerio.UI.ProjCalcFormulaBase.CalcPopUp	_inputLength;
		private Ixrerio.UI.ProjCalcFormulaBase.CalcPopUp	_inputWidth;
		
		
		// C O N S T R U C T O R ///////////////////////////////////////////////
		public FormulaTRUI()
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
			base.Initialize( new FormulaTR( storage ) );
			// The cast assumes the base class stored the FormulaTR passed to it in _formula.
			_formulaTR = (FormulaTR)base._formula;

			// Set values on the UI
			_inputName.Text = _formulaTR.Alias;
			// Length and width each carry a feet value in Text and the calculator expression in
			// Expression.
			_inputLength.Text = SysConvert.FeetToString( _formulaTR.Length );
			_inputLength.Expression = _formulaTR.LengthCalc;
			_inputLength.MaxValue = FormulaTR.MAX_LEN;
			_inputLength.MinValue = FormulaTR.MIN_LEN;

			_inputWidth.Text = SysConvert.FeetToString( _formulaTR.Width );
			_inputWidth.Expression = _formulaTR.WidthCalc;
			// Width limits come from FormulaTR and replace the designer's 0 to double.MaxValue.
			_inputWidth.MaxValue = FormulaTR.MAX_WID;
			_inputWidth.MinValue = FormulaTR.MIN_WID;

			_inputTrussCenter.Items.AddRange( _centerList );
			// The stored spacing is mapped back to one of the LIST_ITEMS strings so the matching
			// entry is selected.
			_inputTrussCenter.SelectedItem = GetStringFromDouble(_formulaTR.TrussCenter, LIST_ITEMS);

			// preset statusbar
			_statusBar.Top = _lowerPanel.Bottom + 8;
			// With the designer layout, the lower panel ends at 264 + 128 = 392, the status bar
			// sits at 400, and the form ends 40 pixels below it.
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
			_formulaTR.Alias = _inputName.Text;
			_formulaTR.Length = SysConvert.StringToFeet( _inputLength.Text );
			_formulaTR.LengthCalc = _inputLength.Expression;
			_formulaTR.Width = SysConvert.StringToFeet( _inputWidth.Text );
			_formulaTR.WidthCalc = _inputWidth.Expression;

			// A list string such as "19.2\"" is turned back into feet. An item must be selected,
			// or ToString on a null SelectedItem throws.
			_formulaTR.TrussCenter = SysConvert.StringToFeet( _inputTrussCenter.SelectedItem.ToString() );
		}
		

		/// <summary>
		/// Validate UI values
		/// </summary>
		////////////////////////////////////////////////////////////////////////
		protected override bool ValidateXpert()
		{
			// The first failing field stops validation. Unlike the wall form, there is no check
			// that compares fields against each other.
			if ( ! ValidateName( _inputName, true) ) 
				return false;
			
			if ( ! ValidateCalc( _inputLength, true ) )
				return false;

			if ( ! ValidateCalc( _inputWidth, true ) )
				return false;

			if ( ! ValidateDropDown( _inputTrussCenter, true ) )
				return false;

			return true;
		}


		/// <summary>
		/// Initializes the data to be used in the diagram
		/// </summary>
		/// <returns>LineData Array</returns>
		////////////////////////////////////////////////////////////////////////
		private LineData[] GetLines()
		{
			// Index 0 is length, 1 is width and 2 is truss centre, matching the Enter handlers.
			// The length entry leaves its last two points at the default (0, 0).
			LineData[] lines =  new LineData[3];

			// Init for length
			lines[0] = new LineData(new Point(336,191), new Point(390,172), new Point(335,185),
									new Point(335,195), new Point(), new Point() );

			// Init for width 
			lines[1] = new LineData(new Point(29,151), new Point(312,182), new Point(313,173),
									new Point(313,186), new Point(28,142), new Point(28,155) );

			// Init for truss center
			lines[2] = new LineData(new Point(171,52), new Point(224,34), new Point(225,30),
									new Point(225,44), new Point(170,48), new Point(170,62) );

			return lines;
		}


		// UI Event Response RoUtines //////////////////////////////////////////
		private void _input_Leave(object sender, System.EventArgs e)
		{	
			_statusBar.Text = "";
			// -1 matches none of the three lines, so the diagram highlight is cleared.
			_pictureBox.LineIndex = -1;
		}

		private void _inputName_Enter(object sender, System.EventArgs e)
		{
			// The name has no diagram line, so LineIndex is not changed here.
			_statusBar.Text = RS.PROJCALCFORMULA_UI_NAME;
		}

		private void _inputLength_Enter(object sender, System.EventArgs e)
		{
			_statusBar.Text = RS.PROJCALCFORMULA_UI_TR_LENGTH;
			_pictureBox.LineIndex = 0;
		}

		private void _inputWidth_Enter(object sender, System.EventArgs e)
		{
			_statusBar.Text = RS.PROJCALCFORMULA_UI_TR_WIDTH;
			_pictureBox.LineIndex = 1;
		}

		private void _inputTrussCenter_Enter(object sender, System.EventArgs e)
		{
			_statusBar.Text = RS.PROJCALCFORMULA_UI_TR_CENTER;
			// The truss centre field highlights the third line from GetLines.
			_pictureBox.LineIndex = 2;
		}
		
		
		// ASSISTING CODE //////////////////////////////////////////////////////

		// CONSTANTS ///////////////////////////////////////////////////////////
		private static string[]	LIST_ITEMS 	= new string[]{"0\"", "12\"", "16\"", "19.2\"", "24\""};	


		#region Windows Form Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof (FormulaTRUI));
			this._inputName = new System.Windows.Forms.TextBox();
			this.label1 = new System.Windows.Forms.Label();
			this.label2 = new System.Windows.Forms.Label();
			this.label5 = new System.Windows.Forms.Label();
			this._inputLength = new Ixrerio.UI.ProjCalcFormulaBase.CalcPopUp();
			this._inputTrussCenter = new System.Windows.Forms.ComboBox();
			this._inputWidth = new Ixrerio.UI.ProjCalcFormulaBase.CalcPopUp();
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
			this._lowerPanel.Controls.Add(this._inputWidth);
			this._lowerPanel.Controls.Add(this._inputTrussCenter);
			this._lowerPanel.Controls.Add(this._inputLength);
			this._lowerPanel.Controls.Add(this._inputName);
			this._lowerPanel.Controls.Add(this.label5);
			this._lowerPanel.Controls.Add(this.label2);
			this._lowerPanel.Controls.Add(this.label1);
			this._lowerPanel.Location = new System.Drawing.Point(12, 264);
			this._lowerPanel.Name = "_lowerPanel";
			this._lowerPanel.Size = new System.Drawing.Size(512, 128);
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
			this._inputName.Location = new System.Drawing.Point(190, 11);
			this._inputName.Name = "_inputName";
			this._inputName.Size = new System.Drawing.Size(130, 20);
			this._inputName.TabIndex = 0;
			this._inputName.Text = "";
			this._inputName.Leave += new System.EventHandler(this._input_Leave);
			this._inputName.Enter += new System.EventHandler(this._inputName_Enter);
			// 
			// label1
			// 
			this.label1.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.label1.Location = new System.Drawing.Point(80, 11);
			this.label1.Name = "label1";
			this.label1.Size = new System.Drawing.Size(106, 20);
			this.label1.TabIndex = 1;
			this.label1.Text = "Name:";
			this.label1.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			// 
			// label2
			// 
			this.label2.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.label2.Location = new System.Drawing.Point(80, 39);
			this.label2.Name = "label2";
			this.label2.Size = new System.Drawing.Size(106, 20);
			this.label2.TabIndex = 3;
			this.label2.Text = "Length:";
			this.label2.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			// 
			// label5
			// 
			this.label5.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.label5.Location = new System.Drawing.Point(80, 95);
			this.label5.Name = "label5";
			this.label5.Size = new System.Drawing.Size(106, 20);
			this.label5.TabIndex = 8;
			this.label5.Text = "Truss Centers:";
			this.label5.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			// 
			// _inputLength
			// 
			this._inputLength.Expression = "";
			this._inputLength.Location = new System.Drawing.Point(190, 39);
			this._inputLength.MaxValue = 1.7976931348623157E+308;
			this._inputLength.MinValue = 0;
			this._inputLength.Name = "_inputLength";
			this._inputLength.Size = new System.Drawing.Size(130, 20);
			this._inputLength.TabIndex = 1;
			this._inputLength.ZeroAllowed = false;
			this._inputLength.Enter += new System.EventHandler(this._inputLength_Enter);
			this._inputLength.Leave += new System.EventHandler(this._input_Leave);
			// 
			// _inputTrussCenter
			// 
			this._inputTrussCenter.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this._inputTrussCenter.Location = new System.Drawing.Point(190, 95);
			this._inputTrussCenter.Name = "_inputTrussCenter";
			this._inputTrussCenter.Size = new System.Drawing.Size(130, 21);
			this._inputTrussCenter.TabIndex = 3;
			this._inputTrussCenter.Leave += new System.EventHandler(this._input_Leave);
			this._inputTrussCenter.Enter += new System.EventHandler(this._inputTrussCenter_Enter);
			// 
			// _inputWidth
			// 
			this._inputWidth.Expression = "";
			this._inputWidth.Location = new System.Drawing.Point(190, 67);
			this._inputWidth.MaxValue = 1.7976931348623157E+308;
			this._inputWidth.MinValue = 0;
			this._inputWidth.Name = "_inputWidth";
			this._inputWidth.Size = new System.Drawing.Size(130, 20);
			this._inputWidth.TabIndex = 2;
			this._inputWidth.ZeroAllowed = false;
			this._inputWidth.Enter += new System.EventHandler(this._inputWidth_Enter);
			this._inputWidth.Leave += new System.EventHandler(this._input_Leave);
			// 
			// label4
			// 
			this.label4.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.label4.Location = new System.Drawing.Point(80, 67);
			this.label4.Name = "label4";
			this.label4.Size = new System.Drawing.Size(106, 20);
			this.label4.TabIndex = 17;
			this.label4.Text = "Width:";
			this.label4.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			// 
			// FormulaTRUI
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.ClientSize = new System.Drawing.Size(536, 447);
			this.Name = "FormulaTRUI";
			this.Text = "Linear Feet of Truss";
			this.Leave += new System.EventHandler(this._input_Leave);
			this._upperPanel.ResumeLayout(false);
			this._lowerPanel.ResumeLayout(false);
			this.ResumeLayout(false);

		}
		#endregion

	}
}
