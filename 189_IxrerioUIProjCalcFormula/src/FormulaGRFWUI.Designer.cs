namespace Ixrerio.UI.ProjCalcFormula
{
    partial class FormulaGRFWUI
    {
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(FormulaGRFWUI));
            this.label1 = new System.Windows.Forms.Label();
            this._inputRoof1Length = new Ixrerio.UI.ProjCalcFormulaBase.CalcPopUp();
            this.label2 = new System.Windows.Forms.Label();
            this.label5 = new System.Windows.Forms.Label();
            this._inputName = new System.Windows.Forms.TextBox();
            this.label7 = new System.Windows.Forms.Label();
            this._inputBundle = new Ixrerio.UI.ProjCalcFormulaBase.CountSpinner(this.components);
            this.label8 = new System.Windows.Forms.Label();
            this._inputRoof2Length = new Ixrerio.UI.ProjCalcFormulaBase.CalcPopUp();
            this._inputRoof2Width = new Ixrerio.UI.ProjCalcFormulaBase.CalcPopUp();
            this._inputRoof3Length = new Ixrerio.UI.ProjCalcFormulaBase.CalcPopUp();
            this.label9 = new System.Windows.Forms.Label();
            this.label10 = new System.Windows.Forms.Label();
            this.label11 = new System.Windows.Forms.Label();
            this.label12 = new System.Windows.Forms.Label();
            this._inputRoof2RafterLength = new Core.UI.FeetInchesSpinner();
            this._panel3 = new System.Windows.Forms.Panel();
            this.label15 = new System.Windows.Forms.Label();
            this.label17 = new System.Windows.Forms.Label();
            this._inputRoof3RafterLength = new Core.UI.FeetInchesSpinner();
            this._inputRoof3Width = new Ixrerio.UI.ProjCalcFormulaBase.CalcPopUp();
            this._panel4 = new System.Windows.Forms.Panel();
            this._inputWaste = new Ixrerio.UI.ProjCalcFormulaBase.CountSpinner(this.components);
            this.label3 = new System.Windows.Forms.Label();
            this._inputRafter1Length = new Core.UI.FeetInchesSpinner();
            this.label6 = new System.Windows.Forms.Label();
            this._inputRafter2Length = new Core.UI.FeetInchesSpinner();
            this.label4 = new System.Windows.Forms.Label();
            this.label14 = new System.Windows.Forms.Label();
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
            this._lowerPanel.Controls.Add(this.label14);
            this._lowerPanel.Controls.Add(this.label4);
            this._lowerPanel.Controls.Add(this._inputRafter2Length);
            this._lowerPanel.Controls.Add(this.label6);
            this._lowerPanel.Controls.Add(this._inputRafter1Length);
            this._lowerPanel.Controls.Add(this.label3);
            this._lowerPanel.Controls.Add(this._panel4);
            this._lowerPanel.Controls.Add(this._panel3);
            this._lowerPanel.Controls.Add(this._inputRoof2RafterLength);
            this._lowerPanel.Controls.Add(this.label12);
            this._lowerPanel.Controls.Add(this.label9);
            this._lowerPanel.Controls.Add(this._inputRoof2Width);
            this._lowerPanel.Controls.Add(this._inputRoof2Length);
            this._lowerPanel.Controls.Add(this._inputName);
            this._lowerPanel.Controls.Add(this._inputRoof1Length);
            this._lowerPanel.Controls.Add(this.label5);
            this._lowerPanel.Controls.Add(this.label2);
            this._lowerPanel.Controls.Add(this.label1);
            this._lowerPanel.Location = new System.Drawing.Point(12, 264);
            this._lowerPanel.Name = "_lowerPanel";
            this._lowerPanel.Size = new System.Drawing.Size(512, 344);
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
            this._statusBar.Location = new System.Drawing.Point(12, 624);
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
            this._inputRoof1Length.Location = new System.Drawing.Point(113, 60);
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
            this.label2.Location = new System.Drawing.Point(54, 60);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(56, 20);
            this.label2.TabIndex = 3;
            this.label2.Text = "Length:";
            this.label2.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // label5
            // 
            this.label5.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.label5.Location = new System.Drawing.Point(10, 120);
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
            this.label7.Location = new System.Drawing.Point(44, 2);
            this.label7.Name = "label7";
            this.label7.Size = new System.Drawing.Size(172, 20);
            this.label7.TabIndex = 14;
            this.label7.Text = "Bundles Per Square:";
            this.label7.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // _inputBundle
            // 
            this._inputBundle.Increment = 1;
            this._inputBundle.Location = new System.Drawing.Point(220, 1);
            this._inputBundle.Name = "_inputBundle";
            this._inputBundle.ShowZero = true;
            this._inputBundle.Size = new System.Drawing.Size(72, 23);
            this._inputBundle.TabIndex = 0;
            this._inputBundle.ZeroAllowed = false;
            this._inputBundle.Enter += new System.EventHandler(this._inputBundle_Enter);
            this._inputBundle.Leave += new System.EventHandler(this._input_Leave);
            // 
            // label8
            // 
            this.label8.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.label8.Location = new System.Drawing.Point(44, 31);
            this.label8.Name = "label8";
            this.label8.Size = new System.Drawing.Size(172, 20);
            this.label8.TabIndex = 17;
            this.label8.Text = "Anticipated waste percentage:";
            this.label8.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // _inputRoof2Length
            // 
            this._inputRoof2Length.Expression = "";
            this._inputRoof2Length.Location = new System.Drawing.Point(113, 146);
            this._inputRoof2Length.MaxValue = 1.7976931348623157E+308;
            this._inputRoof2Length.MinValue = 0;
            this._inputRoof2Length.Name = "_inputRoof2Length";
            this._inputRoof2Length.Size = new System.Drawing.Size(72, 20);
            this._inputRoof2Length.TabIndex = 4;
            this._inputRoof2Length.ZeroAllowed = false;
            this._inputRoof2Length.Enter += new System.EventHandler(this._inputRoof2Length_Enter);
            this._inputRoof2Length.Leave += new System.EventHandler(this._inputRoof2Length_Leave);
            // 
            // _inputRoof2Width
            // 
            this._inputRoof2Width.Enabled = false;
            this._inputRoof2Width.Expression = "";
            this._inputRoof2Width.Location = new System.Drawing.Point(325, 146);
            this._inputRoof2Width.MaxValue = 1.7976931348623157E+308;
            this._inputRoof2Width.MinValue = 0;
            this._inputRoof2Width.Name = "_inputRoof2Width";
            this._inputRoof2Width.Size = new System.Drawing.Size(72, 20);
            this._inputRoof2Width.TabIndex = 5;
            this._inputRoof2Width.ZeroAllowed = false;
            this._inputRoof2Width.Enter += new System.EventHandler(this._inputRoof2Width_Enter);
            this._inputRoof2Width.Leave += new System.EventHandler(this._input_Leave);
            // 
            // _inputRoof3Length
            // 
            this._inputRoof3Length.Expression = "";
            this._inputRoof3Length.Location = new System.Drawing.Point(113, 28);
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
            this.label9.Location = new System.Drawing.Point(44, 146);
            this.label9.Name = "label9";
            this.label9.Size = new System.Drawing.Size(66, 20);
            this.label9.TabIndex = 24;
            this.label9.Text = "Length:";
            this.label9.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // label10
            // 
            this.label10.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.label10.Location = new System.Drawing.Point(260, 28);
            this.label10.Name = "label10";
            this.label10.Size = new System.Drawing.Size(62, 20);
            this.label10.TabIndex = 25;
            this.label10.Text = "Width:";
            this.label10.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // label11
            // 
            this.label11.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.label11.Location = new System.Drawing.Point(10, 2);
            this.label11.Name = "label11";
            this.label11.Size = new System.Drawing.Size(174, 20);
            this.label11.TabIndex = 26;
            this.label11.Text = "Second Tie-in Roof:";
            this.label11.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // label12
            // 
            this.label12.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.label12.Location = new System.Drawing.Point(260, 146);
            this.label12.Name = "label12";
            this.label12.Size = new System.Drawing.Size(62, 20);
            this.label12.TabIndex = 27;
            this.label12.Text = "Width:";
            this.label12.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // _inputRoof2RafterLength
            // 
            this._inputRoof2RafterLength.Enabled = false;
            this._inputRoof2RafterLength.InchesOnly = false;
            this._inputRoof2RafterLength.Location = new System.Drawing.Point(325, 172);
            this._inputRoof2RafterLength.MaxLength = 10;
            this._inputRoof2RafterLength.MaxValue = 100;
            this._inputRoof2RafterLength.MinValue = 0;
            this._inputRoof2RafterLength.Name = "_inputRoof2RafterLength";
            this._inputRoof2RafterLength.ResolveToInchesIfTextIsAmbiguous = false;
            this._inputRoof2RafterLength.Size = new System.Drawing.Size(72, 23);
            this._inputRoof2RafterLength.TabIndex = 6;
            this._inputRoof2RafterLength.Value = 0;
            this._inputRoof2RafterLength.ZeroAllowed = false;
            this._inputRoof2RafterLength.Enter += new System.EventHandler(this._inputRoof2RafterLength_Enter);
            this._inputRoof2RafterLength.Leave += new System.EventHandler(this._input_Leave);
            // 
            // _panel3
            // 
            this._panel3.Controls.Add(this.label15);
            this._panel3.Controls.Add(this.label11);
            this._panel3.Controls.Add(this._inputRoof3Length);
            this._panel3.Controls.Add(this.label10);
            this._panel3.Controls.Add(this.label17);
            this._panel3.Controls.Add(this._inputRoof3RafterLength);
            this._panel3.Controls.Add(this._inputRoof3Width);
            this._panel3.Location = new System.Drawing.Point(0, 202);
            this._panel3.Name = "_panel3";
            this._panel3.Size = new System.Drawing.Size(512, 80);
            this._panel3.TabIndex = 7;
            // 
            // label15
            // 
            this.label15.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.label15.Location = new System.Drawing.Point(34, 28);
            this.label15.Name = "label15";
            this.label15.Size = new System.Drawing.Size(76, 20);
            this.label15.TabIndex = 38;
            this.label15.Text = "Length:";
            this.label15.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // label17
            // 
            this.label17.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.label17.Location = new System.Drawing.Point(210, 55);
            this.label17.Name = "label17";
            this.label17.Size = new System.Drawing.Size(112, 20);
            this.label17.TabIndex = 37;
            this.label17.Text = "Rafter Length:";
            this.label17.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // _inputRoof3RafterLength
            // 
            this._inputRoof3RafterLength.Enabled = false;
            this._inputRoof3RafterLength.InchesOnly = false;
            this._inputRoof3RafterLength.Location = new System.Drawing.Point(325, 54);
            this._inputRoof3RafterLength.MaxLength = 10;
            this._inputRoof3RafterLength.MaxValue = 100;
            this._inputRoof3RafterLength.MinValue = 0;
            this._inputRoof3RafterLength.Name = "_inputRoof3RafterLength";
            this._inputRoof3RafterLength.ResolveToInchesIfTextIsAmbiguous = false;
            this._inputRoof3RafterLength.Size = new System.Drawing.Size(72, 23);
            this._inputRoof3RafterLength.TabIndex = 2;
            this._inputRoof3RafterLength.Value = 0;
            this._inputRoof3RafterLength.ZeroAllowed = false;
            this._inputRoof3RafterLength.Enter += new System.EventHandler(this._inputRoof3RafterLength_Enter);
            this._inputRoof3RafterLength.Leave += new System.EventHandler(this._input_Leave);
            // 
            // _inputRoof3Width
            // 
            this._inputRoof3Width.Enabled = false;
            this._inputRoof3Width.Expression = "";
            this._inputRoof3Width.Location = new System.Drawing.Point(325, 28);
            this._inputRoof3Width.MaxValue = 1.7976931348623157E+308;
            this._inputRoof3Width.MinValue = 0;
            this._inputRoof3Width.Name = "_inputRoof3Width";
            this._inputRoof3Width.Size = new System.Drawing.Size(72, 20);
            this._inputRoof3Width.TabIndex = 1;
            this._inputRoof3Width.ZeroAllowed = false;
            this._inputRoof3Width.Enter += new System.EventHandler(this._inputRoof3Width_Enter);
            this._inputRoof3Width.Leave += new System.EventHandler(this._input_Leave);
            // 
            // _panel4
            // 
            this._panel4.Controls.Add(this._inputWaste);
            this._panel4.Controls.Add(this.label7);
            this._panel4.Controls.Add(this._inputBundle);
            this._panel4.Controls.Add(this.label8);
            this._panel4.Location = new System.Drawing.Point(0, 288);
            this._panel4.Name = "_panel4";
            this._panel4.Size = new System.Drawing.Size(512, 58);
            this._panel4.TabIndex = 8;
            // 
            // _inputWaste
            // 
            this._inputWaste.Increment = 1;
            this._inputWaste.Location = new System.Drawing.Point(220, 30);
            this._inputWaste.Name = "_inputWaste";
            this._inputWaste.ShowZero = true;
            this._inputWaste.Size = new System.Drawing.Size(72, 23);
            this._inputWaste.TabIndex = 1;
            this._inputWaste.ZeroAllowed = false;
            this._inputWaste.Enter += new System.EventHandler(this._inputWaste_Enter);
            this._inputWaste.Leave += new System.EventHandler(this._input_Leave);
            // 
            // label3
            // 
            this.label3.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.label3.Location = new System.Drawing.Point(208, 61);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(114, 20);
            this.label3.TabIndex = 36;
            this.label3.Text = "Rafter Length:";
            this.label3.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // _inputRafter1Length
            // 
            this._inputRafter1Length.InchesOnly = false;
            this._inputRafter1Length.Location = new System.Drawing.Point(325, 60);
            this._inputRafter1Length.MaxLength = 10;
            this._inputRafter1Length.MaxValue = 100;
            this._inputRafter1Length.MinValue = 0;
            this._inputRafter1Length.Name = "_inputRafter1Length";
            this._inputRafter1Length.ResolveToInchesIfTextIsAmbiguous = false;
            this._inputRafter1Length.Size = new System.Drawing.Size(72, 23);
            this._inputRafter1Length.TabIndex = 2;
            this._inputRafter1Length.Value = 0;
            this._inputRafter1Length.ZeroAllowed = false;
            this._inputRafter1Length.Enter += new System.EventHandler(this._inputRafter1Length_Enter);
            this._inputRafter1Length.Leave += new System.EventHandler(this._input_Leave);
            // 
            // label6
            // 
            this.label6.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.label6.Location = new System.Drawing.Point(208, 91);
            this.label6.Name = "label6";
            this.label6.Size = new System.Drawing.Size(114, 20);
            this.label6.TabIndex = 38;
            this.label6.Text = "Rafter Length:";
            this.label6.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // _inputRafter2Length
            // 
            this._inputRafter2Length.InchesOnly = false;
            this._inputRafter2Length.Location = new System.Drawing.Point(325, 90);
            this._inputRafter2Length.MaxLength = 10;
            this._inputRafter2Length.MaxValue = 100;
            this._inputRafter2Length.MinValue = 0;
            this._inputRafter2Length.Name = "_inputRafter2Length";
            this._inputRafter2Length.ResolveToInchesIfTextIsAmbiguous = false;
            this._inputRafter2Length.Size = new System.Drawing.Size(72, 23);
            this._inputRafter2Length.TabIndex = 3;
            this._inputRafter2Length.Value = 0;
            this._inputRafter2Length.ZeroAllowed = false;
            this._inputRafter2Length.Enter += new System.EventHandler(this._inputRafter2Length_Enter);
            this._inputRafter2Length.Leave += new System.EventHandler(this._input_Leave);
            // 
            // label4
            // 
            this.label4.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.label4.Location = new System.Drawing.Point(10, 34);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(100, 20);
            this.label4.TabIndex = 39;
            this.label4.Text = "Main Roof:";
            this.label4.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // label14
            // 
            this.label14.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.label14.Location = new System.Drawing.Point(208, 173);
            this.label14.Name = "label14";
            this.label14.Size = new System.Drawing.Size(114, 20);
            this.label14.TabIndex = 40;
            this.label14.Text = "Rafter Length:";
            this.label14.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // FormulaGRFWUI
            // 
            this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
            this.ClientSize = new System.Drawing.Size(536, 671);
            this.Name = "FormulaGRFWUI";
            this.Text = "Squares in a Gable Roof - User Defined Waste";
            this._upperPanel.ResumeLayout(false);
            this._lowerPanel.ResumeLayout(false);
            this._panel3.ResumeLayout(false);
            this._panel4.ResumeLayout(false);
            this.ResumeLayout(false);

        }
    }
}
