using System;
using System.Windows.Forms;

namespace Ixrerio.UI.ProjCalcFormula
{
	public partial class FormulaTRAYUI
	{
		#region Private ...............................................................................
		
		Ixrerio.Data.ProjCalcFormula.FormulaTRAY _formulaTRAY = null;
		
		#endregion
		
		#region Windows Form Designer generated code ..................................................
		
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(FormulaTRAYUI));
            this._inputLength = new Ixrerio.UI.ProjCalcFormulaBase.CalcPopUp();
            this.label2 = new System.Windows.Forms.Label();
            this.label3 = new System.Windows.Forms.Label();
            this.label5 = new System.Windows.Forms.Label();
            this._inputWidth = new Ixrerio.UI.ProjCalcFormulaBase.CalcPopUp();
            this._inputRecessedLength = new Core.UI.FeetInchesSpinner();
            this._inputRecessedWidth = new Core.UI.FeetInchesSpinner();
            this._inputCeilingWidth = new Core.UI.FeetInchesSpinner();
            this.label9 = new System.Windows.Forms.Label();
            this.label10 = new System.Windows.Forms.Label();
            this.label11 = new System.Windows.Forms.Label();
            this._inputCeilingLength = new Core.UI.FeetInchesSpinner();
            this.label12 = new System.Windows.Forms.Label();
            this._inputRecessedHeight = new Core.UI.FeetInchesSpinner();
            this._inputName = new System.Windows.Forms.TextBox();
            this.label13 = new System.Windows.Forms.Label();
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
            this._lowerPanel.Controls.Add(this.label13);
            this._lowerPanel.Controls.Add(this._inputRecessedHeight);
            this._lowerPanel.Controls.Add(this.label12);
            this._lowerPanel.Controls.Add(this._inputCeilingLength);
            this._lowerPanel.Controls.Add(this.label9);
            this._lowerPanel.Controls.Add(this._inputRecessedWidth);
            this._lowerPanel.Controls.Add(this._inputRecessedLength);
            this._lowerPanel.Controls.Add(this._inputWidth);
            this._lowerPanel.Controls.Add(this._inputLength);
            this._lowerPanel.Controls.Add(this.label5);
            this._lowerPanel.Controls.Add(this.label3);
            this._lowerPanel.Controls.Add(this.label2);
            this._lowerPanel.Controls.Add(this.label10);
            this._lowerPanel.Controls.Add(this._inputCeilingWidth);
            this._lowerPanel.Controls.Add(this.label11);
            this._lowerPanel.Controls.Add(this._inputName);
            this._lowerPanel.Location = new System.Drawing.Point(12, 264);
            this._lowerPanel.Name = "_lowerPanel";
            this._lowerPanel.Size = new System.Drawing.Size(512, 256);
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
            this._statusBar.Location = new System.Drawing.Point(12, 528);
            this._statusBar.Name = "_statusBar";
            this._statusBar.TabIndex = 2;
            // 
            // _infoButton
            // 
            this._infoButton.Name = "_infoButton";
            this._infoButton.TabIndex = 3;
            // 
            // _inputLength
            // 
            this._inputLength.Expression = "";
            this._inputLength.Location = new System.Drawing.Point(193, 38);
            this._inputLength.MaxValue = 1.7976931348623157E+308;
            this._inputLength.MinValue = 0;
            this._inputLength.Name = "_inputLength";
            this._inputLength.Size = new System.Drawing.Size(125, 22);
            this._inputLength.TabIndex = 1;
            this._inputLength.ZeroAllowed = false;
            this._inputLength.Enter += new System.EventHandler(this._inputLength_Enter);
            this._inputLength.Leave += new System.EventHandler(this._input_Leave);
            // 
            // label2
            // 
            this.label2.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.label2.Location = new System.Drawing.Point(58, 69);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(132, 20);
            this.label2.TabIndex = 3;
            this.label2.Text = "Ceiling Width:";
            this.label2.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // label3
            // 
            this.label3.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.label3.Location = new System.Drawing.Point(58, 10);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(132, 20);
            this.label3.TabIndex = 5;
            this.label3.Text = "Name:";
            this.label3.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // label5
            // 
            this.label5.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.label5.Location = new System.Drawing.Point(58, 99);
            this.label5.Name = "label5";
            this.label5.Size = new System.Drawing.Size(132, 20);
            this.label5.TabIndex = 9;
            this.label5.Text = "Opening Length:";
            this.label5.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // _inputWidth
            // 
            this._inputWidth.Expression = "";
            this._inputWidth.Location = new System.Drawing.Point(193, 68);
            this._inputWidth.MaxValue = 1.7976931348623157E+308;
            this._inputWidth.MinValue = 0;
            this._inputWidth.Name = "_inputWidth";
            this._inputWidth.Size = new System.Drawing.Size(125, 22);
            this._inputWidth.TabIndex = 2;
            this._inputWidth.ZeroAllowed = false;
            this._inputWidth.Enter += new System.EventHandler(this._inputWidth_Enter);
            this._inputWidth.Leave += new System.EventHandler(this._input_Leave);
            // 
            // _inputRecessedLength
            // 
            this._inputRecessedLength.InchesOnly = false;
            this._inputRecessedLength.Location = new System.Drawing.Point(193, 98);
            this._inputRecessedLength.MaxLength = 10;
            this._inputRecessedLength.MaxValue = 100;
            this._inputRecessedLength.MinValue = 0;
            this._inputRecessedLength.Name = "_inputRecessedLength";
            this._inputRecessedLength.ResolveToInchesIfTextIsAmbiguous = false;
            this._inputRecessedLength.Size = new System.Drawing.Size(125, 23);
            this._inputRecessedLength.TabIndex = 3;
            this._inputRecessedLength.Value = 0;
            this._inputRecessedLength.ZeroAllowed = false;
            this._inputRecessedLength.Enter += new System.EventHandler(this._inputRecessedLength_Enter);
            this._inputRecessedLength.Leave += new System.EventHandler(this._inputRecessedLength_Leave);
            // 
            // _inputRecessedWidth
            // 
            this._inputRecessedWidth.InchesOnly = false;
            this._inputRecessedWidth.Location = new System.Drawing.Point(193, 129);
            this._inputRecessedWidth.MaxLength = 10;
            this._inputRecessedWidth.MaxValue = 100;
            this._inputRecessedWidth.MinValue = 0;
            this._inputRecessedWidth.Name = "_inputRecessedWidth";
            this._inputRecessedWidth.ResolveToInchesIfTextIsAmbiguous = false;
            this._inputRecessedWidth.Size = new System.Drawing.Size(125, 23);
            this._inputRecessedWidth.TabIndex = 4;
            this._inputRecessedWidth.Value = 0.25;
            this._inputRecessedWidth.ZeroAllowed = false;
            this._inputRecessedWidth.Enter += new System.EventHandler(this._inputRecessedWidth_Enter);
            this._inputRecessedWidth.Leave += new System.EventHandler(this._inputRecessedWidth_Leave);
            // 
            // _inputCeilingWidth
            // 
            this._inputCeilingWidth.InchesOnly = false;
            this._inputCeilingWidth.Location = new System.Drawing.Point(193, 222);
            this._inputCeilingWidth.MaxLength = 10;
            this._inputCeilingWidth.MaxValue = 100;
            this._inputCeilingWidth.MinValue = 0;
            this._inputCeilingWidth.Name = "_inputCeilingWidth";
            this._inputCeilingWidth.ResolveToInchesIfTextIsAmbiguous = false;
            this._inputCeilingWidth.Size = new System.Drawing.Size(125, 23);
            this._inputCeilingWidth.TabIndex = 7;
            this._inputCeilingWidth.Value = 0.25;
            this._inputCeilingWidth.ZeroAllowed = false;
            this._inputCeilingWidth.Enter += new System.EventHandler(this._inputCeilingWidth_Enter);
            this._inputCeilingWidth.Leave += new System.EventHandler(this._input_Leave);
            // 
            // label9
            // 
            this.label9.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.label9.Location = new System.Drawing.Point(58, 130);
            this.label9.Name = "label9";
            this.label9.Size = new System.Drawing.Size(132, 20);
            this.label9.TabIndex = 24;
            this.label9.Text = "Opening Width:";
            this.label9.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // label10
            // 
            this.label10.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.label10.Location = new System.Drawing.Point(32, 223);
            this.label10.Name = "label10";
            this.label10.Size = new System.Drawing.Size(158, 20);
            this.label10.TabIndex = 25;
            this.label10.Text = "Recessed Ceiling Width:";
            this.label10.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // label11
            // 
            this.label11.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.label11.Location = new System.Drawing.Point(32, 192);
            this.label11.Name = "label11";
            this.label11.Size = new System.Drawing.Size(158, 20);
            this.label11.TabIndex = 26;
            this.label11.Text = "Recessed Ceiling Length:";
            this.label11.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // _inputCeilingLength
            // 
            this._inputCeilingLength.InchesOnly = false;
            this._inputCeilingLength.Location = new System.Drawing.Point(193, 191);
            this._inputCeilingLength.MaxLength = 10;
            this._inputCeilingLength.MaxValue = 100;
            this._inputCeilingLength.MinValue = 0;
            this._inputCeilingLength.Name = "_inputCeilingLength";
            this._inputCeilingLength.ResolveToInchesIfTextIsAmbiguous = false;
            this._inputCeilingLength.Size = new System.Drawing.Size(125, 23);
            this._inputCeilingLength.TabIndex = 6;
            this._inputCeilingLength.Value = 0;
            this._inputCeilingLength.ZeroAllowed = false;
            this._inputCeilingLength.Enter += new System.EventHandler(this._inputCeilingLength_Enter);
            this._inputCeilingLength.Leave += new System.EventHandler(this._input_Leave);
            // 
            // label12
            // 
            this.label12.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.label12.Location = new System.Drawing.Point(58, 161);
            this.label12.Name = "label12";
            this.label12.Size = new System.Drawing.Size(132, 20);
            this.label12.TabIndex = 32;
            this.label12.Text = "Opening Height:";
            this.label12.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // _inputRecessedHeight
            // 
            this._inputRecessedHeight.InchesOnly = false;
            this._inputRecessedHeight.Location = new System.Drawing.Point(193, 160);
            this._inputRecessedHeight.MaxLength = 10;
            this._inputRecessedHeight.MaxValue = 8.333333333333334;
            this._inputRecessedHeight.MinValue = 0;
            this._inputRecessedHeight.Name = "_inputRecessedHeight";
            this._inputRecessedHeight.ResolveToInchesIfTextIsAmbiguous = false;
            this._inputRecessedHeight.Size = new System.Drawing.Size(125, 23);
            this._inputRecessedHeight.TabIndex = 5;
            this._inputRecessedHeight.Value = 0.25;
            this._inputRecessedHeight.ZeroAllowed = false;
            this._inputRecessedHeight.Enter += new System.EventHandler(this._inputRecessedHeight_Enter);
            this._inputRecessedHeight.Leave += new System.EventHandler(this._input_Leave);
            // 
            // _inputName
            // 
            this._inputName.Enabled = false;
            this._inputName.Location = new System.Drawing.Point(193, 10);
            this._inputName.Name = "_inputName";
            this._inputName.Size = new System.Drawing.Size(125, 20);
            this._inputName.TabIndex = 0;
            this._inputName.Text = "";
            this._inputName.Leave += new System.EventHandler(this._input_Leave);
            this._inputName.Enter += new System.EventHandler(this._inputName_Enter);
            // 
            // label13
            // 
            this.label13.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.label13.Location = new System.Drawing.Point(58, 39);
            this.label13.Name = "label13";
            this.label13.Size = new System.Drawing.Size(132, 20);
            this.label13.TabIndex = 34;
            this.label13.Text = "Ceiling Length:";
            this.label13.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // FormulaTRAYUI
            // 
            this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
            this.ClientSize = new System.Drawing.Size(536, 575);
            this.Name = "FormulaTRAYUI";
            this.Text = "Area of a Tray or Coffer Ceiling";
            this._upperPanel.ResumeLayout(false);
            this._lowerPanel.ResumeLayout(false);
            this.ResumeLayout(false);

		}
		
		#endregion

		private Label label2;
		private Label label3;
		private Label label5;
		private Ixrerio.UI.ProjCalcFormulaBase.CalcPopUp _inputLength;
		private Ixrerio.UI.ProjCalcFormulaBase.CalcPopUp _inputWidth;
		private Core.UI.FeetInchesSpinner _inputRecessedLength;
		private Core.UI.FeetInchesSpinner _inputRecessedWidth;
		private Core.UI.FeetInchesSpinner _inputCeilingWidth;
		private Label label9;
		private Label label10;
		private Label label11;
		private Core.UI.FeetInchesSpinner _inputCeilingLength;
		private Label label12;
		private Core.UI.FeetInchesSpinner _inputRecessedHeight;
		private TextBox _inputName;
		private Label label13;
	}
}
