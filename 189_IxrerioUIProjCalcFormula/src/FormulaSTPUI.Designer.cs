namespace Ixrerio.UI.ProjCalcFormula {
	partial class FormulaSTPUI {
		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.IContainer components = null;

		#region Windows Form Designer generated code
		/// <summary>
		/// This method is required for Windows Forms designer support.
		/// Do not change the method contents inside the source code editor. The Forms designer might
		/// not be able to load this method if it was changed manually.
		/// </summary>
		private void InitializeComponent() {
			this.components = new System.ComponentModel.Container();
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(Ixrerio.UI.ProjCalcFormula.FormulaSTPUI));
			this.label1 = new System.Windows.Forms.Label();
			this._inputCount = new Ixrerio.UI.ProjCalcFormulaBase.CountSpinner(this.components);
			this.label2 = new System.Windows.Forms.Label();
			this.label5 = new System.Windows.Forms.Label();
			this._inputName = new System.Windows.Forms.TextBox();
			this._inputRun = new Core.UI.FeetInchesSpinner();
			this._inputStepWidth = new Core.UI.FeetInchesSpinner();
			this.label9 = new System.Windows.Forms.Label();
			this.label10 = new System.Windows.Forms.Label();
			this.label11 = new System.Windows.Forms.Label();
			this._inputLandingWidth = new Core.UI.FeetInchesSpinner();
			this.label12 = new System.Windows.Forms.Label();
			this._inputLandingLength = new Core.UI.FeetInchesSpinner();
			this._inputRise = new Core.UI.FeetInchesSpinner();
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
			this._lowerPanel.Controls.Add(this._inputLandingLength);
			this._lowerPanel.Controls.Add(this.label12);
			this._lowerPanel.Controls.Add(this._inputLandingWidth);
			this._lowerPanel.Controls.Add(this.label9);
			this._lowerPanel.Controls.Add(this._inputStepWidth);
			this._lowerPanel.Controls.Add(this._inputRun);
			this._lowerPanel.Controls.Add(this._inputRise);
			this._lowerPanel.Controls.Add(this._inputName);
			this._lowerPanel.Controls.Add(this._inputCount);
			this._lowerPanel.Controls.Add(this.label5);
			this._lowerPanel.Controls.Add(this.label2);
			this._lowerPanel.Controls.Add(this.label1);
			this._lowerPanel.Controls.Add(this.label10);
			this._lowerPanel.Controls.Add(this.label11);
			this._lowerPanel.Location = new System.Drawing.Point(12, 264);
			this._lowerPanel.Name = "_lowerPanel";
			this._lowerPanel.Size = new System.Drawing.Size(512, 136);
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
			this._statusBar.Location = new System.Drawing.Point(12, 408);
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
			this.label1.Location = new System.Drawing.Point(158, 12);
			this.label1.Name = "label1";
			this.label1.Size = new System.Drawing.Size(46, 20);
			this.label1.TabIndex = 1;
			this.label1.Text = "Name:";
			this.label1.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			// 
			// _inputCount
			// 
			this._inputCount.Increment = 1;
			this._inputCount.Location = new System.Drawing.Point(133, 40);
			this._inputCount.Name = "_inputCount";
			this._inputCount.ShowZero = true;
			this._inputCount.Size = new System.Drawing.Size(64, 23);
			this._inputCount.TabIndex = 1;
			this._inputCount.ZeroAllowed = false;
			this._inputCount.Enter += new System.EventHandler(this._inputCount_Enter);
			this._inputCount.Leave += new System.EventHandler(this._input_Leave);
			// 
			// label2
			// 
			this.label2.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.label2.Location = new System.Drawing.Point(58, 41);
			this.label2.Name = "label2";
			this.label2.Size = new System.Drawing.Size(72, 20);
			this.label2.TabIndex = 3;
			this.label2.Text = "Steps:";
			this.label2.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			// 
			// label5
			// 
			this.label5.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.label5.Location = new System.Drawing.Point(58, 71);
			this.label5.Name = "label5";
			this.label5.Size = new System.Drawing.Size(72, 20);
			this.label5.TabIndex = 9;
			this.label5.Text = "Rise:";
			this.label5.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			// 
			// _inputName
			// 
			this._inputName.Location = new System.Drawing.Point(207, 12);
			this._inputName.Name = "_inputName";
			this._inputName.Size = new System.Drawing.Size(96, 20);
			this._inputName.TabIndex = 0;
			this._inputName.Text = "";
			this._inputName.Leave += new System.EventHandler(this._input_Leave);
			this._inputName.Enter += new System.EventHandler(this._inputName_Enter);
			// 
			// _inputRun
			// 
			this._inputRun.InchesOnly = false;
			this._inputRun.Location = new System.Drawing.Point(133, 100);
			this._inputRun.MaxLength = 10;
			this._inputRun.MaxValue = 8.333333333333334;
			this._inputRun.MinValue = 0;
			this._inputRun.Name = "_inputRun";
			this._inputRun.ResolveToInchesIfTextIsAmbiguous = false;
			this._inputRun.Size = new System.Drawing.Size(64, 23);
			this._inputRun.TabIndex = 3;
			this._inputRun.Value = 0;
			this._inputRun.ZeroAllowed = false;
			this._inputRun.Enter += new System.EventHandler(this._inputRun_Enter);
			this._inputRun.Leave += new System.EventHandler(this._input_Leave);
			// 
			// _inputStepWidth
			// 
			this._inputStepWidth.InchesOnly = false;
			this._inputStepWidth.Location = new System.Drawing.Point(314, 40);
			this._inputStepWidth.MaxLength = 10;
			this._inputStepWidth.MaxValue = 50;
			this._inputStepWidth.MinValue = 0;
			this._inputStepWidth.Name = "_inputStepWidth";
			this._inputStepWidth.ResolveToInchesIfTextIsAmbiguous = false;
			this._inputStepWidth.Size = new System.Drawing.Size(64, 23);
			this._inputStepWidth.TabIndex = 4;
			this._inputStepWidth.Value = 0.25;
			this._inputStepWidth.ZeroAllowed = false;
			this._inputStepWidth.Enter += new System.EventHandler(this._inputStepWidth_Enter);
			this._inputStepWidth.Leave += new System.EventHandler(this._input_Leave);
			// 
			// label9
			// 
			this.label9.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.label9.Location = new System.Drawing.Point(58, 101);
			this.label9.Name = "label9";
			this.label9.Size = new System.Drawing.Size(72, 20);
			this.label9.TabIndex = 24;
			this.label9.Text = "Run:";
			this.label9.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			// 
			// label10
			// 
			this.label10.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.label10.Location = new System.Drawing.Point(206, 101);
			this.label10.Name = "label10";
			this.label10.Size = new System.Drawing.Size(104, 20);
			this.label10.TabIndex = 25;
			this.label10.Text = "Landing Width:";
			this.label10.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			// 
			// label11
			// 
			this.label11.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.label11.Location = new System.Drawing.Point(206, 71);
			this.label11.Name = "label11";
			this.label11.Size = new System.Drawing.Size(104, 20);
			this.label11.TabIndex = 26;
			this.label11.Text = "Length:";
			this.label11.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			// 
			// _inputLandingWidth
			// 
			this._inputLandingWidth.InchesOnly = false;
			this._inputLandingWidth.Location = new System.Drawing.Point(314, 100);
			this._inputLandingWidth.MaxLength = 10;
			this._inputLandingWidth.MaxValue = 8.333333333333334;
			this._inputLandingWidth.MinValue = 0;
			this._inputLandingWidth.Name = "_inputLandingWidth";
			this._inputLandingWidth.ResolveToInchesIfTextIsAmbiguous = false;
			this._inputLandingWidth.Size = new System.Drawing.Size(64, 23);
			this._inputLandingWidth.TabIndex = 6;
			this._inputLandingWidth.Value = 0.25;
			this._inputLandingWidth.ZeroAllowed = false;
			this._inputLandingWidth.Enter += new System.EventHandler(this._inputLandingWidth_Enter);
			this._inputLandingWidth.Leave += new System.EventHandler(this._input_Leave);
			// 
			// label12
			// 
			this.label12.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.label12.Location = new System.Drawing.Point(206, 41);
			this.label12.Name = "label12";
			this.label12.Size = new System.Drawing.Size(104, 20);
			this.label12.TabIndex = 32;
			this.label12.Text = "Step Width:";
			this.label12.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			// 
			// _inputLandingLength
			// 
			this._inputLandingLength.InchesOnly = false;
			this._inputLandingLength.Location = new System.Drawing.Point(314, 70);
			this._inputLandingLength.MaxLength = 10;
			this._inputLandingLength.MaxValue = 8.333333333333334;
			this._inputLandingLength.MinValue = 0;
			this._inputLandingLength.Name = "_inputLandingLength";
			this._inputLandingLength.ResolveToInchesIfTextIsAmbiguous = false;
			this._inputLandingLength.Size = new System.Drawing.Size(64, 23);
			this._inputLandingLength.TabIndex = 5;
			this._inputLandingLength.Value = 0.25;
			this._inputLandingLength.ZeroAllowed = false;
			this._inputLandingLength.Enter += new System.EventHandler(this._inputLandingLength_Enter);
			this._inputLandingLength.Leave += new System.EventHandler(this._input_Leave);
			// 
			// _inputRise
			// 
			this._inputRise.InchesOnly = false;
			this._inputRise.Location = new System.Drawing.Point(133, 70);
			this._inputRise.MaxLength = 10;
			this._inputRise.MaxValue = 0.66666666666666663;
			this._inputRise.MinValue = 0;
			this._inputRise.Name = "_inputRise";
			this._inputRise.ResolveToInchesIfTextIsAmbiguous = false;
			this._inputRise.Size = new System.Drawing.Size(64, 23);
			this._inputRise.TabIndex = 2;
			this._inputRise.Value = 0.25;
			this._inputRise.ZeroAllowed = false;
			this._inputRise.Enter += new System.EventHandler(this._inputRise_Enter);
			this._inputRise.Leave += new System.EventHandler(this._input_Leave);
			// 
			// FormulaSTPUI
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.ClientSize = new System.Drawing.Size(536, 455);
			this.Name = "FormulaSTPUI";
			this.Text = "Cubic Yards of Concrete in a Step";
			this._upperPanel.ResumeLayout(false);
			this._lowerPanel.ResumeLayout(false);
			this.ResumeLayout(false);
		}
		#endregion

		private System.Windows.Forms.Label label1;
		private System.Windows.Forms.Label label2;
		private System.Windows.Forms.Label label5;
		private System.Windows.Forms.TextBox _inputName;
		private Ixrerio.UI.ProjCalcFormulaBase.CountSpinner _inputCount;
		private Core.UI.FeetInchesSpinner _inputRun;
		private Core.UI.FeetInchesSpinner _inputStepWidth;
		private System.Windows.Forms.Label label9;
		private System.Windows.Forms.Label label10;
		private System.Windows.Forms.Label label11;
		private Core.UI.FeetInchesSpinner _inputLandingWidth;
		private System.Windows.Forms.Label label12;
		private Core.UI.FeetInchesSpinner _inputLandingLength;
		private Core.UI.FeetInchesSpinner _inputRise;
	}
}
