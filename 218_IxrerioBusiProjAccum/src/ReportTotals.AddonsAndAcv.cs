/*
 * Computes per-coverage report totals: second-tier addon bases and amounts, first-tier addon
 * figures by category, actual-cash-value variants, salvage, and advance payments. Each result goes
 * into a by-ID field shared across the class. Every method loops over the keys of _covs and reuses
 * one ActBDCalcSumValues filter narrowed to the current coverage. Before each sum, the filter's
 * value type, price type and paid-if-incurred setting are changed. CalculateACV reads addon, RCV
 * and depreciation fields filled by other calculations, including CalculateAddons2, so those must
 * be set for each coverage before it runs.
 */
using System;
using System.Linq;

using Sketch.Interface;

using Core.Sys;
using Core.Data;

using Ixrerio.Busi.EstimateData;
using Ixrerio.Busi.Transfer;

using Ixrerio.Interface.ITables;
using Core.Interface.ITables;

using Ixrerio.Data;
using Ixrerio.Data.Res;
using Ixrerio.Data.Contact;
using Ixrerio.Data.ProjDoc;
using Ixrerio.Data.ClaimDoc;
using Ixrerio.Data.ProjPLShared;

using Ixrerio.Busi.PL;
using Ixrerio.Busi.Monetary;

namespace Ixrerio.Busi.ProjAccum {
	/// <summary>
	/// This class is where all the report calculations take place. Loads of data members.
	/// </summary>
	public partial class ReportTotals {
		/// <summary>
		/// For each coverage, computes second-tier addon bases (epType ProfitBase) and amounts
		/// (epType Profit). With CumulativeOP set, each base is the matching first-tier base plus
		/// first-tier amount, so tier two stacks on top of tier one. Without it, bases are summed
		/// from the breakdowns. Amounts are summed from the breakdowns in both cases, so they do
		/// not depend on the flag.
		/// </summary>
		private void CalculateAddons2([NotNull] ActivityBreakdown totals, [NotNull] ProjAmounts projAmounts, [NotNull] EstData estData) {
			// Cumulative OP
			bool readFromCumuOp = estData.Prm.CumulativeOP;
			// One filter object is shared by every sum in the loop, so each result depends on the
			// vType, epType and piiType left by earlier steps. A step that forgets to reset a
			// field inherits the previous step's filter.
			var cValues = new ActBDCalcSumValues { CoveragesAndSublimits = new CoverageAndSublimitCollection(1) };		// Reused for optimization
			ActivityBreakdown permitsFeesBd = projAmounts.PermitsAndFees;
			var count = this._covs.Count;
			for (int index = 0; index < count; index++) {
				var covID = this._covs.Keys[index];
				// Narrows the filter to the single current coverage, so every CalculateSum below
				// yields that coverage's share only.
				cValues.CoveragesAndSublimits.ClearThenAdd(covID);
				cValues.vType = ValueType.RCV;

				// Calculate RCVProjecct with p&f base
				cValues.epType = ExtPriceType.ProfitBase;
				cValues.piiType = PaidIfIncurredBreakdown.Type.All;
				if (readFromCumuOp) {
					// Cumulative example: a first-tier base of 1000 and a first-tier amount of 100
					// give a second-tier base of 1100 for this coverage.
					this._addons2WithPermitAndFeesBase.Set(covID, this._addons1WithPermitAndFeesBase.GetAmountByID(covID) + this._addons1WithPermitAndFeesAmount.GetAmountByID(covID));
				} else {
					this._addons2WithPermitAndFeesBase.Set(covID, totals.CalculateSum(cValues));
				}
				this._addons2WithPermitAndFeesBase.RoundingPlacesForTotals = 2;

				if (readFromCumuOp) {
					this._addons2PermitAndFeesBase.Set(covID, this._addons1PermitAndFeesBase.GetAmountByID(covID) + this._addons1PermitAndFeesAmount.GetAmountByID(covID));
				} else {
					this._addons2PermitAndFeesBase.Set(covID, SysMath.Round(permitsFeesBd.CalculateSum(cValues), 2));
				}


				// Calculate RCVProject with p&f base , PWI not included
				if (readFromCumuOp) {
					this._addons2WithPermitAndFeesNoPwiBase.Set(covID, this._addons1WithPermitAndFeesNoPwiBase.GetAmountByID(covID) + this._addons1WithPermitAndFeesNoPwiAmount.GetAmountByID(covID));
				} else {
					// piiType is changed only inside the non-cumulative branches; later branches
					// that need All set it back explicitly.
					cValues.piiType = PaidIfIncurredBreakdown.Type.No;
					this._addons2WithPermitAndFeesNoPwiBase.Set(covID, totals.CalculateSum(cValues));
				}
				this._addons2WithPermitAndFeesNoPwiBase.RoundingPlacesForTotals = 2;

				if (readFromCumuOp) {
					this._addons2PWIBase.Set(covID, this._addons1PWIBase.GetAmountByID(covID) + this._addons1PWIAmount.GetAmountByID(covID));
				} else {
					cValues.piiType = PaidIfIncurredBreakdown.Type.Yes;
					this._addons2PWIBase.Set(covID, SysMath.Round(totals.CalculateSum(cValues), 2));
				}

				if (readFromCumuOp) {
					this._addons2BSCBase.Set(covID, this._addons1BSCBase.GetAmountByID(covID) + this._addons1BSCAmount.GetAmountByID(covID));
				} else {
					// Resets piiType to All because the preceding non-cumulative branch left it at
					// Yes.
					cValues.piiType = PaidIfIncurredBreakdown.Type.All;
					this._addons2BSCBase.Set(covID, SysMath.Round(projAmounts.BSC.CalculateSum(cValues), 2));
				}

				if (readFromCumuOp) {
					this._addons2Base.Set(covID, this._addons1Base.GetAmountByID(covID) + this._addons1Amount.GetAmountByID(covID));
				} else {
					// Base without permits and fees is the rounded with-P&F base minus the P&F
					// base. For example, 1234.567 rounds to 1234.57, and minus 200.00 gives
					// 1034.57. Both fields must already be set for this coverage in this
					// iteration.
					this._addons2Base.Set(covID, SysMath.Round(this._addons2WithPermitAndFeesBase.GetAmountByID(covID), 2) - this._addons2PermitAndFeesBase.GetAmountByID(covID));
				}

				// Calculate Deprec Project
				if (readFromCumuOp) {
					this._addons2NoPWIWithDeprecBase.Set(covID, this._addons1NoPWIWithDeprecBase.GetAmountByID(covID) + this._addons1NoPWIWithDeprecAmount.GetAmountByID(covID));
				} else {
					cValues.piiType = PaidIfIncurredBreakdown.Type.No;
					// Switching vType to Deprec here makes the later branches and the amount
					// section reset it, otherwise they would sum depreciation instead of RCV.
					cValues.vType = ValueType.Deprec;
					var deprecPayn = totals.CalculateSum(cValues);
					// Depreciation base is with-P&F base minus P&F base minus PWI base minus the
					// non-PWI Deprec sum. For example, 1000 - 100 - 50 - 80 gives 770.
					this._addons2NoPWIWithDeprecBase.Set(covID, SysMath.Round(this._addons2WithPermitAndFeesBase.GetAmountByID(covID) - this._addons2PermitAndFeesBase.GetAmountByID(covID) - this._addons2PWIBase.GetAmountByID(covID) - deprecPayn, 2));
				}

				if (readFromCumuOp) {
					this._addons2RecoverableBase.Set(covID, this._addons1RecoverableBase.GetAmountByID(covID) + this._addons1RecoverableAmount.GetAmountByID(covID));
				} else {
					cValues.piiType = PaidIfIncurredBreakdown.Type.All;
					cValues.vType = ValueType.RecoverableDeprec;
					this._addons2RecoverableBase.Set(covID, SysMath.Round(totals.CalculateSum(cValues), 2));
				}

				if (readFromCumuOp) {
					this._addons2NonRecoverableBase.Set(covID, this._addons1NonRecoverableBase.GetAmountByID(covID) + this._addons1NonRecoverableAmount.GetAmountByID(covID));
				} else {
					cValues.piiType = PaidIfIncurredBreakdown.Type.All;
					cValues.vType = ValueType.NonRecoverableDeprec;
					this._addons2NonRecoverableBase.Set(covID, SysMath.Round(totals.CalculateSum(cValues), 2));
				}
				
				// Calculate RCV Project
				if (readFromCumuOp) {
					this._addons2WithNonRecoverableDeprecBase.Set(covID, this._addons1WithNonRecoverableDeprecBase.GetAmountByID(covID) + this._addons1WithNonRecoverableDeprecAmount.GetAmountByID(covID));
				} else {
					// Depends on _addons2Base and _addons2NonRecoverableBase set earlier in this
					// same iteration, so these steps cannot be reordered ahead of them.
					this._addons2WithNonRecoverableDeprecBase.Set(covID, this._addons2Base.GetAmountByID(covID) - this._addons2NonRecoverableBase.GetAmountByID(covID));
				}

				if (readFromCumuOp) {
					this._addons2NoPWIWithNonRecoverableDeprecBase.Set(covID, this._addons1NoPWIWithNonRecoverableDeprecBase.GetAmountByID(covID) + this._addons1NoPWIWithNonRecoverableDeprecAmount.GetAmountByID(covID));
				} else {
					this._addons2NoPWIWithNonRecoverableDeprecBase.Set(covID, this._addons2WithNonRecoverableDeprecBase.GetAmountByID(covID) - this._addons2PWIBase.GetAmountByID(covID));
				}

				if (readFromCumuOp) {
					this._addons2OnDeprecBase.Set(covID, this._addons1OnDeprecBase.GetAmountByID(covID) + this._addons1OnDeprecAmount.GetAmountByID(covID));
				} else {
					// Total depreciation base is recoverable plus non-recoverable. The next step
					// subtracts it from the with-P&F base.
					this._addons2OnDeprecBase.Set(covID, this._addons2RecoverableBase.GetAmountByID(covID) + this._addons2NonRecoverableBase.GetAmountByID(covID));
				}

				if (readFromCumuOp) {
					this._addons2WithDeprecBase.Set(covID, this._addons1WithDeprecBase.GetAmountByID(covID) + this._addons1WithDeprecAmount.GetAmountByID(covID));
				} else {
					// For example, a with-P&F base of 1000.004 rounds to 1000.00, minus 120 on
					// depreciation and 100 for P&F gives 780.00.
					this._addons2WithDeprecBase.Set(covID, SysMath.Round(this._addons2WithPermitAndFeesBase.GetAmountByID(covID), 2) - this._addons2OnDeprecBase.GetAmountByID(covID) - this._addons2PermitAndFeesBase.GetAmountByID(covID));
				}



				// RCVProject with p&f amt
				cValues.vType = ValueType.RCV;
				// Amount section: all three filter fields are reset because, in the non-cumulative
				// path, vType was left at NonRecoverableDeprec and piiType at All.
				cValues.epType = ExtPriceType.Profit;
				cValues.piiType = PaidIfIncurredBreakdown.Type.All;
				this._addons2WithPermitAndFeesAmount.Set(covID, totals.CalculateSum(cValues));
				// Must follow the with-P&F amount line above, since CalculateAddonsOnPermit reads
				// that amount for this coverage to reconcile the P&F share.
				this._addons2PermitAndFeesAmount.Set(covID, CalculateAddonsOnPermit(this._addons2WithPermitAndFeesAmount, permitsFeesBd, cValues, covID));
				this._addons2PlFeesAmount.Set(covID, SysMath.Round(projAmounts.PriceListFees.CalculateSum(cValues), 2));

				// Permits and Fees exclusive do that reports can use the exclusive addon amounts
				// (But only the exclusive ones!)
				// RCVProject with p&f, no pwi  
				cValues.piiType = PaidIfIncurredBreakdown.Type.No;
				// Non-PWI amount is the rounded non-PWI total minus the reconciled P&F amount
				// computed above.
				this._addons2NoPWIAmount.Set(covID, SysMath.Round(totals.CalculateSum(cValues), 2) - this._addons2PermitAndFeesAmount.GetAmountByID(covID));
				this._addons2NoPwiWithPlFeesAmount.Set(covID, SysMath.Round(SysMath.Round(this._addons2NoPWIAmount.GetAmountByID(covID), 2) + this._addons2PlFeesAmount.GetAmountByID(covID), 2));
				
				// Calculate Totals minus p&f and bsc exclusive
				this._addons2NoPwiNoPfNoBscAmount.Set(covID, SysMath.Round(totals.CalculateSum(cValues), 2) - SysMath.Round(projAmounts.PermitsAndFees.CalculateSum(cValues), 2) - SysMath.Round(projAmounts.BSC.CalculateSum(cValues), 2));
				this._addons2NoPwiNoPfNoBscAmount.RoundingPlacesForTotals = 2;

				// Calculate Totals pwi only and minus pf and bsc exclusive
				cValues.piiType = PaidIfIncurredBreakdown.Type.Yes;
				// Kept unrounded. It is reused below for the with-P&F no-PWI amount, the
				// depreciation amount and the non-PWI non-recoverable amount.
				this._addons2PWIAmount.Set(covID, totals.CalculateSum(cValues));
				this._addons2PwiOnlyNoPfNoBscAmount.Set(covID, SysMath.Round(totals.CalculateSum(cValues), 2) - SysMath.Round(projAmounts.PermitsAndFees.CalculateSum(cValues), 2) - SysMath.Round(projAmounts.BSC.CalculateSum(cValues), 2));
				this._addons2PwiOnlyNoPfNoBscAmount.RoundingPlacesForTotals = 2;

				
				this._addons2WithPermitAndFeesNoPwiAmount.Set(covID, this._addons2WithPermitAndFeesAmount.GetAmountByID(covID) - this._addons2PWIAmount.GetAmountByID(covID));


				// Addon amount excluding permits and fees. It feeds the
				// non-recoverable-depreciation amount further down.
				this._addons2Amount.Set(covID, this._addons2WithPermitAndFeesAmount.GetAmountByID(covID) - this._addons2PermitAndFeesAmount.GetAmountByID(covID));

				
				// Calculate BSC Exclusive
				cValues.piiType = PaidIfIncurredBreakdown.Type.All;
				this._addons2BSCAmount.Set(covID, SysMath.Round(projAmounts.BSC.CalculateSum(cValues), 2));
				this._addons2NoPfNoBscAmount.Set(covID, SysMath.Round(totals.CalculateSum(cValues), 2) - SysMath.Round(projAmounts.PermitsAndFees.CalculateSum(cValues), 2) - SysMath.Round(projAmounts.BSC.CalculateSum(cValues), 2));
				this._addons2NoPfNoBscAmount.RoundingPlacesForTotals = 2;

				// Calculate Deprec, no pwi
				cValues.piiType = PaidIfIncurredBreakdown.Type.No;
				cValues.vType = ValueType.Deprec;
				var deprecAmt = totals.CalculateSum(cValues);
				// For example, an amount of 500 with P&F, minus 40 for P&F, minus 60 PWI, minus 30
				// depreciation, gives 370 as the non-PWI amount after depreciation.
				this._addons2NoPWIWithDeprecAmount.Set(covID, SysMath.Round(this._addons2WithPermitAndFeesAmount.GetAmountByID(covID) - this._addons2PermitAndFeesAmount.GetAmountByID(covID) - this._addons2PWIAmount.GetAmountByID(covID) - deprecAmt, 2));

				cValues.piiType = PaidIfIncurredBreakdown.Type.All;
				// The recoverable and non-recoverable sums both use piiType All. The lines after
				// them chain on each other and on _addons2Amount, so their order matters.
				cValues.vType = ValueType.RecoverableDeprec;
				this._addons2RecoverableAmount.Set(covID, SysMath.Round(totals.CalculateSum(cValues), 2));
				cValues.vType = ValueType.NonRecoverableDeprec;
				this._addons2NonRecoverableAmount.Set(covID, SysMath.Round(totals.CalculateSum(cValues), 2));
				this._addons2WithNonRecoverableDeprecAmount.Set(covID, this._addons2Amount.GetAmountByID(covID) - this._addons2NonRecoverableAmount.GetAmountByID(covID));
				this._addons2NoPWIWithNonRecoverableDeprecAmount.Set(covID, this._addons2WithNonRecoverableDeprecAmount.GetAmountByID(covID) - this._addons2PWIAmount.GetAmountByID(covID));
				this._addons2OnDeprecAmount.Set(covID, this._addons2RecoverableAmount.GetAmountByID(covID) + this._addons2NonRecoverableAmount.GetAmountByID(covID));
				this._addons2WithDeprecAmount.Set(covID, this._addons2WithPermitAndFeesAmount.GetAmountByID(covID) - this._addons2OnDeprecAmount.GetAmountByID(covID) - this._addons2PermitAndFeesAmount.GetAmountByID(covID));
			}
		}

		/// <summary>
		/// Calculate correct addons on Permits and Fees
		/// </summary>
		/// <param name="addonsWithPermitAndFeesAmt">The calculated addons with permit and fees total</param>
		/// <param name="permitsFeesBd">The permits and fees activity breakdown</param>
		/// <param name="cValues">Calc sum values</param>
		/// <param name="covID">Current coverage</param>
		/// <returns>permitAndFeesBdAmt</returns>
		private double CalculateAddonsOnPermit([NotNull] BreakdownByIdDoubleVal addonsWithPermitAndFeesAmt, [NotNull] ActivityBreakdown permitsFeesBd, ActBDCalcSumValues cValues, int covID) {
			// With the permit rounding flag off, this just rounds the P&F sum to two places. With
			// it on, the P&F share is taken as the with-P&F amount minus the rounded remainder.
			// For example, an amount of 1000.004 and a P&F sum of 300.006 give a remainder of
			// round(699.998) = 700.00 and a result of round(300.004) = 300.00, not 300.01. That
			// way the amount minus P&F equals the rounded remainder.
			var permitAndFeesBdAmt = permitsFeesBd.CalculateSum(cValues);
			if (_projAmts.EstData.IsPermitRoundingErrorFlagSet()) {
				var isValueZero = SysMath.IsZero(permitAndFeesBdAmt);
				// When both flags are set and the P&F sum is zero, the result is exactly 0 and the
				// reconciliation is skipped.
				if (_projAmts.EstData.IsDefect27ResetRepriceFlagSet()) {
					if (isValueZero) {
						return 0;
					}
				}
				// If the P&F sum is zero, the with-P&F amount is pre-rounded, so the remainder and
				// the result stay at two places.
				var valueToSubtract = isValueZero ? SysMath.Round(addonsWithPermitAndFeesAmt.GetAmountByID(covID), 2) : addonsWithPermitAndFeesAmt.GetAmountByID(covID);
				var remainder = SysMath.Round(valueToSubtract - permitAndFeesBdAmt, 2);

				permitAndFeesBdAmt = SysMath.Round(valueToSubtract - remainder, 2);
			} else {
				permitAndFeesBdAmt = SysMath.Round(permitAndFeesBdAmt, 2);
			}



			return permitAndFeesBdAmt;
		}

		/// <summary>
		/// For each coverage, copies every addon's first-tier base and amount from the summed price
		/// data into tables keyed by coverage and addon index. The flag chooses epType Total and
		/// the Total tables; otherwise epType stays at the filter's default and the plain tables
		/// are used.
		/// </summary>
		private void CalculateAddons1ByCategory([NotNull] ActivityBreakdown actBD, bool includeBSCAndTaxes) {
			var cValues = new ActBDCalcSumValues { vType = ValueType.RCV, CoveragesAndSublimits = new CoverageAndSublimitCollection(1) };
			if (includeBSCAndTaxes) {
				cValues.epType = ExtPriceType.Total;
			}
			var count = this._covs.Count;
			for (int index = 0; index < count; index++) {
				var covID = this._covs.Keys[index];
				cValues.CoveragesAndSublimits.ClearThenAdd(covID);
				var epd = actBD.GetSummedEPD(cValues);
				var addonCount = epd.AddonsCount;
				for (int i=0; i<addonCount; i++) {
					double addonAmt;
					// The same out variable receives the base first and then the amount, so each
					// table write must happen before the next Get call overwrites it.
					epd.GetNthAddonBase1(i, out addonAmt);
					if (includeBSCAndTaxes) {
						this._addons1BaseTotalByCovAndCat.Set(covID, i, addonAmt);
					} else {
						this._addons1BaseByCovAndCat.Set(covID, i, addonAmt);
					}
					epd.GetNthAddon1(i, out addonAmt);
					if (includeBSCAndTaxes) {
						this._addons1AmountTotalByCovAndCat.Set(covID, i, addonAmt);
					} else {
						this._addons1AmountByCovAndCat.Set(covID, i, addonAmt);
					}
				}
			}
		}

		// Act. Cash Value
		private void CalculateACV([NotNull] ActivityBreakdown subtotals) {
			// For each coverage, derives ACV variants by subtracting depreciation figures from RCV
			// figures. It also computes the factored total and factor deduction.
			var cValues = new ActBDCalcSumValues { CoveragesAndSublimits = new CoverageAndSublimitCollection(1) };
			var count = this._covs.Count;
			for (var index = 0; index < count; index++) {
				var covID = this._covs.Keys[index];
				cValues.CoveragesAndSublimits.ClearThenAdd(covID);

				this._acvNoBSC.Set(covID, this._itemTotalWithTaxes.GetAmountByID(covID) - this._totalDeprec.GetAmountByID(covID));

				this._acvSubtotal.Set(covID, this._subtotal.GetAmountByID(covID) - this._totalDeprecNoTaxes.GetAmountByID(covID));
				this._acvSubtotalNoPWI.Set(covID, this._acvSubtotal.GetAmountByID(covID) - this._subtotalPWI.GetAmountByID(covID));
				this._acvNRWithPFAndAddons.Set(covID, GetRCVWithPFAndAddonsByCov(covID) - this._rtManualAdj.GetNonRecDeprecWithAddons(covID));
				this._acvNRWithPFAndAddonsNoPwi.Set(covID, GetRCVWithPFAndAddonsNoPwiByCov(covID) - this._rtManualAdj.GetNonRecDeprecWithAddons(covID));
				this._acvWithPFAndAddons.Set(covID, GetRCVWithPFAndAddonsByCov(covID) - this._totalDeprecWithAddons.GetAmountByID(covID));
				this._acvWithPFAndAddonsNoPwi.Set(covID, GetRCVWithPFAndAddonsNoPwiByCov(covID) - this._totalDeprecWithAddons.GetAmountByID(covID));

				// The factor stays 100 unless the coverage is listed as factored and its coverage
				// document is found, in which case the document's Factor is used.
				var fct = 100;
				CoverageDoc covDoc;
				if (this._projAmts.FactoredCoverages.Contains(covID) && this._projAmts.EstData.Get(covID, out covDoc)) {
					fct = covDoc.Factor;
				}
				// The non-PWI ACV with P&F and addons, rounded to two places, is the input to both
				// the factored total and the deduction derived from it.
				var octof = SysMath.Round(this._acvWithPFAndAddonsNoPwi.GetAmountByID(covID), 2);

				var ft = Ixrerio.Busi.Monetary.Calculate.CoverageFactoredTotal(octof, fct);
				this._factoredTotal.Set(covID, ft);
				this._factorDeduction.Set(covID, Ixrerio.Busi.Monetary.Calculate.CoverageFactorDeduction(octof, ft));

				this._acvNoTaxesNoAddons.Set(covID, SysMath.Round(this._rcvNoTaxesNoAddons.GetAmountByID(covID) - this._totalDeprecNoTaxes.GetAmountByID(covID), 2));
				this._acvNoTaxesNoAddonsNoPwi.Set(covID, SysMath.Round(this._rcvNoTaxesNoAddonsNoPwi.GetAmountByID(covID) - this._totalDeprecNoTaxes.GetAmountByID(covID), 2));
				this._acv.Set(covID, this._rcv.GetAmountByID(covID) - this._totalDeprec.GetAmountByID(covID));
				this._acvNoPWI.Set(covID, this._rcv.GetAmountByID(covID) - this._rcvPWI.GetAmountByID(covID) - this._totalDeprec.GetAmountByID(covID));

				// Sums rounded ACV, rounded first- and second-tier addon amounts after
				// depreciation, and all sales-tax-on-addons ACV entries for this coverage.
				this._acvWithAddons.Set(covID, SysMath.Round(this._acv.GetAmountByID(covID), 2) + SysMath.Round(this._addons1WithDeprecAmount.GetAmountByID(covID), 2) + SysMath.Round(this._addons2WithDeprecAmount.GetAmountByID(covID), 2) + this._salesTaxAddonsACVAmount.GetTotalByLeftID(covID));

				// Only the coverage and vType are set on this filter, so both sums use the
				// filter's default price type and paid-if-incurred setting.
				cValues.vType = ValueType.RecoverableDeprec;
				var recover = GetTotalWithConstituentsRounded(cValues, subtotals, this.TaxNumbers);
				cValues.vType = ValueType.NonRecoverableDeprec;
				var nonRecover = GetTotalWithConstituentsRounded(cValues, subtotals, this.TaxNumbers);
				this._acvWithAddonsNoBSC.Set(covID, this._rcvWithAddonsNoBSC.GetAmountByID(covID) - recover - nonRecover);
				
				this._acvWithAddonsNoBscNoPwi.Set(covID, this._acvWithAddonsNoBSC.GetAmountByID(covID) - this._rcvWithAddonsNoBscPwi.GetAmountByID(covID));

				this._acvNoPWIWithAddons.Set(covID, SysMath.Round(this._acvNoPWI.GetAmountByID(covID), 2) + this._addons1NoPWIWithDeprecAmount.GetAmountByID(covID) + this._addons2NoPWIWithDeprecAmount.GetAmountByID(covID) + GetSalesTaxAddonsACVAmountByCovByFilter(covID, "T"));

				// The two branches differ in the depreciation term and the sales-tax filter
				// string. Each subtracts four separately rounded parts from the rounded RCV with
				// addons and price-list fees, excluding PWI.
				if (this._isCanada) {
					var tmpValue18 = SysMath.Round(this._rcvWithAddonsAndPlFeesNoPWI.GetAmountByID(covID), 2);
					tmpValue18 -= SysMath.Round(this.GetTotalDeprecWithAddonsOnTaxTaxesByCov(covID), 2); 
					tmpValue18-= SysMath.Round(this._addons1OnDeprecAmount.GetAmountByID(covID) + this._addons2OnDeprecAmount.GetAmountByID(covID), 2);
					tmpValue18-= this.GetSalesTaxOnDeprAmountByCovByFilter(covID, "TN");
					this._acvNoPWIWithAddonsNoDedNoSR.Set(covID, tmpValue18);
				} else {
					var tmpValue16 = SysMath.Round(this._rcvWithAddonsAndPlFeesNoPWI.GetAmountByID(covID), 2);
					tmpValue16 -= SysMath.Round(this._totalDeprec.GetAmountByID(covID), 2);
					tmpValue16-= SysMath.Round(this._addons1OnDeprecAmount.GetAmountByID(covID) + this._addons2OnDeprecAmount.GetAmountByID(covID), 2);
					tmpValue16-= SysMath.Round(this.GetSalesTaxAddonsDeprAmountByCovByFilter(covID, "T"), 2);
					this._acvNoPWIWithAddonsNoDedNoSR.Set(covID, tmpValue16);
				}

			}
		}

		// Calculates Salvage/Retention, Advanced Payments, Manual Adjustments (in use)
		private void CalculateFullSalvRetentionAndAdvancePayments([NotNull] EstData estData, [NotNull] ActivityBreakdown totals) {
			// Insured and salvor salvage values
			var retention = estData.Prm.SalvageRetention;
			// Per coverage, fills insured and salvor salvage from the totals breakdown and, when
			// enabled, the advance payments.
			var cValues = new ActBDCalcSumValues { CoveragesAndSublimits = new CoverageAndSublimitCollection(1) };
			var count = this._covs.Count;
			for (int index = 0; index < count; index++) {
				var covID = this._covs.Keys[index];
				cValues.CoveragesAndSublimits.ClearThenAdd(covID);
				cValues.vType = ValueType.SalvageInsured;
				this._salvageInsured.Set(covID, SysMath.Round(totals.CalculateSum(cValues), 2));
				// In LumpSum mode, the summed insured salvage for the one coverage matching
				// SalvageCoverageID is replaced by the retention value, stored unrounded.
				if (estData.Prm.SalvageOption == SalvageOptionEnum.LumpSum) {
					if (covID == estData.Prm.SalvageCoverageID) {
						this._salvageInsured.Set(covID, retention);
					}
				}

				cValues.vType = ValueType.SalvageSalvor;
				this._salvageSalvor.Set(covID, SysMath.Round(totals.CalculateSum(cValues), 2));

				// When advance payments are not included, _advancePmts is not written for this
				// coverage and keeps any earlier value.
				if (estData.Prm.IncludeAdvancePayments) {
					var pmtTracker = estData.PaymentTracker;
					// A fresh list holding only the current coverage, so the tracker returns that
					// coverage's advance payments alone.
					var coverageList = new CoverageIDList();
					coverageList.Add(covID);
					var amount = pmtTracker.GetAdvancedPayments(coverageList);
					this._advancePmts.Set(covID, amount);
				}
			}
		}
    }
}
