using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;

using Core.UI;
using Ixrerio.Data.Res;

using Ctls = Ixrerio.UI.ProjCalcFormulaBase;

namespace Ixrerio.UI.ProjCalcFormula
{
    // Declared inside the namespace so that Data names this alias and not the Ixrerio.Data namespace.
    using Data = Ixrerio.Data.ProjCalcFormula;

    public class FormulaRCONUI : BaseFormulaUI
    {
        /// <summary>
        /// Typed view of the base's _formula; it is null until Initialize is called.
        /// </summary>
        private Data.FormulaRCON _formulaRCON;

        private Label label1;
        private Label label2;
        private Label label5;
        private System.Windows.Forms.TextBox _inputName;
        private Ctls.CountSpinner _inputBundle;
        private System.ComponentModel.IContainer components;
        private Ctls.CountSpinner _inputWaste;
        private Label label4;
        private Label label6;
        private FeetInchesSpinner _inputLength;
        private FeetInchesSpinner _inputDiameter;

        /// <summary>
        /// Designer layout: the tab order in the lower panel is name 0, length 1, diameter 2,
        /// bundles 3, waste 4; length is the only input wired to its own Leave handler.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(FormulaRCONUI));
            this.label1 = new System.Windows.Forms.Label();
            this.label2 = new System.Windows.Forms.Label();
            this.label5 = new System.Windows.Forms.Label();
            this.label6 = new System.Windows.Forms.Label();
            this._inputName = new System.Windows.Forms.TextBox();
            this._inputBundle = new Ixrerio.UI.ProjCalcFormulaBase.CountSpinner(this.components);
            this._inputDiameter = new Core.UI.FeetInchesSpinner();
            this._inputWaste = new Ixrerio.UI.ProjCalcFormulaBase.CountSpinner(this.components);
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
            this._lowerPanel.Controls.Add(this._inputLength);
            this._lowerPanel.Controls.Add(this.label4);
            this._lowerPanel.Controls.Add(this._inputWaste);
            this._lowerPanel.Controls.Add(this._inputDiameter);
            this._lowerPanel.Controls.Add(this._inputBundle);
            this._lowerPanel.Controls.Add(this._inputName);
            this._lowerPanel.Controls.Add(this.label6);
            this._lowerPanel.Controls.Add(this.label5);
            this._lowerPanel.Controls.Add(this.label2);
            this._lowerPanel.Controls.Add(this.label1);
            this._lowerPanel.Location = new System.Drawing.Point(12, 264);
            this._lowerPanel.Name = "_lowerPanel";
            this._lowerPanel.Size = new System.Drawing.Size(512, 160);
            this._lowerPanel.TabIndex = 0;
            // 
            // _pictureBox
            // 
            ((System.Windows.Forms.PictureBox)(this._pictureBox)).Image = (System.Drawing.Image)(resources.GetObject("_pictureBox.Image"));
            ((System.Windows.Forms.Control)(this._pictureBox)).Name = "_pictureBox";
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
            this._statusBar.Location = new System.Drawing.Point(12, 432);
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
            this.label1.Location = new System.Drawing.Point(100, 9);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(102, 20);
            this.label1.TabIndex = 1;
            this.label1.Text = "Name:";
            this.label1.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // label2
            // 
            this.label2.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.label2.Location = new System.Drawing.Point(100, 67);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(102, 20);
            this.label2.TabIndex = 3;
            this.label2.Text = "Diameter:";
            this.label2.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // label5
            // 
            this.label5.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.label5.Location = new System.Drawing.Point(100, 97);
            this.label5.Name = "label5";
            this.label5.Size = new System.Drawing.Size(102, 20);
            this.label5.TabIndex = 9;
            this.label5.Text = "Bundles Per Square:";
            this.label5.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // label6
            // 
            this.label6.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.label6.Location = new System.Drawing.Point(16, 127);
            this.label6.Name = "label6";
            this.label6.Size = new System.Drawing.Size(186, 20);
            this.label6.TabIndex = 0;
            this.label6.Text = "Anticipated waste percentage:";
            this.label6.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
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
            // _inputBundle
            // 
            this._inputBundle.Increment = 1;
            ((System.Windows.Forms.Control)(this._inputBundle)).Location = new System.Drawing.Point(205, 96);
            ((System.Windows.Forms.Control)(this._inputBundle)).Name = "_inputBundle";
            ((Core.UI.AsymSpinner2)(this._inputBundle)).ShowZero = true;
            ((Core.UI.AsymSpinner2)(this._inputBundle)).Size = new System.Drawing.Size(100, 23);
            ((System.Windows.Forms.Control)(this._inputBundle)).TabIndex = 3;
            this._inputBundle.ZeroAllowed = false;
            ((System.Windows.Forms.Control)(this._inputBundle)).Enter += new System.EventHandler(this._inputBundle_Enter);
            ((System.Windows.Forms.Control)(this._inputBundle)).Leave += new System.EventHandler(this._input_Leave);
            // 
            // _inputDiameter
            // 
            this._inputDiameter.InchesOnly = false;
            ((System.Windows.Forms.Control)(this._inputDiameter)).Location = new System.Drawing.Point(205, 66);
            ((Core.UI.AsymSpinner2)(this._inputDiameter)).MaxLength = 10;
            this._inputDiameter.MaxValue = 8.333333333333334;
            this._inputDiameter.MinValue = 0;
            ((System.Windows.Forms.Control)(this._inputDiameter)).Name = "_inputDiameter";
            this._inputDiameter.ResolveToInchesIfTextIsAmbiguous = false;
            ((Core.UI.AsymSpinner2)(this._inputDiameter)).Size = new System.Drawing.Size(100, 23);
            ((System.Windows.Forms.Control)(this._inputDiameter)).TabIndex = 2;
            this._inputDiameter.Value = 0.25;
            this._inputDiameter.ZeroAllowed = false;
            ((System.Windows.Forms.Control)(this._inputDiameter)).Enter += new System.EventHandler(this._inputDiameter_Enter);
            ((System.Windows.Forms.Control)(this._inputDiameter)).Leave += new System.EventHandler(this._input_Leave);
            // 
            // _inputWaste
            // 
            this._inputWaste.Increment = 1;
            ((System.Windows.Forms.Control)(this._inputWaste)).Location = new System.Drawing.Point(205, 126);
            ((System.Windows.Forms.Control)(this._inputWaste)).Name = "_inputWaste";
            ((Core.UI.AsymSpinner2)(this._inputWaste)).ShowZero = true;
            ((Core.UI.AsymSpinner2)(this._inputWaste)).Size = new System.Drawing.Size(100, 23);
            ((System.Windows.Forms.Control)(this._inputWaste)).TabIndex = 4;
            this._inputWaste.ZeroAllowed = false;
            ((System.Windows.Forms.Control)(this._inputWaste)).Enter += new System.EventHandler(this._inputWaste_Enter);
            ((System.Windows.Forms.Control)(this._inputWaste)).Leave += new System.EventHandler(this._input_Leave);
            // 
            // label4
            // 
            this.label4.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.label4.Location = new System.Drawing.Point(100, 37);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(102, 20);
            this.label4.TabIndex = 10;
            this.label4.Text = "Length:";
            this.label4.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // _inputLength
            // 
            this._inputLength.InchesOnly = false;
            ((System.Windows.Forms.Control)(this._inputLength)).Location = new System.Drawing.Point(205, 36);
            ((Core.UI.AsymSpinner2)(this._inputLength)).MaxLength = 10;
            this._inputLength.MaxValue = 8.333333333333334;
            this._inputLength.MinValue = 0;
            ((System.Windows.Forms.Control)(this._inputLength)).Name = "_inputLength";
            this._inputLength.ResolveToInchesIfTextIsAmbiguous = false;
            ((Core.UI.AsymSpinner2)(this._inputLength)).Size = new System.Drawing.Size(100, 23);
            ((System.Windows.Forms.Control)(this._inputLength)).TabIndex = 1;
            this._inputLength.Value = 0.25;
            this._inputLength.ZeroAllowed = false;
            ((System.Windows.Forms.Control)(this._inputLength)).Enter += new System.EventHandler(this._inputLength_Enter);
            ((System.Windows.Forms.Control)(this._inputLength)).Leave += new System.EventHandler(this._inputLength_Leave);
            // 
            // FormulaRCONUI
            // 
            this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
            this.ClientSize = new System.Drawing.Size(536, 479);
            this.Name = "FormulaRCONUI";
            this.Text = "Squares in a Conical Roof";
            this._upperPanel.ResumeLayout(false);
            this._lowerPanel.ResumeLayout(false);
            this.ResumeLayout(false);

        }
        #region ====================== * INITIALIZATION * ======================
        public FormulaRCONUI()
        {
            // ReplaceLanguage runs after the controls are built.
            this.InitializeComponent();
            this.ReplaceLanguage();
        }
        public void Initialize( Core.Sys.ABSymbolTree3Doc storage )
        {
            base.Initialize( new Data.FormulaRCON( storage ) );

            // Cast back from the base's _formula so these typed properties can be read now and set
            // again in SaveFormulaVars.
            _formulaRCON = (Data.FormulaRCON)_formula;

            _inputName.Text = _formulaRCON.Alias;

            _inputDiameter.Increment = 6;
            _inputDiameter.MaxValue = Data.FormulaRCON.MAX_DIA;
            _inputDiameter.MinValue = Data.FormulaRCON.MIN_DIA;
            _inputDiameter.Value = _formulaRCON.Diameter;

            // Length gets the same step of 6 as diameter, with its own range constants, replacing
            // the designer's range and its value of 0.25.
            _inputLength.Increment = 6;
            _inputLength.MaxValue = Data.FormulaRCON.MAX_LEN;
            _inputLength.MinValue = Data.FormulaRCON.MIN_LEN;
            _inputLength.Value = _formulaRCON.Length;

            // Waste may be zero, unlike the designer setting; the (int) casts truncate, so a
            // stored 7.9 shows as 7.
            _inputWaste.ZeroAllowed = true;
            _inputWaste.Increment = 5;
            _inputWaste.Value = (int) _formulaRCON.Waste;
            _inputWaste.MaxValue = (int) Data.FormulaRCON.MAX_WST;
            _inputWaste.MinValue = (int) Data.FormulaRCON.MIN_WST;

            _inputBundle.Value = (int) _formulaRCON.Bundle;
            _inputBundle.MinValue = (int) Data.FormulaRCON.MIN_BUN;
            _inputBundle.MaxValue = (int) Data.FormulaRCON.MAX_BUN;

            // 264 + 160 = 424, so the status bar Top becomes 432 and the form height is measured
            // from its bottom.
            _statusBar.Top = _lowerPanel.Bottom + 8;
            this.Height = _statusBar.Bottom + 40;

            _pictureBox.Lines = GetLines();
        }
        protected override void SaveFormulaVars()
        {
            _formulaRCON.Alias = _inputName.Text;

            _formulaRCON.Diameter = _inputDiameter.Value;
            _formulaRCON.Length = _inputLength.Value;
            _formulaRCON.Waste = _inputWaste.Value;
            _formulaRCON.Bundle = _inputBundle.Value;
        }
        #endregion ====================== * INITIALIZATION * ======================
        #region ========================== * VERIFICATION * ======================
        /// <summary>
        /// Validate user has entered the required inputs.
        /// </summary>
        /// <returns>False iff a mandatory field is empty or invalid.</returns>
        protected override bool ValidateXpert()
        {
            // Order is name, diameter, length, bundles, waste, and the first failing check returns
            // false; the relation between length and diameter is not checked here.
            if(!ValidateName(_inputName, true))
                return false;

            if(!ValidateSpinner(_inputDiameter, true))
                return false;

            if(!ValidateSpinner(_inputLength, true))
                return false;

            if(!ValidateCount(_inputBundle, true))
                return false;

            if(!ValidateCount(_inputWaste, true))
                return false;

            return true;
        }
        #endregion ========================== * VERIFICATION * ======================
        #region ========================== * EVENTS * ============================
        private LineData[] GetLines()
        {
            // Index 0 goes to diameter and 1 to length, matching the LineIndex values the Enter
            // handlers set.
            LineData[] lines = new LineData[2];
            lines[0] = new LineData( new Point(127,125), new Point(278,125) );
            // The length entry is built from six points, against two for diameter.
            lines[1] = new LineData( new Point(187,28), new Point(117,98), new Point(183,23), new Point(198,38), new Point(112,94), new Point(127,109) );
            return lines;
        }
        /// <summary>
        /// Handle the Leave event for all the input controls.
        /// </summary>
        private void _input_Leave(object sender, System.EventArgs e)
        {
            // Clearing to -1 leaves no GetLines entry selected.
            _statusBar.Text = "";
            _pictureBox.LineIndex = -1;
        }
        private void _inputName_Enter(object sender, System.EventArgs e)
        {
            _statusBar.Text = RS.PROJCALCFORMULA_UI_NAME;
        }
        private void _inputDiameter_Enter(object sender, System.EventArgs e)
        {
            _statusBar.Text = RS.PROJCALCFORMULA_UI_RCON_DIAMETER;
            _pictureBox.LineIndex = 0;
        }
        private void _inputLength_Enter(object sender, System.EventArgs e)
        {
            _statusBar.Text = RS.PROJCALCFORMULA_UI_RCON_LENGTH;
            _pictureBox.LineIndex = 1;
        }
        private void _inputWaste_Enter(object sender, System.EventArgs e)
        {
            _statusBar.Text = RS.PROJCALCFORMULA_UI_RCON_WASTE;
        }
        private void _inputBundle_Enter(object sender, System.EventArgs e)
        {
            _statusBar.Text = RS.PROJCALCFORMULA_UI_RCON_BUNDLE;
        }

        private void _inputLength_Leave(object sender, System.EventArgs e)
        {
            // _input_Leave ignores its arguments, so nulls are passed to reuse the reset.
            _input_Leave(null,null);
            // For example, diameter 10 and length 4 give 4 < 5, so the notice shows; it only
            // warns, and the length value and focus stay as they are.
            if( _inputLength.Value < (_inputDiameter.Value / 2) )
            {
                ShowNoticeMessageBox( RS.PROJCALCFORMULA_UI_RCON_LENGTH_ERROR );
            }
        }


        #endregion ========================== * EVENTS * ============================

    }
}
