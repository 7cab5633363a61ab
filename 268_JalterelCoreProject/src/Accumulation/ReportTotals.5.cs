/*
 * Builds per-coverage report totals: the BSC labor amounts, subtotals with overhead and profit,
 * and a large set of per-tax sales-tax amounts and taxable bases. Each method loops over the
 * coverage IDs in _covs and narrows one reused ActBDCalcSumValues filter to a single coverage. It
 * then asks activity breakdowns (Subtotals, Totals, the BSC breakdown, permits and fees,
 * price-list fees) for sums under different value, price and paid-if-incurred settings. Results go
 * into the class's per-coverage and per-coverage-per-tax collections. The filter keeps its fields
 * between calls, so the order of assignments decides what each sum means. CalculateSubtotals reads
 * amounts that CalculateBSC and CalculateSalesTaxesByCov store.
 */
using System.Linq;
using JetBrains.Annotations;
using Sketch.CoreEnumerations;
using Jalterel.Core.Calculations;
using Jalterel.Core.Collections;
using Jalterel.Core.Pricelist;
using Jalterel.Core.Pricelist.Calculations;
using Jalterel.Core.Pricelist.Extensions;

namespace Jalterel.Core.Project.Accumulation
{
	public partial class ReportTotals
	{
		/// <summary>
		/// Fills _bsc, _bscPWI and the three BSC add-on totals per coverage. It sums every non-null
		/// component in compList plus the entries of the project's FakeCreditBscList. When the
		/// estimate's labor cost model is not BSC it returns at once, leaving those collections as
		/// they were.
		/// </summary>
		private void CalculateBSC([NotNull] ComponentList compList, [NotNull] ActivityBreakdown bscBD,
			[NotNull] Settings settings)
		{
			if (_projAmts.EstData.Estimate.Prm.LaborCostModel != LCMChoice.BSC)
			{
				return;
			}

			// One filter object serves all coverages; its single-entry coverage collection is
			// swapped by ClearThenAdd on each pass.
			ActBDCalcSumValues bdCalcValues = new ActBDCalcSumValues
			{
				vType = ValueType.RCV,
				CoveragesAndSublimits = new CoverageAndSublimitCollection(1)
			};

			int covCount = _covs.Count;
			int compCount = compList.Count;
			for (int y = 0; y < covCount; y++)
			{
				int covId = _covs.Keys[y];
				double bscAmt = 0d;
				double bscPwiAmt = 0d;
				for (int x = 0; x < compCount; x++)
				{
					ComponentInfo compInfo = compList.Values[x];
					if (compInfo != null)
					{
						bscAmt += compInfo.GetBscAmt(covId, settings);
						bscPwiAmt += compInfo.GetBscPWIAmt(covId, settings);
					}
				}

				// FakeCreditBscList adds to the same two running sums after compList, again
				// skipping null entries.
				foreach (ComponentInfo compInfo in _projAmts.FakeCreditBscList.Values)
				{
					if (compInfo != null)
					{
						bscAmt += compInfo.GetBscAmt(covId, settings);
						bscPwiAmt += compInfo.GetBscPWIAmt(covId, settings);
					}
				}

				// Rounding happens once, after all components are added: 10.004 + 5.003 = 15.007
				// is stored as 15.01.
				_bsc.Set(covId, SysMath.Round(bscAmt, 2));
				_bscPWI.Set(covId, SysMath.Round(bscPwiAmt, 2));

				bdCalcValues.CoveragesAndSublimits.ClearThenAdd(covId);

				// On the first coverage piiType is whatever the initializer leaves; on later
				// coverages it is All from the reset below. The helper sets epType to Subtotal and
				// eptType to Total on the shared filter, and those stay set for the calls that
				// follow.
				_bscWithAddonsOnTaxTax.Set(covId, CalculateBscWithAddonsOnTaxTax(bdCalcValues, bscBD));

				bdCalcValues.piiType = PaidIfIncurredBreakdown.Type.Yes;
				_bscWithAddonsOnTaxTaxPwi.Set(covId, CalculateBscWithAddonsOnTaxTax(bdCalcValues, bscBD));
				// Reset to All so the constituent total on the next line, and the next coverage's
				// first add-on total, are not limited to paid-if-incurred amounts.
				bdCalcValues.piiType = PaidIfIncurredBreakdown.Type.All;

				// Uses TaxNumbers rather than AddonsOnTaxTaxNumbers and still sees epType Subtotal
				// and eptType Total left by the helper.
				_bscWithAddonsAndTax.Set(covId, GetTotalWithConstituentsRounded(bdCalcValues, bscBD, TaxNumbers));
			}
		}

		/// <summary>
		/// Returns the BSC subtotal for the filter's coverage, rounded, plus the tax total over
		/// AddonsOnTaxTaxNumbers, with the sum rounded again. For example, 100.004 becomes 100.00,
		/// and adding 8.25 gives 108.25. It overwrites epType and eptType on the caller's filter.
		/// </summary>
		private double CalculateBscWithAddonsOnTaxTax(ActBDCalcSumValues cValues, ActivityBreakdown bscBD)
		{
			cValues.epType = ExtPriceType.Subtotal;
			double subtotalSum = SysMath.Round(bscBD.CalculateSum(cValues), 2);
			cValues.eptType = ExtPriceTaxType.Total;
			return SysMath.Round(subtotalSum + GetTaxTotalWithConstituentsRounded(cValues, bscBD, AddonsOnTaxTaxNumbers, 2), 2);
		}

		/// <summary>
		/// Per coverage, adds the BSC amounts to the item totals to form the plain, PWI and no-PWI
		/// subtotals. It then adds overhead and profit from both Subtotals and the given breakdown,
		/// and totals the non-contract-supplied material with its tax. It reads _bsc, _bscPWI and
		/// _salesTaxNonContSuppliedAmount, so CalculateBSC and CalculateSalesTaxesByCov must run
		/// first for current values.
		/// </summary>
		private void CalculateSubtotals(ActivityBreakdown bsc)
		{
			ActBDCalcSumValues bdCalcValues = new ActBDCalcSumValues
			{
				vType = ValueType.RCV,
				CoveragesAndSublimits = new CoverageAndSublimitCollection(1)
			};

			for (int y = _covs.Count, x = 0; x < y; x++)
			{
				int covId = _covs.Keys[x];
				_subtotal.Set(covId, _itemTotal.GetAmountByID(covId) + _bsc.GetAmountByID(covId));
				_subtotalPWI.Set(covId, _itemTotalPWI.GetAmountByID(covId) + _bscPWI.GetAmountByID(covId));
				_subtotalNoPWI.Set(covId, _itemTotalNoPWI.GetAmountByID(covId) + GetBSCNoPWIByCov(covId));
				// The factored no-PWI subtotal takes only the factored item total; no BSC share is
				// added.
				_factoredSubtotalNoPwi.Set(covId, _factoredItemTotalNoPWI.GetAmountByID(covId));
				bdCalcValues.CoveragesAndSublimits.ClearThenAdd(covId);

				bdCalcValues.epType = ExtPriceType.Overhead;
				double overaheadValues = Subtotals.CalculateSum(bdCalcValues);
				double bscOverheadValues = bsc.CalculateSum(bdCalcValues);
				// Overhead from both breakdowns is summed before rounding: 40.004 + 2.003 = 42.007
				// gives 42.01. Profit below works the same way.
				double overAll = SysMath.Round(overaheadValues + bscOverheadValues, 2);

				bdCalcValues.epType = ExtPriceType.Profit;
				double profitValues = Subtotals.CalculateSum(bdCalcValues);
				double bscProfitVal = bsc.CalculateSum(bdCalcValues);
				double profitAll = SysMath.Round(profitValues + bscProfitVal, 2);

				// Subtotal plus rounded overhead and profit, rounded again: 500.00 + 42.01 + 25.00
				// = 567.01.
				_subtotalWithAddons.Set(covId,
					SysMath.Round(_subtotal.GetAmountByID(covId) + overAll + profitAll, 2));

				bdCalcValues.epType = ExtPriceType.MatNonContSupply;
				double val = SysMath.Round(Subtotals.CalculateSum(bdCalcValues), 2);
				// Adds the non-contract-supplied sales tax that CalculateSalesTaxesByCov stored
				// under this coverage as the left key. The sum is not rounded.
				double nonContSupplyTax = _salesTaxNonContSuppliedAmount.GetTotalByLeftID(covId);
				double valueWithTax = val + nonContSupplyTax;
				_nonContSuppliedTotalWithTax.Set(covId, valueWithTax);
			}
		}

		/// <summary>
		/// For each coverage and each of _numTaxes tax indexes, derives sales-tax amounts and
		/// taxable bases from Totals, Subtotals and the permits-and-fees, BSC and price-list-fee
		/// breakdowns. epType stays Taxes and roundPiecesInAcvCalculation stays false for every
		/// sum. Only vType, eptType, piiType, replServType and taxNum change, and each assignment
		/// carries over to every later call, including into the next tax index.
		/// </summary>
		private void CalculateSalesTaxesByCov(ISalesTaxesDoc taxes)
		{
			ActBDCalcSumValues bdCalcValues = new ActBDCalcSumValues
			{
				vType = ValueType.RCV,
				epType = ExtPriceType.Taxes,
				roundPiecesInAcvCalculation = false,
				CoveragesAndSublimits = new CoverageAndSublimitCollection(1)
			};

			for (int y = _covs.Count, x = 0; x < y; x++)
			{
				int covId = _covs.Keys[x];
				bdCalcValues.CoveragesAndSublimits.ClearThenAdd(covId);
				for (int i = 0; i < _numTaxes; i++)
				{
					bdCalcValues.taxNum = i;

					// vType and eptType are reset at the top of each tax pass, but piiType and
					// replServType are not. From the second index on, the line-item sum therefore
					// runs with piiType All and replServType Both, left over from the previous
					// index.
					bdCalcValues.vType = ValueType.RCV;
					bdCalcValues.eptType = ExtPriceTaxType.Subtotal;
					_salesTaxLineItemAmount.Set(covId, i, Subtotals.CalculateSum(bdCalcValues));
					_salesTaxLineItemAmount.RoundingPlacesForTotals = 2;

					// Narrows to replacement services for this one sum, then widens to Both, which
					// stays for the rest of the method.
					bdCalcValues.replServType = ReplServicesBreakdown.Type.ReplServ;
					_salesTaxItemReplServAmount.Set(covId, i, Subtotals.CalculateSum(bdCalcValues));
					_salesTaxItemReplServAmount.RoundingPlacesForTotals = 2;

					bdCalcValues.replServType = ReplServicesBreakdown.Type.Both;

					// Sales Tax Subtotal
					// = Totals.CalculateSum
					double salesTaxSubtotal = Totals.CalculateSum(bdCalcValues);
					_salesTaxSubtotalAmount.Set(covId, i, salesTaxSubtotal);
					_salesTaxSubtotalAmount.RoundingPlacesForTotals = 2;

					// Sales Tax Subtotal PWI
					bdCalcValues.piiType = PaidIfIncurredBreakdown.Type.Yes;
					// The PWI subtotal keeps eptType Subtotal; only the paid-if-incurred slice
					// changes.
					_salesTaxSubtotalPWIAmount.Set(covId, i,
						Totals.CalculateSum(bdCalcValues));
					_salesTaxSubtotalPWIAmount.RoundingPlacesForTotals = 2;

					// Sales Tax Subtotal (less PWI, less B&F)
					bdCalcValues.piiType = PaidIfIncurredBreakdown.Type.No;
					// Subtracts the permits-and-fees sum taken under the same No filter, so both
					// sides cover the same slice.
					_salesTaxSubtotalNoPwiNoPfAmount.Set(covId, i,
						Totals.CalculateSum(bdCalcValues) - _projAmts.PermitsAndFees.CalculateSum(bdCalcValues));
					_salesTaxSubtotalNoPwiNoPfAmount.RoundingPlacesForTotals = 2;

					bdCalcValues.piiType = PaidIfIncurredBreakdown.Type.Yes;
					bdCalcValues.eptType = ExtPriceTaxType.Total;
					double totalPWI = Totals.CalculateSum(bdCalcValues);

					// Sales Tax PWI 
					_salesTaxPWIAmount.Set(covId, i, totalPWI);
					_salesTaxPWIAmount.RoundingPlacesForTotals = 2;

					// Each part is rounded before subtracting: 100.456 − 5.004 − 2.013 gives
					// 100.46 − 5.00 − 2.01 = 93.45.
					double salesTaxAmountPwiOnlyNoPfNoBsc = 
						SysMath.Round(totalPWI, 2) - SysMath.Round(_projAmts.PermitsAndFees.CalculateSum(bdCalcValues), 2) -
						SysMath.Round(_projAmts.BSC.CalculateSum(bdCalcValues), 2);

					_salesTaxAmountPwiOnlyNoPfNoBsc.Set(covId, i, salesTaxAmountPwiOnlyNoPfNoBsc);
					_salesTaxAmountPwiOnlyNoPfNoBsc.RoundingPlacesForTotals = 2;

					bdCalcValues.piiType = PaidIfIncurredBreakdown.Type.All;
					bdCalcValues.eptType = ExtPriceTaxType.Total;
					double total = Totals.CalculateSum(bdCalcValues);

					// Sales Tax Total = Total = salesTaxAmount
					_salesTaxAmount.Set(covId, i, total);
					_salesTaxAmount.RoundingPlacesForTotals = 2;

					// Same shape as the PWI-only amount, now with piiType All.
					double salesTaxAmountWNoPfNoBsc =    
						SysMath.Round(total, 2) - SysMath.Round(_projAmts.PermitsAndFees.CalculateSum(bdCalcValues), 2) -
						SysMath.Round(_projAmts.BSC.CalculateSum(bdCalcValues), 2);
					_salesTaxAmountNoPfNoBsc.Set(covId, i, salesTaxAmountWNoPfNoBsc);
					_salesTaxAmountNoPfNoBsc.RoundingPlacesForTotals = 2;

					bdCalcValues.piiType = PaidIfIncurredBreakdown.Type.No;
					double totalNoPWI = Totals.CalculateSum(bdCalcValues);
					// Sales Tax PWI/NPWI 
					_salesTaxNoPwiAmount.Set(covId, i, totalNoPWI);
					_salesTaxNoPwiAmount.RoundingPlacesForTotals = 2;

					// Saves eptType Total so FactoredTotal applies only to the factored sum; the
					// permits-and-fees and fee sums after it run with Total again.
					ExtPriceTaxType prev = bdCalcValues.eptType;

					bdCalcValues.eptType = ExtPriceTaxType.FactoredTotal;
					var factoredTotalNoPWI = Totals.CalculateSum(bdCalcValues);
					_factoredSalesTaxNoPwiAmount.Set(covId, i, factoredTotalNoPWI);
					_factoredSalesTaxNoPwiAmount.RoundingPlacesForTotals = 2;

					bdCalcValues.eptType = prev;

					// Sales Tax [PWI(NPWI)], No B&F
					double salesTaxAmountNoPwiNoPf =
						SysMath.Round(totalNoPWI - _projAmts.PermitsAndFees.CalculateSum(bdCalcValues), 2);
					_salesTaxAmountNoPwiNoPf.Set(covId, i, salesTaxAmountNoPwiNoPf);

					// Sales Tax [PWI(NPWI)], No B&F, No Addl Charges
					double salesTaxAmountNoPwiNoAddlCharges = salesTaxAmountNoPwiNoPf +
						SysMath.Round(_projAmts.PriceListFees.CalculateSum(bdCalcValues), 2);
					_salesTaxAmountNoPwiNoAddlCharges.Set(covId, i, SysMath.Round(salesTaxAmountNoPwiNoAddlCharges, 2));

					// Sales Tax [PWI(NPWI)], No B&F, No BSC
					double salesTaxAmountNoPwiNoPfWithBsc =
						SysMath.Round(totalNoPWI, 2) - SysMath.Round(_projAmts.PermitsAndFees.CalculateSum(bdCalcValues), 2) - SysMath.Round(_projAmts.BSC.CalculateSum(bdCalcValues), 2);
					_salesTaxAmountNoPwiNoPfNoBsc.Set(covId, i, salesTaxAmountNoPwiNoPfWithBsc);
					_salesTaxAmountNoPwiNoPfNoBsc.RoundingPlacesForTotals = 2;

					// Sales Tax on Permits And Fees
					bdCalcValues.piiType = PaidIfIncurredBreakdown.Type.All;
					_salesTaxPfAmount.Set(covId, i,
						SysMath.Round(_projAmts.PermitsAndFees.CalculateSum(bdCalcValues), 2));

					// Sales Tax with Non Recovarable Depr. (this includes percentage taxes)
					bdCalcValues.vType = ValueType.NonRecoverableDeprec;
					double salesTaxDeprAmount = SysMath.Round(Totals.CalculateSum(bdCalcValues), 2);
					double salesTaxAmountWNonRecDerp = SysMath.Round(total, 2) - salesTaxDeprAmount;
					_salesTaxWNonRecDeprAmount.Set(covId, i, salesTaxAmountWNonRecDerp);


					// Sales Tax with Non Recovarable Depr NO PWI. (this includes percentage taxes)
					bdCalcValues.piiType = PaidIfIncurredBreakdown.Type.No;
					var salesTaxDeprAmountNoPWI = SysMath.Round(Totals.CalculateSum(bdCalcValues), 2);
					double salesTaxAmountNPWIWNonRecDerp = SysMath.Round(totalNoPWI, 2) - salesTaxDeprAmountNoPWI;
					_salesTaxNoPWIWNonRecDeprAmount.Set(covId, i, salesTaxAmountNPWIWNonRecDerp);

					// Restores RCV and All so the contract-supply sums below are not limited to
					// depreciation or no-PWI amounts.
					bdCalcValues.vType = ValueType.RCV;
					bdCalcValues.piiType = PaidIfIncurredBreakdown.Type.All;

					// Sales Tax contracted supplied
					bdCalcValues.eptType = ExtPriceTaxType.ContSupply;
					double salesTaxContSuppliedAmount = Totals.CalculateSum(bdCalcValues);
					_salesTaxContSuppliedAmount.Set(covId, i, salesTaxContSuppliedAmount);

					ISalesTaxDoc taxDoc = taxes.Items.ElementAtOrDefault(i); // We have to assume the index matches
					// filtersTo is true only when a tax document exists at this index and reports
					// material-only. Otherwise every DivMat amount for this index is stored as 0;
					// with three tax documents and _numTaxes of four, the fourth index stores
					// zeros.
					bool filtersTo = taxDoc != null && taxDoc.IsMaterialOnlyTax();
					double salesTaxCSDivMat = filtersTo ? salesTaxContSuppliedAmount : 0;
					_salesTaxCSDivMatAmount.Set(covId, i, salesTaxCSDivMat);

					bdCalcValues.eptType = ExtPriceTaxType.ContSupplyAddons;
					double salesTaxCSDivMatOnAddOns = Totals.CalculateSum(bdCalcValues);
					double salesTaxCSDivMatOnAddonsAmount = filtersTo ? salesTaxCSDivMatOnAddOns : 0;
					_salesTaxCSDivMatOnAddonsAmount.Set(covId, i, salesTaxCSDivMatOnAddonsAmount);

					//Non Contracted supplied
					bdCalcValues.eptType = ExtPriceTaxType.NonContSupply;
					double salesTaxNonContSuppliedTotal = Totals.CalculateSum(bdCalcValues);
					// The non-contract amount is rounded to two places only when the estimate's
					// UseFixedCodeForDefect check for this flag returns true; otherwise the raw
					// sum is stored.
					double salesTaxNonContSuppliedAmount = _projAmts.EstData.Estimate.UseFixedCodeForDefect(DefectFlags.Defect51664)
						? SysMath.Round(salesTaxNonContSuppliedTotal, 2)
						: salesTaxNonContSuppliedTotal;
					_salesTaxNonContSuppliedAmount.Set(covId, i, salesTaxNonContSuppliedAmount);
					double salesTaxNCSDivMat = filtersTo ? salesTaxNonContSuppliedAmount : 0;
					_salesTaxNCSDivMatAmount.Set(covId, i, salesTaxNCSDivMat);

					//Non Contracted supplied addons
					bdCalcValues.eptType = ExtPriceTaxType.NonContSupplyAddons;
					double salesTaxNCSDivMatOnAddons = Totals.CalculateSum(bdCalcValues);
					double salesTaxNCSDivMatOnAddonsAmount = filtersTo ? salesTaxNCSDivMatOnAddons : 0;
					_salesTaxNCSDivMatOnAddonsAmount.Set(covId, i, salesTaxNCSDivMatOnAddonsAmount);

					// Sales Tax material
					double salesTaxMaterialAmount = salesTaxContSuppliedAmount + 
						(_projAmts.EstData.Estimate.UseFixedCodeForDefect(DefectFlags.Defect27_2ResetReprice)
						? salesTaxNonContSuppliedTotal
						: salesTaxNonContSuppliedAmount);
					// Material tax is the contract-supplied sum plus the non-contract sum. With
					// the second flag check true, that sum is the raw total; otherwise it is the
					// possibly rounded amount from above.
					_salesTaxMaterialAmount.Set(covId, i, salesTaxMaterialAmount);

					// Sales Tax non material
					double salesTaxNonMaterialAmount = salesTaxSubtotal - salesTaxMaterialAmount;
					// Non-material is the sales-tax subtotal minus material: 50.00 − 30.00 =
					// 20.00.
					_salesTaxNonMaterialAmount.Set(covId, i, salesTaxNonMaterialAmount);

					bdCalcValues.eptType = ExtPriceTaxType.Addons;
					var salesTaxAddonsTotal = Totals.CalculateSum(bdCalcValues);
					_salesTaxAddonsAmount.Set(covId, i, salesTaxAddonsTotal);

					// Subtracts the unfiltered contract and non-contract add-on sums even when
					// filtersTo is false: 12.00 − 4.00 − 3.00 = 5.00.
					var salesTaxNonMaterialOnAddOns = salesTaxAddonsTotal - salesTaxCSDivMatOnAddOns - salesTaxNCSDivMatOnAddons;
					_salesTaxNonMaterialOnAddonsAmount.Set(covId, i, salesTaxNonMaterialOnAddOns);

					bdCalcValues.piiType = PaidIfIncurredBreakdown.Type.No;
					bdCalcValues.eptType = ExtPriceTaxType.Addons;
					_salesTaxAddonsAmountNoPWI.Set(covId, i, Totals.CalculateSum(bdCalcValues));

					// The ACV sum keeps piiType No from the step above; the next step returns to
					// All before the ACV-only-subtract-non-recoverable sum.
					bdCalcValues.vType = ValueType.ACV;
					bdCalcValues.eptType = ExtPriceTaxType.Addons;
					_salesTaxAddonsACVAmount.Set(covId, i, Totals.CalculateSum(bdCalcValues));

					bdCalcValues.piiType = PaidIfIncurredBreakdown.Type.All;
					bdCalcValues.vType = ValueType.ACVOnlySubtractNonRecoverable;
					_salesTaxAddonsMinusNRDeprAmount.Set(covId, i, Totals.CalculateSum(bdCalcValues));

					// The add-on tax is split by depreciation kind, each part rounded to two
					// places, still under piiType All.
					bdCalcValues.vType = ValueType.RecoverableDeprec;
					bdCalcValues.eptType = ExtPriceTaxType.Addons;
					_salesTaxAddonsRecDeprAmount.Set(covId, i, SysMath.Round(Totals.CalculateSum(bdCalcValues), 2));

					bdCalcValues.vType = ValueType.NonRecoverableDeprec;
					_salesTaxAddonsNonRecDeprAmount.Set(covId, i, SysMath.Round(Totals.CalculateSum(bdCalcValues), 2));

					bdCalcValues.vType = ValueType.Deprec;
					_salesTaxAddonsDeprAmount.Set(covId, i, SysMath.Round(Totals.CalculateSum(bdCalcValues), 2));

					bdCalcValues.piiType = PaidIfIncurredBreakdown.Type.Yes;
					bdCalcValues.vType = ValueType.RCV;
					bdCalcValues.eptType = ExtPriceTaxType.Addons;
					_salesTaxOnAddonsOnPWIAmount.Set(covId, i, SysMath.Round(Totals.CalculateSum(bdCalcValues), 2));

					bdCalcValues.piiType = PaidIfIncurredBreakdown.Type.All;
					// The total tax is split the same way by depreciation kind, using eptType
					// Total.
					bdCalcValues.vType = ValueType.Deprec;
					bdCalcValues.eptType = ExtPriceTaxType.Total;
					_salesTaxOnDeprAmount.Set(covId, i, SysMath.Round(Totals.CalculateSum(bdCalcValues), 2));

					bdCalcValues.vType = ValueType.RecoverableDeprec;
					_salesTaxOnRecDeprAmount.Set(covId, i, SysMath.Round(Totals.CalculateSum(bdCalcValues), 2));

					bdCalcValues.vType = ValueType.NonRecoverableDeprec;
					_salesTaxOnNRecDeprAmount.Set(covId, i, SysMath.Round(Totals.CalculateSum(bdCalcValues), 2));

					bdCalcValues.vType = ValueType.RCV;
					// From here the same figures are taken again as taxable bases through the Base
					// price types, mostly rounded to two places.
					bdCalcValues.eptType = ExtPriceTaxType.SubtotalBase;
					_salesTaxLineItemBase.Set(covId, i, SysMath.Round(Subtotals.CalculateSum(bdCalcValues), 2));

					// Sales Tax Subtotal
					double salesTaxSubtotalBase = SysMath.Round(Totals.CalculateSum(bdCalcValues), 2);
					_salesTaxSubtotalBase.Set(covId, i, salesTaxSubtotalBase);

					bdCalcValues.piiType = PaidIfIncurredBreakdown.Type.Yes;
					_salesTaxSubtotalPWIBase.Set(covId, i, Totals.CalculateSum(bdCalcValues));
					_salesTaxSubtotalPWIBase.RoundingPlacesForTotals = 2;

					bdCalcValues.piiType = PaidIfIncurredBreakdown.Type.No;
					_salesTaxSubtotalNoPwiNoPfBase.Set(covId, i,
						Totals.CalculateSum(bdCalcValues) - _projAmts.PermitsAndFees.CalculateSum(bdCalcValues));
					_salesTaxSubtotalNoPwiNoPfBase.RoundingPlacesForTotals = 2;

					bdCalcValues.piiType = PaidIfIncurredBreakdown.Type.Yes;
					bdCalcValues.eptType = ExtPriceTaxType.TotalBase;
					_salesTaxPWIBase.Set(covId, i, SysMath.Round(Totals.CalculateSum(bdCalcValues), 2));

					bdCalcValues.piiType = PaidIfIncurredBreakdown.Type.All;
					bdCalcValues.eptType = ExtPriceTaxType.TotalBase;
					_salesTaxBase.Set(covId, i, SysMath.Round(Totals.CalculateSum(bdCalcValues), 2));

					bdCalcValues.piiType = PaidIfIncurredBreakdown.Type.No;
					_salesTaxNoPwiBase.Set(covId, i, SysMath.Round(Totals.CalculateSum(bdCalcValues), 2));

					bdCalcValues.vType = ValueType.RCV;
					bdCalcValues.eptType = ExtPriceTaxType.TotalBase;
					_salesTaxBaseNoPwiNoPf.Set(covId, i, SysMath.Round(
						Totals.CalculateSum(bdCalcValues) - _projAmts.PermitsAndFees.CalculateSum(bdCalcValues), 2));

					bdCalcValues.piiType = PaidIfIncurredBreakdown.Type.All;
					_salesTaxPfBase.Set(covId, i,
						SysMath.Round(_projAmts.PermitsAndFees.CalculateSum(bdCalcValues), 2));

					bdCalcValues.vType = ValueType.RCV;
					bdCalcValues.eptType = ExtPriceTaxType.AddonsBase;
					double salesTaxAddonsBase = SysMath.Round(Totals.CalculateSum(bdCalcValues), 2);
					_salesTaxAddonsBase.Set(covId, i, salesTaxAddonsBase);

					bdCalcValues.piiType = PaidIfIncurredBreakdown.Type.No;
					bdCalcValues.vType = ValueType.RCV;
					bdCalcValues.eptType = ExtPriceTaxType.AddonsBase;
					_salesTaxAddonsBaseNoPWI.Set(covId, i, SysMath.Round(Totals.CalculateSum(bdCalcValues), 2));

					bdCalcValues.vType = ValueType.ACV;
					bdCalcValues.eptType = ExtPriceTaxType.AddonsBase;
					_salesTaxAddonsACVBase.Set(covId, i, Totals.CalculateSum(bdCalcValues));

					bdCalcValues.piiType = PaidIfIncurredBreakdown.Type.All;
					bdCalcValues.vType = ValueType.ACVOnlySubtractNonRecoverable;
					_salesTaxAddonsMinusNRDeprBase.Set(covId, i, SysMath.Round(Totals.CalculateSum(bdCalcValues), 2));

					bdCalcValues.vType = ValueType.RCV;
					// Unlike the non-contract base below, the contract-supply base is rounded
					// before it is stored and reused.
					bdCalcValues.eptType = ExtPriceTaxType.ContSupplyBase;
					double salesTaxContSuppliedBase = SysMath.Round(Totals.CalculateSum(bdCalcValues), 2);
					_salesTaxContSuppliedBase.Set(covId, i, salesTaxContSuppliedBase);

					bdCalcValues.eptType = ExtPriceTaxType.ContSupplyAddonsBase;
					double salesTaxCSDivMatBase = Totals.CalculateSum(bdCalcValues);
					double salesTaxCSDivMatAmountBase = filtersTo ? salesTaxContSuppliedBase : 0;
					_salesTaxCSDivMatBase.Set(covId, i, salesTaxCSDivMatAmountBase);
					double salesTaxCSDivMatOnAmountAmountBase = filtersTo ? salesTaxCSDivMatBase : 0;
					_salesTaxCSDivMatOnAddonsBase.Set(covId, i, salesTaxCSDivMatOnAmountAmountBase);
					bdCalcValues.eptType = ExtPriceTaxType.ContSupplyAddonsBase;
					double salesTaxCSDivMatOnAddonsBase = filtersTo ? SysMath.Round(Totals.CalculateSum(bdCalcValues), 2) : 0;
					_salesTaxCSDivMatOnAddonsBase.Set(covId, i, salesTaxCSDivMatOnAddonsBase);

					// Non Contracted supplied
					bdCalcValues.eptType = ExtPriceTaxType.NonContSupplyBase;
					double salesTaxNonContSuppliedBase = Totals.CalculateSum(bdCalcValues);
					_salesTaxNonContSuppliedBase.Set(covId, i, salesTaxNonContSuppliedBase);

					//Non Contracted supplied addons

					bdCalcValues.eptType = ExtPriceTaxType.NonContSupplyAddonsBase;
					double salesTaxNCSDivMatOnAddonsBase = Totals.CalculateSum(bdCalcValues);
					double salesTaxNCSDivMatAmountBase = filtersTo ? salesTaxNonContSuppliedBase : 0;
					_salesTaxNCSDivMatBase.Set(covId, i, salesTaxNCSDivMatAmountBase);
					double salesTaxNCSDivMatOnAddonsAmountBase = filtersTo ? salesTaxNCSDivMatOnAddonsBase : 0;
					_salesTaxNCSDivMatOnAddonsBase.Set(covId, i, salesTaxNCSDivMatOnAddonsAmountBase);

					// Sales Tax material
					double salesTaxMaterialBase = Calculate.Mat(salesTaxContSuppliedBase, salesTaxNonContSuppliedBase);
					_salesTaxMaterialBase.Set(covId, i, salesTaxMaterialBase);

					// Sales Tax non material
					double salesTaxNonMaterialBase = salesTaxSubtotalBase - salesTaxMaterialBase;
					_salesTaxNonMaterialBase.Set(covId, i, salesTaxNonMaterialBase);

					
					// Non-material add-on base is the add-on base minus the contract-supply add-on
					// base sum and the non-contract add-on base sum, both taken without the
					// filtersTo check.
					double salesTaxNonMaterialValue = salesTaxAddonsBase - salesTaxCSDivMatBase - salesTaxNCSDivMatOnAddonsBase;
					_salesTaxNonMaterialOnAddonsBase.Set(covId, i, salesTaxNonMaterialValue);
				}
			}
		}
	}
}
