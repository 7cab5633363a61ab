/*
 * Edits a tray or coffer ceiling formula. Initialize wraps the given storage in a FormulaTRAY,
 * keeps it in _formulaTRAY, and copies its values into two calculator pop-ups (length and width,
 * each with text and expression) and five feet-inches spinners. ValidateXpert checks each field
 * and then the size rules between them; on the first failure it shows a notice, corrects the
 * fields and returns false. SaveFormulaVars writes the controls back into _formulaTRAY, and the
 * Enter/Leave handlers put a hint in the status bar and highlight one of the picture's lines.
 * Initialize must run before any other method here, because only it assigns _formulaTRAY.
 */
using System;
using Ixrerio.Data;
using Ixrerio.Data.ProjCalcFormula;
using Ixrerio.Data.Res;
using Ixrerio.UI.ProjCalcFormulaBase;

using System.Windows.Forms;

using Core.UI;

namespace Ixrerio.UI.ProjCalcFormula
{
    /// <summary>
    /// Summary description for FormulaTRAY.
    /// </summary>
    public partial class FormulaTRAYUI : BaseFormulaUI
    {
        /// <summary>
        /// ReplaceLanguage is called after InitializeComponent, so the controls it works on already
        /// exist.
        /// </summary>
        public FormulaTRAYUI()
        {
            //
            // Required for Windows Form Designer support
            //
            InitializeComponent();
            base.ReplaceLanguage();
        }

        /// <summary>
        /// The base call stores the new FormulaTRAY as _formula, and the cast below reads it back.
        /// Called before this, SaveFormulaVars and ValidateXpert would hit a null _formulaTRAY.
        /// </summary>
        public void Initialize(Core.Sys.ABSymbolTree3Doc storage)
        {
            base.Initialize(new Ixrerio.Data.ProjCalcFormula.FormulaTRAY(storage));

            this._formulaTRAY = (Ixrerio.Data.ProjCalcFormula.FormulaTRAY)this._formula;

            this._inputName.Text = this._formulaTRAY.Alias;

            // The text holds the evaluated length in feet, and Expression holds the calculation
            // behind it. SaveFormulaVars stores both, so the expression survives a reopen.
            this._inputLength.Text = Core.Sys.SysConvert.FeetToString(this._formulaTRAY.Length);
            this._inputLength.Expression = this._formulaTRAY.LengthCalc;
            // These bounds replace the designer values of 0 to double.MaxValue.
            this._inputLength.MaxValue = Ixrerio.Data.ProjCalcFormula.FormulaTRAY.MAX_LEN;
            this._inputLength.MinValue = Ixrerio.Data.ProjCalcFormula.FormulaTRAY.MIN_LEN;

            this._inputWidth.Text = Core.Sys.SysConvert.FeetToString(this._formulaTRAY.Width);
            this._inputWidth.Expression = this._formulaTRAY.WidthCalc;
            this._inputWidth.MaxValue = Ixrerio.Data.ProjCalcFormula.FormulaTRAY.MAX_LEN;
            this._inputWidth.MinValue = Ixrerio.Data.ProjCalcFormula.FormulaTRAY.MIN_LEN;

            // The step, the limits and then the stored value are set for each spinner, so the
            // value is assigned once its FormulaTRAY limits are in place.
            this._inputRecessedLength.Increment = 6;
            this._inputRecessedLength.MaxValue = Ixrerio.Data.ProjCalcFormula.FormulaTRAY.MAX_LEN;
            this._inputRecessedLength.MinValue = Ixrerio.Data.ProjCalcFormula.FormulaTRAY.MIN_LEN;
            this._inputRecessedLength.Value = this._formulaTRAY.RecessedLength;

            this._inputRecessedWidth.Increment = 6;
            this._inputRecessedWidth.MaxValue = Ixrerio.Data.ProjCalcFormula.FormulaTRAY.MAX_LEN;
            this._inputRecessedWidth.MinValue = Ixrerio.Data.ProjCalcFormula.FormulaTRAY.MIN_LEN;
            this._inputRecessedWidth.Value = this._formulaTRAY.RecessedWidth;

            this._inputRecessedHeight.Increment = 6;
            // Only the height spinner uses the MIN_HI/MAX_HI limits; the other four use the length
            // limits.
            this._inputRecessedHeight.MaxValue = Ixrerio.Data.ProjCalcFormula.FormulaTRAY.MAX_HI;
            this._inputRecessedHeight.MinValue = Ixrerio.Data.ProjCalcFormula.FormulaTRAY.MIN_HI;
            this._inputRecessedHeight.Value = this._formulaTRAY.RecessedHeight;

            this._inputCeilingLength.Increment = 6;
            this._inputCeilingLength.MaxValue = Ixrerio.Data.ProjCalcFormula.FormulaTRAY.MAX_LEN;
            this._inputCeilingLength.MinValue = Ixrerio.Data.ProjCalcFormula.FormulaTRAY.MIN_LEN;
            this._inputCeilingLength.Value = this._formulaTRAY.CeilingLength;

            this._inputCeilingWidth.Increment = 6;
            this._inputCeilingWidth.MaxValue = Ixrerio.Data.ProjCalcFormula.FormulaTRAY.MAX_LEN;
            this._inputCeilingWidth.MinValue = Ixrerio.Data.ProjCalcFormula.FormulaTRAY.MIN_LEN;
            this._inputCeilingWidth.Value = this._formulaTRAY.CeilingWidth;

            // The status bar goes 8 pixels under the lower panel and the form ends 40 pixels past
            // it. With the designer layout the panel bottom is 264 + 256 = 520, so the bar top is
            // 528.
            this._statusBar.Top = this._lowerPanel.Bottom + 8;
            this.Height = this._statusBar.Bottom + 40;

            // The order of the array matters: each Enter handler picks a line by its index in it.
            this._pictureBox.Lines = GetLines();
        }

        #region BaseFormulaUI Overrides ...............................................................

        /// <summary>
        /// The two pop-ups are parsed from their text back into feet, while the spinners give their
        /// Value directly.
        /// </summary>
        protected override void SaveFormulaVars()
        {
            this._formulaTRAY.Alias = this._inputName.Text;
            this._formulaTRAY.Length = Core.Sys.SysConvert.StringToFeet(this._inputLength.Text);
            this._formulaTRAY.LengthCalc = this._inputLength.Expression;
            this._formulaTRAY.Width = Core.Sys.SysConvert.StringToFeet(this._inputWidth.Text);
            this._formulaTRAY.WidthCalc = this._inputWidth.Expression;
            this._formulaTRAY.RecessedLength = this._inputRecessedLength.Value;
            this._formulaTRAY.RecessedWidth = this._inputRecessedWidth.Value;
            this._formulaTRAY.RecessedHeight = this._inputRecessedHeight.Value;
            this._formulaTRAY.CeilingLength = this._inputCeilingLength.Value;
            this._formulaTRAY.CeilingWidth = this._inputCeilingWidth.Value;
        }

        /// <summary>
        /// Every field is first checked on its own; only when all pass are the pairs compared. The
        /// checks run in a fixed order, and only the first failure is reported and corrected.
        /// </summary>
        protected override bool ValidateXpert()
        {
            if (!ValidateCalc(this._inputLength, true)) return (false);
            if (!ValidateCalc(this._inputWidth, true)) return (false);
            if (!ValidateSpinner(this._inputRecessedLength, true)) return (false);
            if (!ValidateSpinner(this._inputRecessedWidth, true)) return (false);
            if (!ValidateSpinner(this._inputRecessedHeight, true)) return (false);
            if (!ValidateSpinner(this._inputCeilingLength, true)) return (false);
            if (!ValidateSpinner(this._inputCeilingWidth, true)) return (false);

            // Width must not exceed length. For example, length 10 and width 12 are swapped to 12
            // and 10, and false is returned so the user sees the swap.
            if (Core.Sys.SysConvert.StringToFeet(this._inputWidth.Text) > Core.Sys.SysConvert.StringToFeet(this._inputLength.Text))
            {
                ShowNoticeMessageBox(RS.PROJCALCFORMULA_UI_TRAY_DIM_ERROR);
                string text = this._inputWidth.Text;
                this._inputWidth.Text = this._inputLength.Text;
                this._inputLength.Text = text;
                return (false);
            }

            // The same rule and swap apply to the recessed pair, compared through the spinners'
            // text.
            if (Core.Sys.SysConvert.StringToFeet(this._inputRecessedWidth.Text) > Core.Sys.SysConvert.StringToFeet(this._inputRecessedLength.Text))
            {
                ShowNoticeMessageBox(RS.PROJCALCFORMULA_UI_TRAY_REC_DIM_ERROR);
                string text = this._inputRecessedWidth.Text;
                this._inputRecessedWidth.Text = this._inputRecessedLength.Text;
                this._inputRecessedLength.Text = text;
                return (false);
            }

            // The same rule and swap apply to the ceiling spinner pair.
            if (Core.Sys.SysConvert.StringToFeet(this._inputCeilingWidth.Text) > Core.Sys.SysConvert.StringToFeet(this._inputCeilingLength.Text))
            {
                ShowNoticeMessageBox(RS.PROJCALCFORMULA_UI_TRAY_C_DIM_ERROR);
                string text = this._inputCeilingWidth.Text;
                this._inputCeilingWidth.Text = this._inputCeilingLength.Text;
                this._inputCeilingLength.Text = text;
                return (false);
            }

            // The recessed length may not exceed the length in the first pop-up. It is clamped
            // down to that length.
            if (this._inputRecessedLength.Value > Core.Sys.SysConvert.StringToFeet(this._inputLength.Text))
            {
                ShowNoticeMessageBox(RS.PROJCALCFORMULA_UI_TRAY_LENGTH_ERROR);
                this._inputRecessedLength.Value = Core.Sys.SysConvert.StringToFeet(this._inputLength.Text);
                return (false);
            }

            // The recessed width is clamped to the width in the second pop-up in the same way.
            if (this._inputRecessedWidth.Value > Core.Sys.SysConvert.StringToFeet(this._inputWidth.Text))
            {
                ShowNoticeMessageBox(RS.PROJCALCFORMULA_UI_TRAY_WIDTH_ERROR);
                this._inputRecessedWidth.Value = Core.Sys.SysConvert.StringToFeet(this._inputWidth.Text);
                return (false);
            }

            // The ceiling spinner length may not exceed the recessed length. For example, 9
            // against 8 becomes 8.
            if (this._inputCeilingLength.Value > this._inputRecessedLength.Value)
            {
                ShowNoticeMessageBox(RS.PROJCALCFORMULA_UI_TRAY_TOPLENGTH_ERROR);
                this._inputCeilingLength.Value = this._inputRecessedLength.Value;
                return (false);
            }

            // The ceiling spinner width is clamped to the recessed width.
            if (this._inputCeilingWidth.Value > this._inputRecessedWidth.Value)
            {
                ShowNoticeMessageBox(RS.PROJCALCFORMULA_UI_TRAY_TOPWIDTH_ERROR);
                this._inputCeilingWidth.Value = this._inputRecessedWidth.Value;
                return (false);
            }


            // Reached only when every field check and size rule has passed.
            return (true);
        }

        #endregion

        #region Support ...............................................................................

        /// <summary>
        /// Six lines in picture coordinates. Index 0 is length, 1 width, 2 recessed length, 3
        /// recessed width, 4 ceiling length and 5 ceiling width; the height spinner has none.
        /// </summary>
        private LineData[] GetLines()
        {
            LineData[] lines = new LineData[6];
            lines[0] = new LineData(new System.Drawing.Point(57, 124), new System.Drawing.Point(198, 195));
            lines[1] = new LineData(new System.Drawing.Point(200, 195), new System.Drawing.Point(341, 125));
            lines[2] = new LineData(new System.Drawing.Point(105, 52), new System.Drawing.Point(199, 5), new System.Drawing.Point(200, 1), new System.Drawing.Point(200, 48), new System.Drawing.Point(104, 48), new System.Drawing.Point(104, 106));
            lines[3] = new LineData(new System.Drawing.Point(201, 4), new System.Drawing.Point(294, 51), new System.Drawing.Point(200, 1), new System.Drawing.Point(200, 48), new System.Drawing.Point(295, 46), new System.Drawing.Point(295, 105));
            lines[4] = new LineData(new System.Drawing.Point(111, 67), new System.Drawing.Point(199, 23), new System.Drawing.Point(200, 18), new System.Drawing.Point(200, 48), new System.Drawing.Point(110, 62), new System.Drawing.Point(110, 93));
            lines[5] = new LineData(new System.Drawing.Point(201, 23), new System.Drawing.Point(287, 66), new System.Drawing.Point(200, 18), new System.Drawing.Point(200, 48), new System.Drawing.Point(288, 61), new System.Drawing.Point(288, 94));
            return (lines);
        }

        #endregion

        #region Event Handling ........................................................................

        /// <summary>
        /// Shared Leave handler. LineIndex -1 highlights no line, so the picture stays plain until
        /// another field is entered.
        /// </summary>
        private void _input_Leave(object sender, System.EventArgs e)
        {
            this._statusBar.Text = "";
            this._pictureBox.LineIndex = -1;
        }

        private void _inputName_Enter(object sender, System.EventArgs e)
        {
            this._statusBar.Text = RS.PROJCALCFORMULA_UI_NAME;
        }

        private void _inputLength_Enter(object sender, System.EventArgs e)
        {
            this._statusBar.Text = RS.PROJCALCFORMULA_UI_TRAY_LENGTH;
            this._pictureBox.LineIndex = 0;
        }

        private void _inputWidth_Enter(object sender, System.EventArgs e)
        {
            this._statusBar.Text = RS.PROJCALCFORMULA_UI_TRAY_WIDTH;
            this._pictureBox.LineIndex = 1;
        }

        private void _inputRecessedLength_Enter(object sender, System.EventArgs e)
        {
            this._statusBar.Text = RS.PROJCALCFORMULA_UI_TRAY_REC_LENGTH;
            this._pictureBox.LineIndex = 2;
        }

        private void _inputRecessedWidth_Enter(object sender, System.EventArgs e)
        {
            this._statusBar.Text = RS.PROJCALCFORMULA_UI_TRAY_REC_WIDTH;
            this._pictureBox.LineIndex = 3;
        }

        /// <summary>
        /// No LineIndex is set here, so the picture keeps whatever the last Leave left, normally
        /// -1.
        /// </summary>
        private void _inputRecessedHeight_Enter(object sender, System.EventArgs e)
        {
            this._statusBar.Text = RS.PROJCALCFORMULA_UI_TRAY_REC_HEIGHT;
        }

        private void _inputCeilingLength_Enter(object sender, System.EventArgs e)
        {
            this._statusBar.Text = RS.PROJCALCFORMULA_UI_TRAY_C_LENGTH;
            this._pictureBox.LineIndex = 4;
        }

        private void _inputCeilingWidth_Enter(object sender, System.EventArgs e)
        {
            this._statusBar.Text = RS.PROJCALCFORMULA_UI_TRAY_C_WIDTH;
            this._pictureBox.LineIndex = 5;
        }

        /// <summary>
        /// Clears the hint, clamps the recessed length to the length, then copies it into the
        /// ceiling spinner length.
        /// </summary>
        private void _inputRecessedLength_Leave(object sender, System.EventArgs e)
        {
            this._input_Leave(null, null);
            // If parsing the length text throws, the exception is swallowed and no clamp is made,
            // but the copy below still runs.
            try
            {
                if (this._inputRecessedLength.Value > Core.Sys.SysConvert.StringToFeet(this._inputLength.Text))
                {
                    ShowNoticeMessageBox(RS.PROJCALCFORMULA_UI_TRAY_LENGTH_ERROR);
                    this._inputRecessedLength.Value = Core.Sys.SysConvert.StringToFeet(this._inputLength.Text);
                }
            }
            catch { }

            // This overwrites any ceiling length the user typed before. For example, recessed 8
            // leaves the ceiling length at 8.
            this._inputCeilingLength.Value = this._inputRecessedLength.Value;
        }

        /// <summary>
        /// Works like the recessed length handler: clear, clamp to the width, then copy into the
        /// ceiling spinner width.
        /// </summary>
        private void _inputRecessedWidth_Leave(object sender, System.EventArgs e)
        {
            this._input_Leave(null, null);
            try
            {
                if (this._inputRecessedWidth.Value > Core.Sys.SysConvert.StringToFeet(this._inputWidth.Text))
                {
                    ShowNoticeMessageBox(RS.PROJCALCFORMULA_UI_TRAY_WIDTH_ERROR);
                    this._inputRecessedWidth.Value = Core.Sys.SysConvert.StringToFeet(this._inputWidth.Text);
                }
            }
            catch { }

            // Any earlier ceiling width is replaced by the recessed width, clamped or not.
            this._inputCeilingWidth.Value = this._inputRecessedWidth.Value;
        }

        #endregion
    }
}
