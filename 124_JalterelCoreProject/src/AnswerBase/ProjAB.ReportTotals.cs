/*
 * Answers report-total questions for a project document by reading figures already computed in the
 * project's amounts object. GetValueFromReportTotals first checks whether the filter pair has
 * another level. If it does, it passes that next pair to a handler chosen by the next question's
 * ID. Otherwise it answers the current QuestionID from the ReportTots aggregate, the component and
 * non-component amount lists, or the estimate's permits and fees. Each answered case writes the
 * shared _answer field and returns OK. The coverage branch validates the coverage answer before
 * going down one more level.
 */
using System;
using System.Linq;
using Jalterel.Core.Project.Busi;
using Jalterel.Core.Calculations;

namespace Jalterel.Core.Project.AnswerBase
{
    #region IMPORTS

    using Accumulation;
    using Extensions.ProjDoc;
    using ProjDoc;

    #endregion

    /// <summary>
    /// Answer base for project documents
    /// </summary>
    public partial class ProjAB : AnswerBase, IEstDataAB
    {
        /// <summary>
        /// Dispatches on two levels. A further filter level is routed by that level's question ID
        /// to a specialised handler, and its status is returned unchanged. With no further level,
        /// the current QuestionID picks a single total, which is stored in _answer. IDs matched at
        /// neither level return NotHandled rather than an error, so the caller sees the difference
        /// between an unknown question and a bad answer.
        /// </summary>
        private ABStatus GetValueFromReportTotals(ABSymbolTree3Doc.ABPair filter)
        {
            // The next pair in the chain decides which path runs; a null Next means the current
            // question is a leaf total.
            var next = filter.Next;

            if (next != null)
            {
                // The next pair's QuestionID is an integer and is cast to ABID so it can be
                // matched against the enum members below; an ID outside these cases falls to the
                // default.
                switch ((ABID) next.Question.QuestionID)
                {// question components
                    case ABID.COV_INFO:
                        // The only branch here that reads a coverage answer.
                        // GetValueFromReportTotalsCov checks it and turns it into a coverage id
                        // before going deeper.
                        return GetValueFromReportTotalsCov(next);

                    // These handlers get -1 as their leading integer argument. The coverage branch
                    // never produces that value, because it rejects negative coverage ids.
                    case ABID.TAXES:
                        return GetValueFromReportTotalsTaxes(-1, next);

                    case ABID.DEPREC_NO_TAXES:
                        return GetValueFromReportTotalsDeprecNoTaxes(-1, next);

                    case ABID.DEPREC_W_OP_ON_TAX:
                        return GetValueFromReportTotalsDeprecWithAddonsOnTaxTaxes(-1, next);

                    case ABID.DEPREC:
                        return GetValueFromReportTotalsDeprec(-1, next);

                    case ABID.DEPREC_W_ADDONS:
                        return GetValueFromReportTotalsDeprecWithAddons(-1, next);

                    case ABID.DEPREC_W_OP_AS_PWI:
                        return GetValueFromReportTotalsDeprecWithOpAsPwi(-1, next);

                    case ABID.ADDONS:
                        return GetValueFromReportTotalsAddons(-1, next);

                    case ABID.COVERAGE_TYPE:
                        return GetValueFromReportTotalsCovType(next);

                    case ABID.CATEGORY:
                        return GetValueFromReportTotalsCategory(next);

                    case ABID.TRADE_SUMMARY:
                        return GetValueFromReportTotalsTradeSummary(next);

                    case ABID.AMOUNT:
                        return GetValueFromReportTotalsAmount(next);

                    case ABID.RESTORED_MATERIAL:
                        return GetValueFromReportTotalsRestoredMaterial(next);

                    // An unrecognised sub-question does not fall through to the leaf totals below;
                    // it stops here with NotHandled.
                    default:
                        return ABStatus.NotHandled;
                }
            }

            // Most leaf answers come from this one ReportTotals instance. It is read once here, so
            // every case sees the same aggregate.
            var reportTots = _projAmounts.ReportTots;
            // Every case assigns _answer and returns straight away, so there are no breaks and no
            // fall-through between cases except where several labels are stacked on one body.
            switch (QuestionID)
            {
                case ABID.ITEM_TOTAL:
                    _answer = reportTots.ItemTotal;
                    return ABStatus.OK;

                case ABID.ITEM_TOTAL_PWI:
                    _answer = reportTots.ItemTotalPWI;
                    return ABStatus.OK;

                case ABID.ITEM_TOTAL_NO_PWI:
                    _answer = reportTots.ItemTotalNoPWI;
                    return ABStatus.OK;

                case ABID.ITEM_TOTAL_W_OP_ON_TAX_TAX_PWI:
                    _answer = reportTots.ItemTotalWithAddonsOnTaxTaxesPwi;
                    return ABStatus.OK;

                case ABID.ITEM_TOTAL_W_OP_ON_TAX_TAX_NO_PWI:
                    _answer = reportTots.ItemTotalWithAddonsOnTaxTaxesNoPwi;
                    return ABStatus.OK;
               case ABID.ITEM_TOTAL_REPL_SERV:
                    _answer = reportTots.ItemTotalReplServ;
                  return ABStatus.OK;
                case ABID.ITEM_TOTAL_W_ADDONS:
                    _answer = reportTots.ItemTotalWithAddons;
                  return ABStatus.OK;
                case ABID.ITEM_TOTAL_W_TAXES:
                    _answer = reportTots.ItemTotalWithTaxes;
                  return ABStatus.OK;
                case ABID.ITEM_TOTAL_REPL_SERV_W_TAXES:
                    _answer = reportTots.ItemTotalReplServWithTaxes;
                  return ABStatus.OK;
                case ABID.ITEM_TOTAL_W_FEES:
                    _answer = reportTots.ItemTotalWithPermitsAndFees;
                  return ABStatus.OK;
                case ABID.ITEM_TOTAL_NO_PWI_W_FEES:
                    _answer = reportTots.ItemTotalNoPwiWithPermitsAndFees;
                  return ABStatus.OK;
                case ABID.NCS_TOTAL_W_TAX:
                    _answer = reportTots.NonContSuppliedTotalWithTax;
                  return ABStatus.OK;
                case ABID.BSC_AMT:
                    _answer = reportTots.BSCTotal;
                  return ABStatus.OK;

                case ABID.BSC_PWI_AMT:
                    _answer = reportTots.BSCPWITotal;
                  return ABStatus.OK;

                case ABID.BSC_NO_PWI_AMT:
                    _answer = reportTots.BSCNoPWITotal;
                  return ABStatus.OK;

                case ABID.BSC_PWI_W_OP_ON_TAX_TAX:
                    _answer = reportTots.BscWithAddonsOnTaxTaxPwiTotal;
                  return ABStatus.OK;

                case ABID.BSC_NO_PWI_W_OP_ON_TAX_TAX:
                    _answer = reportTots.BscWithAddonsOnTaxTaxNoPwiTotal;
                  return ABStatus.OK;

                case ABID.BSC_NO_PWI_FAC_AMT:
                    _answer = reportTots.BSCNoPWIFactoredTotal;
                  return ABStatus.OK;

                case ABID.BSC_NO_PWI_UNFAC_AMT:
                    _answer = reportTots.BSCNoPWIUnfactoredTotal;
                  return ABStatus.OK;

                case ABID.BSC_W_ADDONS_AND_TAX:
                    _answer = reportTots.BSCWithAddonsAndTaxTotal;
                  return ABStatus.OK;

                // Unlike the nearby cases, which read properties, this value comes from a method
                // call on the totals object.
                case ABID.MAT_TAX_PERCENT:
                    _answer = reportTots.GetMatTaxPercentTotal();
                  return ABStatus.OK;

                case ABID.SUBTOTAL:
                    _answer = reportTots.SubtotalTotal;
                  return ABStatus.OK;

                case ABID.SUBTOTAL_PWI:
                    _answer = reportTots.SubtotalPWITotal;
                  return ABStatus.OK;

                case ABID.SUBTOTAL_NO_PWI:
                    _answer = reportTots.SubtotalNoPWITotal;
                  return ABStatus.OK;

                case ABID.SUBTOTAL_W_ADDONS:
                    _answer = reportTots.SubtotalWithAddonsTotal;
                  return ABStatus.OK;

                case ABID.SUBTOTAL_W_TAX:
                    _answer = reportTots.SubtotalWithAddonsOnTaxTaxesTotal;
                  return ABStatus.OK;

                case ABID.SUBTOTAL_NO_PWI_W_TAX:
                    _answer = reportTots.SubtotalWithAddonsOnTaxTaxesNoPWITotal;
                  return ABStatus.OK;

                case ABID.SUBTOTAL_PWI_W_TAX:
                    _answer = reportTots.SubtotalWithAddonsOnTaxTaxesPWITotal;
                  return ABStatus.OK;

                case ABID.RCV_NO_TAXES_NO_ADDONS:
                    _answer = reportTots.RCVNoTaxesNoAddonsTotal;
                  return ABStatus.OK;

                case ABID.RCV_NO_TAXES_NO_ADDONS_NO_PWI:
                    _answer = reportTots.RCVNoTaxesNoAddonsNoPwiTotal;
                  return ABStatus.OK;

                case ABID.RCV_NO_TAXES_NO_ADDONS_NO_PWI_FAC:
                    _answer = reportTots.RCVNoTaxesNoAddonsNoPwiFactoredTotal;
                  return ABStatus.OK;

                case ABID.RCV_NO_TAXES_NO_ADDONS_NO_PWI_UNFAC:
                    _answer = reportTots.RCVNoTaxesNoAddonsNoPwiUnfactoredTotal;
                  return ABStatus.OK;

                case ABID.RCV_REPL_SERV:
                    _answer = reportTots.RCVReplServTotal;
                  return ABStatus.OK;

                case ABID.RCV_REPL_SERV_OWED:
                    _answer = reportTots.RCVReplServOwedByInsuredTotal;
                  return ABStatus.OK;

                case ABID.RCV:
                    _answer = reportTots.RCVTotal;
                  return ABStatus.OK;

                case ABID.RCV_PWI:
                    _answer = reportTots.RCVTotalPWI;
                  return ABStatus.OK;

                case ABID.RCV_NO_PWI:
                    _answer = reportTots.RCVTotalNoPWI;
                  return ABStatus.OK;

                case ABID.TOTAL_PWI_TOTAL_DEPR:
                    _answer = reportTots.PWITotalWithRecDeprTotal;
                  return ABStatus.OK;

                case ABID.RCV_W_ADDONS:
                    _answer = reportTots.RCVWithTaxesAndAddonsNoPFTotal;
                  return ABStatus.OK;

                case ABID.RCV_W_ADDONS_NO_BSC:
                    _answer = reportTots.RCVWithAddonsNoBSCTotal;
                  return ABStatus.OK;

                case ABID.RCV_W_ADDONS_NO_BSC_PWI:
                    _answer = reportTots.RCVWithAddonsNoBscPwiTotal;
                  return ABStatus.OK;

                case ABID.RCV_W_ADDONS_NO_BSC_NO_PWI:
                    _answer = reportTots.RCVWithAddonsNoBscNoPwiTotal;
                  return ABStatus.OK;

                case ABID.RCV_W_ADDONS_NO_PWI:
                    _answer = reportTots.RCVWithAddonsNoPWITotal;
                  return ABStatus.OK;

                case ABID.RCV_W_ADDONS_PWI:
                    _answer = reportTots.RCVWithAddonsPWITotal;
                  return ABStatus.OK;

                case ABID.RCV_W_PL_FEES_AND_ADDONS_NO_PWI:
                    _answer = reportTots.RCVWithAddonsAndPriceListFeesNoPwiTotal;
                  return ABStatus.OK;

                case ABID.RCV_W_PMT_AND_FEES:
                    _answer = reportTots.RCVWithPermitAndFeesTotal;
                  return ABStatus.OK;

                case ABID.RCV_W_PMT_AND_FEES_NO_PWI:
                    _answer = reportTots.RCVWithPermitAndFeesNoPwiTotal;
                  return ABStatus.OK;

                case ABID.RCV_W_PF_AND_ADDONS:
                    _answer = reportTots.RCVWithPFAndAddonsTotal;
                  return ABStatus.OK;

                case ABID.RCV_W_PF_AND_ADDONS_NO_PWI:
                    _answer = reportTots.RCVWithPFAndAddonsNoPwiTotal;
                    return ABStatus.OK;

                // The adjustment is the no-PWI total with permits, fees and addons, minus the
                // amount on the adjustment document if one exists. For example, a total of 1000
                // with an adjustment amount of 150 gives 850.
                case ABID.ADJUSTMENT:
                    // The adjustment document is fetched from the estimate's permits and fees
                    // rather than from reportTots.
                    var adjDoc = _estData.Estimate.Prm.PermitsAndFees.GetAdjustmentDoc();
                    var adj = 0.0;
                    // A missing adjustment document leaves adj at 0.0, so the answer is then just
                    // the full no-PWI total.
                    if (adjDoc != null)
                    {
                        adj = adjDoc.Amount;
                    }
                    _answer = reportTots.RCVWithPFAndAddonsNoPwiTotal - adj;
                    return ABStatus.OK;

                // Three question IDs share this one total and give identical answers.
                case ABID.PMT_AMT:
                case ABID.FEES:
                case ABID.PERMIT_AND_FEES:
                    _answer = reportTots.PermitAndFeesTotal;
                  return ABStatus.OK;

                // Both labels resolve to the same permits-and-fees total with addons and taxes.
                case ABID.PMT_W_ADDONS:
                case ABID.PMT_AND_FEES_W_ADDONS_AND_TAXES:
                    _answer = reportTots.PermitAndFeesWithAddonsAndTaxesTotal;
                  return ABStatus.OK;

                // This case returns the price-list fee total, which is read from its own property
                // rather than from the permits-and-fees total above.
                case ABID.PL_FEE:
                    _answer = reportTots.PriceListFeesTotal;
                    return ABStatus.OK;

                case ABID.ACV_NO_BSC:
                    _answer = reportTots.ACVNoBSC;
                  return ABStatus.OK;

                case ABID.ACV_SUBTOTAL:
                    _answer = reportTots.ACVSubtotal;
                  return ABStatus.OK;

                case ABID.ACV_SUBTOTAL_NO_PWI:
                    _answer = reportTots.ACVSubtotalNoPWI;
                  return ABStatus.OK;

                case ABID.ACV_NO_TAXES_NO_ADDONS:
                    _answer = reportTots.ACVNoTaxesNoAddonsTotal;
                  return ABStatus.OK;

                case ABID.ACV_NO_TAXES_NO_ADDONS_NO_PWI:
                    _answer = reportTots.ACVNoTaxesNoAddonsNoPwiTotal;
                  return ABStatus.OK;

                case ABID.ACV_NO_TAXES_NO_ADDONS_NO_PWI_FAC:
                    _answer = reportTots.ACVNoTaxesNoAddonsNoPwiFactoredTotal;
                  return ABStatus.OK;

                case ABID.ACV_NO_TAXES_NO_ADDONS_NO_PWI_UNFAC:
                    _answer = reportTots.ACVNoTaxesNoAddonsNoPwiUnfactoredTotal;
                  return ABStatus.OK;

                case ABID.ACV_NR_W_PF_AND_ADDONS:
                    _answer = reportTots.ACVNonRecWithPFAndAddonsTotal;
                  return ABStatus.OK;

                case ABID.ACV_W_PF_AND_ADDONS:
                    _answer = reportTots.ACVWithPFAndAddonsTotal;
                  return ABStatus.OK;

                case ABID.ACV_W_PF_AND_ADDONS_NO_PWI:
                    _answer = reportTots.ACVWithPFAndAddonsNoPwiTotal;
                    return ABStatus.OK;

                case ABID.ACV:
                    _answer = reportTots.ACVTotal;
                  return ABStatus.OK;

                case ABID.ACV_MINUS_PWI:
                    _answer = reportTots.ACVNoPWITotal;
                  return ABStatus.OK;

                case ABID.ACV_W_ADDONS:
                    _answer = reportTots.ACVWithAddonsTotal;
                  return ABStatus.OK;

                case ABID.ACV_W_ADDONS_NO_BSC:
                    _answer = reportTots.ACVWithAddonsNoBSCTotal;
                  return ABStatus.OK;

                case ABID.ACV_W_ADDONS_NO_BSC_NO_PWI:
                    _answer = reportTots.ACVWithAddonsNoBscNoPwiTotal;
                    return ABStatus.OK;

                case ABID.ACV_SETTLEMENT:
                    _answer = reportTots.ACVSettlementTotal;
                  return ABStatus.OK;

                case ABID.ACV_TOTAL_SETTLEMENT:
                    _answer = reportTots.ACVTSettlementTotal;
                  return ABStatus.OK;

                case ABID.ACV_MINUS_PWI_W_ADDONS:
                    _answer = reportTots.ACVNoPWIWithAddonsTotal;
                    return ABStatus.OK;

                case ABID.ADV_PMTS:
                    _answer = reportTots.AdvancePaymentsTotal;
                  return ABStatus.OK;

                case ABID.ADV_PMTS_ADJ:
                    _answer = reportTots.AdvancePaymentsAdjustedTotal;
                  return ABStatus.OK;

                case ABID.ADV_PMTS_RESIDUAL:
                    _answer = reportTots.AdvancePaymentsResidualTotal;
                  return ABStatus.OK;

                case ABID.ADV_PMTS_RESIDUAL_ADJ:
                    _answer = reportTots.AdvancePaymentsResidualAdjustedTotal;
                  return ABStatus.OK;

                case ABID.ADV_PMTS_RESIDUAL_PWI:
                    _answer = reportTots.AdvancePaymentsResidualPWITotal;
                  return ABStatus.OK;

                case ABID.ADV_PMTS_RESIDUAL_PWI_ADJ:
                    _answer = reportTots.AdvancePaymentsResidualPWIAdjTotal;
                  return ABStatus.OK;

                case ABID.COINSURANCE:
                    _answer = reportTots.CoinsuranceTotal;
                  return ABStatus.OK;

                case ABID.COINSURANCE_ADJUSTED:
                    _answer = reportTots.CoinsuranceAdjustedTotal;
                  return ABStatus.OK;

                case ABID.COINSURANCE_PWI:
                    _answer = reportTots.CoinsurancePWITotal;
                  return ABStatus.OK;

                case ABID.COINSURANCE_PWI_ADJ:
                    _answer = reportTots.CoinsurancePWIAdjTotal;
                  return ABStatus.OK;

                // Computed on demand by the policy-limit excess info from the current report
                // totals. The false flag is the only thing that separates this case from
                // EXCEEDING_LIMITS_RAW_W_SUBLMTS below.
                case ABID.EXCEEDING_LIMITS_RAW:
                    _answer = _projAmounts.PolicyLimitExcessInfo.GetOverageAmount(reportTots, false);
                  return ABStatus.OK;

                // Same call as the raw case, but with the flag set to true.
                case ABID.EXCEEDING_LIMITS_RAW_W_SUBLMTS:
                    _answer = _projAmounts.PolicyLimitExcessInfo.GetOverageAmount(reportTots, true);
                  return ABStatus.OK;

                // These over-limit cases read stored totals instead of calling GetOverageAmount.
                case ABID.EXCEEDING_LIMITS_FULL_TTL:
                    _answer = reportTots.AmountOverLimitsFullTotal;
                  return ABStatus.OK;

                case ABID.EXCEEDING_LIMITS_FULL:
                    _answer = reportTots.AmountOverLimitsTotal;
                  return ABStatus.OK;

                case ABID.EXCEEDING_LIMITS:
                    _answer = reportTots.AmountOverLimitsAdjTotal;
                  return ABStatus.OK;

                case ABID.RC_EXCEEDING_LIMITS_RES:
                    _answer = reportTots.AmountOverLimitsResidualTotal;
                  return ABStatus.OK;

                case ABID.RC_EXCEEDING_LIMITS_RES_ADJ:
                    _answer = reportTots.AmountOverLimitsResidualAdjTotal;
                  return ABStatus.OK;

                case ABID.OVER_LIMITS_RC:
                    _answer = reportTots.AmountOverLimitsRCDifferenceTotal;
                  return ABStatus.OK;

                case ABID.AMOUNT_OVER_LIMITS_PWI:
                    _answer = reportTots.AmountOverLimitsResidualPWITotal;
                  return ABStatus.OK;

                case ABID.AMOUNT_OVER_LIMITS_PWI_ADJ:
                    _answer = reportTots.AmountOverLimitsResidualPWIAdjTotal;
                  return ABStatus.OK;

                // This case and the next read the same DeductTotal property, so both questions
                // always give the same value.
                case ABID.DEDUCT:
                    _answer = reportTots.DeductTotal;
                  return ABStatus.OK;

                case ABID.DEDUCT_FROM_ACV_W_ADDONS_NO_PWI:
                    _answer = reportTots.DeductTotal;
                    return ABStatus.OK;

                case ABID.DEDUCT_ADJUSTED:
                    _answer = reportTots.DeductACVAdjustedTotal;
                  return ABStatus.OK;

                case ABID.DEDUCT_FULL_RESIDUAL:
                    _answer = reportTots.DeductFullResidualTotal;
                  return ABStatus.OK;

                case ABID.DEDUCT_RESIDUAL:
                    _answer = reportTots.DeductResidualTotal;
                  return ABStatus.OK;

                case ABID.DEDUCT_RESIDUAL_PWI:
                    _answer = reportTots.DeductFullResidualPWITotal;
                  return ABStatus.OK;

                case ABID.DEDUCT_RESIDUAL_PWI_ADJ:
                    _answer = reportTots.DeductResidualPWIAdjTotal;
                  return ABStatus.OK;

                case ABID.SR_ADJUSTED:
                    _answer = reportTots.SalvRetACVAdjustedTotal;
                  return ABStatus.OK;

                case ABID.SR_FULL_RESIDUAL:
                    _answer = reportTots.SRFullResidualTotal;
                  return ABStatus.OK;

                case ABID.SR_RESIDUAL:
                    _answer = reportTots.SRResidualTotal;
                  return ABStatus.OK;

                // Two question IDs share the salvage-insured total.
                case ABID.SALV_RET:
                case ABID.SALVAGE_INSURED:
                    _answer = reportTots.SalvageInsuredTotal;
                    return ABStatus.OK;

                case ABID.SR_RESIDUAL_PWI:
                    _answer = reportTots.SRResidualPWIAdjTotal;
                  return ABStatus.OK;

                case ABID.SR_RESIDUAL_PWI_ADJ:
                    _answer = reportTots.SRResidualPWITotal;
                  return ABStatus.OK;
                
                case ABID.ACV_TOTAL_NO_SALV:
                    _answer = reportTots.ACVTNoSalvTotal;
                  return ABStatus.OK;

                // This case and the one below both return ACVTNoPWIWithAddonsTotal, whatever the
                // suffix on the second ID.
                case ABID.ACV_MINUS_PWI_TOTAL_W_ADDONS:
                    _answer = reportTots.ACVTNoPWIWithAddonsTotal;
                  return ABStatus.OK;

                case ABID.ACV_NO_PWI_TOTAL_W_ADDONS_CAN_P_GST:
                    _answer = reportTots.ACVTNoPWIWithAddonsTotal;
                    return ABStatus.OK;

                // As above, two IDs return the same NACVP total.
                case ABID.NACVP_MINUS_PWI_W_ADDONS:
                    _answer = reportTots.NACVPNoPWIWithAddonsTotal;
                  return ABStatus.OK;

                case ABID.NACVP_NO_PWI_W_ADDONS_CAN_P_GST:
                    _answer = reportTots.NACVPNoPWIWithAddonsTotal;
                  return ABStatus.OK;

                case ABID.FACTORED_TOTAL:
                    _answer = reportTots.FactoredTotal;
                  return ABStatus.OK;

                case ABID.FACTOR:
                    _answer = reportTots.FactorDeductionTotal;
                  return ABStatus.OK;

                case ABID.NET_CLAIM:
                    _answer = reportTots.NetClaimTotal;
                  return ABStatus.OK;

                case ABID.NET_CLAIM_W_RECOVERABLE:
                    _answer = reportTots.NetClaimWithRecoverableTotal;
                  return ABStatus.OK;

                case ABID.NET_CLAIM_W_RECOVERABLE_PWI:
                    _answer = reportTots.NetClaimWithPWITotal;
                  return ABStatus.OK;

                case ABID.RECOVERABLE:
                    _answer = reportTots.ActualRecDeprecWithAddonsTotal;
                  return ABStatus.OK;

                // Passes -1 to the by-coverage lookup instead of a coverage id resolved from a
                // filter.
                case ABID.SF_SUMMARY_REC_DEPR:
                    _answer = reportTots.GetSolveLioSummaryRecDeprByCov(-1);
                  return ABStatus.OK;

                case ABID.ADDL_AMT:
                    _answer = reportTots.AddlAmt;
                  return ABStatus.OK;

                case ABID.ADDL_AMT_SUBTTL_NO_PWI_W_ADDONS:
                    _answer = reportTots.AddlAmtSubtotalNoPWIWithAddons;
                  return ABStatus.OK;

                case ABID.ADDL_AMT_SUBTTL_NO_PWI_W_ADDONS_CAN_P_GST:
                    _answer = reportTots.AddlAmtSubtotalNoPWIWithAddonsCanadian;
                  return ABStatus.OK;

                case ABID.TMAAAII_PWI_W_ADDONS:
                    _answer = reportTots.TMAAAIIPWIWithAddonsTotal;
                  return ABStatus.OK;

                case ABID.TMAAAII_PWI_W_ADDONS_CAN_P_GST:
                    _answer = reportTots.TMAAAIIPWIWithAddonsCanadianTotal;
                  return ABStatus.OK;

                case ABID.TAOCII_PWI_NEG:
                    _answer = reportTots.TAOCIIPWINegTotal;
                  return ABStatus.OK;

                case ABID.TAOCII_PWI:
                    _answer = reportTots.TAOCIIPWITotal;
                  return ABStatus.OK;

                case ABID.TAOCII_PWI_NO_TAX_ON_OP_NEG:
                    _answer = reportTots.TAOCIIPWINegCanadianTotal;
                  return ABStatus.OK;

                case ABID.TAOCII_PWI_NO_TAX_ON_OP:
                    _answer = reportTots.TAOCIIPWICanadianTotal;
                  return ABStatus.OK;
                case ABID.TOTAL_CONTRACTOR_COSTS:
                    _answer = reportTots.TotalContractorCostsTotal;
                    return ABStatus.OK;
                case ABID.NET_CONTRACTOR_PAYMENT:
                    _answer = reportTots.NetContractorPaymentTotal;
                    return ABStatus.OK;

                case ABID.HOURS:
                    _answer = reportTots.LaborHoursTotal;
                  return ABStatus.OK;

                case ABID.UNADJUSTED_HOURS:
                    _answer = reportTots.UnAdjLaborHoursTotal;
                  return ABStatus.OK;

                case ABID.HO_HOURS:
                    _answer = reportTots.HomeOwnerLaborHoursTotal;
                  return ABStatus.OK;

                case ABID.LABOR_UNITS:
                    _answer = reportTots.LaborUnitsTotal;
                  return ABStatus.OK;

                // Non-component amounts come from separate accumulators on _projAmounts, not from
                // reportTots; each exposes a Total.
                case ABID.NON_CMP_RLAB:
                    _answer = _projAmounts.NonComponentRetailLabor.Total;
                  return ABStatus.OK;

                case ABID.NON_CMP_HLAB:
                    _answer = _projAmounts.NonComponentHomeownerLabor.Total;
                  return ABStatus.OK;

                // Combined non-component labour is the plain sum of the retail and homeowner
                // totals. For example, 400 retail plus 100 homeowner gives 500.
                case ABID.NON_CMP_LAB:
                    _answer = _projAmounts.NonComponentRetailLabor.Total + _projAmounts.NonComponentHomeownerLabor.Total;
                  return ABStatus.OK;

                case ABID.NON_CMP_MAT:
                    _answer = _projAmounts.NonComponentMaterial.Total;
                  return ABStatus.OK;

                case ABID.NON_CMP_EQU:
                    _answer = _projAmounts.NonComponentEquipment.Total;
                  return ABStatus.OK;

                // Component amounts are read from the component list's own per-category
                // accumulators.
                case ABID.CMP_RLAB:
                    _answer = _projAmounts.ComponentList.RetailLaborTotal.Total;
                  return ABStatus.OK;

                case ABID.CMP_HLAB:
                    _answer = _projAmounts.ComponentList.HomeownerLaborTotal.Total;
                  return ABStatus.OK;

                // Unlike the non-component case, component labour is combined by the pricelist
                // calculation helper, which receives the retail and homeowner totals in that
                // order.
                case ABID.CMP_LAB:
                    _answer = Pricelist.Calculations.Calculate.CmpLab(
                        _projAmounts.ComponentList.RetailLaborTotal.Total,
                        _projAmounts.ComponentList.HomeownerLaborTotal.Total);
                  return ABStatus.OK;

                case ABID.CMP_MAT:
                    _answer = _projAmounts.ComponentList.MaterialTotal.Total;
                  return ABStatus.OK;

                case ABID.CMP_EQU:
                    _answer = _projAmounts.ComponentList.EquipmentTotal.Total;
                  return ABStatus.OK;

                // The no-fee labour, material, equipment and soft-cost figures each come in a
                // plain form and a no-PWI form, read straight from reportTots.
                case ABID.LAB_NO_FEE:
                    _answer = reportTots.LaborNoFees;
                  return ABStatus.OK;

                case ABID.LAB_NO_FEE_NO_PWI:
                    _answer = reportTots.LaborNoFeesNoPwi;
                  return ABStatus.OK;

                case ABID.MAT_NO_FEE:
                    _answer = reportTots.MaterialNoFees;
                  return ABStatus.OK;

                case ABID.MAT_NO_FEE_NO_PWI:
                    _answer = reportTots.MaterialNoFeesNoPwi;
                  return ABStatus.OK;

                case ABID.EQP_NO_FEE:
                    _answer = reportTots.EquipmentNoFees;
                  return ABStatus.OK;

                case ABID.EQP_NO_FEE_NO_PWI:
                    _answer = reportTots.EquipmentNoFeesNoPwi;
                  return ABStatus.OK;

                case ABID.SC_NO_FEE:
                    _answer = reportTots.SoftCostsNoFees;
                  return ABStatus.OK;

                case ABID.SC_NO_FEE_NO_PWI:
                    _answer = reportTots.SoftCostsNoFeesNoPwi;
                  return ABStatus.OK;

                // The only leaf case whose answer is a boolean instead of a number. The helper
                // sets _answer itself and supplies the status.
                case ABID.MULT_COVERAGES:
                    return IncludesMultipleCoverages(reportTots);

                case ABID.EXTRACTED:
                    _answer = reportTots.RestoredMaterialExtracted;
                  return ABStatus.OK;

                case ABID.RESTORED:
                    _answer = reportTots.RestoredMaterialRestored;
                  return ABStatus.OK;

                // Restored material as a percentage of extracted material. For example, 30
                // restored out of 120 extracted gives 30/120*100 = 25. A zero extracted amount
                // short-circuits to 0, which keeps the result from becoming infinite or NaN.
                case ABID.PERCENT:
                    _answer = SysMath.IsZero(reportTots.RestoredMaterialExtracted)
                                  ? 0
                                  : reportTots.RestoredMaterialRestored/
                                    reportTots.RestoredMaterialExtracted*100;
                  return ABStatus.OK;

                // Cash settlement is read from a nested totals object on reportTots.
                case ABID.CASH_SETTLEMENT:
                    _answer = reportTots.CashSettlementTotals.CashSettlementTotal;
                  return ABStatus.OK;

                case ABID.TOTAL_PWI_ADJUSTED:
                    _answer = reportTots.ActualPWIAvailableTotal;
                  return ABStatus.OK;
            }

            // Reached only when no leaf case matched the current QuestionID.
            return ABStatus.NotHandled;
        }

        /// <summary>
        /// Answers whether at least two of the listed coverages carry a nonzero RCV. It stores the
        /// boolean in _answer and always returns OK, even when the answer is false.
        /// </summary>
        private ABStatus IncludesMultipleCoverages(ReportTotals rt)
        {
            // Defaults to false, so every early exit and a loop that finds fewer than two matches
            // all leave false as the answer.
            _answer = false;

            var cdc = _estData.Estimate.Adm.CoverageLossInfo.Coverages;
            // With fewer than two coverage items in total, two coverages with amounts are
            // impossible, so the scan is skipped.
            if (cdc.Items.Count < 2)
            {
                return ABStatus.OK;
            }
            // The loop walks the list returned by GetList(true), which is not necessarily the same
            // collection whose count was checked above.
            var activeCoverages = cdc.GetList(true);
            var numCoveragesWithPD = 0;
            // Counts coverages with a nonzero RCV and stops at the second one. For example, RCVs
            // of 0, 500, 0 and 200 bump the counter to 1 at 500 and set true at 200.
            foreach (var cov in activeCoverages)
            {
                var coverageId = cov.ID;

                // Coverages whose RCV is zero in these report totals are ignored entirely.
                if (SysMath.IsZero(rt.GetRCVByCov(coverageId)))
                {
                    continue;
                }

                // A nonzero coverage found after an earlier one settles the answer, so the rest of
                // the list is not examined.
                if (numCoveragesWithPD > 0)
                {
                    _answer = true;
                    break;
                }
                // Records the first nonzero coverage; only a later one can turn the answer to
                // true.
                numCoveragesWithPD++;
            }
            return ABStatus.OK;
        }

        /// <summary>
        /// Checks the coverage level of the filter chain and then hands the following level,
        /// together with the resolved coverage id, to the two-argument overload.
        /// </summary>
        private ABStatus GetValueFromReportTotalsCov(ABSymbolTree3Doc.ABPair filter)
        {
            // A wildcard answer covering every coverage is rejected here, not summed across
            // coverages.
            if (filter.Answer.AllAnswers)
            {
                return ABStatus.WildcardNotSupported;
            }

            // The integer answer is mapped through GetOfficialCoverageID; a negative result means
            // it did not resolve to a usable coverage.
            var coverageId = GetOfficialCoverageID(filter.Answer.GetInt());
            if (coverageId < 0)
            {
                return ABStatus.InvalidAnswer;
            }
            // The level after the coverage pair may be null; the overload receives it as is, along
            // with the non-negative coverage id.
            var nextLevel = filter.Next;
            return GetValueFromReportTotalsCov(nextLevel, coverageId);
        }
    }
}
