/*
 * Builds a printable three-column payment summary from a PTReportSummaryAmounts object by adding
 * text, number and rule tokens to a copy of a base report section. The constructor sets up three
 * reusable template tokens: a bold title, a label with a dotted leader, and a right-aligned
 * currency number. Each column method moves those templates, sets their value, adds a copy to the
 * section and then pushes label and number Top down together so they stay on one row. GetSection
 * runs the first, second and third columns in that order and then sizes the section to its
 * children. Position, PreSymbol and background colour carry over from one row to the next on the
 * shared templates, so the code resets them after use.
 */
using System.Drawing;
using System.Globalization;
using Core.Data;
using Core.Rpt.Data;
using Core.Rpt.Print;
using Core.Sys;
using Ixrerio.Busi;
using Ixrerio.Busi.EstimateData;
using Ixrerio.Busi.PaymentTracker;
using Ixrerio.Data;
using RS = Ixrerio.Data.Res.RS;

namespace Ixrerio.Rpt.DataParse.PaymentTracker
{
	public class PTPrintSummary
	{
		/// <summary>
		/// Used as the label's PostSymbol, so every label is followed by a run of dots leading
		/// toward its amount in the number column.
		/// </summary>
		private const string dotdotdot = "..................................................................................";

		/// <summary>
		/// Thickness of each rule drawn under a group of amounts; it is also the offset used to
		/// place that rule just above the next free row.
		/// </summary>
		private const float LINE_HEIGHT = 0.01f;
		/// <summary>
		/// Same as _numTk.Width (1.0), so each rule spans exactly the width of the number column.
		/// </summary>
		private const float NUM_COL_WIDTH = 1f;
		/// <summary>
		/// Extra gap added below a rule before the total row that follows it.
		/// </summary>
		private const float LABEL_LINE_MARGIN = 0.05f;
		/// <summary>
		/// Gap between the lower title in the second column and the first row of its payment block.
		/// </summary>
		private const float LINE_FEED = 0.15f;

		/// <summary>
		/// Chooses which resource label the settlement-factor row in the first column uses.
		/// </summary>
		public bool IsTorsarix { get; set; }

		private static Color HIGHLIGHT_COLOR = Color.Yellow;

		readonly TextToken _titleTk = new TextToken();
		readonly TextToken _labelTk = new TextToken();
		readonly NumericToken _numTk = new NumericToken();
		PTReportSummaryAmounts _summary;
		Section _sec;
		/// <summary>
		/// When true, the lower payment block of the second column is drawn with a yellow
		/// background and a taller title.
		/// </summary>
		bool _hightlight;

	    public PTPrintSummary(PTReportSummaryAmounts summary, Section baseSection, bool highlight)
		{
            _hightlight = highlight;

			_summary = summary;
			// Tokens are added to the object returned by baseSection.Copy(), not to baseSection
			// itself.
			_sec = (Section)baseSection.Copy();
      
			// The three tokens act as templates: each row adds token.Copy(), and the same template
			// is then changed for the next row.
			_titleTk.Font = FontCache.GetFont("Times New Roman", 8.0f, FontStyle.Bold);
			_titleTk.Name = "TITLE";
			_titleTk.Height = .1369f;
			_titleTk.Width = 1.7102f;

			_labelTk.Font = FontCache.GetFont("Times New Roman", 8.0f);
			// Dynamic wrapping together with the fixed 1.85 width bounds the label text and its
			// dot leader before the number column starts.
			_labelTk.WrappingStyle = WrapStyle.Dynamic;
			_labelTk.PostSymbol = dotdotdot;
			_labelTk.Name = "LABEL";
			_labelTk.Height = .1369f;
			_labelTk.Width = 1.85f;

			// Numbers share the label font so that both parts of a row line up at the same height.
			_numTk.Font = _labelTk.Font;
			// The amounts are passed in as invariant-culture strings; the token applies two
			// decimals, a currency symbol, thousands separators and right alignment.
			_numTk.DecimalPlaces = 2;
			_numTk.CurrencySymbol = true;
			_numTk.Name = "NUMBER";
			_numTk.UseCommas = true;
			_numTk.Height = .1369f;
			_numTk.Width = 1.0f;
			_numTk.Alignment = TextAlign.Right;
		}

		/// <summary>
		/// Lays out the ACV benefits column, with the title at Left .0955, labels at .25 and
		/// numbers at 2.1. Rows come in a fixed order. Most rows are gated by a Show flag on the
		/// summary. Replacement cost, advanced payments and ACV payments always print, followed by
		/// a rule and the outstanding ACV total.
		/// </summary>
		void GenerateFirstColumn()
		{
			#region Column1

			_titleTk.Left = .0955f;
			_titleTk.Top = .0505f;
            _titleTk.CurrentValue = RS.PTD_ACV_BEN;
			_sec.Add(_titleTk.Copy());

			// The first row starts at .2486, which is below the title (.0505 + .1369 = .1874).
			_labelTk.Top = .2486f ;
			_labelTk.Left = .25F;

			_numTk.Left = 2.1f;
			_numTk.Top = .2486f;

			if (_summary.ShowEstimateAmount)
			{
                _labelTk.CurrentValue = RS.PTD_EST_TOTAL;
				_sec.Add(_labelTk.Copy());
				_labelTk.Top += _labelTk.Height;

				// Invariant culture keeps '.' as the decimal separator whatever the machine locale
				// is, so 1234.5 becomes "1234.5".
				_numTk.CurrentValue = _summary.EstimateAmount.ToString(CultureInfo.InvariantCulture);
			    _sec.Add(_numTk.Copy());
				_numTk.Top += _numTk.Height;
			}

			if (_summary.ShowBSC)
			{
                _labelTk.CurrentValue = RS.PTD_BSC;
				_sec.Add(_labelTk.Copy());
				_labelTk.Top += _labelTk.Height;

                _numTk.CurrentValue = _summary.BSC.ToString(CultureInfo.InvariantCulture);
                _sec.Add(_numTk.Copy());
				_numTk.Top += _numTk.Height;
			}

			if (_summary.ShowAddons)
			{

                _labelTk.CurrentValue = RS.PTD_ONP;
				_sec.Add(_labelTk.Copy());
				_labelTk.Top += _labelTk.Height;

                _numTk.CurrentValue = _summary.Addons.ToString(CultureInfo.InvariantCulture);
                _sec.Add(_numTk.Copy());
				_numTk.Top += _numTk.Height;
			}

			if (_summary.ShowTaxes)
			{
                _labelTk.CurrentValue = RS.PTD_TAX;
				_sec.Add(_labelTk.Copy());
				_labelTk.Top += _labelTk.Height;

                _numTk.CurrentValue = _summary.Taxes.ToString(CultureInfo.InvariantCulture);
                _sec.Add(_numTk.Copy());
				_numTk.Top += _numTk.Height;
			}


            _labelTk.CurrentValue = RS.PTD_RC;
			_sec.Add(_labelTk.Copy());
			_labelTk.Top += _labelTk.Height;

            _numTk.CurrentValue = _summary.ReplacementCost.ToString(CultureInfo.InvariantCulture);
            _sec.Add(_numTk.Copy());
			_numTk.Top += _numTk.Height;


			if (_summary.ShowPermitsAndFees)
			{
                _labelTk.CurrentValue = RS.PTD_PERM_FEE;
				_sec.Add(_labelTk.Copy());
				_labelTk.Top += _labelTk.Height;

                _numTk.CurrentValue = _summary.PermitsAndFees.ToString(CultureInfo.InvariantCulture);
                _sec.Add(_numTk.Copy());
				_numTk.Top += _numTk.Height;	
			}


			if (_summary.ShowRecDeprec)
			{
                _labelTk.CurrentValue = RS.PTD_RD;
				_sec.Add(_labelTk.Copy());
				_labelTk.Top += _labelTk.Height;

                _numTk.CurrentValue = _summary.RecDeprec.ToString(CultureInfo.InvariantCulture);
                // Deductions print as positive values with a "-" PreSymbol. PreSymbol is cleared
                // right after Add so the next row does not inherit the minus sign.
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

                _numTk.CurrentValue = _summary.NonRecDeprec.ToString(CultureInfo.InvariantCulture);
                _numTk.PreSymbol = "-";
				_sec.Add(_numTk.Copy());
				_numTk.PreSymbol = "";
				_numTk.Top += _numTk.Height;	
			}

			if (_summary.ShowACV)
			{
                _labelTk.CurrentValue = RS.PTD_ACV_SUB;
				_sec.Add(_labelTk.Copy());
				_labelTk.Top += _labelTk.Height;

                _numTk.CurrentValue = _summary.ACV.ToString(CultureInfo.InvariantCulture);
                _sec.Add(_numTk.Copy());
				_numTk.Top += _numTk.Height;
			}

			if (_summary.ShowSettlementFactor)
			{
                // Both choices print the same SettlementFactor value as a deduction; only the
                // label text depends on IsTorsarix.
                _labelTk.CurrentValue = IsTorsarix ? RS.SOL_RPS : RS.SOL_LESS_SETTLEMENT_FACTOR;
				_sec.Add(_labelTk.Copy());
				_labelTk.Top += _labelTk.Height;

                _numTk.CurrentValue = _summary.SettlementFactor.ToString(CultureInfo.InvariantCulture);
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

                _numTk.CurrentValue = _summary.ACVITV.ToString(CultureInfo.InvariantCulture);
				_numTk.PreSymbol = "-";
				_sec.Add(_numTk.Copy());
				_numTk.PreSymbol = "";
				_numTk.Top += _numTk.Height;
			}

			if (_summary.ShowDeductible)
			{
                _labelTk.CurrentValue = RS.PTD_DED;
				_sec.Add(_labelTk.Copy());
				_labelTk.Top += _labelTk.Height;

                _numTk.CurrentValue = _summary.Deductible.ToString(CultureInfo.InvariantCulture);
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

				_numTk.CurrentValue = _summary.OverLimit.ToString(CultureInfo.InvariantCulture);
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

				_numTk.CurrentValue = _summary.SalvageRetainedByInsured.ToString(CultureInfo.InvariantCulture);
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

				_numTk.CurrentValue = _summary.DirectReplacement.ToString(CultureInfo.InvariantCulture);
				_numTk.PreSymbol = "-";
				_sec.Add(_numTk.Copy());
				_numTk.PreSymbol = "";
				_numTk.Top += _numTk.Height;
			}

            _labelTk.CurrentValue = RS.PTD_ADV_PAY;
			_sec.Add(_labelTk.Copy());
			_labelTk.Top += _labelTk.Height;

            _numTk.CurrentValue = _summary.AdvancedPayments.ToString(CultureInfo.InvariantCulture);
            _numTk.PreSymbol = "-";
			_sec.Add(_numTk.Copy());
			_numTk.PreSymbol = "";
			_numTk.Top += _numTk.Height;

            // This row negates the amount itself instead of using PreSymbol, so an ACVPaymentsMade
            // of 500 is passed as "-500".
            _labelTk.CurrentValue = RS.PTD_ACV_PAY;
			_sec.Add(_labelTk.Copy());
			_labelTk.Top += _labelTk.Height;

		    // ToString uses the invariant culture to format the negated amount
            _numTk.CurrentValue = (- _summary.ACVPaymentsMade).ToString(CultureInfo.InvariantCulture);
            _sec.Add(_numTk.Copy());
			_numTk.Top += _numTk.Height;

		    // The overpayment row is added only when RCBOverpayment compares greater than zero
		    // through SysMath.CompareDoubles; zero or negative amounts leave no row.
		    if (SysMath.CompareDoubles(_summary.RCBOverpayment, 0) > 0)
		    {
                _labelTk.CurrentValue = RS.PTD_RCBEN_OP;
		        _sec.Add(_labelTk.Copy());
		        _labelTk.Top += _labelTk.Height;

                _numTk.CurrentValue = _summary.RCBOverpayment.ToString(CultureInfo.InvariantCulture);
		        _numTk.PreSymbol = "-";
		        _sec.Add(_numTk.Copy());
		        _numTk.PreSymbol = "";
		        _numTk.Top += _numTk.Height;
		    }

			var line1 = new LineToken();

			line1.LineHeight = LINE_HEIGHT;
			line1.Width = NUM_COL_WIDTH;
			line1.Height = LINE_HEIGHT;
			// The rule sits LINE_HEIGHT above the next free row. For example, with _numTk.Top at
			// 1.5 the rule is drawn at 1.49, right under the last amount.
			line1.Top = (_numTk.Top - LINE_HEIGHT);

			line1.Left = 2.1f;
			_sec.Add(line1.Copy());

			// Both tops move by the same margin so the total's label and number stay on one row
			// below the rule.
			_labelTk.Top += LABEL_LINE_MARGIN;
			_numTk.Top += LABEL_LINE_MARGIN;

            // Outstanding ACV shows OutstandingACVSettlement when it is nonzero and falls back to
            // PaymentACV when it is zero.
            _labelTk.CurrentValue = RS.PTD_OUT_ACV;
			_sec.Add(_labelTk.Copy());
			_labelTk.Top += _labelTk.Height;

            // We need to check if any money has been applied to the ACV label,
            // if not then we need to show the payment ACV (Payment + payment to label or whatever).
            _numTk.CurrentValue = SysMath.CompareDoubles(_summary.OutstandingACVSettlement, 0) != 0
                                ? _summary.OutstandingACVSettlement.ToString(CultureInfo.InvariantCulture)
                                : _summary.PaymentACV.ToString(CultureInfo.InvariantCulture);
            _sec.Add(_numTk.Copy());
			_numTk.Top += _numTk.Height;

			#endregion
		}

		/// <summary>
		/// Lays out the RC benefits column, with the title at 3.4, labels at 3.55 and numbers at
		/// 5.4. Below the remaining RC total, it draws one of two payment blocks. The choice of
		/// block depends on outstanding, pending and overpayment amounts.
		/// </summary>
		void GenerateSecondColumn()
		{
			#region Column3

			_titleTk.Left = 3.4000F;
			_titleTk.Top = .0505f;
            _titleTk.CurrentValue = RS.PTD_RCBEN;
			_sec.Add(_titleTk.Copy());

			_labelTk.Left = 3.55f;

			_labelTk.Top = .2486f;
			_numTk.Left = 5.4f;
			_numTk.Top = .2486f;

            _labelTk.CurrentValue = RS.PTD_TOT_RCBEN;
			_sec.Add(_labelTk.Copy());
			_labelTk.Top += _labelTk.Height;

            _numTk.CurrentValue = _summary.EstimatedTotalRCBenefits.ToString(CultureInfo.InvariantCulture);
            _sec.Add(_numTk.Copy());
			_numTk.Top += _numTk.Height;


            // The ITV and over-limit deductions appear only when their amounts are nonzero; there
            // is no Show flag for them in this column.
            if (SysMath.CompareDoubles(_summary.RCITV, 0) != 0)
			{
                _labelTk.CurrentValue = RS.PTD_TOT_ITV;
				_sec.Add(_labelTk.Copy());
				_labelTk.Top += _labelTk.Height;

                _numTk.CurrentValue = _summary.RCITV.ToString(CultureInfo.InvariantCulture);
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

				_numTk.CurrentValue = _summary.RCOverLimits.ToString(CultureInfo.InvariantCulture);
				_numTk.PreSymbol = "-";
				_sec.Add(_numTk.Copy());
				_numTk.PreSymbol = "";
				_numTk.Top += _numTk.Height;
			}

            _labelTk.CurrentValue = RS.PTD_DEF_PAY;
			_sec.Add(_labelTk.Copy());
			_labelTk.Top += _labelTk.Height;

            _numTk.CurrentValue = _summary.DeferredPaymentsMade.ToString(CultureInfo.InvariantCulture);
            _numTk.PreSymbol = "-";
			_sec.Add(_numTk.Copy());
			_numTk.PreSymbol = "";
			_numTk.Top += _numTk.Height;

            _labelTk.CurrentValue = RS.PTD_LESS_DEF_PAY_PEND;
			_sec.Add(_labelTk.Copy());
			_labelTk.Top += _labelTk.Height;

            _numTk.CurrentValue = _summary.DeferredPaymentsPending.ToString(CultureInfo.InvariantCulture);
            _numTk.PreSymbol = "-";
			_sec.Add(_numTk.Copy());
			_numTk.PreSymbol = "";
			_numTk.Top += _numTk.Height;

			var line2 = new LineToken();

			line2.LineHeight = LINE_HEIGHT;
			line2.Width = NUM_COL_WIDTH;
			line2.Height = LINE_HEIGHT;
			line2.Top = (_numTk.Top - LINE_HEIGHT);

			line2.Left = 5.4f;
			_sec.Add(line2.Copy());

			_labelTk.Top += LABEL_LINE_MARGIN;
			_numTk.Top += LABEL_LINE_MARGIN;

            _labelTk.CurrentValue = RS.PTD_EST_REM_RC;
			_sec.Add(_labelTk.Copy());
			_labelTk.Top += _labelTk.Height;

            _numTk.CurrentValue = _summary.EstimatedRemainingRCBenefits.ToString(CultureInfo.InvariantCulture);
            _sec.Add(_numTk.Copy());
			_numTk.Top += _numTk.Height;

			// The lower payment block starts .2 below the row after the remaining RC total.
			float sntfTop = _numTk.Top + .2f;

            // Pending-payments block: used if outstanding ACV is nonzero, or if deferred pending,
            // overpayment or total pending is positive. Otherwise the else branch prints the
            // this-payment block.
            if (SysMath.CompareDoubles(_summary.OutstandingACVSettlement, 0) != 0
             || SysMath.CompareDoubles(_summary.DeferredPaymentsPending, 0) > 0
             || SysMath.CompareDoubles(_summary.OverPayment, 0) > 0
             || SysMath.CompareDoubles(_summary.TotalPaymentsPending, 0) > 0)
			{
				_titleTk.Left = 3.4000F;
                _titleTk.Top = sntfTop;

                if (_hightlight)
                {
                    // The added .05 stays on _titleTk after this method, because the reset at the
                    // end only touches colours, so the third column's title keeps the taller
                    // height.
                    _titleTk.Height += 0.05f;
                    _titleTk.BackGroundColor = HIGHLIGHT_COLOR;
				}
                _titleTk.CurrentValue = RS.PTD_SUM_PAYMENTS;
				_sec.Add(_titleTk.Copy());

				_labelTk.Left = 3.55f;

				// The label is re-anchored below the title. For example, if sntfTop is 1.4, the
				// first row starts at 1.55.
				_labelTk.Top = (sntfTop + LINE_FEED);

                _labelTk.CurrentValue = RS.PTD_OUT_ACV;
                if (_hightlight)
                {
                    // The colour stays on the template, so every later label in this block is also
                    // highlighted until the reset at the end of the method.
                    _labelTk.BackGroundColor = HIGHLIGHT_COLOR;
                }

				_sec.Add(_labelTk.Copy());
				_labelTk.Top += _labelTk.Height;

                // The number is re-anchored to the same top as the label so the first row of the
                // block lines up.
                _numTk.Top = (sntfTop + LINE_FEED);

                if (_hightlight)
                {
                    _numTk.BackGroundColor = HIGHLIGHT_COLOR;
                }
                _numTk.CurrentValue = _summary.OutstandingACVSettlement.ToString(CultureInfo.InvariantCulture);
                _sec.Add(_numTk.Copy());
				_numTk.Top += _numTk.Height;

                _labelTk.CurrentValue = RS.PTD_DEF_PAY_PEND;
				_sec.Add(_labelTk.Copy());
				_labelTk.Top += _labelTk.Height;

                _numTk.CurrentValue = _summary.DeferredPaymentsPending.ToString(CultureInfo.InvariantCulture);
                _sec.Add(_numTk.Copy());
				_numTk.Top += _numTk.Height;

                _labelTk.CurrentValue = RS.PTD_LESS_OP;
				_sec.Add(_labelTk.Copy());
				_labelTk.Top += _labelTk.Height;

                _numTk.CurrentValue = _summary.OverPayment.ToString(CultureInfo.InvariantCulture);
                _numTk.PreSymbol = "-";
				_sec.Add(_numTk.Copy());
				_numTk.PreSymbol = "";
				_numTk.Top += _numTk.Height;

				// Rule under the three pending amounts, highlighted along with the rest of the
				// block when _hightlight is set.
				var line4 = new LineToken();

				line4.LineHeight = LINE_HEIGHT;
				line4.Width = NUM_COL_WIDTH;
				line4.Height = LINE_HEIGHT;
				line4.Top = (_numTk.Top - LINE_HEIGHT);

				line4.Left = 5.4f;
			    if (_hightlight)
			    {
                    line4.BackGroundColor = HIGHLIGHT_COLOR;
			    }

				_sec.Add(line4.Copy());

                _labelTk.Top += LABEL_LINE_MARGIN;
                _numTk.Top += LABEL_LINE_MARGIN;

                // The pending total row follows the rule after LABEL_LINE_MARGIN.
                _labelTk.CurrentValue = RS.PTD_PAY_PEND;
				_sec.Add(_labelTk.Copy());
				_labelTk.Top += _labelTk.Height;

                _numTk.CurrentValue = _summary.TotalPaymentsPending.ToString(CultureInfo.InvariantCulture);
                _sec.Add(_numTk.Copy());
				_numTk.Top += _numTk.Height;
			}
			else
			{
				_titleTk.Left = 3.4000F;
                _titleTk.Top = sntfTop;

                if (_hightlight)
                {
                    _titleTk.Height += 0.05f;
                }
                _titleTk.CurrentValue = RS.PTD_SUM_THIS_PAY;
                if (_hightlight)
                {
                    _titleTk.BackGroundColor = HIGHLIGHT_COLOR;
                }
				_sec.Add(_titleTk.Copy());

				_labelTk.Left = 3.55f;

                _labelTk.Top = (sntfTop + LINE_FEED) ;

                _labelTk.CurrentValue = RS.PTD_ACV_PMT;
                if (_hightlight)
                {
                    _labelTk.BackGroundColor = HIGHLIGHT_COLOR;
                }
				_sec.Add(_labelTk.Copy());
				_labelTk.Top += _labelTk.Height;

                _numTk.Top = (sntfTop + LINE_FEED);

                if (_hightlight)
                {
                    _numTk.BackGroundColor = HIGHLIGHT_COLOR;
                }
                // A negative AdjustedACVSettlement is shown as it is; otherwise this row shows
                // PaymentACV.
                _numTk.CurrentValue = SysMath.IsNegative(_summary.AdjustedACVSettlement) ? _summary.AdjustedACVSettlement.ToString(CultureInfo.InvariantCulture) : _summary.PaymentACV.ToString(CultureInfo.InvariantCulture);
                _sec.Add(_numTk.Copy());
				_numTk.Top += _numTk.Height;

                _labelTk.CurrentValue = RS.PTD_DEF_PMT;
				_sec.Add(_labelTk.Copy());
				_labelTk.Top += _labelTk.Height;

                _numTk.CurrentValue = _summary.PaymentRCB.ToString(CultureInfo.InvariantCulture);
                _sec.Add(_numTk.Copy());
				_numTk.Top += _numTk.Height;

                _labelTk.CurrentValue = RS.PTD_LESS_OP;
				_sec.Add(_labelTk.Copy());
				_labelTk.Top += _labelTk.Height;

                // Same test as the ACV row. A negative adjusted settlement deducts OverPayment;
                // otherwise PaymentBorrowedFromOverage is deducted.
                _numTk.CurrentValue = SysMath.IsNegative(_summary.AdjustedACVSettlement)
                                    ? _summary.OverPayment.ToString(CultureInfo.InvariantCulture)
                                    : _summary.PaymentBorrowedFromOverage.ToString(CultureInfo.InvariantCulture);
				_numTk.PreSymbol = "-";
				_sec.Add(_numTk.Copy());
				_numTk.PreSymbol = "";
				_numTk.Top += _numTk.Height;

                var line = new LineToken();

				line.LineHeight = LINE_HEIGHT;
				line.Width = NUM_COL_WIDTH;
                if (_hightlight)
                {
                    line.BackGroundColor = HIGHLIGHT_COLOR;
                }
                line.Height = LINE_HEIGHT;
				line.Top = (_numTk.Top - LINE_HEIGHT);

				line.Left = 5.4f;
				_sec.Add(line.Copy());

                // In highlighted mode the margin is skipped, so the total row sits directly under
                // the rule.
                if (!_hightlight)
                {
                    _labelTk.Top += LABEL_LINE_MARGIN;
                    _numTk.Top += LABEL_LINE_MARGIN;
                }

                // Total payment row, which takes PaymentTotal from the summary as it is.
                _labelTk.CurrentValue = RS.PTD_TOT_PMT;
				_sec.Add(_labelTk.Copy());
				_labelTk.Top += _labelTk.Height;

                _numTk.CurrentValue = _summary.PaymentTotal.ToString(CultureInfo.InvariantCulture);
                _sec.Add(_numTk.Copy());
				_numTk.Top += _numTk.Height;
			}
			// Colours are cleared here so the third column's tokens are not drawn with the
			// highlight from the payment block.
			_numTk.BackGroundColor = Color.Transparent;
		    _labelTk.BackGroundColor = Color.Transparent;
            _titleTk.BackGroundColor = Color.Transparent;
			#endregion
		}

		/// <summary>
		/// Lays out the claim payments column, with the title at 6.7, labels at 6.85 and numbers at
		/// 8.7. It prints loss-of-use and other payments, then a rule, then total indemnity. Its
		/// rows start at .2486 like the other columns.
		/// </summary>
		void GenerateThirdColumn()
		{

			#region Column2

			_titleTk.Left = 6.7F;
			_titleTk.Top = .0505f;
            _titleTk.CurrentValue = RS.PTD_CLM_SUM_PMTS;
			_sec.Add(_titleTk.Copy());

			_labelTk.Left = 6.85F;

			_labelTk.Top = (.2486f);

			_numTk.Left = 8.7f;
			_numTk.Top = .2486f ;


            _labelTk.CurrentValue = RS.PTD_LOU;
			_sec.Add(_labelTk.Copy());
			_labelTk.Top += _labelTk.Height;

            _numTk.CurrentValue = _summary.LossOfUsePayments.ToString(CultureInfo.InvariantCulture);
            _sec.Add(_numTk.Copy());
			_numTk.Top += _numTk.Height;

            _labelTk.CurrentValue = RS.PTD_DWELL_PP;
			_sec.Add(_labelTk.Copy());
			_labelTk.Top += _labelTk.Height;

            _numTk.CurrentValue = _summary.NonLossOfUsePayments.ToString(CultureInfo.InvariantCulture);
			_sec.Add(_numTk.Copy());
			_numTk.Top += _numTk.Height;

			// This rule is drawn the same way as the first column's rule: LINE_HEIGHT above the
			// row after the last payment.
			var line3 = new LineToken();

			line3.LineHeight = LINE_HEIGHT;
			line3.Width = NUM_COL_WIDTH;
			line3.Height = LINE_HEIGHT;
			line3.Top = (_numTk.Top - LINE_HEIGHT);

			line3.Left = 8.7f;
			_sec.Add(line3.Copy());

			_labelTk.Top += LABEL_LINE_MARGIN;
			_numTk.Top += LABEL_LINE_MARGIN;

            _labelTk.CurrentValue = RS.PTD_TOT;
			_sec.Add(_labelTk.Copy());
			_labelTk.Top += _labelTk.Height;

            _numTk.CurrentValue = _summary.TotalIndemnity.ToString(CultureInfo.InvariantCulture);
            _sec.Add(_numTk.Copy());
			_numTk.Top += _numTk.Height;
			#endregion
		}

		/// <summary>
		/// Each call adds every column again to the same _sec, so it should be called once per
		/// instance. The order matters because the second column resets the template colours before
		/// the third column uses them. Height is set from Section.TotalHeight over the added
		/// children.
		/// </summary>
		public Section GetSection()
		{
			GenerateFirstColumn();
			GenerateSecondColumn();
			GenerateThirdColumn();


			_sec.SizeToContents = true;
			_sec.Height = Section.TotalHeight(_sec.Children);
			return _sec;
		}
	}
}
