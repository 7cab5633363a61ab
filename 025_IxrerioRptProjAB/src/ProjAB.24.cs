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
                return ABStatus.Unassigned;
            }

            // The report totals are fetched only once no following pair has taken over, and every
            // case below reads from this one instance.
            ReportTotals rt = _projAmounts.ReportTots;

            ABID qId = QuestionID;
            switch (qId)
            {
                case ABID.ItemTotal:
                    _answer = rt.ItemTotal;
                    return ABStatus.Assigned;

                case ABID.ItemTotalPWI:
                    _answer = rt.ItemTotalPWI;
                    return ABStatus.Assigned;

                case ABID.ItemTotalNoPWI:
                    _answer = rt.ItemTotalNoPWI;
                    return ABStatus.Assigned;

                case ABID.ItemTotalReplServ:
                    _answer = rt.ItemTotalReplServ;
                    return ABStatus.Assigned;

                case ABID.ItemTotalWithAddons:
                    _answer = rt.ItemTotalWithAddons;
                    return ABStatus.Assigned;

                case ABID.ItemTotalWithTaxes:
                    _answer = rt.ItemTotalWithTaxes;
                    return ABStatus.Assigned;

                case ABID.ItemTotalReplServWithTaxes:
                    _answer = rt.ItemTotalReplServWithTaxes;
                    return ABStatus.Assigned;

                case ABID.ItemTotalWithPermitsAndFees:
                    _answer = rt.ItemTotalWithPermitsAndFees;
                    return ABStatus.Assigned;

                case ABID.ItemTotalNoPwiWithPermitsAndFees:
                    _answer = rt.ItemTotalNoPwiWithPermitsAndFees;
                    return ABStatus.Assigned;

                case ABID.ItemTotalWithAddonsOnTaxTaxesPwi:
                    _answer = rt.ItemTotalWithAddonsOnTaxTaxesPwi;
                    return ABStatus.Assigned;

                case ABID.ItemTotalWithAddonsOnTaxTaxesNoPwi:
                    _answer = rt.ItemTotalWithAddonsOnTaxTaxesNoPwi;
                    return ABStatus.Assigned;

                case ABID.NonContSuppliedTotalWithTax:
                    _answer = rt.NonContSuppliedTotalWithTax;
                    return ABStatus.Assigned;

                case ABID.BSCTotal:
                    _answer = rt.BSCTotal;
                    return ABStatus.Assigned;

                case ABID.BSCPWITotal:
                    _answer = rt.BSCPWITotal;
                    return ABStatus.Assigned;

                case ABID.BSCNoPWITotal:
                    _answer = rt.BSCNoPWITotal;
                    return ABStatus.Assigned;

                case ABID.BSCNoPWIFactoredTotal:
                    _answer = rt.BSCNoPWIFactoredTotal;
                    return ABStatus.Assigned;

                case ABID.BSCNoPWIUnfactoredTotal:
                    _answer = rt.BSCNoPWIUnfactoredTotal;
                    return ABStatus.Assigned;

                case ABID.BSCWithAddonsAndTaxTotal:
                    _answer = rt.BSCWithAddonsAndTaxTotal;
                    return ABStatus.Assigned;

                case ABID.BscWithAddonsOnTaxTaxPwiTotal:
                    _answer = rt.BscWithAddonsOnTaxTaxPwiTotal;
                    return ABStatus.Assigned;

                case ABID.BscWithAddonsOnTaxTaxNoPwiTotal:
                    _answer = rt.BscWithAddonsOnTaxTaxNoPwiTotal;
                    return ABStatus.Assigned;

                case ABID.MatTaxPercentTotal:
                    // The material tax percent is obtained through a method call on rt, not read
                    // from a stored property like its neighbours.
                    _answer = rt.GetMatTaxPercentTotal();
                    return ABStatus.Assigned;

                case ABID.SubtotalTotal:
                    _answer = rt.SubtotalTotal;
                    return ABStatus.Assigned;

                case ABID.SubtotalPWITotal:
                    _answer = rt.SubtotalPWITotal;
                    return ABStatus.Assigned;

                case ABID.SubtotalNoPWITotal:
                    _answer = rt.SubtotalNoPWITotal;
                    return ABStatus.Assigned;

                case ABID.SubtotalWithAddonsTotal:
                    _answer = rt.SubtotalWithAddonsTotal;
                    return ABStatus.Assigned;

                case ABID.SubtotalWithAddonsOnTaxTaxesTotal:
                    _answer = rt.SubtotalWithAddonsOnTaxTaxesTotal;
                    return ABStatus.Assigned;

                case ABID.SubtotalWithAddonsOnTaxTaxesNoPWITotal:
                    _answer = rt.SubtotalWithAddonsOnTaxTaxesNoPWITotal;
                    return ABStatus.Assigned;

                case ABID.SubtotalWithAddonsOnTaxTaxesPWITotal:
                    _answer = rt.SubtotalWithAddonsOnTaxTaxesPWITotal;
                    return ABStatus.Assigned;

                case ABID.RCVNoTaxesNoAddonsTotal:
                    _answer = rt.RCVNoTaxesNoAddonsTotal;
                    return ABStatus.Assigned;

                case ABID.RCVNoTaxesNoAddonsNoPwiTotal:
                    _answer = rt.RCVNoTaxesNoAddonsNoPwiTotal;
                    return ABStatus.Assigned;

                case ABID.RCVNoTaxesNoAddonsNoPwiFactoredTotal:
                    _answer = rt.RCVNoTaxesNoAddonsNoPwiFactoredTotal;
                    return ABStatus.Assigned;

                case ABID.RCVNoTaxesNoAddonsNoPwiUnfactoredTotal:
                    _answer = rt.RCVNoTaxesNoAddonsNoPwiUnfactoredTotal;
                    return ABStatus.Assigned;

                case ABID.RCVReplServTotal:
                    _answer = rt.RCVReplServTotal;
                    return ABStatus.Assigned;

                case ABID.RCVReplServOwedByInsuredTotal:
                    _answer = rt.RCVReplServOwedByInsuredTotal;
                    return ABStatus.Assigned;

                case ABID.RCVTotal:
                    _answer = rt.RCVTotal;
                    return ABStatus.Assigned;

                case ABID.RCVTotalPWI:
                    _answer = rt.RCVTotalPWI;
                    return ABStatus.Assigned;

                case ABID.RCVTotalNoPWI:
                    _answer = rt.RCVTotalNoPWI;
                    return ABStatus.Assigned;

                case ABID.PWITotalWithRecDeprTotal:
                    _answer = rt.PWITotalWithRecDeprTotal;
                    return ABStatus.Assigned;

                case ABID.RCVWithTaxesAndAddonsNoPFTotal:
                    _answer = rt.RCVWithTaxesAndAddonsNoPFTotal;
                    return ABStatus.Assigned;

                case ABID.RCVWithAddonsNoBSCTotal:
                    _answer = rt.RCVWithAddonsNoBSCTotal;
                    return ABStatus.Assigned;

                case ABID.RCVWithAddonsNoBscPwiTotal:
                    _answer = rt.RCVWithAddonsNoBscPwiTotal;
                    return ABStatus.Assigned;

                case ABID.RCVWithAddonsNoBscNoPwiTotal:
                    _answer = rt.RCVWithAddonsNoBscNoPwiTotal;
                    return ABStatus.Assigned;

                case ABID.RCVWithAddonsNoPWITotal:
                    _answer = rt.RCVWithAddonsNoPWITotal;
                    return ABStatus.Assigned;

                case ABID.RCVWithAddonsPWITotal:
                    _answer = rt.RCVWithAddonsPWITotal;
                    return ABStatus.Assigned;

                case ABID.RCVWithPermitAndFeesTotal:
                    _answer = rt.RCVWithPermitAndFeesTotal;
                    return ABStatus.Assigned;

                case ABID.RCVWithPermitAndFeesNoPwiTotal:
                    _answer = rt.RCVWithPermitAndFeesNoPwiTotal;
                    return ABStatus.Assigned;

                case ABID.RCVWithPFAndAddonsTotal:
                    _answer = rt.RCVWithPFAndAddonsTotal;
                    return ABStatus.Assigned;

                case ABID.RCVWithPFAndAddonsNoPwiTotal:
                    _answer = rt.RCVWithPFAndAddonsNoPwiTotal;
                    return ABStatus.Assigned;

                case ABID.RCVWithAddonsAndPriceListFeesNoPwiTotal:
                    _answer = rt.RCVWithAddonsAndPriceListFeesNoPwiTotal;
                    return ABStatus.Assigned;

                case ABID.PermitAndFeesTotal:
                // Three question IDs share one value. A new alias belongs in this group rather
                // than in a separate case.
                case ABID.PermitAndFeesTotal2:
                case ABID.PermitAndFeesTotal3:
                    _answer = rt.PermitAndFeesTotal;
                    return ABStatus.Assigned;

                case ABID.PermitAndFeesWithAddonsAndTaxesTotal:
                // Both IDs answer with the same permits-and-fees total including add-ons and
                // taxes.
                case ABID.PermitAndFeesWithAddonsAndTaxesTotal2:
                    _answer = rt.PermitAndFeesWithAddonsAndTaxesTotal;
                    return ABStatus.Assigned;

                case ABID.PriceListFeesTotal:
                    _answer = rt.PriceListFeesTotal;
                    return ABStatus.Assigned;

                case ABID.ACVNoBSC:
                    _answer = rt.ACVNoBSC;
                    return ABStatus.Assigned;

                case ABID.ACVSubtotal:
                    _answer = rt.ACVSubtotal;
                    return ABStatus.Assigned;

                case ABID.ACVSubtotalNoPWI:
                    _answer = rt.ACVSubtotalNoPWI;
                    return ABStatus.Assigned;

                case ABID.ACVNoTaxesNoAddonsTotal:
                    _answer = rt.ACVNoTaxesNoAddonsTotal;
                    return ABStatus.Assigned;

                case ABID.ACVNoTaxesNoAddonsNoPwiTotal:
                    _answer = rt.ACVNoTaxesNoAddonsNoPwiTotal;
                    return ABStatus.Assigned;

                case ABID.ACVNoTaxesNoAddonsNoPwiFactoredTotal:
                    _answer = rt.ACVNoTaxesNoAddonsNoPwiFactoredTotal;
                    return ABStatus.Assigned;

                case ABID.ACVNoTaxesNoAddonsNoPwiUnfactoredTotal:
                    _answer = rt.ACVNoTaxesNoAddonsNoPwiUnfactoredTotal;
                    return ABStatus.Assigned;

                case ABID.ACVNonRecWithPFAndAddonsTotal:
                    _answer = rt.ACVNonRecWithPFAndAddonsTotal;
                    return ABStatus.Assigned;

                case ABID.ACVWithPFAndAddonsTotal:
                    _answer = rt.ACVWithPFAndAddonsTotal;
                    return ABStatus.Assigned;

                case ABID.ACVWithPFAndAddonsNoPwiTotal:
                    _answer = rt.ACVWithPFAndAddonsNoPwiTotal;
                    return ABStatus.Assigned;

                case ABID.ACVTotal:
                    _answer = rt.ACVTotal;
                    return ABStatus.Assigned;

                case ABID.ACVNoPWITotal:
                    _answer = rt.ACVNoPWITotal;
                    return ABStatus.Assigned;

                case ABID.ACVWithAddonsTotal:
                    _answer = rt.ACVWithAddonsTotal;
                    return ABStatus.Assigned;

                case ABID.ACVWithAddonsNoBSCTotal:
                    _answer = rt.ACVWithAddonsNoBSCTotal;
                    return ABStatus.Assigned;

                case ABID.ACVWithAddonsNoBscNoPwiTotal:
                    _answer = rt.ACVWithAddonsNoBscNoPwiTotal;
                    return ABStatus.Assigned;

                case ABID.ACVSettlementTotal:
                    _answer = rt.ACVSettlementTotal;
                    return ABStatus.Assigned;

                case ABID.ACVTSettlementTotal:
                    _answer = rt.ACVTSettlementTotal;
                    return ABStatus.Assigned;

                case ABID.ACVNoPWIWithAddonsTotal:
                    _answer = rt.ACVNoPWIWithAddonsTotal;
                    return ABStatus.Assigned;

                case ABID.AdvancePaymentsTotal:
                    _answer = rt.AdvancePaymentsTotal;
                    return ABStatus.Assigned;

                case ABID.AdvancePaymentsAdjustedTotal:
                    _answer = rt.AdvancePaymentsAdjustedTotal;
                    return ABStatus.Assigned;

                case ABID.AdvancePaymentsResidualTotal:
                    _answer = rt.AdvancePaymentsResidualTotal;
                    return ABStatus.Assigned;

                case ABID.AdvancePaymentsResidualAdjustedTotal:
                    _answer = rt.AdvancePaymentsResidualAdjustedTotal;
                    return ABStatus.Assigned;

                case ABID.AdvancePaymentsResidualPWITotal:
                    _answer = rt.AdvancePaymentsResidualPWITotal;
                    return ABStatus.Assigned;

                case ABID.AdvancePaymentsResidualPWIAdjTotal:
                    _answer = rt.AdvancePaymentsResidualPWIAdjTotal;
                    return ABStatus.Assigned;

                case ABID.CoinsuranceTotal:
                    _answer = rt.CoinsuranceTotal;
                    return ABStatus.Assigned;

                case ABID.CoinsuranceAdjustedTotal:
                    _answer = rt.CoinsuranceAdjustedTotal;
                    return ABStatus.Assigned;

                case ABID.CoinsurancePWITotal:
                    _answer = rt.CoinsurancePWITotal;
                    return ABStatus.Assigned;

                case ABID.CoinsurancePWIAdjTotal:
                    _answer = rt.CoinsurancePWIAdjTotal;
                    return ABStatus.Assigned;

                case ABID.AmountOverLimitsAssistanceTotal:
                    // This answer is worked out from the policy-limit excess info on each request
                    // instead of being read from a stored total. The two
                    // AmountOverLimitsAssistance questions differ only in the boolean passed here,
                    // false for this one and true for the adjusted one.
                    _answer = _projAmounts.PolicyLimitExcessInfo.GetOverageAmount( rt, false );
                    return ABStatus.Assigned;

                case ABID.AmountOverLimitsAssistanceTotalAdj:
                    _answer = _projAmounts.PolicyLimitExcessInfo.GetOverageAmount( rt, true );
                    return ABStatus.Assigned;

                case ABID.AmountOverLimitsFullTotal:
                    _answer = rt.AmountOverLimitsFullTotal;
                    return ABStatus.Assigned;

                case ABID.AmountOverLimitsTotal:
                    _answer = rt.AmountOverLimitsTotal;
                    return ABStatus.Assigned;

                case ABID.AmountOverLimitsAdjTotal:
                    _answer = rt.AmountOverLimitsAdjTotal;
                    return ABStatus.Assigned;

                case ABID.AmountOverLimitsResidualTotal:
                    _answer = rt.AmountOverLimitsResidualTotal;
                    return ABStatus.Assigned;

                case ABID.AmountOverLimitsResidualAdjTotal:
                    _answer = rt.AmountOverLimitsResidualAdjTotal;
                    return ABStatus.Assigned;

                case ABID.AmountOverLimitsResidualPWITotal:
                    _answer = rt.AmountOverLimitsResidualPWITotal;
                    return ABStatus.Assigned;

                case ABID.AmountOverLimitsResidualPWIAdjTotal:
                    _answer = rt.AmountOverLimitsResidualPWIAdjTotal;
                    return ABStatus.Assigned;

                case ABID.AmountOverLimitsRCDifferenceTotal:
                    _answer = rt.AmountOverLimitsRCDifferenceTotal;
                    return ABStatus.Assigned;

                case ABID.DeductTotalNoPFFactor:
                    // DeductTotalNoPFFactor and DeductTotal both answer with rt.DeductTotal, so
                    // the two questions always give the same value here.
                    _answer = rt.DeductTotal;
                    return ABStatus.Assigned;

                case ABID.DeductTotal:
                    _answer = rt.DeductTotal;
                    return ABStatus.Assigned;

                case ABID.DeductACVAdjustedTotal:
                    _answer = rt.DeductACVAdjustedTotal;
                    return ABStatus.Assigned;

                case ABID.DeductFullResidualTotal:
                    _answer = rt.DeductFullResidualTotal;
                    return ABStatus.Assigned;

                case ABID.DeductResidualTotal:
                    _answer = rt.DeductResidualTotal;
                    return ABStatus.Assigned;

                case ABID.DeductFullResidualPWITotal:
                    _answer = rt.DeductFullResidualPWITotal;
                    return ABStatus.Assigned;

                case ABID.DeductResidualPWIAdjTotal:
                    _answer = rt.DeductResidualPWIAdjTotal;
                    return ABStatus.Assigned;

                case ABID.SalvRetACVAdjustedTotal:
                    _answer = rt.SalvRetACVAdjustedTotal;
                    return ABStatus.Assigned;

                case ABID.SRFullResidualTotal:
                    _answer = rt.SRFullResidualTotal;
                    return ABStatus.Assigned;

                case ABID.SRResidualTotal:
                    _answer = rt.SRResidualTotal;
                    return ABStatus.Assigned;

                case ABID.SRResidualPWIAdjTotal:
                    _answer = rt.SRResidualPWIAdjTotal;
                    return ABStatus.Assigned;

                case ABID.SRResidualPWITotal:
                    _answer = rt.SRResidualPWITotal;
                    return ABStatus.Assigned;

                case ABID.SalvRetACVAdjustedInsuredTotal:
                // SalvRetACVAdjustedInsuredTotal is answered with the insured salvage total, the
                // same value as SalvageInsuredTotal. It does not read an ACV-adjusted property of
                // its own.
                case ABID.SalvageInsuredTotal:
                    _answer = rt.SalvageInsuredTotal;
                    return ABStatus.Assigned;

                case ABID.ACVTNoSalvTotal:
                    _answer = rt.ACVTNoSalvTotal;
                    return ABStatus.Assigned;

                case ABID.ACVTNoPWIWithAddonsTotal:
                    _answer = rt.ACVTNoPWIWithAddonsTotal;
                    return ABStatus.Assigned;

                case ABID.NACVNoPWIWithAddonsTotal:
                    // NACVNoPWIWithAddonsTotal answers with the ACVT property rather than a NACV
                    // one, so it always equals ACVTNoPWIWithAddonsTotal.
                    _answer = rt.ACVTNoPWIWithAddonsTotal;
                    return ABStatus.Assigned;

                case ABID.NACVPNoPWIWithAddonsTotal:
                    _answer = rt.NACVPNoPWIWithAddonsTotal;
                    return ABStatus.Assigned;

                case ABID.NACVPNoPWIWithAddonsCanadianTotal:
                    // The Canadian variant reads the same property as NACVPNoPWIWithAddonsTotal.
                    // The other Canadian questions further down each read their own property.
                    _answer = rt.NACVPNoPWIWithAddonsTotal;
                    return ABStatus.Assigned;

                case ABID.FactoredTotal:
                    _answer = rt.FactoredTotal;
                    return ABStatus.Assigned;

                case ABID.FactorDeductionTotal:
                    _answer = rt.FactorDeductionTotal;
                    return ABStatus.Assigned;

                case ABID.NetClaimTotal:
                    _answer = rt.NetClaimTotal;
                    return ABStatus.Assigned;

                case ABID.NetClaimWithRecoverableTotal:
                    _answer = rt.NetClaimWithRecoverableTotal;
                    return ABStatus.Assigned;

                case ABID.NetClaimWithPWITotal:
                    _answer = rt.NetClaimWithPWITotal;
                    return ABStatus.Assigned;

                case ABID.ActualPWIAvailableTotal:
                    _answer = rt.ActualPWIAvailableTotal;
                    return ABStatus.Assigned;

                case ABID.ActualRecDeprecWithAddonsTotal:
                    _answer = rt.ActualRecDeprecWithAddonsTotal;
                    return ABStatus.Assigned;

                case ABID.RestrictedContractorFeeTotal:
                    // This ID is answered through a method call taking -1, the same argument
                    // passed to the by-coverage breakdowns above, not from a stored total.
                    _answer = rt.GetSolveLioSummaryRecDeprByCov( -1 );
                    return ABStatus.Assigned;

                case ABID.AddlAmtTotal:
                    _answer = rt.AddlAmt;
                    return ABStatus.Assigned;

                case ABID.AddlAmtSubtotalNoPWIWithAddonsTotal:
                    _answer = rt.AddlAmtSubtotalNoPWIWithAddons;
                    return ABStatus.Assigned;

                case ABID.AddlAmtSubtotalNoPWIWithAddonsCanadianTotal:
                    _answer = rt.AddlAmtSubtotalNoPWIWithAddonsCanadian;
                    return ABStatus.Assigned;

                case ABID.TMAAAIIPWIWithAddonsTotal:
                    _answer = rt.TMAAAIIPWIWithAddonsTotal;
                    return ABStatus.Assigned;

                case ABID.TMAAAIIPWIWithAddonsCanadianTotal:
                    _answer = rt.TMAAAIIPWIWithAddonsCanadianTotal;
                    return ABStatus.Assigned;

                case ABID.TAOCIIPWINegTotal:
                    _answer = rt.TAOCIIPWINegTotal;
                    return ABStatus.Assigned;

                case ABID.TAOCIIPWITotal:
                    _answer = rt.TAOCIIPWITotal;
                    return ABStatus.Assigned;

                case ABID.TAOCIIPWINegCanadianTotal:
                    _answer = rt.TAOCIIPWINegCanadianTotal;
                    return ABStatus.Assigned;

                case ABID.TAOCIIPWICanadianTotal:
                    _answer = rt.TAOCIIPWICanadianTotal;
                    return ABStatus.Assigned;

                case ABID.TotalContractorCostsTotal:
                    _answer = rt.TotalContractorCostsTotal;
                    return ABStatus.Assigned;

                case ABID.NetContractorPaymentTotal:
                    _answer = rt.NetContractorPaymentTotal;
                    return ABStatus.Assigned;

                case ABID.LaborHoursTotal:
                    _answer = rt.LaborHoursTotal;
                    return ABStatus.Assigned;

                case ABID.UnAdjLaborHoursTotal:
                    _answer = rt.UnAdjLaborHoursTotal;
                    return ABStatus.Assigned;

                case ABID.HomeOwnerLaborHoursTotal:
                    _answer = rt.HomeOwnerLaborHoursTotal;
                    return ABStatus.Assigned;

                case ABID.LaborUnitsTotal:
                    _answer = rt.LaborUnitsTotal;
                    return ABStatus.Assigned;

                case ABID.NonCmpRetailLabTotal:
                    // The non-component and component totals in this block come from _projAmounts
                    // directly and not from the report totals object rt.
                    _answer = _projAmounts.NonComponentRetailLabor.Total;
                    return ABStatus.Assigned;

                case ABID.NonCmpHomeownerLabTotal:
                    _answer = _projAmounts.NonComponentHomeownerLabor.Total;
                    return ABStatus.Assigned;

                case ABID.NonCmpLabTotal:
                    // Whole-project non-component labour is the plain sum of the retail and
                    // homeowner parts. The component counterpart below goes through
                    // Calculate.CmpLab instead, so the two labour totals are not built the same
                    // way.
                    _answer = _projAmounts.NonComponentRetailLabor.Total + _projAmounts.NonComponentHomeownerLabor.Total;
                    return ABStatus.Assigned;

                case ABID.NonCmpMatTotal:
                    _answer = _projAmounts.NonComponentMaterial.Total;
                    return ABStatus.Assigned;

                case ABID.NonCmpEqTotal:
                    _answer = _projAmounts.NonComponentEquipment.Total;
                    return ABStatus.Assigned;

                case ABID.CmpRetailLabTotal:
                    _answer = _projAmounts.ComponentList.RetailLaborTotal.Total;
                    return ABStatus.Assigned;

                case ABID.CmpHomeownerLabTotal:
                    _answer = _projAmounts.ComponentList.HomeownerLaborTotal.Total;
                    return ABStatus.Assigned;

                case ABID.CmpLabTotal:
                    // Unlike the non-component labour total, component labour is combined by
                    // Calculate.CmpLab and not by adding the two figures here.
                    _answer = Calculate.CmpLab( _projAmounts.ComponentList.RetailLaborTotal.Total, _projAmounts.ComponentList.HomeownerLaborTotal.Total );
                    return ABStatus.Assigned;

                case ABID.CmpMatTotal:
                    _answer = _projAmounts.ComponentList.MaterialTotal.Total;
                    return ABStatus.Assigned;

                case ABID.CmpEqTotal:
                    _answer = _projAmounts.ComponentList.EquipmentTotal.Total;
                    return ABStatus.Assigned;

                case ABID.LaborNoFeesTotal:
                    _answer = rt.LaborNoFees;
                    return ABStatus.Assigned;

                case ABID.LaborNoFeesNoPwiTotal:
                    _answer = rt.LaborNoFeesNoPwi;
                    return ABStatus.Assigned;

                case ABID.MaterialNoFeesTotal:
                    _answer = rt.MaterialNoFees;
                    return ABStatus.Assigned;

                case ABID.MaterialNoFeesNoPwiTotal:
                    _answer = rt.MaterialNoFeesNoPwi;
                    return ABStatus.Assigned;

                case ABID.EquipmentNoFeesTotal:
                    _answer = rt.EquipmentNoFees;
                    return ABStatus.Assigned;

                case ABID.EquipmentNoFeesNoPwiTotal:
                    _answer = rt.EquipmentNoFeesNoPwi;
                    return ABStatus.Assigned;

                case ABID.SoftCostsNoFeesTotal:
                    _answer = rt.SoftCostsNoFees;
                    return ABStatus.Assigned;

                case ABID.SoftCostsNoFeesNoPwiTotal:
                    _answer = rt.SoftCostsNoFeesNoPwi;
                    return ABStatus.Assigned;

                case ABID.IncludesMultipleCoverages:
                    // This is the one branch that returns the helper's status directly. The helper
                    // decides whether _answer is set, so this question can come back Unassigned
                    // even though its ID is handled.
                    return IncludesMultipleCoverages( rt );

                case ABID.RestoredMaterialExtractedTotal:
                    _answer = rt.RestoredMaterialExtracted;
                    return ABStatus.Assigned;

                case ABID.RestoredMaterialRestoredTotal:
                    _answer = rt.RestoredMaterialRestored;
                    return ABStatus.Assigned;

                case ABID.RestoredMaterialSalvagedTotal:
                    // Restored material as a percentage of extracted material, for example 30
                    // restored of 120 extracted gives 30 / 120 * 100 = 25. The IsZero guard
                    // returns 0 instead of dividing when nothing was extracted, so an empty
                    // project reports 0 rather than an infinite or NaN result.
                    _answer = SysMath.IsZero( rt.RestoredMaterialExtracted ) ? 0 : ( rt.RestoredMaterialRestored / rt.RestoredMaterialExtracted ) * 100;
                    return ABStatus.Assigned;

                case ABID.CashSettlementTotal:
                    // The cash settlement total lives on a nested totals object of rt rather than
                    // on rt itself.
                    _answer = rt.CashSettlementTotals.CashSettlementTotal;
                    return ABStatus.Assigned;

            }

            // Question IDs not listed above are not report totals; the Unassigned result lets the
            // caller tell them apart from a value that was found.
            return ABStatus.Unassigned;

        }

        #endregion Private members
    }

}
