namespace Ixrerio.UI.ProjCalcFormula
{
    public partial class FormulaCBUI
    {
        private Ixrerio.UI.ProjCalcFormulaBase.CountSpinner _inputCount;
        private Core.UI.FeetInchesSpinner _inputHeight;
        private Ixrerio.UI.ProjCalcFormulaBase.CalcPopUp _inputLength;
        private System.Windows.Forms.TextBox _inputName;
        private Core.UI.FeetInchesSpinner _inputWidth;
        private System.ComponentModel.IContainer components;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.Label label4;
        private System.Windows.Forms.Label label5;



        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(FormulaCBUI));
            this._inputName = new System.Windows.Forms.TextBox();
            this.label1 = new System.Windows.Forms.Label();
            this.label2 = new System.Windows.Forms.Label();
            this.label3 = new System.Windows.Forms.Label();
            this.label4 = new System.Windows.Forms.Label();
            this.label5 = new System.Windows.Forms.Label();
            this._inputCount = new Ixrerio.UI.ProjCalcFormulaBase.CountSpinner(this.components);
            this._inputLength = new Ixrerio.UI.ProjCalcFormulaBase.CalcPopUp();
            this._inputWidth = new Core.UI.FeetInchesSpinner();
            this._inputHeight = new Core.UI.FeetInchesSpinner();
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
            this._lowerPanel.Controls.Add(this._inputHeight);
            this._lowerPanel.Controls.Add(this._inputWidth);
            this._lowerPanel.Controls.Add(this._inputLength);
            this._lowerPanel.Controls.Add(this._inputName);
            this._lowerPanel.Controls.Add(this._inputCount);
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
            // _inputName
            // 
            this._inputName.Location = new System.Drawing.Point(205, 9);
            this._inputName.Name = "_inputName";
            this._inputName.TabIndex = 1;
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
            this.label2.Location = new System.Drawing.Point(94, 36);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(54, 20);
            this.label2.TabIndex = 3;
            this.label2.Text = "Length:";
            this.label2.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // label3
            // 
            this.label3.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.label3.Location = new System.Drawing.Point(94, 64);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(54, 20);
            this.label3.TabIndex = 5;
            this.label3.Text = "Width:";
            this.label3.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // label4
            // 
            this.label4.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.label4.Location = new System.Drawing.Point(234, 36);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(54, 20);
            this.label4.TabIndex = 7;
            this.label4.Text = "Height:";
            this.label4.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // label5
            // 
            this.label5.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.label5.Location = new System.Drawing.Point(234, 64);
            this.label5.Name = "label5";
            this.label5.Size = new System.Drawing.Size(54, 20);
            this.label5.TabIndex = 8;
            this.label5.Text = "Quantity:";
            this.label5.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // _inputCount
            // 
            this._inputCount.Increment = 1;
            this._inputCount.Location = new System.Drawing.Point(292, 63);
            this._inputCount.Name = "_inputCount";
            this._inputCount.ShowZero = true;
            this._inputCount.Size = new System.Drawing.Size(66, 23);
            this._inputCount.TabIndex = 5;
            this._inputCount.ZeroAllowed = false;
            this._inputCount.Enter += new System.EventHandler(this._inputCount_Enter);
            this._inputCount.Leave += new System.EventHandler(this._input_Leave);
            // 
            // _inputLength
            // 
            this._inputLength.Expression = "";
            this._inputLength.Location = new System.Drawing.Point(152, 35);
            this._inputLength.MaxValue = double.MaxValue;
            this._inputLength.MinValue = 0d;
            this._inputLength.Name = "_inputLength";
            this._inputLength.Size = new System.Drawing.Size(66, 23);
            this._inputLength.TabIndex = 2;
            this._inputLength.ZeroAllowed = false;
            this._inputLength.Enter += new System.EventHandler(this._inputLength_Enter);
            this._inputLength.Leave += new System.EventHandler(this._input_Leave);
            // 
            // _inputWidth
            // 
            this._inputWidth.InchesOnly = false;
            this._inputWidth.Location = new System.Drawing.Point(152, 63);
            this._inputWidth.MaxLength = 10;
            this._inputWidth.MaxValue = 100d;
            this._inputWidth.MinValue = 0d;
            this._inputWidth.Name = "_inputWidth";
            this._inputWidth.ResolveToInchesIfTextIsAmbiguous = false;
            this._inputWidth.Size = new System.Drawing.Size(66, 23);
            this._inputWidth.TabIndex = 3;
            this._inputWidth.Value = 2d;
            this._inputWidth.ZeroAllowed = false;
            this._inputWidth.Enter += new System.EventHandler(this._inputWidth_Enter);
            this._inputWidth.Leave += new System.EventHandler(this._input_Leave);
            // 
            // _inputHeight
            // 
            this._inputHeight.InchesOnly = false;
            this._inputHeight.Location = new System.Drawing.Point(292, 35);
            this._inputHeight.MaxLength = 10;
            this._inputHeight.MaxValue = 8.333333333333334;
            this._inputHeight.MinValue = 0d;
            this._inputHeight.Name = "_inputHeight";
            this._inputHeight.ResolveToInchesIfTextIsAmbiguous = false;
            this._inputHeight.Size = new System.Drawing.Size(66, 23);
            this._inputHeight.TabIndex = 4;
            this._inputHeight.Value = 0.25;
            this._inputHeight.ZeroAllowed = false;
            this._inputHeight.Enter += new System.EventHandler(this._inputHeight_Enter);
            this._inputHeight.Leave += new System.EventHandler(this._input_Leave);
            // 
            // FormulaCBUI
            // 
            this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
            this.ClientSize = new System.Drawing.Size(536, 423);
            this.Name = "FormulaCBUI";
            this.Text = "Cubic Yards of Concrete in a Beam";
            this.Leave += new System.EventHandler(this._input_Leave);
            this.Enter += new System.EventHandler(this._inputLength_Enter);
            this._upperPanel.ResumeLayout(false);
            this._lowerPanel.ResumeLayout(false);
            this.ResumeLayout(false);
        }

    }//end_class

}//end_namespace
