/*
 * Adds a block of permit and fee charges for one coverage to a line-item detail section, or
 * nothing when that coverage's charges round to zero. AppendAdditionalChargesSection is the only
 * public entry point and calls the private builders in layout order. It creates an outer section
 * and adds the column headers. It then fills an inner section with one row per charge and places
 * the totals block below that section's bottom. Every position is in inches. The outer and detail
 * section heights are recomputed at the end so that content added later starts below this block.
 */
using System.Collections.Generic;
using Microsoft.Win32;
using Jalterel.Core.Calculations;
using Jalterel.Core.Project.Accumulation;
using Jalterel.Core.Project.Busi;
using Jalterel.Core.Project.Report;
using Jalterel.Core.Pricelist;
using Jalterel.Core.Project.ProjDoc;
using Jalterel.Core.ResourceStrings.Report;

namespace Jalterel.Core.Report
{
    public static class AdditionalChargesByCovSection
    {
        #region Methods
        /// <summary>
        /// The caller's secLineItemDetail is changed in place: it gains one child section and a new
        /// Height.
        /// </summary>
        public static void AppendAdditionalChargesSection(
            EstDataBase estData,
            ProjAmounts projAmounts,
            int covID,
            Section secLineItemDetail)
        {
            var reportTots = projAmounts.ReportTots;
            var permitFeeList = projAmounts.PermitAndFeeList;

            // The total shown at the bottom comes from the two report totals for covID, summed and
            // rounded to two places. It is not the sum of the rows listed below, which are read
            // separately from PermitAndFeeList.
            var permitFeeTotal = SysMath.Round(reportTots.GetAdditionalChargesByCov(covID) + reportTots.GetPriceListFeesByCov(covID), 2);
            if (SysMath.IsZero(permitFeeTotal)) // If there is noting to display, do not build the section.
            {
                return;
            }

            // Starting at the detail section's current height places the block after whatever the
            // detail section already holds.
            var secAddlCharges = new Section(secLineItemDetail.OrientationData)
            {
                Top = secLineItemDetail.Height,
                Width = secLineItemDetail.Width,
                SizeToContents = true
            };
            BuildColumnHeaders(estData, secAddlCharges);

            // 0.5421 is just under the header's second rule, which starts at 0.486 + 0.03 = 0.516
            // and is 0.02 high, so it ends at 0.536.
            var secPmtFees = new Section(secLineItemDetail.OrientationData)
            {
                Top = 0.5421F,
                Width = secLineItemDetail.Width,
                SizeToContents = true
            };
            PopulatePermitsAndFeesSection(estData, secPmtFees, permitFeeList, covID);
            secAddlCharges.Add(secPmtFees);

            // This is read only after the rows are added, so the totals block is placed under the
            // last listed charge.
            var permitFeeSecBottom = secPmtFees.Top + secPmtFees.Height;
            BuildPermitFeeTotals(estData, secAddlCharges, permitFeeSecBottom, permitFeeTotal);

            // The outer height is recomputed before it is added to the detail section, and the
            // detail height is recomputed after the add. Reversing either step would leave a
            // height that misses the new content.
            secAddlCharges.Height = Section.TotalHeight(secAddlCharges.Children);

            secLineItemDetail.Add(secAddlCharges);
            secLineItemDetail.Height = Section.TotalHeight(secLineItemDetail.Children);
        }

        /// <summary>
        /// Returns the description for one list entry, or an empty string when no matching document
        /// is found in the estimate.
        /// </summary>
        private static string GetDescFromPermitOrFeeInfo(
            EstDataBase estData,
            PermitOrFeeInfo permitOrFeeInfo,
            int id)
        {
            string desc;
            if (permitOrFeeInfo.IsPriceListFee)
            {
                // Keys of price-list fees are offset by 1000 from the fee document ID, so key 1005
                // looks up fee document 5. Permit and fee keys are used unchanged.
                var feeID = id - 1000;
                IPLFeeDoc feeDoc;
                desc = (estData.Estimate.Get(feeID, out feeDoc)) ? feeDoc.Description : string.Empty;
            }
            else
            {
                IPermitFeeDoc feeFromProj;
                desc = (estData.Estimate.Get(id, out feeFromProj)) ? feeFromProj.Description : string.Empty;
            }
            return desc;
        }

        /// <summary>
        /// Puts two bold header labels on one row at 0.3145. The left one spans 0.25 to 5.25 and
        /// the right one, right-aligned, spans 5.40 to 7.70. A double rule 7.5 wide runs under them
        /// at 0.486 and 0.516.
        /// </summary>
        private static void BuildColumnHeaders(
            EstDataBase estData,
            Section secAddlCharges)
        {
            var lblColHeader1 = new LabelToken(secAddlCharges.OrientationData)
            {
                Top = 0.3145F,
                Left = 0.25F,
                Width = 5.0F,
                Height = 0.1712F,
                PrintBold = true
            };
            lblColHeader1.SetText(estData.GetGeneralDataProvider().GetTranslator().Culture, RS.RES_TOK_16916);
            secAddlCharges.Add(lblColHeader1);

            var lblColHeader2 = new LabelToken(secAddlCharges.OrientationData)
            {
                Top = 0.3145F,
                Left = 5.40F,
                Width = 2.30F,
                Height = 0.1712F,
                Alignment = TextAlign.Right,
                PrintBold = true
            };
            lblColHeader2.SetText(estData.GetGeneralDataProvider().GetTranslator().Culture, RS.RES_TOK_19202);
            secAddlCharges.Add(lblColHeader2);

            var lnTok1 = new LineToken(secAddlCharges.OrientationData)
            {
                Direction = LineDirection.Horizontal,
                Top = 0.486F,
                Left = 0.25F,
                Width = 7.50F,
                Height = 0.02F
            };

            var lnTok2 = new LineToken(secAddlCharges.OrientationData)
            {
                Direction = LineDirection.Horizontal,
                Top = lnTok1.Top + 0.03F,
                Left = 0.25F,
                Width = 7.50F,
                Height = 0.02F
            };

            secAddlCharges.Add(lnTok1);
            secAddlCharges.Add(lnTok2);
        }

        /// <summary>
        /// currRow counts only printed rows, because null entries and entries with a zero amount
        /// for covID are skipped before it is incremented. Row positions therefore have no gaps.
        /// </summary>
        private static void PopulatePermitsAndFeesSection(
            EstDataBase estData,
            Section secPmtFees,
            IEnumerable<KeyValuePair<int, PermitOrFeeInfo>> permitFeeList,
            int covID)
        {
            var currRow = 0;

            foreach (var kvp in permitFeeList)
            {
                var id = kvp.Key;
                var permOrFeeInfo = kvp.Value;
                if (permOrFeeInfo == null)
                {
                    continue;
                }

                // The amount is the entry's extended amount for this coverage only, so an entry
                // can appear under one coverage and be skipped under another.
                var amtToDisplay = permOrFeeInfo.GetExtendedAmountByCoverage(covID);
                if (SysMath.IsZero(amtToDisplay))
                {
                    continue;
                }

                string desc = GetDescFromPermitOrFeeInfo(estData, permOrFeeInfo, id);
                var descToDisplay = estData.GetGeneralDataProvider().GetTranslator().AdditionalChargesDescToDisplay(desc);

                var secHeight = Section.TotalHeight(secPmtFees.Children);
                // Rows are 0.2 apart in the inner section's own coordinates, so the third printed
                // row (currRow 2) has Top 0.4.
                var currRowHeight = currRow * 0.2F;

                var lblDesc = new LabelToken(secPmtFees.OrientationData)
                {
                    Top = currRowHeight,
                    Left = 0.25F,
                    Width = 6f,
                    Height = 0.1712F
                };
                lblDesc.SetText(estData.GetGeneralDataProvider().GetTranslator().Culture, descToDisplay);
                secPmtFees.Add(lblDesc);

                // The amount box spans 6.335 to 7.71 and is right-aligned, so amounts line up
                // under the right header. The value is passed as the double's ToString text.
                var numAmt = new NumericToken(secPmtFees.OrientationData)
                {
                    Top = lblDesc.Top,
                    Left = 6.335F,
                    Width = 1.375F,
                    Height = 0.1712F,
                    Alignment = TextAlign.Right,
                    CurrencySymbol = true,
                    CurrentValue = amtToDisplay.ToString()
                };
                secPmtFees.Add(numAmt);

                ++currRow;
            }

            var retHeight = Section.TotalHeight(secPmtFees.Children);
        }

        /// <summary>
        /// Everything here is placed relative to permitFeeSecBottom. For a bottom of 1.1421, the
        /// rules sit at 1.1521 and 1.1821, and the bold title and total amount share Top 1.2621.
        /// </summary>
        private static void BuildPermitFeeTotals(
            EstDataBase estData,
            Section secAddlCharges,
            float permitFeeSecBottom,
            double permitFeeTotal)
        {
            var lnTot1 = new LineToken(secAddlCharges.OrientationData)
            {
                Direction = LineDirection.Horizontal,
                Top = permitFeeSecBottom + 0.01F,
                Left = 0.25F,
                Width = 7.50F,
                Height = 0.02F
            };

            var lnTot2 = new LineToken(secAddlCharges.OrientationData)
            {
                Direction = LineDirection.Horizontal,
                Top = lnTot1.Top + 0.03F,
                Left = 0.25F,
                Width = 7.50F,
                Height = 0.02F
            };

            secAddlCharges.Add(lnTot1);
            secAddlCharges.Add(lnTot2);

            var lblTitle = new LabelToken(secAddlCharges.OrientationData)
            {
                Top = permitFeeSecBottom + 0.12F,
                Left = 0.25F,
                Width = 5.0F,
                Height = 0.1712F,
                PrintBold = true
            };
            lblTitle.SetText(estData.GetGeneralDataProvider().GetTranslator().Culture, RS.RES_TOK_19203);
            secAddlCharges.Add(lblTitle);

            var numAmt = new NumericToken(secAddlCharges.OrientationData)
            {
                Top = lblTitle.Top,
                Left = 6.335F,
                Width = 1.375F,
                Height = 0.1712F,
                Alignment = TextAlign.Right,
                CurrencySymbol = true,
                CurrentValue = permitFeeTotal.ToString()
            };
            secAddlCharges.Add(numAmt);
        }
        #endregion
    }
}
