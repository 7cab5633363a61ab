/*
 * Provides the board-feet dialog, which collects a name, length, width, thickness and quantity
 * into a FormulaBF. Initialize must follow construction: it builds the formula from storage,
 * replaces the designer limits with FormulaBF's constants, loads the current values, sizes the
 * form and installs the picture's highlight lines. Each input's Enter handler shows help text and,
 * for the three dimensions, selects a line in the picture; Leave clears both. On OK, the base form
 * calls ValidateXpert and then SaveFormulaVars.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using Ixrerio.Data.ProjCalcFormula;
using Ixrerio.UI.ProjCalcFormulaBase;
using Core.Sys;
using Core.UI;
using Ixrerio.Data.Res;

namespace Ixrerio.UI.ProjCalcFormula
{
	public class FormulaBFUI : BaseFormulaUI
	{
		private System.Windows.Forms.Label label1;
		private System.Windows.Forms.Label label2;
		private System.Windows.Forms.Label label3;
		private FeetInchesSpinner _inputLength;
		private FeetInchesSpinner _inputThick;
		private System.Windows.Forms.Label label4;
		private System.Windows.Forms.Label label5;
		private FeetInchesSpinner _inputWidth;
		private CountSpinner _inputCount;
		private System.Windows.Forms.TextBox _inputName;
		
		/// <summary>
		/// Points to the same object as the base _formula, typed so the board-feet properties can
		/// be read and written.
		/// </summary>
		private FormulaBF _formulaBF;
		
		private System.ComponentModel.IContainer components;
		
		public FormulaBFUI()
		{
			InitializeComponent();
			ReplaceLanguage();
		}
		
		/// <summary>
		/// This method is required for Windows Forms designer support.
		/// Do not change the method contents inside the source code editor. The Forms designer might
		/// not be able to load this method if it was changed manually.
		/// </summary>
		private void InitializeComponent() {
			this.components = new System.ComponentModel.Container();
			System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(FormulaBFUI));
			this.label1 = new System.Windows.Forms.Label();
			this.label2 = new System.Windows.Forms.Label();
			this.label3 = new System.Windows.Forms.Label();
			this.label4 = new System.Windows.Forms.Label();
			this.label5 = new System.Windows.Forms.Label();
			this._inputName = new System.Windows.Forms.TextBox();
			this._inputCount = new Ixrerio.UI.ProjCalcFormulaBase.CountSpinner(this.components);
			this._inputLength = new Core.UI.FeetInchesSpinner();
			this._inputWidth = new Core.UI.FeetInchesSpinner();
			this._inputThick = new Core.UI.FeetInchesSpinner();
			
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
			this._lowerPanel.Controls.Add(this._inputThick);
			this._lowerPanel.Controls.Add(this._inputWidth);
			this._lowerPanel.Controls.Add(this._inputLength);
			this._lowerPanel.Controls.Add(this._inputCount);
			this._lowerPanel.Controls.Add(this._inputName);
			this._lowerPanel.Controls.Add(this.label5);
			this._lowerPanel.Controls.Add(this.label4);
			this._lowerPanel.Controls.Add(this.label3);
			this._lowerPanel.Controls.Add(this.label2);
			this._lowerPanel.Controls.Add(this.label1);
			this._lowerPanel.Location = new System.Drawing.Point(12, 264);
			this._lowerPanel.Name = "_lowerPanel";
			this._lowerPanel.Size = new System.Drawing.Size(512, 96);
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
			this._statusBar.Location = new System.Drawing.Point(12, 376);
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
			this.label2.Location = new System.Drawing.Point(100, 36);
			this.label2.Name = "label2";
			this.label2.Size = new System.Drawing.Size(54, 20);
			this.label2.TabIndex = 3;
			this.label2.Text = "Length:";
			this.label2.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			// 
			// label3
			// 
			this.label3.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.label3.Location = new System.Drawing.Point(100, 64);
			this.label3.Name = "label3";
			this.label3.Size = new System.Drawing.Size(54, 20);
			this.label3.TabIndex = 5;
			this.label3.Text = "Width:";
			this.label3.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			// 
			// label4
			// 
			this.label4.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.label4.Location = new System.Drawing.Point(240, 36);
			this.label4.Name = "label4";
			this.label4.Size = new System.Drawing.Size(54, 20);
			this.label4.TabIndex = 7;
			this.label4.Text = "Thickness:";
			this.label4.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			// 
			// label5
			// 
			this.label5.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.label5.Location = new System.Drawing.Point(240, 64);
			this.label5.Name = "label5";
			this.label5.Size = new System.Drawing.Size(54, 20);
			this.label5.TabIndex = 9;
			this.label5.Text = "Quantity:";
			this.label5.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			// 
			// _inputName
			// 
			this._inputName.Location = new System.Drawing.Point(205, 9);
			this._inputName.Name = "_inputName";
			this._inputName.TabIndex = 1;
			this._inputName.Text = "";
			this._inputName.Leave += new System.EventHandler(this._input_Leave);
			this._inputName.Enter += new System.EventHandler(this._inputName_Enter);
			// 
			// _inputCount
			// 
			this._inputCount.Increment = 1;
			this._inputCount.Location = new System.Drawing.Point(297, 63);
			this._inputCount.Name = "_inputCount";
			this._inputCount.ShowZero = true;
			this._inputCount.Size = new System.Drawing.Size(56, 23);
			this._inputCount.TabIndex = 5;
			this._inputCount.ZeroAllowed = false;
			this._inputCount.Enter += new System.EventHandler(this._inputCount_Enter);
			this._inputCount.Leave += new System.EventHandler(this._input_Leave);
			// 
			// _inputLength
			// 
			this._inputLength.InchesOnly = false;
			this._inputLength.Location = new System.Drawing.Point(157, 35);
			this._inputLength.MaxLength = 10;
			this._inputLength.MaxValue = 8.333333333333334;
			this._inputLength.MinValue = 0D;
			this._inputLength.Name = "_inputLength";
			this._inputLength.ResolveToInchesIfTextIsAmbiguous = false;
			this._inputLength.Size = new System.Drawing.Size(56, 23);
			this._inputLength.TabIndex = 2;
			this._inputLength.Value = 0.25;
			this._inputLength.ZeroAllowed = false;
			this._inputLength.Enter += new System.EventHandler(this._inputLength_Enter);
			this._inputLength.Leave += new System.EventHandler(this._input_Leave);
			// 
			// _inputWidth
			// 
			this._inputWidth.InchesOnly = false;
			this._inputWidth.Location = new System.Drawing.Point(157, 63);
			this._inputWidth.MaxLength = 10;
			this._inputWidth.MaxValue = 100;
			this._inputWidth.MinValue = 0D;
			this._inputWidth.Name = "_inputWidth";
			this._inputWidth.ResolveToInchesIfTextIsAmbiguous = false;
			this._inputWidth.Size = new System.Drawing.Size(56, 23);
			this._inputWidth.TabIndex = 3;
			this._inputWidth.Value = 0D;
			this._inputWidth.ZeroAllowed = false;
			this._inputWidth.Enter += new System.EventHandler(this._inputWidth_Enter);
			this._inputWidth.Leave += new System.EventHandler(this._input_Leave);
			// 
			// _inputThick
			// 
			this._inputThick.InchesOnly = false;
			this._inputThick.Location = new System.Drawing.Point(297, 35);
			this._inputThick.MaxLength = 10;
			this._inputThick.MaxValue = 8.333333333333334;
			this._inputThick.MinValue = 0D;
			this._inputThick.Name = "_inputThick";
			this._inputThick.ResolveToInchesIfTextIsAmbiguous = false;
			this._inputThick.Size = new System.Drawing.Size(56, 23);
			this._inputThick.TabIndex = 4;
			this._inputThick.Value = 0.25;
			this._inputThick.ZeroAllowed = false;
			this._inputThick.Enter += new System.EventHandler(this._inputThick_Enter);
			this._inputThick.Leave += new System.EventHandler(this._input_Leave);
			// 
			// FormulaBFUI
			//             						
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.ClientSize = new System.Drawing.Size(536, 423);
			this.Name = "FormulaBFUI";
			this.Text = "Convert to Board Feet";
			
			this._upperPanel.ResumeLayout(false);
			this._lowerPanel.ResumeLayout(false);
			this.ResumeLayout(false);
		}
		
		/// <summary>
		/// Must be called after the constructor and before the form is shown, because the base OK
		/// path needs the formula.
		/// </summary>
		public void Initialize(ABSymbolTree3Doc storage)
		{
			base.Initialize(new FormulaBF(storage));
			_formulaBF = (FormulaBF)_formula;
			_inputName.Text = _formulaBF.Alias;
			
			// Limits and starting values come from FormulaBF, overriding the ones set in
			// InitializeComponent.
			_inputLength.Increment = 2;
			_inputLength.MaxValue = FormulaBF.MAX_LEN;
			_inputLength.MinValue = FormulaBF.MIN_LEN;
			_inputLength.Value = _formulaBF.Length;
			
			_inputWidth.InchesOnly = true;
			_inputWidth.Increment = 2;
			_inputWidth.MaxValue = FormulaBF.MAX_WID;
			_inputWidth.MinValue = FormulaBF.MIN_WID;
			_inputWidth.Value = _formulaBF.Width;
			
			_inputThick.InchesOnly = true;
			_inputThick.Increment = 2;
			_inputThick.MaxValue = FormulaBF.MAX_THK;
			_inputThick.MinValue = FormulaBF.MIN_THK;
			_inputThick.Value = _formulaBF.Thick;
			
			// The casts to int drop any fractional part of the stored count and limits.
			_inputCount.Value = (int)_formulaBF.Count;
			_inputCount.MinValue = (int)FormulaBF.MIN_CNT;
			_inputCount.MaxValue = (int)FormulaBF.MAX_CNT;
			
			// Places the status label 8 px below the lower panel and makes the form 40 px taller
			// than the label's bottom edge.
			_statusBar.Top = _lowerPanel.Bottom + 8;
			Height = _statusBar.Bottom + 40;
			// The array order must match the LineIndex values in the Enter handlers: 0 for length,
			// 1 for thickness and 2 for width.
			_pictureBox.Lines = GetLines();
		}
		
		/// <summary>
		/// Called only after ValidateXpert succeeds, so the values written here have passed the
		/// checks.
		/// </summary>
		protected override void SaveFormulaVars()
		{
			_formulaBF.Alias = _inputName.Text;
			_formulaBF.Length = _inputLength.Value;
			_formulaBF.Width = _inputWidth.Value;
			_formulaBF.Thick = _inputThick.Value;
			_formulaBF.Count = _inputCount.Value;
		}
		
		private static LineData[] GetLines()
		{
			LineData[] result = new LineData[3];
			result[0] = new LineData(new Point(165, 160), new Point(332, 70), new Point(333, 61), new Point(333, 74), new Point(164, 151), new Point(164, 164));
			result[1] = new LineData(new Point(107, 134), new Point(107, 145), new Point(103, 133), new Point(116, 133), new Point(103, 146), new Point(116, 146));
			result[2] = new LineData(new Point(122, 160), new Point(163, 160), new Point(121, 151), new Point(121, 164), new Point(164, 151), new Point(164, 164));
			return result;
		}
		
		/// <summary>
		/// Shared by all five inputs; it sets LineIndex to -1, which is outside the three lines
		/// from GetLines.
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

		private void _inputLength_Enter(object sender, System.EventArgs e)
		{
			_statusBar.Text = RS.PROJCALCFORMULA_UI_BF_LENGTH;
			_pictureBox.LineIndex = 0;
		}

		private void _inputThick_Enter(object sender, System.EventArgs e)
		{
			_statusBar.Text = RS.PROJCALCFORMULA_UI_BF_THICK;
			_pictureBox.LineIndex = 1;
		}

		private void _inputWidth_Enter(object sender, System.EventArgs e)
		{
			_statusBar.Text = RS.PROJCALCFORMULA_UI_BF_WIDTH;
			_pictureBox.LineIndex = 2;
		}

		private void _inputCount_Enter(object sender, System.EventArgs e)
		{
			_statusBar.Text = RS.PROJCALCFORMULA_UI_BF_COUNT;
		}
		
		/// <summary>
		/// Runs the checks in order and stops at the first failure. If width is less than
		/// thickness, the two values are swapped and false is returned, so the user sees the
		/// correction and must press OK again. For example, width 2 and thickness 4 become width 4
		/// and thickness 2.
		/// </summary>
		protected override bool ValidateXpert()
		{
			if(!ValidateName(_inputName, true))
				return false;
			if(!ValidateSpinner(_inputLength, true))
				return false;
			if(!ValidateSpinner(_inputWidth, true))
				return false;
			if(!ValidateSpinner(_inputThick, true))
				return false;
			if(!ValidateCount(_inputCount, true))
				return false;
			if(_inputWidth.Value < _inputThick.Value)
			{
				ShowNoticeMessageBox(RS.PROJCALCFORMULA_UI_BF_ERROR);
				double temp = _inputWidth.Value;
				_inputWidth.Value = _inputThick.Value;
				_inputThick.Value = temp;
				return false;
			}
			return true;
		}
	}
}
