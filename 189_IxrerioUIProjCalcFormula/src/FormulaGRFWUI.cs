/*
 * Edits a gable-roof formula made of a main roof and up to two tie-in roofs, each tie-in roof
 * having a length, width and rafter length. Initialize wraps the storage in a FormulaGRFW and
 * hands it to the base. It then turns the roof 2 and roof 3 rows on or off from the stored
 * lengths, loads every field with its value and limits, and hooks Paint. While the user edits, the
 * Leave handlers of the two tie-in length fields enable, disable, show or hide the dependent rows
 * and move _panel4; each Paint then resizes the lower panel, status bar and form to match.
 * ValidateXpert checks the fields in screen order, and SaveFormulaVars copies every field back
 * into the formula. Enter handlers put a hint in the status bar and pick which picture line to
 * highlight.
 */
namespace Ixrerio.UI.ProjCalcFormula
{
    #region Using Directives

    using System;
    using System.Drawing;
    using System.Windows.Forms;

    using Ixrerio.Data.ProjCalcFormula;
    using Ixrerio.Data.Res;

    using Core.UI;
    using Core.UI.Extended;

    #endregion

    /// <summary>
    /// User defined waste gable roof UI.
    /// </summary>
    public partial class FormulaGRFWUI : BaseFormulaUI
    {
        #region Variables

        // Two roof control.
        private bool                w_roof2Exists;

        // Three roof control.
        private bool                w_roof3Exists;

        /// <summary>
        /// Typed view of the base's _formula, set in Initialize; it stays null until then, so
        /// Initialize has to run before any save or validation touches it.
        /// </summary>
        private FormulaGRFW         w_formulaGRFW;

        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.Label label5;
        private System.Windows.Forms.TextBox _inputName;
        private System.Windows.Forms.Label label7;
        private System.Windows.Forms.Label label8;
        /// <summary>
        /// CalcPopUp fields carry two values, a feet string in Text and a formula in Expression;
        /// Initialize and SaveFormulaVars move both.
        /// </summary>
        private Ixrerio.UI.ProjCalcFormulaBase.CalcPopUp _inputRoof1Length;
        private Ixrerio.UI.ProjCalcFormulaBase.CalcPopUp _inputRoof2Length;
        private Ixrerio.UI.ProjCalcFormulaBase.CalcPopUp _inputRoof2Width;
        private Ixrerio.UI.ProjCalcFormulaBase.CalcPopUp _inputRoof3Length;
        private System.Windows.Forms.Label label9;
        private System.Windows.Forms.Label label10;
        private System.Windows.Forms.Label label11;
        private System.Windows.Forms.Label label12;
        private System.Windows.Forms.Panel _panel3;
        private System.Windows.Forms.Panel _panel4;
        private Ixrerio.UI.ProjCalcFormulaBase.CountSpinner _inputBundle;
        /// <summary>
        /// FeetInchesSpinner fields are read and written through Value, not through Text.
        /// </summary>
        private Core.UI.FeetInchesSpinner _inputRoof2RafterLength;
        private Ixrerio.UI.ProjCalcFormulaBase.CountSpinner _inputWaste;
        private Core.UI.FeetInchesSpinner _inputRoof3RafterLength;
        private System.Windows.Forms.Label label17;
        private Ixrerio.UI.ProjCalcFormulaBase.CalcPopUp _inputRoof3Width;
        private System.Windows.Forms.Label label3;
        private Core.UI.FeetInchesSpinner _inputRafter1Length;
        private System.Windows.Forms.Label label6;
        private Core.UI.FeetInchesSpinner _inputRafter2Length;
        private System.Windows.Forms.Label label4;
        private System.Windows.Forms.Label label14;
        private System.Windows.Forms.Label label15;
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.Container components = null;

        #endregion

        #region Constructors

        /// <summary>
        /// Constructor.
        /// </summary>
        public FormulaGRFWUI()
            : base()
        {
            // Builds the controls and their event wiring; no formula is attached until Initialize
            // is called.
            InitializeComponent();
            ReplaceLanguage();
        }

        #endregion

        #region Initialize

        /// <summary>
        /// Initialize Us.
        /// </summary>
        public void Initialize(Core.Sys.ABSymbolTree3Doc storage)
        {
            // Initialize.
            base.Initialize(new FormulaGRFW(storage));
            // The cast holds because a FormulaGRFW was just handed to base.Initialize, which the
            // code expects to expose it as _formula.
            w_formulaGRFW = (FormulaGRFW) _formula;

            // Set up Roof2?
            if (w_formulaGRFW.Roof2Length != 0)
            {
                // A nonzero stored Roof2Length marks the first tie-in roof as present; roof 3 is
                // looked at only inside this branch, so it can never be enabled without roof 2.
                EnableRoof2();

                // Set up Roof3?
                if (w_formulaGRFW.Roof3Length != 0)
                {
                    EnableRoof3();
                }
                else
                {
                    DisableRoof3();
                }
            }
            else
            {
                // No roof 2: its width and rafter fields are disabled, and KillRoof3 hides _panel3
                // and pulls _panel4 up into its place.
                DisableRoof2();
                KillRoof3();
            }

            // Populate variables.
            _inputName.Text                     = w_formulaGRFW.Alias;

            // FeetToString formats the stored number for the text box; SaveFormulaVars reverses it
            // with StringToFeet.
            _inputRoof1Length.Text              = (Core.Sys.SysConvert.FeetToString(w_formulaGRFW.Roof1Length));
            _inputRoof1Length.Expression        = w_formulaGRFW.Roof1LengthCalc;
            _inputRoof1Length.MaxValue          = FormulaGRFW.MAX_ROOF_LEN;
            _inputRoof1Length.MinValue          = FormulaGRFW.MIN_ROOF_LEN;

            // Rafter spinners step by 6 per click and are clamped to the formula's rafter range.
            _inputRafter1Length.Increment = 6;
            _inputRafter1Length.MaxValue        = FormulaGRFW.MAX_RAFTER_LEN;
            _inputRafter1Length.MinValue        = FormulaGRFW.MIN_RAFTER_LEN;
            _inputRafter1Length.Value           = w_formulaGRFW.Rafter1Length;

            _inputRafter2Length.Increment = 6;
            _inputRafter2Length.MaxValue        = FormulaGRFW.MAX_RAFTER_LEN;
            _inputRafter2Length.MinValue        = FormulaGRFW.MIN_RAFTER_LEN;
            _inputRafter2Length.Value           = w_formulaGRFW.Rafter2Length;

            // Overrides the designer's ZeroAllowed = false, because zero is how the user removes
            // the tie-in roof; the Leave handler reacts to it.
            _inputRoof2Length.ZeroAllowed       = true;
            _inputRoof2Length.Text              = (Core.Sys.SysConvert.FeetToString(w_formulaGRFW.Roof2Length));
            _inputRoof2Length.Expression        = w_formulaGRFW.Roof2LengthCalc;
            _inputRoof2Length.MaxValue          = FormulaGRFW.MAX_ROOF_LEN;
            _inputRoof2Length.MinValue          = FormulaGRFW.MIN_ROOF_LEN;

            // Width text is loaded even when the roof 2 row is disabled, so the field shows
            // whatever value the formula holds.
            _inputRoof2Width.Text               = (Core.Sys.SysConvert.FeetToString(w_formulaGRFW.Roof2Width));
            _inputRoof2Width.Expression         = w_formulaGRFW.Roof2WidthCalc;
            _inputRoof2Width.MaxValue           = FormulaGRFW.MAX_ROOF_WID;
            _inputRoof2Width.MinValue           = FormulaGRFW.MIN_ROOF_WID;

            _inputRoof2RafterLength.Increment = 6;
            _inputRoof2RafterLength.MaxValue    = FormulaGRFW.MAX_RAFTER_LEN;
            _inputRoof2RafterLength.MinValue    = FormulaGRFW.MIN_RAFTER_LEN;
            _inputRoof2RafterLength.Value       = w_formulaGRFW.Roof2RafterLength;

            // Same zero rule as roof 2: a zero roof 3 length switches the second tie-in roof off.
            _inputRoof3Length.ZeroAllowed       = true;
            _inputRoof3Length.Text              = (Core.Sys.SysConvert.FeetToString(w_formulaGRFW.Roof3Length));
            _inputRoof3Length.Expression        = w_formulaGRFW.Roof3LengthCalc;
            _inputRoof3Length.MaxValue          = FormulaGRFW.MAX_ROOF_LEN;
            _inputRoof3Length.MinValue          = FormulaGRFW.MIN_ROOF_LEN;

            _inputRoof3Width.Text               = (Core.Sys.SysConvert.FeetToString(w_formulaGRFW.Roof3Width));
            _inputRoof3Width.Expression         = w_formulaGRFW.Roof3WidthCalc;
            _inputRoof3Width.MaxValue           = FormulaGRFW.MAX_ROOF_WID;
            _inputRoof3Width.MinValue           = FormulaGRFW.MIN_ROOF_WID;

            _inputRoof3RafterLength.Increment = 6;
            _inputRoof3RafterLength.MaxValue    = FormulaGRFW.MAX_RAFTER_LEN;
            _inputRoof3RafterLength.MinValue    = FormulaGRFW.MIN_RAFTER_LEN;
            _inputRoof3RafterLength.Value       = w_formulaGRFW.Roof3RafterLength;

            // CountSpinner works in integers, so the stored bundle count is truncated on load.
            _inputBundle.Value                  = (int) w_formulaGRFW.Bundle;
            _inputBundle.MinValue               = (int) FormulaGRFW.MIN_BUN;
            _inputBundle.MaxValue               = (int) FormulaGRFW.MAX_BUN;

            // Waste, unlike the designer setting, may be zero; it steps by 5 between MIN_WST and
            // MAX_WST.
            _inputWaste.ZeroAllowed = true;
            _inputWaste.Increment = 5;
            _inputWaste.MinValue = (int) FormulaGRFW.MIN_WST;
            _inputWaste.MaxValue = (int) FormulaGRFW.MAX_WST;
            _inputWaste.Value = (int) w_formulaGRFW.Waste;

            _inputRoof3RafterLength.BringToFront();

            // Hook this one special.
            this.Paint += new PaintEventHandler(FormulaGRFWUI_Paint);

            // Refresh repaints, which runs FormulaGRFWUI_Paint hooked just above and sizes the
            // form to where _panel4 now sits.
            Refresh();
            // Six lines, indexed 0 to 5, which the Enter handlers select through LineIndex.
            _pictureBox.Lines = GetLines();
        }

        #endregion

        #region Save

        /// <summary>
        /// Save the UI values back to the formula object.
        /// </summary>
        protected override void SaveFormulaVars()
        {
            // Every field is copied back, enabled or not; after a roof has been switched off, its
            // width and rafter were zeroed by DisableRoof2 or DisableRoof3, so zeros are stored
            // for it.
            w_formulaGRFW.Alias             = _inputName.Text;
            // StringToFeet parses the text the CalcPopUp holds; the Expression is saved separately
            // on the next line.
            w_formulaGRFW.Roof1Length       = Core.Sys.SysConvert.StringToFeet(_inputRoof1Length.Text);
            w_formulaGRFW.Roof1LengthCalc   = _inputRoof1Length.Expression;
            w_formulaGRFW.Rafter1Length     = _inputRafter1Length.Value;
            w_formulaGRFW.Rafter2Length     = _inputRafter2Length.Value;
            w_formulaGRFW.Roof2Length       = Core.Sys.SysConvert.StringToFeet(_inputRoof2Length.Text);
            w_formulaGRFW.Roof2LengthCalc   = _inputRoof2Length.Expression;
            w_formulaGRFW.Roof2Width        = Core.Sys.SysConvert.StringToFeet(_inputRoof2Width.Text);
            w_formulaGRFW.Roof2WidthCalc    = _inputRoof2Width.Expression;
            w_formulaGRFW.Roof2RafterLength = _inputRoof2RafterLength.Value;
            w_formulaGRFW.Roof3Length       = Core.Sys.SysConvert.StringToFeet(_inputRoof3Length.Text);
            w_formulaGRFW.Roof3LengthCalc   = _inputRoof3Length.Expression;
            w_formulaGRFW.Roof3Width        = Core.Sys.SysConvert.StringToFeet(_inputRoof3Width.Text);
            w_formulaGRFW.Roof3WidthCalc    = _inputRoof3Width.Expression;
            w_formulaGRFW.Roof3RafterLength = _inputRoof3RafterLength.Value;
            // Bundle and Waste come from integer spinners.
            w_formulaGRFW.Bundle            = _inputBundle.Value;
            w_formulaGRFW.Waste             = _inputWaste.Value;
        }

        #endregion

        #region Validate

        /// <summary>
        /// Validate Xpert stuff.
        /// </summary>
        protected override bool ValidateXpert()
        {
            // Check name.
            if ( !(ValidateName(_inputName, true)) )
                return false;

            // Check roof 1.
            if ( !(ValidateCalc(_inputRoof1Length, true)) )
                return false;

            // Check rafter 1.
            if ( !(ValidateSpinner(_inputRafter1Length, true)) )
                return false;

            // Check rafter 2.
            if ( !(ValidateSpinner(_inputRafter2Length, true)) )
                return false;

            // Roof 2 exists?
            if ( w_roof2Exists )
            {
                // Check roof 2 length.
                if ( !(ValidateCalc(_inputRoof2Length, true)) )
                    return false;

                // Check roof 2 width.
                if ( !(ValidateCalc(_inputRoof2Width, true)) )
                    return false;

                // Check roof 2 rafter length.
                if ( !(ValidateSpinner(_inputRoof2RafterLength, true)) )
                    return false;

                // Check roof 2 lines up.
                if ( Core.Sys.SysConvert.StringToFeet(_inputRoof2Width.Text)
                     >
                     Core.Sys.SysConvert.StringToFeet(_inputRoof1Length.Text) )
                {
                    // Rejects a tie-in roof wider than the main roof's length, for example roof 1
                    // length 40 with roof 2 width 45, and returns focus to the width field.
                    ShowNoticeMessageBox(RS.PROJCALCFORMULA_UI_GRFW_ROOF2_ERROR);
                    _inputRoof2Width.Focus();
                    return false;
                }
            }

            // Roof 3 exists?
            if ( w_roof3Exists )
            {
                // Check roof 3 length.
                if ( !(ValidateCalc(_inputRoof3Length, true)) )
                    return false;

                // Check roof 3 width.
                if ( !(ValidateCalc(_inputRoof3Width, true)) )
                    return false;

                // Check roof 3 rafter length.
                if ( !(ValidateSpinner(_inputRoof3RafterLength, true)) )
                    return false;

                // Check roof 3 lines up.
                if ( Core.Sys.SysConvert.StringToFeet(_inputRoof3Width.Text)
                     >
                     Core.Sys.SysConvert.StringToFeet(_inputRoof1Length.Text) )
                {
                    // Roof 3's width is measured against the main roof's length as well, not
                    // against roof 2.
                    ShowNoticeMessageBox(RS.PROJCALCFORMULA_UI_GRFW_ROOF3_ERROR);
                    _inputRoof3Width.Focus();
                    return false;
                }
            }

            // Check bundle.
            if ( !(ValidateCount(_inputBundle, true)) )
                return false;

            // Check waste.
            if ( !(ValidateCount(_inputWaste, true)) )
                return false;

            // Reached only when every check above passed; any failure returned false at its own
            // step.
            return true;
        }

        #endregion

        #region Helpers

        /// <summary>
        /// Get lines for this form.
        /// </summary>
        private LineData[] GetLines()
        {
            // Entry i matches the LineIndex set by the Enter handlers: 0 roof 1 length, 1 and 2
            // the rafters, 3 to 5 the tie-in length, width and rafter length, shared by roof 2 and
            // roof 3.
            LineData[] lines = new LineData[6];

            lines[0] = new LineData(new Point(98, 35), new Point(216, 24),
                                    new Point(217, 20), new Point(217, 34),
                                    new Point(97, 31), new Point(97, 45));
            lines[1] = new LineData(new Point(44, 81), new Point(96, 35),
                                    new Point(43, 77), new Point(43, 91),
                                    new Point(97, 31), new Point(97, 45));
            lines[2] = new LineData(new Point(218, 24), new Point(292, 61),
                                    new Point(217, 20), new Point(217, 34),
                                    new Point(293, 58), new Point(293, 74));
            lines[3] = new LineData(new Point(219, 117), new Point(284, 139),
                                    new Point(218, 103), new Point(218, 121),
                                    new Point(285, 132), new Point(285, 146));
            lines[4] = new LineData(new Point(286, 139), new Point(346, 109),
                                    new Point(347, 105), new Point(347, 116),
                                    new Point(285, 132), new Point(285, 146));
            lines[5] = new LineData(new Point(346, 85), new Point(310, 71),
                                    new Point(347, 82), new Point(347, 94),
                                    new Point(309, 68), new Point(309, 80));

            // A new array is built on every call; Initialize calls this once.
            return lines;
        }

        #endregion

        #region Leave Events

        /// <summary>
        /// Generic leave.
        /// </summary>
        private void _input_Leave(object sender, EventArgs e)
        {
            // Clears the hint and sets LineIndex to -1, an index outside the six lines GetLines
            // supplies.
            _statusBar.Text = "";
            _pictureBox.LineIndex = -1;
        }

        /// <summary>
        /// Roof 2 Length leave.
        /// </summary>
        private void _inputRoof2Length_Leave(object sender, EventArgs e)
        {
            // Runs the generic leave first; it ignores its arguments, so passing nulls is enough.
            _input_Leave(null, null);

            // Alter the UI.
            if ( Core.Sys.SysConvert.StringToFeet(_inputRoof2Length.Text) == 0 )
            {
                // Zero length removes roof 2: roof 3 is hidden first, then roof 2's fields are
                // disabled, and focus jumps past all roof rows to the bundle spinner.
                KillRoof3();
                DisableRoof2();
                _inputBundle.Focus();
                this.Refresh();
            }
            else
            {
                // Roof 3's panel is rebuilt only when roof 3 is not already enabled, so an active
                // roof 3 keeps its values; MakeRoof3 leaves w_roof3Exists false until a nonzero
                // roof 3 length is entered.
                if ( !(w_roof3Exists) )
                    MakeRoof3();
               
                // Enabling moves focus to the roof 2 width, the next field to fill in.
                EnableRoof2();
                this.Refresh();
            }
        }

        /// <summary>
        /// Roof 3 Length leave.
        /// </summary>
        private void _inputRoof3Length_Leave(object sender, EventArgs e)
        {
            // Works like the roof 2 handler one level down, but never hides _panel3; a zero length
            // only disables the roof 3 width and rafter.
            _input_Leave(null, null);

            // Alter the UI.
            if ( Core.Sys.SysConvert.StringToFeet(_inputRoof3Length.Text) == 0 )
            {
                // DisableRoof3 zeroes roof 3 width and rafter before focus leaves for the bundle
                // spinner.
                DisableRoof3();
                _inputBundle.Focus();
                this.Refresh();
            }
            else
            {
                EnableRoof3();
                this.Refresh();
            }
        }

        #endregion

        #region User Interaction

        /// <summary>
        /// Disable roof 2.
        /// </summary>
        private void DisableRoof2()
        {
            // Clearing the flag makes ValidateXpert skip every roof 2 check; the length field
            // stays enabled so the user can turn the roof back on.
            w_roof2Exists                       = false;
            _inputRoof2Width.Enabled            = false;
            _inputRoof2RafterLength.Enabled     = false;
            // Zeroing the width and rafter means a later save stores zeros for the disabled roof.
            _inputRoof2Width.Text               = Core.Sys.SysConvert.FeetToString(0);
            _inputRoof2RafterLength.Value       = 0;
        }

        /// <summary>
        /// Disable roof 3.
        /// </summary>
        private void DisableRoof3()
        {
            // Mirrors DisableRoof2 for roof 3: the flag gates roof 3 validation, and width and
            // rafter are zeroed for the save.
            w_roof3Exists                       = false;
            _inputRoof3Width.Enabled            = false;
            _inputRoof3RafterLength.Enabled     = false;
            _inputRoof3Width.Text               = Core.Sys.SysConvert.FeetToString(0);
            _inputRoof3RafterLength.Value       = 0;
        }

        /// <summary>
        /// Enable roof 2.
        /// </summary>
        private void EnableRoof2()
        {
            // Only flags and enables; values already in the width and rafter fields are kept, and
            // focus moves to the width.
            w_roof2Exists                       = true;
            _inputRoof2Width.Enabled            = true;
            _inputRoof2RafterLength.Enabled     = true;
            _inputRoof2Width.Focus();
        }

        /// <summary>
        /// Enable roof 3.
        /// </summary>
        private void EnableRoof3()
        {
            // Same as EnableRoof2 for the roof 3 row.
            w_roof3Exists                       = true;
            _inputRoof3Width.Enabled            = true;
            _inputRoof3RafterLength.Enabled     = true;
            _inputRoof3Width.Focus();
        }

        /// <summary>
        /// Make roof 3.
        /// </summary>
        private void MakeRoof3()
        {
            // Shows _panel3 with cleared values and stacks the panels: with designer sizes, the
            // rafter spinner ends at 172 + 23 = 195, so _panel3 goes to y 201 and _panel4 to 201 +
            // 80 + 6 = 287.
            _panel3.Visible                     = true;
            _inputRoof3Length.Text              = Core.Sys.SysConvert.FeetToString(0);
            _inputRoof3Width.Text               = Core.Sys.SysConvert.FeetToString(0);
            _inputRoof3RafterLength.Value       = 0;
            _panel3.Location                    = new Point(0,
                                                            _inputRoof2RafterLength.Bottom+6);
            _panel4.Location                    = new Point(0,
                                                            _panel3.Bottom+6);
            // Leaves roof 3 disabled, so only its length field is usable until a nonzero length is
            // entered.
            DisableRoof3();
        }

        /// <summary>
        /// Kill roof 3.
        /// </summary>
        private void KillRoof3()
        {
            // Hides _panel3, clears its values and lets _panel4 take _panel3's old position,
            // closing the gap.
            _panel3.Visible                     = false;
            _inputRoof3Length.Text              = Core.Sys.SysConvert.FeetToString(0);
            _inputRoof3Width.Text               = Core.Sys.SysConvert.FeetToString(0);
            _inputRoof3RafterLength.Value       = 0;
            // Copies the location before _panel3 moves again; MakeRoof3 later recomputes both
            // positions.
            _panel4.Location                    = _panel3.Location;
            DisableRoof3();
        }

        /// <summary>
        /// Paint.
        /// </summary>
        private void FormulaGRFWUI_Paint(object sender, System.Windows.Forms.PaintEventArgs e)
        {
            // Recomputed on every paint from _panel4's position: with _panel4 at y 287 and height
            // 58, the lower panel becomes 287 + 58 + 4 = 349 high, ending at 264 + 349 = 613, so
            // the status bar moves to y 621.
            _lowerPanel.Height = _panel4.Bottom+4;
            _statusBar.Top = _lowerPanel.Bottom+8;
            // The form's height follows the status bar, so hiding roof 3 shrinks the window and
            // showing it grows the window.
            this.Height = _statusBar.Bottom+40;
        }
        #endregion

        /// <summary>
        /// Roof 1 length enter.
        /// </summary>
        private void _inputRoof1Length_Enter(object sender, EventArgs e)
        {
            // Each measured field's Enter handler sets a hint text and the index of the picture
            // line to highlight; the generic Leave undoes both.
            _statusBar.Text = RS.PROJCALCFORMULA_UI_GRFW_ROOF1_LENGTH;
            _pictureBox.LineIndex = 0;
        }

        /// <summary>
        /// Rafter 1 length enter.
        /// </summary>
        private void _inputRafter1Length_Enter(object sender, EventArgs e)
        {
            _statusBar.Text = RS.PROJCALCFORMULA_UI_GRFW_RAFTER1_LENGTH;
            _pictureBox.LineIndex = 1;
        }

        /// <summary>
        /// Rafter 2 length enter.
        /// </summary>
        private void _inputRafter2Length_Enter(object sender, EventArgs e)
        {
            _statusBar.Text = RS.PROJCALCFORMULA_UI_GRFW_RAFTER2_LENGTH;
            _pictureBox.LineIndex = 2;
        }

        /// <summary>
        /// Roof 2 length enter.
        /// </summary>
        private void _inputRoof2Length_Enter(object sender, EventArgs e)
        {
            // Roof 2 and roof 3 share indices 3, 4 and 5, so the same three picture lines serve
            // both tie-in roofs.
            _statusBar.Text = RS.PROJCALCFORMULA_UI_GRFW_ROOF2_LENGTH;
            _pictureBox.LineIndex = 3;
        }

        /// <summary>
        /// Roof 2 width enter.
        /// </summary>
        private void _inputRoof2Width_Enter(object sender, EventArgs e)
        {
            _statusBar.Text = RS.PROJCALCFORMULA_UI_GRFW_ROOF2_WIDTH;
            _pictureBox.LineIndex = 4;
        }

        /// <summary>
        /// Roof 2 rafter length enter.
        /// </summary>
        private void _inputRoof2RafterLength_Enter(object sender, EventArgs e)
        {
            _statusBar.Text = RS.PROJCALCFORMULA_UI_GRFW_ROOF2_RAFTER_LENGTH;
            _pictureBox.LineIndex = 5;
        }

        /// <summary>
        /// Roof 3 length enter.
        /// </summary>
        private void _inputRoof3Length_Enter(object sender, EventArgs e)
        {
            // Uses the same index as the roof 2 length, pointing at the shared tie-in line.
            _statusBar.Text = RS.PROJCALCFORMULA_UI_GRFW_ROOF3_LENGTH;
            _pictureBox.LineIndex = 3;
        }

        /// <summary>
        /// Roof 3 width enter.
        /// </summary>
        private void _inputRoof3Width_Enter(object sender, EventArgs e)
        {
            _statusBar.Text = RS.PROJCALCFORMULA_UI_GRFW_ROOF3_WIDTH;
            _pictureBox.LineIndex = 4;
        }

        /// <summary>
        /// Roof 3 rafter length enter.
        /// </summary>
        private void _inputRoof3RafterLength_Enter(object sender, EventArgs e)
        {
            _statusBar.Text = RS.PROJCALCFORMULA_UI_GRFW_ROOF3_RAFTER_LENGTH;
            _pictureBox.LineIndex = 5;
        }



        /// <summary>
        /// Name enter.
        /// </summary>
        private void _inputName_Enter(object sender, EventArgs e)
        {
            // Name, bundle and waste set only a hint; LineIndex keeps the -1 left by the previous
            // field's Leave, so no line is highlighted.
            _statusBar.Text = RS.PROJCALCFORMULA_UI_NAME;
        }

        /// <summary>
        /// Bundle enter.
        /// </summary>
        private void _inputBundle_Enter(object sender, EventArgs e)
        {
            _statusBar.Text = RS.PROJCALCFORMULA_UI_GRFW_BUNDLE;
        }

        /// <summary>
        /// Waste enter.
        /// </summary>
        private void _inputWaste_Enter(object sender, EventArgs e)
        {
            _statusBar.Text = RS.PROJCALCFORMULA_UI_GRFW_WASTE;
        }

    }
}
