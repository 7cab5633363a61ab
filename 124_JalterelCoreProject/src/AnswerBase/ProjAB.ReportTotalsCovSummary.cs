/*
 * Answers per-coverage summary questions for a project by mapping a question ID to a figure taken
 * from the project's report totals. A single private method does this in two stages. When a filter
 * pair is supplied, it routes on the filter's own question to dedicated handlers. Otherwise it
 * switches on the current QuestionID and stores the result in the shared _answer field. Most cases
 * read a value for the coverage ID directly from _projAmounts.ReportTots, while a few combine it
 * with estimate, policy-limit or permit-and-fee data, and two of them produce text rather than a
 * number.
 */
using System;
using System.Globalization;
using Sketch.CoreEnumerations;
using Jalterel.Core.Collections;
using Jalterel.Core.Project.ABSymbolTree3Doc;
using Jalterel.Core.Project.Accumulation;
using Jalterel.Core.Project.Busi;
using Jalterel.Core.Project.ProjDoc;
using Jalterel.Core.ResourceStrings;
using Jalterel.Core.Project.Extensions.ProjDoc;
using Jalterel.Core.Project.Extensions.ClaimDoc;
using Jalterel.Core.Project.Extensions.EstimateDoc;
using Jalterel.Core.Pricelist.Calculations;

namespace Jalterel.Core.Project.AnswerBase
{
    public partial class ProjAB : AnswerBase, IEstDataAB
    {
        #region Summary Answers

        /// <summary>
        /// Resolves one summary answer for the coverage covID. Filtered questions are delegated,
        /// and the handler's status is returned unchanged. In the unfiltered path every listed
        /// question writes _answer and returns OK, with two exceptions: an unlisted question ID
        /// returns NotHandled, and a coinsurance calculation for a coverage that cannot be found
        /// returns InvalidAnswer. Neither exception writes _answer, so callers should read _answer
        /// only after an OK status.
        /// </summary>
        private ABStatus GetValueFromReportTotalsCov(ABPair filter, int covID)
        {
            // A non-null filter takes priority: the question comes from the filter's Question
            // rather than from QuestionID, and the unfiltered switch below is never reached in
            // that case.
            if (filter != null)
            {
                // The filter's QuestionID is cast to ABID, so a filtered question with no matching
                // case falls to default and yields NotHandled.
                switch ((ABID)filter.Question.QuestionID)
                {
                    // Each filtered question goes to its own handler, which receives both the
                    // coverage ID and the filter pair and computes the answer itself.
                    case ABID.TAXES:
                        return GetValueFromReportTotalsTaxes(covID, filter);
                    case ABID.FACTORED_TAXES:
                        return GetValueFromReportTotalsFactoredTaxes(covID, filter);
                    case ABID.DEPREC_NO_TAXES:
                        return GetValueFromReportTotalsDeprecNoTaxes(covID, filter);
                    case ABID.DEPREC:
                        return GetValueFromReportTotalsDeprec(covID, filter);
                    case ABID.DEPREC_W_OP_ON_TAX:
                        return GetValueFromReportTotalsDeprecWithAddonsOnTaxTaxes(covID, filter);
                    case ABID.DEPREC_W_ADDONS:
                        return GetValueFromReportTotalsDeprecWithAddons(covID, filter);
                    case ABID.DEPREC_W_OP_AS_PWI:
                        return GetValueFromReportTotalsDeprecWithOpAsPwi(covID, filter);
                    case ABID.ADDONS:
                        return GetValueFromReportTotalsAddons(covID, filter);
                    // AMOUNT is the one filtered handler that takes the filter first and the
                    // coverage ID second; all the other handlers above take covID first.
                    case ABID.AMOUNT:
                        return GetValueFromReportTotalsAmountByCov(filter, covID);
                    default:
                        return ABStatus.NotHandled;
                }
            }

            //////////////////////////////////////////////////////////////////////////
            /// there is no QuestionDesc available
            ReportTotals reportTotals = _projAmounts.ReportTots;
            // Unfiltered path: each case puts a figure for covID into _answer and breaks to the
            // shared OK return. Case labels listed together fall through to one call. Three pairs
            // of distinct IDs also call the same ReportTotals method, so each pair always gives
            // the same figure for a coverage.
            switch (QuestionID)
            {
                // The item-total questions differ only in which ReportTotals method is called;
                // covID is the sole argument, so the variant is fixed entirely by the method
                // chosen.
                case ABID.ITEM_TOTAL:
                    _answer = reportTotals.GetItemTotalByCov(covID);
                    break;
                case ABID.ITEM_TOTAL_PWI:
                    _answer = reportTotals.GetItemTotalPWIByCov(covID);
                    break;
                case ABID.ITEM_TOTAL_NO_PWI:
                    _answer = reportTotals.GetItemTotalNoPWIByCov(covID);
                    break;
                case ABID.FACTORED_ITEM_TOTAL_NO_PWI:
                    _answer = reportTotals.GetFactoredItemTotalNoPWIByCov(covID);
                    break;
                case ABID.ITEM_TOTAL_W_OP_ON_TAX_TAX_PWI:
                    _answer = reportTotals.GetItemTotalWithAddonsOnTaxTaxesPwiByCov(covID);
                    break;
                case ABID.ITEM_TOTAL_W_OP_ON_TAX_TAX_NO_PWI:
                    _answer = reportTotals.GetItemTotalWithAddonsOnTaxTaxesNoPwiByCov(covID);
                    break;
                case ABID.ITEM_TOTAL_REPL_SERV:
                    _answer = reportTotals.GetItemTotalReplServByCov(covID);
                    break;
                case ABID.ITEM_TOTAL_W_ADDONS:
                    _answer = reportTotals.GetItemTotalWithAddonsByCov(covID);
                    break;
                case ABID.ITEM_TOTAL_W_TAXES:
                    _answer = reportTotals.GetItemTotalWithTaxesByCov(covID);
                    break;
                case ABID.ITEM_TOTAL_REPL_SERV_W_TAXES:
                    _answer = reportTotals.GetItemTotalReplServWithTaxesByCov(covID);
                    break;
                case ABID.ITEM_TOTAL_W_FEES:
                    _answer = reportTotals.GetItemTotalWithPermitsAndFeesByCov(covID);
                    break;
                case ABID.ITEM_TOTAL_NO_PWI_W_FEES:
                    _answer = reportTotals.GetItemTotalNoPwiWithPermitsAndFeesByCov(covID);
                    break;
                case ABID.NCS_TOTAL_W_TAX:
                    _answer = reportTotals.GetNonContSuppliedTotalWithTaxByCov(covID);
                    break;
                // Base service charge questions follow the same pattern as the item totals: one
                // ReportTotals method per question, each given only the coverage ID.
                case ABID.BSC_AMT:
                    _answer = reportTotals.GetBSCByCov(covID);
                    break;
                case ABID.BSC_PWI_AMT:
                    _answer = reportTotals.GetBSCPWIByCov(covID);
                    break;
                case ABID.BSC_NO_PWI_AMT:
                    _answer = reportTotals.GetBSCNoPWIByCov(covID);
                    break;
                case ABID.BSC_PWI_W_OP_ON_TAX_TAX:
                    _answer = reportTotals.GetBscWithAddonsOnTaxTaxPwiByCov(covID);
                    break;
                case ABID.BSC_NO_PWI_W_OP_ON_TAX_TAX:
                    _answer = reportTotals.GetBscWithAddonsOnTaxTaxNoPwiByCov(covID);
                    break;
                // The factored and unfactored questions share one method and differ only in the
                // boolean, which is true for the FAC question and false for the UNFAC one. The RCV
                // and ACV NO_PWI FAC/UNFAC questions further down use the same pairing.
                case ABID.BSC_NO_PWI_FAC_AMT:
                    _answer = reportTotals.GetBSCNoPWIFactoredOrUnfactoredByCov(covID, true);
                    break;
                case ABID.BSC_NO_PWI_UNFAC_AMT:
                    _answer = reportTotals.GetBSCNoPWIFactoredOrUnfactoredByCov(covID, false);
                    break;
                case ABID.BSC_W_ADDONS_AND_TAX:
                    _answer = reportTotals.GetBSCWithAddonsAndTaxByCov(covID);
                    break;
                // MAT_TAX_PERCENT is the one unfiltered case that ignores covID, so it returns the
                // same project-wide total for every coverage asked about.
                case ABID.MAT_TAX_PERCENT:
                    _answer = reportTotals.GetMatTaxPercentTotal();
                    break;
                case ABID.SUBTOTAL:
                    _answer = reportTotals.GetSubtotalByCov(covID);
                    break;
                case ABID.SUBTOTAL_PWI:
                    _answer = reportTotals.GetSubtotalPWIByCov(covID);
                    break;
                case ABID.SUBTOTAL_NO_PWI:
                    _answer = reportTotals.GetSubtotalNoPWIByCov(covID);
                    break;
                case ABID.SUBTOTAL_W_ADDONS:
                    _answer = reportTotals.GetSubtotalWithAddonsByCov(covID);
                    break;
                case ABID.SUBTOTAL_W_TAX:
                    _answer = reportTotals.GetSubtotalWithAddonsOnTaxTaxesByCov(covID);
                    break;
                case ABID.SUBTOTAL_NO_PWI_W_TAX:
                    _answer = reportTotals.GetSubtotalWithAddonsOnTaxTaxesNoPWIByCov(covID);
                    break;
                case ABID.SUBTOTAL_PWI_W_TAX:
                    _answer = reportTotals.GetSubtotalWithAddonsOnTaxTaxesPWIByCov(covID);
                    break;
                // The RCV questions map one to one onto ReportTotals methods; the FAC and UNFAC
                // pair reuses a single method with a true or false flag.
                case ABID.RCV_NO_TAXES_NO_ADDONS:
                    _answer = reportTotals.GetRCVNoTaxesNoAddonsByCov(covID);
                    break;
                case ABID.RCV_NO_TAXES_NO_ADDONS_NO_PWI:
                    _answer = reportTotals.GetRCVNoTaxesNoAddonsNoPwiByCov(covID);
                    break;
                case ABID.RCV_NO_TAXES_NO_ADDONS_NO_PWI_FAC:
                    _answer = reportTotals.GetRCVNoTaxesNoAddonsNoPwiFactoredOrUnfactoredByCov(covID, true);
                    break;
                case ABID.RCV_NO_TAXES_NO_ADDONS_NO_PWI_UNFAC:
                    _answer = reportTotals.GetRCVNoTaxesNoAddonsNoPwiFactoredOrUnfactoredByCov(covID, false);
                    break;
                case ABID.RCV_REPL_SERV:
                    _answer = reportTotals.GetRCVReplServByCov(covID);
                    break;
                case ABID.RCV_REPL_SERV_OWED:
                    _answer = reportTotals.GetRCVReplServOwedByInsuredByCov(covID);
                    break;
                case ABID.RCV:
                    _answer = reportTotals.GetRCVByCov(covID);
                    break;
                case ABID.RCV_PWI:
                    _answer = reportTotals.GetRCVPWIByCov(covID);
                    break;
                case ABID.RCV_NO_PWI:
                    _answer = reportTotals.GetRCVNoPWIByCov(covID);
                    break;
                // TOTAL_PWI_TOTAL_DEPR and RCV_W_ADDONS use ReportTotals methods whose names
                // differ from their question IDs, so search by method when tracing these two.
                case ABID.TOTAL_PWI_TOTAL_DEPR:
                    _answer = reportTotals.GetPWITotalWithRecDeprTotalByCov(covID);
                    break;
                case ABID.RCV_W_ADDONS:
                    _answer = reportTotals.GetRCVWithTaxesAndAddonsNoPFByCov(covID);
                    break;
                case ABID.RCV_W_ADDONS_NO_BSC:
                    _answer = reportTotals.GetRCVWithAddonsNoBSCByCov(covID);
                    break;
                case ABID.RCV_W_ADDONS_NO_BSC_PWI:
                    _answer = reportTotals.GetRCVWithAddonsNoBscPwiByCov(covID);
                    break;
                case ABID.RCV_W_ADDONS_NO_BSC_NO_PWI:
                    _answer = reportTotals.GetRCVWithAddonsNoBscNoPwiByCov(covID);
                    break;
                case ABID.RCV_W_ADDONS_NO_PWI:
                    _answer = reportTotals.GetRCVWithAddonsNoPWIByCov(covID);
                    break;
                case ABID.RCV_W_ADDONS_PWI:
                    _answer = reportTotals.GetRCVWithAddonsPWIByCov(covID);
                    break;
                case ABID.RCV_W_PL_FEES_AND_ADDONS_NO_PWI:
                    _answer = reportTotals.GetRCVWithAddonsAndPriceListFeesNoPWIByCov(covID);
                    break;
                case ABID.RCV_W_PMT_AND_FEES:
                    _answer = reportTotals.GetRCVWithPermitAndFeesByCov(covID);
                    break;
                case ABID.RCV_W_PMT_AND_FEES_NO_PWI:
                    _answer = reportTotals.GetRCVWithPermitAndFeesNoPwiByCov(covID);
                    break;
                case ABID.FACTORED_RCV_W_PMT_AND_FEES_NO_PWI:
                    _answer = reportTotals.GetFactoredRCVWithPermitAndFeesNoPwiByCov(covID);
                    break;
                case ABID.RCV_W_PF_AND_ADDONS:
                    _answer = reportTotals.GetRCVWithPFAndAddonsByCov(covID);
                    break;
                case ABID.RCV_W_PF_AND_ADDONS_NO_PWI:
                    _answer = reportTotals.GetRCVWithPFAndAddonsNoPwiByCov(covID);
                    break;
                // ADJUSTMENT starts from the same figure as RCV_W_PF_AND_ADDONS_NO_PWI and
                // subtracts the estimate's adjustment permit-and-fee entry. The subtraction
                // happens only when that entry exists and is tied to this coverage.
                case ABID.ADJUSTMENT:
                    {
                        IPermitFeeDoc adjustmentDoc = _estData.Estimate.Prm.PermitsAndFees.GetAdjustmentDoc();
                        // The value defaults to zero, so a missing adjustment document, or one
                        // attached to another coverage, leaves the RCV figure unchanged.
                        double adjustmentValue = 0;
                        // The null check runs first so that KnownCoverageID and Amount are never
                        // read from a missing document. For example, an RCV of 1,000.00 and an
                        // adjustment of 150.00 on this coverage give 850.00. If the adjustment
                        // names a different coverage, the answer stays 1,000.00.
                        if ((adjustmentDoc != null) && (adjustmentDoc.KnownCoverageID == covID))
                        {
                            adjustmentValue = adjustmentDoc.Amount;
                        }
                        _answer = reportTotals.GetRCVWithPFAndAddonsNoPwiByCov(covID) - adjustmentValue;
                    }
                    break;
                case ABID.FACTORED_RCV_W_PF_AND_ADDONS_NO_PWI:
                    _answer = reportTotals.GetFactoredRCVWithPFAndAddonsNoPwiByCov(covID);
                    break;
                case ABID.FACTORED_ACV_W_PF_AND_ADDONS_NO_PWI:
                    _answer = reportTotals.GetFactoredACVWithPFAndAddonsNoPwiByCov(covID);
                    break;
                // PMT_AMT, FEES and PERMIT_AND_FEES fall through to one call, so all three return
                // the same permits-and-fees figure for the coverage.
                case ABID.PMT_AMT:
                case ABID.FEES:
                case ABID.PERMIT_AND_FEES:
                    _answer = reportTotals.GetPermitAndFeesByCov(covID);
                    break;
                // Both labels share the with-add-ons-and-taxes permits-and-fees method and always
                // give the same answer.
                case ABID.PMT_W_ADDONS:
                case ABID.PMT_AND_FEES_W_ADDONS_AND_TAXES:
                    _answer = reportTotals.GetPermitAndFeesWithAddonsAndTaxesByCov(covID);
                    break;
                case ABID.PL_FEE:
                    _answer = reportTotals.GetPriceListFeesByCov(covID);
                    break;
                // The ACV questions map one to one onto ReportTotals methods; the FAC and UNFAC
                // pair below shares one method, distinguished by the true or false flag.
                case ABID.ACV_NO_BSC:
                    _answer = reportTotals.GetACVNoBSCByCov(covID);
                    break;
                case ABID.ACV_SUBTOTAL:
                    _answer = reportTotals.GetACVSubtotalByCov(covID);
                    break;
                case ABID.ACV_SUBTOTAL_NO_PWI:
                    _answer = reportTotals.GetACVSubtotalNoPWIByCov(covID);
                    break;
                case ABID.ACV_NO_TAXES_NO_ADDONS:
                    _answer = reportTotals.GetACVNoTaxesNoAddonsByCov(covID);
                    break;
                case ABID.ACV_NO_TAXES_NO_ADDONS_NO_PWI:
                    _answer = reportTotals.GetACVNoTaxesNoAddonsNoPwiByCov(covID);
                    break;
                case ABID.ACV_NO_TAXES_NO_ADDONS_NO_PWI_FAC:
                    _answer = reportTotals.GetACVNoTaxesNoAddonsNoPwiFactoredOrUnfactoredByCov(covID, true);
                    break;
                case ABID.ACV_NO_TAXES_NO_ADDONS_NO_PWI_UNFAC:
                    _answer = reportTotals.GetACVNoTaxesNoAddonsNoPwiFactoredOrUnfactoredByCov(covID, false);
                    break;
                case ABID.ACV_NR_W_PF_AND_ADDONS:
                    _answer = reportTotals.GetACVNonRecWithPFAndAddonsByCov(covID);
                    break;
                case ABID.ACV_W_PF_AND_ADDONS:
                    _answer = reportTotals.GetACVWithPFAndAddonsByCov(covID);
                    break;
                case ABID.ACV_W_PF_AND_ADDONS_NO_PWI:
                    _answer = reportTotals.GetACVWithPFAndAddonsNoPwiByCov(covID);
                    break;
                case ABID.ACV:
                    _answer = reportTotals.GetACVByCov(covID);
                    break;
                case ABID.ACV_MINUS_PWI:
                    _answer = reportTotals.GetACVNoPWIByCov(covID);
                    break;
                case ABID.ACV_W_ADDONS:
                    _answer = reportTotals.GetACVWithAddonsByCov(covID);
                    break;
                case ABID.ACV_W_ADDONS_NO_BSC:
                    _answer = reportTotals.GetACVWithAddonsNoBSCByCov(covID);
                    break;
                case ABID.ACV_W_ADDONS_NO_BSC_NO_PWI:
                    _answer = reportTotals.GetACVWithAddonsNoBscNoPwiByCov(covID);
                    break;
                // ACV_SETTLEMENT and ACV_TOTAL_SETTLEMENT call different methods, the second being
                // the ACVT variant.
                case ABID.ACV_SETTLEMENT:
                    _answer = reportTotals.GetACVSettlementByCov(covID);
                    break;
                case ABID.ACV_TOTAL_SETTLEMENT:
                    _answer = reportTotals.GetACVTSettlementByCov(covID);
                    break;
                case ABID.ACV_MINUS_PWI_W_ADDONS:
                    _answer = reportTotals.GetACVNoPWIWithAddonsByCov(covID);
                    break;
                // Each advance-payment variant (plain, adjusted, residual, residual adjusted, PWI
                // residual and PWI residual adjusted) has its own ReportTotals method for the
                // coverage.
                case ABID.ADV_PMTS:
                    _answer = reportTotals.GetAdvancePaymentsByCov(covID);
                    break;
                case ABID.ADV_PMTS_ADJ:
                    _answer = reportTotals.GetAdvancePaymentsAdjustedByCov(covID);
                    break;
                case ABID.ADV_PMTS_RESIDUAL:
                    _answer = reportTotals.GetAdvancePaymentsResidualByCov(covID);
                    break;
                case ABID.ADV_PMTS_RESIDUAL_ADJ:
                    _answer = reportTotals.GetAdvancePaymentsResidualAdjustedByCov(covID);
                    break;
                case ABID.ADV_PMTS_RESIDUAL_PWI:
                    _answer = reportTotals.GetAdvancePaymentsResidualPWIByCov(covID);
                    break;
                case ABID.ADV_PMTS_RESIDUAL_PWI_ADJ:
                    _answer = reportTotals.GetAdvancePaymentsResidualPWIAdjByCov(covID);
                    break;
                // The four coinsurance amount questions each read a stored per-coverage figure.
                // COINSURANCE_CALC below is different: it builds an explanatory formula instead.
                case ABID.COINSURANCE:
                    _answer = reportTotals.GetCoinsuranceByCov(covID);
                    break;
                case ABID.COINSURANCE_ADJUSTED:
                    _answer = reportTotals.GetCoinsuranceAdjustedByCov(covID);
                    break;
                case ABID.COINSURANCE_PWI:
                    _answer = reportTotals.GetCoinsurancePWIByCov(covID);
                    break;
                case ABID.COINSURANCE_PWI_ADJ:
                    _answer = reportTotals.GetCoinsurancePWIAdjByCov(covID);
                    break;
                // COINSURANCE_CALC yields a display string, not a number. It formats the ACV,
                // optional deductible, policy limit and required insurance amount as currency and
                // embeds them in a bracketed expression.
                case ABID.COINSURANCE_CALC:
                    {
                        // The coverage record supplies the coinsurance percent and loss recap
                        // data. When covID matches no coverage, the method returns InvalidAnswer
                        // immediately and _answer keeps its previous value.
                        ICoverageDoc coverage = _estData.Estimate.Adm.CoverageLossInfo.Coverages.GetByID(covID);
                        if (coverage == null)
                        {
                            return ABStatus.InvalidAnswer;
                        }

                        // The value comes from the ACV with permits, fees and add-ons method,
                        // using the NoPwi variant.
                        double acvAmountWithPNFNoPwi = reportTotals.GetACVWithPFAndAddonsNoPwiByCov(covID);
                        // The coinsurance test uses the rounded ACV from the coverage's loss
                        // recap, not the report-totals ACV read just above. That report-totals ACV
                        // is used only as the first value shown in the formula.
                        double valAcv = coverage.LossRecapData.GetRounded_ValACV();
                        double policyLimitAmount = _estData.Estimate.GetPolicyLimitAmount(coverage);

                        // CoinsApplies is evaluated first from the coinsurance percent, rounded
                        // ACV and policy limit. Its result is then passed, with the same three
                        // values, into InsAmtRequired, so the required amount depends on whether
                        // coinsurance applies.
                        double insAmountRequired = Calculate.InsAmtRequired(
                            Calculate.CoinsApplies(
                                coverage.CoInsurancePercent,
                                valAcv,
                                policyLimitAmount),
                            coverage.CoInsurancePercent, valAcv, policyLimitAmount);

                        // The longer formula, which includes the deductible, is used only when the
                        // policy is a commercial type and the commercial penalty after deductible
                        // is set. In every other case the shorter formula is used.
                        if (_estData.Estimate.Adm.CoverageLossInfo.IsCommercialTypePolicy() &&
                            _estData.Estimate.Adm.CoverageLossInfo.CommercialPenaltyAfterDeduct)
                        {
                            // Placeholders {0} and {1} each appear twice, so the ACV and the
                            // deductible are repeated inside the expression. All amounts use the
                            // current culture's currency format: in an en-US culture, an ACV of
                            // 10000 and a deductible of 500 render as $10,000.00 and $500.00.
                            _answer
                                = string.Format("[{0} - {1} - ({2} / {3} * ({0} - {1})]",
                                    acvAmountWithPNFNoPwi.ToString("C", CultureInfo.CurrentCulture),
                                    reportTotals.GetDeductByCov(covID).ToString("C", CultureInfo.CurrentCulture),
                                    policyLimitAmount.ToString("C", CultureInfo.CurrentCulture),
                                    insAmountRequired.ToString("C", CultureInfo.CurrentCulture));
                        }
                        else
                        {
                            // This variant formats only three values, and {0}, the ACV, appears
                            // both at the start and inside the ratio term.
                            _answer
                                = string.Format("[{0} - ({1} / {2} * {0}]",
                                    acvAmountWithPNFNoPwi.ToString("C", CultureInfo.CurrentCulture),
                                    policyLimitAmount.ToString("C", CultureInfo.CurrentCulture),
                                    insAmountRequired.ToString("C", CultureInfo.CurrentCulture));
                        }
                    }
                    break;
                // Both raw exceeding-limits questions share this block; the only difference is the
                // second argument passed to GetOverageAmount, which is true only for the W_SUBLMTS
                // question.
                case ABID.EXCEEDING_LIMITS_RAW:
                case ABID.EXCEEDING_LIMITS_RAW_W_SUBLMTS:
                    {
                        LimitInfo limitInfo;
                        // GetLimitInfoByCov reports through its return value whether limit data
                        // exists for the coverage. When it does not, the answer is set to zero and
                        // the status is still OK.
                        if (_projAmounts.PolicyLimitExcessInfo.GetLimitInfoByCov(covID, out limitInfo))
                        {
                            bool excludeSublimits = (QuestionID == ABID.EXCEEDING_LIMITS_RAW_W_SUBLMTS);
                            // The first argument is true when ReportTotals says the coverage
                            // applies to RCV and false for any other CovApplyTo value; the third
                            // argument is always null here.
                            _answer = limitInfo.GetOverageAmount(reportTotals.GetCoverageApplyTo(covID) == CovApplyTo.RCV,
                                                                excludeSublimits, null);
                        }
                        else
                        {
                            _answer = 0.00;
                        }
                    }
                    break;
                // The remaining over-limits questions (full total, full, adjusted, residual,
                // residual adjusted, RC difference and the PWI residuals) each read their own
                // precomputed per-coverage method.
                case ABID.EXCEEDING_LIMITS_FULL_TTL:
                    _answer = reportTotals.GetAmountOverLimitsFullByCov(covID);
                    break;
                case ABID.EXCEEDING_LIMITS_FULL:
                    _answer = reportTotals.GetAmountOverLimitsByCov(covID);
                    break;
                case ABID.EXCEEDING_LIMITS:
                    _answer = reportTotals.GetAmountOverLimitsAdjByCov(covID);
                    break;
                case ABID.RC_EXCEEDING_LIMITS_RES:
                    _answer = reportTotals.GetAmountOverLimitsResidualByCov(covID);
                    break;
                case ABID.RC_EXCEEDING_LIMITS_RES_ADJ:
                    _answer = reportTotals.GetAmountOverLimitsResidualAdjByCov(covID);
                    break;
                case ABID.OVER_LIMITS_RC:
                    _answer = reportTotals.GetAmountOverLimitsRCDifferenceByCov(covID);
                    break;
                case ABID.AMOUNT_OVER_LIMITS_PWI:
                    _answer = reportTotals.GetAmountOverLimitsResidualPWIByCov(covID);
                    break;
                case ABID.AMOUNT_OVER_LIMITS_PWI_ADJ:
                    _answer = reportTotals.GetAmountOverLimitsResidualPWIAdjByCov(covID);
                    break;
                // DEDUCT and DEDUCT_FROM_ACV_W_ADDONS_NO_PWI call the same method, so both return
                // the identical deductible for the coverage.
                case ABID.DEDUCT:
                    _answer = reportTotals.GetDeductByCov(covID);
                    break;
                case ABID.DEDUCT_FROM_ACV_W_ADDONS_NO_PWI:
                    _answer = reportTotals.GetDeductByCov(covID);
                    break;
                case ABID.DEDUCT_ADJUSTED:
                    _answer = reportTotals.GetDeductACVAdjustedByCov(covID);
                    break;
                // The deductible and salvage variants (adjusted, full residual, residual, PWI
                // residual) each come from a dedicated ReportTotals method.
                case ABID.DEDUCT_FULL_RESIDUAL:
                    _answer = reportTotals.GetDeductFullResidualByCov(covID);
                    break;
                case ABID.DEDUCT_RESIDUAL:
                    _answer = reportTotals.GetDeductResidualByCov(covID);
                    break;
                case ABID.DEDUCT_RESIDUAL_PWI:
                    _answer = reportTotals.GetDeductResidualPWIByCov(covID);
                    break;
                case ABID.DEDUCT_RESIDUAL_PWI_ADJ:
                    _answer = reportTotals.GetDeductResidualPWIAdjByCov(covID);
                    break;
                case ABID.SR_ADJUSTED:
                    _answer = reportTotals.GetSalvRetACVAdjustedByCov(covID);
                    break;
                case ABID.SR_FULL_RESIDUAL:
                    _answer = reportTotals.GetSRFullResidualByCov(covID);
                    break;
                case ABID.SR_RESIDUAL:
                    _answer = reportTotals.GetSRResidualByCov(covID);
                    break;
                // SALV_RET and SALVAGE_INSURED fall through to one call and therefore always
                // report the same salvage figure.
                case ABID.SALV_RET:
                case ABID.SALVAGE_INSURED:
                    _answer = reportTotals.GetSalvageInsuredByCov(covID);
                    break;
                case ABID.SR_RESIDUAL_PWI:
                    _answer = reportTotals.GetSRResidualPWIAdjByCov(covID);
                    break;
                case ABID.SR_RESIDUAL_PWI_ADJ:
                    _answer = reportTotals.GetSRResidualPWIByCov(covID);
                    break;
                case ABID.ACV_TOTAL_NO_SALV:
                    _answer = reportTotals.GetACVTNoSalvByCov(covID);
                    break;
                // The _CAN_P_GST question reads the same method as ACV_MINUS_PWI_TOTAL_W_ADDONS,
                // so both give one figure. The two NACVP questions below are paired the same way.
                case ABID.ACV_MINUS_PWI_TOTAL_W_ADDONS:
                    _answer = reportTotals.GetACVTNoPWIWithAddonsByCov(covID);
                    break;
                case ABID.ACV_NO_PWI_TOTAL_W_ADDONS_CAN_P_GST:
                    _answer = reportTotals.GetACVTNoPWIWithAddonsByCov(covID);
                    break;
                case ABID.NACVP_MINUS_PWI_W_ADDONS:
                    _answer = reportTotals.GetNACVPNoPWIWithAddonsByCov(covID);
                    break;
                case ABID.NACVP_NO_PWI_W_ADDONS_CAN_P_GST:
                    _answer = reportTotals.GetNACVPNoPWIWithAddonsByCov(covID);
                    break;
                case ABID.FACTORED_TOTAL:
                    _answer = reportTotals.GetFactoredTotalByCov(covID);
                    break;
                case ABID.FACTOR:
                    _answer = reportTotals.GetFactorDeductionByCov(covID);
                    break;
                // The net-claim questions split into plain, with recoverable, PWI, RC and ACV
                // forms, each backed by its own method; RECOVERABLE reads the actual recoverable
                // depreciation with add-ons.
                case ABID.NET_CLAIM:
                    _answer = reportTotals.GetNetClaimByCov(covID);
                    break;
                case ABID.NET_CLAIM_W_RECOVERABLE:
                    _answer = reportTotals.GetNetClaimWithRecoverableByCov(covID);
                    break;
                case ABID.NET_CLAIM_W_RECOVERABLE_PWI:
                    _answer = reportTotals.GetNetClaimPWIByCov(covID);
                    break;
                case ABID.RECOVERABLE:
                    _answer = reportTotals.GetActualRecDeprecWithAddonsByCov(covID);
                    break;
                case ABID.RCV_CLAIM:
                    _answer = reportTotals.GetNetClaimRCByCov(covID);
                    break;
                case ABID.ACV_CLAIM:
                    _answer = reportTotals.GetNetClaimACVByCov(covID);
                    break;
                // Unlike the ACV and NACVP pairs above, the _CAN_P_GST questions here and for
                // TMAAAII call separate Canadian methods, so their results can differ from the
                // base questions.
                case ABID.ADDL_AMT:
                    _answer = reportTotals.GetAddlAmtByCov(covID);
                    break;
                case ABID.ADDL_AMT_SUBTTL_NO_PWI_W_ADDONS:
                    _answer = reportTotals.GetAddlAmtSubtotalNoPWIWithAddonsByCov(covID);
                    break;
                case ABID.ADDL_AMT_SUBTTL_NO_PWI_W_ADDONS_CAN_P_GST:
                    _answer = reportTotals.GetAddlAmtSubtotalNoPWIWithAddonsCanadianByCov(covID);
                    break;
                case ABID.TMAAAII_PWI_W_ADDONS:
                    _answer = reportTotals.GetTMAAAIIPWIWithAddonsByCov(covID);
                    break;
                case ABID.TMAAAII_PWI_W_ADDONS_CAN_P_GST:
                    _answer = reportTotals.GetTMAAAIIPWIWithAddonsCanadianByCov(covID);
                    break;
                // The NEG and non-NEG TAOCII questions call distinct methods, and the NO_TAX_ON_OP
                // forms map to the Canadian variants.
                case ABID.TAOCII_PWI_NEG:
                    _answer = reportTotals.GetTAOCIIPWINegByCov(covID);
                    break;
                case ABID.TAOCII_PWI:
                    _answer = reportTotals.GetTAOCIIPWIByCov(covID);
                    break;
                case ABID.TAOCII_PWI_NO_TAX_ON_OP_NEG:
                    _answer = reportTotals.GetTAOCIIPWINegCanadianByCov(covID);
                    break;
                case ABID.TAOCII_PWI_NO_TAX_ON_OP:
                    _answer = reportTotals.GetTAOCIIPWICanadianByCov(covID);
                    break;
                // Contractor costs and net contractor payment are read per coverage just like the
                // monetary totals above.
                case ABID.TOTAL_CONTRACTOR_COSTS:
                    _answer = reportTotals.GetTotalContractorCostsByCov(covID);
                    break;
                case ABID.NET_CONTRACTOR_PAYMENT:
                    _answer = reportTotals.GetNetContractorPaymentByCov(covID);
                    break;
                // Hours and labor units are stored in _answer in the same way as the other
                // figures. Adjusted, unadjusted and homeowner hours each come from a separate
                // total.
                case ABID.HOURS:
                    _answer = reportTotals.GetLaborHoursTotalByCov(covID);
                    break;
                case ABID.UNADJUSTED_HOURS:
                    _answer = reportTotals.GetUnAdjLaborHoursTotalByCov(covID);
                    break;
                case ABID.HO_HOURS:
                    _answer = reportTotals.GetHomeOwnerLaborHoursTotalByCov(covID);
                    break;
                case ABID.LABOR_UNITS:
                    _answer = reportTotals.GetLaborUnitsTotalByCov(covID);
                    break;
                // Non-recoverable and recoverable depreciation, along with the summary recoverable
                // depreciation, come from three separate per-coverage methods.
                case ABID.NON_REC_DEPREC:
                    _answer = reportTotals.GetNonRecoverableDeprecByCov(covID);
                    break;
                case ABID.REC_DEPREC:
                    _answer = reportTotals.GetRecoverableDeprecByCov(covID);
                    break;
                case ABID.SF_SUMMARY_REC_DEPR:
                    _answer = reportTotals.GetSolveLioSummaryRecDeprByCov(covID);
                    break;
                // Cash settlement figures come from the CashSettlementTotals object held by
                // ReportTotals, not from ReportTotals itself.
                case ABID.CASH_SETTLEMENT:
                    _answer = reportTotals.CashSettlementTotals.GetCashSettlementByCov(covID);
                    break;
                // PCA fetches a template string from the general data provider for the estimate
                // and its policy type. The callback then makes the template's generic placeholder
                // tokens specific to this coverage and stores the resulting text in _answer.
                case ABID.PCA:
                    _estData.GetGeneralDataProvider().GetPCADocAsync(_estData.Estimate, _estData.Estimate.Prm.PolicyType,
                        ebrcb =>
                        {
                            // covIndex is the coverage's one-based position in AllCoverageIDList.
                            // For example, a covID at index 2 yields "3", so [EBRCB_RCV] becomes
                            // [COV_EBRCB_RCV_3].
                            string covIndex = (AllCoverageIDList.IndexOf(covID) + 1).ToString();
                            // Each Replace swaps every occurrence of its token. The four tokens
                            // are distinct and none occurs inside another's replacement, so the
                            // order of the four replacements does not change the result.
                            ebrcb = ebrcb.Replace("[EBRCB_DEPR]", string.Format("[COV_EBRCB_DEPR_{0}]", covIndex));
                            ebrcb = ebrcb.Replace("[EBRCB_NET_ACV_PAYMENT]", string.Format("[COV_EBRCB_NET_ACV_PAYMENT_{0}]", covIndex));
                            ebrcb = ebrcb.Replace("[EBRCB_RCV]", string.Format("[COV_EBRCB_RCV_{0}]", covIndex));
                            ebrcb = ebrcb.Replace("[EBRCB_RECOVERABLE_DEPR]", string.Format("[COV_EBRCB_RECOVERABLE_DEPR_{0}]", covIndex));
                            _answer = ebrcb;
                        });
                    break;
                // The additional-charges count comes from the permit-and-fee list on _projAmounts
                // rather than from ReportTotals; the amount question below does read ReportTotals.
                case ABID.ADDL_CHARGES_NON_ZERO_COUNT:
                    _answer = _projAmounts.PermitAndFeeList.CoverageAdditionalChargesCount(covID);
                    break;
                case ABID.ADDL_CHARGES_AMT:
                    _answer = reportTotals.GetAdditionalChargesByCov(covID);
                    break;
                // TOTAL_PWI_ADJUSTED reads the actual PWI available for the coverage.
                case ABID.TOTAL_PWI_ADJUSTED:
                    _answer = reportTotals.GetActualPWIAvailableByCov(covID);
                    break;
                // Any question ID not listed returns NotHandled before _answer is written, so the
                // value left by an earlier question stays in place.
                default:
                    return ABStatus.NotHandled;
            }
            // This line is reached only through a break, so every listed case reports OK,
            // including the zero answer given when no limit info exists.
            return ABStatus.OK;
        }

        #endregion
    }
}
