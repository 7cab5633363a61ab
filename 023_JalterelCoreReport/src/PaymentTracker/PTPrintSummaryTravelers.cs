/*
 * Builds one report section: a block with the claim rep's name, phone, reference name and address,
 * then a ten-column table with one row per coverage, an optional loss of use row, a rule line and
 * a totals row. GetSection calls the four private writers in a fixed order, and they pass position
 * from one to the next through the shared template tokens. The claim rep block leaves _titleTk.Top
 * on its last line, and the header row is placed below it. Coverage rows count down from the
 * header's Top, and the totals start below the Top that _numTk had on the last row.
 * _deductibleTotal is filled while coverage rows are written and is printed in the totals, so the
 * writers must run in this order.
 */
using System.Linq;
using Sketch.CoreInterface;
using Jalterel.Core.Calculations;
using Jalterel.Core.Collections;
using Jalterel.Core.Project;
using Jalterel.Core.Project.Contact;
using Jalterel.Core.Project.Extensions.Contact;
using Jalterel.Core.Project.Extensions.EstimateDoc;
using Jalterel.Core.Project.Extensions;
using Jalterel.Core.Project.PaymentTracker;
using Jalterel.Core.Project.ProjDoc;
using Jalterel.Core.Project.Report;
using Jalterel.Core.ResourceStrings.Report;
using SRCContact = Jalterel.Core.ResourceStrings.Data.RS;


namespace Jalterel.Core.Report.PaymentTracker
{
    /// <summary>
    /// Meant for one GetSection call per instance: the template tokens keep their last positions
    /// and _sec keeps its children, so a second call would add another full set of tokens to the
    /// same section.
    /// </summary>
    public class PTPrintSummaryTravelers
    {
        #region constants
        //Claim Rep
        const float CLAIM_REP_REFERENCE_INFO_ROW_1_TOP = 0.11F;
        /// <summary>
        /// Vertical step between rows. Claim rep rows, each coverage row, the loss of use row and
        /// the gap from the last row down to the rule line all advance by 0.18.
        /// </summary>
        const float ROW_HEIGHT = 0.18f;

        /// <summary>
        /// Gap between columns of the claim rep block: the value column starts at 0.01 + 0.99 +
        /// 0.15 = 1.15, the phone label at 1.15 + 1.5 + 0.15 = 2.8 and the phone value at 2.8 + 1 +
        /// 0.15 = 3.95.
        /// </summary>
        const float CLAIM_REP_REFERENCE_INFO_COL_MARGIN = 0.15f;
        const float CLAIM_REP_INFO_COL_1_LEFT = 0.01f;
        const float CLAIM_REP_INFO_COL_1_WIDTH = 0.99f;
        const float CLAIM_REP_NAME_VALUE_WIDTH = 1.5f;
        const float CLAIM_REP_COMPANY_VALUE_WIDTH = 1.5f;
        const float CLAIM_REP_ADDRESS_VALUE_WIDTH = 1.5f;
        const float CLAIM_REP_PHONE_LABEL_WIDTH = 1f;
        const float CLAIM_REP_PHONE_VALUE_WIDTH = 1f;

        //Coverages
        const float COVERAGES_TOP_MARGIN = 0.5f;
        /// <summary>
        /// Left edge of the coverage table; each later column starts at the previous column's left
        /// plus that column's width plus COVERAGES_COLUMN_MARGIN.
        /// </summary>
        const float COVERAGES_LEFT = 0.125f;
        const float COVERAGES_COLUMN_MARGIN = 0.15f;

        /// <summary>
        /// Column widths in heading order. With the 0.15 margin the lefts come out as Coverage
        /// 0.125, Limit 1.275, RCV 2.175, Depreciation 3.075, ACV 3.975, Deductible 4.875, Prior
        /// Payments 5.775, Pending 6.675, Total 7.775 and Amounts Available 8.675, so the last
        /// column ends at 9.625.
        /// </summary>
        const float COVERAGE_COLUMN_WIDTH = 1.00f;
        const float LIMIT_COLUMN_WIDTH = 0.75f;
        const float RCV_COLUMN_WIDTH = 0.75f;
        const float DEPRECIATION_COLUMN_WIDTH = 0.75f;
        const float ACV_COLUMN_WIDTH = 0.75f;
        const float DEDUCTIBLE_COLUMN_WIDTH = 0.75f;
        const float PRIOR_PAYMENTS_COLUMN_WIDTH = 0.75f;
        const float PENDING_PAYMENTS_COLUMN_WIDTH = 0.95f;
        const float TOTAL_PAYMENTS_COLUMN_WIDTH = 0.75f;
        const float AMOUNTS_AVAILABLE_COLUMN_WIDTH = 0.95f;

        //Lines
        const float LINE_TOKEN_HEIGHT = 0.01f;
        /// <summary>
        /// The rule above the totals runs from 0.01 to 9.76, a little past the 9.625 right edge of
        /// the last column.
        /// </summary>
        const float LINE_TOKEN_WIDTH = 9.75f;

        const float LINE_TOKEN_LEFT = 0.01f;
        #endregion

        #region member vars
        /// <summary>
        /// Source of the estimate data (contacts, coverage docs, limits) and of the payment amounts
        /// per coverage.
        /// </summary>
        private readonly PTInfo _ptInfo;
        /// <summary>
        /// Section that every token is added to and that GetSection returns.
        /// </summary>
        private readonly Section _sec;
        /// <summary>
        /// _titleTk, _labelTk and _numTk are templates. Each writer moves and relabels one, then
        /// adds a Copy, because the same object goes on to the next cell. Their Top values also
        /// carry the vertical position from one writer to the next.
        /// </summary>
        private readonly TextToken _titleTk;
        private readonly TextToken _labelTk;
        private readonly NumericToken _numTk;
        /// <summary>
        /// Sum of every coverage's deductible. WriteCoveragesData resets and fills it, and
        /// WriteTotalsRow prints it. It also takes in deductibles of zero or below, even though
        /// those rows show no deductible cell.
        /// </summary>
        private double _deductibleTotal;

        #endregion

        #region ctor
        /// <summary>
        /// Creates the three templates from the base section's orientation data and gives them
        /// fonts and sizes; positions and values are set later by the writers.
        /// </summary>
        public PTPrintSummaryTravelers(PTInfo ptInfo, Section baseSection)
        {
            this._titleTk = new TextToken(baseSection.OrientationData);
            // The label template wraps its text within its width, while the row step below stays
            // 0.18.
            this._labelTk = new TextToken(baseSection.OrientationData);
            this._numTk = new NumericToken(baseSection.OrientationData);
            this._ptInfo = ptInfo;
            this._sec = (Section)baseSection.Copy();

            this._titleTk.Font = FontCache.GetFont("Times New Roman", 8, System.Drawing.FontStyle.Bold);
            this._titleTk.Name = "TITLE";
            this._titleTk.Height = 0.1369f;
            this._titleTk.Width = 1.7102f;

            this._labelTk.Font = FontCache.GetFont("Times New Roman", 8);
            this._labelTk.WrappingStyle = WrapStyle.Wrap;
            this._labelTk.Name = "LABEL";
            this._labelTk.Height = 0.1369f;
            this._labelTk.Width = 1.85f;

            // Numbers share the regular 8 point label font and print with two decimals, a currency
            // symbol and thousands separators.
            this._numTk.Font = _labelTk.Font;
            this._numTk.DecimalPlaces = 2;
            this._numTk.CurrencySymbol = true;
            this._numTk.Name = "NUMBER";
            this._numTk.UseCommas = true;
            this._numTk.Height = 0.1369f;
            this._numTk.Width = 1f;
            this._numTk.Alignment = TextAlign.Center;
        }
        #endregion

        #region public methods
        /// <summary>
        /// Returns _sec itself, the object this instance kept adding tokens to.
        /// </summary>
        public Section GetSection()
        {
            //write Claim Info...

            WriteClaimRepInfo(this._titleTk);
            WriteHeaderRow();
            WriteCoveragesData();
            WriteTotalsRow();

            //lastly switch the height to the content height
            this._sec.Left = 0;
            this._sec.Width = 10;
            this._sec.SizeToContents = true;
            // The height is replaced by Section.TotalHeight computed over the tokens just added.
            this._sec.Height = Section.TotalHeight(this._sec.Children);

            return this._sec;
        }
        #endregion

        #region private functions
        /// <summary>
        /// Lays out rows starting at Top 0.11: the name, with a phone on the same row when one is
        /// found, then an optional reference row, then an optional address whose lines stack
        /// beneath. The token passed in is moved in place, so its Top ends on the last line
        /// written.
        /// </summary>
        private void WriteClaimRepInfo(TextToken token)
        {
            //write claim rep data...
            IClaimRepDoc claimRep = this._ptInfo.EstData.Estimate.Contacts.ClaimRep;
            token.Top = CLAIM_REP_REFERENCE_INFO_ROW_1_TOP;
            token.Left = CLAIM_REP_INFO_COL_1_LEFT;
            token.Width = CLAIM_REP_INFO_COL_1_WIDTH;
            token.Alignment = TextAlign.Left;
            token.CurrentValue = $"{RS.RES_TOK_263}:";
            this._sec.Add(token.Copy());

            // Value column: 0.01 + 0.99 + 0.15 = 1.15.
            token.Left += CLAIM_REP_INFO_COL_1_WIDTH + CLAIM_REP_REFERENCE_INFO_COL_MARGIN;
            token.Width = CLAIM_REP_NAME_VALUE_WIDTH;
            token.Alignment = TextAlign.Right;
            token.CurrentValue = claimRep.Name;
            this._sec.Add(token.Copy());

            // Phone choice: use the primary phone when GetPrimaryPhone returns one that isn't
            // empty, otherwise the first non-null, non-empty item. With no items nothing is chosen
            // and both phone cells are left out.
            IContactMethodsDoc contactMethodsDoc = claimRep.ContactMethods;
            IPhoneDoc primaryPhone = null;
            if (contactMethodsDoc.Items.Count > 0)
            {
                if (!contactMethodsDoc.GetPrimaryPhone(out primaryPhone) || primaryPhone == null || primaryPhone.IsPhoneEmpty())
                {
                    // Reset so that a failed or empty primary result is not printed when no
                    // fallback item qualifies.
                    primaryPhone = null;

                    foreach (var item in contactMethodsDoc.Items)
                    {
                        if (item != null && !item.IsPhoneEmpty())
                        {
                            primaryPhone = item;
                            break;
                        }
                    }
                }
            }

            if (primaryPhone != null)
            {
                // The phone label goes at 1.15 + 1.5 + 0.15 = 2.8 on the name row, since Top
                // hasn't moved yet.
                token.Left += CLAIM_REP_NAME_VALUE_WIDTH + CLAIM_REP_REFERENCE_INFO_COL_MARGIN;
                token.Width = CLAIM_REP_PHONE_LABEL_WIDTH;
                token.Alignment = TextAlign.Left;
                token.CurrentValue = $"{primaryPhone.Type}:";
                this._sec.Add(token.Copy());

                token.Left += CLAIM_REP_PHONE_LABEL_WIDTH + CLAIM_REP_REFERENCE_INFO_COL_MARGIN;
                token.Width = CLAIM_REP_PHONE_VALUE_WIDTH;
                token.Alignment = TextAlign.Right;
                // GetFullPhoneNumber receives the CONTACT_EXT_ resource and the
                // AvailPhExtInDocInps availability flag from the general data provider, and its
                // result is the printed number.
                token.CurrentValue = primaryPhone.GetFullPhoneNumber(SRCContact.CONTACT_EXT_, this._ptInfo.EstData.GetGeneralDataProvider().IsAvailable(AvailableEnum.AvailPhExtInDocInps));
                this._sec.Add(token.Copy());
            }

            // Reference row only when its name isn't null or empty. Left is reset to the label
            // column because the phone cells moved it to the right.
            if (!string.IsNullOrEmpty(this._ptInfo.EstData.Estimate.Contacts.Reference.Name))
            {
                token.Top += ROW_HEIGHT;
                token.Left = CLAIM_REP_INFO_COL_1_LEFT;
                token.Width = CLAIM_REP_INFO_COL_1_WIDTH;
                token.Alignment = TextAlign.Left;
                token.CurrentValue = $"{RS.RES_TOK_307}:";
                this._sec.Add(token.Copy());

                token.Left += CLAIM_REP_INFO_COL_1_WIDTH + CLAIM_REP_REFERENCE_INFO_COL_MARGIN;
                token.Width = CLAIM_REP_NAME_VALUE_WIDTH;
                token.Alignment = TextAlign.Right;
                token.CurrentValue = this._ptInfo.EstData.Estimate.Contacts.Reference.Name;
                this._sec.Add(token.Copy());
            }

            //write claim rep address info...
            var addresses = claimRep.Addresses;
            // Prefer the first non-null address marked Primary, else the first non-null one. With
            // no usable address the block ends after the name or reference row.
            IAddressDoc primaryAddress = addresses.Items.FirstOrDefault(currentAddress => currentAddress != null && currentAddress.Primary);
            if (primaryAddress == null)
            {
                primaryAddress = addresses.Items.FirstOrDefault(currentAddress => currentAddress != null);
            }

            IAddressDoc addressToUse = primaryAddress;
            if (addressToUse != null)
            {
                token.Left = CLAIM_REP_INFO_COL_1_LEFT;
                token.Width = CLAIM_REP_INFO_COL_1_WIDTH;
                // The address starts a new row below the last one written: row 2 without a
                // reference row, row 3 with one.
                token.Top += ROW_HEIGHT;
                token.Alignment = TextAlign.Left;
                token.CurrentValue = $"{addressToUse.Type}:";
                this._sec.Add(token.Copy());

                token.Left += CLAIM_REP_INFO_COL_1_WIDTH + CLAIM_REP_REFERENCE_INFO_COL_MARGIN;
                token.Width = CLAIM_REP_ADDRESS_VALUE_WIDTH;
                token.Alignment = TextAlign.Right;

                // Street lines step down by the token height, 0.1369, not by ROW_HEIGHT, so the
                // address stays compact; empty lines take no space.
                if (!string.IsNullOrEmpty(addressToUse.Street))
                {
                    token.CurrentValue = addressToUse.Street;
                    this._sec.Add(token.Copy());
                    token.Top += token.Height;
                }

                string street2 = addressToUse.Street2;
                if (!string.IsNullOrEmpty(street2))
                {
                    token.CurrentValue = street2;
                    this._sec.Add(token.Copy());
                    token.Top += token.Height;
                }

                string street3 = addressToUse.Street3;
                if (!string.IsNullOrEmpty(street3))
                {
                    token.CurrentValue = street3;
                    this._sec.Add(token.Copy());
                    token.Top += token.Height;
                }

                // City, state and postal line is always written, and Top is not advanced after it.
                // Example: with no reference and one street line, the street sits at 0.29 and this
                // line at 0.29 + 0.1369 = 0.4269.
                token.CurrentValue = addressToUse.CityStatePostal();
                this._sec.Add(token.Copy());
            }
        }

        /// <summary>
        /// Starts 0.1369 + 0.5 below wherever the claim rep block left _titleTk.Top, e.g. 0.4269 +
        /// 0.6369 = 1.0638, and writes ten bold headings left to right. _titleTk.Top then holds the
        /// header row's Top for WriteCoveragesData.
        /// </summary>
        private void WriteHeaderRow()
        {
            //Coverage Header ----------------
            this._titleTk.Top += this._titleTk.Height + COVERAGES_TOP_MARGIN;
            // Left is reset because the claim rep block left it in the value or phone column.
            this._titleTk.Left = COVERAGES_LEFT;
            this._titleTk.Width = COVERAGE_COLUMN_WIDTH;
            // The Coverage heading is right aligned like the coverage names beneath it; the amount
            // headings are centred like the numbers.
            this._titleTk.Alignment = TextAlign.Right;
            this._titleTk.CurrentValue = RS.RES_TOK_3031; //Coverage
            this._sec.Add(this._titleTk.Copy());

            //Limit Header Token
            this._titleTk.Left += COVERAGE_COLUMN_WIDTH + COVERAGES_COLUMN_MARGIN;
            this._titleTk.Width = LIMIT_COLUMN_WIDTH;
            this._titleTk.Alignment = TextAlign.Center;
            this._titleTk.CurrentValue = RS.RES_TOK_4365; //Limit
            this._sec.Add(this._titleTk.Copy());

            //RCV Header Token
            this._titleTk.Left += LIMIT_COLUMN_WIDTH + COVERAGES_COLUMN_MARGIN;
            this._titleTk.Width = RCV_COLUMN_WIDTH;
            this._titleTk.Alignment = TextAlign.Center;
            this._titleTk.CurrentValue = RS.RES_TOK_100; //RCV
            this._sec.Add(this._titleTk.Copy());

            //Depreciation Header Token
            this._titleTk.Left += RCV_COLUMN_WIDTH + COVERAGES_COLUMN_MARGIN;
            this._titleTk.Width = DEPRECIATION_COLUMN_WIDTH;
            this._titleTk.Alignment = TextAlign.Center;
            this._titleTk.CurrentValue = RS.RES_TOK_770;
            this._sec.Add(this._titleTk.Copy());

            //ACV Header Token
            this._titleTk.Left += DEPRECIATION_COLUMN_WIDTH + COVERAGES_COLUMN_MARGIN;
            this._titleTk.Width = ACV_COLUMN_WIDTH;
            this._titleTk.Alignment = TextAlign.Center;
            this._titleTk.CurrentValue = RS.RES_TOK_1143;
            this._sec.Add(this._titleTk.Copy());

            //Deductible Header Token
            this._titleTk.Left += ACV_COLUMN_WIDTH + COVERAGES_COLUMN_MARGIN;
            this._titleTk.Width = DEDUCTIBLE_COLUMN_WIDTH;
            this._titleTk.Alignment = TextAlign.Center;
            this._titleTk.CurrentValue = RS.RES_TOK_346;
            this._sec.Add(this._titleTk.Copy());

            //Prior Payments Header Token
            this._titleTk.Left += DEDUCTIBLE_COLUMN_WIDTH + COVERAGES_COLUMN_MARGIN;
            this._titleTk.Width = PRIOR_PAYMENTS_COLUMN_WIDTH;
            this._titleTk.Alignment = TextAlign.Center;
            this._titleTk.CurrentValue = RS.RES_TOK_20148; //Prior Payments
            this._sec.Add(this._titleTk.Copy());

            //Pending Payments Header Token
            this._titleTk.Left += PRIOR_PAYMENTS_COLUMN_WIDTH + COVERAGES_COLUMN_MARGIN;
            this._titleTk.Width = PENDING_PAYMENTS_COLUMN_WIDTH;
            this._titleTk.Alignment = TextAlign.Center;
            this._titleTk.CurrentValue = RS.RES_TOK_20149; //Pending Payments
            this._sec.Add(this._titleTk.Copy());

            //Total Payments Header Token
            this._titleTk.Left += PENDING_PAYMENTS_COLUMN_WIDTH + COVERAGES_COLUMN_MARGIN;
            this._titleTk.Width = TOTAL_PAYMENTS_COLUMN_WIDTH;
            this._titleTk.Alignment = TextAlign.Center;
            this._titleTk.CurrentValue = RS.RES_TOK_1844; //Total Payments
            this._sec.Add(this._titleTk.Copy());

            //Amounts Available Header Token
            this._titleTk.Left += TOTAL_PAYMENTS_COLUMN_WIDTH + COVERAGES_COLUMN_MARGIN;
            this._titleTk.Width = AMOUNTS_AVAILABLE_COLUMN_WIDTH;
            this._titleTk.Alignment = TextAlign.Center;
            this._titleTk.CurrentValue = RS.RES_TOK_20150; //Amounts Available
            this._sec.Add(this._titleTk.Copy());
        }

        /// <summary>
        /// Writes one row per CovDataList entry, keyed by coverage id, each row 0.18 below the
        /// last, then a loss of use row when that paid amount is above zero. Every per-row amount
        /// is requested with a one-item CoverageIDList holding only that row's key.
        /// </summary>
        private void WriteCoveragesData()
        {
            //Write coverage data
            this._labelTk.Top = this._titleTk.Top;
            this._labelTk.Width = COVERAGE_COLUMN_WIDTH; //use the same column size that the header was using.
            this._labelTk.Left = COVERAGES_LEFT;
            this._labelTk.Alignment = TextAlign.Right;
            this._numTk.Alignment = TextAlign.Center;

            var wsAmounts = this._ptInfo.Amounts.WSAmounts;
            var covDataList = this._ptInfo.Amounts.CovDataList;
            // Reset so the sum covers only the rows written in this call.
            this._deductibleTotal = 0;

            foreach (var currentCovPair in covDataList)
            {
                int currentCovKey = currentCovPair.Key;
                var currentCovData = currentCovPair.Value;
                // A fresh one-item list per coverage, reused by every lookup in this row.
                var coverageIDList = new CoverageIDList();
                coverageIDList.Add(currentCovKey);
                var priorPayments = wsAmounts.GetTotNonLOUPaid(coverageIDList);
                var pendingPayments = wsAmounts.GetTotalPaymentPending(coverageIDList);

                ICoverageDoc coverageDoc;

                //======================================
                #region Coverage Name Column
                this._labelTk.Top += ROW_HEIGHT;
                this._labelTk.CurrentValue = currentCovData.CoverageName;
                this._sec.Add(this._labelTk.Copy());
                #endregion

                //======================================
                #region Limit Column
                this._numTk.Top = this._labelTk.Top;
                // Each row resets Left to the Limit column at 1.275 and then steps right, so cells
                // line up with the headings even when a cell is skipped.
                this._numTk.Left = COVERAGES_LEFT + COVERAGE_COLUMN_WIDTH + COVERAGES_COLUMN_MARGIN;

                // The limit is printed only when the estimate has a coverage doc for this key and
                // its policy limit is above zero. Otherwise the cell stays blank, but Left still
                // advances below.
                if (this._ptInfo.EstData.Estimate.Get(currentCovKey, out coverageDoc))
                {
                    double limitTotal = this._ptInfo.EstData.Estimate.GetPolicyLimitAmount(coverageDoc);
                    if (!SysMath.IsZeroOrNegative(limitTotal))
                    {
                        this._numTk.Width = LIMIT_COLUMN_WIDTH;
                        // Amounts are given to the token as invariant-culture strings, so '.' is
                        // the decimal separator whatever the thread's culture.
                        this._numTk.CurrentValue =
                            limitTotal.ToString(System.Globalization.CultureInfo.InvariantCulture);
                        this._sec.Add(this._numTk.Copy());
                    }
                }
                #endregion

                //======================================
                #region RCV Column
                this._numTk.Width = RCV_COLUMN_WIDTH;
                // RCV column: 1.275 + 0.75 + 0.15 = 2.175.
                this._numTk.Left +=
                LIMIT_COLUMN_WIDTH + COVERAGES_COLUMN_MARGIN;
                this._numTk.CurrentValue = wsAmounts.GetWorksheetDataPiece(PTDataPiece.ReplacementCost, coverageIDList)
                    .ToString(System.Globalization.CultureInfo.InvariantCulture);
                this._sec.Add(this._numTk.Copy());
                #endregion

                //======================================
                #region Depreciation Column

                this._numTk.Width = DEPRECIATION_COLUMN_WIDTH;
                this._numTk.Left += RCV_COLUMN_WIDTH + COVERAGES_COLUMN_MARGIN;
                // This column shows depreciation plus sales tax, and the totals row adds the same
                // two pieces.
                this._numTk.CurrentValue = (wsAmounts.GetWorksheetDataPiece(PTDataPiece.Depreciation, coverageIDList) +
                                            wsAmounts.GetWorksheetDataPiece(PTDataPiece.SalesTax, coverageIDList))
                    .ToString(System.Globalization.CultureInfo.InvariantCulture);
                this._sec.Add(this._numTk.Copy());

                #endregion

                //======================================
                #region ACV Column

                this._numTk.Width = ACV_COLUMN_WIDTH;
                this._numTk.Left += DEPRECIATION_COLUMN_WIDTH + COVERAGES_COLUMN_MARGIN;
                this._numTk.CurrentValue = wsAmounts.GetACVTotal(coverageIDList)
                    .ToString(System.Globalization.CultureInfo.InvariantCulture);
                this._sec.Add(this._numTk.Copy());

                #endregion

                //======================================
                #region Deductible Column

                this._numTk.Left += ACV_COLUMN_WIDTH + COVERAGES_COLUMN_MARGIN;
                // The deductible comes from the coverage data, not the worksheet. It is added to
                // the total before the check, so zero or negative values still reach
                // _deductibleTotal.
                double cvDeductible = currentCovData.Deductible;
                this._deductibleTotal += cvDeductible;

                if (cvDeductible > 0)
                {
                    this._numTk.Width = DEDUCTIBLE_COLUMN_WIDTH;
                    this._numTk.CurrentValue = cvDeductible.ToString(System.Globalization.CultureInfo.InvariantCulture);
                    this._sec.Add(this._numTk.Copy());
                }

                #endregion

                //======================================
                #region Prior Payments Column

                this._numTk.Width = PRIOR_PAYMENTS_COLUMN_WIDTH;
                this._numTk.Left += DEDUCTIBLE_COLUMN_WIDTH + COVERAGES_COLUMN_MARGIN;
                this._numTk.CurrentValue = priorPayments.ToString(System.Globalization.CultureInfo.InvariantCulture);
                this._sec.Add(this._numTk.Copy());

                #endregion

                //======================================
                #region Pending Payments Column

                this._numTk.Width = PENDING_PAYMENTS_COLUMN_WIDTH;
                this._numTk.Left += PRIOR_PAYMENTS_COLUMN_WIDTH + COVERAGES_COLUMN_MARGIN;
                this._numTk.CurrentValue = pendingPayments.ToString(System.Globalization.CultureInfo.InvariantCulture);
                this._sec.Add(this._numTk.Copy());

                #endregion

                //======================================
                #region Total Payments Column

                this._numTk.Width = TOTAL_PAYMENTS_COLUMN_WIDTH;
                this._numTk.Left += PENDING_PAYMENTS_COLUMN_WIDTH + COVERAGES_COLUMN_MARGIN;
                // Row total is the prior and pending amounts fetched at the top of the loop, added
                // together.
                this._numTk.CurrentValue = (priorPayments + pendingPayments).ToString(System.Globalization.CultureInfo.InvariantCulture);
                this._sec.Add(this._numTk.Copy());

                #endregion

                //======================================
                #region Amounts Available Column

                this._numTk.Width = AMOUNTS_AVAILABLE_COLUMN_WIDTH;
                this._numTk.Left += TOTAL_PAYMENTS_COLUMN_WIDTH + COVERAGES_COLUMN_MARGIN;
                // Amounts Available comes from GetRCBEstRem for this coverage alone.
                this._numTk.CurrentValue = wsAmounts.GetRCBEstRem(coverageIDList)
                    .ToString(System.Globalization.CultureInfo.InvariantCulture);
                this._sec.Add(this._numTk.Copy());

                #endregion
            }

            //Write Loss Of Use numbers if the total paid is greater than 0
            var covLOUPaid = wsAmounts.GetTotLOUPaid(covDataList.Keys);
            if (covLOUPaid > 0)
            {
                this._labelTk.Top += ROW_HEIGHT;
                this._labelTk.CurrentValue = RS.RES_TOK_2873;
                this._sec.Add(this._labelTk.Copy());

                this._numTk.Top = this._labelTk.Top;
                this._numTk.Left = COVERAGES_LEFT + COVERAGE_COLUMN_WIDTH + COVERAGES_COLUMN_MARGIN;
                // The limit here comes from the estimate's loss of use coverage limit rather than
                // from a coverage doc, and is shown only when above zero.
                var lossOfUseLimitTotal = this._ptInfo.EstData.Estimate.Adm.CoverageLossInfo.Coverages.LossOfUseCovLimit;
                if (lossOfUseLimitTotal > 0)
                {
                    this._numTk.Width = LIMIT_COLUMN_WIDTH;
                    this._numTk.CurrentValue = lossOfUseLimitTotal.ToString(System.Globalization.CultureInfo.InvariantCulture);
                    this._sec.Add(this._numTk.Copy());
                }

                // Skips the RCV, Depreciation, ACV and Deductible cells: 1.275 + 1.65 = 2.925,
                // then 3.825, 4.725 and 5.625. The margin added below brings Left to 5.775, the
                // Prior Payments column.
                this._numTk.Left += LIMIT_COLUMN_WIDTH + COVERAGES_COLUMN_MARGIN + RCV_COLUMN_WIDTH;
                this._numTk.Left += COVERAGES_COLUMN_MARGIN + DEPRECIATION_COLUMN_WIDTH;
                this._numTk.Left += COVERAGES_COLUMN_MARGIN + ACV_COLUMN_WIDTH;
                this._numTk.Left += COVERAGES_COLUMN_MARGIN + DEDUCTIBLE_COLUMN_WIDTH;

                //Prior Payments
                this._numTk.Width = PRIOR_PAYMENTS_COLUMN_WIDTH;
                this._numTk.Left += COVERAGES_COLUMN_MARGIN;
                this._numTk.CurrentValue = covLOUPaid.ToString(System.Globalization.CultureInfo.InvariantCulture);
                this._sec.Add(this._numTk.Copy());

                //Total Payments
                this._numTk.Left += PRIOR_PAYMENTS_COLUMN_WIDTH + COVERAGES_COLUMN_MARGIN;
                this._numTk.Width = TOTAL_PAYMENTS_COLUMN_WIDTH;
                this._numTk.Left += PENDING_PAYMENTS_COLUMN_WIDTH + COVERAGES_COLUMN_MARGIN;
                this._numTk.CurrentValue = covLOUPaid.ToString(System.Globalization.CultureInfo.InvariantCulture);
                this._sec.Add(this._numTk.Copy());
            }

            
        }

        /// <summary>
        /// Draws a rule below the last row written, then the Totals label and eight amounts taken
        /// over all coverage keys at once; the Limit column gets no total.
        /// </summary>
        private void WriteTotalsRow()
        {
            var ws = this._ptInfo.Amounts.WSAmounts;
            var covKeys = this._ptInfo.Amounts.CovDataList.Keys;
            var covIDList = new CoverageIDList(covKeys);

            var totalLouPaid = ws.GetTotLOUPaid(covKeys);
            // Prior payments here add loss of use paid to the non-LOU total. This matches the rows
            // above, which include a loss of use row whenever that amount is above zero.
            var priorPayments = ws.GetTotNonLOUPaid(covIDList) + totalLouPaid;
            var pendingPayments = ws.GetTotalPaymentPending(covIDList);

            //lines right above the totals area
            LineToken lt = new LineToken(this._sec.OrientationData);
            lt.LineHeight = LINE_TOKEN_HEIGHT;
            lt.Height = LINE_TOKEN_HEIGHT;
            lt.Width = LINE_TOKEN_WIDTH;
            lt.Left = LINE_TOKEN_LEFT;
            // _numTk.Top was last set on the final data row, coverage or loss of use, so the rule
            // lands 0.18 below it.
            lt.Top = this._numTk.Top + ROW_HEIGHT;
            this._sec.Add(lt.Copy());

            //Totals Label
            this._labelTk.Top = lt.Top + 0.09f;
            this._labelTk.CurrentValue = RS.RES_TOK_6390; //Totals
            this._sec.Add(this._labelTk.Copy());

            //RCV Column
            this._numTk.Top = this._labelTk.Top;
            this._numTk.Width = RCV_COLUMN_WIDTH;
            // 2.175 is the RCV column's left, 0.125 + 1.0 + 0.15 + 0.75 + 0.15. It is set directly
            // because no Limit total is written.
            this._numTk.Left = 2.175f;
            this._numTk.CurrentValue = ws.GetWorksheetDataPiece(PTDataPiece.ReplacementCost, covIDList).ToString(System.Globalization.CultureInfo.InvariantCulture);
            this._sec.Add(this._numTk.Copy());

            //Depreciation Column
            this._numTk.Width = DEPRECIATION_COLUMN_WIDTH;
            this._numTk.Left += RCV_COLUMN_WIDTH + COVERAGES_COLUMN_MARGIN;
            this._numTk.CurrentValue = (ws.GetWorksheetDataPiece(PTDataPiece.Depreciation, covIDList) + ws.GetWorksheetDataPiece(PTDataPiece.SalesTax, covIDList)).ToString(System.Globalization.CultureInfo.InvariantCulture);
            this._sec.Add(this._numTk.Copy());

            //ACV Column
            this._numTk.Width = ACV_COLUMN_WIDTH;
            this._numTk.Left += DEPRECIATION_COLUMN_WIDTH + COVERAGES_COLUMN_MARGIN;
            this._numTk.CurrentValue = ws.GetACVTotal(covIDList).ToString(System.Globalization.CultureInfo.InvariantCulture);
            this._sec.Add(this._numTk.Copy());

            //Deductible Column
            this._numTk.Width = DEDUCTIBLE_COLUMN_WIDTH;
            this._numTk.Left += ACV_COLUMN_WIDTH + COVERAGES_COLUMN_MARGIN;
            // Printed even when zero, unlike the per-row deductible cells. It holds a value only
            // because WriteCoveragesData ran first.
            this._numTk.CurrentValue = this._deductibleTotal.ToString(System.Globalization.CultureInfo.InvariantCulture);
            this._sec.Add(this._numTk.Copy());

            //Prior Payments Column
            this._numTk.Width = PRIOR_PAYMENTS_COLUMN_WIDTH;
            this._numTk.Left += DEDUCTIBLE_COLUMN_WIDTH + COVERAGES_COLUMN_MARGIN;
            this._numTk.CurrentValue = priorPayments.ToString(System.Globalization.CultureInfo.InvariantCulture);
            this._sec.Add(this._numTk.Copy());

            //Pending Payments Column
            this._numTk.Width = PENDING_PAYMENTS_COLUMN_WIDTH;
            this._numTk.Left += PRIOR_PAYMENTS_COLUMN_WIDTH + COVERAGES_COLUMN_MARGIN;
            this._numTk.CurrentValue = pendingPayments.ToString(System.Globalization.CultureInfo.InvariantCulture);
            this._sec.Add(this._numTk.Copy());

            //Total Payments Column
            this._numTk.Width = TOTAL_PAYMENTS_COLUMN_WIDTH;
            this._numTk.Left += PENDING_PAYMENTS_COLUMN_WIDTH + COVERAGES_COLUMN_MARGIN;
            // Includes loss of use paid, because priorPayments already holds it.
            this._numTk.CurrentValue = (priorPayments + pendingPayments).ToString(System.Globalization.CultureInfo.InvariantCulture);
            this._sec.Add(this._numTk.Copy());

            //Amounts Available Column
            this._numTk.Width = AMOUNTS_AVAILABLE_COLUMN_WIDTH;
            this._numTk.Left += TOTAL_PAYMENTS_COLUMN_WIDTH + COVERAGES_COLUMN_MARGIN;
            this._numTk.CurrentValue = ws.GetRCBEstRem(covIDList).ToString(System.Globalization.CultureInfo.InvariantCulture);
            this._sec.Add(this._numTk.Copy());
        }
        #endregion


    }
}
