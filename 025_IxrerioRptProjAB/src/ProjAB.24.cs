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
        /// Answers the current question from the project's report totals. When the filter has a
        /// following pair, that pair's question picks a more specific report-totals breakdown and
        /// its result is returned as is. Otherwise this answer's own QuestionID picks a single
        /// value from _projAmounts.ReportTots. It returns Assigned only on paths that set _answer
        /// or hand off to a helper; any question it does not know gives Unassigned and leaves
        /// _answer untouched.
        /// </summary>
        private ABStatus GetValueFromReportTotals([NotNull] ABPair filter)
        {
            // Override filter off of report totals if any are present (only a max of one should be present)
            ABPair tp = filter.Next;

            ABID x;
            if (tp != null)
            {
                x = (ABID)tp.Question.QuestionID;

                switch (x)
                {
                    case ABID.ReportTotalsAmount:
                        return GetValueFromReportTotalsAmount(tp);

                    case ABID.ReportTotalsCategory:
                        return GetValueFromReportTotalsCategory(tp);

                    case ABID.ReportTotalsCoverageType:
                        return GetValueFromReportTotalsCovType(tp);

                    case ABID.ReportTotalsDeprec:
                        // The same -1 first argument goes to each breakdown that takes one
                        // (Deprec, DeprecNoTaxes, DeprecWithAddonsOnTaxTaxes, Taxes,
                        // DeprecWithAddons, Addons). A change to it for one case should be weighed
                        // against the others.
                        return GetValueFromReportTotalsDeprec(-1, tp);

                    case ABID.ReportTotalsDeprecNoTaxes:
                        return GetValueFromReportTotalsDeprecNoTaxes(-1, tp);

                    case ABID.ReportTotalsDeprecWithAddonsOnTaxTaxes:
                        return GetValueFromReportTotalsDeprecWithAddonsOnTaxTaxes(-1, tp);

                    case ABID.ReportTotalsTaxes:
                        return GetValueFromReportTotalsTaxes(-1, tp);

                    case ABID.ReportTotalsCov:
                        return GetValueFromReportTotalsCov(tp);

                    case ABID.ReportTotalsDeprecWithAddons:
                        return GetValueFromReportTotalsDeprecWithAddons(-1, tp);

                    case ABID.ReportTotalsAddons:
                        return GetValueFromReportTotalsAddons(-1, tp);

                    case ABID.ReportTotalsTradeSummary:
                        return GetValueFromReportTotalsTradeSummary(tp);

                    case ABID.ReportTotalsRestoredMaterial:
                        return GetValueFromReportTotalsRestoredMaterial(tp);

                }

                // A following pair whose question is not a report-totals breakdown ends the lookup
                // here with Unassigned. It never falls through to the plain totals below, so the
                // presence of any following pair alone turns off the QuestionID lookup.
                return ABStatus.NotFound;
            }

            // The report totals are fetched only once no following pair has taken over, and every
            // case below reads from this one instance.
            ReportTotals rt = _projAmounts.ReportTots;

            ABID qId = QuestionID;
            switch (qId)
            {
                case ABID.ITEM_TOTAL:
                    _answer = rt.ItemTotal;
                    return ABStatus.OK;

                case ABID.ITEM_TOTAL_PWI:
                    _answer = rt.ItemTotalPWI;
                    return ABStatus.OK;

                case ABID.ITEM_TOTAL_NO_PWI:
                    _answer = rt.ItemTotalNoPWI;
                    return ABStatus.OK;

                case ABID.ITEM_TOTAL_REPL_SERV:
                    _answer = rt.ItemTotalReplServ;
                    return ABStatus.OK;

                case ABID.ItemTotalWithAddons:
                    _answer = rt.ItemTotalWithAddons;
                    return ABStatus.OK;

                case ABID.ItemTotalWithTaxes:
                    _answer = rt.ItemTotalWithTaxes;
                    return ABStatus.OK;

                case ABID.ItemTotalReplServWithTaxes:
                    _answer = rt.ItemTotalReplServWithTaxes;
                    return ABStatus.OK;

                case ABID.ItemTotalWithPermitsAndFees:
                    _answer = rt.ItemTotalWithPermitsAndFees;
                    return ABStatus.OK;

                case ABID.ItemTotalNoPwiWithPermitsAndFees:
                    _answer = rt.ItemTotalNoPwiWithPermitsAndFees;
                    return ABStatus.OK;

                case ABID.ItemTotalWithAddonsOnTaxTaxesPwi:
                    _answer = rt.ItemTotalWithAddonsOnTaxTaxesPwi;
                    return ABStatus.OK;

                case ABID.ItemTotalWithAddonsOnTaxTaxesNoPwi:
                    _answer = rt.ItemTotalWithAddonsOnTaxTaxesNoPwi;
                    return ABStatus.OK;

                case ABID.NonContSuppliedTotalWithTax:
                    _answer = rt.NonContSuppliedTotalWithTax;
                    return ABStatus.OK;

                case ABID.BSCTotal:
                    _answer = rt.BSCTotal;
                    return ABStatus.OK;

                case ABID.BSCPWITotal:
                    _answer = rt.BSCPWITotal;
                    return ABStatus.OK;

                case ABID.BSCNoPWITotal:
                    _answer = rt.BSCNoPWITotal;
                    return ABStatus.OK;

                case ABID.BSCNoPWIFactoredTotal:
                    _answer = rt.BSCNoPWIFactoredTotal;
                    return ABStatus.OK;

                case ABID.BSCNoPWIUnfactoredTotal:
                    _answer = rt.BSCNoPWIUnfactoredTotal;
                    return ABStatus.OK;

                case ABID.BSCWithAddonsAndTaxTotal:
                    _answer = rt.BSCWithAddonsAndTaxTotal;
                    return ABStatus.OK;

                case ABID.BscWithAddonsOnTaxTaxPwiTotal:
                    _answer = rt.BscWithAddonsOnTaxTaxPwiTotal;
                    return ABStatus.OK;

                case ABID.BscWithAddonsOnTaxTaxNoPwiTotal:
                    _answer = rt.BscWithAddonsOnTaxTaxNoPwiTotal;
                    return ABStatus.OK;

                case ABID.MatTaxPercentTotal:
                    // The material tax percent is obtained through a method call on rt, not read
                    // from a stored property like its neighbours.
                    _answer = rt.GetMatTaxPercentTotal();
                    return ABStatus.OK;

                case ABID.SubtotalTotal:
                    _answer = rt.SubtotalTotal;
                    return ABStatus.OK;

                case ABID.SubtotalPWITotal:
                    _answer = rt.SubtotalPWITotal;
                    return ABStatus.OK;

                case ABID.SubtotalNoPWITotal:
                    _answer = rt.SubtotalNoPWITotal;
                    return ABStatus.OK;

                case ABID.SubtotalWithAddonsTotal:
                    _answer = rt.SubtotalWithAddonsTotal;
                    return ABStatus.OK;

                case ABID.SubtotalWithAddonsOnTaxTaxesTotal:
                    _answer = rt.SubtotalWithAddonsOnTaxTaxesTotal;
                    return ABStatus.OK;

                case ABID.SubtotalWithAddonsOnTaxTaxesNoPWITotal:
                    _answer = rt.SubtotalWithAddonsOnTaxTaxesNoPWITotal;
                    return ABStatus.OK;

                case ABID.SubtotalWithAddonsOnTaxTaxesPWITotal:
                    _answer = rt.SubtotalWithAddonsOnTaxTaxesPWITotal;
                    return ABStatus.OK;

                case ABID.RCVNoTaxesNoAddonsTotal:
                    _answer = rt.RCVNoTaxesNoAddonsTotal;
                    return ABStatus.OK;

                case ABID.RCVNoTaxesNoAddonsNoPwiTotal:
                    _answer = rt.RCVNoTaxesNoAddonsNoPwiTotal;
                    return ABStatus.OK;

                case ABID.RCVNoTaxesNoAddonsNoPwiFactoredTotal:
                    _answer = rt.RCVNoTaxesNoAddonsNoPwiFactoredTotal;
                    return ABStatus.OK;

                case ABID.RCVNoTaxesNoAddonsNoPwiUnfactoredTotal:
                    _answer = rt.RCVNoTaxesNoAddonsNoPwiUnfactoredTotal;
                    return ABStatus.OK;

                case ABID.RCVReplServTotal:
                    _answer = rt.RCVReplServTotal;
                    return ABStatus.OK;

                case ABID.RCVReplServOwedByInsuredTotal:
                    _answer = rt.RCVReplServOwedByInsuredTotal;
                    return ABStatus.OK;

                case ABID.RCV_TOTAL:
                    _answer = rt.RCVTotal;
                    return ABStatus.OK;

                case ABID.RCVTotalPWI:
                    _answer = rt.RCVTotalPWI;
                    return ABStatus.OK;

                case ABID.RCVTotalNoPWI:
                    _answer = rt.RCVTotalNoPWI;
                    return ABStatus.OK;

                case ABID.PWITotalWithRecDeprTotal:
                    _answer = rt.PWITotalWithRecDeprTotal;
                    return ABStatus.OK;

                case ABID.RCVWithTaxesAndAddonsNoPFTotal:
                    _answer = rt.RCVWithTaxesAndAddonsNoPFTotal;
                    return ABStatus.OK;

                case ABID.RCVWithAddonsNoBSCTotal:
                    _answer = rt.RCVWithAddonsNoBSCTotal;
                    return ABStatus.OK;

                case ABID.RCVWithAddonsNoBscPwiTotal:
                    _answer = rt.RCVWithAddonsNoBscPwiTotal;
                    return ABStatus.OK;

                case ABID.RCVWithAddonsNoBscNoPwiTotal:
                    _answer = rt.RCVWithAddonsNoBscNoPwiTotal;
                    return ABStatus.OK;

                case ABID.RCVWithAddonsNoPWITotal:
                    _answer = rt.RCVWithAddonsNoPWITotal;
                    return ABStatus.OK;

                case ABID.RCVWithAddonsPWITotal:
                    _answer = rt.RCVWithAddonsPWITotal;
                    return ABStatus.OK;

                case ABID.RCVWithPermitAndFeesTotal:
                    _answer = rt.RCVWithPermitAndFeesTotal;
                    return ABStatus.OK;

                case ABID.RCVWithPermitAndFeesNoPwiTotal:
                    _answer = rt.RCVWithPermitAndFeesNoPwiTotal;
                    return ABStatus.OK;

                case ABID.RCVWithPFAndAddonsTotal:
                    _answer = rt.RCVWithPFAndAddonsTotal;
                    return ABStatus.OK;

                case ABID.RCVWithPFAndAddonsNoPwiTotal:
                    _answer = rt.RCVWithPFAndAddonsNoPwiTotal;
                    return ABStatus.OK;

                case ABID.RCVWithAddonsAndPriceListFeesNoPwiTotal:
                    _answer = rt.RCVWithAddonsAndPriceListFeesNoPwiTotal;
                    return ABStatus.OK;

                case ABID.PermitAndFeesTotal:
                // Three question IDs share one value. A new alias belongs in this group rather
                // than in a separate case.
                case ABID.PermitAndFeesTotal2:
                case ABID.PermitAndFeesTotal3:
                    _answer = rt.PermitAndFeesTotal;
                    return ABStatus.OK;

                case ABID.PermitAndFeesWithAddonsAndTaxesTotal:
                // Both IDs answer with the same permits-and-fees total including add-ons and
                // taxes.
                case ABID.PermitAndFeesWithAddonsAndTaxesTotal2:
                    _answer = rt.PermitAndFeesWithAddonsAndTaxesTotal;
                    return ABStatus.OK;

                case ABID.PriceListFeesTotal:
                    _answer = rt.PriceListFeesTotal;
                    return ABStatus.OK;

                case ABID.ACV_NO_BSC:
                    _answer = rt.ACVNoBSC;
                    return ABStatus.OK;

                case ABID.ACV_SUBTOTAL:
                    _answer = rt.ACVSubtotal;
                    return ABStatus.OK;

                case ABID.ACV_SUBTOTAL_NO_PWI:
                    _answer = rt.ACVSubtotalNoPWI;
                    return ABStatus.OK;

                case ABID.ACVNoTaxesNoAddonsTotal:
                    _answer = rt.ACVNoTaxesNoAddonsTotal;
                    return ABStatus.OK;

                case ABID.ACVNoTaxesNoAddonsNoPwiTotal:
                    _answer = rt.ACVNoTaxesNoAddonsNoPwiTotal;
                    return ABStatus.OK;

                case ABID.ACVNoTaxesNoAddonsNoPwiFactoredTotal:
                    _answer = rt.ACVNoTaxesNoAddonsNoPwiFactoredTotal;
                    return ABStatus.OK;

                case ABID.ACVNoTaxesNoAddonsNoPwiUnfactoredTotal:
                    _answer = rt.ACVNoTaxesNoAddonsNoPwiUnfactoredTotal;
                    return ABStatus.OK;

                case ABID.ACVNonRecWithPFAndAddonsTotal:
                    _answer = rt.ACVNonRecWithPFAndAddonsTotal;
                    return ABStatus.OK;

                case ABID.ACVWithPFAndAddonsTotal:
                    _answer = rt.ACVWithPFAndAddonsTotal;
                    return ABStatus.OK;

                case ABID.ACVWithPFAndAddonsNoPwiTotal:
                    _answer = rt.ACVWithPFAndAddonsNoPwiTotal;
                    return ABStatus.OK;

                case ABID.ACV_TOTAL:
                    _answer = rt.ACVTotal;
                    return ABStatus.OK;

                case ABID.ACVNoPWITotal:
                    _answer = rt.ACVNoPWITotal;
                    return ABStatus.OK;

                case ABID.ACVWithAddonsTotal:
                    _answer = rt.ACVWithAddonsTotal;
                    return ABStatus.OK;

                case ABID.ACVWithAddonsNoBSCTotal:
                    _answer = rt.ACVWithAddonsNoBSCTotal;
                    return ABStatus.OK;

                case ABID.ACVWithAddonsNoBscNoPwiTotal:
                    _answer = rt.ACVWithAddonsNoBscNoPwiTotal;
                    return ABStatus.OK;

                case ABID.ACVSettlementTotal:
                    _answer = rt.ACVSettlementTotal;
                    return ABStatus.OK;

                case ABID.ACVTSettlementTotal:
                    _answer = rt.ACVTSettlementTotal;
                    return ABStatus.OK;

                case ABID.ACVNoPWIWithAddonsTotal:
                    _answer = rt.ACVNoPWIWithAddonsTotal;
                    return ABStatus.OK;

                case ABID.AdvancePaymentsTotal:
                    _answer = rt.AdvancePaymentsTotal;
                    return ABStatus.OK;

                case ABID.AdvancePaymentsAdjustedTotal:
                    _answer = rt.AdvancePaymentsAdjustedTotal;
                    return ABStatus.OK;

                case ABID.AdvancePaymentsResidualTotal:
                    _answer = rt.AdvancePaymentsResidualTotal;
                    return ABStatus.OK;

                case ABID.AdvancePaymentsResidualAdjustedTotal:
                    _answer = rt.AdvancePaymentsResidualAdjustedTotal;
                    return ABStatus.OK;

                case ABID.AdvancePaymentsResidualPWITotal:
                    _answer = rt.AdvancePaymentsResidualPWITotal;
                    return ABStatus.OK;

                case ABID.AdvancePaymentsResidualPWIAdjTotal:
                    _answer = rt.AdvancePaymentsResidualPWIAdjTotal;
                    return ABStatus.OK;

                case ABID.CoinsuranceTotal:
                    _answer = rt.CoinsuranceTotal;
                    return ABStatus.OK;

                case ABID.CoinsuranceAdjustedTotal:
                    _answer = rt.CoinsuranceAdjustedTotal;
                    return ABStatus.OK;

                case ABID.CoinsurancePWITotal:
                    _answer = rt.CoinsurancePWITotal;
                    return ABStatus.OK;

                case ABID.CoinsurancePWIAdjTotal:
                    _answer = rt.CoinsurancePWIAdjTotal;
                    return ABStatus.OK;

                case ABID.AmountOverLimitsAssistanceTotal:
                    // This answer is worked out from the policy-limit excess info on each request
                    // instead of being read from a stored total. The two
                    // AmountOverLimitsAssistance questions differ only in the boolean passed here,
                    // false for this one and true for the adjusted one.
                    _answer = _projAmounts.PolicyLimitExcessInfo.GetOverageAmount( rt, false );
                    return ABStatus.OK;

                case ABID.AmountOverLimitsAssistanceTotalAdj:
                    _answer = _projAmounts.PolicyLimitExcessInfo.GetOverageAmount( rt, true );
                    return ABStatus.OK;

                case ABID.AmountOverLimitsFullTotal:
                    _answer = rt.AmountOverLimitsFullTotal;
                    return ABStatus.OK;

                case ABID.AmountOverLimitsTotal:
                    _answer = rt.AmountOverLimitsTotal;
                    return ABStatus.OK;

                case ABID.AmountOverLimitsAdjTotal:
                    _answer = rt.AmountOverLimitsAdjTotal;
                    return ABStatus.OK;

                case ABID.AmountOverLimitsResidualTotal:
                    _answer = rt.AmountOverLimitsResidualTotal;
                    return ABStatus.OK;

                case ABID.AmountOverLimitsResidualAdjTotal:
                    _answer = rt.AmountOverLimitsResidualAdjTotal;
                    return ABStatus.OK;

                case ABID.AmountOverLimitsResidualPWITotal:
                    _answer = rt.AmountOverLimitsResidualPWITotal;
                    return ABStatus.OK;

                case ABID.AmountOverLimitsResidualPWIAdjTotal:
                    _answer = rt.AmountOverLimitsResidualPWIAdjTotal;
                    return ABStatus.OK;

                case ABID.AmountOverLimitsRCDifferenceTotal:
                    _answer = rt.AmountOverLimitsRCDifferenceTotal;
                    return ABStatus.OK;

                case ABID.DeductTotalNoPFFactor:
                    // DeductTotalNoPFFactor and DeductTotal both answer with rt.DeductTotal, so
                    // the two questions always give the same value here.
                    _answer = rt.DeductTotal;
                    return ABStatus.OK;

                case ABID.DeductTotal:
                    _answer = rt.DeductTotal;
                    return ABStatus.OK;

                case ABID.DeductACVAdjustedTotal:
                    _answer = rt.DeductACVAdjustedTotal;
                    return ABStatus.OK;

                case ABID.DeductFullResidualTotal:
                    _answer = rt.DeductFullResidualTotal;
                    return ABStatus.OK;

                case ABID.DeductResidualTotal:
                    _answer = rt.DeductResidualTotal;
                    return ABStatus.OK;

                case ABID.DeductFullResidualPWITotal:
                    _answer = rt.DeductFullResidualPWITotal;
                    return ABStatus.OK;

                case ABID.DeductResidualPWIAdjTotal:
                    _answer = rt.DeductResidualPWIAdjTotal;
                    return ABStatus.OK;

                case ABID.SalvRetACVAdjustedTotal:
                    _answer = rt.SalvRetACVAdjustedTotal;
                    return ABStatus.OK;

                case ABID.SRFullResidualTotal:
                    _answer = rt.SRFullResidualTotal;
                    return ABStatus.OK;

                case ABID.SRResidualTotal:
                    _answer = rt.SRResidualTotal;
                    return ABStatus.OK;

                case ABID.SRResidualPWIAdjTotal:
                    _answer = rt.SRResidualPWIAdjTotal;
                    return ABStatus.OK;

                case ABID.SRResidualPWITotal:
                    _answer = rt.SRResidualPWITotal;
                    return ABStatus.OK;

                case ABID.SalvRetACVAdjustedInsuredTotal:
                // SalvRetACVAdjustedInsuredTotal is answered with the insured salvage total, the
                // same value as SalvageInsuredTotal. It does not read an ACV-adjusted property of
                // its own.
                case ABID.SalvageInsuredTotal:
                    _answer = rt.SalvageInsuredTotal;
                    return ABStatus.OK;

                case ABID.ACVTNoSalvTotal:
                    _answer = rt.ACVTNoSalvTotal;
                    return ABStatus.OK;

                case ABID.ACVTNoPWIWithAddonsTotal:
                    _answer = rt.ACVTNoPWIWithAddonsTotal;
                    return ABStatus.OK;

                case ABID.NACVNoPWIWithAddonsTotal:
                    // NACVNoPWIWithAddonsTotal answers with the ACVT property rather than a NACV
                    // one, so it always equals ACVTNoPWIWithAddonsTotal.
                    _answer = rt.ACVTNoPWIWithAddonsTotal;
                    return ABStatus.OK;

                case ABID.NACVPNoPWIWithAddonsTotal:
                    _answer = rt.NACVPNoPWIWithAddonsTotal;
                    return ABStatus.OK;

                case ABID.NACVPNoPWIWithAddonsCanadianTotal:
                    // The Canadian variant reads the same property as NACVPNoPWIWithAddonsTotal.
                    // The other Canadian questions further down each read their own property.
                    _answer = rt.NACVPNoPWIWithAddonsTotal;
                    return ABStatus.OK;

                case ABID.FACTORED_TOTAL:
                    _answer = rt.FactoredTotal;
                    return ABStatus.OK;

                case ABID.FactorDeductionTotal:
                    _answer = rt.FactorDeductionTotal;
                    return ABStatus.OK;

                case ABID.NetClaimTotal:
                    _answer = rt.NetClaimTotal;
                    return ABStatus.OK;

                case ABID.NetClaimWithRecoverableTotal:
                    _answer = rt.NetClaimWithRecoverableTotal;
                    return ABStatus.OK;

                case ABID.NetClaimWithPWITotal:
                    _answer = rt.NetClaimWithPWITotal;
                    return ABStatus.OK;

                case ABID.ActualPWIAvailableTotal:
                    _answer = rt.ActualPWIAvailableTotal;
                    return ABStatus.OK;

                case ABID.ActualRecDeprecWithAddonsTotal:
                    _answer = rt.ActualRecDeprecWithAddonsTotal;
                    return ABStatus.OK;

                case ABID.RestrictedContractorFeeTotal:
                    // This ID is answered through a method call taking -1, the same argument
                    // passed to the by-coverage breakdowns above, not from a stored total.
                    _answer = rt.GetSolveLioSummaryRecDeprByCov( -1 );
                    return ABStatus.OK;

                case ABID.AddlAmtTotal:
                    _answer = rt.AddlAmt;
                    return ABStatus.OK;

                case ABID.AddlAmtSubtotalNoPWIWithAddonsTotal:
                    _answer = rt.AddlAmtSubtotalNoPWIWithAddons;
                    return ABStatus.OK;

                case ABID.AddlAmtSubtotalNoPWIWithAddonsCanadianTotal:
                    _answer = rt.AddlAmtSubtotalNoPWIWithAddonsCanadian;
                    return ABStatus.OK;

                case ABID.TMAAAIIPWIWithAddonsTotal:
                    _answer = rt.TMAAAIIPWIWithAddonsTotal;
                    return ABStatus.OK;

                case ABID.TMAAAIIPWIWithAddonsCanadianTotal:
                    _answer = rt.TMAAAIIPWIWithAddonsCanadianTotal;
                    return ABStatus.OK;

                case ABID.TAOCIIPWINegTotal:
                    _answer = rt.TAOCIIPWINegTotal;
                    return ABStatus.OK;

                case ABID.TAOCIIPWITotal:
                    _answer = rt.TAOCIIPWITotal;
                    return ABStatus.OK;

                case ABID.TAOCIIPWINegCanadianTotal:
                    _answer = rt.TAOCIIPWINegCanadianTotal;
                    return ABStatus.OK;

                case ABID.TAOCIIPWICanadianTotal:
                    _answer = rt.TAOCIIPWICanadianTotal;
                    return ABStatus.OK;

                case ABID.TotalContractorCostsTotal:
                    _answer = rt.TotalContractorCostsTotal;
                    return ABStatus.OK;

                case ABID.NetContractorPaymentTotal:
                    _answer = rt.NetContractorPaymentTotal;
                    return ABStatus.OK;

                case ABID.LaborHoursTotal:
                    _answer = rt.LaborHoursTotal;
                    return ABStatus.OK;

                case ABID.UnAdjLaborHoursTotal:
                    _answer = rt.UnAdjLaborHoursTotal;
                    return ABStatus.OK;

                case ABID.HomeOwnerLaborHoursTotal:
                    _answer = rt.HomeOwnerLaborHoursTotal;
                    return ABStatus.OK;

                case ABID.LaborUnitsTotal:
                    _answer = rt.LaborUnitsTotal;
                    return ABStatus.OK;

                case ABID.NonCmpRetailLabTotal:
                    // The non-component and component totals in this block come from _projAmounts
                    // directly and not from the report totals object rt.
                    _answer = _projAmounts.NonComponentRetailLabor.Total;
                    return ABStatus.OK;

                case ABID.NonCmpHomeownerLabTotal:
                    _answer = _projAmounts.NonComponentHomeownerLabor.Total;
                    return ABStatus.OK;

                case ABID.NonCmpLabTotal:
                    // Whole-project non-component labour is the plain sum of the retail and
                    // homeowner parts. The component counterpart below goes through
                    // Calculate.CmpLab instead, so the two labour totals are not built the same
                    // way.
                    _answer = _projAmounts.NonComponentRetailLabor.Total + _projAmounts.NonComponentHomeownerLabor.Total;
                    return ABStatus.OK;

                case ABID.NonCmpMatTotal:
                    _answer = _projAmounts.NonComponentMaterial.Total;
                    return ABStatus.OK;

                case ABID.NonCmpEqTotal:
                    _answer = _projAmounts.NonComponentEquipment.Total;
                    return ABStatus.OK;

                case ABID.CmpRetailLabTotal:
                    _answer = _projAmounts.ComponentList.RetailLaborTotal.Total;
                    return ABStatus.OK;

                case ABID.CmpHomeownerLabTotal:
                    _answer = _projAmounts.ComponentList.HomeownerLaborTotal.Total;
                    return ABStatus.OK;

                case ABID.CmpLabTotal:
                    // Unlike the non-component labour total, component labour is combined by
                    // Calculate.CmpLab and not by adding the two figures here.
                    _answer = Calculate.CmpLab( _projAmounts.ComponentList.RetailLaborTotal.Total, _projAmounts.ComponentList.HomeownerLaborTotal.Total );
                    return ABStatus.OK;

                case ABID.CmpMatTotal:
                    _answer = _projAmounts.ComponentList.MaterialTotal.Total;
                    return ABStatus.OK;

                case ABID.CmpEqTotal:
                    _answer = _projAmounts.ComponentList.EquipmentTotal.Total;
                    return ABStatus.OK;

                case ABID.LaborNoFeesTotal:
                    _answer = rt.LaborNoFees;
                    return ABStatus.OK;

                case ABID.LaborNoFeesNoPwiTotal:
                    _answer = rt.LaborNoFeesNoPwi;
                    return ABStatus.OK;

                case ABID.MaterialNoFeesTotal:
                    _answer = rt.MaterialNoFees;
                    return ABStatus.OK;

                case ABID.MaterialNoFeesNoPwiTotal:
                    _answer = rt.MaterialNoFeesNoPwi;
                    return ABStatus.OK;

                case ABID.EquipmentNoFeesTotal:
                    _answer = rt.EquipmentNoFees;
                    return ABStatus.OK;

                case ABID.EquipmentNoFeesNoPwiTotal:
                    _answer = rt.EquipmentNoFeesNoPwi;
                    return ABStatus.OK;

                case ABID.SoftCostsNoFeesTotal:
                    _answer = rt.SoftCostsNoFees;
                    return ABStatus.OK;

                case ABID.SoftCostsNoFeesNoPwiTotal:
                    _answer = rt.SoftCostsNoFeesNoPwi;
                    return ABStatus.OK;

                case ABID.IncludesMultipleCoverages:
                    // This is the one branch that returns the helper's status directly. The helper
                    // decides whether _answer is set, so this question can come back Unassigned
                    // even though its ID is handled.
                    return IncludesMultipleCoverages( rt );

                case ABID.RestoredMaterialExtractedTotal:
                    _answer = rt.RestoredMaterialExtracted;
                    return ABStatus.OK;

                case ABID.RestoredMaterialRestoredTotal:
                    _answer = rt.RestoredMaterialRestored;
                    return ABStatus.OK;

                case ABID.RestoredMaterialSalvagedTotal:
                    // Restored material as a percentage of extracted material, for example 30
                    // restored of 120 extracted gives 30 / 120 * 100 = 25. The IsZero guard
                    // returns 0 instead of dividing when nothing was extracted, so an empty
                    // project reports 0 rather than an infinite or NaN result.
                    _answer = SysMath.IsZero( rt.RestoredMaterialExtracted ) ? 0 : ( rt.RestoredMaterialRestored / rt.RestoredMaterialExtracted ) * 100;
                    return ABStatus.OK;

                case ABID.CashSettlementTotal:
                    // The cash settlement total lives on a nested totals object of rt rather than
                    // on rt itself.
                    _answer = rt.CashSettlementTotals.CashSettlementTotal;
                    return ABStatus.OK;

            }

            // Question IDs not listed above are not report totals; the Unassigned result lets the
            // caller tell them apart from a value that was found.
            return ABStatus.NotFound;

        }

        #endregion Private members
    }

}
