/*
 * Fills per-coverage collections of add-on bases and amounts, then actual-cash-value figures, for
 * each key in _covs. Each method reuses one sum filter (ActBDCalcSumValues): it is pointed at the
 * current coverage, and its value type, extended-price type and paid-if-incurred setting are
 * switched step by step to pull sums from Totals and from the permits-and-fees, BSC and
 * price-list-fee breakdowns. Later values in a pass are derived from collections set earlier in
 * that same pass, so the order of the steps matters. In cumulative mode, second-level bases are
 * built from the first-level collections, so those must already be filled.
 */
using Claims.Database;
using Jalterel.Core.Project.Busi;
using Jalterel.Core.Project.Busi.Sm;
using Jalterel.Core.Project.Busi.Transfer;
using Jalterel.Core.Calculations;
using Jalterel.Core.Exceptions;
using Jalterel.Core.Collections;
using Jalterel.Core.ResourceStrings;
using Jalterel.Core.ResourceStrings.Data;
using Jalterel.Core.ResourceStrings.Locations;
using Jalterel.Core.U;
using Jalterel.Core.Project.ProjDoc;
using Jalterel.Core.Scributes;
using Base.Logging;
using Base.Settings;
using Jalterel.OptionsEntities;
using Jalterel.Core.Project.Accumulation.Base;
using Jalterel.Core.Project.TotalsOnDoc;

namespace Jalterel.Core.Project.Accumulation
{
   public partial class ReportTotals
   {
      private void CalculateAddons2(ProjAmounts projAmounts, IProjectDoc projDoc)
      {
         // Read once per call; for each base collection it decides whether the level-two base is
         // chained from level one (base plus amount) or recomputed from the breakdowns.
         bool cumulativeOP = projDoc.Prm.CumulativeOP;
         // A single filter object is reused for every coverage and step, so every setting it
         // carries over from the previous step or pass must be reset where it matters.
         ActBDCalcSumValues cValues = new ActBDCalcSumValues();
         // ClearThenAdd below swaps in the current coverage each pass, so every sum is limited to
         // that one coverage.
         cValues.CoveragesAndSublimits = new CoverageAndSublimitCollection(1);

         ActivityBreakdown permitsFeesBD = projAmounts.PermitsAndFees;

         for (int i = 0, count = _covs.Count; i < count; i++)
         {
            // Keys are read by index, so coverages are processed in the order of _covs.Keys.
            int covID = _covs.Keys[i];

            cValues.CoveragesAndSublimits.ClearThenAdd(covID);
            // Reset is needed because the previous pass leaves vType at NonRecoverableDeprec in
            // the amount section.
            cValues.vType = ValueType.RCV;

            //With Permits & Fees
            cValues.epType = ExtPriceType.ProfitBase;
            cValues.piiType = PaidIfIncurredBreakdown.Type.All;
            if (cumulativeOP)
            {
               // Add-on two is taken on top of add-on one: a level-one base of 1000 with a
               // level-one amount of 100 gives a level-two base of 1100.
               _addons2WithPermitAndFeesBase.Set(covID, _addons1WithPermitAndFeesBase.GetAmountByID(covID) + _addons1WithPermitAndFeesAmount.GetAmountByID(covID));
            }
            else
            {
               // Left unrounded here; only RoundingPlacesForTotals is set to 2 afterwards, and
               // later steps round the stored value themselves where they need it.
               _addons2WithPermitAndFeesBase.Set(covID, Totals.CalculateSum(cValues));
            }
            _addons2WithPermitAndFeesBase.RoundingPlacesForTotals = 2;
            //Permits & Fees
            if (cumulativeOP)
            {
               _addons2PermitAndFeesBase.Set(covID, _addons1PermitAndFeesBase.GetAmountByID(covID) + _addons1PermitAndFeesAmount.GetAmountByID(covID));
            }
            else
            {
               _addons2PermitAndFeesBase.Set(covID, SysMath.Round(permitsFeesBD.CalculateSum(cValues), 2));
            }

            //No PWI
            if (cumulativeOP)
            {
               _addons2WithPermitAndFeesNoPwiBase.Set(covID, _addons1WithPermitAndFeesNoPwiBase.GetAmountByID(covID) + _addons1WithPermitAndFeesNoPwiAmount.GetAmountByID(covID));
            }
            else
            {
               // In cumulative mode none of these filter changes happen, so piiType and vType keep
               // their earlier values until the amount section resets them.
               cValues.piiType = PaidIfIncurredBreakdown.Type.No;
               _addons2WithPermitAndFeesNoPwiBase.Set(covID, Totals.CalculateSum(cValues));

            }
            _addons2WithPermitAndFeesNoPwiBase.RoundingPlacesForTotals = 2;
            //PWI
            if (cumulativeOP)
            {
               _addons2PWIBase.Set(covID, _addons1PWIBase.GetAmountByID(covID) + _addons1PWIAmount.GetAmountByID(covID));
            }
            else
            {
               // Each branch sets piiType explicitly rather than relying on the step before it.
               cValues.piiType = PaidIfIncurredBreakdown.Type.Yes;
               _addons2PWIBase.Set(covID, SysMath.Round(Totals.CalculateSum(cValues), 2));
            }

            //BSC
            if (cumulativeOP)
            {
               _addons2BSCBase.Set(covID, _addons1BSCBase.GetAmountByID(covID) + _addons1BSCAmount.GetAmountByID(covID));
            }
            else
            {
               cValues.piiType = PaidIfIncurredBreakdown.Type.All;
               _addons2BSCBase.Set(covID, SysMath.Round(projAmounts.BSC.CalculateSum(cValues), 2));
            }


            //2VBR
            if (cumulativeOP)
            {
               _addons2Base.Set(covID, _addons1Base.GetAmountByID(covID) + _addons1Amount.GetAmountByID(covID));
            }
            else
            {
               // The rounded with-permits base minus the permits base: 1100.456 rounds to 1100.46,
               // and subtracting 50.00 gives 1050.46.
               _addons2Base.Set(covID, SysMath.Round(_addons2WithPermitAndFeesBase.GetAmountByID(covID), 2) - _addons2PermitAndFeesBase.GetAmountByID(covID));
            }

            //Now Deprec

            //No PWI with Deprec
            if (cumulativeOP)
            {
               _addons2NoPWIWithDeprecBase.Set(covID, _addons1NoPWIWithDeprecBase.GetAmountByID(covID) + _addons1NoPWIWithDeprecAmount.GetAmountByID(covID));
            }
            else
            {
               // vType stays Deprec after this step until the recoverable step changes it.
               cValues.piiType = PaidIfIncurredBreakdown.Type.No;
               cValues.vType = ValueType.Deprec;
               double totalDeprecation = Totals.CalculateSum(cValues);
               // With-permits base minus permits base, PWI base and depreciation, then rounded:
               // 1100 − 50 − 200 − 150 gives 700.
               _addons2NoPWIWithDeprecBase.Set(covID, SysMath.Round(_addons2WithPermitAndFeesBase.GetAmountByID(covID) - _addons2PermitAndFeesBase.GetAmountByID(covID) - _addons2PWIBase.GetAmountByID(covID) - totalDeprecation, 2));
            }
            if (cumulativeOP)
            {
               _addons2RecoverableBase.Set(covID, _addons1RecoverableBase.GetAmountByID(covID) + _addons1RecoverableAmount.GetAmountByID(covID));
            }
            else
            {
               cValues.piiType = PaidIfIncurredBreakdown.Type.All;
               cValues.vType = ValueType.RecoverableDeprec;
               _addons2RecoverableBase.Set(covID, SysMath.Round(Totals.CalculateSum(cValues), 2));
            }
            if (cumulativeOP)
            {
               _addons2NonRecoverableBase.Set(covID, _addons1NonRecoverableBase.GetAmountByID(covID) + _addons1NonRecoverableAmount.GetAmountByID(covID));
            }
            else
            {
               cValues.piiType = PaidIfIncurredBreakdown.Type.All;
               cValues.vType = ValueType.NonRecoverableDeprec;
               _addons2NonRecoverableBase.Set(covID, SysMath.Round(Totals.CalculateSum(cValues), 2));
            }
            if (cumulativeOP)
            {
               _addons2WithNonRecoverableDeprecBase.Set(covID, _addons1WithNonRecoverableDeprecBase.GetAmountByID(covID) + _addons1WithNonRecoverableDeprecAmount.GetAmountByID(covID));
            }
            else
            {
               // Depends on _addons2Base and _addons2NonRecoverableBase already being set for
               // covID in this pass.
               _addons2WithNonRecoverableDeprecBase.Set(covID, _addons2Base.GetAmountByID(covID) - _addons2NonRecoverableBase.GetAmountByID(covID));
            }

            if (cumulativeOP)
            {
               _addons2NoPWIWithNonRecoverableDeprecBase.Set(covID, _addons1NoPWIWithNonRecoverableDeprecBase.GetAmountByID(covID) + _addons1NoPWIWithNonRecoverableDeprecAmount.GetAmountByID(covID));
            }
            else
            {
               // Chains on the value just stored, so it must follow the previous step.
               _addons2NoPWIWithNonRecoverableDeprecBase.Set(covID, _addons2WithNonRecoverableDeprecBase.GetAmountByID(covID) - _addons2PWIBase.GetAmountByID(covID));
            }

            if (cumulativeOP)
            {
               _addons2OnDeprecBase.Set(covID, _addons1OnDeprecBase.GetAmountByID(covID) + _addons1OnDeprecAmount.GetAmountByID(covID));
            }
            else
            {
               // Recoverable plus non-recoverable base: 30 + 20 gives 50.
               _addons2OnDeprecBase.Set(covID, _addons2RecoverableBase.GetAmountByID(covID) + _addons2NonRecoverableBase.GetAmountByID(covID));
            }

            if (cumulativeOP)
            {
               _addons2WithDeprecBase.Set(covID, _addons1WithDeprecBase.GetAmountByID(covID) + _addons1WithDeprecAmount.GetAmountByID(covID));
            }
            else
            {
               // Rounded with-permits base, minus on-depreciation base and permits base: 1100.46 −
               // 50 − 50 gives 1000.46.
               _addons2WithDeprecBase.Set(covID, SysMath.Round(_addons2WithPermitAndFeesBase.GetAmountByID(covID), 2) - _addons2OnDeprecBase.GetAmountByID(covID) - _addons2PermitAndFeesBase.GetAmountByID(covID));
            }

            //Amount columns
            //Reset
            cValues.vType = ValueType.RCV;

            //With Permits & Fees
            cValues.piiType = PaidIfIncurredBreakdown.Type.No;
            // Switches from base price types to amount price types; FactoredProfit is used only
            // for this one sum before Profit takes over.
            cValues.epType = ExtPriceType.FactoredProfit;
            _factoredAddons2WithPermitAndFeesNoPwiAmount.Set(covID, Totals.CalculateSum(cValues));

            cValues.epType = ExtPriceType.Profit;
            cValues.piiType = PaidIfIncurredBreakdown.Type.All;
            // Full add-on amount across all PWI states; the permits, 2VBR and depreciation amounts
            // below are derived from it.
            _addons2WithPermitAndFeesAmount.Set(covID, Totals.CalculateSum(cValues));

            //Permits & Fees
            _addons2PermitAndFeesAmount.Set(covID, CalculateAddonsOnPermit(_addons2WithPermitAndFeesAmount, permitsFeesBD, cValues, covID));

            // Uses the current filter (Profit, all PWI states) on the price-list-fee breakdown.
            _addons2PlFeesAmount.Set(covID, SysMath.Round(projAmounts.PriceListFees.CalculateSum(cValues), 2));

            //No PWI
            cValues.piiType = PaidIfIncurredBreakdown.Type.No;
            // The No-PWI total is rounded, then the permits amount (taken with all PWI states) is
            // subtracted: 800.004 rounds to 800.00, minus 50.01 gives 749.99.
            _addons2NoPWIAmount.Set(covID, SysMath.Round(Totals.CalculateSum(cValues), 2) - _addons2PermitAndFeesAmount.GetAmountByID(covID));

            _addons2NoPwiWithPlFeesAmount.Set(covID, SysMath.Round(SysMath.Round(_addons2NoPWIAmount.GetAmountByID(covID), 2) + _addons2PlFeesAmount.GetAmountByID(covID), 2));
            // Each part is rounded before subtracting so the result matches the sum of the
            // displayed parts: 800.00 − 50.00 − 25.00 gives 725.00.
            _addons2NoPwiNoPfNoBscAmount.Set(covID, SysMath.Round(Totals.CalculateSum(cValues), 2) - SysMath.Round(projAmounts.PermitsAndFees.CalculateSum(cValues), 2) - SysMath.Round(projAmounts.BSC.CalculateSum(cValues), 2));
            _addons2NoPwiNoPfNoBscAmount.RoundingPlacesForTotals = 2;

            //PWI
            cValues.piiType = PaidIfIncurredBreakdown.Type.Yes;
            // Stored unrounded; the two steps that follow subtract it as is.
            _addons2PWIAmount.Set(covID, Totals.CalculateSum(cValues));

            _addons2WithPermitAndFeesNoPwiAmount.Set(covID, _addons2WithPermitAndFeesAmount.GetAmountByID(covID) - _addons2PWIAmount.GetAmountByID(covID));

            //2VBR
            _addons2Amount.Set(covID, _addons2WithPermitAndFeesAmount.GetAmountByID(covID) - _addons2PermitAndFeesAmount.GetAmountByID(covID));

            // Same pattern as the No-PWI version, but under the PWI-only filter.
            _addons2PwiOnlyNoPfNoBscAmount.Set(covID, SysMath.Round(Totals.CalculateSum(cValues), 2) - SysMath.Round(projAmounts.PermitsAndFees.CalculateSum(cValues), 2) - SysMath.Round(projAmounts.BSC.CalculateSum(cValues), 2));
            _addons2PwiOnlyNoPfNoBscAmount.RoundingPlacesForTotals = 2;

            //BSC
            cValues.piiType = PaidIfIncurredBreakdown.Type.All;
            // The filter is back to all PWI states for the BSC amount and the total without
            // permits or BSC below.
            _addons2BSCAmount.Set(covID, SysMath.Round(projAmounts.BSC.CalculateSum(cValues), 2));
            _addons2NoPfNoBscAmount.Set(covID, SysMath.Round(Totals.CalculateSum(cValues), 2) - SysMath.Round(projAmounts.PermitsAndFees.CalculateSum(cValues), 2) - SysMath.Round(projAmounts.BSC.CalculateSum(cValues), 2));
            _addons2NoPfNoBscAmount.RoundingPlacesForTotals = 2;
            //Now Deprec
            //No PWI with Deprec
            cValues.piiType = PaidIfIncurredBreakdown.Type.No;
            cValues.vType = ValueType.Deprec;
            // Depreciation under the No-PWI filter only; the result is rounded after the
            // subtraction.
            double totalDepreciationAmount = Totals.CalculateSum(cValues);
            // With-permits amount minus permits, PWI and depreciation: 1100 − 50 − 200 − 150 gives
            // 700.
            _addons2NoPWIWithDeprecAmount.Set(covID, SysMath.Round(_addons2WithPermitAndFeesAmount.GetAmountByID(covID) - _addons2PermitAndFeesAmount.GetAmountByID(covID) - _addons2PWIAmount.GetAmountByID(covID) - totalDepreciationAmount, 2));

            cValues.piiType = PaidIfIncurredBreakdown.Type.All;
            cValues.vType = ValueType.RecoverableDeprec;
            _addons2RecoverableAmount.Set(covID, SysMath.Round(Totals.CalculateSum(cValues), 2));
            // piiType stays All from the recoverable step.
            cValues.vType = ValueType.NonRecoverableDeprec;
            _addons2NonRecoverableAmount.Set(covID, SysMath.Round(Totals.CalculateSum(cValues), 2));
            // The last four steps chain on amounts set earlier in this pass, so they must stay
            // after them.
            _addons2WithNonRecoverableDeprecAmount.Set(covID, _addons2Amount.GetAmountByID(covID) - _addons2NonRecoverableAmount.GetAmountByID(covID));
            _addons2NoPWIWithNonRecoverableDeprecAmount.Set(covID, _addons2WithNonRecoverableDeprecAmount.GetAmountByID(covID) - _addons2PWIAmount.GetAmountByID(covID));
            _addons2OnDeprecAmount.Set(covID, _addons2RecoverableAmount.GetAmountByID(covID) + _addons2NonRecoverableAmount.GetAmountByID(covID));
            _addons2WithDeprecAmount.Set(covID, _addons2WithPermitAndFeesAmount.GetAmountByID(covID) - _addons2OnDeprecAmount.GetAmountByID(covID) - _addons2PermitAndFeesAmount.GetAmountByID(covID));
         }
      }

      /// <summary>
      /// Returns the permits-and-fees part of the add-on amount for one coverage. When the estimate
      /// flag is set, the part is computed from the rounded remainder so that the part and the
      /// remainder add back to the total; otherwise the raw permits sum is simply rounded. Example:
      /// a total of 1050.457 and permits of 50.004 give a remainder of 1000.45 and a part of 50.01,
      /// not 50.00.
      /// </summary>
      private double CalculateAddonsOnPermit(BreakdownByIdDoubleVal addonsWithPermitAndFeesAmt, ActivityBreakdown permitsFeesBD, ActBDCalcSumValues cValues, int covID)
      {
         double amount = permitsFeesBD.CalculateSum(cValues);
         // HO-1174: Fix Rounding Error with ONP in Ignored Items
         if (_projAmts.EstData.Estimate.UseFixedCodeForDefect(DefectFlags.IsPermitRoundingErrorFlagSet))
         {
            // Both flags are checked on the estimate; the early return below needs both flags set
            // and a zero permits sum.
            bool amtIsZero = SysMath.IsZero(amount); // HO-1174: Fix Rounding Error with ONP in Ignored Items
            // and to also account for HO-1056: Reset item will not recalculate ONP
            if (_projAmts.EstData.Estimate.UseFixedCodeForDefect(DefectFlags.Defect27ResetReprice) && amtIsZero)
            {
               return 0.0;
            }

            // Defect33 recalc - round details before summing
            double numToUse;
            // When permits are zero, rounding the total first makes the remainder equal to it, so
            // the returned part comes out as zero instead of a rounding leftover.
            if (amtIsZero)
            {
               numToUse = SysMath.Round(addonsWithPermitAndFeesAmt.GetAmountByID(covID), 2);
            }
            else
            {
               numToUse = addonsWithPermitAndFeesAmt.GetAmountByID(covID);
            }
            // Rounded remainder without permits, e.g. round(1050.457 − 50.004) = 1000.45.
            double withNoPfAmt = SysMath.Round(numToUse - amount, 2);
            // The part is the total minus that remainder: round(1050.457 − 1000.45) = 50.01.
            amount = SysMath.Round(numToUse - withNoPfAmt, 2);
         }
         else
         {
            amount = SysMath.Round(amount, 2);
         }
         return amount;
      }

      /// <summary>
      /// Stores each coverage's add-on base and amount by add-on index j into one pair of two-key
      /// collections. includeBSCAndTaxes chooses both the Total price type and which pair receives
      /// the values; when false, epType keeps the filter's default.
      /// </summary>
      private void CalculateAddons1ByCategory(ActivityBreakdown actBD, bool includeBSCAndTaxes)
      {
         ActBDCalcSumValues cValues = new ActBDCalcSumValues();
         cValues.vType = ValueType.RCV;
         cValues.CoveragesAndSublimits = new CoverageAndSublimitCollection(1);
         if (includeBSCAndTaxes)
         {
            cValues.epType = ExtPriceType.Total;
         }
         for (int i = 0, coverages = _covs.Count; i < coverages; i++)
         {
            int covId = _covs.Keys[i];
            cValues.CoveragesAndSublimits.ClearThenAdd(covId);
            // One summed set of extended-price data per coverage; AddonsCount on it bounds the
            // inner loop.
            ExtendedPriceData epData = actBD.GetSummedEPD(cValues);

            for (int j = 0, addOnCount = epData.AddonsCount; j < addOnCount; j++)
            {
               double amt;
               // Base and amount come back through out parameters, and amt is reused for both.
               epData.GetNthAddonBase1(j, out amt);
               if (includeBSCAndTaxes)
               {
                  _addons1BaseTotalByCovAndCat.Set(covId, j, amt);
               }
               else
               {
                  _addons1BaseByCovAndCat.Set(covId, j, amt);
               }
               epData.GetNthAddon1(j, out amt);
               if (includeBSCAndTaxes)
               {
                  _addons1AmountTotalByCovAndCat.Set(covId, j, amt);
               }
               else
               {
                  _addons1AmountByCovAndCat.Set(covId, j, amt);
               }
            }
         }
      }

      /// <summary>
      /// If the "ACV" values are going to be used, call this method to be calculated. Note that this calculation must be done after the calculation of the final collections
      /// </summary>
      private void CalculateACV()
      {
         // One filter per call; vType is only set near the end of each pass, for the two
         // depreciation totals.
         ActBDCalcSumValues cValues = new ActBDCalcSumValues();
         cValues.CoveragesAndSublimits = new CoverageAndSublimitCollection(1);

         for (int i = 0, count = _covs.Count; i < count; i++)
         {
            int covId = _covs.Keys[i];

            cValues.CoveragesAndSublimits.ClearThenAdd(covId);
            //typically rcv-bsc-depz
            _acvNoBSC.Set(covId, _itemTotalWithTaxes.GetAmountByID(covId) - _totalDeprec.GetAmountByID(covId));

            //2pp AT-1163: Removed rounding as result depended on sales tax setting
            //AT-1693: Items Level - ACV subtotal slightly differs from report to report
            //since depreciation is rounded to 2p in totalDeprecNoTaxes
            _acvSubtotal.Set(covId, _subtotal.GetAmountByID(covId) - _totalDeprecNoTaxes.GetAmountByID(covId));


            //Regardless of wether deductible exists or subtotal is negative
            //subtotal-depr without pwi - will always be equal to ACV No PWI - Basesettlement
            _acvSubtotalNoPWI.Set(covId, _acvSubtotal.GetAmountByID(covId) - _subtotalPWI.GetAmountByID(covId));

            //ACV with Wind/Hail
            _acvNRWithPFAndAddons.Set(covId, ( GetRCVWithPFAndAddonsByCov(covId) - _rtManualAdj.GetNonRecDeprecWithAddons(covId)));
            // Subtracts only the non-recoverable depreciation with add-ons from the
            // manual-adjustment object, whereas the next pair subtracts the total depreciation
            // with add-ons.
            _acvNRWithPFAndAddonsNoPwi.Set(covId, ( GetRCVWithPFAndAddonsNoPwiByCov(covId) - _rtManualAdj.GetNonRecDeprecWithAddons(covId)));

            _acvWithPFAndAddons.Set(covId, (GetRCVWithPFAndAddonsByCov(covId) - _totalDeprecWithAddons.GetAmountByID(covId)));
            _acvWithPFAndAddonsNoPwi.Set(covId, (GetRCVWithPFAndAddonsNoPwiByCov(covId) - _totalDeprecWithAddons.GetAmountByID(covId)));

            // This rounded No-PWI ACV is the input to the coverage factor and to the factor
            // deduction below.
            double roundedACVWithPFAndAddons_no_pwi = SysMath.Round(_acvWithPFAndAddonsNoPwi.GetAmountByID(covId), 2);
            _factoredACVWithPFAndAddonsNoPwi.Set(covId, (GetFactoredRCVWithPFAndAddonsNoPwiByCov(covId) - _totalFactoredDeprecWithAddons.GetAmountByID(covId)));

            //calculate the factored total
            double factoredTotal;
            // When factoring is applied per item, the factored ACV is already computed and is only
            // rounded; otherwise the coverage's factor is applied to the rounded ACV.
            if ( _projAmts.IsFactorItems)
            {
               factoredTotal = SysMath.Round(_factoredACVWithPFAndAddonsNoPwi.GetAmountByID(covId), 2);
            }
            else
            {
               //get the factor
               int coverageFactor = 100;
               ICoverageDoc covDoc;
               // The factor is taken from the coverage only when the coverage is listed as
               // factored and the estimate returns its document; because of short-circuit
               // evaluation, Get is not called for unlisted coverages.
               if ( _projAmts.FactoredCoverages.Contains(covId) && _projAmts.EstData.Estimate.Get( covId, out covDoc))
               {
                  coverageFactor = covDoc.Factor;
               }
               factoredTotal = Jalterel.Core.Pricelist.Calculations.Calculate.CoverageFactoredTotal(roundedACVWithPFAndAddons_no_pwi, coverageFactor);
            }

            _factoredTotal.Set(covId, factoredTotal);
            // Derived from the same rounded ACV and the factored total chosen above.
            _factorDeduction.Set(covId, Jalterel.Core.Pricelist.Calculations.Calculate.CoverageFactorDeduction(roundedACVWithPFAndAddons_no_pwi, factoredTotal));

            // Unlike _acvSubtotal, these two results are rounded to 2 places after the
            // subtraction.
            _acvNoTaxesNoAddons.Set(covId, SysMath.Round(_rcvNoTaxesNoAddons.GetAmountByID(covId) - _totalDeprecNoTaxes.GetAmountByID(covId), 2));
            _acvNoTaxesNoAddonsNoPwi.Set(covId, SysMath.Round(_rcvNoTaxesNoAddonsNoPwi.GetAmountByID(covId) - _totalDeprecNoTaxes.GetAmountByID(covId), 2));

            _acv.Set(covId, _rcv.GetAmountByID(covId) - _totalDeprec.GetAmountByID(covId));
            // RCV minus its PWI part and the total depreciation: 1000 − 200 − 150 gives 650.
            _acvNoPWI.Set(covId, _rcv.GetAmountByID(covId) - _rcvPWI.GetAmountByID(covId) - _totalDeprec.GetAmountByID(covId));
            // Each add-on piece is rounded separately before adding, so the total matches the
            // displayed parts; the sales-tax add-on part is summed over the coverage's entries.
            _acvWithAddons.Set(covId, SysMath.Round(_acv.GetAmountByID(covId), 2) + SysMath.Round(_addons1WithDeprecAmount.GetAmountByID(covId), 2) + SysMath.Round(_addons2WithDeprecAmount.GetAmountByID(covId), 2) + _salesTaxAddonsACVAmount.GetTotalByLeftID(covId));
            // Both depreciation types are totalled with rounded constituents and subtracted from
            // the RCV with add-ons without BSC.
            cValues.vType = ValueType.RecoverableDeprec;
            double roundNonRecov = GetTotalWithConstituentsRounded(cValues, Subtotals, TaxNumbers);
            cValues.vType = ValueType.NonRecoverableDeprec;
            double roundRec = GetTotalWithConstituentsRounded(cValues, Subtotals, TaxNumbers);
            _acvWithAddonsNoBSC.Set(covId, _rcvWithAddonsNoBSC.GetAmountByID(covId) - roundNonRecov - roundRec);

            _acvWithAddonsNoBscNoPwi.Set(covId, _acvWithAddonsNoBSC.GetAmountByID(covId) - _rcvWithAddonsNoBscPwi.GetAmountByID(covId));

            // The rounded No-PWI ACV plus both No-PWI add-on depreciation amounts and the
            // sales-tax add-on ACV taken with the "T" filter.
            _acvNoPWIWithAddons.Set(covId, SysMath.Round(_acvNoPWI.GetAmountByID(covId), 2) + _addons1NoPWIWithDeprecAmount.GetAmountByID(covId) + _addons2NoPWIWithDeprecAmount.GetAmountByID(covId) + GetSalesTaxAddonsACVAmountByCovByFilter(covId, "T"));
            double deprecAmount;
            // _isCanada picks the depreciation source: a tax-on-tax helper with the "TN" filter,
            // or the total depreciation with the "T" filter. In both cases the add-on depreciation
            // is rounded as one sum.
            if (_isCanada)
            {
               deprecAmount = (SysMath.Round(GetTotalDeprecWithAddonsOnTaxTaxesByCov(covId), 2)
                 + SysMath.Round(_addons1OnDeprecAmount.GetAmountByID(covId) + _addons2OnDeprecAmount.GetAmountByID(covId), 2)
                 + GetSalesTaxOnDeprAmountByCovByFilter(covId, "TN"));

            }
            else
            {
               deprecAmount = (SysMath.Round(_totalDeprec.GetAmountByID(covId), 2)
                                 + SysMath.Round(_addons1OnDeprecAmount.GetAmountByID(covId) + _addons2OnDeprecAmount.GetAmountByID(covId), 2)
                                 + SysMath.Round(GetSalesTaxAddonsDeprAmountByCovByFilter(covId, "T"), 2));
            }
            // The rounded RCV with add-ons and price-list fees, without PWI, minus the
            // depreciation chosen above.
            _acvNoPWIWithAddonsNoDedNoSR.Set(covId, SysMath.Round(_rcvWithAddonsAndPlFeesNoPWI.GetAmountByID(covId), 2) - deprecAmount);

            _factoredAcvNoPwiWithAddonsNoDedNoSr.Set(covId, CalculateFactoredAcvNoPwiWithAddonsNoDeductibleNoSalvage(covId));

            _acvWithFactoredInsurancePortion.Set(covId, CalculateACVPlusFactoredInsurancePortion(covId));
         }
      }
   }
}
