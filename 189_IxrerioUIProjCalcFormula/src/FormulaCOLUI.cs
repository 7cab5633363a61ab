/*
 * A WinForms dialog edits a FormulaCOL object built from document storage, with a diagram whose
 * dimension lines highlight as each field gets focus. Initialize wraps the storage in FormulaCOL,
 * hands it to the base class and loads the spinners with the formula's ranges and values. It must
 * run before SaveFormulaVars, which copies the inputs back. Enter handlers show a help string in
 * the status bar and pick a diagram line by its index in GetLines. Leave clears both.
 * ValidateXpert checks each field and then the relations between them.
 */
namespace Ixrerio.UI.ProjCalcFormula
{
	using Ixrerio.Data.Res;
	using Ixrerio.Data.ProjCalcFormula;
	using Ixrerio.UI.ProjCalcFormulaBase;

	using System;
	using System.Drawing;
	using System.ComponentModel;
	using System.Windows.Forms;
	//***************************************************************************
	/// <summary>
	/// Summary description for FormulaCOLUI.
	/// </summary>
	public class FormulaCOLUI : Ixrerio.UI.ProjCalcFormula.BaseFormulaUI
	{
		//***********************************************************************
		private Ixrerio.Data.ProjCalcFormula.FormulaCOL _formulaCOL;
		/// <summary>
		/// The spinners below get their real increments, ranges and values in Initialize from
		/// FormulaCOL, replacing the designer values set in InitializeComponent.
		/// </summary>
		private Ixrerio.UI.ProjCalcFormulaBase.CountSpinner _inputCount;
		private Core.UI.FeetInchesSpinner _inputDiameter;
		private Core.UI.FeetInchesSpinner _inputHeight;
		private Core.UI.FeetInchesSpinner _inputLength;
		private System.Windows.Forms.TextBox _inputName;
		private Core.UI.FeetInchesSpinner _inputThick;
		private Core.UI.FeetInchesSpinner _inputWidth;
		// Required designer variable.
		private System.ComponentModel.IContainer components = null;
		private System.Windows.Forms.Label label1;
		private System.Windows.Forms.Label label2;
		private System.Windows.Forms.Label label3;
		private System.Windows.Forms.Label label4;
		private System.Windows.Forms.Label label5;
		private System.Windows.Forms.Label label6;
		private System.Windows.Forms.Label label7;
		//***********************************************************************
    /// <summary>
    /// Constructor
    /// </summary>
    public FormulaCOLUI()
		{
			// Required for Windows Forms Designer support
			this.InitializeComponent();
			// Replace language-dependent text
			this.ReplaceLanguage();
		}
		//***********************************************************************
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(FormulaCOLUI));
			this._inputName = new System.Windows.Forms.TextBox();
			this.label1 = new System.Windows.Forms.Label();
			this.label2 = new System.Windows.Forms.Label();
			this._inputWidth = new Core.UI.FeetInchesSpinner();
			this.label3 = new System.Windows.Forms.Label();
			this._inputThick = new Core.UI.FeetInchesSpinner();
			this.label5 = new System.Windows.Forms.Label();
			this.label7 = new System.Windows.Forms.Label();
			this._inputCount = new Ixrerio.UI.ProjCalcFormulaBase.CountSpinner(this.components);
			this._inputDiameter = new Core.UI.FeetInchesSpinner();
			this.label6 = new System.Windows.Forms.Label();
			this._inputHeight = new Core.UI.FeetInchesSpinner();
			this.label4 = new System.Windows.Forms.Label();
			this._inputLength = new Core.UI.FeetInchesSpinner();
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
			this._lowerPanel.Controls.Add(this._inputHeight);
			this._lowerPanel.Controls.Add(this._inputDiameter);
			this._lowerPanel.Controls.Add(this._inputThick);
			this._lowerPanel.Controls.Add(this._inputWidth);
			this._lowerPanel.Controls.Add(this._inputLength);
			this._lowerPanel.Controls.Add(this._inputName);
			this._lowerPanel.Controls.Add(this.label6);
			this._lowerPanel.Controls.Add(this._inputCount);
			this._lowerPanel.Controls.Add(this.label7);
			this._lowerPanel.Controls.Add(this.label5);
			this._lowerPanel.Controls.Add(this.label3);
			this._lowerPanel.Controls.Add(this.label2);
			this._lowerPanel.Controls.Add(this.label1);
			this._lowerPanel.Location = new System.Drawing.Point(12, 264);
			this._lowerPanel.Name = "_lowerPanel";
			this._lowerPanel.Size = new System.Drawing.Size(512, 128);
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
			this._statusBar.Location = new System.Drawing.Point(12, 408);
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
			this._inputName.Location = new System.Drawing.Point(205, 9);
			this._inputName.Name = "_inputName";
			this._inputName.TabIndex = 0;
			this._inputName.Text = "";
			this._inputName.Leave += new System.EventHandler(this._input_Leave);
			this._inputName.Enter += new System.EventHandler(this._inputName_Enter);
			// 
			// label1
			// 
			this.label1.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.label1.Location = new System.Drawing.Point(148, 9);
			this.label1.Name = "label1";
			this.label1.Size = new System.Drawing.Size(54, 20);
			this.label1.TabIndex = 1;
			this.label1.Text = "Name:";
			this.label1.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			// 
			// label2
			// 
			this.label2.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.label2.Location = new System.Drawing.Point(98, 37);
			this.label2.Name = "label2";
			this.label2.Size = new System.Drawing.Size(54, 20);
			this.label2.TabIndex = 3;
			this.label2.Text = "Length:";
			this.label2.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			// 
			// _inputWidth
			// 
			this._inputWidth.InchesOnly = false;
			this._inputWidth.Location = new System.Drawing.Point(156, 64);
			this._inputWidth.MaxLength = 10;
			this._inputWidth.MaxValue = 8.333333333333334D;
			this._inputWidth.MinValue = 0;
			this._inputWidth.Name = "_inputWidth";
			this._inputWidth.ResolveToInchesIfTextIsAmbiguous = false;
			this._inputWidth.Size = new System.Drawing.Size(64, 23);
			this._inputWidth.TabIndex = 2;
			this._inputWidth.Value = 0.25D;
			this._inputWidth.ZeroAllowed = false;
			this._inputWidth.Enter += new System.EventHandler(this._inputWidth_Enter);
			this._inputWidth.Leave += new System.EventHandler(this._input_Leave);
			// 
			// label3
			// 
			this.label3.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.label3.Location = new System.Drawing.Point(98, 65);
			this.label3.Name = "label3";
			this.label3.Size = new System.Drawing.Size(54, 20);
			this.label3.TabIndex = 5;
			this.label3.Text = "Width:";
			this.label3.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			// 
			// _inputThick
			// 
			this._inputThick.InchesOnly = false;
			this._inputThick.Location = new System.Drawing.Point(290, 36);
			this._inputThick.MaxLength = 10;
			this._inputThick.MaxValue = 8.333333333333334D;
			this._inputThick.MinValue = 0;
			this._inputThick.Name = "_inputThick";
			this._inputThick.ResolveToInchesIfTextIsAmbiguous = false;
			this._inputThick.Size = new System.Drawing.Size(64, 23);
			this._inputThick.TabIndex = 4;
			this._inputThick.Value = 0.25D;
			this._inputThick.ZeroAllowed = false;
			this._inputThick.Enter += new System.EventHandler(this._inputThick_Enter);
			this._inputThick.Leave += new System.EventHandler(this._input_Leave);
			// 
			// label5
			// 
			this.label5.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.label5.Location = new System.Drawing.Point(232, 37);
			this.label5.Name = "label5";
			this.label5.Size = new System.Drawing.Size(54, 20);
			this.label5.TabIndex = 7;
			this.label5.Text = "Thickness:";
			this.label5.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			// 
			// label7
			// 
			this.label7.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.label7.Location = new System.Drawing.Point(232, 93);
			this.label7.Name = "label7";
			this.label7.Size = new System.Drawing.Size(54, 20);
			this.label7.TabIndex = 8;
			this.label7.Text = "Quantity:";
			this.label7.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			// 
			// _inputCount
			// 
			this._inputCount.Increment = 1;
			this._inputCount.Location = new System.Drawing.Point(290, 92);
			this._inputCount.Name = "_inputCount";
			this._inputCount.ShowZero = true;
			this._inputCount.Size = new System.Drawing.Size(64, 23);
			this._inputCount.TabIndex = 6;
			this._inputCount.ZeroAllowed = false;
			this._inputCount.Enter += new System.EventHandler(this._inputCount_Enter);
			this._inputCount.Leave += new System.EventHandler(this._input_Leave);
			// 
			// _inputDiameter
			// 
			this._inputDiameter.InchesOnly = false;
			this._inputDiameter.Location = new System.Drawing.Point(290, 64);
			this._inputDiameter.MaxLength = 10;
			this._inputDiameter.MaxValue = 8.333333333333334D;
			this._inputDiameter.MinValue = 0;
			this._inputDiameter.Name = "_inputDiameter";
			this._inputDiameter.ResolveToInchesIfTextIsAmbiguous = false;
			this._inputDiameter.Size = new System.Drawing.Size(64, 23);
			this._inputDiameter.TabIndex = 5;
			this._inputDiameter.Value = 0.25D;
			this._inputDiameter.ZeroAllowed = false;
			this._inputDiameter.Enter += new System.EventHandler(this._inputDiameter_Enter);
			this._inputDiameter.Leave += new System.EventHandler(this._input_Leave);
			// 
			// label6
			// 
			this.label6.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.label6.Location = new System.Drawing.Point(232, 65);
			this.label6.Name = "label6";
			this.label6.Size = new System.Drawing.Size(54, 20);
			this.label6.TabIndex = 13;
			this.label6.Text = "Diameter:";
			this.label6.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			// 
			// _inputHeight
			// 
			this._inputHeight.InchesOnly = false;
			this._inputHeight.Location = new System.Drawing.Point(156, 92);
			this._inputHeight.MaxLength = 10;
			this._inputHeight.MaxValue = 8.333333333333334D;
			this._inputHeight.MinValue = 0;
			this._inputHeight.Name = "_inputHeight";
			this._inputHeight.ResolveToInchesIfTextIsAmbiguous = false;
			this._inputHeight.Size = new System.Drawing.Size(64, 23);
			this._inputHeight.TabIndex = 3;
			this._inputHeight.Value = 0.25D;
			this._inputHeight.ZeroAllowed = false;
			this._inputHeight.Enter += new System.EventHandler(this._inputHeight_Enter);
			this._inputHeight.Leave += new System.EventHandler(this._input_Leave);
			// 
			// label4
			// 
			this.label4.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.label4.Location = new System.Drawing.Point(98, 93);
			this.label4.Name = "label4";
			this.label4.Size = new System.Drawing.Size(54, 20);
			this.label4.TabIndex = 15;
			this.label4.Text = "Height:";
			this.label4.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			// 
			// _inputLength
			// 
			this._inputLength.InchesOnly = false;
			this._inputLength.Location = new System.Drawing.Point(156, 36);
			this._inputLength.MaxLength = 10;
			this._inputLength.MaxValue = 8.333333333333334D;
			this._inputLength.MinValue = 0;
			this._inputLength.Name = "_inputLength";
			this._inputLength.ResolveToInchesIfTextIsAmbiguous = false;
			this._inputLength.Size = new System.Drawing.Size(64, 23);
			this._inputLength.TabIndex = 1;
			this._inputLength.Value = 0.25D;
			this._inputLength.ZeroAllowed = false;
			this._inputLength.Enter += new System.EventHandler(this._inputLength_Enter);
			this._inputLength.Leave += new System.EventHandler(this._input_Leave);
			// 
			// FormulaCOLUI
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.ClientSize = new System.Drawing.Size(536, 455);
			this.Name = "FormulaCOLUI";
			this.Text = "Cubic Yards of Concrete in a Column with Footing";
			this._upperPanel.ResumeLayout(false);
			this._lowerPanel.ResumeLayout(false);
			this.ResumeLayout(false);

		}
		//***********************************************************************
		#region MPFORMULA
		//***********************************************************************
		public void Initialize(Core.Sys.ABSymbolTree3Doc storage)
		{
			// setup base controls
			base.Initialize(new FormulaCOL(storage));
			// cast the formula
			this._formulaCOL = (FormulaCOL)base._formula;
			// setup variable controls
			this._inputName.Text = this._formulaCOL.Alias;

			// Each MinValue/MaxValue pair comes from FormulaCOL constants, so the formula class
			// alone sets the allowed ranges.
			this._inputLength.Increment = 6;
			this._inputLength.MaxValue = FormulaCOL.MAX_LEN;
			this._inputLength.MinValue = FormulaCOL.MIN_LEN;
			this._inputLength.Value = this._formulaCOL.Length;

			this._inputWidth.Increment = 6;
			this._inputWidth.MaxValue = FormulaCOL.MAX_WID;
			this._inputWidth.MinValue = FormulaCOL.MIN_WID;
			this._inputWidth.Value = this._formulaCOL.Width;
            
			// Thickness and diameter switch to inches-only entry with a step of 2, overriding the
			// InchesOnly = false set by the designer. Length, width and height keep
			// feet-and-inches entry.
			this._inputThick.InchesOnly = true;
			this._inputThick.Increment = 2;
			this._inputThick.MaxValue = FormulaCOL.MAX_THK;
			this._inputThick.MinValue = FormulaCOL.MIN_THK;
			this._inputThick.Value = this._formulaCOL.Thick;

			this._inputDiameter.InchesOnly = true;
			this._inputDiameter.Increment = 2;
			this._inputDiameter.MaxValue = FormulaCOL.MAX_DIA;
			this._inputDiameter.MinValue = FormulaCOL.MIN_DIA;
			this._inputDiameter.Value = this._formulaCOL.Diameter;

			this._inputHeight.Increment = 6;
			this._inputHeight.MaxValue = FormulaCOL.MAX_HGT;
			this._inputHeight.MinValue = FormulaCOL.MIN_HGT;
			this._inputHeight.Value = this._formulaCOL.Height;

			this._inputCount.Value = (int)this._formulaCOL.Count;
			this._inputCount.MinValue = (int)FormulaCOL.MIN_CNT;
			this._inputCount.MaxValue = (int)FormulaCOL.MAX_CNT;
            
			// Figure out where the OK and Cancel buttons should go and how big the form should be
			this._statusBar.Top = this._lowerPanel.Bottom + 8;
			// The form is resized from the status bar's new position, so the layout follows the
			// lower panel's size.
			this.Height = this._statusBar.Bottom + 40;
			// setup diagram
			this._pictureBox.Lines = FormulaCOLUI.GetLines();
		}
		//***********************************************************************
		protected override void SaveFormulaVars()
		{
			// This writes to _formulaCOL, which is null until Initialize has run. Every input is
			// copied back, including the name typed as the alias.
			this._formulaCOL.Alias = this._inputName.Text;
            
			this._formulaCOL.Length = this._inputLength.Value;
			this._formulaCOL.Width = this._inputWidth.Value;
			this._formulaCOL.Thick = this._inputThick.Value;
			this._formulaCOL.Diameter = this._inputDiameter.Value;
			this._formulaCOL.Height = this._inputHeight.Value;
			this._formulaCOL.Count = this._inputCount.Value;
		}
		#endregion MPFORMULA
		//***********************************************************************
		#region PRIVATE 
		//***********************************************************************
		private static Core.UI.LineData[] GetLines()
		{
			// The array order is the index contract used by the Enter handlers: 0 length, 1 width,
			// 2 height, 3 thickness, 4 diameter. Reordering entries would highlight the wrong
			// line. The diameter entry is built with two points, while the others take six.
			Core.UI.LineData[] lines = new Core.UI.LineData[5]
				{
					// length line
					new Core.UI.LineData(new Point(111, 189), new Point(264, 189), new Point(110, 181), new Point(110, 194), new Point(265, 181), new Point(265, 194)),
					// width line
					new Core.UI.LineData(new Point(278, 175), new Point(309, 144), new Point(303, 143), new Point(314, 143), new Point(270, 176), new Point(283, 176)),
					// height line
					new Core.UI.LineData(new Point(264, 45), new Point(264, 130), new Point(256, 44), new Point(269, 44), new Point(256, 131), new Point(269, 131)),
					// thickness line
					new Core.UI.LineData(new Point(98, 151), new Point(98, 175), new Point(93, 150), new Point(105, 150), new Point(93, 176), new Point(105, 176)),
					// diameter line
					new Core.UI.LineData(new Point(168, 73), new Point(250, 73))
				};
			return lines;
		}
		//***********************************************************************
		private void _input_Leave(object sender, System.EventArgs e)
		{
			this._statusBar.Text = "";
			// An index of -1 selects no diagram line. Name and quantity have no line, so after
			// leaving any field nothing stays highlighted.
			this._pictureBox.LineIndex = -1;
		}
		//***********************************************************************
		private void _inputName_Enter(object sender, System.EventArgs e)
		{
			this._statusBar.Text = RS.PROJCALCFORMULA_UI_NAME;
		}
		//***********************************************************************
		private void _inputLength_Enter(object sender, System.EventArgs e)
		{
			this._statusBar.Text = RS.PROJCALCFORMULA_UI_COL_LENGTH;
			this._pictureBox.LineIndex = 0;
		}
		//***********************************************************************
		private void _inputWidth_Enter(object sender, System.EventArgs e)
		{
			this._statusBar.Text = RS.PROJCALCFORMULA_UI_COL_WIDTH;
			this._pictureBox.LineIndex = 1;
		}
		//***********************************************************************
		private void _inputHeight_Enter(object sender, System.EventArgs e)
		{
			this._statusBar.Text = RS.PROJCALCFORMULA_UI_COL_HEIGHT;
			this._pictureBox.LineIndex = 2;
		}
		//***********************************************************************
		private void _inputCount_Enter(object sender, System.EventArgs e)
		{
			// Quantity has no diagram line, so LineIndex is left as the previous field's Leave set
			// it (-1).
			this._statusBar.Text = RS.PROJCALCFORMULA_UI_COL_COUNT;
		}
		//***********************************************************************
		private void _inputThick_Enter(object sender, System.EventArgs e)
		{
			this._statusBar.Text = RS.PROJCALCFORMULA_UI_COL_THICK;
			this._pictureBox.LineIndex = 3;
		}
		//***********************************************************************
		private void _inputDiameter_Enter(object sender, System.EventArgs e)
		{
			this._statusBar.Text = RS.PROJCALCFORMULA_UI_COL_DIAMETER;
			this._pictureBox.LineIndex = 4;
		}
		//***********************************************************************
		protected override bool ValidateXpert()
		{
			// The checks run in order and stop at the first failure, so only one problem is
			// reported per attempt.
			if (!this.ValidateName(this._inputName, true))
				return false;
			if (!this.ValidateSpinner(this._inputLength, true))
				return false;
			if (!this.ValidateSpinner(this._inputWidth, true))
				return false;
			if (!this.ValidateSpinner(this._inputThick, true))
				return false;
			if (!this.ValidateSpinner(this._inputDiameter, true))
				return false;
			if (!this.ValidateSpinner(this._inputHeight, true))
				return false;
			if (!this.ValidateCount(this._inputCount, true))
				return false;
			// When length is less than width, the two values are swapped and validation still
			// fails. For example, length 3 and width 5 become length 5 and width 3, and the user
			// must confirm again.
			if(this._inputLength.Value < this._inputWidth.Value)
			{
				BaseFormulaUI.ShowNoticeMessageBox(RS.PROJCALCFORMULA_UI_COL_TOO_WIDE);
				double m = this._inputLength.Value;
				this._inputLength.Value = this._inputWidth.Value;
				this._inputWidth.Value = m;
                return false;
			}
			// The diameter must fit inside the width less the margin returned by ConvertToFeet(0,
			// 3). When it does not, focus moves to the diameter field for correction.
			if(this._inputDiameter.Value > this._inputWidth.Value - FormulaCOL.ConvertToFeet(0, 3)) 
			{
				BaseFormulaUI.ShowNoticeMessageBox(RS.PROJCALCFORMULA_UI_COL_BAD_DIAMETER);
				this._inputDiameter.Focus();
                return false;
			}
			return true;		    
		}
		#endregion PRIVATE

	}
}
