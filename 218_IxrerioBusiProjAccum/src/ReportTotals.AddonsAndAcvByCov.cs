/*
 * Exposes coverage-level and estimate-wide report amounts that the rest of ReportTotals has
 * already stored in BreakdownByIdDoubleVal fields, keyed by coverage ID or by tax number. Most
 * members read one breakdown with GetAmountByID or add up entries with GetTotal or
 * GetTotalByRightID. A few return one breakdown minus another, and some delegate to _rtManualAdj
 * instead of a field. Amounts that depend on a coverage's settlement basis go through
 * GetAmountBasedOnApplyToByCov: it finds the coverage in the estimate's coverage list, resolves
 * ACV or RCV through GetCoverageApplyTo, and reads the matching breakdown. None of these members
 * write to any breakdown.
 */
using System.Collections.Generic;
using Core.Data;
using Ixrerio.Data.ProjDoc;

using Core.Sys;
using Ixrerio.Data.PLDoc;
using Ixrerio.Data.ProjPLShared;
using SalesTaxDoc = Ixrerio.Data.ProjPLShared.SalesTaxDoc;
using Ixrerio.Busi.PL;
using Ixrerio.Busi.EstimateData;
using Ixrerio.Busi.Monetary;

namespace Ixrerio.Busi.ProjAccum
{
	public partial class ReportTotals
	{
		public double GetAddons2OnDeprecAmountByCov(int covID) => _addons2OnDeprecAmount.GetAmountByID(covID);

		public double GetAddons2PermitAndFeesBaseByCov(int covID) => _addons2PermitAndFeesBase.GetAmountByID(covID);

		public double GetAddons2PermitAndFeesAmountByCov(int covID) => _addons2PermitAndFeesAmount.GetAmountByID(covID);

		public double GetAddons2PriceListFeesAmountByCov(int covID) => _addons2PlFeesAmount.GetAmountByID(covID);

		/// <summary>
		/// Each operand is rounded with Round(2) before subtracting, and the difference is rounded
		/// again. Rounding each side first means the result matches the difference of the two
		/// figures as shown on a report, not the difference of the unrounded values.
		/// </summary>
		public double GetAddons2AdditionalChargesAmountByCov(int covID) => (_addons2PermitAndFeesAmount.GetAmountByID(covID).Round(2)
						- _addons2PlFeesAmount.GetAmountByID(covID).Round(2)).Round(2);

		public double GetAddons2PWIBaseByCov(int covID) => _addons2PWIBase.GetAmountByID(covID);

		public double GetAddons2PWIAmountByCov(int covID) => _addons2PWIAmount.GetAmountByID(covID);

		public double GetRCVWithPFAndAddonsByCov(int covID) => _rcvWithPFAndAddons.GetAmountByID(covID);

		/// <summary>
		/// Unlike its neighbours, this reads from _rtManualAdj rather than a breakdown field. It is
		/// virtual, so a derived report can supply its own figure.
		/// </summary>
		public virtual double GetRCVWithPFAndAddonsNoPwiByCov(int covID) => _rtManualAdj.GetRCVWithPFAndAddonsNoPwi(covID);

		public double GetACVNonRecWithPFAndAddonsByCov(int covID) => _acvNRWithPFAndAddons.GetAmountByID(covID);

		public double GetACVNonRecWithPFAndAddonsNoPwiByCov(int covID) => _acvNRWithPFAndAddonsNoPwi.GetAmountByID(covID);

		public double GetACVWithPFAndAddonsByCov(int covID) => _acvWithPFAndAddons.GetAmountByID(covID);

		public double GetACVWithPFAndAddonsNoPwiByCov(int covID) => _acvWithPFAndAddonsNoPwi.GetAmountByID(covID);

		public double GetACVWithAddonsByCov(int covID) => _acvWithAddons.GetAmountByID(covID);

		public double GetACVWithAddonsNoBSCByCov(int covID) => _acvWithAddonsNoBSC.GetAmountByID(covID);

		public double GetACVWithAddonsNoBscNoPwiByCov(int covID) => _acvWithAddonsNoBscNoPwi.GetAmountByID(covID);

		public double GetACVNoPWIWithAddonsByCov(int covID) => _acvNoPWIWithAddons.GetAmountByID(covID);

		public double GetACVNoTaxesNoAddonsByCov(int covID) => _acvNoTaxesNoAddons.GetAmountByID(covID);

		public double GetACVNoTaxesNoAddonsNoPwiByCov(int covID) => _acvNoTaxesNoAddonsNoPwi.GetAmountByID(covID);

		/// <summary>
		/// The flag is passed through to GetFactoredOrUnfactoredByCov and picks which variant of
		/// the same no-tax, no-addon, no-PWI ACV breakdown is returned.
		/// </summary>
		public double GetACVNoTaxesNoAddonsNoPwiFactoredOrUnfactoredByCov(int covID, bool factored) => GetFactoredOrUnfactoredByCov(_acvNoTaxesNoAddonsNoPwi, covID, factored);

		public double GetACVNoBSCByCov(int covID) => _acvNoBSC.GetAmountByID(covID);

		public double GetACVSubtotalByCov(int covID) => _acvSubtotal.GetAmountByID(covID);

		public double GetACVSubtotalNoPWIByCov(int covID) => _acvSubtotalNoPWI.GetAmountByID(covID);

		public double GetACVByCov(int covID) => _acv.GetAmountByID(covID);

		public double GetACVNoPWIByCov(int covID) => _acvNoPWI.GetAmountByID(covID);

		/// <summary>
		/// Chooses between an ACV and an RC breakdown for one coverage. If the coverage ID is not
		/// in the estimate's coverage list, or the lookup yields null, it returns 0.0. The shown
		/// GetCoverageApplyTo(CoverageDoc) returns only ACV or RCV, so one of the two cases is
		/// always taken once the coverage is found.
		/// </summary>
		internal double GetAmountBasedOnApplyToByCov(int covID, [NotNull] BreakdownByIdDoubleVal acvBD, [NotNull] BreakdownByIdDoubleVal rcBD)
		{
			// A missing coverage gives 0.0 here, while GetCoverageApplyTo(int) treats a missing
			// coverage as RCV. Callers that mix the two can see a nonzero RCV amount alongside a
			// zero selected amount.
			if (_projAmts.EstData.Adm.CoverageLossInfo.Coverages.GetByID(covID, out CoverageDoc covDoc) && covDoc != null)
			{
				var applyTo = GetCoverageApplyTo(covDoc);
				switch (applyTo)
				{
					case CovApplyTo.ACV:
						return acvBD.GetAmountByID(covID);
					case CovApplyTo.RCV:
						return rcBD.GetAmountByID(covID);
				}
			}

			return 0.0;
		}

		/// <summary>
		/// Same selection as the two-breakdown overload, except the manual adjustment for the
		/// chosen basis is added to the base amount. For example, an ACV coverage with 500 in acvBD
		/// and -50 in manACVBD returns 450, and rcBD and manRCBD are not read.
		/// </summary>
		internal double GetAmountBasedOnApplyToByCov(int covID, [NotNull] BreakdownByIdDoubleVal acvBD, [NotNull] BreakdownByIdDoubleVal manACVBD, [NotNull] BreakdownByIdDoubleVal rcBD, [NotNull] BreakdownByIdDoubleVal manRCBD)
		{
			if (_projAmts.EstData.Adm.CoverageLossInfo.Coverages.GetByID(covID, out CoverageDoc covDoc) && covDoc != null)
			{
				var applyTo = GetCoverageApplyTo(covDoc);
				switch (applyTo)
				{
					case CovApplyTo.ACV:
						return acvBD.GetAmountByID(covID) + manACVBD.GetAmountByID(covID);
					case CovApplyTo.RCV:
						return rcBD.GetAmountByID(covID) + manRCBD.GetAmountByID(covID);
				}
			}

			return 0.0;
		}

		/// <summary>
		/// Falls back to RCV when the coverage ID cannot be resolved, so callers always get a
		/// definite basis.
		/// </summary>
		public CovApplyTo GetCoverageApplyTo(int covID)
		{
			if (_projAmts.EstData.Adm.CoverageLossInfo.Coverages.GetByID(covID, out CoverageDoc covDoc) && covDoc != null)
			{
				return GetCoverageApplyTo(covDoc);
			}

			return CovApplyTo.RCV;
		}

		/// <summary>
		/// Returns the coverage's own ACV or RCV setting unchanged. Any other setting is resolved
		/// per coverage by comparing an ACV-side amount against an RC-side amount, so the answer
		/// depends on totals already stored in the breakdowns.
		/// </summary>
		public CovApplyTo GetCoverageApplyTo([NotNull] CoverageDoc covDoc)
		{
			var applyTo = covDoc.GetApplyTo();
			switch (applyTo)
			{
				case CovApplyTo.ACV:
				case CovApplyTo.RCV:
					return applyTo;
				default:
					var covID = covDoc.ID;
					double ac, rc;
					// When _isSF is set, the comparison uses _nacvpNoPWIWithAddons against the
					// TAOCII PWI amount, taking the Canadian breakdown when _isCanada is set.
					// Otherwise it uses net claim ACV against _netClaimRCSOL.
					if (_isSF)
					{
						ac = _nacvpNoPWIWithAddons.GetAmountByID(covID);
						rc = _isCanada 
							? _taociiPWICanadian.GetAmountByID(covID)
							: _taociiPWI.GetAmountByID(covID);
					}
					else
					{
						ac = _netClaimACV.GetAmountByID(covID);
						rc = _netClaimRCSOL.GetAmountByID(covID);
					}

					// A tie or a smaller ACV amount picks RCV, and ACV wins only when
					// CompareDoubles ranks it higher. For example, ac = 1000 and rc = 1200 gives
					// RCV, and ac = 1200 and rc = 1000 gives ACV.
					if (SysMath.CompareDoubles(ac, rc) <= 0)
					{
						return CovApplyTo.RCV;
					}

					return CovApplyTo.ACV;
			}
		}

		/// <summary>
		/// The coinsurance accessors that go through GetAmountBasedOnApplyToByCov return 0 for an
		/// unknown coverage. The plain ACV and RC accessors below read their breakdown directly,
		/// whatever the coverage's basis.
		/// </summary>
		public double GetCoinsuranceByCov(int covID) =>
				GetAmountBasedOnApplyToByCov(covID, _coinsACV, _coinsRC);

		public double GetCoinsuranceAdjustedByCov(int covID) =>
				GetAmountBasedOnApplyToByCov(covID, _coinsACVAdj, _coinsRCAdj);

		public double GetCoinsuranceACVByCov(int covID) => _coinsACV.GetAmountByID(covID);

		public double GetCoinsuranceRCByCov(int covID) => _coinsRC.GetAmountByID(covID);

		public double GetCoinsurancePWIByCov(int covID) =>
				GetAmountBasedOnApplyToByCov(covID, _coinsACVPWI, _coinsRCPWI);

		public double GetCoinsuranceACVAdjustedByCov(int covID) => _coinsACVAdj.GetAmountByID(covID);

		public double GetCoinsuranceRCAdjustedByCov(int covID) => _coinsRCAdj.GetAmountByID(covID);

		public double GetCoinsurancePWIAdjByCov(int covID) =>
				GetAmountBasedOnApplyToByCov(covID, _coinsACVAdjPWI, _coinsRCAdjPWI);

		/// <summary>
		/// Reads the ACV over-limits figure from _rtManualAdj, not from the _amtOverLimitsACV
		/// breakdown used further down.
		/// </summary>
		public double GetAmountOverLimitsACVByCov(int covID) => _rtManualAdj.GetAmtOverLimitsACV(covID);

		public double GetAmountOverLimitsACVAdjByCov(int covID) => _amtOverLimitsACVAdj.GetAmountByID(covID);

		/// <summary>
		/// This uses GetCoverageApplyTo(int), so an unknown coverage is treated as RCV and gets the
		/// full RC figure from _rtManualAdj instead of 0. Every other basis returns the ACV figure.
		/// </summary>
		public double GetAmountOverLimitsFullByCov(int covID) =>
				GetCoverageApplyTo(covID) != CovApplyTo.RCV
					? GetAmountOverLimitsACVByCov(covID)
					: GetAmountOverLimitsFullRCByCov(covID);

		public double GetAmountOverLimitsFullRCByCov(int covID) => _rtManualAdj.GetAmtOverLimitsRC(covID);

		public double GetAmountOverLimitsRCByCov(int covID) => _amtOverLimitsRC.GetAmountByID(covID);

		public double GetAmountOverLimitsRCAdjByCov(int covID) => _amtOverLimitsRCAdj.GetAmountByID(covID);

		/// <summary>
		/// On the ACV side, the manual over-limits breakdown held by _rtManualAdj is added to
		/// _amtOverLimitsACV. On the RC side, the manual term is a new BreakdownByIdDoubleVal
		/// constructed on every call, not a stored breakdown.
		/// </summary>
		public double GetAmountOverLimitsByCov(int covID) =>
				GetAmountBasedOnApplyToByCov(covID, _amtOverLimitsACV, _rtManualAdj.AmtOverLimitsACV, _amtOverLimitsRC, new BreakdownByIdDoubleVal());

		public double GetAmountOverLimitsAdjByCov(int covID) =>
				GetAmountBasedOnApplyToByCov(covID, _amtOverLimitsACVAdj, _amtOverLimitsRCAdj);

		public double GetAmountOverLimitsResidualByCov(int covID) => _amtOverLimitsRes.GetAmountByID(covID);

		public double GetAmountOverLimitsResidualPWIByCov(int covID) =>
				GetAmountBasedOnApplyToByCov(covID, _amtOverLimitsResACVPWI, _amtOverLimitsResRCPWI);

		public double GetAmountOverLimitsResidualAdjByCov(int covID) => _amtOverLimitsResAdj.GetAmountByID(covID);

		public double GetAmountOverLimitsResidualPWIAdjByCov(int covID) =>
				GetAmountBasedOnApplyToByCov(covID, _amtOverLimitsResACVPWIAdj, _amtOverLimitsResRCPWIAdj);

		public double GetAmountOverLimitsRCDifferenceByCov(int covID) => _amtOverLimitsRCDiff.GetAmountByID(covID);

		/// <summary>
		/// The deductible comes from _rtManualAdj's adjusted value, not from a breakdown field, so
		/// manual adjustments are reflected here but not in the ACV and RC adjusted accessors
		/// below.
		/// </summary>
		public double GetDeductByCov(int covID) => _rtManualAdj.GetDeductAdjusted(covID);

		public double GetDeductACVAdjustedByCov(int covID) => _deductAdjACV.GetAmountByID(covID);

		public double GetDeductRCAdjustedByCov(int covID) => _deductAdjRC.GetAmountByID(covID);

		/// <summary>
		/// The ACV and RC adjusted deductibles are kept in separate breakdowns, and the coverage's
		/// resolved basis picks one. Residual, salvage-retained and net-claim amounts follow the
		/// same pattern further down.
		/// </summary>
		public double GetDeductAdjustedByCov(int covID) =>
				GetAmountBasedOnApplyToByCov(covID, _deductAdjACV, _deductAdjRC);

		public double GetDeductResidualByCov(int covID) => _deductResidual.GetAmountByID(covID);

		public double GetDeductResidualPWIAdjByCov(int covID) =>
				GetAmountBasedOnApplyToByCov(covID, _deductResidualACVPWIAdj, _deductResidualRCPWIAdj);

		public double GetDeductFullResidualByCov(int covID) => _deductFullResidual.GetAmountByID(covID);

		public double GetDeductResidualPWIByCov(int covID) =>
				GetAmountBasedOnApplyToByCov(covID, _deductResidualACVPWI, _deductResidualRCPWI);

		public double GetDeductAbsorbedByCov(int covID) => _deductAbsorbed.GetAmountByID(covID);

		public double GetSRResidualByCov(int covID) => _srResidual.GetAmountByID(covID);

		public double GetSRResidualPWIAdjByCov(int covID) =>
				GetAmountBasedOnApplyToByCov(covID, _srResidualACVPWIAdj, _srResidualRCPWIAdj);

		public double GetSRFullResidualByCov(int covID) => _srFullResidual.GetAmountByID(covID);

		public double GetSRResidualPWIByCov(int covID) =>
				GetAmountBasedOnApplyToByCov(covID, _srResidualACVPWI, _srResidualRCPWI);

		public double GetSalvageInsuredByCov(int covID) => _salvageInsured.GetAmountByID(covID);

		public double GetSalvageSalvorByCov(int covID) => _salvageSalvor.GetAmountByID(covID);

		public double GetSalvRetACVAdjustedByCov(int covID) => _srAdjACV.GetAmountByID(covID);

		public double GetSalvRetRCAdjustedByCov(int covID) => _srAdjRC.GetAmountByID(covID);

		public double GetSalvRetAdjustedByCov(int covID) => GetAmountBasedOnApplyToByCov(covID, _srAdjACV, _srAdjRC);

		public double GetPWITotalWithRecDeprTotalByCov(int covID) => _pwiTotalWithRecDeprTotal.GetAmountByID(covID);

		public double GetACVTNoSalvByCov(int covID) => _acvtNoSalv.GetAmountByID(covID);

		public double GetACVSettlementByCov(int covID) => _acvSettlement.GetAmountByID(covID);

		public double GetACVTSettlementByCov(int covID) => _acvtSettlement.GetAmountByID(covID);

		public double GetACVNoPWIWithAddonsNoDedNoSRByCov(int covID) => _acvNoPWIWithAddonsNoDedNoSR.GetAmountByID(covID);

		public double GetACVTNoPWIWithAddonsByCov(int covID) => _acvtNoPWIWithAddons.GetAmountByID(covID);

		public double GetNACVPNoPWIWithAddonsByCov(int covID) => _nacvpNoPWIWithAddons.GetAmountByID(covID);

		public double GetFactoredTotalByCov(int covID) => _factoredTotal.GetAmountByID(covID);

		public double GetFactorDeductionByCov(int covID) => _factorDeduction.GetAmountByID(covID);

		public double GetNetClaimACVByCov(int covID) => _netClaimACV.GetAmountByID(covID);

		/// <summary>
		/// The coverage list is marked CanBeNull. The sum over the listed IDs is left entirely to
		/// _netClaimACV.GetTotal.
		/// </summary>
		public double GetNetClaimACV([CanBeNull] IEnumerable<int> covIDs) => _netClaimACV.GetTotal(covIDs);

		public double GetNetClaimRCByCov(int covID) => _netClaimRC.GetAmountByID(covID);

		public double GetNetClaimByCov(int covID) =>
				GetAmountBasedOnApplyToByCov(covID, _netClaimACV, _netClaimRC);

		public double GetNetClaimWithRecoverableByCov(int covID) => _netClaimWithRecoverable.GetAmountByID(covID);

		public double GetNetClaimWithRecoverable([CanBeNull] IEnumerable<int> covIDs) => _netClaimWithRecoverable.GetTotal(covIDs);

		/// <summary>
		/// Despite its name, this reads _netClaimWithRecoverableAndPWI, the net claim with
		/// recoverable amounts and PWI included.
		/// </summary>
		public double GetNetClaimPWIByCov(int covID) => _netClaimWithRecoverableAndPWI.GetAmountByID(covID);

		public double GetActualPWIAvailableByCov(int covID) => _actualPWIAvailable.GetAmountByID(covID);

		public double GetAddlAmtByCov(int covID) => _addlAmt.GetAmountByID(covID);

		public double GetAddlAmtSubtotalNoPWIWithAddonsByCov(int covID) =>
				_addlAmtSubtotalNoPWIWithAddons.GetAmountByID(covID);

		public double GetAddlAmtSubtotalNoPWIWithAddonsCanadianByCov(int covID) =>
				_addlAmtSubtotalNoPWIWithAddonsCanadian.GetAmountByID(covID);

		public double GetTMAAAIIPWIWithAddonsByCov(int covID) => _tmaaaiiPWIWithAddons.GetAmountByID(covID);

		public double GetTMAAAIIPWIWithAddonsCanadianByCov(int covID) => _tmaaaiiPWIWithAddonsCanadian.GetAmountByID(covID);

		public double GetTAOCIIPWINegByCov(int covID) => _taociiPWINeg.GetAmountByID(covID);

		public double GetTAOCIIPWINegCanadianByCov(int covID) => _taociiPWINegCanadian.GetAmountByID(covID);

		public double GetTAOCIIPWIByCov(int covID) => _taociiPWI.GetAmountByID(covID);

		public double GetTAOCIIPWICanadianByCov(int covID) => _taociiPWICanadian.GetAmountByID(covID);

		public double GetTotalContractorCostsByCov(int covID) => _totalContractorCosts.GetAmountByID(covID);

		public double GetNetContractorPaymentByCov(int covID) => _netContractorPayment.GetAmountByID(covID);

		public double GetLaborHoursTotalByCov(int covID) => _laborHoursTotal.GetAmountByID(covID);

		public double GetLaborHoursTotalPwiByCov(int covID) => _laborHoursTotalPwi.GetAmountByID(covID);

		/// <summary>
		/// The no-PWI figure is not stored; it is the total minus the PWI share. For example, 40
		/// total hours with 6 PWI hours gives 34. The unadjusted, unit and home-owner variants
		/// below are derived the same way.
		/// </summary>
		public double GetLaborHoursTotalNoPwiByCov(int covID) => _laborHoursTotal.GetAmountByID(covID) - _laborHoursTotalPwi.GetAmountByID(covID);

		public double GetUnAdjLaborHoursTotalByCov(int covID) => _unadjLaborHoursTotal.GetAmountByID(covID);

		public double GetUnAdjLaborHoursTotalPwiByCov(int covID) => _unadjLaborHoursTotalPwi.GetAmountByID(covID);

		public double GetUnAdjLaborHoursTotalNoPwiByCov(int covID) => _unadjLaborHoursTotal.GetAmountByID(covID) - _unadjLaborHoursTotalPwi.GetAmountByID(covID);

		public double GetLaborUnitsTotalByCov(int covID) => _laborUnitsTotal.GetAmountByID(covID);

		public double GetLaborUnitsTotalPwiByCov(int covID) => _laborUnitsTotalPwi.GetAmountByID(covID);

		public double GetLaborUnitsTotalNoPwiByCov(int covID) => _laborUnitsTotal.GetAmountByID(covID) - _laborUnitsTotalPwi.GetAmountByID(covID);

		public double GetHomeOwnerLaborHoursTotalByCov(int covID) => _hmOwLaborHoursTotal.GetAmountByID(covID);

		public double GetHomeOwnerLaborHoursTotalPwiByCov(int covID) => _hmOwLaborHoursTotalPwi.GetAmountByID(covID);

		public double GetHomeOwnerLaborHoursTotalNoPwiByCov(int covID) => _hmOwLaborHoursTotal.GetAmountByID(covID) - _hmOwLaborHoursTotalPwi.GetAmountByID(covID);

		/// <summary>
		/// These properties are estimate-wide: GetTotal is called with no coverage list, unlike the
		/// per-coverage accessors above.
		/// </summary>
		public double ItemTotal => _itemTotal.GetTotal();

		public double LaborMinimumsTotal => _labMins.GetTotal();

		public double ItemTotalPWI => _itemTotalPWI.GetTotal();

		public double ItemTotalNoPWI => _itemTotalNoPWI.GetTotal();

		public double ItemTotalWithAddonsOnTaxTaxesPwi => _itemTotalWithAddonsOnTaxTaxesPwi.GetTotal();

		public double ItemTotalWithAddonsOnTaxTaxesNoPwi => _itemTotalWithAddonsOnTaxTaxesNoPwi.GetTotal();

		public double ItemTotalReplServ => _itemTotalReplServ.GetTotal();

		public double ItemTotalWithAddons => _itemTotalWithAddons.GetTotal();

		public double ItemTotalWithPermitsAndFees => _itemTotalWithPermitFees.GetTotal();

		public double ItemTotalNoPwiWithPermitsAndFees => _itemTotalNoPwiWithPermitFees.GetTotal();

		public double NonContSuppliedTotalWithTax => _nonContSuppliedTotalWithTax.GetTotal();

		public double BSCTotal => _bsc.GetTotal();

		public double BSCPWITotal => _bscPWI.GetTotal();

		/// <summary>
		/// Only the full and PWI amounts are stored, so the no-PWI amount is the full total minus
		/// BscWithAddonsOnTaxTaxPwiTotal.
		/// </summary>
		public double BscWithAddonsOnTaxTaxNoPwiTotal => _bscWithAddonsOnTaxTax.GetTotal() - BscWithAddonsOnTaxTaxPwiTotal;

		public double BscWithAddonsOnTaxTaxPwiTotal => _bscWithAddonsOnTaxTaxPwi.GetTotal();

		public double BSCNoPWITotal => _bsc.GetTotal() - _bscPWI.GetTotal();

		/// <summary>
		/// The subtraction is done separately on factored figures here and on unfactored figures in
		/// the next property, so each difference stays within one variant.
		/// </summary>
		public double BSCNoPWIFactoredTotal => GetFactoredOrUnfactoredTotal(_bsc, true) - GetFactoredOrUnfactoredTotal(_bscPWI, true);

		public double BSCNoPWIUnfactoredTotal => GetFactoredOrUnfactoredTotal(_bsc, false) - GetFactoredOrUnfactoredTotal(_bscPWI, false);

		public double BSCWithAddonsAndTaxTotal => _bscWithAddonsAndTax.GetTotal();

		public double SubtotalTotal => _subtotal.GetTotal();

		public double SubtotalPWITotal => _subtotalPWI.GetTotal();

		public double SubtotalNoPWITotal => _subtotalNoPWI.GetTotal();

		public double SubtotalWithAddonsTotal => _subtotalWithAddons.GetTotal();

		public double SubtotalWithAddonsOnTaxTaxesTotal => _subtotalWithAddonsOnTaxTaxes.GetTotal();

		public double SubtotalWithAddonsOnTaxTaxesNoPWITotal => _subtotalWithAddonsOnTaxTaxesNoPWI.GetTotal();

		public double SubtotalWithAddonsOnTaxTaxesPWITotal => _subtotalWithAddonsOnTaxTaxesPWI.GetTotal();

		/// <summary>
		/// The sales-tax accessors sum entries whose right-hand ID equals the given tax number,
		/// which gives one tax's amount across the entries stored in that breakdown.
		/// </summary>
		public double GetSalesTaxLineItemAmountTotalByTax(int taxNum) => _salesTaxLineItemAmount.GetTotalByRightID(taxNum);

		/// <summary>
		/// Walks the estimate's sales taxes with GetFirst and GetNext and adds the Rate of each
		/// material-only tax. With no taxes it returns 0.0. For example, material-only rates of 6
		/// and 1.5 plus a general rate of 2 give 7.5.
		/// </summary>
		public double GetMatTaxPercentTotal()
		{
			var taxes = _projAmts.EstData.SalesTaxes;
			var amt = 0.0;
			SalesTaxDoc tax;
			if (taxes.GetFirst(out tax) && tax != null)
			{
				// The loop ends as soon as GetNext reports no further tax or hands back null, so a
				// null entry stops the walk instead of being skipped.
				do
				{
					// Taxes that are not material-only are skipped and contribute nothing to the
					// sum.
					if (tax.IsMaterialOnlyTax())
					{
						amt += tax.Rate;
					}
				} while (taxes.GetNext(ref tax) && tax != null);
			}

			return amt;
		}

		public double GetSalesTaxItemReplServAmountTotalByTax(int taxNum) => _salesTaxItemReplServAmount.GetTotalByRightID(taxNum);

		public double GetSalesTaxSubtotalAmountTotalByTax(int taxNum) => _salesTaxSubtotalAmount.GetTotalByRightID(taxNum);

		public double GetSalesTaxSubtotalPWIAmountTotalByTax(int taxNum) => _salesTaxSubtotalPWIAmount.GetTotalByRightID(taxNum);

		/// <summary>
		/// Reads the per-tax subtotal breakdown that leaves out both PWI and permits-and-fees,
		/// summed for the given tax number.
		/// </summary>
		public double GetSalesTaxSubtotalNoPwiNoPfAmountTotalByTax(int taxNum) => _salesTaxSubtotalNoPwiNoPfAmount.GetTotalByRightID(taxNum);

		public double GetSalesTaxAmountTotalByTax(int taxNum) => _salesTaxAmount.GetTotalByRightID(taxNum);

		public double GetSalesTaxNoPwiAmountTotalByTax(int taxNum) => _salesTaxNoPwiAmount.GetTotalByRightID(taxNum);

		public double GetSalesTaxPWIAmountTotalByTax(int taxNum) => _salesTaxPWIAmount.GetTotalByRightID(taxNum);

		/// <summary>
		/// Per-tax sum from the breakdown that leaves out PWI and additional charges, looked up by
		/// tax number like the other sales-tax accessors.
		/// </summary>
		public double GetSalesTaxAmountNoPwiNoAddlChargesTotalByTax(int taxNum) => _salesTaxAmountNoPwiNoAddlCharges.GetTotalByRightID(taxNum);
	}
}
