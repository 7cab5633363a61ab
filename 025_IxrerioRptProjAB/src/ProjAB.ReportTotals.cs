/*
 * Answers a report question either through a handler chosen by a filter's following pair or by
 * copying one stored figure into `_answer`. When `filter.Next` exists, its question ID picks a
 * typed `GetValueFromReportTotals...` handler, and an unknown ID ends the lookup. Otherwise this
 * instance's own `QuestionID` selects a value, mostly a property of `_projAmounts.ReportTots`. A
 * few values come from `_projAmounts` itself, from the policy-limit overage helper, from a sum, or
 * from a percent computed inline. The caller reads the returned status and then `_answer`.
 * `_projAmounts` must already be filled before this runs, because nothing here computes or
 * refreshes the totals.
 */
using Core.Data;
using Core.Sys;
using Core.Rpt.Data;
using Core.Busi;

using Ixrerio.Busi;
using Ixrerio.Busi.EstimateData;
using Ixrerio.Busi.ProjAccum;
using Ixrerio.Busi.ProjComparison;
using Ixrerio.Busi.Monetary;


namespace Ixrerio.Rpt.ProjAB
{
    public partial class ProjAB : AnswerBase, IEstDataAB
    {
        #region Private members


        /// <summary>
        /// Resolves one answer into the shared `_answer` field and returns a status: OK when a
        /// figure was written, NotFound when no case matched. `filter` itself must be non-null, and
        /// only `filter.Next` is looked at, never the filter's own question or any pair beyond the
        /// next one. Delegated handlers set `_answer` and return their own status, so callers must
        /// check the status before trusting `_answer`.
        /// </summary>
        private ABStatus GetValueFromReportTotals([NotNull] ABPair filter)
        {
            // Override filter off of report totals if any are present (only a max of one should be present)
            ABPair tp = filter.Next;

            // Declared outside the branch but only assigned and read inside it; the unfiltered
            // path below switches on `QuestionID` instead.
            ABID x;
            // A following pair switches the whole lookup to the filtered handlers, so the plain
            // report totals below are never consulted when one is present.
            if (tp != null)
            {
                // The follower's question ID picks the handler. An ID with no matching case below
                // skips the switch and reaches the NotFound return.
                x = (ABID)tp.Question.QuestionID;

                // Each handler gets `tp` rather than `filter`, so it works from the follower
                // pair's own question and data.
                switch (x)
                {
                    case ABID.AMOUNT:
                        return GetValueFromReportTotalsAmount(tp);

                    case ABID.CATEGORY:
                        return GetValueFromReportTotalsCategory(tp);

                    case ABID.COVERAGE_TYPE:
                        return GetValueFromReportTotalsCovType(tp);

                    // The depreciation, tax and add-on handlers take a leading argument before the
                    // pair. Every one of them gets the same -1 here, and that same value is also
                    // passed to `GetSolveLioSummaryRecDeprByCov` further down.
                    case ABID.DEPREC:
                        return GetValueFromReportTotalsDeprec(-1, tp);

                    // Same calling pattern as the case above: -1 first, then the follower pair.
                    case ABID.DEPREC_NO_TAXES:
                        return GetValueFromReportTotalsDeprecNoTaxes(-1, tp);

                    case ABID.DEPREC_W_OP_ON_TAX:
                        return GetValueFromReportTotalsDeprecWithAddonsOnTaxTaxes(-1, tp);

                    case ABID.TAXES:
                        return GetValueFromReportTotalsTaxes(-1, tp);

                    // Coverage info takes only the pair, like the amount, category and
                    // coverage-type cases.
                    case ABID.COV_INFO:
                        return GetValueFromReportTotalsCov(tp);

                    case ABID.DEPREC_W_ADDONS:
                        return GetValueFromReportTotalsDeprecWithAddons(-1, tp);

                    case ABID.ADDONS:
                        return GetValueFromReportTotalsAddons(-1, tp);

                    // Trade summary and restored material also take just the pair and return
                    // whatever status their handlers produce.
                    case ABID.TRADE_SUMMARY:
                        return GetValueFromReportTotalsTradeSummary(tp);

                    case ABID.ReportTotalsRestoredMaterial:
                        return GetValueFromReportTotalsRestoredMaterial(tp);

                }

                // An unrecognised follower ID stops here with NotFound instead of falling through
                // to the unfiltered totals, so a filtered question never returns an unfiltered
                // figure by accident. `_answer` is left as it was.
                return ABStatus.NotFound;
            }

            // The totals object is fetched once and every plain case below reads from it. Values
            // are copied exactly as `ReportTotals` holds them, with no rounding or sign change
            // applied in this method.
            ReportTotals rt = _projAmounts.ReportTots;

            // This is the answer's own question, which differs from `tp.Question` above. The
            // filtered branch keys on the filter's follower, while this branch keys on what is
            // being asked.
            ABID qId = QuestionID;
            switch (qId)
            {
                // Each plain case overwrites `_answer` and returns OK at once, so at most one
                // value is written per call.
                case ABID.ITEM_TOTAL:
                    _answer = rt.ItemTotal;
                    return ABStatus.OK;

                // Item totals come in PWI-included and PWI-excluded pairs. Each ID maps to its own
                // stored property, and nothing is subtracted or added here to derive one from
                // another.
                case ABID.ITEM_TOTAL_PWI:
                    _answer = rt.ItemTotalPWI;
                    return ABStatus.OK;

                case ABID.ITEM_TOTAL_NO_PWI:
                    _answer = rt.ItemTotalNoPWI;
                    return ABStatus.OK;

                case ABID.ITEM_TOTAL_REPL_SERV:
                    _answer = rt.ItemTotalReplServ;
                    return ABStatus.OK;

                case ABID.ITEM_TOTAL_W_ADDONS:
                    _answer = rt.ItemTotalWithAddons;
                    return ABStatus.OK;

                // The tax, fee and add-on variants are also stored separately, so a change to how
                // one variant is built belongs in `ReportTotals`, not here.
                case ABID.ITEM_TOTAL_W_TAXES:
                    _answer = rt.ItemTotalWithTaxes;
                    return ABStatus.OK;

                case ABID.ITEM_TOTAL_REPL_SERV_W_TAXES:
                    _answer = rt.ItemTotalReplServWithTaxes;
                    return ABStatus.OK;

                case ABID.ITEM_TOTAL_W_FEES:
                    _answer = rt.ItemTotalWithPermitsAndFees;
                    return ABStatus.OK;

                case ABID.ITEM_TOTAL_NO_PWI_W_FEES:
                    _answer = rt.ItemTotalNoPwiWithPermitsAndFees;
                    return ABStatus.OK;

                case ABID.ITEM_TOTAL_W_OP_ON_TAX_TAX_PWI:
                    _answer = rt.ItemTotalWithAddonsOnTaxTaxesPwi;
                    return ABStatus.OK;

                case ABID.ITEM_TOTAL_W_OP_ON_TAX_TAX_NO_PWI:
                    _answer = rt.ItemTotalWithAddonsOnTaxTaxesNoPwi;
                    return ABStatus.OK;

                case ABID.NCS_TOTAL_W_TAX:
                    _answer = rt.NonContSuppliedTotalWithTax;
                    return ABStatus.OK;

                // BSC totals follow the same pattern: one stored property per ID, including
                // separate factored and unfactored no-PWI figures.
                case ABID.BSC_AMT:
                    _answer = rt.BSCTotal;
                    return ABStatus.OK;

                case ABID.BSC_PWI_AMT:
                    _answer = rt.BSCPWITotal;
                    return ABStatus.OK;

                case ABID.BSC_NO_PWI_AMT:
                    _answer = rt.BSCNoPWITotal;
                    return ABStatus.OK;

                case ABID.BSC_NO_PWI_FAC_AMT:
                    _answer = rt.BSCNoPWIFactoredTotal;
                    return ABStatus.OK;

                case ABID.BSC_NO_PWI_UNFAC_AMT:
                    _answer = rt.BSCNoPWIUnfactoredTotal;
                    return ABStatus.OK;

                case ABID.BSC_W_ADDONS_AND_TAX:
                    _answer = rt.BSCWithAddonsAndTaxTotal;
                    return ABStatus.OK;

                case ABID.BSC_PWI_W_OP_ON_TAX_TAX:
                    _answer = rt.BscWithAddonsOnTaxTaxPwiTotal;
                    return ABStatus.OK;

                case ABID.BSC_NO_PWI_W_OP_ON_TAX_TAX:
                    _answer = rt.BscWithAddonsOnTaxTaxNoPwiTotal;
                    return ABStatus.OK;

                // This is the one total in this block fetched through a method call rather than a
                // property, so its value is produced at the moment of the request.
                case ABID.MAT_TAX_PERCENT:
                    _answer = rt.GetMatTaxPercentTotal();
                    return ABStatus.OK;

                // Subtotal variants. Note that `SUBTOTAL_W_TAX` reads the add-ons-on-tax property,
                // the same family used by the PWI and no-PWI taxed subtotals below.
                case ABID.SUBTOTAL:
                    _answer = rt.SubtotalTotal;
                    return ABStatus.OK;

                case ABID.SUBTOTAL_PWI:
                    _answer = rt.SubtotalPWITotal;
                    return ABStatus.OK;

                case ABID.SUBTOTAL_NO_PWI:
                    _answer = rt.SubtotalNoPWITotal;
                    return ABStatus.OK;

                case ABID.SUBTOTAL_W_ADDONS:
                    _answer = rt.SubtotalWithAddonsTotal;
                    return ABStatus.OK;

                case ABID.SUBTOTAL_W_TAX:
                    _answer = rt.SubtotalWithAddonsOnTaxTaxesTotal;
                    return ABStatus.OK;

                case ABID.SUBTOTAL_NO_PWI_W_TAX:
                    _answer = rt.SubtotalWithAddonsOnTaxTaxesNoPWITotal;
                    return ABStatus.OK;

                case ABID.SUBTOTAL_PWI_W_TAX:
                    _answer = rt.SubtotalWithAddonsOnTaxTaxesPWITotal;
                    return ABStatus.OK;

                // RCV figures without taxes or add-ons, split by PWI and by factored and
                // unfactored, each read directly.
                case ABID.RCV_NO_TAXES_NO_ADDONS:
                    _answer = rt.RCVNoTaxesNoAddonsTotal;
                    return ABStatus.OK;

                case ABID.RCV_NO_TAXES_NO_ADDONS_NO_PWI:
                    _answer = rt.RCVNoTaxesNoAddonsNoPwiTotal;
                    return ABStatus.OK;

                case ABID.RCV_NO_TAXES_NO_ADDONS_NO_PWI_FAC:
                    _answer = rt.RCVNoTaxesNoAddonsNoPwiFactoredTotal;
                    return ABStatus.OK;

                case ABID.RCV_NO_TAXES_NO_ADDONS_NO_PWI_UNFAC:
                    _answer = rt.RCVNoTaxesNoAddonsNoPwiUnfactoredTotal;
                    return ABStatus.OK;

                // Replacement-service RCV has separate total and owed figures. Both are returned
                // unchanged.
                case ABID.RCV_REPL_SERV:
                    _answer = rt.RCVReplServTotal;
                    return ABStatus.OK;

                case ABID.RCV_REPL_SERV_OWED:
                    _answer = rt.RCVReplServOwedByInsuredTotal;
                    return ABStatus.OK;

                case ABID.RCV_TOTAL:
                    _answer = rt.RCVTotal;
                    return ABStatus.OK;

                case ABID.RCV_PWI:
                    _answer = rt.RCVTotalPWI;
                    return ABStatus.OK;

                case ABID.RCV_NO_PWI:
                    _answer = rt.RCVTotalNoPWI;
                    return ABStatus.OK;

                case ABID.TOTAL_PWI_TOTAL_DEPR:
                    _answer = rt.PWITotalWithRecDeprTotal;
                    return ABStatus.OK;

                // `RCV_W_ADDONS` reads the with-taxes-and-add-ons, no-permits-and-fees property.
                // The next cases vary BSC and PWI inclusion on top of add-ons.
                case ABID.RCV_W_ADDONS:
                    _answer = rt.RCVWithTaxesAndAddonsNoPFTotal;
                    return ABStatus.OK;

                case ABID.RCV_W_ADDONS_NO_BSC:
                    _answer = rt.RCVWithAddonsNoBSCTotal;
                    return ABStatus.OK;

                case ABID.RCV_W_ADDONS_NO_BSC_PWI:
                    _answer = rt.RCVWithAddonsNoBscPwiTotal;
                    return ABStatus.OK;

                case ABID.RCV_W_ADDONS_NO_BSC_NO_PWI:
                    _answer = rt.RCVWithAddonsNoBscNoPwiTotal;
                    return ABStatus.OK;

                case ABID.RCV_W_ADDONS_NO_PWI:
                    _answer = rt.RCVWithAddonsNoPWITotal;
                    return ABStatus.OK;

                case ABID.RCV_W_ADDONS_PWI:
                    _answer = rt.RCVWithAddonsPWITotal;
                    return ABStatus.OK;

                // RCV including permits and fees, with and without add-ons and PWI. The
                // price-list-fees variant is a distinct stored figure.
                case ABID.RCV_W_PMT_AND_FEES:
                    _answer = rt.RCVWithPermitAndFeesTotal;
                    return ABStatus.OK;

                case ABID.RCV_W_PMT_AND_FEES_NO_PWI:
                    _answer = rt.RCVWithPermitAndFeesNoPwiTotal;
                    return ABStatus.OK;

                case ABID.RCV_W_PF_AND_ADDONS:
                    _answer = rt.RCVWithPFAndAddonsTotal;
                    return ABStatus.OK;

                case ABID.RCV_W_PF_AND_ADDONS_NO_PWI:
                    _answer = rt.RCVWithPFAndAddonsNoPwiTotal;
                    return ABStatus.OK;

                case ABID.RCV_W_PL_FEES_AND_ADDONS_NO_PWI:
                    _answer = rt.RCVWithAddonsAndPriceListFeesNoPwiTotal;
                    return ABStatus.OK;

                // Three question IDs share one permits-and-fees figure, so all three always give
                // the same answer.
                case ABID.PermitAndFeesTotal:
                case ABID.PermitAndFeesTotal2:
                case ABID.PermitAndFeesTotal3:
                    _answer = rt.PermitAndFeesTotal;
                    return ABStatus.OK;

                // Both IDs return the same figure with add-ons and taxes included.
                case ABID.PermitAndFeesWithAddonsAndTaxesTotal:
                case ABID.PermitAndFeesWithAddonsAndTaxesTotal2:
                    _answer = rt.PermitAndFeesWithAddonsAndTaxesTotal;
                    return ABStatus.OK;

                case ABID.PL_FEE:
                    _answer = rt.PriceListFeesTotal;
                    return ABStatus.OK;

                // ACV figures mirror the RCV breakdown: subtotals, no-tax/no-add-on splits, and
                // permits-and-fees and add-on variants, all read as stored.
                case ABID.ACV_NO_BSC:
                    _answer = rt.ACVNoBSC;
                    return ABStatus.OK;

                case ABID.ACV_SUBTOTAL:
                    _answer = rt.ACVSubtotal;
                    return ABStatus.OK;

                case ABID.ACV_SUBTOTAL_NO_PWI:
                    _answer = rt.ACVSubtotalNoPWI;
                    return ABStatus.OK;

                case ABID.ACV_NO_TAXES_NO_ADDONS:
                    _answer = rt.ACVNoTaxesNoAddonsTotal;
                    return ABStatus.OK;

                case ABID.ACV_NO_TAXES_NO_ADDONS_NO_PWI:
                    _answer = rt.ACVNoTaxesNoAddonsNoPwiTotal;
                    return ABStatus.OK;

                case ABID.ACV_NO_TAXES_NO_ADDONS_NO_PWI_FAC:
                    _answer = rt.ACVNoTaxesNoAddonsNoPwiFactoredTotal;
                    return ABStatus.OK;

                case ABID.ACV_NO_TAXES_NO_ADDONS_NO_PWI_UNFAC:
                    _answer = rt.ACVNoTaxesNoAddonsNoPwiUnfactoredTotal;
                    return ABStatus.OK;

                case ABID.ACV_NR_W_PF_AND_ADDONS:
                    _answer = rt.ACVNonRecWithPFAndAddonsTotal;
                    return ABStatus.OK;

                case ABID.ACV_W_PF_AND_ADDONS:
                    _answer = rt.ACVWithPFAndAddonsTotal;
                    return ABStatus.OK;

                case ABID.ACV_W_PF_AND_ADDONS_NO_PWI:
                    _answer = rt.ACVWithPFAndAddonsNoPwiTotal;
                    return ABStatus.OK;

                case ABID.ACV_TOTAL:
                    _answer = rt.ACVTotal;
                    return ABStatus.OK;

                case ABID.ACV_MINUS_PWI:
                    _answer = rt.ACVNoPWITotal;
                    return ABStatus.OK;

                case ABID.ACV_W_ADDONS:
                    _answer = rt.ACVWithAddonsTotal;
                    return ABStatus.OK;

                case ABID.ACV_W_ADDONS_NO_BSC:
                    _answer = rt.ACVWithAddonsNoBSCTotal;
                    return ABStatus.OK;

                case ABID.ACV_W_ADDONS_NO_BSC_NO_PWI:
                    _answer = rt.ACVWithAddonsNoBscNoPwiTotal;
                    return ABStatus.OK;

                // Settlement and total-settlement are two separate stored properties and are not
                // derived from one another here.
                case ABID.ACV_SETTLEMENT:
                    _answer = rt.ACVSettlementTotal;
                    return ABStatus.OK;

                case ABID.ACV_TOTAL_SETTLEMENT:
                    _answer = rt.ACVTSettlementTotal;
                    return ABStatus.OK;

                case ABID.ACV_MINUS_PWI_W_ADDONS:
                    _answer = rt.ACVNoPWIWithAddonsTotal;
                    return ABStatus.OK;

                // Advance payment figures: raw, adjusted, residual, and the PWI residual forms,
                // each stored separately.
                case ABID.ADV_PMTS:
                    _answer = rt.AdvancePaymentsTotal;
                    return ABStatus.OK;

                case ABID.ADV_PMTS_ADJ:
                    _answer = rt.AdvancePaymentsAdjustedTotal;
                    return ABStatus.OK;

                case ABID.ADV_PMTS_RESIDUAL:
                    _answer = rt.AdvancePaymentsResidualTotal;
                    return ABStatus.OK;

                case ABID.ADV_PMTS_RESIDUAL_ADJ:
                    _answer = rt.AdvancePaymentsResidualAdjustedTotal;
                    return ABStatus.OK;

                case ABID.ADV_PMTS_RESIDUAL_PWI:
                    _answer = rt.AdvancePaymentsResidualPWITotal;
                    return ABStatus.OK;

                case ABID.ADV_PMTS_RESIDUAL_PWI_ADJ:
                    _answer = rt.AdvancePaymentsResidualPWIAdjTotal;
                    return ABStatus.OK;

                // Coinsurance figures come in plain, adjusted and PWI forms. Adjustment is already
                // applied inside `ReportTotals`.
                case ABID.COINSURANCE:
                    _answer = rt.CoinsuranceTotal;
                    return ABStatus.OK;

                case ABID.COINSURANCE_ADJUSTED:
                    _answer = rt.CoinsuranceAdjustedTotal;
                    return ABStatus.OK;

                case ABID.COINSURANCE_PWI:
                    _answer = rt.CoinsurancePWITotal;
                    return ABStatus.OK;

                case ABID.COINSURANCE_PWI_ADJ:
                    _answer = rt.CoinsurancePWIAdjTotal;
                    return ABStatus.OK;

                // The raw overage is computed on request from the policy-limit excess info using
                // this same `rt`, unlike the stored over-limit totals below. The `_W_SUBLMTS` case
                // is identical except that it passes true instead of false.
                case ABID.EXCEEDING_LIMITS_RAW:
                    _answer = _projAmounts.PolicyLimitExcessInfo.GetOverageAmount( rt, false );
                    return ABStatus.OK;

                case ABID.EXCEEDING_LIMITS_RAW_W_SUBLMTS:
                    _answer = _projAmounts.PolicyLimitExcessInfo.GetOverageAmount( rt, true );
                    return ABStatus.OK;

                // These over-limit figures are stored properties, so they reflect whatever
                // `ReportTotals` computed, not a fresh call to `GetOverageAmount`.
                case ABID.EXCEEDING_LIMITS_FULL_TTL:
                    _answer = rt.AmountOverLimitsFullTotal;
                    return ABStatus.OK;

                case ABID.EXCEEDING_LIMITS_FULL:
                    _answer = rt.AmountOverLimitsTotal;
                    return ABStatus.OK;

                case ABID.EXCEEDING_LIMITS:
                    _answer = rt.AmountOverLimitsAdjTotal;
                    return ABStatus.OK;

                case ABID.RC_EXCEEDING_LIMITS_RES:
                    _answer = rt.AmountOverLimitsResidualTotal;
                    return ABStatus.OK;

                case ABID.RC_EXCEEDING_LIMITS_RES_ADJ:
                    _answer = rt.AmountOverLimitsResidualAdjTotal;
                    return ABStatus.OK;

                case ABID.AMOUNT_OVER_LIMITS_PWI:
                    _answer = rt.AmountOverLimitsResidualPWITotal;
                    return ABStatus.OK;

                case ABID.AMOUNT_OVER_LIMITS_PWI_ADJ:
                    _answer = rt.AmountOverLimitsResidualPWIAdjTotal;
                    return ABStatus.OK;

                // The RC difference over limits is another stored figure, read as is.
                case ABID.OVER_LIMITS_RC:
                    _answer = rt.AmountOverLimitsRCDifferenceTotal;
                    return ABStatus.OK;

                // This case and `DeductTotal` read the same property, so the two IDs always
                // produce equal answers.
                case ABID.DeductTotalNoPFFactor:
                    _answer = rt.DeductTotal;
                    return ABStatus.OK;

                case ABID.DeductTotal:
                    _answer = rt.DeductTotal;
                    return ABStatus.OK;

                // Deductible figures: ACV-adjusted, full and plain residual, and the PWI residual
                // forms, each taken from its own property.
                case ABID.DEDUCT_ADJUSTED:
                    _answer = rt.DeductACVAdjustedTotal;
                    return ABStatus.OK;

                case ABID.DEDUCT_FULL_RESIDUAL:
                    _answer = rt.DeductFullResidualTotal;
                    return ABStatus.OK;

                case ABID.DEDUCT_RESIDUAL:
                    _answer = rt.DeductResidualTotal;
                    return ABStatus.OK;

                case ABID.DEDUCT_RESIDUAL_PWI:
                    _answer = rt.DeductFullResidualPWITotal;
                    return ABStatus.OK;

                case ABID.DEDUCT_RESIDUAL_PWI_ADJ:
                    _answer = rt.DeductResidualPWIAdjTotal;
                    return ABStatus.OK;

                // Salvage/retention figures, adjusted and residual, follow the same per-ID mapping
                // as the deductible group.
                case ABID.SR_ADJUSTED:
                    _answer = rt.SalvRetACVAdjustedTotal;
                    return ABStatus.OK;

                case ABID.SR_FULL_RESIDUAL:
                    _answer = rt.SRFullResidualTotal;
                    return ABStatus.OK;

                case ABID.SR_RESIDUAL:
                    _answer = rt.SRResidualTotal;
                    return ABStatus.OK;

                case ABID.SR_RESIDUAL_PWI:
                    _answer = rt.SRResidualPWIAdjTotal;
                    return ABStatus.OK;

                case ABID.SR_RESIDUAL_PWI_ADJ:
                    _answer = rt.SRResidualPWITotal;
                    return ABStatus.OK;

                // Both IDs return the insured salvage total.
                case ABID.SalvRetACVAdjustedInsuredTotal:
                case ABID.SalvageInsuredTotal:
                    _answer = rt.SalvageInsuredTotal;
                    return ABStatus.OK;

                case ABID.ACV_TOTAL_NO_SALV:
                    _answer = rt.ACVTNoSalvTotal;
                    return ABStatus.OK;

                // This ID and `NACVNoPWIWithAddonsTotal` below read the same property, so they
                // return equal values.
                case ABID.ACVTNoPWIWithAddonsTotal:
                    _answer = rt.ACVTNoPWIWithAddonsTotal;
                    return ABStatus.OK;

                case ABID.NACVNoPWIWithAddonsTotal:
                    _answer = rt.ACVTNoPWIWithAddonsTotal;
                    return ABStatus.OK;

                // This ID and the following Canadian ID both read `NACVPNoPWIWithAddonsTotal`.
                case ABID.NACVPNoPWIWithAddonsTotal:
                    _answer = rt.NACVPNoPWIWithAddonsTotal;
                    return ABStatus.OK;

                case ABID.NACVPNoPWIWithAddonsCanadianTotal:
                    _answer = rt.NACVPNoPWIWithAddonsTotal;
                    return ABStatus.OK;

                // The factored total and the factor deduction are separate stored figures. The
                // deduction is not recomputed from the total here.
                case ABID.FACTORED_TOTAL:
                    _answer = rt.FactoredTotal;
                    return ABStatus.OK;

                case ABID.FACTOR:
                    _answer = rt.FactorDeductionTotal;
                    return ABStatus.OK;

                // Net claim comes in three forms: plain, with recoverable amounts, and with PWI.
                case ABID.NET_CLAIM:
                    _answer = rt.NetClaimTotal;
                    return ABStatus.OK;

                case ABID.NET_CLAIM_W_RECOVERABLE:
                    _answer = rt.NetClaimWithRecoverableTotal;
                    return ABStatus.OK;

                case ABID.NET_CLAIM_W_RECOVERABLE_PWI:
                    _answer = rt.NetClaimWithPWITotal;
                    return ABStatus.OK;

                case ABID.TOTAL_PWI_ADJUSTED:
                    _answer = rt.ActualPWIAvailableTotal;
                    return ABStatus.OK;

                // Recoverable depreciation is read from the actual-with-add-ons property.
                case ABID.RECOVERABLE:
                    _answer = rt.ActualRecDeprecWithAddonsTotal;
                    return ABStatus.OK;

                // Summary recoverable depreciation is fetched through a method with the same -1
                // argument used by the filtered depreciation handlers above.
                case ABID.SF_SUMMARY_REC_DEPR:
                    _answer = rt.GetSolveLioSummaryRecDeprByCov( -1 );
                    return ABStatus.OK;

                // Additional amount figures, including a Canadian variant of the
                // no-PWI-with-add-ons subtotal, are read directly.
                case ABID.ADDL_AMT:
                    _answer = rt.AddlAmt;
                    return ABStatus.OK;

                case ABID.ADDL_AMT_SUBTTL_NO_PWI_W_ADDONS:
                    _answer = rt.AddlAmtSubtotalNoPWIWithAddons;
                    return ABStatus.OK;

                case ABID.ADDL_AMT_SUBTTL_NO_PWI_W_ADDONS_CAN_P_GST:
                    _answer = rt.AddlAmtSubtotalNoPWIWithAddonsCanadian;
                    return ABStatus.OK;

                case ABID.TMAAAII_PWI_W_ADDONS:
                    _answer = rt.TMAAAIIPWIWithAddonsTotal;
                    return ABStatus.OK;

                case ABID.TMAAAII_PWI_W_ADDONS_CAN_P_GST:
                    _answer = rt.TMAAAIIPWIWithAddonsCanadianTotal;
                    return ABStatus.OK;

                // The negative forms are separate stored properties. No negation is done here, so
                // their sign is set entirely by `ReportTotals`.
                case ABID.TAOCII_PWI_NEG:
                    _answer = rt.TAOCIIPWINegTotal;
                    return ABStatus.OK;

                case ABID.TAOCII_PWI:
                    _answer = rt.TAOCIIPWITotal;
                    return ABStatus.OK;

                case ABID.TAOCII_PWI_NO_TAX_ON_OP_NEG:
                    _answer = rt.TAOCIIPWINegCanadianTotal;
                    return ABStatus.OK;

                case ABID.TAOCII_PWI_NO_TAX_ON_OP:
                    _answer = rt.TAOCIIPWICanadianTotal;
                    return ABStatus.OK;

                // Contractor cost and net payment totals, read as stored.
                case ABID.TOTAL_CONTRACTOR_COSTS:
                    _answer = rt.TotalContractorCostsTotal;
                    return ABStatus.OK;

                case ABID.NET_CONTRACTOR_PAYMENT:
                    _answer = rt.NetContractorPaymentTotal;
                    return ABStatus.OK;

                // Hour and unit totals are quantities, not money, but they flow through the same
                // `_answer` field.
                case ABID.HOURS:
                    _answer = rt.LaborHoursTotal;
                    return ABStatus.OK;

                case ABID.UNADJUSTED_HOURS:
                    _answer = rt.UnAdjLaborHoursTotal;
                    return ABStatus.OK;

                case ABID.HO_HOURS:
                    _answer = rt.HomeOwnerLaborHoursTotal;
                    return ABStatus.OK;

                case ABID.LABOR_UNITS:
                    _answer = rt.LaborUnitsTotal;
                    return ABStatus.OK;

                // The non-component figures come from their own accumulators on `_projAmounts`,
                // not from `rt`.
                case ABID.NON_CMP_RLAB:
                    _answer = _projAmounts.NonComponentRetailLabor.Total;
                    return ABStatus.OK;

                case ABID.NON_CMP_HLAB:
                    _answer = _projAmounts.NonComponentHomeownerLabor.Total;
                    return ABStatus.OK;

                // Total non-component labour is the sum of the retail and homeowner totals, for
                // example 120.50 + 30.00 = 150.50.
                case ABID.NON_CMP_LAB:
                    _answer = _projAmounts.NonComponentRetailLabor.Total + _projAmounts.NonComponentHomeownerLabor.Total;
                    return ABStatus.OK;

                case ABID.NON_CMP_MAT:
                    _answer = _projAmounts.NonComponentMaterial.Total;
                    return ABStatus.OK;

                case ABID.NON_CMP_EQU:
                    _answer = _projAmounts.NonComponentEquipment.Total;
                    return ABStatus.OK;

                // Component figures are read from the component list's accumulators on
                // `_projAmounts`.
                case ABID.CMP_RLAB:
                    _answer = _projAmounts.ComponentList.RetailLaborTotal.Total;
                    return ABStatus.OK;

                case ABID.CMP_HLAB:
                    _answer = _projAmounts.ComponentList.HomeownerLaborTotal.Total;
                    return ABStatus.OK;

                // Combined component labour goes through `Calculate.CmpLab` with the retail and
                // homeowner totals, rather than the plain addition used for non-component labour.
                case ABID.CmpLabTotal:
                    _answer = Calculate.CmpLab( _projAmounts.ComponentList.RetailLaborTotal.Total, _projAmounts.ComponentList.HomeownerLaborTotal.Total );
                    return ABStatus.OK;

                case ABID.CMP_MAT:
                    _answer = _projAmounts.ComponentList.MaterialTotal.Total;
                    return ABStatus.OK;

                case ABID.CMP_EQU:
                    _answer = _projAmounts.ComponentList.EquipmentTotal.Total;
                    return ABStatus.OK;

                // Labour, material, equipment and soft-cost figures without fees, each with a
                // no-PWI counterpart.
                case ABID.LAB_NO_FEE:
                    _answer = rt.LaborNoFees;
                    return ABStatus.OK;

                case ABID.LAB_NO_FEE_NO_PWI:
                    _answer = rt.LaborNoFeesNoPwi;
                    return ABStatus.OK;

                case ABID.MAT_NO_FEE:
                    _answer = rt.MaterialNoFees;
                    return ABStatus.OK;

                case ABID.MAT_NO_FEE_NO_PWI:
                    _answer = rt.MaterialNoFeesNoPwi;
                    return ABStatus.OK;

                case ABID.EQP_NO_FEE:
                    _answer = rt.EquipmentNoFees;
                    return ABStatus.OK;

                case ABID.EQP_NO_FEE_NO_PWI:
                    _answer = rt.EquipmentNoFeesNoPwi;
                    return ABStatus.OK;

                case ABID.SC_NO_FEE:
                    _answer = rt.SoftCostsNoFees;
                    return ABStatus.OK;

                case ABID.SC_NO_FEE_NO_PWI:
                    _answer = rt.SoftCostsNoFeesNoPwi;
                    return ABStatus.OK;

                // The status here comes from `IncludesMultipleCoverages`, not a fixed OK, so
                // callers must check it as with the delegated handlers.
                case ABID.MULT_COVERAGES:
                    return IncludesMultipleCoverages( rt );

                // The extracted and restored material amounts are also the inputs to the `PERCENT`
                // case below.
                case ABID.EXTRACTED:
                    _answer = rt.RestoredMaterialExtracted;
                    return ABStatus.OK;

                case ABID.RESTORED:
                    _answer = rt.RestoredMaterialRestored;
                    return ABStatus.OK;

                // Restored as a percent of extracted. The zero check prevents division by zero and
                // yields 0. For example, restored 30 over extracted 40 gives 0.75 × 100 = 75.
                case ABID.PERCENT:
                    _answer = SysMath.IsZero( rt.RestoredMaterialExtracted ) ? 0 : ( rt.RestoredMaterialRestored / rt.RestoredMaterialExtracted ) * 100;
                    return ABStatus.OK;

                // Cash settlement is taken from a nested totals object on `rt`.
                case ABID.CASH_SETTLEMENT:
                    _answer = rt.CashSettlementTotals.CashSettlementTotal;
                    return ABStatus.OK;

            }

            // A question with no case here returns NotFound and leaves `_answer` unchanged from
            // any earlier call.
            return ABStatus.NotFound;

        }

        #endregion Private members
    }

}
