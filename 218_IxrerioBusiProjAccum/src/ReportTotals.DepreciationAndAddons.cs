/*
 * Computes per-coverage depreciation and overhead-addon figures for the report totals and stores
 * them in the class's per-coverage breakdown fields; neither method returns a value. Both methods
 * walk _covs by index and narrow one reusable ActBDCalcSumValues filter to a single coverage key.
 * Between calls to CalculateSum on the line-item breakdowns, they change the filter's value type,
 * price type and paid-if-incurred fields. Many figures are derived from earlier ones read back
 * with GetAmountByID, so the order of statements within each coverage matters. The filter object
 * is shared across all steps and coverages, so any field that is not reassigned keeps its previous
 * value.
 */
using System;
using Core.Data;
using Core.Interface.ITables;
using Core.Sys;
using Ixrerio.Busi.EstimateData;
using Ixrerio.Busi.Monetary;
using Ixrerio.Busi.PL;
using Ixrerio.Busi.Transfer;
using Ixrerio.Data;
using Ixrerio.Data.ProjPLShared;

namespace Ixrerio.Busi.ProjAccum
{
    public partial class ReportTotals
    {
        /// <summary>
        /// Calculates the depreciation values per coverage: recoverable and non-recoverable depreciation without taxes,
        /// with the tax subtotals and with the taxes applied on depreciation, as well as the depreciation including addons.
        /// The results are stored in the per-coverage breakdowns rather than returned.
        /// The method also calculates the total depreciation values.
        /// </summary>
        /// <param name="totals">The complete list of line items</param>
        /// <param name="taxes">The sales taxes of the project</param>
        void CalculateDepreciation(ActivityBreakdown totals, SalesTaxesDoc taxes)
        {
            // One filter object serves every sum in this method; ClearThenAdd swaps its single
            // coverage each pass, so each CalculateSum is limited to one coverage.
            ActBDCalcSumValues act = new ActBDCalcSumValues()
                                         {
                                             CoveragesAndSublimits = new CoverageAndSublimitCollection(1)
                                         };

            {
                int srcA = _covs.Count, srcB;
                for (srcB = 0; srcB < srcA; srcB++)
                {
                    int j;
                    {
                        j = _covs.Keys[srcB];
                        // Replaces the previous pass's coverage, so every sum in this pass covers
                        // only coverage j.
                        act.CoveragesAndSublimits.ClearThenAdd(j, null);
                    }


                    // First recoverable as well as non recoverable depreciation without taxes
                    {
                        // The Subtotal price type yields depreciation before sales tax; the no-tax
                        // amounts stored here are the basis for every later depreciation total in
                        // this loop.
                        act.epType = ExtPriceType.Subtotal;
                        act.vType = ValueType.RecoverableDeprec;

                        _recDeprecNoTaxes.Set(j, totals.CalculateSum(act));


                    }
                    {
                        act.vType = ValueType.NonRecoverableDeprec;

                        _nonRecDeprecNoTaxes.Set(j, totals.CalculateSum(act));
                    }
                    // Example: 120.004 recoverable and 79.993 non-recoverable give 199.997, which
                    // is rounded to 200.00.
                    double totalDepractiandZeroTaxes = SysMath.Round(_recDeprecNoTaxes.GetAmountByID(j) + _nonRecDeprecNoTaxes.GetAmountByID(j), 2);
                    _totalDeprecNoTaxes.Set(j, totalDepractiandZeroTaxes);


                    {
                        act.eptType = ExtPriceTaxType.Subtotal;
                        act.vType = ValueType.RecoverableDeprec;


                        double sum;
                        // With the new calculation, the tax part comes from
                        // GetTaxTotalWithConstituentsRounded over TaxNumbers at two places;
                        // otherwise it is a single CalculateSum over the Taxes price type with
                        // taxNum -1.
                        if (_useNew28Calc)
                        {
                            sum = (GetTaxTotalWithConstituentsRounded(act, totals, TaxNumbers, 2));
                            
                        }
                        else
                        {
                            act.epType = ExtPriceType.Taxes;
                            act.taxNum = -1;
                            
                            sum = SysMath.Round(totals.CalculateSum(act), 2);
                        }


                        // Recoverable depreciation including tax is the no-tax amount plus the
                        // rounded tax part, e.g. 120.00 + 9.60 = 129.60.
                        _recoverableDeprec.Set(j, SysMath.Round(_recDeprecNoTaxes.GetAmountByID(j) + sum, 2));

                    }
                    {
                        // Only the value type changes here, so this block relies on the price type
                        // and tax number left by the recoverable block; moving it above that block
                        // would change what is summed.
                        act.vType = ValueType.NonRecoverableDeprec;
                        double sum = _useNew28Calc ?
                          GetTaxTotalWithConstituentsRounded(act, totals, TaxNumbers, 2) :
                          SysMath.Round(totals.CalculateSum(act), 2);
                        _nonRecoverableDeprec.Set(j, SysMath.Round(_nonRecDeprecNoTaxes.GetAmountByID(j) + sum, 2));

                    }
                    // Both parts are already rounded to two places, so their sum is stored without
                    // rounding again.
                    _totalDeprec.Set(j, _recoverableDeprec.GetAmountByID(j) + _nonRecoverableDeprec.GetAmountByID(j));

                    // add the depreciation of all taxes applied on depreciation
                    {
                        double deprec1 = 0;
                        double deprec2 = 0;
                        double deprec3 = 0;
                        // The Taxes price type with the Total tax type sums, for the selected tax
                        // number, the depreciation on that tax.
                        act.epType = ExtPriceType.Taxes;
                        act.eptType = ExtPriceTaxType.Total;

                        SalesTaxDoc doc;
                        if (taxes.GetFirst(out doc) && doc != null)
                        {
                            int num = 0;
                            // num advances for every tax in the list, matched or not, so taxNum
                            // stays the tax's position; with taxes A, B and C where only B and C
                            // are OPOnTax, tax numbers 1 and 2 are summed.
                            do
                            {
                                // Only OPOnTax taxes contribute, and each sum is rounded to two
                                // places before it is added.
                                if (doc.TaxOP == SalesTaxDoc.TaxOPType.OPOnTax)
                                {
                                    act.taxNum = num;

                                    act.vType = ValueType.RecoverableDeprec;
                                    deprec1 += SysMath.Round(totals.CalculateSum(act), 2);

                                    act.vType = ValueType.NonRecoverableDeprec;

                                    deprec2 += SysMath.Round(totals.CalculateSum(act), 2);

                                    act.vType = ValueType.Deprec;
                                    deprec3 += SysMath.Round(totals.CalculateSum(act), 2);
                                }
                                num++;

                            } while (taxes.GetNext(ref doc) && doc != null);
                        }

                        _recDeprecWithAddonsOnTaxTaxes.Set(j, _recDeprecNoTaxes.GetAmountByID(j) + deprec1);
                        _nonRecDeprecWithAddonsOnTaxTaxes.Set(j, _nonRecDeprecNoTaxes.GetAmountByID(j) + deprec2);
                        // The total takes the Deprec value-type sum for the on-tax part instead of
                        // adding deprec1 and deprec2.
                        _totalDeprecWithAddonsOnTaxTaxes.Set(j, _recDeprecNoTaxes.GetAmountByID(j) + _nonRecDeprecNoTaxes.GetAmountByID(j) + deprec3);
                    }
                }
            }



            {
                // Second pass over the same coverages, run after the first pass has filled every
                // no-tax and tax-inclusive value; the filter keeps whatever price type, tax type
                // and tax number the first pass left.
                int srcA = _covs.Count, srcB;
                for (int i = 0; i < srcA; i++)
                {
                    srcB = i;
                    int j = _covs.Keys[srcB];
                    act.CoveragesAndSublimits.ClearThenAdd(j, null);

                    {
                        act.vType = ValueType.RecoverableDeprec;

                        // GetTotalWithConstituentsRounded returns the rounded total for the
                        // current filter, here recoverable depreciation including addons.
                        double sum = GetTotalWithConstituentsRounded(act, totals, TaxNumbers);
                        _recoverableDeprecWithAddons.Set(j, sum);
                    }
                    {
                        act.vType = ValueType.NonRecoverableDeprec;
                        double sum = GetTotalWithConstituentsRounded(act, totals, TaxNumbers);
                        _nonRecoverableDeprecWithAddons.Set(j, sum);
                    }

                    {
                        act.vType = ValueType.Deprec;
                        // Filtering on activity "-" limits this Deprec sum to those line items;
                        // the result is stored as removal depreciation.
                        act.act = "-";
                        double sum = GetTotalWithConstituentsRounded(act, totals, TaxNumbers);
                        _removalDeprecWithAddons.Set(j, sum);
                    }
                    // Cleared so that the next coverage's recoverable and non-recoverable sums are
                    // not limited to that activity.
                    act.act = null;

                    // The total with addons is read from _rtManualAdj rather than added from the
                    // two values stored just above.
                    _totalDeprecWithAddons.Set(j, _rtManualAdj.GetRecDeprecWithAddons(j) + _rtManualAdj.GetNonRecDeprecWithAddons(j));

                }
            }
        }

        /// <summary>
        /// Calculates per coverage the addon bases and amounts: with and without permits and fees, paid-if-incurred parts,
        /// building code items, price list fees, and the recoverable and non-recoverable depreciation on addons.
        /// </summary>
        /// <param name="totals">The complete structure of line items and source for totals</param>
        /// <param name="projAmounts">The project amounts holding permits and fees, BSC and price list fees</param>
        void CalculateAddons1(ActivityBreakdown totals, ProjAmounts projAmounts)
        {
            // As in CalculateDepreciation, one filter is narrowed to a single coverage per pass
            // and reused for every sum.
            ActBDCalcSumValues act = new ActBDCalcSumValues()
                                         {
                                             CoveragesAndSublimits = new CoverageAndSublimitCollection(1)
                                         };


            // Permits and fees are summed with the same filter as the full totals, so their share
            // can be subtracted from it.
            ActivityBreakdown permits = projAmounts.PermitsAndFees;

            double cSum;

            int srcA = _covs.Count, srcB;
            for (int i = 0; i < srcA; i++)
            {
                srcB = i;
                int j = _covs.Keys[srcB];
                act.CoveragesAndSublimits.ClearThenAdd(j, null);

                {
                    // This block sums OverheadBase; the block below sums Overhead and repeats most
                    // of the same splits and subtractions for amounts.
                    act.vType = ValueType.RCV;
                    act.epType = ExtPriceType.OverheadBase;
                    act.piiType = PaidIfIncurredBreakdown.Type.All;

                    double sum = totals.CalculateSum(act);
                    // Stored unrounded, with the breakdown's totals set to two places; readers
                    // below round it themselves where they need to.
                    _addons1WithPermitAndFeesBase.Set(j, sum);

                    _addons1WithPermitAndFeesBase.RoundingPlacesForTotals = 2;

                    cSum = permits.CalculateSum(act);
                    _addons1PermitAndFeesBase.Set(j, SysMath.Round(cSum, 2));

                    // Paid-if-incurred No and Yes split the All total, and the filter is reset to
                    // All after each split so the next sums cover every item.
                    act.piiType = PaidIfIncurredBreakdown.Type.No;
                    _addons1WithPermitAndFeesNoPwiBase.Set(j, totals.CalculateSum(act));
                    _addons1WithPermitAndFeesNoPwiBase.RoundingPlacesForTotals = 2;


                    act.piiType = PaidIfIncurredBreakdown.Type.Yes;
                    _addons1PWIBase.Set(j, SysMath.Round(totals.CalculateSum(act), 2));
                    act.piiType = PaidIfIncurredBreakdown.Type.All;


                    _addons1BSCBase.Set(j, SysMath.Round(projAmounts.BSC.CalculateSum(act), 2));

                    // Base without permits and fees; e.g. a 1000.004 with-PF base and 100.00 PF
                    // give 1000.00 - 100.00 = 900.00.
                    _addons1Base.Set(j, SysMath.Round(_addons1WithPermitAndFeesBase.GetAmountByID(j), 2) - _addons1PermitAndFeesBase.GetAmountByID(j));

                    act.piiType = PaidIfIncurredBreakdown.Type.No;
                    act.vType = ValueType.Deprec;
                    double cSum1 = totals.CalculateSum(act);
                    // The full base less PF, PWI and the non-PWI Deprec sum; continuing the
                    // example with PWI 50 and Deprec 200: round(1000.004 - 100 - 50 - 200) =
                    // 650.00.
                    _addons1NoPWIWithDeprecBase.Set(j, SysMath.Round(_addons1WithPermitAndFeesBase.GetAmountByID(j) - _addons1PermitAndFeesBase.GetAmountByID(j) - _addons1PWIBase.GetAmountByID(j) - cSum1, 2));
                    act.piiType = PaidIfIncurredBreakdown.Type.All;


                    act.vType = ValueType.RecoverableDeprec;
                    _addons1RecoverableBase.Set(j, SysMath.Round(totals.CalculateSum(act), 2));

                    act.vType = ValueType.NonRecoverableDeprec;
                    _addons1NonRecoverableBase.Set(j, SysMath.Round(totals.CalculateSum(act), 2));


                    // Continuing with recoverable 120 and non-recoverable 80: 900 - 80 = 820, then
                    // 770 without PWI, 200 on depreciation, and 1000 - 200 - 100 = 700.
                    _addons1WithNonRecoverableDeprecBase.Set(j, _addons1Base.GetAmountByID(j) - _addons1NonRecoverableBase.GetAmountByID(j));

                    _addons1NoPWIWithNonRecoverableDeprecBase.Set(j, _addons1WithNonRecoverableDeprecBase.GetAmountByID(j) - _addons1PWIBase.GetAmountByID(j));
                    _addons1OnDeprecBase.Set(j, _addons1RecoverableBase.GetAmountByID(j) + _addons1NonRecoverableBase.GetAmountByID(j));
                    _addons1WithDeprecBase.Set(j, SysMath.Round(_addons1WithPermitAndFeesBase.GetAmountByID(j), 2) - _addons1OnDeprecBase.GetAmountByID(j) - _addons1PermitAndFeesBase.GetAmountByID(j));

                }

                {
                    act.vType = ValueType.RCV;
                    act.epType = ExtPriceType.Overhead;
                    act.piiType = PaidIfIncurredBreakdown.Type.All;




                    // When category-level addons are available, the with-PF amount is built from
                    // per-category totals for this coverage, each rounded to two places, instead
                    // of from one CalculateSum over totals.
                    var isAvailable = _projAmts.EstData.Xm8State.IsAvailable(AvailableEnum.CategoryLevelAddOns);


                    if (isAvailable)
                    {
                        for (int cat = 0, srcC = _numAddonCat; cat < srcC; cat++)
                        {
                            // Add accumulates into the value already held for j, unlike Set in the
                            // other branch.
                            _addons1WithPermitAndFeesAmount.Add(j, SysMath.Round(_addons1AmountTotalByCovAndCat.GetAmountByID(j, cat), 2));
                        }
                    }
                    else
                    {
                        _addons1WithPermitAndFeesAmount.Set(j, totals.CalculateSum(act));

                    }
                    // The permits-and-fees share is derived from the with-PF amount just stored,
                    // so that amount must be set first.
                    _addons1PermitAndFeesAmount.Set(j, CalculateAddonsOnPermit(_addons1WithPermitAndFeesAmount, permits, act, j));

                    _addons1PlFeesAmount.Set(j, SysMath.Round(projAmounts.PriceListFees.CalculateSum(act), 2));

                    act.piiType = PaidIfIncurredBreakdown.Type.No;
                    // The rounded pii-No total minus the derived PF amount, whereas the non-PWI
                    // base above keeps permits and fees in.
                    _addons1NoPWIAmount.Set(j, SysMath.Round(totals.CalculateSum(act), 2) - _addons1PermitAndFeesAmount.GetAmountByID(j));


                    _addons1NoPwiWithPlFeesAmount.Set(j, SysMath.Round(SysMath.Round(_addons1NoPWIAmount.GetAmountByID(j), 2) + _addons1PlFeesAmount.GetAmountByID(j), 2));


                    // Here PF and BSC are each summed directly from projAmounts for pii No and
                    // rounded, rather than taken from the derived PF amount.
                    _addons1NoPwiNoPfNoBscAmount.Set(j, SysMath.Round(totals.CalculateSum(act), 2) - SysMath.Round(projAmounts.PermitsAndFees.CalculateSum(act), 2) - SysMath.Round(projAmounts.BSC.CalculateSum(act), 2));
                    _addons1NoPwiNoPfNoBscAmount.RoundingPlacesForTotals = 2;



                    act.piiType = PaidIfIncurredBreakdown.Type.Yes;
                    // Stored unrounded; the difference on the following lines is rounded instead.
                    _addons1PWIAmount.Set(j, totals.CalculateSum(act));
                    _addons1PWIAmount.RoundingPlacesForTotals = 2;


                    _addons1WithPermitAndFeesNoPwiAmount.Set(j, SysMath.Round(_addons1WithPermitAndFeesAmount.GetAmountByID(j) - _addons1PWIAmount.GetAmountByID(j), 2));


                    _addons1PwiOnlyNoPfNoBscAmount.Set(j, SysMath.Round(totals.CalculateSum(act), 2) - SysMath.Round(projAmounts.PermitsAndFees.CalculateSum(act), 2) - SysMath.Round(projAmounts.BSC.CalculateSum(act), 2));
                    _addons1PwiOnlyNoPfNoBscAmount.RoundingPlacesForTotals = 2;



                    // Addon amount excluding permits and fees; the non-recoverable split further
                    // down starts from this value.
                    _addons1Amount.Set(j, _addons1WithPermitAndFeesAmount.GetAmountByID(j) - _addons1PermitAndFeesAmount.GetAmountByID(j));

                    act.piiType = PaidIfIncurredBreakdown.Type.All;

                    // Paid-if-incurred is back to All, so BSC and the totals below cover both PWI
                    // and non-PWI items.
                    _addons1BSCAmount.Set(j, SysMath.Round(projAmounts.BSC.CalculateSum(act), 2));

                    _addons1NoPfNoBscAmount.Set(j, SysMath.Round(totals.CalculateSum(act), 2) - SysMath.Round(projAmounts.PermitsAndFees.CalculateSum(act), 2) - SysMath.Round(_addons1BSCAmount.GetAmountByID(j), 2));
                    _addons1NoPfNoBscAmount.RoundingPlacesForTotals = 2;

                    act.piiType = PaidIfIncurredBreakdown.Type.No;
                    act.vType = ValueType.Deprec;

                    // Non-PWI Deprec sum, subtracted together with PF and PWI from the with-PF
                    // amount, as in the base block.
                    double cSum2 = totals.CalculateSum(act);
                    _addons1NoPWIWithDeprecAmount.Set(j, SysMath.Round(_addons1WithPermitAndFeesAmount.GetAmountByID(j) - _addons1PermitAndFeesAmount.GetAmountByID(j) - _addons1PWIAmount.GetAmountByID(j) - cSum2, 2));

                    act.piiType = PaidIfIncurredBreakdown.Type.All;


                    act.vType = ValueType.RecoverableDeprec;
                    _addons1RecoverableAmount.Set(j, totals.CalculateSum(act));
                    _addons1RecoverableAmount.RoundingPlacesForTotals = 2;

                    act.vType = ValueType.NonRecoverableDeprec;
                    double cSum3 = totals.CalculateSum(act);
                    _addons1NonRecoverableAmount.Set(j, cSum3);
                    _addons1NonRecoverableAmount.RoundingPlacesForTotals = 2;

                    // Only the non-recoverable sum is rounded before subtracting; the recoverable
                    // amount stays unrounded in its breakdown.
                    _addons1WithNonRecoverableDeprecAmount.Set(j, _addons1Amount.GetAmountByID(j) - SysMath.Round(cSum3, 2));
                    _addons1NoPWIWithNonRecoverableDeprecAmount.Set(j, _addons1WithNonRecoverableDeprecAmount.GetAmountByID(j) - _addons1PWIAmount.GetAmountByID(j));
                    _addons1OnDeprecAmount.Set(j, SysMath.Round(_addons1RecoverableAmount.GetAmountByID(j), 2) + SysMath.Round(cSum3, 2));

                    // Uses the unrounded recoverable and non-recoverable sums, while the
                    // on-depreciation amount above adds their rounded values, so the two need not
                    // agree to the cent.
                    _addons1WithDeprecAmount.Set(j, _addons1WithPermitAndFeesAmount.GetAmountByID(j) - _addons1RecoverableAmount.GetAmountByID(j) - cSum3 - _addons1PermitAndFeesAmount.GetAmountByID(j));
                }
            }
        }
    }
}
