/*
 * Edits a gambrel roof squares formula. The form holds inputs for name, roof length, upper and
 * lower slope widths, bundles per square and waste percentage. Initialize must run before anything
 * else: it wraps the storage in a FormulaGAMB and copies its values and limits into the inputs.
 * SaveFormulaVars copies the inputs back, and ValidateXpert checks every input plus one rule
 * across fields. When an input gets focus, the status bar shows its help text and the diagram
 * highlights the matching line; leaving any input clears both.
 */
namespace Ixrerio.UI.ProjCalcFormula
{
    using Core.Sys;
    using Core.UI;
    using System;
    using System.Drawing;
    using System.Windows.Forms;
    using Ixrerio.Data.ProjCalcFormula;
    using Ixrerio.Data.Res;
    using Ixrerio.UI.ProjCalcFormulaBase;

    public class FormulaGAMBUI : BaseFormulaUI
    {
        /// <summary>
        /// Typed view of the base _formula. It is set only in Initialize and stays null until then,
        /// so SaveFormulaVars fails if called earlier.
        /// </summary>
        private FormulaGAMB _formulaGAMB;
        private Label label1;
        private Label label2;
        private TextBox _inputName;
        private CalcPopUp _inputRoofLength;
        private FeetInchesSpinner _inputLowerRoofWidth;
        private CountSpinner _inputBundle;
        private FeetInchesSpinner _inputUpperRoofWidth;
        private CountSpinner _inputWaste;
        private Label label5;
        private Label label3;
        private Label label4;
        private Label label6;
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Lays out the lower panel's inputs and labels and wires their Enter and Leave events;
        /// Initialize later overwrites these ranges and start values with FormulaGAMB's limits.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.Resources.ResourceManager manager = new System.Resources.ResourceManager(typeof(FormulaGAMBUI));
            this.label1 = new Label();
            this._inputRoofLength = new CalcPopUp();
            this.label2 = new Label();
            this.label5 = new Label();
            this._inputLowerRoofWidth = new FeetInchesSpinner();
            this.label3 = new Label();
            this.label4 = new Label();
            this._inputName = new TextBox();
            this._inputBundle = new CountSpinner(this.components);
            this._inputUpperRoofWidth = new FeetInchesSpinner();
            this._inputWaste = new CountSpinner(this.components);
            this.label6 = new Label();
            this._upperPanel.SuspendLayout();
            this._lowerPanel.SuspendLayout();
            base.SuspendLayout();
            this._upperPanel.Location = new Point(12, 8);
            this._upperPanel.Name = "_upperPanel";
            this._upperPanel.TabIndex = 1;
            this._lowerPanel.Controls.Add(this.label6);
            this._lowerPanel.Controls.Add(this._inputWaste);
            this._lowerPanel.Controls.Add(this._inputUpperRoofWidth);
            this._lowerPanel.Controls.Add(this._inputBundle);
            this._lowerPanel.Controls.Add(this._inputName);
            this._lowerPanel.Controls.Add(this._inputLowerRoofWidth);
            this._lowerPanel.Controls.Add(this._inputRoofLength);
            this._lowerPanel.Controls.Add(this.label4);
            this._lowerPanel.Controls.Add(this.label3);
            this._lowerPanel.Controls.Add(this.label5);
            this._lowerPanel.Controls.Add(this.label2);
            this._lowerPanel.Controls.Add(this.label1);
            this._lowerPanel.Location = new Point(12, 0x108);
            this._lowerPanel.Name = "_lowerPanel";
            this._lowerPanel.Size = new Size(0x200, 0xb8);
            this._lowerPanel.TabIndex = 0;
            this._pictureBox.Image = (Image) manager.GetObject("_pictureBox.Image");
            this._pictureBox.Name = "_pictureBox";
            this._okButton.Name = "_okButton";
            this._okButton.TabIndex = 0;
            this._cancelButton.Name = "_cancelButton";
            this._cancelButton.TabIndex = 1;
            this._statusBar.Location = new Point(12, 0x1d0);
            this._statusBar.Name = "_statusBar";
            this._statusBar.TabIndex = 2;
            this._infoButton.Name = "_infoButton";
            this._infoButton.TabIndex = 3;
            this.label1.FlatStyle = FlatStyle.System;
            this.label1.Location = new Point(170, 10);
            this.label1.Name = "label1";
            this.label1.Size = new Size(0x20, 20);
            this.label1.TabIndex = 1;
            this.label1.Text = "Name:";
            this.label1.TextAlign = ContentAlignment.MiddleRight;
            this._inputRoofLength.Expression = "";
            this._inputRoofLength.Location = new Point(0xcd, 0x24);
            this._inputRoofLength.MaxValue = 1.7976931348623157E+308;
            this._inputRoofLength.MinValue = 0.0;
            this._inputRoofLength.Name = "_inputRoofLength";
            this._inputRoofLength.Size = new Size(100, 20);
            this._inputRoofLength.TabIndex = 1;
            this._inputRoofLength.ZeroAllowed = false;
            this._inputRoofLength.Enter += new EventHandler(this._inputRoofLength_Enter);
            this._inputRoofLength.Leave += new EventHandler(this._input_Leave);
            this.label2.FlatStyle = FlatStyle.System;
            this.label2.Location = new Point(0x30, 0x24);
            this.label2.Name = "label2";
            this.label2.Size = new Size(0x9a, 20);
            this.label2.TabIndex = 3;
            this.label2.Text = "Roof Length:";
            this.label2.TextAlign = ContentAlignment.MiddleRight;
            this.label5.FlatStyle = FlatStyle.System;
            this.label5.Location = new Point(0x30, 150);
            this.label5.Name = "label5";
            this.label5.Size = new Size(0x9a, 20);
            this.label5.TabIndex = 5;
            this.label5.Text = "Anticipated waste percentage:";
            this.label5.TextAlign = ContentAlignment.MiddleRight;
            this._inputLowerRoofWidth.InchesOnly = false;
            this._inputLowerRoofWidth.Location = new Point(0xcd, 0x5b);
            this._inputLowerRoofWidth.MaxLength = 10;
            this._inputLowerRoofWidth.MaxValue = 8.3333333333333339;
            this._inputLowerRoofWidth.MinValue = 0.0;
            this._inputLowerRoofWidth.Name = "_inputLowerRoofWidth";
            this._inputLowerRoofWidth.ResolveToInchesIfTextIsAmbiguous = false;
            this._inputLowerRoofWidth.Size = new Size(100, 0x17);
            this._inputLowerRoofWidth.TabIndex = 3;
            this._inputLowerRoofWidth.Value = 0.25;
            this._inputLowerRoofWidth.ZeroAllowed = false;
            this._inputLowerRoofWidth.Enter += new EventHandler(this._inputLowerRoofWidth_Enter);
            this._inputLowerRoofWidth.Leave += new EventHandler(this._input_Leave);
            this.label3.FlatStyle = FlatStyle.System;
            this.label3.Location = new Point(0x30, 0x3f);
            this.label3.Name = "label3";
            this.label3.Size = new Size(0x9a, 20);
            this.label3.TabIndex = 9;
            this.label3.Text = "Upper Slope Width:";
            this.label3.TextAlign = ContentAlignment.MiddleRight;
            this.label4.FlatStyle = FlatStyle.System;
            this.label4.Location = new Point(0x30, 0x5c);
            this.label4.Name = "label4";
            this.label4.Size = new Size(0x9a, 20);
            this.label4.TabIndex = 0;
            this.label4.Text = "Lower Slope Width:";
            this.label4.TextAlign = ContentAlignment.MiddleRight;
            this._inputName.Location = new Point(0xcd, 10);
            this._inputName.Name = "_inputName";
            this._inputName.TabIndex = 0;
            this._inputName.Text = "";
            this._inputName.Leave += new EventHandler(this._input_Leave);
            this._inputName.Enter += new EventHandler(this._inputName_Enter);
            this._inputBundle.Increment = 1;
            this._inputBundle.Location = new Point(0xcd, 120);
            this._inputBundle.Name = "_inputBundle";
            this._inputBundle.ShowZero = true;
            this._inputBundle.Size = new Size(100, 0x17);
            this._inputBundle.TabIndex = 4;
            this._inputBundle.ZeroAllowed = false;
            this._inputBundle.Enter += new EventHandler(this._inputBundle_Enter);
            this._inputBundle.Leave += new EventHandler(this._input_Leave);
            this._inputUpperRoofWidth.InchesOnly = false;
            this._inputUpperRoofWidth.Location = new Point(0xcd, 0x3e);
            this._inputUpperRoofWidth.MaxLength = 10;
            this._inputUpperRoofWidth.MaxValue = 8.3333333333333339;
            this._inputUpperRoofWidth.MinValue = 0.0;
            this._inputUpperRoofWidth.Name = "_inputUpperRoofWidth";
            this._inputUpperRoofWidth.ResolveToInchesIfTextIsAmbiguous = false;
            this._inputUpperRoofWidth.Size = new Size(100, 0x17);
            this._inputUpperRoofWidth.TabIndex = 2;
            this._inputUpperRoofWidth.Value = 0.25;
            this._inputUpperRoofWidth.ZeroAllowed = false;
            this._inputUpperRoofWidth.Enter += new EventHandler(this._inputUpperRoofWidth_Enter);
            this._inputUpperRoofWidth.Leave += new EventHandler(this._input_Leave);
            this._inputWaste.Increment = 1;
            this._inputWaste.Location = new Point(0xcd, 0x95);
            this._inputWaste.Name = "_inputWaste";
            this._inputWaste.ShowZero = true;
            this._inputWaste.Size = new Size(100, 0x17);
            this._inputWaste.TabIndex = 5;
            this._inputWaste.ZeroAllowed = false;
            this._inputWaste.Enter += new EventHandler(this._inputWaste_Enter);
            this._inputWaste.Leave += new EventHandler(this._input_Leave);
            this.label6.FlatStyle = FlatStyle.System;
            this.label6.Location = new Point(0x30, 0x79);
            this.label6.Name = "label6";
            this.label6.Size = new Size(0x9a, 20);
            this.label6.TabIndex = 10;
            this.label6.Text = "Bundles Per Square:";
            this.label6.TextAlign = ContentAlignment.MiddleRight;
            this.AutoScaleBaseSize = new Size(5, 13);
            base.ClientSize = new Size(0x218, 0x1ff);
            base.Name = "FormulaGAMBUI";
            this.Text = "Squares in a Gambrel Roof";
            this.Enter += new EventHandler(this._inputLowerRoofWidth_Enter);
            this._upperPanel.ResumeLayout(false);
            this._lowerPanel.ResumeLayout(false);
            base.ResumeLayout(false);
        }

        public FormulaGAMBUI()
        {
            this.InitializeComponent();
            base.ReplaceLanguage();
        }

        public void Initialize(ABSymbolTree3Doc storage)
        {
            base.Initialize(new FormulaGAMB(storage));
            // The cast relies on base.Initialize storing the FormulaGAMB passed in as _formula.
            this._formulaGAMB = (FormulaGAMB) this._formula;
            this._inputName.Text = this._formulaGAMB.Alias;
            // Roof length is shown as feet text with its calculation expression; SaveFormulaVars
            // reads it back through StringToFeet.
            this._inputRoofLength.Text = SysConvert.FeetToString(this._formulaGAMB.RoofLength);
            this._inputRoofLength.Expression = this._formulaGAMB.RoofLengthCalc;
            this._inputRoofLength.MaxValue = FormulaGAMB.MAX_ROOF_LEN;
            this._inputRoofLength.MinValue = FormulaGAMB.MIN_ROOF_LEN;
            this._inputLowerRoofWidth.Increment = 6;
            this._inputLowerRoofWidth.MaxValue = FormulaGAMB.MAX_LROOF_WID;
            this._inputLowerRoofWidth.MinValue = FormulaGAMB.MIN_LROOF_WID;
            this._inputLowerRoofWidth.Value = this._formulaGAMB.LowerRoofWidth;
            this._inputUpperRoofWidth.Increment = 6;
            this._inputUpperRoofWidth.MaxValue = FormulaGAMB.MAX_UROOF_WID;
            this._inputUpperRoofWidth.MinValue = FormulaGAMB.MIN_UROOF_WID;
            this._inputUpperRoofWidth.Value = this._formulaGAMB.UpperRoofWidth;
            // Waste accepts zero, unlike the designer setting. The checked casts throw
            // OverflowException for values outside the int range.
            this._inputWaste.ZeroAllowed = true;
            this._inputWaste.Increment = 5;
            this._inputWaste.Value = checked((int) this._formulaGAMB.Waste);
            this._inputWaste.MinValue = checked((int) FormulaGAMB.MIN_WST);
            this._inputWaste.MaxValue = checked((int) FormulaGAMB.MAX_WST);
            this._inputBundle.Value = checked((int) this._formulaGAMB.Bundle);
            this._inputBundle.MinValue = checked((int) FormulaGAMB.MIN_BUN);
            this._inputBundle.MaxValue = checked((int) FormulaGAMB.MAX_BUN);
            // The status bar sits 8 pixels below the lower panel, and the form height follows it.
            // With the designer panel at y 264 and 184 high, the bar top is 456.
            this._statusBar.Top = checked(this._lowerPanel.Bottom + 8);
            base.Height = checked(this._statusBar.Bottom + 40);
            this._pictureBox.Lines = this.GetLines();
        }

        protected override void SaveFormulaVars()
        {
            this._formulaGAMB.Alias = this._inputName.Text;
            this._formulaGAMB.RoofLength = SysConvert.StringToFeet(this._inputRoofLength.Text);
            this._formulaGAMB.RoofLengthCalc = this._inputRoofLength.Expression;
            this._formulaGAMB.LowerRoofWidth = this._inputLowerRoofWidth.Value;
            this._formulaGAMB.UpperRoofWidth = this._inputUpperRoofWidth.Value;
            this._formulaGAMB.Waste = this._inputWaste.Value;
            this._formulaGAMB.Bundle = this._inputBundle.Value;
        }

        /// <summary>
        /// Checks inputs in tab order and stops at the first failure. The last rule rejects an
        /// upper width larger than the lower one, for example upper 6 against lower 4, and returns
        /// focus to the upper width.
        /// </summary>
        protected override bool ValidateXpert()
        {
            if (!base.ValidateName(this._inputName, true))
            {
                return false;
            }
            if (!base.ValidateCalc(this._inputRoofLength, true))
            {
                return false;
            }
            if (!base.ValidateSpinner(this._inputLowerRoofWidth, true))
            {
                return false;
            }
            if (!base.ValidateSpinner(this._inputUpperRoofWidth, true))
            {
                return false;
            }
            if (!base.ValidateCount(this._inputWaste, true))
            {
                return false;
            }
            if (!base.ValidateCount(this._inputBundle, true))
            {
                return false;
            }
            if (this._inputUpperRoofWidth.Value > this._inputLowerRoofWidth.Value)
            {
                BaseFormulaUI.ShowNoticeMessageBox(RS.PROJCALCFORMULA_UI_GAMB_ROOF_WIDTH);
                this._inputUpperRoofWidth.Focus();
                return false;
            }
            return true;
        }

        /// <summary>
        /// The array index is the LineIndex used by the Enter handlers: 0 is roof length, 1 is
        /// lower width and 2 is upper width.
        /// </summary>
        private LineData[] GetLines()
        {
            LineData[] dataArray1 = new LineData[3];
            dataArray1[0] = new LineData(new Point(0x60, 0x41), new Point(240, 0x1c), new Point(0xf1, 0x19), new Point(0xf1, 0x31), new Point(0x5f, 0x36), new Point(0x5f, 0x56));
            dataArray1[1] = new LineData(new Point(0x115, 0x47), new Point(0x121, 100), new Point(0x126, 100), new Point(0x112, 0x6a), new Point(280, 0x44), new Point(0x105, 0x4a));
            dataArray1[2] = new LineData(new Point(0x101, 0x31), new Point(0x113, 0x45), new Point(260, 0x2e), new Point(0xf3, 0x33), new Point(280, 0x44), new Point(0x105, 0x4a));
            return dataArray1;
        }

        private void _input_Leave(object sender, EventArgs e)
        {
            this._statusBar.Text = "";
            // -1 lies outside GetLines' three entries, so it matches none of them.
            this._pictureBox.LineIndex = -1;
        }

        /// <summary>
        /// Bundle, waste and name set only the status text, leaving the -1 index from the last
        /// Leave.
        /// </summary>
        private void _inputBundle_Enter(object sender, EventArgs e)
        {
            this._statusBar.Text = RS.PROJCALCFORMULA_UI_GAMB_BUNDLE;
        }

        /// <summary>
        /// Also wired to the form's own Enter event, so entering the form highlights the lower
        /// width line.
        /// </summary>
        private void _inputLowerRoofWidth_Enter(object sender, EventArgs e)
        {
            this._statusBar.Text = RS.PROJCALCFORMULA_UI_GAMB_WIDTH;
            this._pictureBox.LineIndex = 1;
        }

        private void _inputName_Enter(object sender, EventArgs e)
        {
            this._statusBar.Text = RS.PROJCALCFORMULA_UI_NAME;
        }

        private void _inputRoofLength_Enter(object sender, EventArgs e)
        {
            this._statusBar.Text = RS.PROJCALCFORMULA_UI_GAMB_LENGTH;
            this._pictureBox.LineIndex = 0;
        }

        private void _inputUpperRoofWidth_Enter(object sender, EventArgs e)
        {
            this._statusBar.Text = RS.PROJCALCFORMULA_UI_GAMB_UPPER_WIDTH;
            this._pictureBox.LineIndex = 2;
        }

        private void _inputWaste_Enter(object sender, EventArgs e)
        {
            this._statusBar.Text = RS.PROJCALCFORMULA_UI_GAMB_WASTE;
        }
    }
}
