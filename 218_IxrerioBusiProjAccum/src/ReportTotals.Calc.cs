/*
 * Builds per-coverage report totals: for each coverage key in _covs, every method narrows one
 * reused ActBDCalcSumValues filter to that coverage, sums activity breakdowns through it, and
 * stores the results in amount stores keyed by coverage, or by coverage and tax number.
 * CalculateSalesTaxesByCov fills the sales-tax stores, CalculatePermitFees fills the permit-fee,
 * price-list-fee and permit-with-addons-and-tax stores, and CalculateRCV combines amounts those
 * two methods store with subtotal and addon stores into replacement-cost totals. Because each
 * method changes one filter object step by step, every CalculateSum call sees whatever value,
 * paid-if-incurred, extended-price, replacement-service and repaired-by settings the earlier steps
 * left, so moving a step changes which slice it sums. Rounding to 2 places is applied per term in
 * some places and to the combined result in others, and the two give different cents.
 */
using System;
using System.Collections.Generic;
using Core.Interface.ITables;
using Core.Sys;
using Ixrerio.Busi.EstimateData;
using Ixrerio.Busi.Monetary;
using Ixrerio.Data.ClaimDoc;
using Ixrerio.Data.ProjDoc;
using Ixrerio.Data.ProjPLShared;

namespace Ixrerio.Busi.ProjAccum
{
	public partial class ReportTotals
	{
		/// <summary>
		/// Fills every per-coverage, per-tax sales-tax store by summing the totals and subtotals
		/// breakdowns, plus the permit-fee, BSC and price-list-fee breakdowns of _projAmts, under
		/// successive filter settings. taxes is indexed by tax number from 0 to _numTaxes - 1, and
		/// a null entry there counts as a tax that is not material-only.
		/// </summary>
		private void CalculateSalesTaxesByCov([NotNull] ActivityBreakdown totals, [NotNull] ActivityBreakdown subtotals, [NotNull] SalesTaxesDoc taxes)
		{
			// One filter object serves every call in both loops; epType stays Taxes throughout, so
			// each sum is a tax amount, and only the fields reassigned below change between calls.
			var searchCriteria = new ActBDCalcSumValues
			{
				vType = ValueType.RCV,
				epType = ExtPriceType.Taxes,
				roundPiecesInAcvCalculation = false,
				CoveragesAndSublimits = new CoverageAndSublimitCollection(1)
			};

			// coveragesId is declared outside the loop and reassigned each pass; the coverage keys
			// are read by position, so _covs.Keys must stay unchanged while the loop runs.
			int numCoveragesCount = _covs.Count, coveragesId;

			for (int i = 0; i < numCoveragesCount; ++i)
			{
				coveragesId = _covs.Keys[i];
				// Replaces the single coverage entry, so each sum below covers only this coverage
				// and never accumulates the previous one.
				searchCriteria.CoveragesAndSublimits.ClearThenAdd(coveragesId, null);

				// piiType and replServType are not reset at the top of each tax pass, so the first
				// calls of a pass inherit the values left by the end of the previous pass.
				for (int currentTax = 0; currentTax < _numTaxes; ++currentTax)
				{
					searchCriteria.taxNum = currentTax;
					searchCriteria.vType = ValueType.RCV;

					searchCriteria.eptType = ExtPriceTaxType.Subtotal;
					// The line-item amount comes from the subtotals breakdown, while the subtotal
					// amount further down uses totals with the same subtotal setting.
					_salesTaxLineItemAmount.Set(coveragesId, currentTax, subtotals.CalculateSum(searchCriteria));
					_salesTaxLineItemAmount.RoundingPlacesForTotals = 2;

					// Narrows to replacement-service items for this one sum; the next step sets
					// Both again so later sums include all items.
					searchCriteria.replServType = ReplServicesBreakdown.Type.ReplServ;
					_salesTaxItemReplServAmount.Set(coveragesId, currentTax, subtotals.CalculateSum(searchCriteria));
					_salesTaxItemReplServAmount.RoundingPlacesForTotals = 2;

					searchCriteria.replServType = ReplServicesBreakdown.Type.Both;
					// Kept in a local because the non-material amount further down is derived as
					// this subtotal minus the material amount.
					double subtotalAmount = totals.CalculateSum(searchCriteria);
					_salesTaxSubtotalAmount.Set(coveragesId, currentTax, subtotalAmount);
					_salesTaxSubtotalAmount.RoundingPlacesForTotals = 2;

					searchCriteria.piiType = PaidIfIncurredBreakdown.Type.Yes;
					_salesTaxSubtotalPWIAmount.Set(coveragesId, currentTax, totals.CalculateSum(searchCriteria));
					_salesTaxSubtotalPWIAmount.RoundingPlacesForTotals = 2;

					searchCriteria.piiType = PaidIfIncurredBreakdown.Type.No;
					// Excludes permits and fees by subtracting their sum under the same
					// not-paid-if-incurred filter, without rounding either side.
					_salesTaxSubtotalNoPwiNoPfAmount.Set(coveragesId, currentTax, totals.CalculateSum(searchCriteria) - _projAmts.PermitsAndFees.CalculateSum(searchCriteria));
					_salesTaxSubtotalNoPwiNoPfAmount.RoundingPlacesForTotals = 2;

					searchCriteria.piiType = PaidIfIncurredBreakdown.Type.Yes;
					searchCriteria.eptType = ExtPriceTaxType.Total;
					double salesTaxPWIAmount = totals.CalculateSum(searchCriteria);
					_salesTaxPWIAmount.Set(coveragesId, currentTax, salesTaxPWIAmount);
					_salesTaxPWIAmount.RoundingPlacesForTotals = 2;

					// Each term is rounded to 2 places before subtracting, unlike the no-PWI,
					// no-permit-fee amount below, which rounds only the difference. For example
					// 12.347, 2.341 and 1.004 give 12.35 - 2.34 - 1.00 = 9.01 here, but 9.002
					// rounds to 9.00 when rounded last.
					double salesTaxAmountPwiOnlyNoPfNoBsc = SysMath.Round(salesTaxPWIAmount, 2) - SysMath.Round(_projAmts.PermitsAndFees.CalculateSum(searchCriteria), 2)
						- SysMath.Round(_projAmts.BSC.CalculateSum(searchCriteria), 2);
					_salesTaxAmountPwiOnlyNoPfNoBsc.Set(coveragesId, currentTax, salesTaxAmountPwiOnlyNoPfNoBsc);
					_salesTaxAmountPwiOnlyNoPfNoBsc.RoundingPlacesForTotals = 2;

					searchCriteria.piiType = PaidIfIncurredBreakdown.Type.All;
					searchCriteria.eptType = ExtPriceTaxType.Total;
					double salesTaxAmount = totals.CalculateSum(searchCriteria);
					_salesTaxAmount.Set(coveragesId, currentTax, salesTaxAmount);
					_salesTaxAmount.RoundingPlacesForTotals = 2;

					// Same round-then-subtract pattern as the PWI-only amount, but over all
					// paid-if-incurred types.
					double salesTaxAmountNoPfNoBsc = SysMath.Round(salesTaxAmount, 2) - SysMath.Round(_projAmts.PermitsAndFees.CalculateSum(searchCriteria), 2)
						- SysMath.Round(_projAmts.BSC.CalculateSum(searchCriteria), 2);
					_salesTaxAmountNoPfNoBsc.Set(coveragesId, currentTax, salesTaxAmountNoPfNoBsc);
					_salesTaxAmountNoPfNoBsc.RoundingPlacesForTotals = 2;

					searchCriteria.piiType = PaidIfIncurredBreakdown.Type.No;
					double salesTaxNoPwiAmount = totals.CalculateSum(searchCriteria);
					_salesTaxNoPwiAmount.Set(coveragesId, currentTax, salesTaxNoPwiAmount);
					_salesTaxNoPwiAmount.RoundingPlacesForTotals = 2;

					// Subtracts before rounding; the filter is still not-paid-if-incurred with the
					// Total setting from the step above.
					double salesTaxAmountNoPwiNoPf = SysMath.Round(salesTaxNoPwiAmount - _projAmts.PermitsAndFees.CalculateSum(searchCriteria), 2);
					_salesTaxAmountNoPwiNoPf.Set(coveragesId, currentTax, salesTaxAmountNoPwiNoPf);

					// Adds back price-list fees, rounded separately, onto the already-rounded
					// no-PWI, no-permit-fee amount, then rounds the sum once more when storing it.
					double salesTaxAmountNoPwiNoAddlCharges =
						salesTaxAmountNoPwiNoPf + SysMath.Round(_projAmts.PriceListFees.CalculateSum(searchCriteria), 2);
					_salesTaxAmountNoPwiNoAddlCharges.Set(coveragesId, currentTax, SysMath.Round(salesTaxAmountNoPwiNoAddlCharges, 2));

					double salesTaxAmountNoPwiNoPfNoBsc = SysMath.Round(salesTaxNoPwiAmount, 2) - SysMath.Round(_projAmts.PermitsAndFees.CalculateSum(searchCriteria), 2)
						- SysMath.Round(_projAmts.BSC.CalculateSum(searchCriteria), 2);
					_salesTaxAmountNoPwiNoPfNoBsc.Set(coveragesId, currentTax, salesTaxAmountNoPwiNoPfNoBsc);
					_salesTaxAmountNoPwiNoPfNoBsc.RoundingPlacesForTotals = 2;

					searchCriteria.piiType = PaidIfIncurredBreakdown.Type.All;
					// Permit-fee tax is stored over all paid-if-incurred types, rounded to 2
					// places.
					_salesTaxPfAmount.Set(coveragesId, currentTax, SysMath.Round(_projAmts.PermitsAndFees.CalculateSum(searchCriteria), 2));

					// With the value type switched to non-recoverable depreciation the same Total
					// filter yields the tax on that depreciation; subtracting it from the rounded
					// sales tax gives the tax that remains.
					searchCriteria.vType = ValueType.NonRecoverableDeprec;
					double nonRecDepAmount = SysMath.Round(totals.CalculateSum(searchCriteria), 2);
					double salesTaxWNonRecDeprAmount = SysMath.Round(salesTaxAmount, 2) - nonRecDepAmount;
					_salesTaxWNonRecDeprAmount.Set(coveragesId, currentTax, salesTaxWNonRecDeprAmount);

					searchCriteria.piiType = PaidIfIncurredBreakdown.Type.No;
					// Same subtraction restricted to not-paid-if-incurred items, reusing the
					// depreciation value type set just above.
					double nonRecDepAmountNoPWI = SysMath.Round(totals.CalculateSum(searchCriteria), 2);
					double salesTaxAmountNoPWIWNonRecDeprAmount = SysMath.Round(salesTaxNoPwiAmount, 2) - nonRecDepAmountNoPWI;
					_salesTaxNoPWIWNonRecDeprAmount.Set(coveragesId, currentTax, salesTaxAmountNoPWIWNonRecDeprAmount);

					// Reset PWI type
					searchCriteria.vType = ValueType.RCV;
					// The reset comment above covers vType; piiType and eptType are also returned
					// to All and ContSupply here so the material sums that follow are not limited
					// by the depreciation or PWI filters.
					searchCriteria.piiType = PaidIfIncurredBreakdown.Type.All;
					searchCriteria.eptType = ExtPriceTaxType.ContSupply;
					double salesTaxContSuppliedAmount = totals.CalculateSum(searchCriteria);
					_salesTaxContSuppliedAmount.Set(coveragesId, currentTax, salesTaxContSuppliedAmount);

					SalesTaxDoc currentTaxDoc = taxes[currentTax];
					// A tax with no document is treated as not material-only, which zeroes every
					// "DivMat" value stored for it below.
					bool isTaxOnMaterialsOnly = currentTaxDoc != null && currentTaxDoc.IsMaterialOnlyTax();
					// Material-only taxes keep the contractor-supplied amount; any other tax
					// stores 0, e.g. 15.40 for a material-only tax and 0 otherwise.
					double salesTaxCSDivMatAmount = isTaxOnMaterialsOnly ? salesTaxContSuppliedAmount : 0d;
					_salesTaxCSDivMatAmount.Set(coveragesId, currentTax, salesTaxCSDivMatAmount);

					searchCriteria.eptType = ExtPriceTaxType.ContSupplyAddons;
					double salesTaxCSDivMatOnAddonsAmount = totals.CalculateSum(searchCriteria);
					double salesTaxCSDivMatOnAddonsAmountDM = isTaxOnMaterialsOnly ? salesTaxCSDivMatOnAddonsAmount : 0d;
					_salesTaxCSDivMatOnAddonsAmount.Set(coveragesId, currentTax, salesTaxCSDivMatOnAddonsAmountDM);

					searchCriteria.eptType = ExtPriceTaxType.NonContSupply;
					double salesTaxNonContSuppliedAmount = totals.CalculateSum(searchCriteria);
					// The non-contractor-supplied amount is rounded to 2 places only when
					// IsDefect51664FlagSet returns true; otherwise the raw sum is stored and used.
					double salesTaxNonContSuppliedAmountAdjusted = _projAmts.EstData.IsDefect51664FlagSet()
						? SysMath.Round(salesTaxNonContSuppliedAmount, 2)
						: salesTaxNonContSuppliedAmount;

					_salesTaxNonContSuppliedAmount.Set(coveragesId, currentTax, salesTaxNonContSuppliedAmountAdjusted);
					double salesTaxNCSDivMatAmount = isTaxOnMaterialsOnly ? salesTaxNonContSuppliedAmountAdjusted : 0d;
					_salesTaxNCSDivMatAmount.Set(coveragesId, currentTax, salesTaxNCSDivMatAmount);

					searchCriteria.eptType = ExtPriceTaxType.NonContSupplyAddons;
					double salesTaxNCSDivMatOnAddonsAmount = totals.CalculateSum(searchCriteria);
					double salesTaxNCSDivMatOnAddonsAmountDM = isTaxOnMaterialsOnly ? salesTaxNCSDivMatOnAddonsAmount : 0d;
					_salesTaxNCSDivMatOnAddonsAmount.Set(coveragesId, currentTax, salesTaxNCSDivMatOnAddonsAmountDM);

					// When IsDefect27_2ResetRepriceFlagSet returns true the material amount uses
					// the raw non-contractor-supplied sum rather than the adjusted one, so the
					// rounding choice above then affects only the stored non-contractor-supplied
					// values.
					double salesTaxMaterialAmount = salesTaxContSuppliedAmount + (_projAmts.EstData.IsDefect27_2ResetRepriceFlagSet() ? salesTaxNonContSuppliedAmount : salesTaxNonContSuppliedAmountAdjusted);
					_salesTaxMaterialAmount.Set(coveragesId, currentTax, salesTaxMaterialAmount);

					// Non-material tax is what remains of the subtotal tax after the material
					// part, e.g. 100.00 - (30.00 + 20.00) = 50.00; it can go negative if the
					// material sums exceed the subtotal.
					double salesTaxNonMaterialAmount = subtotalAmount - salesTaxMaterialAmount;
					_salesTaxNonMaterialAmount.Set(coveragesId, currentTax, salesTaxNonMaterialAmount);

					searchCriteria.eptType = ExtPriceTaxType.Addons;
					double salesTaxAddonsAmount = totals.CalculateSum(searchCriteria);
					_salesTaxAddonsAmount.Set(coveragesId, currentTax, salesTaxAddonsAmount);

					// Uses the raw contractor and non-contractor addon sums, not the values zeroed
					// for non-material-only taxes, so for any tax this is addons minus both
					// material addon parts.
					double salesTaxNonMaterialOnAddonsAmount = salesTaxAddonsAmount - salesTaxCSDivMatOnAddonsAmount - salesTaxNCSDivMatOnAddonsAmount;
					_salesTaxNonMaterialOnAddonsAmount.Set(coveragesId, currentTax, salesTaxNonMaterialOnAddonsAmount);

					// The next two sums run with the not-paid-if-incurred filter; the ACV addon
					// sum inherits it because piiType is not changed until after it.
					searchCriteria.piiType = PaidIfIncurredBreakdown.Type.No;
					searchCriteria.eptType = ExtPriceTaxType.Addons;
					_salesTaxAddonsAmountNoPWI.Set(coveragesId, currentTax, totals.CalculateSum(searchCriteria));

					searchCriteria.vType = ValueType.ACV;
					searchCriteria.eptType = ExtPriceTaxType.Addons;
					_salesTaxAddonsACVAmount.Set(coveragesId, currentTax, totals.CalculateSum(searchCriteria));

					// Back to all paid-if-incurred types for the depreciation-related addon sums,
					// which all keep the Addons setting.
					searchCriteria.piiType = PaidIfIncurredBreakdown.Type.All;
					searchCriteria.vType = ValueType.ACVOnlySubtractNonRecoverable;
					_salesTaxAddonsMinusNRDeprAmount.Set(coveragesId, currentTax, totals.CalculateSum(searchCriteria));

					searchCriteria.vType = ValueType.RecoverableDeprec;
					searchCriteria.eptType = ExtPriceTaxType.Addons;
					_salesTaxAddonsRecDeprAmount.Set(coveragesId, currentTax, SysMath.Round(totals.CalculateSum(searchCriteria), 2));

					searchCriteria.vType = ValueType.NonRecoverableDeprec;
					_salesTaxAddonsNonRecDeprAmount.Set(coveragesId, currentTax, SysMath.Round(totals.CalculateSum(searchCriteria), 2));

					searchCriteria.vType = ValueType.Deprec;
					_salesTaxAddonsDeprAmount.Set(coveragesId, currentTax, SysMath.Round(totals.CalculateSum(searchCriteria), 2));

					// PWI addon tax uses RCV values; piiType is set back to All in the next step
					// before the depreciation totals.
					searchCriteria.piiType = PaidIfIncurredBreakdown.Type.Yes;
					searchCriteria.vType = ValueType.RCV;
					searchCriteria.eptType = ExtPriceTaxType.Addons;
					_salesTaxOnAddonsOnPWIAmount.Set(coveragesId, currentTax, SysMath.Round(totals.CalculateSum(searchCriteria), 2));

					// Tax on total depreciation, then on its recoverable and non-recoverable
					// parts, each over all paid-if-incurred types and rounded.
					searchCriteria.piiType = PaidIfIncurredBreakdown.Type.All;
					searchCriteria.vType = ValueType.Deprec;
					searchCriteria.eptType = ExtPriceTaxType.Total;
					_salesTaxOnDeprAmount.Set(coveragesId, currentTax, SysMath.Round(totals.CalculateSum(searchCriteria), 2));

					searchCriteria.vType = ValueType.RecoverableDeprec;
					_salesTaxOnRecDeprAmount.Set(coveragesId, currentTax, SysMath.Round(totals.CalculateSum(searchCriteria), 2));

					searchCriteria.vType = ValueType.NonRecoverableDeprec;
					_salesTaxOnNRecDeprAmount.Set(coveragesId, currentTax, SysMath.Round(totals.CalculateSum(searchCriteria), 2));

					// The "Base" sums below mirror the tax amounts above with base extended-price
					// settings; the line-item base comes from subtotals and the subtotal base from
					// totals.
					searchCriteria.vType = ValueType.RCV;
					searchCriteria.eptType = ExtPriceTaxType.SubtotalBase;
					_salesTaxLineItemBase.Set(coveragesId, currentTax, SysMath.Round(subtotals.CalculateSum(searchCriteria), 2));

					// Kept in a local because the non-material base at the end is derived from it.
					double salesTaxSubtotalBase = SysMath.Round(totals.CalculateSum(searchCriteria), 2);
					_salesTaxSubtotalBase.Set(coveragesId, currentTax, salesTaxSubtotalBase);

					searchCriteria.piiType = PaidIfIncurredBreakdown.Type.Yes;
					_salesTaxSubtotalPWIBase.Set(coveragesId, currentTax, totals.CalculateSum(searchCriteria));
					_salesTaxSubtotalPWIBase.RoundingPlacesForTotals = 2;

					searchCriteria.piiType = PaidIfIncurredBreakdown.Type.No;
					// Permit and fee base is subtracted unrounded under the not-paid-if-incurred
					// filter, as for the matching tax amount.
					_salesTaxSubtotalNoPwiNoPfBase.Set(coveragesId, currentTax, totals.CalculateSum(searchCriteria) - _projAmts.PermitsAndFees.CalculateSum(searchCriteria));
					_salesTaxSubtotalNoPwiNoPfBase.RoundingPlacesForTotals = 2;

					searchCriteria.piiType = PaidIfIncurredBreakdown.Type.Yes;
					searchCriteria.eptType = ExtPriceTaxType.TotalBase;
					// PWI total base, then all, then not-paid-if-incurred, all under the TotalBase
					// setting and rounded.
					_salesTaxPWIBase.Set(coveragesId, currentTax, SysMath.Round(totals.CalculateSum(searchCriteria), 2));

					searchCriteria.piiType = PaidIfIncurredBreakdown.Type.All;
					searchCriteria.eptType = ExtPriceTaxType.TotalBase;
					_salesTaxBase.Set(coveragesId, currentTax, SysMath.Round(totals.CalculateSum(searchCriteria), 2));

					searchCriteria.piiType = PaidIfIncurredBreakdown.Type.No;
					_salesTaxNoPwiBase.Set(coveragesId, currentTax, SysMath.Round(totals.CalculateSum(searchCriteria), 2));

					searchCriteria.vType = ValueType.RCV;
					searchCriteria.eptType = ExtPriceTaxType.TotalBase;
					// Subtracts the permit-fee base before rounding the difference.
					_salesTaxBaseNoPwiNoPf.Set(coveragesId, currentTax, SysMath.Round(totals.CalculateSum(searchCriteria) - _projAmts.PermitsAndFees.CalculateSum(searchCriteria), 2));

					searchCriteria.piiType = PaidIfIncurredBreakdown.Type.All;
					_salesTaxPfBase.Set(coveragesId, currentTax, SysMath.Round(_projAmts.PermitsAndFees.CalculateSum(searchCriteria), 2));

					searchCriteria.vType = ValueType.RCV;
					searchCriteria.eptType = ExtPriceTaxType.AddonsBase;
					// Kept in a local because the non-material addons base at the end subtracts
					// the material addon bases from it.
					double salesTaxAddonsBase = SysMath.Round(totals.CalculateSum(searchCriteria), 2);
					_salesTaxAddonsBase.Set(coveragesId, currentTax, salesTaxAddonsBase);

					searchCriteria.piiType = PaidIfIncurredBreakdown.Type.No;
					searchCriteria.vType = ValueType.RCV;
					searchCriteria.eptType = ExtPriceTaxType.AddonsBase;
					// The ACV addons base in the next step inherits this not-paid-if-incurred
					// filter and is stored unrounded.
					_salesTaxAddonsBaseNoPWI.Set(coveragesId, currentTax, SysMath.Round(totals.CalculateSum(searchCriteria), 2));

					searchCriteria.vType = ValueType.ACV;
					searchCriteria.eptType = ExtPriceTaxType.AddonsBase;
					_salesTaxAddonsACVBase.Set(coveragesId, currentTax, totals.CalculateSum(searchCriteria));

					searchCriteria.piiType = PaidIfIncurredBreakdown.Type.All;
					searchCriteria.vType = ValueType.ACVOnlySubtractNonRecoverable;
					// Resets to all paid-if-incurred types, so the material base sums below cover
					// every item.
					_salesTaxAddonsMinusNRDeprBase.Set(coveragesId, currentTax, SysMath.Round(totals.CalculateSum(searchCriteria), 2));

					// rcv based
					searchCriteria.vType = ValueType.RCV;
					searchCriteria.eptType = ExtPriceTaxType.ContSupplyBase;
					double salesTaxContSuppliedBase = SysMath.Round(totals.CalculateSum(searchCriteria), 2);
					_salesTaxContSuppliedBase.Set(coveragesId, currentTax, salesTaxContSuppliedBase);

					searchCriteria.eptType = ExtPriceTaxType.ContSupplyAddonsBase;
					// Kept unrounded here because the non-material addons base at the end
					// subtracts this raw value, whatever the tax kind.
					double salesTaxCSDivMatOnAddonsBase = totals.CalculateSum(searchCriteria);
					double salesTaxCSDivMatBase = isTaxOnMaterialsOnly ? salesTaxContSuppliedBase : 0d;
					_salesTaxCSDivMatBase.Set(coveragesId, currentTax, salesTaxCSDivMatBase);

					double salesTaxCSDivMatOnAddonsBaseDM = isTaxOnMaterialsOnly ? salesTaxCSDivMatOnAddonsBase : 0d;
					_salesTaxCSDivMatOnAddonsBase.Set(coveragesId, currentTax, salesTaxCSDivMatOnAddonsBaseDM);

					searchCriteria.eptType = ExtPriceTaxType.ContSupplyAddonsBase;
					// Sums the same contractor-supplied addons base again, rounded to 2 places and
					// again zeroed unless the tax is material-only, and stores it under the same
					// coverage and tax.
					double salesTaxCSDivMatOnAddonsBaseNoRound = isTaxOnMaterialsOnly ? SysMath.Round(totals.CalculateSum(searchCriteria), 2) : 0d;
					_salesTaxCSDivMatOnAddonsBase.Set(coveragesId, currentTax, salesTaxCSDivMatOnAddonsBaseNoRound);

					searchCriteria.eptType = ExtPriceTaxType.NonContSupplyBase;
					// The non-contractor-supplied base is stored unrounded and passed unrounded
					// into the material base.
					double salesTaxNonContSuppliedBase = totals.CalculateSum(searchCriteria);
					_salesTaxNonContSuppliedBase.Set(coveragesId, currentTax, salesTaxNonContSuppliedBase);

					searchCriteria.eptType = ExtPriceTaxType.NonContSupplyAddonsBase;
					double salesTaxNCSDivMatOnAddonsBase = totals.CalculateSum(searchCriteria);
					double salesTaxNCSDivMatBase = isTaxOnMaterialsOnly ? salesTaxNonContSuppliedBase : 0d;
					_salesTaxNCSDivMatBase.Set(coveragesId, currentTax, salesTaxNCSDivMatBase);

					double salesTaxNCSDivMatOnAddonsBaseDM = isTaxOnMaterialsOnly ? salesTaxNCSDivMatOnAddonsBase : 0d;
					_salesTaxNCSDivMatOnAddonsBase.Set(coveragesId, currentTax, salesTaxNCSDivMatOnAddonsBaseDM);

					// Material base is combined from the contractor-supplied and
					// non-contractor-supplied bases by Calculate.Mat.
					double salesTaxMaterialBase = Calculate.Mat(salesTaxContSuppliedBase, salesTaxNonContSuppliedBase);
					_salesTaxMaterialBase.Set(coveragesId, currentTax, salesTaxMaterialBase);

					// Non-material base is the rounded subtotal base minus the material base.
					double salesTaxNonMaterialBase = salesTaxSubtotalBase - salesTaxMaterialBase;
					_salesTaxNonMaterialBase.Set(coveragesId, currentTax, salesTaxNonMaterialBase);

					// Uses the raw addon bases rather than the zeroed ones, mirroring the
					// non-material addons amount above.
					double salesTaxNonMaterialOnAddonsBase = salesTaxAddonsBase - salesTaxCSDivMatOnAddonsBase - salesTaxNCSDivMatOnAddonsBase;
					_salesTaxNonMaterialOnAddonsBase.Set(coveragesId, currentTax, salesTaxNonMaterialOnAddonsBase);
				}
			}
		}

		/// <summary>
		/// Derives the replacement-cost totals for each coverage, first from amounts already stored
		/// in the subtotal, fee, addon and sales-tax stores, then from fresh sums over the
		/// breakdowns filtered to that coverage. It reads values CalculatePermitFees and
		/// CalculateSalesTaxesByCov store, so those need to have run for the same coverages first.
		/// </summary>
		private void CalculateRCV([NotNull] EstData estData, [NotNull] ActivityBreakdown subtotals, [NotNull] ActivityBreakdown totals)
		{
			// The filter starts with only value type and coverage set; piiType and rbType are set
			// back to All after each temporary change, so they hold All at the end of every
			// coverage pass.
			var searchCriteria = new ActBDCalcSumValues
			{
				vType = ValueType.RCV,
				CoveragesAndSublimits = new CoverageAndSublimitCollection(1)
			};

			int numCoveragesCount = _covs.Count, coveragesId;
			for (int i = 0; i < numCoveragesCount; ++i)
			{
				coveragesId = _covs.Keys[i];

				// RCV related, *Round'ing is applied*
				_itemTotalWithPermitFees.Set(coveragesId, SysMath.Round(_itemTotal.GetAmountByID(coveragesId) + _pmtFees.GetAmountByID(coveragesId), 2));
				_itemTotalNoPwiWithPermitFees.Set(coveragesId, SysMath.Round(_itemTotalNoPWI.GetAmountByID(coveragesId) + _pmtFees.GetAmountByID(coveragesId), 2));
				// The "A" filter string is passed to the sales-tax lookup as it stands.
				_subtotalWithAddonsOnTaxTaxes.Set(coveragesId, SysMath.Round(_subtotal.GetAmountByID(coveragesId) + GetSalesTaxAmountByCovByFilter(coveragesId, "A"), 2));
				// The no-PWI subtotal is formed as the full subtotal minus the PWI subtotal, plus
				// price-list fees and the filtered no-PWI tax without additional charges.
				_subtotalWithAddonsOnTaxTaxesNoPWI.Set(coveragesId, SysMath.Round(_subtotal.GetAmountByID(coveragesId) - _subtotalPWI.GetAmountByID(coveragesId) + _plFees.GetAmountByID(coveragesId)
					+ GetSalesTaxAmountNoPwiNoAddlChargesByCovByFilter(coveragesId, "A"), 2));
				_subtotalWithAddonsOnTaxTaxesPWI.Set(coveragesId, SysMath.Round(_subtotalPWI.GetAmountByID(coveragesId) + GetSalesTaxPWIAmountByCovByFilter(coveragesId, "A"), 2));

				// GetTotalByLeftID takes the per-tax values stored under this coverage by
				// CalculateSalesTaxesByCov, since those stores are keyed by coverage first and tax
				// number second.
				_itemTotalWithTaxes.Set(coveragesId, SysMath.Round(_itemTotal.GetAmountByID(coveragesId) + _salesTaxLineItemAmount.GetTotalByLeftID(coveragesId), 2));
				_itemTotalReplServWithTaxes.Set(coveragesId, SysMath.Round(_itemTotalReplServ.GetAmountByID(coveragesId) + _salesTaxItemReplServAmount.GetTotalByLeftID(coveragesId), 2));
				_rcvNoTaxesNoAddons.Set(coveragesId, SysMath.Round(_subtotal.GetAmountByID(coveragesId) + _pmtFees.GetAmountByID(coveragesId), 2));
				_rcvNoTaxesNoAddonsNoPwi.Set(coveragesId, SysMath.Round(_subtotalNoPWI.GetAmountByID(coveragesId) + _pmtFees.GetAmountByID(coveragesId), 2));

				_rcv.Set(coveragesId, SysMath.Round(_subtotal.GetAmountByID(coveragesId) + _salesTaxSubtotalAmount.GetTotalByLeftID(coveragesId), 2));
				_rcvPWI.Set(coveragesId, SysMath.Round(_subtotalPWI.GetAmountByID(coveragesId) + _salesTaxSubtotalPWIAmount.GetTotalByLeftID(coveragesId), 2));
				// The no-PWI RCV adds the tax that excludes permits and fees, unlike the full and
				// PWI RCVs, which add the subtotal taxes.
				_rcvNoPWI.Set(coveragesId, SysMath.Round(_subtotalNoPWI.GetAmountByID(coveragesId) + _salesTaxSubtotalNoPwiNoPfAmount.GetTotalByLeftID(coveragesId), 2));

				// From here on every breakdown sum is limited to the current coverage only.
				searchCriteria.CoveragesAndSublimits.ClearThenAdd(coveragesId, null);

				// RCV related, *Round'ing is applied*
				double rcvReplServAmt = 0d;
				// The replacement-service RCV stays 0 unless line-item replacement is available;
				// replServType is put back to Both so later sums include all items.
				if (estData.Xm8State.IsAvailable(AvailableEnum.LineItemReplacement))
				{
					searchCriteria.replServType = ReplServicesBreakdown.Type.ReplServ;
					rcvReplServAmt = SysMath.Round(GetTotalWithConstituentsRounded(searchCriteria, totals, TaxNumbers), 2);
					searchCriteria.replServType = ReplServicesBreakdown.Type.Both;
				}
				_rcvReplServ.Set(coveragesId, rcvReplServAmt);

				_rcvWithAddonsNoBSC.Set(coveragesId, GetTotalWithConstituentsRounded(searchCriteria, subtotals, TaxNumbers));
				searchCriteria.piiType = PaidIfIncurredBreakdown.Type.Yes;
				// Same total limited to paid-if-incurred items; piiType returns to All straight
				// after so later sums are not narrowed.
				_rcvWithAddonsNoBscPwi.Set(coveragesId, GetTotalWithConstituentsRounded(searchCriteria, subtotals, TaxNumbers));
				searchCriteria.piiType = PaidIfIncurredBreakdown.Type.All;

				// Only the subtotal difference is rounded; the no-PWI tax and both no-PWI addon
				// amounts are added as stored.
				_rcvWithAddonsNoPWI.Set(coveragesId, SysMath.Round(_subtotal.GetAmountByID(coveragesId) - _subtotalPWI.GetAmountByID(coveragesId), 2)
					+ _salesTaxAmountNoPwiNoPf.GetTotalByLeftID(coveragesId) + _addons1NoPWIAmount.GetAmountByID(coveragesId) + _addons2NoPWIAmount.GetAmountByID(coveragesId));

				_rcvWithAddonsAndPlFeesNoPWI.Set(coveragesId, SysMath.Round(_subtotal.GetAmountByID(coveragesId) - _subtotalPWI.GetAmountByID(coveragesId), 2)
					+ _plFees.GetAmountByID(coveragesId) + _salesTaxAmountNoPwiNoAddlCharges.GetTotalByLeftID(coveragesId) + _addons1NoPwiWithPlFeesAmount.GetAmountByID(coveragesId)
					+ _addons2NoPwiWithPlFeesAmount.GetAmountByID(coveragesId));

				// The PWI subtotal and each addon amount are rounded individually, while the PWI
				// tax total is added as stored.
				_rcvWithAddonsPWI.Set(coveragesId, SysMath.Round(_subtotalPWI.GetAmountByID(coveragesId), 2)
					+ _salesTaxPWIAmount.GetTotalByLeftID(coveragesId) + SysMath.Round(_addons1PWIAmount.GetAmountByID(coveragesId), 2) + SysMath.Round(_addons2PWIAmount.GetAmountByID(coveragesId), 2));

				// rcvWithPF is the rounded subtotal plus permit fees; it feeds the addons total
				// next and then grows by the overhead-and-profit-on-tax taxes before being stored
				// as RCV with permits and fees.
				double rcvWithPF = SysMath.Round(_subtotal.GetAmountByID(coveragesId), 2) + _pmtFees.GetAmountByID(coveragesId);
				_rcvWithPFAndAddons.Set(coveragesId, SysMath.Round(rcvWithPF + SysMath.Round(_addons1WithPermitAndFeesAmount.GetAmountByID(coveragesId), 2) + SysMath.Round(_addons2WithPermitAndFeesAmount.GetAmountByID(coveragesId), 2)
					+ _salesTaxAmount.GetTotalByLeftID(coveragesId), 2));

				double rcvWithPFNoPwi = SysMath.Round(_subtotalNoPWI.GetAmountByID(coveragesId), 2) + _pmtFees.GetAmountByID(coveragesId);
				_rcvWithPFAndAddonsNoPwi.Set(coveragesId, SysMath.Round(rcvWithPFNoPwi + SysMath.Round(_addons1WithPermitAndFeesNoPwiAmount.GetAmountByID(coveragesId), 2)
					+ SysMath.Round(_addons2WithPermitAndFeesNoPwiAmount.GetAmountByID(coveragesId), 2) + _salesTaxNoPwiAmount.GetTotalByLeftID(coveragesId), 2));

				// Permit fees with their addons and tax are taken out of the RCV with permits,
				// fees and addons, both rounded first, e.g. 1,250.00 - 85.40 = 1,164.60.
				_rcvWithTaxesAndAddonsNoPF.Set(coveragesId, SysMath.Round(GetRCVWithPFAndAddonsByCov(coveragesId), 2)
					- SysMath.Round(_pmtFeesWithAddonsAndTax.GetAmountByID(coveragesId), 2));

				// Only taxes whose TaxOP is OPOnTax are added; null tax documents are skipped.
				// With subtotal 100.00, permit fees 5.00 and one such tax of 7.256, the stored
				// value is 112.26 when IsDefect50982FlagSet returns true and 112.256 otherwise.
				for (int taxNum = 0; taxNum < _numTaxes; ++taxNum)
				{
					SalesTaxDoc currentTaxDoc = estData.SalesTaxes[taxNum];
					if (currentTaxDoc != null && currentTaxDoc.TaxOP == SalesTaxDoc.TaxOPType.OPOnTax)
					{
						if (estData.IsDefect50982FlagSet())
						{
							rcvWithPF += SysMath.Round(_salesTaxAmount.GetAmountByID(coveragesId, taxNum), 2);
							rcvWithPFNoPwi += SysMath.Round(_salesTaxNoPwiAmount.GetAmountByID(coveragesId, taxNum), 2);
						}
						else
						{
							rcvWithPF += _salesTaxAmount.GetAmountByID(coveragesId, taxNum);
							rcvWithPFNoPwi += _salesTaxNoPwiAmount.GetAmountByID(coveragesId, taxNum);
						}
					}
				}
				_rcvWithPermitAndFees.Set(coveragesId, rcvWithPF);
				_rcvWithPermitAndFeesNoPwi.Set(coveragesId, rcvWithPFNoPwi);

				searchCriteria.rbType = RepairedByBreakdown.Type.Homeowner;
				// Homeowner and contractor totals differ only in rbType; it returns to All
				// afterwards because the next coverage's sums never set it.
				_homeownerTotal.Set(coveragesId, GetTotalWithConstituentsRounded(searchCriteria, totals, TaxNumbers));

				searchCriteria.rbType = RepairedByBreakdown.Type.Contractor;
				_contractorTotal.Set(coveragesId, GetTotalWithConstituentsRounded(searchCriteria, totals, TaxNumbers));

				searchCriteria.rbType = RepairedByBreakdown.Type.All;
			}
		}
		/// <summary>
		/// Builds per-coverage permit-fee amounts from projAmounts.PermitAndFeeList: the plain
		/// extended amount, the price-list-fee part, and the amount with addons and tax. That last
		/// amount is either summed fee by fee or, when IsPermitRoundingErrorFlagSet returns true,
		/// rebuilt from the coverage's sales tax to offset rounding differences.
		/// </summary>
		private void CalculatePermitFees([NotNull] ProjAmounts projAmounts)
		{
			var searchCriteria = new ActBDCalcSumValues
			{
				vType = ValueType.RCV,
				CoveragesAndSublimits = new CoverageAndSublimitCollection(1)
			};

			// Read once, because both the per-fee loop and the adjustment after it depend on it.
			bool isPermitRoundingErrorFlagSet = _projAmts.EstData.IsPermitRoundingErrorFlagSet();

			int numCoveragesCount = _covs.Count, coveragesId;
			for (int i = 0; i < numCoveragesCount; ++i)
			{
				coveragesId = _covs.Keys[i];

				searchCriteria.CoveragesAndSublimits.ClearThenAdd(coveragesId, null);

				// *RCV related*
				searchCriteria.epType = ExtPriceType.None;
				double pmtFees = 0d; // RCV related, *Round'ing is applied*
				double pmtFeesWithAddonsAndTax = 0d; // RCV related, *Round'ing is applied*
				double plFees = 0d;

				IList<PermitOrFeeInfo> pmtAndFeeList = projAmounts.PermitAndFeeList.Values;
				foreach (PermitOrFeeInfo info in pmtAndFeeList)
				{
					// Null list entries add nothing to any of the three sums.
					if (info != null)
					{
						// The unrounded value is added to pmtFees, while price-list fees add its
						// 2-place rounding.
						double val = info.GetExtendedAmountByCoverage(coveragesId); //calculated RCV							
						pmtFees += val;

						// When the flag is set this per-fee sum is skipped, since the adjustment
						// below replaces pmtFeesWithAddonsAndTax altogether.
						if (!isPermitRoundingErrorFlagSet)
						{
							pmtFeesWithAddonsAndTax += GetTotalWithConstituentsRounded(searchCriteria, info.ExtendedAmountBD, TaxNumbers);
						}

						if (info.IsPriceListFee)
						{
							plFees += SysMath.Round(val, 2);
						}
					}
				}
				// compensate for differences in rounding by Sales Tax type vs additional RCV type habdling
				if (isPermitRoundingErrorFlagSet)
				{
					searchCriteria.epType = ExtPriceType.TaxTotal;
					var salesTaxAmountByCoverage = GetSalesTaxAmountByCov(coveragesId); //calculated Sales Tax value
					var permitsAndFeesTaxAmountByCoverage = projAmounts.PermitsAndFees.CalculateSum(searchCriteria); //calculated BD value
					// The delta is the rounded part of the sales tax not from permits and fees;
					// subtracting it from the sales tax gives a permit-fee tax that adds back to
					// the sales tax to the cent. For example sales tax 8.20 and permit tax 1.234
					// give delta 6.97 and permit tax 1.23.
					var permitsAndFeesTaxAmountByCoverageDelta = SysMath.Round(salesTaxAmountByCoverage - permitsAndFeesTaxAmountByCoverage, 2);
					// The permit-fee tax is 0 only when IsDefect27ResetRepriceFlagSet returns true
					// and the permit-and-fee tax sum is zero.
					var pmtFeesTax = !_projAmts.EstData.IsDefect27ResetRepriceFlagSet() || !SysMath.IsZero(permitsAndFeesTaxAmountByCoverage)
									 ? SysMath.Round(salesTaxAmountByCoverage - permitsAndFeesTaxAmountByCoverageDelta, 2)
									 : 0d;
					// Rebuilt as permit fees plus the derived tax plus both permit-fee addon
					// amounts, added unrounded.
					pmtFeesWithAddonsAndTax = pmtFees + pmtFeesTax + _addons1PermitAndFeesAmount.GetAmountByID(coveragesId) + _addons2PermitAndFeesAmount.GetAmountByID(coveragesId);
				}

				_pmtFees.Set(coveragesId, pmtFees);
				_pmtFeesWithAddonsAndTax.Set(coveragesId, pmtFeesWithAddonsAndTax);
				// Price-list fees are rounded per fee in the loop and the sum is rounded once more
				// here.
				_plFees.Set(coveragesId, SysMath.Round(plFees, 2));
				// Price List Fees
				searchCriteria.epType = ExtPriceType.None;
				// Price-list fee totals use projAmounts.PriceListFees with epType None again,
				// since the adjustment path may have left TaxTotal set.
				_plFeesWithTaxAndAddons.Set(coveragesId, SysMath.Round(GetTotalWithConstituentsRounded(searchCriteria, projAmounts.PriceListFees, TaxNumbers), 2));
			}
		}
	}
}
