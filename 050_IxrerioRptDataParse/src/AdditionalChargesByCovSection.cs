using System;
using System.Collections.Generic;
using Core.Interface.ITables;
using Core.Rpt.Data;
using Core.Rpt.Res;
using Core.Sys;
using Ixrerio.Busi.EstimateData;
using Ixrerio.Busi.ProjAccum;
using Ixrerio.Data.ProjDoc;
using Ixrerio.Data.ProjPLShared;

namespace Ixrerio.Rpt.DataParse
{
    /// <summary>
    /// Static methods which parse accumulated data and output data necessary to build
    /// the "Other Charges" section of the estimate.
    /// </summary>
    public static class AdditionalChargesByCovSection
    {
        /// <summary>
        /// Appends the sectionAdditionalCharges section to a line item detail section. Will only
        /// be added if permit/fees for this coverage exists.
        /// Will normally be appended to a section that has already been sized so height property won't
        /// work as usual.
        /// </summary>
        /// <param name="estData">EstData instance</param>
        /// <param name="projAmounts">the accumulator object</param>
        /// <param name="covID">the current coverage ID being printed</param>
        /// <param name="secLineItemDetail">the section object to add permits to</param>
        public static void AppendAdditionalChargesSection([NotNull] EstData estData, [NotNull] ProjAmounts projAmounts,
                                       int covID, [NotNull] Section secLineItemDetail)
        {
            // The total is rounded to two places before the zero test, so fractions of a cent left
            // in the sum do not produce an empty block.
            double permitFeeTotal = SysMath.Round(projAmounts.ReportTots.GetAdditionalChargesByCov(
                covID) + projAmounts.ReportTots.GetPriceListFeesByCov(covID), 2);

            // do not add if no permit fees exist
            if (SysMath.IsZero(permitFeeTotal)) return;

            // common data
            // anchor section and its two children
            Section sectionAdditionalCharges = new Section {Top = secLineItemDetail.Height,
                Width = secLineItemDetail.Width, SizeToContents = true};

            // Headers go directly on the anchor section, so their positions are relative to its
            // top. The anchor's own top is the current height of the detail section, which puts
            // the block below the existing line items.
            BuildColumnHeaders(estData, sectionAdditionalCharges);

            // This offset places the rows just below the double header rule. That rule's second
            // line starts at 0.4860 + 0.03 = 0.516 and is 0.02 high, so it ends at 0.536.
            Section secPermitFee = new Section {Top = 0.5421f, Width = secLineItemDetail.Width,
                SizeToContents = true};

            PopulatePermitsAndFeesSection(estData, secPermitFee, projAmounts.PermitAndFeeList, covID);
            sectionAdditionalCharges.Add(secPermitFee);

            // we also need to capture the bottom
            float secPermitFeeBottom = secPermitFee.Top + secPermitFee.Height;

            // The totals are positioned from the bottom of the rows, so this must run after the
            // rows are filled and the row section is added.
            BuildPermitFeeTotals(estData, sectionAdditionalCharges, secPermitFeeBottom, permitFeeTotal);

            // if module test fails at line below, this porion needs to be rewritten to not use .Height
            sectionAdditionalCharges.Height = Section.TotalHeight(sectionAdditionalCharges.Children);

            // now anchor section is final, we can add it to its master
            secLineItemDetail.Add(sectionAdditionalCharges);

            // need to resize the master
            secLineItemDetail.Height = Section.TotalHeight(secLineItemDetail.Children);
        }

        /// <summary>
        /// Get the description from a permitOrFeeInfo object, accounting
        /// for possibility that it's a Price List fee instead of a permit or pl fee.
        /// </summary>
        /// <param name="estData">EstData instance</param>
        /// <param name="permitOrFeeInfo">the AddlCharge info object</param>
        /// <param name="id">the specific ID for this permit/fee</param>
        /// <returns></returns>
        [NotNull]private static string GetDescFromPermitOrFeeInfo([NotNull]EstData estData, [NotNull]PermitOrFeeInfo permitOrFeeInfo, int id)
        {
            if(permitOrFeeInfo.IsPriceListFee)
            {
                // subtract off the flag which was set by the Accumulator
                int dealerFeeID = checked(id - 1000);

                // Many times scope does not have the price list fees.  For example, we almost never
                // reference Sublet fees, which are also stored in Price List.  Just use scoped data if available
                PLFeeDoc plFee;
                // Scope often lacks the price list fee, so a lookup that misses returns an empty
                // description rather than failing.
                return estData.Get(dealerFeeID, out plFee)
                           ? plFee.Description
                           : String.Empty;
            }

            // Entries that are not price list fees are looked up by their unchanged ID as permits,
            // also falling back to an empty description.
            PermitFeeDoc permitFeeDoc;
            return estData.Get(id, out permitFeeDoc) ? permitFeeDoc.Description : String.Empty;
        }

        /// <summary>
        /// Create and add 3 tokens to a section for the section header of the
        /// Permitss/Fees section:
        /// 1.  Description
        /// 2.  Amount
        /// 3.  Divider Line
        /// </summary>
        /// <param name="estData">EstData instance</param>
        /// <param name="secAddlCharges">the section object to add tokens to</param>
        private static void BuildColumnHeaders([NotNull] EstData estData, [NotNull] Section secAddlCharges)
        {
            // description
            LabelToken labDescription = new LabelToken
            {
                Top = 0.3145f, Left = 0.25f, Width = 5.0f, Height = 0.1712f, PrintBold = true
            };
            // The heading text comes from resources in the translator's culture.
            labDescription.SetText(estData.Xm8State.Translator.Culture, RS.RES_TOK_16916);
            secAddlCharges.Add(labDescription);

            // amount
            LabelToken labAmount = new LabelToken
            {
                Top = 0.3145f, Left = 5.4f, Width = 2.3f, Height = 0.1712f,
                Alignment = TextAlign.Right, PrintBold = true
            };
            labAmount.SetText(estData.Xm8State.Translator.Culture, RS.RES_TOK_19202);
            secAddlCharges.Add(labAmount);

            // top divider
            LineToken lineTop = new LineToken
            {
                Direction = LineDirection.Horizontal, Top = 0.4860f,
                Left = 0.25f, Width = 7.5f, Height = 0.02f
            };
            // The second line is drawn 0.03 below the first to give the double rule under the
            // headings.
            LineToken line2ndTop = new LineToken
            {
                Direction = LineDirection.Horizontal, Top = lineTop.Top + 0.03f,
                Left = 0.25f, Width = 7.5f, Height = 0.02f
            };
            secAddlCharges.Add(lineTop);
            secAddlCharges.Add(line2ndTop);
        }

        /// <summary>
        /// Add tokens to a section giving the rows of descriptions and their amounts.
        /// </summary>
        /// <param name="estData">EstData instance</param>
        /// <param name="secPmtFees">the section object to add tokens to</param>
        /// <param name="permitFeeList">a dictionary of id/amounts</param>
        /// <param name="covID">CovID indicating the report is being displayed by this coverage</param>
        private static void PopulatePermitsAndFeesSection([NotNull] EstData estData, [NotNull] Section secPmtFees,
                                                          [NotNull]IEnumerable<KeyValuePair<int, PermitOrFeeInfo>> permitFeeList, int covID)
        {
            // ctr counts only rows actually drawn, so skipped entries leave no vertical gap. Each
            // row sits 0.2 below the one before: the third row is at 0.4.
            int ctr = 0;

            // for permit fees, there will be multipe of these
            foreach (KeyValuePair<int, PermitOrFeeInfo> permitFeeData in permitFeeList)
            {
                // get data out of this dictionary pair
                int id = permitFeeData.Key;
                PermitOrFeeInfo permitFeeInfo = permitFeeData.Value;

                // Null entries are skipped without drawing a row and without advancing the row
                // counter.
                if (permitFeeInfo != null)
                {
                    // get amount first and then exit if it's zero
                    double amount = permitFeeInfo.GetExtendedAmountByCoverage(covID);
                    // A permit or fee with no amount on this coverage gets no row. Because of
                    // this, the total can be non-zero while this section holds no rows.
                    if (!SysMath.IsZero(amount))
                    {
                        // get the necessary data out of the PermitFee
                        string desc = GetDescFromPermitOrFeeInfo(estData, permitFeeInfo, id);
                        // The stored description is mapped to its display text before printing,
                        // and an empty description passes through this mapping too.
                        string translatedDesc = estData.Xm8State.Translator.AdditionalChargesDescToDisplay(desc);

                        /*******************
                         * section sizing
                         * *****************/
                        Section.TotalHeight(secPmtFees.Children);

                        #region token1: Description
                        LabelToken labDescription = new LabelToken
                        {
                            Top = ctr*0.2f, Left = 0.25f, Width = 6.0f, Height = 0.1712f,
                        };
                        labDescription.SetText(estData.Xm8State.Translator.Culture, translatedDesc);
                        secPmtFees.Add(labDescription);
                        #endregion token1: Description

                        #region token2: Amount
                        // This uses the same left offset and width as the total amount, so row
                        // amounts and the total line up in one column.
                        NumericToken numFinanceCharge = new NumericToken
                        {
                            Top = labDescription.Top, Left = 6.335f, Width = 1.375f, Height = 0.1712f,
                            Alignment = TextAlign.Right, CurrencySymbol = true,
                            CurrentValue =   SysConvert.DoubleToString(amount)
                        };
                        secPmtFees.Add(numFinanceCharge);
                        #endregion token2: Amount
                        // The counter advances only after both tokens of a row are added.
                        ctr++;
                    }
                }
            }

            // resize blank section
            secPmtFees.Height = Section.TotalHeight(secPmtFees.Children);
        }

        /// <summary>
        /// Build the two tokens that give the permit fee total:
        /// 1) Description
        /// 2) Amount
        /// </summary>
        /// <param name="estData">EstData instance</param>
        /// <param name="secAddlCharges">the main section we're building</param>
        /// <param name="permitFeeSecBottom">the position of the bottom of the permit fee anchor from above</param>
        /// <param name="permitFeeTotal">the total which will be displayed in the permit/fees section</param>
        private static void BuildPermitFeeTotals([NotNull] EstData estData, [NotNull] Section secAddlCharges, float permitFeeSecBottom, double permitFeeTotal)
        {
            #region bottom divider line
            // start out with the divider line that goes at the bottom of the section
            LineToken lineBottom = new LineToken
            {
                Direction = LineDirection.Horizontal, Top = permitFeeSecBottom + 0.01f, Left = 0.25f,
                Width = 7.5f, Height = 0.02f
            };
            // This is the bottom double rule. It is placed just under the last row, and the total
            // label comes at +0.12, below both rules.
            LineToken lineBottom2 = new LineToken
            {
                Direction = LineDirection.Horizontal, Top = lineBottom.Top + 0.03f, Left = 0.25f,
                Width = 7.5f, Height = 0.02f
            };
            // must add now!
            secAddlCharges.Add(lineBottom);
            // Both lines are added before the total tokens, so the anchor's children include them
            // when its height is computed afterwards.
            secAddlCharges.Add(lineBottom2);
            #endregion

            #region token3: Other Charges: Permit/Fee total
            // now we're ready for the two elements which total the section at the bottom:
            // Other Charges: Permit/Fee total
            // Label
            LabelToken labCalcTotal = new LabelToken
            {
                Top = permitFeeSecBottom + 0.12f, Left = 0.25f, Width = 5.0f, Height = 0.1712f, PrintBold = true
            };
            labCalcTotal.SetText(estData.Xm8State.Translator.Culture, RS.RES_TOK_19203);
            // must add now because we need a reference later
            secAddlCharges.Add(labCalcTotal);
            #endregion

            #region token4: Total Amount
            // numeric
            NumericToken numAmountTotal = new NumericToken
            {
                Top = labCalcTotal.Top, Left = 6.335f, Width = 1.375f, Height = 0.1712f,
                Alignment = TextAlign.Right, CurrencySymbol = true,
                CurrentValue = SysConvert.DoubleToString(permitFeeTotal)

            };
            // The total shows the rounded sum computed by the caller. It is not a sum of the rows
            // drawn above.
            secAddlCharges.Add(numAmountTotal);
            #endregion
        }

    }
}
