/*
 * Answers report questions with a per-coverage amount. When a filter pair is passed, its question
 * ID routes the call to one of several specialised helpers, which return their own status.
 * Otherwise the instance's QuestionID picks a getter on the project's report totals, and the value
 * is stored in the shared _answer field. A few cases build their answer differently: the
 * coinsurance formula case formats a display string from coverage and policy data, the
 * limit-overage case reads limit info, and the cash settlement case sets _answer from an
 * asynchronous callback.
 */
using System;
using System.Collections.Generic;
using Core.Data;
using Core.Rpt.Data;
using Core.Sys;
using Core.Sys.Drawing;
using Ixrerio.Busi;
using Ixrerio.Busi.EstimateData;
using Ixrerio.Busi.Monetary;
using Ixrerio.Busi.ProjAccum;
using Ixrerio.Data;
using Ixrerio.Data.ClaimDoc;
using Ixrerio.Data.ProjDoc;
using Core.Data.ThirdPartyApps;

namespace Ixrerio.Rpt.ProjAB {
	public partial class ProjAB : AnswerBase, IEstDataAB {
		/// <summary>
		/// The result is written to _answer rather than returned; the ABStatus only reports whether
		/// the question was recognised. OK means _answer was assigned (or, for the cash settlement
		/// text case, that the request was started). NotHandled leaves _answer as it was.
		/// </summary>
		private ABStatus GetValueFromReportTotalsCov([CanBeNull]ABPair filter, int covID) {
			// These locals are declared up front for the whole method, but only the coinsurance
			// formula and limit overage cases below use them.
			ReportTotals totals;
			CoverageDoc cov;
			double actualValue;
			double minValue;
			double policyLimitAmount;
			bool coinsApplies;
			double requiredCoinsAmt;
			object[] eftArgs;
			LimitInfo limitInfo;
			bool forRcDiffOnly;

			// With a filter, the filter's own question decides the calculation, and this
			// instance's QuestionID is not consulted at all.
			if (filter != null) {
				// Filter IDs outside these seven cases fall out of the switch and reach the final
				// NotHandled return.
				switch ((ABID)filter.Question.QuestionID) {
					case ABID.DEPREC:
						return GetValueFromReportTotalsDeprec(covID, filter);

					case ABID.TAXES:
						return GetValueFromReportTotalsTaxes(covID, filter);

					case ABID.DEPREC_NO_TAXES:
						return GetValueFromReportTotalsDeprecNoTaxes(covID, filter);

					case ABID.DEPREC_W_OP_ON_TAX:
						return GetValueFromReportTotalsDeprecWithAddonsOnTaxTaxes(covID, filter);

					case ABID.DEPREC_W_ADDONS:
						return GetValueFromReportTotalsDeprecWithAddons(covID, filter);

					case ABID.ADDONS:
						return GetValueFromReportTotalsAddons(covID, filter);

					case ABID.AmountByCoverage:
						// This helper takes its arguments as (filter, covID), unlike the others
						// above, which take (covID, filter); keep the order matching each helper's
						// signature.
						return GetValueFromReportTotalsAmountByCov(filter, covID);
				}
			}
			else {
				// Every unfiltered case reads from this one report totals object, except the
				// permit and fee count case and the cash settlement text case.
				totals = _projAmounts.ReportTots;

				// Case labels are distinct constants, so the order of cases and regions has no
				// effect on which branch runs; several regions appear twice for that reason.
				switch (this.QuestionID) {

					#region Totals
					case ABID.ITEM_TOTAL:
						_answer = totals.GetItemTotalByCov(covID);
						break;

					case ABID.ITEM_TOTAL_PWI:
						_answer = totals.GetItemTotalPWIByCov(covID);
						break;

					case ABID.ITEM_TOTAL_NO_PWI:
						_answer = totals.GetItemTotalNoPWIByCov(covID);
						break;

					case ABID.ITEM_TOTAL_REPL_SERV:
						_answer = totals.GetItemTotalReplServByCov(covID);
						break;

					case ABID.ITEM_TOTAL_W_ADDONS:
						_answer = totals.GetItemTotalWithAddonsByCov(covID);
						break;

					case ABID.ITEM_TOTAL_W_TAXES:
						_answer = totals.GetItemTotalWithTaxesByCov(covID);
						break;

					case ABID.ITEM_TOTAL_REPL_SERV_W_TAXES:
						_answer = totals.GetItemTotalReplServWithTaxesByCov(covID);
						break;

					case ABID.ITEM_TOTAL_W_FEES:
						_answer = totals.GetItemTotalWithPermitsAndFeesByCov(covID);
						break;

					case ABID.ITEM_TOTAL_NO_PWI_W_FEES:
						_answer = totals.GetItemTotalNoPwiWithPermitsAndFeesByCov(covID);
						break;
					#endregion

					#region Non Contractor Supplied
					case ABID.NCS_TOTAL_W_TAX:
						_answer = totals.GetNonContSuppliedTotalWithTaxByCov(covID);
						break;
					#endregion

					#region BSC
					case ABID.BSC:
						_answer = totals.GetBSCByCov(covID);
						break;

					case ABID.BSC_PWI_AMT:
						_answer = totals.GetBSCPWIByCov(covID);
						break;

					case ABID.BSC_NO_PWI_AMT:
						_answer = totals.GetBSCNoPWIByCov(covID);
						break;

					case ABID.BSC_NO_PWI_FAC_AMT:
						// The boolean argument picks the factored amount (true) or the unfactored
						// one (false); the same pairing is used in the RCV and ACV "FAC"/"UNFAC"
						// cases below.
						_answer = totals.GetBSCNoPWIFactoredOrUnfactoredByCov(covID, true);
						break;

					case ABID.BSC_NO_PWI_UNFAC_AMT:
						_answer = totals.GetBSCNoPWIFactoredOrUnfactoredByCov(covID, false);
						break;

					case ABID.BSC_W_ADDONS_AND_TAX:
						_answer = totals.GetBSCWithAddonsAndTaxByCov(covID);
						break;
					#endregion

					#region Mat Taxes %
					case ABID.MAT_TAX_PERCENT:
						// This getter takes no coverage ID, so the answer is the same whatever
						// covID is passed.
						_answer = totals.GetMatTaxPercentTotal();
						break;
					#endregion

					#region SubTotals
					case ABID.SUBTOTAL:
						_answer = totals.GetSubtotalByCov(covID);
						break;

					case ABID.SUBTOTAL_PWI:
						_answer = totals.GetSubtotalPWIByCov(covID);
						break;

					case ABID.SUBTOTAL_NO_PWI:
						_answer = totals.GetSubtotalNoPWIByCov(covID);
						break;

					case ABID.SUBTOTAL_W_ADDONS:
						_answer = totals.GetSubtotalWithAddonsByCov(covID);
						break;

					case ABID.SUBTOTAL_W_TAX:
						_answer = totals.GetSubtotalWithAddonsOnTaxTaxesByCov(covID);
						break;

					case ABID.SUBTOTAL_NO_PWI_W_TAX:
						_answer = totals.GetSubtotalWithAddonsOnTaxTaxesNoPWIByCov(covID);
						break;

					case ABID.SUBTOTAL_PWI_W_TAX:
						_answer = totals.GetSubtotalWithAddonsOnTaxTaxesPWIByCov(covID);
						break;

					#endregion

					#region RCV
					case ABID.RCV_NO_TAXES_NO_ADDONS:
						_answer = totals.GetRCVNoTaxesNoAddonsByCov(covID);
						break;

					case ABID.RCV_NO_TAXES_NO_ADDONS_NO_PWI:
						_answer = totals.GetRCVNoTaxesNoAddonsNoPwiByCov(covID);
						break;

					case ABID.RCV_NO_TAXES_NO_ADDONS_NO_PWI_FAC:
						_answer = totals.GetRCVNoTaxesNoAddonsNoPwiFactoredOrUnfactoredByCov(covID, true);
						break;

					case ABID.RCV_NO_TAXES_NO_ADDONS_NO_PWI_UNFAC:
						_answer = totals.GetRCVNoTaxesNoAddonsNoPwiFactoredOrUnfactoredByCov(covID, false);
						break;

					case ABID.RCV_REPL_SERV:
						_answer = totals.GetRCVReplServByCov(covID);
						break;

					case ABID.RCV:
						_answer = totals.GetRCVByCov(covID);
						break;

					case ABID.RCV_PWI:
						_answer = totals.GetRCVPWIByCov(covID);
						break;

					case ABID.RCV_NO_PWI:
						_answer = totals.GetRCVNoPWIByCov(covID);
						break;

					case ABID.TOTAL_PWI_TOTAL_DEPR:
						_answer = totals.GetPWITotalWithRecDeprTotalByCov(covID);
						break;

					case ABID.RCV_W_ADDONS:
						_answer = totals.GetRCVWithTaxesAndAddonsNoPFByCov(covID);
						break;

					case ABID.RCV_W_ADDONS_NO_BSC:
						_answer = totals.GetRCVWithAddonsNoBSCByCov(covID);
						break;

					case ABID.RCV_W_ADDONS_NO_PWI:
						_answer = totals.GetRCVWithAddonsNoPWIByCov(covID);
						break;

					case ABID.RCV_W_ADDONS_PWI:
						_answer = totals.GetRCVWithAddonsPWIByCov(covID);
						break;

					case ABID.RCV_W_PMT_AND_FEES:
						_answer = totals.GetRCVWithPermitAndFeesByCov(covID);
						break;

					case ABID.RCV_W_PMT_AND_FEES_NO_PWI:
						_answer = totals.GetRCVWithPermitAndFeesNoPwiByCov(covID);
						break;

					case ABID.RCV_W_PF_AND_ADDONS:
						_answer = totals.GetRCVWithPFAndAddonsByCov(covID);
						break;

					case ABID.RCV_W_PF_AND_ADDONS_NO_PWI:
						_answer = totals.GetRCVWithPFAndAddonsNoPwiByCov(covID);
						break;

					case ABID.PERMIT_AND_FEES:
					// These three question IDs are aliases that all resolve to the same permit and
					// fee amount for the coverage.
					case ABID.PermitAndFeesSubtotal:
					case ABID.PermitAndFeesAmount:
						_answer = totals.GetPermitAndFeesByCov(covID);
						break;

					case ABID.PermitAndFeesWithAddonsAndTaxes:
					// Both IDs give the same permit and fee figure with addons and taxes included.
					case ABID.PermitAndFeesWithAddonsAndTaxesTotal:
						_answer = totals.GetPermitAndFeesWithAddonsAndTaxesByCov(covID);
						break;
					#endregion

					#region ACV
					case ABID.ACV_NO_BSC:
						_answer = totals.GetACVNoBSCByCov(covID);
						break;

					case ABID.ACV_SUBTOTAL:
						_answer = totals.GetACVSubtotalByCov(covID);
						break;

					case ABID.ACV_SUBTOTAL_NO_PWI:
						_answer = totals.GetACVSubtotalNoPWIByCov(covID);
						break;

					case ABID.ACV_NO_TAXES_NO_ADDONS:
						_answer = totals.GetACVNoTaxesNoAddonsByCov(covID);
						break;

					case ABID.ACV_NO_TAXES_NO_ADDONS_NO_PWI:
						_answer = totals.GetACVNoTaxesNoAddonsNoPwiByCov(covID);
						break;

					case ABID.ACV_NO_TAXES_NO_ADDONS_NO_PWI_FAC:
						_answer = totals.GetACVNoTaxesNoAddonsNoPwiFactoredOrUnfactoredByCov(covID, true);
						break;

					case ABID.ACV_NO_TAXES_NO_ADDONS_NO_PWI_UNFAC:
						_answer = totals.GetACVNoTaxesNoAddonsNoPwiFactoredOrUnfactoredByCov(covID, false);
						break;

					case ABID.ACV_NR_W_PF_AND_ADDONS:
						_answer = totals.GetACVNonRecWithPFAndAddonsByCov(covID);
						break;

					case ABID.ACV_W_PF_AND_ADDONS:
						_answer = totals.GetACVWithPFAndAddonsByCov(covID);
						break;

					case ABID.ACV_W_PF_AND_ADDONS_NO_PWI:
						_answer = totals.GetACVWithPFAndAddonsNoPwiByCov(covID);
						break;

					case ABID.ACV:
						_answer = totals.GetACVByCov(covID);
						break;

					case ABID.ACV_MINUS_PWI:
						_answer = totals.GetACVNoPWIByCov(covID);
						break;

					case ABID.ACV_W_ADDONS:
						_answer = totals.GetACVWithAddonsByCov(covID);
						break;

					case ABID.ACV_W_ADDONS_NO_BSC:
						_answer = totals.GetACVWithAddonsNoBSCByCov(covID);
						break;

					case ABID.ACV_SETTLEMENT:
						_answer = totals.GetACVSettlementByCov(covID);
						break;

					case ABID.ACV_TOTAL_SETTLEMENT:
						_answer = totals.GetACVTSettlementByCov(covID);
						break;

					case ABID.ACV_MINUS_PWI_W_ADDONS:
						_answer = totals.GetACVNoPWIWithAddonsByCov(covID);
						break;
					#endregion

					#region Advance Payments
					case ABID.ADV_PMTS:
						_answer = totals.GetAdvancePaymentsByCov(covID);
						break;

					case ABID.ADV_PMTS_ADJ:
						_answer = totals.GetAdvancePaymentsAdjustedByCov(covID);
						break;

					case ABID.ADV_PMTS_RESIDUAL:
						_answer = totals.GetAdvancePaymentsResidualByCov(covID);
						break;

					case ABID.ADV_PMTS_RESIDUAL_ADJ:
						_answer = totals.GetAdvancePaymentsResidualAdjustedByCov(covID);
						break;
					#endregion

					#region Coinsurance
					case ABID.COINSURANCE:
						_answer = totals.GetCoinsuranceByCov(covID);
						break;

					case ABID.COINSURANCE_ADJUSTED:
						_answer = totals.GetCoinsuranceAdjustedByCov(covID);
						break;

					case ABID.CoinsuranceFormula:
						// The coverage must exist in the loss info for its coinsurance percent and
						// recap ACV to be read; if it is missing, NotHandled is returned and no
						// string is built.
						if (!_estData.Adm.CoverageLossInfo.Coverages.GetByID(covID, out cov)) {
							return ABStatus.NotHandled;
						}
						// The first term of the displayed formula is the report totals' ACV with
						// permits, fees and addons, without PWI.
						actualValue = totals.GetACVWithPFAndAddonsNoPwiByCov(covID);
						minValue = cov.LossRecapData.ValACV;
						// The policy limit comes from the estimate data for this coverage and
						// appears as the numerator of the ratio in both formula shapes.
						policyLimitAmount = _estData.GetPolicyLimitAmount(cov);
						// The minimum value comes from the coverage's loss recap ACV, while the
						// first term of the formula uses the report totals' ACV with permits, fees
						// and addons, without PWI. The two values can differ.
						coinsApplies = Calculate.CoinsApplies(cov.CoInsurancePercent, minValue, policyLimitAmount);
						// The required insurance amount depends on whether coinsurance applies; it
						// is the denominator of the ratio shown in the formula.
						requiredCoinsAmt = Calculate.InsAmtRequired(coinsApplies, cov.CoInsurancePercent, minValue, policyLimitAmount);
						// Only commercial policies with the penalty-after-deductible option
						// subtract the deductible from the actual value before the ratio is
						// applied; every other policy uses the shorter form in the else branch.
						if (_estData.Adm.CoverageLossInfo.IsCommercialTypePolicy && _estData.Adm.CoverageLossInfo.CommercialPenaltyAfterDeduct) {
							// Each value is formatted with the "C" currency format of the current
							// culture, so the answer is display text, not a number. For example,
							// under a US culture 10000 becomes "$10,000.00".
							eftArgs = new object[] {
                                            actualValue.ToString("C"),
                                            totals.GetDeductByCov(covID).ToString("C"),
                                            policyLimitAmount.ToString("C"),
                                            requiredCoinsAmt.ToString("C")
                                        };
							// Placeholder {0} (actual value) and {1} (deductible) each appear
							// twice, so the same formatted text repeats inside the bracketed
							// expression.
							_answer = string.Format("[{0} - {1} - ({2} / {3} * ({0} - {1})]", eftArgs);
						}
						else {
							// Here {0} is the actual value, {1} the policy limit and {2} the
							// required amount. With 10000, 60000 and 80000 under a US culture, the
							// text reads as $10,000.00 minus the ratio $60,000.00 / $80,000.00
							// times $10,000.00.
							_answer = string.Format("[{0} - ({1} / {2} * {0}]", actualValue.ToString("C"), policyLimitAmount.ToString("C"), requiredCoinsAmt.ToString("C"));
						}
						break;

					case ABID.AmountOverLimitsOverage:
					case ABID.AmountOverLimitsOverageRCDiff:
						// Coverages with no entry in the policy limit excess info get an overage
						// of zero instead of NotHandled.
						if (_projAmounts.PolicyLimitExcessInfo.GetLimitInfoByCov(covID, out limitInfo)) {
							// Both question IDs share this branch. The RC-difference variant
							// differs only by this flag passed to GetOverageAmount.
							forRcDiffOnly = QuestionID == ABID.AmountOverLimitsOverageRCDiff;
							// The first argument is true when the coverage's apply-to setting is
							// Each, letting the limit info compute the overage on a per-item
							// basis.
							_answer = limitInfo.GetOverageAmount(totals.GetCoverageApplyTo(covID) == CovApplyTo.Each, forRcDiffOnly, null);
						}
						else {
							_answer = 0.0d;
						}
						break;

					case ABID.EXCEEDING_LIMITS_FULL_TTL:
						_answer = totals.GetAmountOverLimitsFullByCov(covID);
						break;

					case ABID.EXCEEDING_LIMITS_FULL:
						_answer = totals.GetAmountOverLimitsByCov(covID);
						break;

					case ABID.EXCEEDING_LIMITS:
						_answer = totals.GetAmountOverLimitsAdjByCov(covID);
						break;

					case ABID.RC_EXCEEDING_LIMITS_RES:
						_answer = totals.GetAmountOverLimitsResidualByCov(covID);
						break;

					case ABID.RC_EXCEEDING_LIMITS_RES_ADJ:
						_answer = totals.GetAmountOverLimitsResidualAdjByCov(covID);
						break;

					case ABID.OVER_LIMITS_RC:
						_answer = totals.GetAmountOverLimitsRCDifferenceByCov(covID);
						break;

					// Deductible and DeductibleAmount produce identical values from the same
					// getter.
					case ABID.Deductible:
						_answer = totals.GetDeductByCov(covID);
						break;

					case ABID.DeductibleAmount:
						// This case repeats the Deductible case above: same getter, same covID.
						_answer = totals.GetDeductByCov(covID);
						break;

					case ABID.DEDUCT_ADJUSTED:
						_answer = totals.GetDeductACVAdjustedByCov(covID);
						break;

					case ABID.DEDUCT_FULL_RESIDUAL:
						_answer = totals.GetDeductFullResidualByCov(covID);
						break;

					case ABID.DEDUCT_RESIDUAL:
						_answer = totals.GetDeductResidualByCov(covID);
						break;

					case ABID.SR_ADJUSTED:
						_answer = totals.GetSalvRetACVAdjustedByCov(covID);
						break;

					case ABID.SR_FULL_RESIDUAL:
						_answer = totals.GetSRFullResidualByCov(covID);
						break;

					case ABID.SR_RESIDUAL:
						_answer = totals.GetSRResidualByCov(covID);
						break;

					case ABID.SALVAGE_INSURED:
					// The two salvage IDs are aliases for the same insured salvage amount.
					case ABID.SalvageInsuredAmount:
						_answer = totals.GetSalvageInsuredByCov(covID);
						break;

					case ABID.ACV_TOTAL_NO_SALV:
						_answer = totals.GetACVTNoSalvByCov(covID);
						break;

					case ABID.ACVTNoPWIWithAddons:
						_answer = totals.GetACVTNoPWIWithAddonsByCov(covID);
						break;

					// The Canadian variant calls the same getter as ACVTNoPWIWithAddons, so both
					// IDs give equal values.
					case ABID.ACVTNoPWIWithAddonsCanadian:
						_answer = totals.GetACVTNoPWIWithAddonsByCov(covID);
						break;

					case ABID.NACVPNoPWIWithAddons:
						_answer = totals.GetNACVPNoPWIWithAddonsByCov(covID);
						break;

					// The Canadian variant here matches NACVPNoPWIWithAddons exactly.
					case ABID.NACVPNoPWIWithAddonsCanadian:
						_answer = totals.GetNACVPNoPWIWithAddonsByCov(covID);
						break;

					case ABID.FACTORED_TOTAL:
						_answer = totals.GetFactoredTotalByCov(covID);
						break;

					case ABID.FACTOR:
						_answer = totals.GetFactorDeductionByCov(covID);
						break;

					case ABID.NET_CLAIM:
						_answer = totals.GetNetClaimByCov(covID);
						break;

					case ABID.NET_CLAIM_W_RECOVERABLE:
						_answer = totals.GetNetClaimWithRecoverableByCov(covID);
						break;

					case ABID.RECOVERABLE:
						_answer = totals.GetActualRecDeprecWithAddonsByCov(covID);
						break;

					case ABID.RCV_CLAIM:
						_answer = totals.GetNetClaimRCByCov(covID);
						break;

					case ABID.ACV_CLAIM:
						_answer = totals.GetNetClaimACVByCov(covID);
						break;
					#endregion

					#region Additional Amounts
					case ABID.ADDL_AMT:
						_answer = totals.GetAddlAmtByCov(covID);
						break;

					case ABID.ADDL_AMT_SUBTTL_NO_PWI_W_ADDONS:
						_answer = totals.GetAddlAmtSubtotalNoPWIWithAddonsByCov(covID);
						break;

					case ABID.ADDL_AMT_SUBTTL_NO_PWI_W_ADDONS_CAN_P_GST:
						// Unlike the two pairs above, these Canadian IDs call separate getters and
						// can differ from their non-Canadian counterparts.
						_answer = totals.GetAddlAmtSubtotalNoPWIWithAddonsCanadianByCov(covID);
						break;
					#endregion

					#region Total minus All Additional AIIs PWI
					case ABID.TMAAAII_PWI_W_ADDONS:
						_answer = totals.GetTMAAAIIPWIWithAddonsByCov(covID);
						break;

					case ABID.TMAAAII_PWI_W_ADDONS_CAN_P_GST:
						_answer = totals.GetTMAAAIIPWIWithAddonsCanadianByCov(covID);
						break;
					#endregion

					#region Taxes On Cont Improv AII PWI Net
					case ABID.TAOCII_PWI_NEG:
						_answer = totals.GetTAOCIIPWINegByCov(covID);
						break;
					#endregion

					#region Taxes On Cont Improv AII PWI
					case ABID.TAOCII_PWI:
						_answer = totals.GetTAOCIIPWIByCov(covID);
						break;
					case ABID.TAOCII_PWI_NO_TAX_ON_OP_NEG:
						// The NEG and non-NEG variants call different getters, so they are not
						// simple sign flips of one shared call here.
						_answer = totals.GetTAOCIIPWINegCanadianByCov(covID);
						break;
					case ABID.TAOCII_PWI_NO_TAX_ON_OP:
						_answer = totals.GetTAOCIIPWICanadianByCov(covID);
						break;
					#endregion

					#region Inspection
					case ABID.TOTAL_CONTRACTOR_COSTS:
						_answer = totals.GetTotalContractorCostsByCov(covID);
						break;

					case ABID.NET_CONTRACTOR_PAYMENT:
						_answer = totals.GetNetContractorPaymentByCov(covID);
						break;
					#endregion

					#region Labor
					case ABID.HOURS:
						_answer = totals.GetLaborHoursTotalByCov(covID);
						break;

					case ABID.UNADJUSTED_HOURS:
						_answer = totals.GetUnAdjLaborHoursTotalByCov(covID);
						break;

					case ABID.HO_HOURS:
						_answer = totals.GetHomeOwnerLaborHoursTotalByCov(covID);
						break;

					case ABID.LABOR_UNITS:
						_answer = totals.GetLaborUnitsTotalByCov(covID);
						break;
					#endregion

					#region Recoverable/Non-recoverable Depr
					case ABID.NON_REC_DEPREC:
						_answer = totals.GetNonRecoverableDeprecByCov(covID);
						break;

					case ABID.REC_DEPREC:
						_answer = totals.GetRecoverableDeprecByCov(covID);
						break;
					#endregion

					#region Cash Settlement Option
					case ABID.CASH_SETTLEMENT:
						// Cash settlement amounts live on a nested totals object rather than on
						// the report totals directly.
						_answer = totals.CashSettlementTotals.GetCashSettlementByCov(covID);
						break;

					case ABID.CashSettlementEBRCB:
						// The policy-type document text arrives through a callback, and _answer is
						// assigned only inside it, not on this line.
						_estData.GetPCADocAsync(_estData.Prm.PolicyType, ebrcb => {
							// The reference index is the coverage's 1-based position in
							// AllCoverageIDList. The third coverage gives "3"; a covID not in the
							// list gives IndexOf -1, so the index becomes "0".
							string covReferenceIndex = (AllCoverageIDList.IndexOf(covID) + 1).ToString();
							// Each generic placeholder is rewritten with the coverage index,
							// turning "[EBRCB_DEPR]" into "[COV_EBRCB_DEPR_3]" for the third
							// coverage. That gives every coverage's copy of the text its own set
							// of placeholders.
							ebrcb = ebrcb.Replace("[EBRCB_DEPR]", string.Format("[COV_EBRCB_DEPR_{0}]", covReferenceIndex));
							ebrcb = ebrcb.Replace("[EBRCB_NET_ACV_PAYMENT]", string.Format("[COV_EBRCB_NET_ACV_PAYMENT_{0}]", covReferenceIndex));
							ebrcb = ebrcb.Replace("[EBRCB_RCV]", string.Format("[COV_EBRCB_RCV_{0}]", covReferenceIndex));
							ebrcb = ebrcb.Replace("[EBRCB_RECOVERABLE_DEPR]", string.Format("[COV_EBRCB_RECOVERABLE_DEPR_{0}]", covReferenceIndex));
							// The callback overwrites the shared _answer, so its value is whatever
							// the callback last stored.
							_answer = ebrcb;
						});
						// The switch exits right after the request is made, and the method returns
						// OK whether or not the callback has already run.
						break;
					#endregion

					#region Totals
					case ABID.ITEM_TOTAL_W_OP_ON_TAX_TAX_PWI:
						// These PWI/no-PWI item and BSC totals include addons and the taxes
						// charged on those addons.
						_answer = totals.GetItemTotalWithAddonsOnTaxTaxesPwiByCov(covID);
						break;

					case ABID.ITEM_TOTAL_W_OP_ON_TAX_TAX_NO_PWI:
						_answer = totals.GetItemTotalWithAddonsOnTaxTaxesNoPwiByCov(covID);
						break;

					case ABID.BSC_PWI_W_OP_ON_TAX_TAX:
						_answer = totals.GetBscWithAddonsOnTaxTaxPwiByCov(covID);
						break;

					case ABID.BSC_NO_PWI_W_OP_ON_TAX_TAX:
						_answer = totals.GetBscWithAddonsOnTaxTaxNoPwiByCov(covID);
						break;
					#endregion

					#region Replacement Services
					case ABID.RCV_REPL_SERV_OWED:
						// The replacement services amount owed by the insured has its own getter,
						// separate from the RCV_REPL_SERV figure above.
						_answer = totals.GetRCVReplServOwedByInsuredByCov(covID);
						break;

					case ABID.RCV_W_ADDONS_NO_BSC_PWI:
						_answer = totals.GetRCVWithAddonsNoBscPwiByCov(covID);
						break;

					case ABID.RCV_W_ADDONS_NO_BSC_NO_PWI:
						_answer = totals.GetRCVWithAddonsNoBscNoPwiByCov(covID);
						break;
					#endregion

					#region Price List Fees
					case ABID.RCV_W_PL_FEES_AND_ADDONS_NO_PWI:
						// Price list fees are combined with addons and exclude PWI here, while
						// PL_FEE below returns the fees alone.
						_answer = totals.GetRCVWithAddonsAndPriceListFeesNoPWIByCov(covID);
						break;

					case ABID.PL_FEE:
						_answer = totals.GetPriceListFeesByCov(covID);
						break;
					#endregion

					#region ACV
					case ABID.ACV_W_ADDONS_NO_BSC_NO_PWI:
						_answer = totals.GetACVWithAddonsNoBscNoPwiByCov(covID);
						break;
					#endregion

					#region Advance Payments
					case ABID.ADV_PMTS_RESIDUAL_PWI:
						_answer = totals.GetAdvancePaymentsResidualPWIByCov(covID);
						break;

					case ABID.ADV_PMTS_RESIDUAL_PWI_ADJ:
						_answer = totals.GetAdvancePaymentsResidualPWIAdjByCov(covID);
						break;
					#endregion

					#region Coinsurance
					case ABID.COINSURANCE_PWI:
						_answer = totals.GetCoinsurancePWIByCov(covID);
						break;

					case ABID.COINSURANCE_PWI_ADJ:
						_answer = totals.GetCoinsurancePWIAdjByCov(covID);
						break;
					#endregion

					#region Amount Over Limits
					case ABID.AMOUNT_OVER_LIMITS_PWI:
						_answer = totals.GetAmountOverLimitsResidualPWIByCov(covID);
						break;

					case ABID.AMOUNT_OVER_LIMITS_PWI_ADJ:
						_answer = totals.GetAmountOverLimitsResidualPWIAdjByCov(covID);
						break;
					#endregion

					#region Deductible
					case ABID.DEDUCT_RESIDUAL_PWI:
						_answer = totals.GetDeductResidualPWIByCov(covID);
						break;

					case ABID.DEDUCT_RESIDUAL_PWI_ADJ:
						_answer = totals.GetDeductResidualPWIAdjByCov(covID);
						break;
					#endregion

					#region Salvage
					case ABID.SR_RESIDUAL_PWI_ADJ:
						_answer = totals.GetSRResidualPWIAdjByCov(covID);
						break;

					case ABID.SR_RESIDUAL_PWI:
						_answer = totals.GetSRResidualPWIByCov(covID);
						break;
					#endregion

					#region Net Claim
					case ABID.NET_CLAIM_W_RECOVERABLE_PWI:
						_answer = totals.GetNetClaimPWIByCov(covID);
						break;
					#endregion

					case ABID.SF_SUMMARY_REC_DEPR:
						// This recoverable depreciation figure comes from its own summary getter
						// rather than from the REC_DEPREC getter above.
						_answer = totals.GetSolveLioSummaryRecDeprByCov(covID);
						break;

					case ABID.ADDL_CHARGES_NON_ZERO_COUNT:
						// The answer is a count of additional charges taken from the permit and
						// fee list, not a currency amount from the totals.
						_answer = _projAmounts.PermitAndFeeList.CoverageAdditionalChargesCount(covID);
						break;

					case ABID.ADDL_CHARGES_AMT:
						_answer = totals.GetAdditionalChargesByCov(covID);
						break;

					case ABID.TOTAL_PWI_ADJUSTED:
						// The adjusted PWI total uses the actual PWI available for the coverage.
						_answer = totals.GetActualPWIAvailableByCov(covID);
						break;
					// Unrecognised question IDs leave _answer untouched so another handler can
					// answer them.
					default:
						return ABStatus.NotHandled;
				}

				// Every case that ends in break, including the zero-overage branch and the
				// asynchronous text case, reaches this OK.
				return ABStatus.OK;
			}
			// This is reached only on the filtered path, when the filter's question ID matched
			// none of its seven cases.
			return ABStatus.NotHandled;
		}
	}
}
