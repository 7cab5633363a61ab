/*
 * Builds the printed Payment Tracker totals block as a single report Section laid out in three
 * side-by-side columns, with an optional footer. Three template tokens (a title, a dotted label
 * and a right-aligned currency number) are set up once in the constructor. Each Generate method
 * then moves them, sets their text and adds a copy to the shared section, one row at a time. The
 * amounts and most of the show/hide decisions come from the PTReportSummaryAmounts object.
 * GetSection runs the steps in a fixed order and sizes the section to its children.
 */
#region

using System.Drawing;
using Jalterel.Core.Calculations;
using Jalterel.Core.Project.Report;
using Jalterel.Core.ResourceStrings.Data;

#endregion

namespace Jalterel.Core.Report.PaymentTracker
{
    /// <summary>
    ///     The Totals in the print preview Payment Tracker section
    /// </summary>
    public class PTPrintSummary
    {
        /// <summary>
        /// Chooses the label of the settlement factor row in the first column: RS.SOL_RPS when
        /// true, RS.SOL_LESS_SETTLEMENT_FACTOR otherwise. It is only read during GetSection, so it
        /// must be set before that call.
        /// </summary>
        public bool IsTorsarix { get; set; }

        /// <summary>
        /// Source of every printed amount and of the Show* flags that decide which optional rows
        /// appear.
        /// </summary>
        private PTReportSummaryAmounts _summary;
        private Section _sec;
        private TextToken _titleTk;
        private TextToken _labelTk;
        private NumericToken _numTk;
        /// <summary>
        /// When true, the summary block under the second column is drawn with HIGHLIGHT_COLOR
        /// behind its title, labels, numbers and rule line.
        /// </summary>
        private bool _hightlight;
        private static System.Drawing.Color HIGHLIGHT_COLOR = Color.Yellow;
        /// <summary>
        /// Appended after every label as its PostSymbol, so each label is followed by a run of
        /// dots. Labels use WrapStyle.Chop, so the text is cut at the label width rather than
        /// wrapped.
        /// </summary>
        private const string dotdotdot = @"..................................................................................";
        
        /// <summary>
        /// Builds the three template tokens from the base section's orientation data and fixes
        /// their fonts and sizes. Positions and text are set later by the Generate methods.
        /// </summary>
        public PTPrintSummary(PTReportSummaryAmounts summary, Section baseSection, bool highlight)
        {
            _titleTk = new TextToken(baseSection.OrientationData);
            _labelTk = new TextToken(baseSection.OrientationData);
            _numTk = new NumericToken(baseSection.OrientationData);
            _hightlight = highlight;

            _summary = summary;
            // Tokens are added to this copy of baseSection, so the caller's section object is not
            // the one that receives them.
            _sec = (Section)baseSection.Copy();

            // Every row uses the same height of 0.1369, so each row advances Top by that amount.
            _titleTk.Font = FontCache.GetFont("Times New Roman", 8, FontStyle.Bold);
            _titleTk.Name = "TITLE";
            _titleTk.Height = 0.1369f;
            _titleTk.Width = 1.7102f;


            // A label is 1.85 wide, which is exactly the gap between each column's label Left and
            // number Left (0.25 to 2.1, 3.55 to 5.4, 6.85 to 8.7). The dots therefore run up to
            // the amount.
            _labelTk.Font = FontCache.GetFont("Times New Roman", 8);
            _labelTk.WrappingStyle = WrapStyle.Chop;
            _labelTk.PostSymbol = dotdotdot;
            _labelTk.Name = "LABEL";
            _labelTk.Height = 0.1369f;
            _labelTk.Width = 1.85f;

            // The number uses the label's font and shows two decimals, a currency symbol and
            // thousands separators. It is right-aligned in a box 1 wide, so amounts line up on
            // their right edge at Left + 1.
            _numTk.Font = _labelTk.Font;
            _numTk.DecimalPlaces = 2;
            _numTk.CurrencySymbol = true;
            _numTk.Name = "NUMBER";
            _numTk.UseCommas = true;
            _numTk.Height = 0.1369f;
            _numTk.Width = 1f;
            _numTk.Alignment = TextAlign.Right;
        }

        /// <summary>
        /// Lays out the left column: a title, then a fixed order of optional and mandatory rows.
        /// The label and number templates move down in lock-step by one row height per row, and the
        /// column ends with a rule line and the outstanding ACV total.
        /// </summary>
        private void GenerateFirstColumn()
        {
            _titleTk.Left = 0.0955f;
            _titleTk.Top = 0.0505f;
            _titleTk.CurrentValue = RS.PTD_ACV_BEN;
            _sec.Add(_titleTk.Copy());

            // Label and number share the same Top and advance together. With no optional flags set
            // and no RCB overpayment, the rows are replacement cost at 0.2486, advanced payments
            // at 0.3855 and ACV payments at 0.5224, which leaves the number Top at 0.6593.
            _labelTk.Top = 0.2486f;
            _labelTk.Left = 0.25f;
            _numTk.Left = 2.1f;
            _numTk.Top = 0.2486f;

            // Every optional row follows the same steps: set the label, add a copy, move the label
            // down, set the amount as invariant-culture text, add a copy, move the number down.
            // Skipping a row therefore leaves no gap.
            if (_summary.ShowEstimateAmount)
            {
                _labelTk.CurrentValue = RS.PTD_EST_TOTAL;
                _sec.Add(_labelTk.Copy());
                _labelTk.Top += _labelTk.Height;
                _numTk.CurrentValue = _summary.EstimateAmount.ToString(System.Globalization.CultureInfo.InvariantCulture);
                _sec.Add(_numTk.Copy());
                _numTk.Top += _numTk.Height;
            }

            if (_summary.ShowBSC)
            {
                _labelTk.CurrentValue = RS.PTD_BSC;
                _sec.Add(_labelTk.Copy());
                _labelTk.Top += _labelTk.Height;
                _numTk.CurrentValue = _summary.BSC.ToString(System.Globalization.CultureInfo.InvariantCulture);
                _sec.Add(_numTk.Copy());
                _numTk.Top += _numTk.Height;
            }

            if (_summary.ShowAddons)
            {
                _labelTk.CurrentValue = RS.PTD_ONP;
                _sec.Add(_labelTk.Copy());
                _labelTk.Top += _labelTk.Height;
                _numTk.CurrentValue = _summary.Addons.ToString(System.Globalization.CultureInfo.InvariantCulture);
                _sec.Add(_numTk.Copy());
                _numTk.Top += _numTk.Height;
            }

            if (_summary.ShowTaxes)
            {
                _labelTk.CurrentValue = RS.PTD_TAX;
                _sec.Add(_labelTk.Copy());
                _labelTk.Top += _labelTk.Height;
                _numTk.CurrentValue = _summary.Taxes.ToString(System.Globalization.CultureInfo.InvariantCulture);
                _sec.Add(_numTk.Copy());
                _numTk.Top += _numTk.Height;
            }

            // Replacement cost has no show flag and is always printed.
            _labelTk.CurrentValue = RS.PTD_RC;
            _sec.Add(_labelTk.Copy());
            _labelTk.Top += _labelTk.Height;
            _numTk.CurrentValue = _summary.ReplacementCost.ToString(System.Globalization.CultureInfo.InvariantCulture);
            _sec.Add(_numTk.Copy());
            _numTk.Top += _numTk.Height;

            if (_summary.ShowPermitsAndFees)
            {
                _labelTk.CurrentValue = RS.PTD_PERM_FEE;
                _sec.Add(_labelTk.Copy());
                _labelTk.Top += _labelTk.Height;
                _numTk.CurrentValue = _summary.PermitsAndFees.ToString(System.Globalization.CultureInfo.InvariantCulture);
                _sec.Add(_numTk.Copy());
                _numTk.Top += _numTk.Height;
            }

            // Deductions are shown with a "-" PreSymbol rather than by negating the value.
            // PreSymbol is cleared straight after the copy is added, because the template is
            // reused and later rows would otherwise keep the minus sign.
            if (_summary.ShowRecDeprec)
            {
                _labelTk.CurrentValue = RS.PTD_RD;
                _sec.Add(_labelTk.Copy());
                _labelTk.Top += _labelTk.Height;
                _numTk.CurrentValue = _summary.RecDeprec.ToString(System.Globalization.CultureInfo.InvariantCulture);
                _numTk.PreSymbol = "-";
                _sec.Add(_numTk.Copy());
                _numTk.PreSymbol = "";
                _numTk.Top += _numTk.Height;
            }

            if (_summary.ShowNonRecDeprec)
            {
                _labelTk.CurrentValue = RS.PTD_NRD;
                _sec.Add(_labelTk.Copy());
                _labelTk.Top += _labelTk.Height;
                _numTk.CurrentValue = _summary.NonRecDeprec.ToString(System.Globalization.CultureInfo.InvariantCulture);
                _numTk.PreSymbol = "-";
                _sec.Add(_numTk.Copy());
                _numTk.PreSymbol = "";
                _numTk.Top += _numTk.Height;
            }

            // ACV subtotal row, shown only when ShowACV is set.
            if (_summary.ShowACV)
                {
                    _labelTk.CurrentValue = RS.PTD_ACV_SUB;
                    _sec.Add(_labelTk.Copy());
                    _labelTk.Top += _labelTk.Height;
                    _numTk.CurrentValue = _summary.ACV.ToString(System.Globalization.CultureInfo.InvariantCulture);
                    _sec.Add(_numTk.Copy());
                    _numTk.Top += _numTk.Height;
            }

            // Same row shape as the other deductions. Only the label text depends on IsTorsarix.
            if (_summary.ShowSettlementFactor)
            {
                _labelTk.CurrentValue = IsTorsarix ? RS.SOL_RPS : RS.SOL_LESS_SETTLEMENT_FACTOR;
                _sec.Add(_labelTk.Copy());
                _labelTk.Top += _labelTk.Height;
                _numTk.CurrentValue = _summary.SettlementFactor.ToString(System.Globalization.CultureInfo.InvariantCulture);
                _numTk.PreSymbol = "-";
                _sec.Add(_numTk.Copy());
                _numTk.PreSymbol = "";
                _numTk.Top += _numTk.Height;
            }

            if (_summary.ShowACVITV)
            {
                _labelTk.CurrentValue = RS.PTD_TOT_ITV;
                _sec.Add(_labelTk.Copy());
                _labelTk.Top += _labelTk.Height;
                _numTk.CurrentValue = _summary.ACVITV.ToString(System.Globalization.CultureInfo.InvariantCulture);
                _numTk.PreSymbol = "-";
                _sec.Add(_numTk.Copy());
                _numTk.PreSymbol = "";
                _numTk.Top += _numTk.Height;
            }

            if (_summary.ShowDeductible)
            {
                _labelTk.CurrentValue = RS.PTD_DED;
                // The asterisk marks the deductible when the summary reports DRA available and a
                // positive deductible credit. GetSection uses the same condition to add the footer
                // that explains it.
                if (_summary.IsDRAAvailable && _summary._deductibleCredit > 0)
                {
                    _labelTk.CurrentValue = RS.PTD_DED + "*";
                }

                _sec.Add(_labelTk.Copy());
                _labelTk.Top += _labelTk.Height;
                _numTk.CurrentValue = _summary.Deductible.ToString(System.Globalization.CultureInfo.InvariantCulture);
                _numTk.PreSymbol = "-";
                _sec.Add(_numTk.Copy());
                _numTk.PreSymbol = "";
                _numTk.Top += _numTk.Height;
            }

            if (_summary.ShowOverLimit)
            {
                _labelTk.CurrentValue = RS.PTD_TOT_OVERLIMIT;
                _sec.Add(_labelTk.Copy());
                _labelTk.Top += _labelTk.Height;
                _numTk.CurrentValue = _summary.OverLimit.ToString(System.Globalization.CultureInfo.InvariantCulture);
                _numTk.PreSymbol = "-";
                _sec.Add(_numTk.Copy());
                _numTk.PreSymbol = "";
                _numTk.Top += _numTk.Height;
            }

            if (_summary.ShowSalvageRetainedByInsured)
            {
                _labelTk.CurrentValue = RS.PTD_SALVAGE;
                _sec.Add(_labelTk.Copy());
                _labelTk.Top += _labelTk.Height;
                _numTk.CurrentValue = _summary.SalvageRetainedByInsured.ToString(System.Globalization.CultureInfo.InvariantCulture);
                _numTk.PreSymbol = "-";
                _sec.Add(_numTk.Copy());
                _numTk.PreSymbol = "";
                _numTk.Top += _numTk.Height;
            }

            if (_summary.ShowDirectReplacement)
            {
                _labelTk.CurrentValue = RS.SOL_LESS_DIRECT_REPL;
                _sec.Add(_labelTk.Copy());
                _labelTk.Top += _labelTk.Height;
                _numTk.CurrentValue = _summary.DirectReplacement.ToString(System.Globalization.CultureInfo.InvariantCulture);
                _numTk.PreSymbol = "-";
                _sec.Add(_numTk.Copy());
                _numTk.PreSymbol = "";
                _numTk.Top += _numTk.Height;
            }

            //advanced payments should always show even if its 0.00
            _labelTk.CurrentValue = RS.PTD_ADV_PAY;
            // Advanced payments has no show flag, so this row is always printed.
            _sec.Add(_labelTk.Copy());
            _labelTk.Top += _labelTk.Height;
            _numTk.CurrentValue = _summary.AdvancedPayments.ToString(System.Globalization.CultureInfo.InvariantCulture);
            _numTk.PreSymbol = "-";
            _sec.Add(_numTk.Copy());
            _numTk.PreSymbol = "";
            _numTk.Top += _numTk.Height;

            _labelTk.CurrentValue = RS.PTD_ACV_PAY;
            _sec.Add(_labelTk.Copy());
            _labelTk.Top += _labelTk.Height;
            // This row negates the value itself instead of using a "-" PreSymbol, so no PreSymbol
            // reset follows it.
            _numTk.CurrentValue = (-_summary.ACVPaymentsMade).ToString(System.Globalization.CultureInfo.InvariantCulture);
            _sec.Add(_numTk.Copy());
            _numTk.Top += _numTk.Height;
          
            // Printed only when the RC benefit overpayment compares greater than zero. A zero or
            // negative value adds no row.
            if (SysMath.CompareDoubles(_summary.RCBOverpayment, 0) > 0)
            {
                _labelTk.CurrentValue = RS.PTD_RCBEN_OP;
                _sec.Add(_labelTk.Copy());
                _labelTk.Top += _labelTk.Height;
                _numTk.CurrentValue = _summary.RCBOverpayment.ToString(System.Globalization.CultureInfo.InvariantCulture);
                _numTk.PreSymbol = "-";
                _sec.Add(_numTk.Copy());
                _numTk.PreSymbol = "";
                _numTk.Top += _numTk.Height;
            }

            // Rule line across the number column only (Left 2.1, width 1), placed under the last
            // amount.
            LineToken line = new LineToken(_sec.OrientationData);
            line.LineHeight = .010f;
            line.Width = 1f;
            line.Height = .010f;
            // The number Top already points to the next empty row, so subtracting the line height
            // puts the rule on the bottom edge of the last amount printed. In the minimal example
            // it sits at 0.6493.
            line.Top = _numTk.Top - .010f;
            line.Left = 2.1f;
            _sec.Add(line.Copy());

            // Adds a 0.05 gap below the rule before the total. In the minimal example the
            // outstanding ACV row lands at 0.7093.
            _labelTk.Top += .05f;
            _numTk.Top += .05f;

            _labelTk.CurrentValue = RS.PTD_OUT_ACV;
            _sec.Add(_labelTk.Copy());
            _labelTk.Top += _labelTk.Height;


            //Do the calculation in Summary object.
                if (SysMath.CompareDoubles(_summary.OutstandingACVSettlement, 0) != 0)
                {
                    // The outstanding ACV settlement is printed when it compares non-zero;
                    // otherwise the row falls back to PaymentACV. The label is the same in both
                    // cases.
                    _numTk.CurrentValue = _summary.OutstandingACVSettlement.ToString(System.Globalization.CultureInfo.InvariantCulture);
                }
                else
                {
                    _numTk.CurrentValue = _summary.PaymentACV.ToString(System.Globalization.CultureInfo.InvariantCulture);
             }
            
            _sec.Add(_numTk.Copy());
            _numTk.Top += _numTk.Height;

        }


        /// <summary>
        /// Lays out the middle column: RC benefit rows from the same starting Top as the first
        /// column, a rule and the remaining-benefit total. Below that comes one of two payment
        /// summary blocks, which can be highlighted.
        /// </summary>
        private void GenerateSecondColumn()
        {
            _titleTk.Left = 3.4f;
            _titleTk.Top = 0.0505f;
            _titleTk.CurrentValue = RS.PTD_RCBEN;
            _sec.Add(_titleTk.Copy());

            // Column two repeats column one's geometry shifted right. The title is at 3.4, labels
            // at 3.55 and numbers at 5.4, and both Tops reset to 0.2486 so the rows line up with
            // the first column.
            _labelTk.Left = 3.55f;
            _labelTk.Top = 0.2486f;
            _labelTk.CurrentValue = RS.PTD_TOT_RCBEN;
            _sec.Add(_labelTk.Copy());
             _labelTk.Top += _labelTk.Height;
            _numTk.Left = 5.4f;
            _numTk.Top = 0.2486f;
            _numTk.CurrentValue = _summary.EstimatedTotalRCBenefits.ToString(System.Globalization.CultureInfo.InvariantCulture);
            _sec.Add(_numTk.Copy());
            _numTk.Top += _numTk.Height;

            // The ITV and over-limit deductions in this column are shown whenever their values
            // compare non-zero, not by Show* flags.
            if (SysMath.CompareDoubles(_summary.RCITV, 0) != 0)
            {
                _labelTk.CurrentValue = RS.PTD_TOT_ITV;
                _sec.Add(_labelTk.Copy());
                _labelTk.Top += _labelTk.Height;
                _numTk.CurrentValue = _summary.RCITV.ToString(System.Globalization.CultureInfo.InvariantCulture);
                _numTk.PreSymbol = "-";
                _sec.Add(_numTk.Copy());
                _numTk.PreSymbol = "";
                _numTk.Top += _numTk.Height;
            }

            if (SysMath.CompareDoubles(_summary.RCOverLimits, 0) != 0)
            {
                _labelTk.CurrentValue = RS.PTD_TOT_OVERLIMIT;
                _sec.Add(_labelTk.Copy());
                _labelTk.Top += _labelTk.Height;
                _numTk.CurrentValue = _summary.RCOverLimits.ToString(System.Globalization.CultureInfo.InvariantCulture);
                _numTk.PreSymbol = "-";
                _sec.Add(_numTk.Copy());
                _numTk.PreSymbol = "";
                _numTk.Top += _numTk.Height;
            }

            // Deferred payments made and pending are always printed, both as deductions with a "-"
            // PreSymbol.
            _labelTk.CurrentValue = RS.PTD_DEF_PAY;
            _sec.Add(_labelTk.Copy());
            _labelTk.Top = _labelTk.Top + _labelTk.Height;
            _numTk.CurrentValue = _summary.DeferredPaymentsMade.ToString(System.Globalization.CultureInfo.InvariantCulture);
            _numTk.PreSymbol = "-";
            _sec.Add(_numTk.Copy());
            _numTk.PreSymbol = "";
            _numTk.Top = _numTk.Top + _numTk.Height;

            _labelTk.CurrentValue = RS.PTD_LESS_DEF_PAY_PEND;
            _sec.Add(_labelTk.Copy());
            _labelTk.Top = _labelTk.Top + _labelTk.Height; 
            _numTk.CurrentValue = _summary.DeferredPaymentsPending.ToString(System.Globalization.CultureInfo.InvariantCulture);
            _numTk.PreSymbol = "-";
            _sec.Add(_numTk.Copy());
            _numTk.PreSymbol = "";
            _numTk.Top = _numTk.Top + _numTk.Height;

            LineToken line = new LineToken(_sec.OrientationData);
            line.LineHeight = .010f;
            line.Width = 1f;
            line.Height = .010f;
            line.Top = _numTk.Top - .010f;
            line.Left = 5.4f;
            _sec.Add(line.Copy());

            _labelTk.Top += .05f;
            _numTk.Top += .05f;

            _labelTk.CurrentValue = RS.PTD_EST_REM_RC;
            _sec.Add(_labelTk.Copy());
            _labelTk.Top = _labelTk.Top + _labelTk.Height;
              _numTk.CurrentValue = _summary.EstimatedRemainingRCBenefits.ToString(System.Globalization.CultureInfo.InvariantCulture);
            _sec.Add(_numTk.Copy());
            _numTk.Top = _numTk.Top + _numTk.Height;

            // The summary block starts 0.2 below the last number row. In the minimal case, after
            // three rows, the gap and the remaining-benefit row, the number Top is 0.8462, so
            // posC2 is 1.0462 and its rows start at 1.1962.
            float posC2 = _numTk.Top + .2f;
            // Any positive outstanding ACV, pending deferred payment, overpayment or pending total
            // selects the pending-payments summary. Otherwise the block summarises this payment.
            if (SysMath.CompareDoubles(_summary.OutstandingACVSettlement, 0) > 0 ||
                SysMath.CompareDoubles(_summary.DeferredPaymentsPending, 0) > 0 ||
                SysMath.CompareDoubles(_summary.OverPayment, 0) > 0 ||
                SysMath.CompareDoubles(_summary.TotalPaymentsPending, 0) > 0)
            {
                _titleTk.Left = 3.4f;
                _titleTk.Top = posC2;
                // With highlighting on, the title grows by 0.05 and gets the highlight background.
                // Labels and numbers get the same color before their first copy, so every row in
                // this block is highlighted.
                if(_hightlight)
                {
                    _titleTk.Height += .05f;
                    _titleTk.BackGroundColor = HIGHLIGHT_COLOR;
                }

                _titleTk.CurrentValue = RS.PTD_SUM_PAYMENTS;
                _sec.Add(_titleTk.Copy());

                _labelTk.Left = 3.55f;
                _labelTk.Top = posC2 + .15f;
                _labelTk.CurrentValue = RS.PTD_OUT_ACV;
                if (_hightlight)
                {
                    _labelTk.BackGroundColor = HIGHLIGHT_COLOR;
                }
                _sec.Add(_labelTk.Copy());
                _labelTk.Top += _labelTk.Height;
                _numTk.Top = posC2 + .15f;
                if (_hightlight)
                {
                    _numTk.BackGroundColor = HIGHLIGHT_COLOR;
                }

                _numTk.CurrentValue = _summary.OutstandingACVSettlement.ToString(System.Globalization.CultureInfo.InvariantCulture);
                _sec.Add(_numTk.Copy());
                _numTk.Top += _numTk.Height;

                _labelTk.CurrentValue = RS.PTD_DEF_PAY_PEND;
                _sec.Add(_labelTk.Copy());
                _labelTk.Top += _labelTk.Height;
                _numTk.CurrentValue = _summary.DeferredPaymentsPending.ToString(System.Globalization.CultureInfo.InvariantCulture);
                _sec.Add(_numTk.Copy());
                _numTk.Top += _numTk.Height;

                _labelTk.CurrentValue = RS.PTD_LESS_OP;
                _sec.Add(_labelTk.Copy());
                _labelTk.Top = _labelTk.Top + _labelTk.Height;
                _numTk.CurrentValue = _summary.OverPayment.ToString(System.Globalization.CultureInfo.InvariantCulture);
                _numTk.PreSymbol = "-";
                _sec.Add(_numTk.Copy());
                _numTk.PreSymbol = "";
                _numTk.Top = _numTk.Top + _numTk.Height;

                // A new rule line is created here so it can carry the highlight color without
                // changing the earlier rule, which was already added.
                line = new LineToken(_sec.OrientationData);
                line.LineHeight = .010f;
                line.Width = 1f;
                line.Height = .010f;
                line.Top = _numTk.Top - .010f;
                line.Left = 5.4f;
                if (_hightlight)
                {
                    line.BackGroundColor = HIGHLIGHT_COLOR;
                }
                _sec.Add(line.Copy());

                _labelTk.Top += .05f;
                _numTk.Top += .05f;

                _labelTk.CurrentValue = RS.PTD_PAY_PEND;
                _sec.Add(_labelTk.Copy());
                _labelTk.Top = _labelTk.Top + _labelTk.Height;
                _numTk.CurrentValue = _summary.TotalPaymentsPending.ToString(System.Globalization.CultureInfo.InvariantCulture);
                _sec.Add(_numTk.Copy());
                _numTk.Top = _numTk.Top + _numTk.Height;
            }
            else
            {
                // This-payment summary. Its title and first row positions match the pending
                // branch, so both blocks occupy the same place.
                _titleTk.Left = 3.4f;
                _titleTk.Top = posC2;

                if (_hightlight)
                {
                    _titleTk.Height += .05f;
                }

                _titleTk.CurrentValue = RS.PTD_SUM_THIS_PAY;
                if (_hightlight)
                {
                    _titleTk.BackGroundColor = HIGHLIGHT_COLOR;
                }
                _sec.Add(_titleTk.Copy());

                _labelTk.Left = 3.55f;
                _labelTk.Top = posC2 + .15f;
                // A negative AdjustedACVSettlement switches this block to show that settlement as
                // the ACV payment and OverPayment as the deduction. Otherwise PaymentACV and
                // PaymentBorrowedFromOverage are shown.
                _labelTk.CurrentValue = RS.PTD_ACV_PMT;
                if (_hightlight)
                {
                    _labelTk.BackGroundColor = HIGHLIGHT_COLOR;
                }
                _sec.Add(_labelTk.Copy());
                _labelTk.Top += _labelTk.Height;
                _numTk.Top = posC2 + .15f;
                if (_hightlight)
                {
                    _numTk.BackGroundColor = HIGHLIGHT_COLOR;
                }
                //Do the calculation in Summary object.
                _numTk.CurrentValue = SysMath.IsNegative(_summary.AdjustedACVSettlement) ? _summary.AdjustedACVSettlement.ToString(System.Globalization.CultureInfo.InvariantCulture) : _summary.PaymentACV.ToString(System.Globalization.CultureInfo.InvariantCulture);
                _sec.Add(_numTk.Copy());
                _numTk.Top += _numTk.Height;

                _labelTk.CurrentValue = RS.PTD_DEF_PMT;
                _sec.Add(_labelTk.Copy());
                _labelTk.Top += _labelTk.Height;
                _numTk.CurrentValue = _summary.PaymentRCB.ToString(System.Globalization.CultureInfo.InvariantCulture);
                _sec.Add(_numTk.Copy());
                _numTk.Top += _numTk.Height;

                _labelTk.CurrentValue = RS.PTD_LESS_OP;
                _sec.Add(_labelTk.Copy());
                _labelTk.Top += _labelTk.Height;
                // Same negative-settlement test as the ACV payment row above, so the two rows
                // always come from the same case.
                _numTk.CurrentValue = SysMath.IsNegative(_summary.AdjustedACVSettlement) ? _summary.OverPayment.ToString(System.Globalization.CultureInfo.InvariantCulture) : _summary.PaymentBorrowedFromOverage.ToString(System.Globalization.CultureInfo.InvariantCulture);
                _numTk.PreSymbol = "-";
                _sec.Add(_numTk.Copy());
                _numTk.PreSymbol = "";
                _numTk.Top += _numTk.Height;

                line = new LineToken(_sec.OrientationData);
                line.LineHeight = .010f;
                line.Width = 1f;
                if (_hightlight)
                {
                    line.BackGroundColor = HIGHLIGHT_COLOR;
                }
                line.Height = .010f;
                line.Top = _numTk.Top - .010f;
                line.Left = 5.4f;
                _sec.Add(line.Copy());

                // The 0.05 gap before the total is added only when not highlighted. With
                // highlighting, the total row sits directly under the rule.
                if (!_hightlight)
                {
                    _labelTk.Top += .05f;
                    _numTk.Top += .05f;
                }

                _labelTk.CurrentValue = RS.PTD_TOT_PMT;
                _sec.Add(_labelTk.Copy());
                _labelTk.Top += _labelTk.Height;
                _numTk.CurrentValue = _summary.PaymentTotal.ToString(System.Globalization.CultureInfo.InvariantCulture);
                _sec.Add(_numTk.Copy());
                _numTk.Top += _numTk.Height;
            }

            // Clears the highlight from the templates so the third column and the footer, which
            // reuse them, are drawn without it.
            _numTk.BackGroundColor = Color.Transparent;
            _labelTk.BackGroundColor = Color.Transparent;
            _titleTk.BackGroundColor = Color.Transparent;
        }

        /// <summary>
        /// Lays out the right column at title 6.7, labels 6.85 and numbers 8.7, from the shared
        /// starting Top. It has two fixed payment rows, a rule and the total indemnity.
        /// </summary>
        private void GenerateThirdColumn()
        {
            _titleTk.Left = 6.7f;
            _titleTk.Top = 0.0505f;
            _titleTk.CurrentValue = RS.PTD_CLM_SUM_PMTS;
            _sec.Add(_titleTk.Copy());

            _labelTk.Left = 6.85f;
            _labelTk.Top = 0.2486f;
            _labelTk.CurrentValue = RS.PTD_LOU;
            _sec.Add(_labelTk.Copy());
            _labelTk.Top = _labelTk.Top + _labelTk.Height;        

            // The number Top is reset here, and so is the label Top above, so this column does not
            // continue from wherever column two ended.
            _numTk.Left = 8.7f;
            _numTk.Top = 0.2486f;
            _numTk.CurrentValue = _summary.LossOfUsePayments.ToString(System.Globalization.CultureInfo.InvariantCulture);
            _sec.Add(_numTk.Copy());
            _numTk.Top = _numTk.Top + _numTk.Height;

            _labelTk.CurrentValue = RS.PTD_DWELL_PP;
            _sec.Add(_labelTk.Copy());
            _labelTk.Top = _labelTk.Top + _labelTk.Height;
            _numTk.CurrentValue = _summary.NonLossOfUsePayments.ToString(System.Globalization.CultureInfo.InvariantCulture);
            _sec.Add(_numTk.Copy());
            _numTk.Top = _numTk.Top + _numTk.Height;

            // The rule sits under the second payment amount, the same way the rules in the other
            // columns do.
            LineToken line = new LineToken(_sec.OrientationData);
            line.LineHeight = .010f;
            line.Width = 1f;
            line.Height = .010f;
            line.Top = _numTk.Top - .010f;
            line.Left = 8.7f;
            _sec.Add(line.Copy());

            _labelTk.Top += .05f;
            _numTk.Top += .05f;

            // Total row, placed 0.05 below the rule like the column-one total.
            _labelTk.CurrentValue = RS.PTD_TOT;
            _sec.Add(_labelTk.Copy());
            _labelTk.Top = _labelTk.Top + _labelTk.Height;
            _numTk.CurrentValue = _summary.TotalIndemnity.ToString(System.Globalization.CultureInfo.InvariantCulture);
            _sec.Add(_numTk.Copy());
            _numTk.Top = _numTk.Top + _numTk.Height;
        }

        //added the deducible credit footer
        //_labelTk is copied
         private void GenerateFooter()
         {
            // Relies on the template state left by GenerateFirstColumn. The label Top is one row
            // below the outstanding ACV total, and the title Left is still 0.0955. It must
            // therefore run before GenerateSecondColumn moves both templates.
            _labelTk.Top = _labelTk.Top + 0.5f;
            _labelTk.Left = _titleTk.Left;
            // The footer spans label plus number width (1.85 + 1 = 2.85) and three row heights
            // (0.4107). It wraps the explanation text without leader dots.
            _labelTk.Width = _labelTk.Width + _numTk.Width;
            _labelTk.Height = _labelTk.Height * 3;
            _labelTk.PostSymbol = "";
            _labelTk.CurrentValue = _summary.DeductibleCreditExplanation;
            _labelTk.WrappingStyle = WrapStyle.Wrap;
            
            _sec.Add(_labelTk.Copy());

             // Restores the label template to its constructor settings so the later columns draw
             // normal dotted single-line labels.
             _labelTk.PostSymbol = dotdotdot;
             _labelTk.WrappingStyle = WrapStyle.Chop;
             _labelTk.Height = 0.1369f;
             _labelTk.Width = 1.85f;
         }


        /// <summary>
        /// Builds the columns in order and returns the filled section. All tokens accumulate in the
        /// same _sec, so each call appends another full set.
        /// </summary>
        public Section GetSection()
        {
            GenerateFirstColumn();
            // Same condition that adds the asterisk to the deductible label in the first column.
            if (_summary.IsDRAAvailable && _summary._deductibleCredit > 0)
            {
                GenerateFooter();
            }
            // The second and third columns run after the footer because they reposition the shared
            // templates that the footer reads.
            GenerateSecondColumn();
            GenerateThirdColumn();
     
            // The section height is taken from all added children, so the footer and the longest
            // column decide how tall the block prints.
            _sec.SizeToContents = true;
            _sec.Height = Section.TotalHeight(_sec.Children);
            return _sec;
        }
    }
}
