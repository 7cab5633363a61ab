/*
 * Provides the pop-up form for editing a masonry wall formula: name, length, height, a thickness
 * picked from a fixed list, and a segment count. After construction, Initialize must be called
 * first. It wraps the storage in a FormulaMASWALL, fills the controls from it and sets their
 * limits. SaveFormulaVars and ValidateXpert both depend on that setup. Each input's Enter handler
 * puts a help text in the status bar, and some also pick which of the picture's lines to
 * highlight. The shared Leave handler clears both.
 */
#region Using Directives

using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

using Core.Sys;
using Core.UI;

using Ixrerio.Data.Res;
using Ixrerio.Data.ProjCalcFormula;
using Ixrerio.UI.ProjCalcFormulaBase;

using SysConvert = Core.Sys.SysConvert;

#endregion

namespace Ixrerio.UI.ProjCalcFormula
{
	/// <summary>
	/// This is the pop-up UI class for FormulaMASWALL.
	/// </summary>
	public class FormulaMASWALLUI : BaseFormulaUI
	{
		#region Static variables

		/// <summary>
		/// The thickness choices as display strings, in inches; a saved thickness is parsed back
		/// from whichever string is selected.
		/// </summary>
		private static string[] LIST_ITEMS = {"0\"", "6\"", "8\"", "10\"", "12\""};

		#endregion
	
		#region Private variables
	
		private FormulaMASWALL _formulaMASWALL;
		/// <summary>
		/// Copied from LIST_ITEMS element by element, so it holds the same five strings in the same
		/// order; these are the combo box items.
		/// </summary>
		private string[] _thickList = {LIST_ITEMS[0], LIST_ITEMS[1],
						 LIST_ITEMS[2], LIST_ITEMS[3],
						 LIST_ITEMS[4]};
		private System.Windows.Forms.Label label1;
		private System.Windows.Forms.Label label2;
		private System.Windows.Forms.Label label5;
		private System.Windows.Forms.Label label6;
		private System.Windows.Forms.TextBox _inputName;
		private Ixrerio.UI.ProjCalcFormulaBase.CountSpinner _inputCount;
		private System.Windows.Forms.ComboBox _inputThick;
		private Ixrerio.UI.ProjCalcFormulaBase.CalcPopUp _inputLength;
		private Ixrerio.UI.ProjCalcFormulaBase.CalcPopUp _inputHeight;
		private System.Windows.Forms.Label label4;

		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.IContainer components;
		#endregion
		#region Constructor and Initializers

		/// <summary>
		/// Initializes a new instance of the <see cref="FormulaMASWALLUI"/> class.
		/// </summary>
		public FormulaMASWALLUI()
		{
			// Initialize UI design
			InitializeComponent();
			ReplaceLanguage();
		}

		/// <summary>
		/// Initializes the specified storage.
		/// </summary>
		/// <param name="storage">The storage.</param>
		public void Initialize(Core.Sys.ABSymbolTree3Doc storage)
		{
			// Call the base method
			base.Initialize(new FormulaMASWALL(storage));
			// The cast relies on _formula holding the FormulaMASWALL just handed to
			// base.Initialize; every later method uses this typed field.
			_formulaMASWALL = (FormulaMASWALL)_formula;
	
			// point to formula
			_inputName.Text = _formulaMASWALL.Alias;
	
			// Length stuff
			_inputLength.Text = SysConvert.FeetToString(_formulaMASWALL.Length);
			// The expression text is kept next to the displayed value, and SaveFormulaVars writes
			// both back.
			_inputLength.Expression = _formulaMASWALL.LengthCalc;
			// These bounds replace the designer defaults of 0 to double.MaxValue.
			_inputLength.MaxValue = FormulaMASWALL.MAX_LEN;
			_inputLength.MinValue = FormulaMASWALL.MIN_LEN;
	
			// Height Stuff
			_inputHeight.Text = SysConvert.FeetToString(_formulaMASWALL.Height);
			_inputHeight.Expression = _formulaMASWALL.HeightCalc;
			_inputHeight.MaxValue = FormulaMASWALL.MAX_HGT;
			_inputHeight.MinValue = FormulaMASWALL.MIN_HGT;

			// Items must be added before SelectedItem is set, because a DropDownList combo can
			// only select a string that is already in its item list.
			_inputThick.Items.AddRange(_thickList);
			_inputThick.SelectedItem = GetStringFromDouble(_formulaMASWALL.Thick, LIST_ITEMS);
	
			// Count stuff
			_inputCount.Value = (int)_formulaMASWALL.Count;
			_inputCount.MinValue = (int)FormulaMASWALL.MIN_CNT;
			_inputCount.MaxValue = (int)FormulaMASWALL.MAX_CNT;
	
			// Lays the status bar out below the lower panel. With the designer values, the panel
			// at y 264 with height 96 ends at 360, so the bar's top is 368. The form height then
			// ends 40 pixels below the bar.
			_statusBar.Top = _lowerPanel.Bottom + 8;
			Height = _statusBar.Bottom + 40;
	
			// Entry order matters: the Enter handlers choose a line by its index in this array.
			_pictureBox.Lines = GetLines();
		}

		#endregion
		#region Implementations
		
		/// <summary>
		/// Saves the data inputed in the interface into the module.
		/// </summary>
		 protected override void SaveFormulaVars()
		 {
			// Save string variables
			_formulaMASWALL.Alias = _inputName.Text;

			// Save Length
			_formulaMASWALL.Length = SysConvert.StringToFeet(_inputLength.Text);
			// Stores the typed expression alongside the numeric length so it can be shown again
			// next time.
			_formulaMASWALL.LengthCalc = _inputLength.Expression;

			// Save Height
			_formulaMASWALL.Height = SysConvert.StringToFeet(_inputHeight.Text);
			// Same as for length: the height keeps both its value and its expression.
			_formulaMASWALL.HeightCalc = _inputHeight.Expression;

			// Save Thickness
			_formulaMASWALL.Thick = SysConvert.StringToFeet(_inputThick.SelectedItem.ToString());

			// Save Count
			_formulaMASWALL.Count = _inputCount.Value;
		 }
		
		/// <summary>
		/// Validates this instance.
		/// </summary>
		protected override bool ValidateXpert()
		{
			// Checks run in on-screen order: name, length, thickness, height, count. The first
			// failure returns false and skips the rest.
			if (!ValidateName(_inputName, true))
				return false;

			// Validate the LengthExpression
			if (!ValidateCalc(_inputLength, true))
				return false;
	
			// Validate the Thickness
			if (!ValidateDropDown(_inputThick, true))
				return false;
	
			// Validate the HeightExpression
			if (!ValidateCalc(_inputHeight, true))
				return false;

			// Validate the Count
			if (!ValidateCount(_inputCount, true))
				return false;

			// Only reached when all five checks pass.
			return true;

		}
		#endregion
		#region Privates

		/// <summary>
		/// Gets the lines.
		/// </summary>
		/// <returns></returns>
		private LineData[] GetLines()
		{
			// Three entries: index 0 is for length, 1 for thickness and 2 for height. Each is
			// built from six points. Name and count have no line.
			LineData[] lines = new LineData[3];
			lines[0] = new LineData(new Point( 152,188),
									new Point( 286,133), new Point( 287,116),
									new Point( 287,137), new Point( 151,171),
									new Point( 151,192));
			lines[1] = new LineData(new Point( 138,187),
									new Point( 150,188), new Point( 137,170),
									new Point( 137,190), new Point( 151,171),
									new Point( 151,192));
			lines[2] = new LineData(new Point( 118,57), new Point( 118,161),
									new Point( 111,55), new Point( 132,57),
									new Point( 112,162), new Point( 131,164));
			return lines;
		}

		#endregion
		#region Event Handlers
		
		/// <summary>
		/// User leaves a edit box
		/// </summary>
		private void _input_Leave(object sender, EventArgs e)
		{
			// Clear the status bar
			_statusBar.Text = "";
			
			// remove the error
			_pictureBox.LineIndex = -1;
		}

		/// <summary>
		/// User enters the name Input
		/// </summary>
		private void _inputName_Enter(object sender, EventArgs e)
		{
			// Sets only the help text; the highlight index is left at the -1 set by the last
			// Leave.
			_statusBar.Text = RS.PROJCALCFORMULA_UI_NAME;
		}
		
		/// <summary>
		/// User enters the Length input box
		/// </summary>
		private void _inputLength_Enter(object sender, EventArgs e)
		{
			_statusBar.Text = RS.PROJCALCFORMULA_UI_MASWALL_LENGTH;
			// Highlights lines[0], the length line from GetLines.
			_pictureBox.LineIndex = 0;
		}
		
		/// <summary>
		/// User enters the Thickness drop-down box
		/// </summary>
		private void _inputThick_Enter(object sender, EventArgs e)
		{
			_statusBar.Text = RS.PROJCALCFORMULA_UI_MASWALL_THICK;
			// Highlights lines[1], the thickness line.
			_pictureBox.LineIndex = 1;
		}

		/// <summary>
		/// User enters the Height Input
		/// </summary>
		private void _inputHeight_Enter(object sender, EventArgs e)
		{
			_statusBar.Text = RS.PROJCALCFORMULA_UI_MASWALL_HEIGHT;
			// Highlights lines[2], the height line.
			_pictureBox.LineIndex = 2;
		}

		/// <summary>
		/// Handles the Enter event of the _inputCount control.
		/// </summary>
		private void _inputCount_Enter(object sender, EventArgs e)
		{
			// Like the name input, the count has no line in the picture, so only the status text
			// changes.
			_statusBar.Text = RS.PROJCALCFORMULA_UI_MASWALL_COUNT;
		}
		
		#endregion
		#region Windows Generated code

		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(FormulaMASWALLUI));
			this._inputName = new System.Windows.Forms.TextBox();
			this.label1 = new System.Windows.Forms.Label();
			this.label2 = new System.Windows.Forms.Label();
			this.label5 = new System.Windows.Forms.Label();
			this._inputCount = new Ixrerio.UI.ProjCalcFormulaBase.CountSpinner(this.components);
			this.label6 = new System.Windows.Forms.Label();
			this._inputLength = new Ixrerio.UI.ProjCalcFormulaBase.CalcPopUp();
			this._inputThick = new System.Windows.Forms.ComboBox();
			this._inputHeight = new Ixrerio.UI.ProjCalcFormulaBase.CalcPopUp();
			this.label4 = new System.Windows.Forms.Label();
			this._upperPanel.SuspendLayout();
			this._lowerPanel.SuspendLayout();
			this.SuspendLayout();
			// 
			// _pictureBox
			// 
			this._pictureBox.Image = ((System.Drawing.Image)(resources.GetObject("_pictureBox.Image")));
			this._pictureBox.Name = "_pictureBox";
			// 
			// _lowerPanel
			// 
			this._lowerPanel.Controls.Add(this.label4);
			this._lowerPanel.Controls.Add(this._inputHeight);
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
			this._lowerPanel.Size = new System.Drawing.Size(512, 96);
			this._lowerPanel.TabIndex = 0;
			// 
			// _upperPanel
			// 
			this._upperPanel.Location = new System.Drawing.Point(12, 8);
			this._upperPanel.Name = "_upperPanel";
			this._upperPanel.TabIndex = 1;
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
			this._statusBar.Location = new System.Drawing.Point(12, 368);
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
			this.label1.Location = new System.Drawing.Point(144, 10);
			this.label1.Name = "label1";
			this.label1.Size = new System.Drawing.Size(56, 20);
			this.label1.TabIndex = 1;
			this.label1.Text = "Name:";
			this.label1.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			// 
			// label2
			// 
			this.label2.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.label2.Location = new System.Drawing.Point(54, 36);
			this.label2.Name = "label2";
			this.label2.Size = new System.Drawing.Size(70, 20);
			this.label2.TabIndex = 3;
			this.label2.Text = "Length:";
			this.label2.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			// 
			// label5
			// 
			this.label5.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.label5.Location = new System.Drawing.Point(222, 63);
			this.label5.Name = "label5";
			this.label5.Size = new System.Drawing.Size(70, 20);
			this.label5.TabIndex = 8;
			this.label5.Text = "Segments:";
			this.label5.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			// 
			// _inputCount
			// 
			this._inputCount.Increment = 1;
			this._inputCount.Location = new System.Drawing.Point(295, 62);
			this._inputCount.Name = "_inputCount";
			this._inputCount.ShowZero = true;
			this._inputCount.Size = new System.Drawing.Size(88, 23);
			this._inputCount.TabIndex = 4;
			this._inputCount.ZeroAllowed = false;
			this._inputCount.Enter += new System.EventHandler(this._inputCount_Enter);
			this._inputCount.Leave += new System.EventHandler(this._input_Leave);
			// 
			// label6
			// 
			this.label6.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.label6.Location = new System.Drawing.Point(222, 36);
			this.label6.Name = "label6";
			this.label6.Size = new System.Drawing.Size(70, 20);
			this.label6.TabIndex = 10;
			this.label6.Text = "Thickness:";
			this.label6.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			// 
			// _inputLength
			// 
			this._inputLength.Expression = "";
			this._inputLength.Location = new System.Drawing.Point(127, 36);
			this._inputLength.MaxValue = 1.7976931348623157E+308;
			this._inputLength.MinValue = 0;
			this._inputLength.Name = "_inputLength";
			this._inputLength.Size = new System.Drawing.Size(88, 20);
			this._inputLength.TabIndex = 1;
			this._inputLength.ZeroAllowed = false;
			this._inputLength.Enter += new System.EventHandler(this._inputLength_Enter);
			this._inputLength.Leave += new System.EventHandler(this._input_Leave);
			// 
			// _inputThick
			// 
			this._inputThick.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this._inputThick.Location = new System.Drawing.Point(295, 36);
			this._inputThick.Name = "_inputThick";
			this._inputThick.Size = new System.Drawing.Size(88, 21);
			this._inputThick.TabIndex = 3;
			this._inputThick.Leave += new System.EventHandler(this._input_Leave);
			this._inputThick.Enter += new System.EventHandler(this._inputThick_Enter);
			// 
			// _inputHeight
			// 
			this._inputHeight.Expression = "";
			this._inputHeight.Location = new System.Drawing.Point(127, 62);
			this._inputHeight.MaxValue = 1.7976931348623157E+308;
			this._inputHeight.MinValue = 0;
			this._inputHeight.Name = "_inputHeight";
			this._inputHeight.Size = new System.Drawing.Size(88, 20);
			this._inputHeight.TabIndex = 2;
			this._inputHeight.ZeroAllowed = false;
			this._inputHeight.Enter += new System.EventHandler(this._inputHeight_Enter);
			this._inputHeight.Leave += new System.EventHandler(this._input_Leave);
			// 
			// label4
			// 
			this.label4.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.label4.Location = new System.Drawing.Point(54, 62);
			this.label4.Name = "label4";
			this.label4.Size = new System.Drawing.Size(70, 20);
			this.label4.TabIndex = 17;
			this.label4.Text = "Height:";
			this.label4.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			// 
			// FormulaMASWALLUI
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.ClientSize = new System.Drawing.Size(536, 415);
			this.Name = "FormulaMASWALLUI";
			this.Text = "Square Feet of Block in a Masonry Wall";
			this.Leave += new System.EventHandler(this._input_Leave);
			this._upperPanel.ResumeLayout(false);
			this._lowerPanel.ResumeLayout(false);
			this.ResumeLayout(false);
		}
		#endregion
	}
}
