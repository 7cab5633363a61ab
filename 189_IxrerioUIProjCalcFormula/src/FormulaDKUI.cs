/*
 * Edits a deck board-feet formula. Initialize wraps the storage in a FormulaDK, copies its alias,
 * square feet (with the expression behind it), thickness and waste into four inputs, and narrows
 * their ranges to the formula's limits. Entering an input shows its help text in the status bar;
 * entering thickness also highlights the picture's only line, and one shared Leave handler clears
 * both. ValidateXpert checks the inputs in tab order, and SaveFormulaVars copies the control
 * values back into the same FormulaDK, so Initialize must run first because _formulaDK is set only
 * there.
 */
using System.Drawing;
using System.Windows.Forms;

using ABSym = Core.Sys.ABSymbolTree3Doc;
using Core.Sys;
using Core.UI;
using RS = Ixrerio.Data.Res.RS;
using Ixrerio.Data.ProjCalcFormula;
using Ixrerio.UI.ProjCalcFormulaBase;

namespace Ixrerio.UI.ProjCalcFormula
{
    /// <summary>
    /// User interface class for simple deck calculation that converts square feet
    /// of deck to board feet.
    /// </summary>
    public class FormulaDKUI : BaseFormulaUI
    {
        /// <summary>
        /// Typed view of the base _formula; it stays null until Initialize assigns it.
        /// </summary>
        private Ixrerio.Data.ProjCalcFormula.FormulaDK _formulaDK;
        private System.Windows.Forms.TextBox _inputName;
        private Ixrerio.UI.ProjCalcFormulaBase.CalcPopUp _inputSQFeet;
        private Core.UI.FeetInchesSpinner _inputThick;
        private Ixrerio.UI.ProjCalcFormulaBase.CountSpinner _inputWaste;
        private System.ComponentModel.IContainer components = null;
        private Label label1;
        private Label label2;
        private Label label3;
        private Label label4;

        /// <summary>
        /// Default constructor.
        /// </summary>
        public FormulaDKUI()
            : base()
        {
            // This call is required by the Windows Form Designer.
            InitializeComponent();
            base.ReplaceLanguage();
        }

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.Resources.ResourceManager resources = new System.Resources.ResourceManager (typeof (FormulaDKUI));
            this._inputName = new System.Windows.Forms.TextBox();
            this.label1 = new System.Windows.Forms.Label();
            this.label2 = new System.Windows.Forms.Label();
            this._inputThick = new Core.UI.FeetInchesSpinner();
            this._inputSQFeet = new Ixrerio.UI.ProjCalcFormulaBase.CalcPopUp();
            this.label3 = new System.Windows.Forms.Label();
            this.label4 = new System.Windows.Forms.Label();
            this._inputWaste = new Ixrerio.UI.ProjCalcFormulaBase.CountSpinner(this.components);
            this._upperPanel.SuspendLayout();
            this._lowerPanel.SuspendLayout();
            this.SuspendLayout();
            // 
            // _upperPanel
            // 
            this._upperPanel.Location = new System.Drawing.Point(12, 8);
            this._upperPanel.Name = "_upperPanel";
            // 
            // _lowerPanel
            // 
            this._lowerPanel.Controls.Add(this._inputWaste);
            this._lowerPanel.Controls.Add(this.label4);
            this._lowerPanel.Controls.Add(this.label3);
            this._lowerPanel.Controls.Add(this._inputThick);
            this._lowerPanel.Controls.Add(this._inputSQFeet);
            this._lowerPanel.Controls.Add(this._inputName);
            this._lowerPanel.Controls.Add(this.label2);
            this._lowerPanel.Controls.Add(this.label1);
            this._lowerPanel.Location = new System.Drawing.Point(12, 264);
            this._lowerPanel.Name = "_lowerPanel";
            this._lowerPanel.Size = new System.Drawing.Size(512, 128);
            this._lowerPanel.TabIndex = 0;
            // 
            // _pictureBox
            // 
            this._pictureBox.Image = ((System.Drawing.Image)(resources.GetObject ("_pictureBox.Image")));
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
            this._statusBar.Location = new System.Drawing.Point(12, 400);
            this._statusBar.Name = "_statusBar";
            this._statusBar.TabIndex = 1;
            // 
            // _infoButton
            // 
            this._infoButton.Name = "_infoButton";
            this._infoButton.TabIndex = 3;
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
            // label1
            // 
            this.label1.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.label1.Location = new System.Drawing.Point(170, 10);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(32, 20);
            this.label1.TabIndex = 1;
            this.label1.Text = "Name:";
            this.label1.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // label2
            // 
            this.label2.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.label2.Location = new System.Drawing.Point(138, 37);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(64, 20);
            this.label2.TabIndex = 3;
            this.label2.Text = "Square Feet:";
            this.label2.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // _inputThick
            // 
            this._inputThick.InchesOnly = false;
            this._inputThick.Location = new System.Drawing.Point(205, 64);
            this._inputThick.MaxLength = 10;
            this._inputThick.MaxValue = 8.3333333333333339;
            this._inputThick.MinValue = 0;
            this._inputThick.Name = "_inputThick";
            this._inputThick.ResolveToInchesIfTextIsAmbiguous = false;
            this._inputThick.Size = new System.Drawing.Size(100, 23);
            this._inputThick.TabIndex = 2;
            this._inputThick.Value = 0.25;
            this._inputThick.ZeroAllowed = false;
            this._inputThick.Enter += new System.EventHandler(this._inputThick_Enter);
            this._inputThick.Leave += new System.EventHandler(this._input_Leave);
            // 
            // _inputSQFeet
            // 
            this._inputSQFeet.Expression = "";
            this._inputSQFeet.Location = new System.Drawing.Point(205, 37);
            this._inputSQFeet.MaxValue = System.Double.MaxValue;
            this._inputSQFeet.MinValue = 0;
            this._inputSQFeet.Name = "_inputSQFeet";
            this._inputSQFeet.Size = new System.Drawing.Size(100, 20);
            this._inputSQFeet.TabIndex = 1;
            this._inputSQFeet.ZeroAllowed = false;
            this._inputSQFeet.Enter += new System.EventHandler(this._inputSQFeet_Enter);
            this._inputSQFeet.Leave += new System.EventHandler(this._input_Leave);
            // 
            // label3
            // 
            this.label3.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.label3.Location = new System.Drawing.Point(148, 65);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(54, 20);
            this.label3.TabIndex = 7;
            this.label3.Text = "Thickness:";
            this.label3.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // label4
            // 
            this.label4.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.label4.Location = new System.Drawing.Point(10, 95);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(192, 20);
            this.label4.TabIndex = 8;
            this.label4.Text = "Anticipated waste percentage:";
            this.label4.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // _inputWaste
            // 
            this._inputWaste.Increment = 1;
            this._inputWaste.Location = new System.Drawing.Point(205, 94);
            this._inputWaste.MaxLength = 10;
            this._inputWaste.Name = "_inputWaste";
            this._inputWaste.ShowZero = true;
            this._inputWaste.Size = new System.Drawing.Size(100, 23);
            this._inputWaste.TabIndex = 3;
            this._inputWaste.ZeroAllowed = true;
            this._inputWaste.Enter += new System.EventHandler(this._inputWaste_Enter);
            this._inputWaste.Leave += new System.EventHandler(this._input_Leave);
            // 
            // FormulaDKUI
            // 
            this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
            this.ClientSize = new System.Drawing.Size(536, 447);
            this.Name = "FormulaDKUI";
            this.Text = "Board Feet in a Deck";
            this._upperPanel.ResumeLayout(false);
            this._lowerPanel.ResumeLayout(false);
            this.ResumeLayout(false);

        }

        /// <summary>
        /// Public function that is supposed to be called by outside source to
        /// initialize class.
        /// </summary>
        /// <param name="storage">Storage of user input.</param>
        public void Initialize(ABSym storage)
        {
            this.Initialize(new FormulaDK(storage));
            // Reads back the formula the base overload received; the cast throws
            // InvalidCastException if _formula holds any other type.
            this._formulaDK = (FormulaDK)this._formula;

            this._inputName.Text = this._formulaDK.Alias;
            // The number and its calc expression are set separately, and SaveFormulaVars reads
            // both back, so the typed area and the formula that produced it both round-trip.
            this._inputSQFeet.Text = SysConvert.FeetToString(this._formulaDK.SQFeet);
            this._inputSQFeet.Expression = this._formulaDK.SQFeetCalc;
            this._inputSQFeet.MaxValue = FormulaDK.MAX_SQFT;
            this._inputSQFeet.MinValue = FormulaDK.MIN_SQFT;

            // Overrides the designer settings (feet and inches, 0 to about 8.33) with inches-only
            // entry and the formula's own range; Value is assigned after the new limits are in
            // place.
            this._inputThick.InchesOnly = true;
            this._inputThick.Increment = 1;
            this._inputThick.MaxValue = FormulaDK.MAX_THK;
            this._inputThick.MinValue = FormulaDK.MIN_THK;
            this._inputThick.Value = this._formulaDK.Thick;

            this._inputWaste.Increment = 5;
            this._inputWaste.ZeroAllowed = true;
            // checked makes an out-of-range Waste throw OverflowException rather than wrap; a
            // fractional part is truncated, so 12.7 shows as 12.
            this._inputWaste.Value = checked((int)this._formulaDK.Waste);
            this._inputWaste.MinValue = checked((int)FormulaDK.MIN_WST);
            this._inputWaste.MaxValue = checked((int)FormulaDK.MAX_WST);

            // position statusbar and set form height
            this._statusBar.Top = this._lowerPanel.Bottom + 8;
            // With the designer layout the lower panel starts at y 264 and is 128 tall, so its
            // bottom is 392, the status bar moves to 400, and the form ends 40 px below the bar.
            this.Height = this._statusBar.Bottom + 40;

            this._pictureBox.Lines = GetLines();
            this._pictureBox.Strings = GetStrings();
        }

        /// <summary>
        /// Saves the input to the _formula member for use by the parent form.
        /// </summary>
        protected override void SaveFormulaVars()
        {
            this._formulaDK.Alias = this._inputName.Text;
            // The area is parsed back from the control's text, not from the expression.
            this._formulaDK.SQFeet = SysConvert.StringToFeet(this._inputSQFeet.Text);
            this._formulaDK.SQFeetCalc = this._inputSQFeet.Expression;
            this._formulaDK.Thick = this._inputThick.Value;
            // Waste receives the spinner's whole-number value, so any fraction read in Initialize
            // is lost on save.
            this._formulaDK.Waste = this._inputWaste.Value;
        }

        /// <summary>
        /// Gets the lines to draw on the dk picture.
        /// </summary>
        /// <returns>Array of line data</returns>
        private static LineData[] GetLines()
        {
            // Holds three point pairs: a vertical one at x 348 and two horizontal ones at y 150
            // and 172 spanning x 338 to 352. This entry is index 0, the one _inputThick_Enter
            // highlights.
            return new LineData[]
	        {
			    new LineData(new Point(348, 151), new Point(348, 171),
			    new Point(338, 150), new Point(352, 150),
			    new Point(338, 172), new Point(352, 172))
		  };
        }

        /// <summary>
        /// Gets the strings to draw on the dk picture.
        /// </summary>
        /// <returns>Array of string data</returns>
        private static StringData[] GetStrings()
        {
            // One centered label, taken from the resource text at 8.25 point size, placed in a
            // RectangleF at (68, 112) that is 66 wide and 130 tall.
            return new StringData[]
	        {
			    new StringData(new RectangleF(68, 112, 66, 130),
			    RS.PROJCALCFORMULA_UI_DK_SF_DECK,
			    8.25f,
			    StringAlignment.Center)
		  };
        }

        /// <summary>
        /// Clears the status bar when the user leaves any input.
        /// </summary>
        /// <param name="sender">Not used.</param>
        /// <param name="e">Not used.</param>
        private void _input_Leave(object sender, System.EventArgs e)
        {
            this._statusBar.Text = "";
            // -1 selects none of the picture's lines, undoing the 0 set when thickness is entered.
            this._pictureBox.LineIndex = -1;
        }

        /// <summary>
        /// Displays the appropriate message when the user uses the name input.
        /// </summary>
        /// <param name="sender">Not used.</param>
        /// <param name="e">Not used.</param>
        private void _inputName_Enter(object sender, System.EventArgs e)
        {
            this._statusBar.Text = RS.PROJCALCFORMULA_UI_NAME;
        }

        /// <summary>
        /// Displays the appropriate message when the user uses the sqFeet input.
        /// </summary>
        /// <param name="sender">Not used.</param>
        /// <param name="e">Not used.</param>
        private void _inputSQFeet_Enter(object sender, System.EventArgs e)
        {
            this._statusBar.Text = RS.PROJCALCFORMULA_UI_DK_AREA;
        }

        /// <summary>
        /// Displays the appropriate message when the user uses the thick input.
        /// Also outlines that piece of the picture.
        /// </summary>
        /// <param name="sender">Not used.</param>
        /// <param name="e">Not used.</param>
        private void _inputThick_Enter(object sender, System.EventArgs e)
        {
            this._statusBar.Text = RS.PROJCALCFORMULA_UI_DK_THICK;
            this._pictureBox.LineIndex = 0;
        }

        /// <summary>
        /// Displays the appropriate message when the user uses the waste input.
        /// </summary>
        /// <param name="sender">Not used.</param>
        /// <param name="e">Not used.</param>
        private void _inputWaste_Enter(object sender, System.EventArgs e)
        {
            this._statusBar.Text = RS.PROJCALCFORMULA_UI_DK_WASTE;
        }

        /// <summary>
        /// Validates the xpert mode input.
        /// </summary>
        /// <returns>True if valid.</returns>
        protected override bool ValidateXpert()
        {
            // Each check gets true and the first failure returns at once, so later inputs go
            // unchecked until earlier ones pass.
            if (!this.ValidateName(this._inputName, true))
            {
                return false;
            }

            if (!this.ValidateCalc(this._inputSQFeet, true))
            {
                return false;
            }

            if (!this.ValidateSpinner(this._inputThick, true))
            {
                return false;
            }

            if (!this.ValidateCount(this._inputWaste, true))
            {
                return false;
            }

            return true;
        }
    }
}
