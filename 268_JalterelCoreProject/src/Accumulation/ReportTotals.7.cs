/*
 * Computes, per coverage, the Addons1 totals in two families: Base values summed on the
 * OverheadBase extended price, and Amount values summed on the Overhead (or FactoredOverhead)
 * price. Each family is split by paid-if-incurred selection and value type, with permits and fees
 * or BSC taken out. One filter object is mutated step by step and passed to CalculateSum on
 * Totals, PermitsAndFees, BSC and PriceListFees, so each sum reflects whatever vType, epType and
 * piiType were set last. Many results subtract values stored earlier for the same coverage, so
 * steps cannot be reordered freely.
 */
using Jalterel.Core.Calculations;
using Jalterel.Core.Collections;
using Jalterel.Core.Pricelist;

namespace Jalterel.Core.Project.Accumulation
{
    /// <summary>
    /// This class stores the results of each calculation.
    /// </summary>
    public partial class ReportTotals
    {
        /// <summary>
        /// Loops over every key in _covs and writes one entry per coverage ID into each Addons1
        /// collection field; projAmounts supplies the permits-and-fees, BSC and price-list-fee
        /// sources.
        /// </summary>
        private void CalculateAddons1(ProjAmounts projAmounts)
        {
            var vals = new ActBDCalcSumValues
            {
                CoveragesAndSublimits = new CoverageAndSublimitCollection(1)
            };
            var addonsCatAllCov = projAmounts.PermitsAndFees; // Permits and Fees addon category
            for (int i = 0, k = _covs.Count; i < k; i++)
            {
                int covID = _covs.Keys[i];
                // Restricts the filter to the current coverage only, so every sum in this pass
                // covers just that coverage.
                vals.CoveragesAndSublimits.ClearThenAdd(covID, null);

                vals.vType = ValueType.RCV;
                vals.epType = ExtPriceType.OverheadBase;
                vals.piiType = PaidIfIncurredBreakdown.Type.All;
                // Stored unrounded; the collection rounds only its totals to 2 places.
                _addons1WithPermitAndFeesBase.Set(covID, Totals.CalculateSum(vals));
                _addons1WithPermitAndFeesBase.RoundingPlacesForTotals = 2;

                var fees = addonsCatAllCov.CalculateSum(vals); // sum of permits and fees by coverage
                _addons1PermitAndFeesBase.Set(covID, SysMath.Round(fees, 2));

                vals.piiType = PaidIfIncurredBreakdown.Type.No;
                _addons1WithPermitAndFeesNoPwiBase.Set(covID, Totals.CalculateSum(vals));
                _addons1WithPermitAndFeesNoPwiBase.RoundingPlacesForTotals = 2;

                vals.piiType = PaidIfIncurredBreakdown.Type.Yes;
                _addons1PWIBase.Set(covID, SysMath.Round(Totals.CalculateSum(vals), 2));

                vals.piiType = PaidIfIncurredBreakdown.Type.All;
                _addons1BSCBase.Set(covID, SysMath.Round(projAmounts.BSC.CalculateSum(vals), 2));

                // Rounded with-fees base minus fees base; for example 1234.567 rounds to 1234.57,
                // and with fees of 34.57 this gives 1200.00.
                _addons1Base.Set(covID, SysMath.Round(_addons1WithPermitAndFeesBase.GetAmountByID(covID), 2) - _addons1PermitAndFeesBase.GetAmountByID(covID));

                vals.piiType = PaidIfIncurredBreakdown.Type.No;
                vals.vType = ValueType.Deprec;
                var depNoPwi = Totals.CalculateSum(vals);
                // With-fees base minus fees, PWI and the no-PWI depreciation sum, then rounded;
                // for example 1000 - 100 - 50 - 200 gives 650.
                _addons1NoPWIWithDeprecBase.Set(covID, SysMath.Round(_addons1WithPermitAndFeesBase.GetAmountByID(covID) - _addons1PermitAndFeesBase.GetAmountByID(covID) - _addons1PWIBase.GetAmountByID(covID) - depNoPwi, 2));

                // Resets to All so the recoverable and non-recoverable sums below are not limited
                // to non-PWI items.
                vals.piiType = PaidIfIncurredBreakdown.Type.All;

                vals.vType = ValueType.RecoverableDeprec;
                _addons1RecoverableBase.Set(covID, SysMath.Round(Totals.CalculateSum(vals), 2));
                vals.vType = ValueType.NonRecoverableDeprec;
                _addons1NonRecoverableBase.Set(covID, SysMath.Round(Totals.CalculateSum(vals), 2));
                _addons1WithNonRecoverableDeprecBase.Set(covID, _addons1Base.GetAmountByID(covID) - _addons1NonRecoverableBase.GetAmountByID(covID));
                _addons1NoPWIWithNonRecoverableDeprecBase.Set(covID, _addons1WithNonRecoverableDeprecBase.GetAmountByID(covID) - _addons1PWIBase.GetAmountByID(covID));

                // Adds two values that are each already rounded, so the result stays at 2 places.
                _addons1OnDeprecBase.Set(covID, _addons1RecoverableBase.GetAmountByID(covID) + _addons1NonRecoverableBase.GetAmountByID(covID));

                _addons1WithDeprecBase.Set(covID, SysMath.Round(_addons1WithPermitAndFeesBase.GetAmountByID(covID), 2) - _addons1OnDeprecBase.GetAmountByID(covID) - _addons1PermitAndFeesBase.GetAmountByID(covID));

                // Switches to the factored-overhead price with no PWI for this one sum, then to
                // Overhead with all PII types for the Amount family.
                vals.vType = ValueType.RCV;
                vals.piiType = PaidIfIncurredBreakdown.Type.No;
                vals.epType = ExtPriceType.FactoredOverhead;
                _factoredAddons1WithPermitAndFeesNoPwiAmount.Set(covID, Totals.CalculateSum(vals));
                vals.epType = ExtPriceType.Overhead;
                vals.piiType = PaidIfIncurredBreakdown.Type.All;
                // When margin and markup is available, the with-fees amount is built by adding
                // each addon category's rounded amount for this coverage, indexes 0 to
                // _numAddonCat - 1, instead of taking one overall sum.
                if (_projAmts.GeneralDataProvider.IsAvailable(AvailableEnum.MarginAndMarkup))
                {
                    for (int k1 = _numAddonCat, i1 = 0; i1 < k1; i1++)
                    {
                        _addons1WithPermitAndFeesAmount.Add(covID, SysMath.Round(_addons1AmountTotalByCovAndCat.GetAmountByID(covID, i1), 2));
                    }
                }
                else
                    _addons1WithPermitAndFeesAmount.Set(covID, Totals.CalculateSum(vals));
                // Needs the with-fees amount stored just above, which is passed in.
                _addons1PermitAndFeesAmount.Set(covID, CalculateAddonsOnPermit(_addons1WithPermitAndFeesAmount, addonsCatAllCov, vals, covID));
                _addons1PlFeesAmount.Set(covID, SysMath.Round(projAmounts.PriceListFees.CalculateSum(vals), 2));
                vals.piiType = PaidIfIncurredBreakdown.Type.No;
                _addons1NoPWIAmount.Set(covID, SysMath.Round(Totals.CalculateSum(vals), 2) - _addons1PermitAndFeesAmount.GetAmountByID(covID));
                _addons1NoPwiWithPlFeesAmount.Set(covID, SysMath.Round(SysMath.Round(_addons1NoPWIAmount.GetAmountByID(covID), 2) + _addons1PlFeesAmount.GetAmountByID(covID), 2));

                // Fees and BSC are summed with piiType No here, so what is removed matches the
                // no-PWI scope of the total.
                _addons1NoPwiNoPfNoBscAmount.Set(covID, SysMath.Round(Totals.CalculateSum(vals), 2) - SysMath.Round(projAmounts.PermitsAndFees.CalculateSum(vals), 2) - SysMath.Round(projAmounts.BSC.CalculateSum(vals), 2));
                _addons1NoPwiNoPfNoBscAmount.RoundingPlacesForTotals = 2;

                vals.piiType = PaidIfIncurredBreakdown.Type.Yes;
                _addons1PWIAmount.Set(covID, Totals.CalculateSum(vals));
                _addons1PWIAmount.RoundingPlacesForTotals = 2;
                // Derived as with-fees amount minus PWI amount rather than summed directly.
                _addons1WithPermitAndFeesNoPwiAmount.Set(covID, SysMath.Round(_addons1WithPermitAndFeesAmount.GetAmountByID(covID) - _addons1PWIAmount.GetAmountByID(covID), 2));

                _addons1PwiOnlyNoPfNoBscAmount.Set(covID, SysMath.Round(Totals.CalculateSum(vals), 2) - SysMath.Round(projAmounts.PermitsAndFees.CalculateSum(vals), 2) - SysMath.Round(projAmounts.BSC.CalculateSum(vals), 2));
                _addons1PwiOnlyNoPfNoBscAmount.RoundingPlacesForTotals = 2;

                _addons1Amount.Set(covID, _addons1WithPermitAndFeesAmount.GetAmountByID(covID) - _addons1PermitAndFeesAmount.GetAmountByID(covID));

                // Back to All, so the BSC and no-fees-no-BSC amounts cover every PII type.
                vals.piiType = PaidIfIncurredBreakdown.Type.All;
                _addons1BSCAmount.Set(covID, SysMath.Round(projAmounts.BSC.CalculateSum(vals), 2));

                _addons1NoPfNoBscAmount.Set(covID, SysMath.Round(Totals.CalculateSum(vals), 2) - SysMath.Round(projAmounts.PermitsAndFees.CalculateSum(vals), 2) - SysMath.Round(_addons1BSCAmount.GetAmountByID(covID), 2));
                _addons1NoPfNoBscAmount.RoundingPlacesForTotals = 2;

                vals.piiType = PaidIfIncurredBreakdown.Type.No;
                vals.vType = ValueType.Deprec;
                var depNoPwiAmt = Totals.CalculateSum(vals);
                _addons1NoPWIWithDeprecAmount.Set(covID, SysMath.Round(_addons1WithPermitAndFeesAmount.GetAmountByID(covID) - _addons1PermitAndFeesAmount.GetAmountByID(covID) - _addons1PWIAmount.GetAmountByID(covID) - depNoPwiAmt, 2));

                vals.piiType = PaidIfIncurredBreakdown.Type.All;
                vals.vType = ValueType.RecoverableDeprec;
                _addons1RecoverableAmount.Set(covID, Totals.CalculateSum(vals));
                _addons1RecoverableAmount.RoundingPlacesForTotals = 2;
                vals.vType = ValueType.NonRecoverableDeprec;
                var nonRecDepAmt = Totals.CalculateSum(vals);
                _addons1NonRecoverableAmount.Set(covID, nonRecDepAmt);
                _addons1NonRecoverableAmount.RoundingPlacesForTotals = 2;
                _addons1WithNonRecoverableDeprecAmount.Set(covID, _addons1Amount.GetAmountByID(covID) - SysMath.Round(nonRecDepAmt, 2));
                _addons1NoPWIWithNonRecoverableDeprecAmount.Set(covID, _addons1WithNonRecoverableDeprecAmount.GetAmountByID(covID) - _addons1PWIAmount.GetAmountByID(covID));

                _addons1OnDeprecAmount.Set(covID, SysMath.Round(_addons1RecoverableAmount.GetAmountByID(covID), 2) + SysMath.Round(nonRecDepAmt, 2));

                _addons1WithDeprecAmount.Set(covID, _addons1WithPermitAndFeesAmount.GetAmountByID(covID) - _addons1RecoverableAmount.GetAmountByID(covID) - nonRecDepAmt - _addons1PermitAndFeesAmount.GetAmountByID(covID));
            }
        }
    }
}
