/*
 * Dialog for the circular-roof squares formula, with inputs for name, diameter, bundles per square
 * and waste percentage. Initialize must run after construction: it builds a Data.FormulaRCIR over
 * the given storage, fills the controls from it and sets the spinner ranges from that class's
 * constants. SaveFormulaVars writes the control values back into the same object. ValidateXpert
 * checks the inputs. Enter handlers put a help string in the status bar, and the diameter handler
 * also highlights the picture's only line; the shared Leave handler clears both.
 */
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

    public class FormulaRCIRUI : BaseFormulaUI
    {
        /// <summary>
        /// The same object the base holds as _formula, kept with its concrete type; it stays null
        /// until Initialize runs, so SaveFormulaVars depends on Initialize having been called.
        /// </summary>
        private Data.FormulaRCIR _formulaRCIR;

        private Label label1;
        private Label label2;
        private Label label3;
        private Label label5;
        private System.Windows.Forms.TextBox _inputName;
        private Ctls.CountSpinner _inputBundle;
        private System.ComponentModel.IContainer components;
        private Ctls.CountSpinner _inputWaste;
        private FeetInchesSpinner _inputDiameter;

        /// <summary>
        /// Designer layout: inside the lower panel the tab order is name 0, diameter 1, bundles 2,
        /// waste 3, and the diameter value and range set here are replaced in Initialize.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(FormulaRCIRUI));
            this.label1 = new System.Windows.Forms.Label();
            this.label2 = new System.Windows.Forms.Label();
            this.label3 = new System.Windows.Forms.Label();
            this.label5 = new System.Windows.Forms.Label();
            this._inputName = new System.Windows.Forms.TextBox();
            this._inputBundle = new Ixrerio.UI.ProjCalcFormulaBase.CountSpinner(this.components);
            this._inputDiameter = new Core.UI.FeetInchesSpinner();
            this._inputWaste = new Ixrerio.UI.ProjCalcFormulaBase.CountSpinner(this.components);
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
            this._lowerPanel.Controls.Add(this._inputWaste);
            this._lowerPanel.Controls.Add(this._inputDiameter);
            this._lowerPanel.Controls.Add(this._inputBundle);
            this._lowerPanel.Controls.Add(this._inputName);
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
            this._statusBar.Location = new System.Drawing.Point(12, 400);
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
            this.label1.Location = new System.Drawing.Point(164, 10);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(38, 20);
            this.label1.TabIndex = 1;
            this.label1.Text = "Name:";
            this.label1.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // label2
            // 
            this.label2.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.label2.Location = new System.Drawing.Point(150, 37);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(52, 20);
            this.label2.TabIndex = 3;
            this.label2.Text = "Diameter:";
            this.label2.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // label3
            // 
            this.label3.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.label3.Location = new System.Drawing.Point(8, 95);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(194, 20);
            this.label3.TabIndex = 5;
            this.label3.Text = "Anticipated waste percentage:";
            this.label3.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // label5
            // 
            this.label5.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.label5.Location = new System.Drawing.Point(96, 66);
            this.label5.Name = "label5";
            this.label5.Size = new System.Drawing.Size(106, 20);
            this.label5.TabIndex = 9;
            this.label5.Text = "Bundles Per Square:";
            this.label5.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // _inputName
            // 
            this._inputName.Location = new System.Drawing.Point(205, 10);
            this._inputName.Name = "_inputName";
            this._inputName.TabIndex = 0;
            this._inputName.Text = "";
            this._inputName.Leave += new System.EventHandler(this._input_Leave);
            this._inputName.Enter += new System.EventHandler(this._inputName_Enter);
            // 
            // _inputBundle
            // 
            this._inputBundle.Increment = 1;
            ((System.Windows.Forms.Control)(this._inputBundle)).Location = new System.Drawing.Point(206, 65);
            ((System.Windows.Forms.Control)(this._inputBundle)).Name = "_inputBundle";
            ((Core.UI.AsymSpinner2)(this._inputBundle)).ShowZero = true;
            ((Core.UI.AsymSpinner2)(this._inputBundle)).Size = new System.Drawing.Size(100, 23);
            ((System.Windows.Forms.Control)(this._inputBundle)).TabIndex = 2;
            this._inputBundle.ZeroAllowed = false;
            ((System.Windows.Forms.Control)(this._inputBundle)).Enter += new System.EventHandler(this._inputBundle_Enter);
            ((System.Windows.Forms.Control)(this._inputBundle)).Leave += new System.EventHandler(this._input_Leave);
            // 
            // _inputDiameter
            // 
            this._inputDiameter.InchesOnly = false;
            ((System.Windows.Forms.Control)(this._inputDiameter)).Location = new System.Drawing.Point(206, 36);
            ((Core.UI.AsymSpinner2)(this._inputDiameter)).MaxLength = 10;
            this._inputDiameter.MaxValue = 8.333333333333334;
            this._inputDiameter.MinValue = 0;
            ((System.Windows.Forms.Control)(this._inputDiameter)).Name = "_inputDiameter";
            this._inputDiameter.ResolveToInchesIfTextIsAmbiguous = false;
            ((Core.UI.AsymSpinner2)(this._inputDiameter)).Size = new System.Drawing.Size(100, 23);
            ((System.Windows.Forms.Control)(this._inputDiameter)).TabIndex = 1;
            this._inputDiameter.Value = 0.25;
            this._inputDiameter.ZeroAllowed = false;
            ((System.Windows.Forms.Control)(this._inputDiameter)).Enter += new System.EventHandler(this._inputDiameter_Enter);
            ((System.Windows.Forms.Control)(this._inputDiameter)).Leave += new System.EventHandler(this._input_Leave);
            // 
            // _inputWaste
            // 
            this._inputWaste.Increment = 1;
            ((System.Windows.Forms.Control)(this._inputWaste)).Location = new System.Drawing.Point(206, 94);
            ((System.Windows.Forms.Control)(this._inputWaste)).Name = "_inputWaste";
            ((Core.UI.AsymSpinner2)(this._inputWaste)).ShowZero = true;
            ((Core.UI.AsymSpinner2)(this._inputWaste)).Size = new System.Drawing.Size(100, 23);
            ((System.Windows.Forms.Control)(this._inputWaste)).TabIndex = 3;
            this._inputWaste.ZeroAllowed = false;
            ((System.Windows.Forms.Control)(this._inputWaste)).Enter += new System.EventHandler(this._inputWaste_Enter);
            ((System.Windows.Forms.Control)(this._inputWaste)).Leave += new System.EventHandler(this._input_Leave);
            // 
            // FormulaRCIRUI
            // 
            this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
            this.ClientSize = new System.Drawing.Size(536, 447);
            this.Name = "FormulaRCIRUI";
            this.Text = "Squares in a Circular Roof";
            this._upperPanel.ResumeLayout(false);
            this._lowerPanel.ResumeLayout(false);
            this.ResumeLayout(false);

        }
        #region ====================== * INITIALIZATION * ======================
        public FormulaRCIRUI()
        {
            // The controls are created first, so ReplaceLanguage runs only once they exist.
            this.InitializeComponent();
            this.ReplaceLanguage();
        }
        public void Initialize( Core.Sys.ABSymbolTree3Doc storage )
        {
            base.Initialize( new Data.FormulaRCIR( storage ) );

            // Cast back from the base's _formula so the typed properties below can be read here
            // and written in SaveFormulaVars.
            _formulaRCIR = (Data.FormulaRCIR)_formula;

            _inputName.Text = _formulaRCIR.Alias;

            _inputDiameter.Increment = 6;
            _inputDiameter.MaxValue = Data.FormulaRCIR.MAX_DIA;
            _inputDiameter.MinValue = Data.FormulaRCIR.MIN_DIA;
            _inputDiameter.Value = _formulaRCIR.Diameter;

            // Unlike the designer setting, waste may be zero here; the (int) casts drop any
            // fraction, so a stored 12.7 would show as 12.
            _inputWaste.Increment = 5;
            _inputWaste.ZeroAllowed = true;
            _inputWaste.Value = (int) _formulaRCIR.Waste;
            _inputWaste.MaxValue = (int) Data.FormulaRCIR.MAX_WST;
            _inputWaste.MinValue = (int) Data.FormulaRCIR.MIN_WST;

            _inputBundle.Value = (int) _formulaRCIR.Bundle;
            _inputBundle.MinValue = (int) Data.FormulaRCIR.MIN_BUN;
            _inputBundle.MaxValue = (int) Data.FormulaRCIR.MAX_BUN;

            // Puts the status bar 8 px below the panel: 264 + 128 = 392, so Top is 400, and the
            // form height then follows the bar.
            _statusBar.Top = _lowerPanel.Bottom + 8;
            this.Height = _statusBar.Bottom + 40;

            // Diameter's Enter handler selects index 0 of this array.
            _pictureBox.Lines = GetLines();
        }
        protected override void SaveFormulaVars()
        {
            _formulaRCIR.Alias = _inputName.Text;

            _formulaRCIR.Diameter = _inputDiameter.Value;
            _formulaRCIR.Waste = _inputWaste.Value;
            _formulaRCIR.Bundle = _inputBundle.Value;
        }
        #endregion ====================== * INITIALIZATION * ======================
        #region ========================== * VERIFICATION * ======================
        /// <summary>
        /// Validate user has entered the required inputs.
        /// </summary>
        /// <returns>False iff a mandatory field is empty or invalid.</returns>
        protected override bool ValidateXpert()
        {
            // Checks run in the order name, diameter, waste, bundles, and the first failure
            // returns false without checking the rest.
            if(!ValidateName(_inputName, true))
                return false;

            if(!ValidateSpinner(_inputDiameter, true))
                return false;

            if(!ValidateCount(_inputWaste, true))
                return false;

            if(!ValidateCount(_inputBundle, true))
                return false;

            return true;
        }
        #endregion ========================== * VERIFICATION * ======================
        #region ========================== * EVENTS * ============================
        private LineData[] GetLines()
        {
            // A single entry, used by the diameter input.
            LineData[] lines = new LineData[1];
            lines[0] = new LineData( new Point(175,109), new Point(222,62) );
            return lines;
        }
        /// <summary>
        /// Handle the Leave event for all the input controls.
        /// </summary>
        private void _input_Leave(object sender, System.EventArgs e)
        {
            _statusBar.Text = "";
            // -1 matches no entry of GetLines, whose indices start at 0.
            _pictureBox.LineIndex = -1;
        }
        private void _inputName_Enter(object sender, System.EventArgs e)
        {
            _statusBar.Text = RS.PROJCALCFORMULA_UI_NAME;
        }
        private void _inputDiameter_Enter(object sender, System.EventArgs e)
        {
            _statusBar.Text = RS.PROJCALCFORMULA_UI_RCIR_DIAMETER;
            _pictureBox.LineIndex = 0;
        }
        private void _inputWaste_Enter(object sender, System.EventArgs e)
        {
            _statusBar.Text = RS.PROJCALCFORMULA_UI_RCIR_WASTE;
        }
        private void _inputBundle_Enter(object sender, System.EventArgs e)
        {
            _statusBar.Text = RS.PROJCALCFORMULA_UI_RCIR_BUNDLE;
        }
        #endregion ========================== * EVENTS * ============================
    }
}
