/*
 * Fills the per-coverage report totals from activity breakdowns, one coverage key of _covs at a
 * time. CalculateSubtotals builds subtotals from item and BSC totals and adds overhead and profit
 * summed from two breakdowns. Its non-contractor-supplied total adds
 * _salesTaxNonContSuppliedAmount, which CalculateSalesTaxesByCov writes, so that total includes
 * tax only once the tax pass has filled that coverage. CalculateSalesTaxesByCov loops over every
 * coverage and tax index and stores tax amounts and taxable bases. It reuses one query object
 * whose filters are switched between CalculateSum calls, and derives several results by
 * subtracting permits-and-fees and BSC sums taken from _projAmts.
 */
using System;
using System.Linq;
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
        /// Overhead and profit are each summed from subTotals and bsc and rounded to cents once,
        /// after adding; e.g. overhead 10.004 + 5.003 = 15.007 gives 15.01, where rounding each
        /// part first would give 15.00.
        /// </summary>
        private void CalculateSubtotals(ActivityBreakdown subTotals, ActivityBreakdown bsc)
        {
            // One query object serves every coverage; the collection is sized for one entry
            // because each pass filters on a single coverage.
            var actBDCalcValues = new ActBDCalcSumValues()
            {
                vType = ValueType.RCV,
                CoveragesAndSublimits = new CoverageAndSublimitCollection(1)
            };

            // The count is read once and keys are taken by position, so _covs must not change
            // while this loop runs.
            for (int nCov = _covs.Count, i = 0; i < nCov; i++)
            {
                int covId = _covs.Keys[i];
                // Each subtotal collection is keyed by covId and combines the item total with the
                // matching BSC total for that coverage.
                _subtotal.Set(covId,
                    _itemTotal.GetAmountByID(covId) + _bsc.GetAmountByID(covId));
                _subtotalPWI.Set(covId,
                    _itemTotalPWI.GetAmountByID(covId) + _bscPWI.GetAmountByID(covId));
                // The no-PWI BSC part comes from GetBSCNoPWIByCov rather than from a stored
                // collection like the other two subtotals.
                _subtotalNoPWI.Set(covId,
                    _itemTotalNoPWI.GetAmountByID(covId) + GetBSCNoPWIByCov(covId));
                _factoredSubtotalNoPwi.Set(covId, _factoredItemTotalNoPWI.GetAmountByID(covId));

                // ClearThenAdd drops the previous coverage, so each CalculateSum below is limited
                // to covId alone.
                actBDCalcValues.CoveragesAndSublimits.ClearThenAdd(covId, null);
                actBDCalcValues.epType = ExtPriceType.Overhead;

                // The same filter is applied to both breakdowns so their overhead parts can be
                // added.
                double overheadSum = subTotals.CalculateSum(actBDCalcValues); 
                double overheadBscSum = bsc.CalculateSum(actBDCalcValues);
                double overheadTotal = SysMath.Round(overheadSum + overheadBscSum, 2);

                // Only epType changes here; the coverage filter and RCV value type set above still
                // apply.
                actBDCalcValues.epType = ExtPriceType.Profit;
                double profitSum = subTotals.CalculateSum(actBDCalcValues); 
                double profitBscSum = bsc.CalculateSum(actBDCalcValues);
                double profitTotal = SysMath.Round(profitSum + profitBscSum, 2);

                // Worked example: subtotal 1000.00 with overhead 100.00 and profit 50.00 stores
                // 1150.00.
                _subtotalWithAddons.Set(covId, SysMath.Round(_subtotal.GetAmountByID(covId) + overheadTotal + profitTotal, 2));

                // Total for Non-Cont Supplied line item sales tax
                actBDCalcValues.epType = ExtPriceType.MatNonContSupply;
                // The material sum is rounded to cents before the tax stored under covId as left
                // key is added; that tax is written per tax index by CalculateSalesTaxesByCov.
                double nonContSuppliedTotal = SysMath.Round(subTotals.CalculateSum(actBDCalcValues), 2) +
                    _salesTaxNonContSuppliedAmount.GetTotalByLeftID(covId);
                _nonContSuppliedTotalWithTax.Set(covId, nonContSuppliedTotal);
            }
        }

        /// <summary>
        /// For each coverage and tax index, the first block computes tax amounts with the Subtotal,
        /// Total, ContSupply and Addons tax types, and the second computes taxable bases with the
        /// matching Base types. Filters carry over between steps, so each CalculateSum uses
        /// whatever piiType, vType and eptType the steps before it left; reordering blocks changes
        /// which filter a sum uses.
        /// </summary>
        private void CalculateSalesTaxesByCov(ActivityBreakdown totals, ActivityBreakdown subtotals, ISalesTaxesDoc taxes)
        {
            // epType stays Taxes for the whole method, and pieces are not rounded in ACV sums.
            var actBDCalcValues = new ActBDCalcSumValues()
            {
                vType = ValueType.RCV,
                epType = ExtPriceType.Taxes,
                roundPiecesInAcvCalculation = false,
                CoveragesAndSublimits = new CoverageAndSublimitCollection(1),
            };

            for (int nCov = _covs.Count, i = 0; i < nCov; i++)
            {
                int covId = _covs.Keys[i];

                actBDCalcValues.CoveragesAndSublimits.ClearThenAdd(covId, null);

                // taxNum selects which tax each sum is taken for, and the same index is used as
                // the second key of every collection set below.
                for (int taxNum = 0; taxNum < _numTaxes; ++taxNum)
                {
                    actBDCalcValues.taxNum = taxNum;

                    // Calculate sales taxes for Subtotal, PWI, No PWI, Addons by Coverage for the report totals table

                    actBDCalcValues.vType = ValueType.RCV;

					actBDCalcValues.eptType = ExtPriceTaxType.Subtotal;
					// This sum comes from the subtotals breakdown; later tax totals come from
					// totals.
					_salesTaxLineItemAmount.Set(covId, taxNum, subtotals.CalculateSum(actBDCalcValues));
					_salesTaxLineItemAmount.RoundingPlacesForTotals = 2;

					actBDCalcValues.replServType = ReplServicesBreakdown.Type.ReplServ;
                    _salesTaxItemReplServAmount.Set(covId, taxNum, subtotals.CalculateSum(actBDCalcValues));
                    _salesTaxItemReplServAmount.RoundingPlacesForTotals = 2;

                    actBDCalcValues.replServType = ReplServicesBreakdown.Type.Both;
					// subTotalAmount is kept for the non-material amount computed further down.
					double subTotalAmount = totals.CalculateSum(actBDCalcValues);
					// NOTE: totals.CalculateSum(actBDCalcValues) is rounded in ActivityBreakdowns once per tax
					_salesTaxSubtotalAmount.Set(covId, taxNum, subTotalAmount);
                    _salesTaxSubtotalAmount.RoundingPlacesForTotals = 2;

                    actBDCalcValues.piiType = PaidIfIncurredBreakdown.Type.Yes;
                    _salesTaxSubtotalPWIAmount.Set(covId, taxNum, totals.CalculateSum(actBDCalcValues));
                    _salesTaxSubtotalPWIAmount.RoundingPlacesForTotals = 2;

                    actBDCalcValues.piiType = PaidIfIncurredBreakdown.Type.No;
                    // Permits-and-fees tax is taken with the same no-PWI filter and subtracted,
                    // unrounded.
                    _salesTaxSubtotalNoPwiNoPfAmount.Set(covId, taxNum, totals.CalculateSum(actBDCalcValues) - _projAmts.PermitsAndFees.CalculateSum(actBDCalcValues));
                    _salesTaxSubtotalNoPwiNoPfAmount.RoundingPlacesForTotals = 2;

                    actBDCalcValues.piiType = PaidIfIncurredBreakdown.Type.Yes;
                    actBDCalcValues.eptType = ExtPriceTaxType.Total;
                    double totalPwi = totals.CalculateSum(actBDCalcValues);
                    _salesTaxPWIAmount.Set(covId, taxNum, totalPwi);
                    _salesTaxPWIAmount.RoundingPlacesForTotals = 2;

                    // Each term is rounded to cents before subtracting; e.g. 120.004, 20.003 and
                    // 10.001 give 120.00 - 20.00 - 10.00 = 90.00.
                    var totalPwiNoPfNoBsc = SysMath.Round(totalPwi, 2) -
                        SysMath.Round(_projAmts.PermitsAndFees.CalculateSum(actBDCalcValues), 2) -
                        SysMath.Round(_projAmts.BSC.CalculateSum(actBDCalcValues), 2);
                    _salesTaxAmountPwiOnlyNoPfNoBsc.Set(covId, taxNum, totalPwiNoPfNoBsc);
                    _salesTaxAmountPwiOnlyNoPfNoBsc.RoundingPlacesForTotals = 2;

                    // Switching to All covers PWI and non-PWI items together; eptType stays Total.
                    actBDCalcValues.piiType = PaidIfIncurredBreakdown.Type.All;
                    actBDCalcValues.eptType = ExtPriceTaxType.Total;
                    double totalAll = totals.CalculateSum(actBDCalcValues);
                    _salesTaxAmount.Set(covId, taxNum, totalAll);
                    _salesTaxAmount.RoundingPlacesForTotals = 2;

                    var totalAllNoPfNoBsc = SysMath.Round(totalAll, 2) -
                        SysMath.Round(_projAmts.PermitsAndFees.CalculateSum(actBDCalcValues), 2) -
                        SysMath.Round(_projAmts.BSC.CalculateSum(actBDCalcValues), 2);
                    _salesTaxAmountNoPfNoBsc.Set(covId, taxNum, totalAllNoPfNoBsc);
                    _salesTaxAmountNoPfNoBsc.RoundingPlacesForTotals = 2;

                    actBDCalcValues.piiType = PaidIfIncurredBreakdown.Type.No;
                    double totalNoPwi = totals.CalculateSum(actBDCalcValues);
                    _salesTaxNoPwiAmount.Set(covId, taxNum, totalNoPwi);
                    _salesTaxNoPwiAmount.RoundingPlacesForTotals = 2;

                    // The Total tax type is saved and restored so the permits-and-fees subtraction
                    // just below still uses Total and not FactoredTotal.
                    var origEptType = actBDCalcValues.eptType;
                    actBDCalcValues.eptType = ExtPriceTaxType.FactoredTotal;
                    double factoredTotalNoPwi = totals.CalculateSum(actBDCalcValues);
                    _factoredSalesTaxNoPwiAmount.Set(covId, taxNum, factoredTotalNoPwi);
                    _factoredSalesTaxNoPwiAmount.RoundingPlacesForTotals = 2;
                    actBDCalcValues.eptType = origEptType;

                    // Unlike the no-BSC variants, this subtracts unrounded values and rounds the
                    // difference once.
                    var totalNoPwiNoPf = SysMath.Round(totalNoPwi -
                        _projAmts.PermitsAndFees.CalculateSum(actBDCalcValues), 2);
                    _salesTaxAmountNoPwiNoPf.Set(covId, taxNum, totalNoPwiNoPf);

                    // Total for non-perm fees PriceListFees line items with sales tax
                    // NOTE: PriceListFees since PF are already counted with Pfs if sales tax was on them
                    var totalNoPwiNoPfWithPlf = totalNoPwiNoPf + SysMath.Round(_projAmts.PriceListFees.CalculateSum(actBDCalcValues), 2);
                    // The price-list-fees tax is rounded before being added and the sum is rounded
                    // again before storing.
                    _salesTaxAmountNoPwiNoAddlCharges.Set(
                        covId, taxNum, SysMath.Round(totalNoPwiNoPfWithPlf, 2));

                    var totalNoPwiNoPfNoBsc = SysMath.Round(totalNoPwi, 2) -
                        SysMath.Round(_projAmts.PermitsAndFees.CalculateSum(actBDCalcValues), 2) -
                        SysMath.Round(_projAmts.BSC.CalculateSum(actBDCalcValues), 2);
                    _salesTaxAmountNoPwiNoPfNoBsc.Set(covId, taxNum, totalNoPwiNoPfNoBsc);
                    _salesTaxAmountNoPwiNoPfNoBsc.RoundingPlacesForTotals = 2;


                    // Permits-and-fees tax is stored for all items, regardless of PWI.
                    actBDCalcValues.piiType = PaidIfIncurredBreakdown.Type.All;
                    _salesTaxPfAmount.Set(covId, taxNum, SysMath.Round(_projAmts.PermitsAndFees.CalculateSum(actBDCalcValues), 2));

                    // WithNonRecoverableDepreciation = solely all total sales tax
                    //
                    // WithoutNonRecoverableDepreciation - the amount left over after we subtract the 
                    //   non-recoverable (depreciation) sales tax
                    actBDCalcValues.vType = ValueType.NonRecoverableDeprec;
                    // With piiType All and eptType Total, this is the non-recoverable depreciation
                    // tax; e.g. total tax 80.00 and 5.00 of it non-recoverable stores 75.00.
                    double totalWithNonRecDepr =
                        SysMath.Round(totals.CalculateSum(actBDCalcValues), 2);
                    double taxWithNonRecDepr =
                        SysMath.Round(totalAll, 2) - totalWithNonRecDepr;
                    _salesTaxWNonRecDeprAmount.Set(covId, taxNum, taxWithNonRecDepr);

                    // true for no PWI
                    actBDCalcValues.piiType = PaidIfIncurredBreakdown.Type.No;
                    // Only piiType changes; vType is still NonRecoverableDeprec.
                    double totalWithNonRecDeprNoPwi =
                        SysMath.Round(totals.CalculateSum(actBDCalcValues), 2);
                    // The no-PWI variant subtracts from the no-PWI total, which like the all-items
                    // total above includes the permit and fee tax.
                    double taxWithNonRecDeprNoPwi =
                        SysMath.Round(totalNoPwi, 2) - totalWithNonRecDeprNoPwi;
                    _salesTaxNoPWIWNonRecDeprAmount.Set(covId, taxNum, taxWithNonRecDeprNoPwi);

                    // RCV is restored before the contractor-supplied sums, which would otherwise
                    // be taken on non-recoverable depreciation.
                    actBDCalcValues.vType = ValueType.RCV;

                    actBDCalcValues.piiType = PaidIfIncurredBreakdown.Type.All;
                    actBDCalcValues.eptType = ExtPriceTaxType.ContSupply;
                    double contSuppliedAmount = totals.CalculateSum(actBDCalcValues);
                    _salesTaxContSuppliedAmount.Set(covId, taxNum, contSuppliedAmount);

                    // ElementAtOrDefault yields null when taxNum is past the end of taxes.Items;
                    // isMatTax is then false and every DivMat amount below stores 0.
                    ISalesTaxDoc curTax = taxes.Items.ElementAtOrDefault(taxNum);
                    bool isMatTax = (curTax != null && curTax.IsMaterialOnlyTax());

                    // Cont Supp Materials Only tax gets the Cont Supp tax total... will be 0 for a regular sales tax
                    double csDivMatAmount = isMatTax ? contSuppliedAmount : 0;
                    _salesTaxCSDivMatAmount.Set(covId, taxNum, csDivMatAmount);

                    actBDCalcValues.eptType = ExtPriceTaxType.ContSupplyAddons;
                    double csAddonsTotal = totals.CalculateSum(actBDCalcValues);
                    var csDivMatAmountOnAddons = isMatTax ? csAddonsTotal : 0;
                    _salesTaxCSDivMatOnAddonsAmount.Set(covId, taxNum, csDivMatAmountOnAddons);

                    actBDCalcValues.eptType = ExtPriceTaxType.NonContSupply;
                    double nonContSuppliedAmount = totals.CalculateSum(actBDCalcValues);

                    // When the estimate reports the Defect51664 flag the non-contractor-supplied
                    // tax is rounded to cents; otherwise the raw sum is kept, and that choice also
                    // feeds ncsDivMatAmount.
                    double nonContSuppliedAmountRounded = _projAmts.EstData.Estimate.UseFixedCodeForDefect(DefectFlags.Defect51664) ?
                        SysMath.Round(nonContSuppliedAmount, 2) : nonContSuppliedAmount;
                    _salesTaxNonContSuppliedAmount.Set(covId, taxNum, nonContSuppliedAmountRounded);
                    var ncsDivMatAmount = isMatTax ? nonContSuppliedAmountRounded : 0;
                    _salesTaxNCSDivMatAmount.Set(covId, taxNum, ncsDivMatAmount);

                    actBDCalcValues.eptType = ExtPriceTaxType.NonContSupplyAddons;
                    double ncsAddonsTotal = totals.CalculateSum(actBDCalcValues);
                    var ncsDivMatAmountOnAddons = isMatTax ? ncsAddonsTotal : 0;
                    _salesTaxNCSDivMatOnAddonsAmount.Set(covId, taxNum, ncsDivMatAmountOnAddons);

                    // Total for Material/Non-Material BR sales tax
                    double matAmount = contSuppliedAmount + (_projAmts.EstData.Estimate.UseFixedCodeForDefect(DefectFlags.Defect27_2ResetReprice) ?
                        nonContSuppliedAmount : nonContSuppliedAmountRounded);
                    // The non-contractor-supplied part is the raw sum when Defect27_2ResetReprice
                    // is reported, else the value chosen above; e.g. contractor 10.00 and
                    // non-contractor 4.006 give 14.006 or, with rounding, 14.01.
                    _salesTaxMaterialAmount.Set(covId, taxNum, matAmount);
					
                    // Non-material tax is what remains of the Total-type subtotal after material;
                    // e.g. 50.00 - 14.01 = 35.99.
                    double nonMatAmount = subTotalAmount - matAmount;
                    _salesTaxNonMaterialAmount.Set(covId, taxNum, nonMatAmount);

                    actBDCalcValues.eptType = ExtPriceTaxType.Addons;
                    double addonsAmount = totals.CalculateSum(actBDCalcValues);
                    _salesTaxAddonsAmount.Set(covId, taxNum, addonsAmount);

					// Add-on tax not on contractor or non-contractor supplied material; e.g. 12.00
					// - 3.00 - 2.00 = 7.00.
					double nonMatAddonsAmount = addonsAmount - csAddonsTotal - ncsAddonsTotal;
					_salesTaxNonMaterialOnAddonsAmount.Set(covId, taxNum, nonMatAddonsAmount);

                    // No-PWI add-on tax, still on RCV.
                    actBDCalcValues.piiType = PaidIfIncurredBreakdown.Type.No;
                    actBDCalcValues.eptType = ExtPriceTaxType.Addons;
                    _salesTaxAddonsAmountNoPWI.Set(covId, taxNum, totals.CalculateSum(actBDCalcValues));

                    // The ACV add-on tax keeps piiType No from the step above.
                    actBDCalcValues.vType = ValueType.ACV;
                    actBDCalcValues.eptType = ExtPriceTaxType.Addons;
                    _salesTaxAddonsACVAmount.Set(covId, taxNum, totals.CalculateSum(actBDCalcValues));

                    // piiType returns to All for the remaining add-on depreciation sums.
                    actBDCalcValues.piiType = PaidIfIncurredBreakdown.Type.All;
                    actBDCalcValues.vType = ValueType.ACVOnlySubtractNonRecoverable;
                    _salesTaxAddonsMinusNRDeprAmount.Set(covId, taxNum, totals.CalculateSum(actBDCalcValues));

                    // Recoverable, non-recoverable and total depreciation tax on add-ons are each
                    // rounded to cents when stored.
                    actBDCalcValues.vType = ValueType.RecoverableDeprec;
                    actBDCalcValues.eptType = ExtPriceTaxType.Addons;
                    _salesTaxAddonsRecDeprAmount.Set(covId, taxNum, SysMath.Round(totals.CalculateSum(actBDCalcValues),2));

                    actBDCalcValues.vType = ValueType.NonRecoverableDeprec;
                    _salesTaxAddonsNonRecDeprAmount.Set(covId, taxNum, SysMath.Round(totals.CalculateSum(actBDCalcValues), 2));

                    actBDCalcValues.vType = ValueType.Deprec;
                    _salesTaxAddonsDeprAmount.Set(covId, taxNum, SysMath.Round(totals.CalculateSum(actBDCalcValues), 2));

                    // Add-on tax for PWI items only, on RCV.
                    actBDCalcValues.piiType = PaidIfIncurredBreakdown.Type.Yes;
                    actBDCalcValues.vType = ValueType.RCV;
                    actBDCalcValues.eptType = ExtPriceTaxType.Addons;
                    _salesTaxOnAddonsOnPWIAmount.Set(covId, taxNum, SysMath.Round(totals.CalculateSum(actBDCalcValues), 2));

                    // Depreciation tax on the full total for all items; the two sums after it
                    // split it into recoverable and non-recoverable parts.
                    actBDCalcValues.piiType = PaidIfIncurredBreakdown.Type.All;
                    actBDCalcValues.vType = ValueType.Deprec;
                    actBDCalcValues.eptType = ExtPriceTaxType.Total;
                    _salesTaxOnDeprAmount.Set(covId, taxNum, SysMath.Round(totals.CalculateSum(actBDCalcValues), 2));

                    actBDCalcValues.vType = ValueType.RecoverableDeprec;
                    _salesTaxOnRecDeprAmount.Set(covId, taxNum, SysMath.Round(totals.CalculateSum(actBDCalcValues), 2));

                    actBDCalcValues.vType = ValueType.NonRecoverableDeprec;
                    _salesTaxOnNRecDeprAmount.Set(covId, taxNum, SysMath.Round(totals.CalculateSum(actBDCalcValues), 2));

                    // Calculate sales taxes for Subtotal, PWI, No PWI, Addons by Coverage for the report summary totals table
                    actBDCalcValues.vType = ValueType.RCV;

                    // Base section starts with piiType All, left from the depreciation steps
                    // above; the line-item base comes from subtotals, the rest from totals.
                    actBDCalcValues.eptType = ExtPriceTaxType.SubtotalBase;
                    _salesTaxLineItemBase.Set(covId, taxNum, SysMath.Round(subtotals.CalculateSum(actBDCalcValues), 2));

                    // The rounded subtotal base is kept for the non-material base at the end.
                    double subTotalBase = SysMath.Round(totals.CalculateSum(actBDCalcValues), 2);
                    _salesTaxSubtotalBase.Set(covId, taxNum, subTotalBase);

                    actBDCalcValues.piiType = PaidIfIncurredBreakdown.Type.Yes;
                    _salesTaxSubtotalPWIBase.Set(covId, taxNum, totals.CalculateSum(actBDCalcValues));
                    _salesTaxSubtotalPWIBase.RoundingPlacesForTotals = 2;

                    actBDCalcValues.piiType = PaidIfIncurredBreakdown.Type.No;
                    // Permits-and-fees base is subtracted with the same no-PWI filter and not
                    // rounded before storing.
                    _salesTaxSubtotalNoPwiNoPfBase.Set(covId, taxNum, totals.CalculateSum(actBDCalcValues) - _projAmts.PermitsAndFees.CalculateSum(actBDCalcValues));
                    _salesTaxSubtotalNoPwiNoPfBase.RoundingPlacesForTotals = 2;

                    actBDCalcValues.piiType = PaidIfIncurredBreakdown.Type.Yes;
                    // TotalBase sums are rounded to cents before storing.
                    actBDCalcValues.eptType = ExtPriceTaxType.TotalBase;
                    _salesTaxPWIBase.Set(covId, taxNum, SysMath.Round(totals.CalculateSum(actBDCalcValues), 2));

                    actBDCalcValues.piiType = PaidIfIncurredBreakdown.Type.All;
                    actBDCalcValues.eptType = ExtPriceTaxType.TotalBase;
                    _salesTaxBase.Set(covId, taxNum, SysMath.Round(totals.CalculateSum(actBDCalcValues), 2));

                    actBDCalcValues.piiType = PaidIfIncurredBreakdown.Type.No;
                    _salesTaxNoPwiBase.Set(covId, taxNum, SysMath.Round(totals.CalculateSum(actBDCalcValues), 2));

                    // piiType is still No here, so this is the no-PWI base minus the no-PWI
                    // permits-and-fees base, rounded after subtracting.
                    actBDCalcValues.vType = ValueType.RCV;
                    actBDCalcValues.eptType = ExtPriceTaxType.TotalBase;
                    _salesTaxBaseNoPwiNoPf.Set(covId, taxNum,
                        SysMath.Round(totals.CalculateSum(actBDCalcValues) -
                            _projAmts.PermitsAndFees.CalculateSum(actBDCalcValues), 2));

                    // Permits-and-fees base for all items.
                    actBDCalcValues.piiType = PaidIfIncurredBreakdown.Type.All;
                    _salesTaxPfBase.Set(covId, taxNum,
                        SysMath.Round(_projAmts.PermitsAndFees.CalculateSum(actBDCalcValues), 2));

                    actBDCalcValues.vType = ValueType.RCV;
                    // addonsBase is taken for all items and kept for the non-material add-ons
                    // base.
                    actBDCalcValues.eptType = ExtPriceTaxType.AddonsBase;
                    double addonsBase = SysMath.Round(totals.CalculateSum(actBDCalcValues), 2);
                    _salesTaxAddonsBase.Set(covId, taxNum, addonsBase);

                    actBDCalcValues.piiType = PaidIfIncurredBreakdown.Type.No;
                    actBDCalcValues.vType = ValueType.RCV;
                    actBDCalcValues.eptType = ExtPriceTaxType.AddonsBase;
                    _salesTaxAddonsBaseNoPWI.Set(covId, taxNum, SysMath.Round(totals.CalculateSum(actBDCalcValues), 2));

                    // The ACV add-ons base keeps piiType No from the step above and is stored
                    // unrounded.
                    actBDCalcValues.vType = ValueType.ACV;
                    actBDCalcValues.eptType = ExtPriceTaxType.AddonsBase;
                    _salesTaxAddonsACVBase.Set(covId, taxNum, totals.CalculateSum(actBDCalcValues));

                    // All items again, with non-recoverable depreciation taken off the ACV add-ons
                    // base.
                    actBDCalcValues.piiType = PaidIfIncurredBreakdown.Type.All;
                    actBDCalcValues.vType = ValueType.ACVOnlySubtractNonRecoverable;
                    _salesTaxAddonsMinusNRDeprBase.Set(covId, taxNum, SysMath.Round(totals.CalculateSum(actBDCalcValues), 2));

                    actBDCalcValues.vType = ValueType.RCV;
                    // The contractor-supplied base is rounded; the contractor-supplied add-ons
                    // base below is not.
                    actBDCalcValues.eptType = ExtPriceTaxType.ContSupplyBase;
                    double contSuppliedBase = SysMath.Round(totals.CalculateSum(actBDCalcValues), 2);
                    _salesTaxContSuppliedBase.Set(covId, taxNum, contSuppliedBase);

                    actBDCalcValues.eptType = ExtPriceTaxType.ContSupplyAddonsBase;
                    double csAddonsBase = totals.CalculateSum(actBDCalcValues);

					// As with the amounts, DivMat bases are 0 unless the tax at this index is
					// material-only.
					double csDivMatAmountBase = isMatTax ? contSuppliedBase : 0;
					_salesTaxCSDivMatBase.Set(covId, taxNum, csDivMatAmountBase);
					double csDivMatAmountOnAddonsBase = isMatTax ? csAddonsBase : 0;
					_salesTaxCSDivMatOnAddonsBase.Set(covId, taxNum, csDivMatAmountOnAddonsBase);

					actBDCalcValues.eptType = ExtPriceTaxType.ContSupplyAddonsBase;
					double csDivMatAmountAddonsBase = isMatTax ? SysMath.Round(totals.CalculateSum(actBDCalcValues), 2) : 0;
					_salesTaxCSDivMatOnAddonsBase.Set(covId, taxNum, csDivMatAmountAddonsBase);

					// The non-contractor-supplied base is stored unrounded and reused for the
					// material base.
					actBDCalcValues.eptType = ExtPriceTaxType.NonContSupplyBase;
                    double nonContSuppliedAmountBase = totals.CalculateSum(actBDCalcValues);
                    _salesTaxNonContSuppliedBase.Set(covId, taxNum, nonContSuppliedAmountBase);

                    actBDCalcValues.eptType = ExtPriceTaxType.NonContSupplyAddonsBase;
                    double ncsAddonsBase = totals.CalculateSum(actBDCalcValues);

					// Non-contractor DivMat bases follow the same material-only rule.
					var ncsDivMatAmountBase = isMatTax ? nonContSuppliedAmountBase : 0;
					_salesTaxNCSDivMatBase.Set(covId, taxNum, ncsDivMatAmountBase);
					double ncsDivMatAmountOnAddonsBase = isMatTax ? ncsAddonsBase : 0;
					_salesTaxNCSDivMatOnAddonsBase.Set(covId, taxNum, ncsDivMatAmountOnAddonsBase);

					// ALWAYS THE BASE SALES TAX DOC!
					var matAmountBase = Calculate.Mat(contSuppliedBase, nonContSuppliedAmountBase);
					// Calculate.Mat combines the contractor and non-contractor bases; the
					// non-material base is the rounded subtotal base minus this result.
					_salesTaxMaterialBase.Set(covId, taxNum, matAmountBase);

                    var nonMatAmountBase = subTotalBase - matAmountBase;
                    _salesTaxNonMaterialBase.Set(covId, taxNum, nonMatAmountBase);

                    // Add-ons base not on either material type; e.g. 30.00 - 10.00 - 5.00 = 15.00.
                    var nonMatAddonsAmountBase = addonsBase - csAddonsBase - ncsAddonsBase;
                    _salesTaxNonMaterialOnAddonsBase.Set(covId, taxNum, nonMatAddonsAmountBase);
                }
            }
        }
    }
}
