using System;
using System.Linq;
using Jalterel.Core.Collections;
using ActivityChangeBreakdown = Jalterel.Core.Project.Accumulation;
using Jalterel.Core.ResourceStrings.Report;
using Jalterel.Core.Calculations;

namespace Jalterel.Core.Project.Accumulation
{
    public partial class ReportTotals
    {

        #region 1. TOTAL ADD-ONS

        private void CalculateAddons1(ActivityChangeBreakdown.ActivityBreakdown totals, ProjAmounts projAmounts)
        {
            // One coverage filter is reused across the loop; ClearThenAdd swaps in each coverage
            // so no earlier coverage leaks into the next sums.
            ActBDCalcSumValues btValCalc = new ActBDCalcSumValues() { CoveragesAndSublimits = new CoverageAndSublimitCollection(1) };
            ActivityChangeBreakdown.ActivityBreakdown permitsAndFees = projAmounts.PermitsAndFees;

            // Calculate each flavor of take-off total add-ons for each coverage type
            for (int j = _covs.Count, k = 0; k < j; k++)
            {
                int covID = _covs.Keys[k];

                btValCalc.CoveragesAndSublimits.ClearThenAdd(covID, null);   // Coverage applies to all categories.

                // Add Permits and Fees to the add-ons. Permits and fees are just there, they don't apply 
                // to activity or category. Because they're added separately, it causes a greater imprecision
                // in the add-on totals. Calculation goes like this::
                //      calc new add-ons based on take-off, permits and fees, pwi and bsc
                //      new add-ons = (subtotal add-ons - deprec) + p&f + pwi + deprec + bsc
                //      new add-ons = subtotal add-ons - deprec + p&f + pwi + deprec + bsc
                //      new add-ons = subtotal add-ons + p&f + pwi + bsc
                // Break out elements of the calculatons based on the pwi and deprec.
                btValCalc.vType = ValueType.RCV;
                btValCalc.epType = ExtPriceType.OverheadBase;
                btValCalc.piiType = PaidIfIncurredBreakdown.Type.All;
                // The same calculator object is reused for every sum; each block sets vType,
                // epType and piiType before summing, so moving a call changes which breakdown it
                // reads.
                _addons1WithPermitAndFeesBase.Set(covID, totals.CalculateSum(btValCalc));
                _addons1WithPermitAndFeesBase.RoundingPlacesForTotals = 2;
                // Permits and fees are held in a separate breakdown from the take-off totals and
                // are summed with the same settings so they can be subtracted from the combined
                // base.
                double permitsAndFeesBase = permitsAndFees.CalculateSum(btValCalc);  //not totally precise cuz of pi settings but this is what we want
                _addons1PermitAndFeesBase.Set(covID, SysMath.Round(permitsAndFeesBase, 2));
                btValCalc.piiType = PaidIfIncurredBreakdown.Type.No;
                _addons1WithPermitAndFeesNoPwiBase.Set(covID, totals.CalculateSum(btValCalc));
                _addons1WithPermitAndFeesNoPwiBase.RoundingPlacesForTotals = 2;
                btValCalc.piiType = PaidIfIncurredBreakdown.Type.Yes;
                _addons1PWIBase.Set(covID, SysMath.Round(totals.CalculateSum(btValCalc), 2));    //paid if incurred portion
                btValCalc.piiType = PaidIfIncurredBreakdown.Type.All;
                _addons1BSCBase.Set(covID, SysMath.Round(projAmounts.BSC.CalculateSum(btValCalc), 2));  //bonus sales commission
                // Base add-ons exclude permits and fees: the combined base is rounded to 2 places
                // first, then the already-rounded permits and fees base is subtracted, so e.g.
                // 1000.004 - 50.00 gives 950.00.
                _addons1Base.Set(covID, SysMath.Round(_addons1WithPermitAndFeesBase.GetAmountByID(covID),2) - _addons1PermitAndFeesBase.GetAmountByID(covID));

                //get deprec avail info
                btValCalc.piiType = PaidIfIncurredBreakdown.Type.No;
                btValCalc.vType = ValueType.Deprec;
                double noPwiDeprecBase = totals.CalculateSum(btValCalc);
                // The no-PWI depreciated base subtracts permits and fees, the PWI portion and the
                // unrounded no-PWI depreciation from the combined base, rounding only the result;
                // this field relies on the PWI base having been set above in this same iteration.
                _addons1NoPWIWithDeprecBase.Set(covID, SysMath.Round((_addons1WithPermitAndFeesBase.GetAmountByID(covID) -
                    _addons1PermitAndFeesBase.GetAmountByID(covID) - _addons1PWIBase.GetAmountByID(covID) - noPwiDeprecBase), 2));
                btValCalc.piiType = PaidIfIncurredBreakdown.Type.All;
                btValCalc.vType = ValueType.RecoverableDeprec;
                _addons1RecoverableBase.Set(covID, SysMath.Round(totals.CalculateSum(btValCalc), 2));
                btValCalc.vType = ValueType.NonRecoverableDeprec;
                _addons1NonRecoverableBase.Set(covID, SysMath.Round(totals.CalculateSum(btValCalc), 2));
                _addons1WithNonRecoverableDeprecBase.Set(covID, _addons1Base.GetAmountByID(covID) - _addons1NonRecoverableBase.GetAmountByID(covID));
                _addons1NoPWIWithNonRecoverableDeprecBase.Set(covID, _addons1WithNonRecoverableDeprecBase.GetAmountByID(covID) - _addons1PWIBase.GetAmountByID(covID));
                _addons1OnDeprecBase.Set(covID, _addons1RecoverableBase.GetAmountByID(covID) + _addons1NonRecoverableBase.GetAmountByID(covID));
                _addons1WithDeprecBase.Set(covID, SysMath.Round(_addons1WithPermitAndFeesBase.GetAmountByID(covID), 2) - 
                    _addons1OnDeprecBase.GetAmountByID(covID) - _addons1PermitAndFeesBase.GetAmountByID(covID));

                // Calculate factored numbers

                // find add-ons...if ov is over 100%, we use factoring to calc add-ons on factored amounts
                //   prior that was calc-ing against to be full amounts
                btValCalc.vType = ValueType.RCV;
                btValCalc.piiType = PaidIfIncurredBreakdown.Type.No;
                // The factored overhead extended price is read only here, for the no-PWI RCV
                // total; every later sum switches back to plain overhead.
                btValCalc.epType = ExtPriceType.FactoredOverhead;

                _factoredAddons1WithPermitAndFeesNoPwiAmount.Set(covID,   // calculate full after factoring add-ons
                    totals.CalculateSum(btValCalc));                      // amount without Permits, fees, PWI and BSC

                // Calculate BestValue totals
                btValCalc.epType = ExtPriceType.Overhead;
                btValCalc.piiType = PaidIfIncurredBreakdown.Type.All;
                if (_projAmts.GeneralDataProvider.IsAvailable(AvailableEnum.MarginAndMarkup))
                {
                    // With margin and markup the amount is accumulated with Add over every add-on
                    // category for this coverage, each rounded to 2 places, so the field must
                    // start empty for covID; calling this twice without a reset would double the
                    // total.
                    for (int dj = _numAddonCat, dn = 0; dn < dj; dn++)
                    {
                        _addons1WithPermitAndFeesAmount.Add(covID,
                            SysMath.Round(_addons1AmountTotalByCovAndCat.GetAmountByID(covID, dn), 2));
                    }
                }
                else
                {
                    // Set, not Add, replaces any earlier value for this coverage, so this branch
                    // gives the straight overhead sum of all take-off items.
                    _addons1WithPermitAndFeesAmount.Set(covID,   // BV uses straight overhead...for non-BV, we calc addons on a per cat basis.
                        totals.CalculateSum(btValCalc));               // all non-perm & non-fees add-ons
                }

                // Add-ons on permits and fees are derived from the total just stored above, so
                // this must follow the margin-and-markup or overhead branch.
                _addons1PermitAndFeesAmount.Set(covID, CalculateAddonsOnPermit(_addons1WithPermitAndFeesAmount, permitsAndFees, btValCalc, covID));

                //get price list fees
                _addons1PlFeesAmount.Set(covID, SysMath.Round(projAmounts.PriceListFees.CalculateSum(btValCalc), 2));

                // find take off add ons without p&f
                btValCalc.piiType = PaidIfIncurredBreakdown.Type.No;
                // The full no-PWI overhead includes permits and fees, so their add-on share is
                // taken back out; the same share is subtracted even though it was computed with
                // paid-if-incurred set to All.
                _addons1NoPWIAmount.Set(covID, SysMath.Round(totals.CalculateSum(btValCalc), 2) -
               _addons1PermitAndFeesAmount.GetAmountByID(covID));   //not totally precise cuz of pi settings but this is what we want

                // find total add-ons (takeoff add ons + price list fees)
                _addons1NoPwiWithPlFeesAmount.Set(covID, SysMath.Round(
                    (SysMath.Round(_addons1NoPWIAmount.GetAmountByID(covID), 2) +
                    _addons1PlFeesAmount.GetAmountByID(covID)), 2));  //result must be rounded

                //totals for the non factored group...these are non bv values
                _addons1NoPwiNoPfNoBscAmount.Set(covID, SysMath.Round(totals.CalculateSum(btValCalc), 2) -
                    SysMath.Round(projAmounts.PermitsAndFees.CalculateSum(btValCalc), 2) -
                    SysMath.Round(projAmounts.BSC.CalculateSum(btValCalc), 2));
                // Setting the totals rounding after each Set keeps report totals at 2 decimals
                // even when the stored per-coverage values are unrounded.
                _addons1NoPwiNoPfNoBscAmount.RoundingPlacesForTotals = 2;

                btValCalc.piiType = PaidIfIncurredBreakdown.Type.Yes;
                _addons1PWIAmount.Set(covID, totals.CalculateSum(btValCalc));
                _addons1PWIAmount.RoundingPlacesForTotals = 2;

                // PWI amount must already be set for this coverage; this line depends on the
                // paid-if-incurred Yes sum computed just above.
                _addons1WithPermitAndFeesNoPwiAmount.Set(covID, SysMath.Round((
                    _addons1WithPermitAndFeesAmount.GetAmountByID(covID) -
                     _addons1PWIAmount.GetAmountByID(covID)), 2));

                _addons1PwiOnlyNoPfNoBscAmount.Set(covID, SysMath.Round(totals.CalculateSum(btValCalc), 2) -
                    SysMath.Round(projAmounts.PermitsAndFees.CalculateSum(btValCalc), 2) -
                    SysMath.Round(projAmounts.BSC.CalculateSum(btValCalc), 2));
                _addons1PwiOnlyNoPfNoBscAmount.RoundingPlacesForTotals = 2;

                // Take-off add-ons alone are the combined amount minus the permits-and-fees
                // add-on, for example 1200.00 - 60.00 = 1140.00.
                _addons1Amount.Set(covID,
                    _addons1WithPermitAndFeesAmount.GetAmountByID(covID) - _addons1PermitAndFeesAmount.GetAmountByID(covID));

                btValCalc.piiType = PaidIfIncurredBreakdown.Type.All;
                _addons1BSCAmount.Set(covID, SysMath.Round(projAmounts.BSC.CalculateSum(btValCalc), 2));   // calc BSC (bonus sales commission)

                _addons1NoPfNoBscAmount.Set(covID, SysMath.Round(totals.CalculateSum(btValCalc), 2) -
                    SysMath.Round(projAmounts.PermitsAndFees.CalculateSum(btValCalc), 2) -
                    SysMath.Round(_addons1BSCAmount.GetAmountByID(covID), 2));
                _addons1NoPfNoBscAmount.RoundingPlacesForTotals = 2;

                //get deprec avail info
                btValCalc.piiType = PaidIfIncurredBreakdown.Type.No;
                btValCalc.vType = ValueType.Deprec;
                // Depreciation here is only the non-PWI share, matching the no-PWI amount it is
                // subtracted from.
                double noPwiDeprecAmount = totals.CalculateSum(btValCalc);
                _addons1NoPWIWithDeprecAmount.Set(covID, SysMath.Round((_addons1WithPermitAndFeesAmount.GetAmountByID(covID) -
                    _addons1PermitAndFeesAmount.GetAmountByID(covID) -
                         _addons1PWIAmount.GetAmountByID(covID) - noPwiDeprecAmount), 2));

                btValCalc.piiType = PaidIfIncurredBreakdown.Type.All;
                btValCalc.vType = ValueType.RecoverableDeprec;
                _addons1RecoverableAmount.Set(covID, totals.CalculateSum(btValCalc));
                _addons1RecoverableAmount.RoundingPlacesForTotals = 2;

                btValCalc.vType = ValueType.NonRecoverableDeprec;
                double nonRecoverableDeprecAmount = totals.CalculateSum(btValCalc);
                _addons1NonRecoverableAmount.Set(covID, nonRecoverableDeprecAmount);
                _addons1NonRecoverableAmount.RoundingPlacesForTotals = 2;

                // Non-recoverable depreciation is rounded before subtraction but stored unrounded
                // in its own field, relying on the 2-place totals rounding there.
                _addons1WithNonRecoverableDeprecAmount.Set(covID, _addons1Amount.GetAmountByID(covID) - SysMath.Round(nonRecoverableDeprecAmount, 2));
                _addons1NoPWIWithNonRecoverableDeprecAmount.Set(covID, _addons1WithNonRecoverableDeprecAmount.GetAmountByID(covID) - _addons1PWIAmount.GetAmountByID(covID));

                // Each depreciation part is rounded to 2 places before summing, so the
                // on-depreciation total matches the rounded figures shown on the report, e.g.
                // 10.005 + 4.004 gives 10.01 + 4.00 = 14.01.
                _addons1OnDeprecAmount.Set(covID, SysMath.Round(_addons1RecoverableAmount.GetAmountByID(covID), 2) + SysMath.Round(nonRecoverableDeprecAmount, 2));
                // Here the recoverable and non-recoverable amounts are subtracted unrounded,
                // unlike the on-depreciation total above, so the two need not match to the cent.
                _addons1WithDeprecAmount.Set(covID, _addons1WithPermitAndFeesAmount.GetAmountByID(covID) - _addons1RecoverableAmount.GetAmountByID(covID) - nonRecoverableDeprecAmount - _addons1PermitAndFeesAmount.GetAmountByID(covID));
            }
        }
        #endregion
    }
}
