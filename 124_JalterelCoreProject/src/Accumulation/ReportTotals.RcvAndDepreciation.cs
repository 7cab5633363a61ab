/*
 * Computes the per-coverage report totals for replacement cost value (RCV), permits and fees, and
 * depreciation, and stores each result under the coverage ID in BreakdownByID<double> fields. Each
 * method walks the coverages in _covs by position. For each coverage it narrows one reused
 * ActBDCalcSumValues filter to that coverage, switches the filter's type fields to select a slice,
 * sums that slice, and then restores the fields. CalculatePermitFees writes _pmtFees, _plFees and
 * _pmtFeesWithAddonsAndTax, and CalculateRCV reads them, so the permit totals must be current
 * before RCV is calculated. Most terms and results are rounded to two places with SysMath.Round.
 */
using Jalterel.Core.Calculations;

namespace Jalterel.Core.Project.Accumulation
{
    using System.Linq;
    using Calculations;
    using Collections;
    using Pricelist;
    using ProjDoc;
    using ResourceStrings.Data;

    /// <summary>
    /// Provides methods for getting total amounts in a report.
    /// </summary>
    public partial class ReportTotals
    {
        /// <summary>
        /// calculates the RCV based ValueType totals.
        /// </summary>
        /// <param name="projDoc">The project document.</param>
        /// <param name="subtotals">Estimate Subtotals.</param>
        /// <param name="totals">Project Totals.</param>
        private void CalculateRCV(IProjectDoc projDoc, ActivityBreakdown subtotals, ActivityBreakdown totals)
        {
            // One filter object serves every coverage in the loop. Its CoveragesAndSublimits
            // collection holds only the current coverage ID, and any type field changed for a
            // single sum is set back afterward so later sums see the defaults again.
            ActBDCalcSumValues bdSumValues = new ActBDCalcSumValues
            {
                vType = ValueType.RCV,
                CoveragesAndSublimits = new Jalterel.Core.Collections.CoverageAndSublimitCollection(1)
            };

            // The count is read once into index, and each coverage is reached by position through
            // _covs.Keys; with no coverages, nothing is written.
            for (int index = _covs.Count, ccIndex = 0; ccIndex < index; ccIndex++)
            {
                // Every field below is written under this ID, so later GetAmountByID(cvId) lookups
                // return this coverage's values.
                int cvId = _covs.Keys[ccIndex];

                ((Collections.BreakdownByID<double>)this._itemTotalWithPermitFees).Set(
                    cvId,
                    SysMath.Round(((Collections.BreakdownByID<double>)this._itemTotal).GetAmountByID(cvId) + ((Collections.BreakdownByID<double>)this._pmtFees).GetAmountByID(cvId), 2));

                ((Collections.BreakdownByID<double>)this._itemTotalNoPwiWithPermitFees).Set(
                    cvId,
                    SysMath.Round(((Collections.BreakdownByID<double>)this._itemTotalNoPWI).GetAmountByID(cvId) + ((Collections.BreakdownByID<double>)this._pmtFees).GetAmountByID(cvId), 2));

                ((Collections.BreakdownByID<double>)this._subtotalWithAddonsOnTaxTaxes).Set(
                    cvId,
                    SysMath.Round(
                        ((Collections.BreakdownByID<double>)this._subtotal).GetAmountByID(cvId) + this.GetSalesTaxAmountByCovByFilter(cvId, "A"),
                        2));

                ((Collections.BreakdownByID<double>)this._subtotalWithAddonsOnTaxTaxesNoPWI).Set(
                    cvId,
                    SysMath.Round(
                        ((Collections.BreakdownByID<double>)this._subtotal).GetAmountByID(cvId) -
                        ((Collections.BreakdownByID<double>)this._subtotalPWI).GetAmountByID(cvId) +
                        ((Collections.BreakdownByID<double>)this._plFees).GetAmountByID(cvId) +
                        this.GetSalesTaxAmountNoPwiNoAddlChargesByCovByFilter(cvId, "A"),
                        2));

                ((Collections.BreakdownByID<double>)this._subtotalWithAddonsOnTaxTaxesPWI).Set(
                    cvId,
                    SysMath.Round(
                        ((Collections.BreakdownByID<double>)this._subtotalPWI).GetAmountByID(cvId) +
                        this.GetSalesTaxPWIAmountByCovByFilter(cvId, "A"),
                        2));

                ((Collections.BreakdownByID<double>)this._itemTotalWithTaxes).Set(
                    cvId,
                    SysMath.Round(((Collections.BreakdownByID<double>)this._itemTotal).GetAmountByID(cvId) + this._salesTaxLineItemAmount.GetTotalByLeftID(cvId), 2));

                ((Collections.BreakdownByID<double>)this._itemTotalReplServWithTaxes).Set(
                    cvId,
                    SysMath.Round(((Collections.BreakdownByID<double>)this._itemTotalReplServ).GetAmountByID(cvId) + this._salesTaxItemReplServAmount.GetTotalByLeftID(cvId), 2));

                ((Collections.BreakdownByID<double>)this._rcvNoTaxesNoAddons).Set(
                    cvId,
                    SysMath.Round(((Collections.BreakdownByID<double>)this._subtotal).GetAmountByID(cvId) + ((Collections.BreakdownByID<double>)this._pmtFees).GetAmountByID(cvId), 2));

                ((Collections.BreakdownByID<double>)this._rcvNoTaxesNoAddonsNoPwi).Set(
                    cvId,
                    SysMath.Round(((Collections.BreakdownByID<double>)this._subtotalNoPWI).GetAmountByID(cvId) + ((Collections.BreakdownByID<double>)this._pmtFees).GetAmountByID(cvId), 2));

                ((Collections.BreakdownByID<double>)this._rcv).Set(
                    cvId,
                    SysMath.Round(((Collections.BreakdownByID<double>)this._subtotal).GetAmountByID(cvId) + this._salesTaxSubtotalAmount.GetTotalByLeftID(cvId), 2));

                ((Collections.BreakdownByID<double>)this._rcvPWI).Set(
                    cvId,
                    SysMath.Round(((Collections.BreakdownByID<double>)this._subtotalPWI).GetAmountByID(cvId) + this._salesTaxSubtotalPWIAmount.GetTotalByLeftID(cvId), 2));

                ((Collections.BreakdownByID<double>)this._rcvNoPWI).Set(
                    cvId,
                    SysMath.Round(((Collections.BreakdownByID<double>)this._subtotalNoPWI).GetAmountByID(cvId) + this._salesTaxSubtotalNoPwiNoPfAmount.GetTotalByLeftID(cvId), 2));

                // Replaces the coverage left by the previous iteration, so each
                // GetTotalWithConstituentsRounded call below covers only this coverage.
                bdSumValues.CoveragesAndSublimits.ClearThenAdd(cvId);

                // Stays 0.0 when line-item replacement is not available, so _rcvReplServ is still
                // set for every coverage.
                double rcvReplServ = 0.0;
                if (_projAmts.GeneralDataProvider.IsAvailable(AvailableEnum.LineItemReplacement))
                {
                    // Narrows this one sum to replacement-services items. It is taken from totals,
                    // while the two sums after it use subtotals.
                    bdSumValues.replServType = ReplServicesBreakdown.Type.ReplServ;
                    rcvReplServ = SysMath.Round(GetTotalWithConstituentsRounded(bdSumValues, totals, this.TaxNumbers), 2);
                    // Set to Both so the later sums in this iteration, and those of the next
                    // coverage, include every replacement-services kind.
                    bdSumValues.replServType = ReplServicesBreakdown.Type.Both;
                }

                ((Collections.BreakdownByID<double>)this._rcvReplServ).Set(cvId, rcvReplServ);

                ((Collections.BreakdownByID<double>)this._rcvWithAddonsNoBSC).Set(cvId, GetTotalWithConstituentsRounded(bdSumValues, subtotals, this.TaxNumbers));

                // Yes limits this one sum to paid-if-incurred items. The field goes back to All
                // right after, so _homeownerTotal and _contractorTotal below are not filtered by
                // it.
                bdSumValues.piiType = PaidIfIncurredBreakdown.Type.Yes;
                ((Collections.BreakdownByID<double>)this._rcvWithAddonsNoBscPwi).Set(cvId, GetTotalWithConstituentsRounded(bdSumValues, subtotals, this.TaxNumbers));
                bdSumValues.piiType = PaidIfIncurredBreakdown.Type.All;

                ((Collections.BreakdownByID<double>)this._rcvWithAddonsNoPWI).Set(
                    cvId,
                    SysMath.Round(((Collections.BreakdownByID<double>)this._subtotal).GetAmountByID(cvId) - ((Collections.BreakdownByID<double>)this._subtotalPWI).GetAmountByID(cvId), 2) +
                        this._salesTaxAmountNoPwiNoPf.GetTotalByLeftID(cvId) +
                        ((Collections.BreakdownByID<double>)this._addons1NoPWIAmount).GetAmountByID(cvId) +
                        ((Collections.BreakdownByID<double>)this._addons2NoPWIAmount).GetAmountByID(cvId));

                ((Collections.BreakdownByID<double>)this._rcvWithAddonsAndPlFeesNoPWI).Set(
                    cvId,
                    SysMath.Round(((Collections.BreakdownByID<double>)this._subtotal).GetAmountByID(cvId) - ((Collections.BreakdownByID<double>)this._subtotalPWI).GetAmountByID(cvId), 2) +
                    ((Collections.BreakdownByID<double>)this._plFees).GetAmountByID(cvId) +
                    this._salesTaxAmountNoPwiNoAddlCharges.GetTotalByLeftID(cvId) +
                    ((Collections.BreakdownByID<double>)this._addons1NoPwiWithPlFeesAmount).GetAmountByID(cvId) +
                    ((Collections.BreakdownByID<double>)this._addons2NoPwiWithPlFeesAmount).GetAmountByID(cvId));

                ((Collections.BreakdownByID<double>)this._rcvWithAddonsPWI).Set(
                    cvId,
                    SysMath.Round(((Collections.BreakdownByID<double>)this._subtotalPWI).GetAmountByID(cvId), 2) +
                        this._salesTaxPWIAmount.GetTotalByLeftID(cvId) +
                        SysMath.Round(((Collections.BreakdownByID<double>)this._addons1PWIAmount).GetAmountByID(cvId), 2) +
                        SysMath.Round(((Collections.BreakdownByID<double>)this._addons2PWIAmount).GetAmountByID(cvId), 2));

                // This local first feeds _rcvWithPFAndAddons, which includes addons and all taxes.
                // The same local is then reused as the base of _rcvWithPermitAndFees, which adds
                // only the OPOnTax taxes in the tax loop below. Moving that loop above the Set
                // would count those taxes twice.
                double rcvWithPFAndAddons =
                        SysMath.Round(((Collections.BreakdownByID<double>)this._subtotal).GetAmountByID(cvId), 2) +
                        ((Collections.BreakdownByID<double>)this._pmtFees).GetAmountByID(cvId);

                ((Collections.BreakdownByID<double>)this._rcvWithPFAndAddons).Set(
                    cvId,
                    SysMath.Round(
                        rcvWithPFAndAddons +
                        SysMath.Round(((Collections.BreakdownByID<double>)this._addons1WithPermitAndFeesAmount).GetAmountByID(cvId), 2) +
                        SysMath.Round(((Collections.BreakdownByID<double>)this._addons2WithPermitAndFeesAmount).GetAmountByID(cvId), 2) +
                        this._salesTaxAmount.GetTotalByLeftID(cvId), 2));

                // Follows the same pattern as rcvWithPFAndAddons but is built on _subtotalNoPWI;
                // it is likewise reused as the base of _rcvWithPermitAndFeesNoPwi in the tax loop
                // below.
                double rcvWithPFAndAddonsNoPwi =
                        SysMath.Round(((Collections.BreakdownByID<double>)this._subtotalNoPWI).GetAmountByID(cvId), 2) +
                        ((Collections.BreakdownByID<double>)this._pmtFees).GetAmountByID(cvId);

                ((Collections.BreakdownByID<double>)this._rcvWithPFAndAddonsNoPwi).Set(
                    cvId,
                    SysMath.Round(
                        rcvWithPFAndAddonsNoPwi +
                        SysMath.Round(((Collections.BreakdownByID<double>)this._addons1WithPermitAndFeesNoPwiAmount).GetAmountByID(cvId), 2) +
                        SysMath.Round(((Collections.BreakdownByID<double>)this._addons2WithPermitAndFeesNoPwiAmount).GetAmountByID(cvId), 2) +
                        this._salesTaxNoPwiAmount.GetTotalByLeftID(cvId), 2));

                // The coverage document is fetched only to read its Factor, which is used as a
                // percentage.
                ICoverageDoc coverageDoc;
                projDoc.Get(cvId, out coverageDoc);

                // Factor is divided by 100, so a Factor of 80 with 250.00 in permit fees gives
                // 200.00.
                double factoredPmtFeesWithPwi = (coverageDoc.Factor / 100.0) * ((Collections.BreakdownByID<double>)this._pmtFees).GetAmountByID(cvId);
                // With 1000.00 in _factoredSubtotalNoPwi and the 200.00 from above, this is
                // 1200.00. The same value is the base that the tax loop grows into
                // _factoredRCVWithPermitAndFeesNoPwi.
                double factoredSubtotalNoPwiWithPfs = SysMath.Round(((Collections.BreakdownByID<double>)this._factoredSubtotalNoPwi).GetAmountByID(cvId) + factoredPmtFeesWithPwi, 2);
                // Adds the rounded factored addons and the total factored no-PWI sales tax to the
                // factored subtotal; the leading 0.0 does not change the sum.
                double factoredRCVWithPFAndAddonsNoPwi =
                    SysMath.Round(
                        0.0 +
                        factoredSubtotalNoPwiWithPfs +
                        SysMath.Round(((Collections.BreakdownByID<double>)this._factoredAddons1WithPermitAndFeesNoPwiAmount).GetAmountByID(cvId), 2) +
                        SysMath.Round(((Collections.BreakdownByID<double>)this._factoredAddons2WithPermitAndFeesNoPwiAmount).GetAmountByID(cvId), 2) +
                        this._factoredSalesTaxNoPwiAmount.GetTotalByLeftID(cvId), 2);

                ((Collections.BreakdownByID<double>)this._factoredRCVWithPFAndAddonsNoPwi).Set(cvId, factoredRCVWithPFAndAddonsNoPwi);

                ((Collections.BreakdownByID<double>)this._rcvWithTaxesAndAddonsNoPF).Set(
                    cvId,
                    SysMath.Round(this.GetRCVWithPFAndAddonsByCov(cvId), 2) - SysMath.Round(((Collections.BreakdownByID<double>)this._pmtFeesWithAddonsAndTax).GetAmountByID(cvId), 2));

                ////////////////////////////////////////////////////////////////////////////////////////////////
                // RCV with Permit&Fees and Taxes - include sales taxes only if they are of the Re/P/F category
                ////////////////////////////////////////////////////////////////////////////////////////////////

                var zippedTaxes = ((ICollectionDoc<ISalesTaxDoc>)projDoc.Prm.SalesTaxes).Items.Select((s, i) => new { Tax = s, Index = i });
                // Pairing each tax with its index keeps taxNum equal to the tax's position in the
                // SalesTaxes list, counting null and non-OPOnTax entries. The per-tax amounts are
                // looked up by that position through GetAmountByID(cvId, taxNum).
                foreach (var taxPart in zippedTaxes)
                {
                    ISalesTaxDoc tax = taxPart.Tax;
                    int taxNum = taxPart.Index;
                    // Null entries and taxes whose TaxOP is not OPOnTax add nothing, but their
                    // positions still count.
                    if (tax != null && tax.TaxOP == TaxOPType.OPOnTax)
                    {
                        // The two branches differ only in rounding. When UseFixedCodeForDefect
                        // returns true for Defect50982, each per-tax amount is rounded to two
                        // places before it is added; otherwise the raw amount is added.
                        if (projDoc.UseFixedCodeForDefect(DefectFlags.Defect50982))
                        {
                            // For example, three taxes of 0.004 each add 0.00 here but 0.012 in
                            // the other branch.
                            rcvWithPFAndAddons += SysMath.Round(this._salesTaxAmount.GetAmountByID(cvId, taxNum), 2);
                            rcvWithPFAndAddonsNoPwi += SysMath.Round(this._salesTaxNoPwiAmount.GetAmountByID(cvId, taxNum), 2);
                            factoredSubtotalNoPwiWithPfs += SysMath.Round(this._factoredSalesTaxNoPwiAmount.GetAmountByID(cvId, taxNum), 2);
                        }
                        else
                        {
                            // On this path the three stored results below keep the unrounded tax
                            // amounts, because the Set calls after the loop do not round.
                            rcvWithPFAndAddons += this._salesTaxAmount.GetAmountByID(cvId, taxNum);
                            rcvWithPFAndAddonsNoPwi += this._salesTaxNoPwiAmount.GetAmountByID(cvId, taxNum);
                            factoredSubtotalNoPwiWithPfs += this._factoredSalesTaxNoPwiAmount.GetAmountByID(cvId, taxNum);
                        }
                    }
                }

                ((Collections.BreakdownByID<double>)this._rcvWithPermitAndFees).Set(cvId, rcvWithPFAndAddons);
                ((Collections.BreakdownByID<double>)this._rcvWithPermitAndFeesNoPwi).Set(cvId, rcvWithPFAndAddonsNoPwi);
                ((Collections.BreakdownByID<double>)this._factoredRCVWithPermitAndFeesNoPwi).Set(cvId, factoredSubtotalNoPwiWithPfs);

                // Homeowner and then Contractor each restrict one sum over totals by who performs
                // the repair.
                bdSumValues.rbType = RepairedByBreakdown.Type.Homeowner;
                ((Collections.BreakdownByID<double>)this._homeownerTotal).Set(cvId, GetTotalWithConstituentsRounded(bdSumValues, totals, this.TaxNumbers));

                bdSumValues.rbType = RepairedByBreakdown.Type.Contractor;
                ((Collections.BreakdownByID<double>)this._contractorTotal).Set(cvId, GetTotalWithConstituentsRounded(bdSumValues, totals, this.TaxNumbers));

                // Reset to All so the next coverage starts without a repairer filter.
                bdSumValues.rbType = RepairedByBreakdown.Type.All;
            }
        }

        /// <summary>
        /// Calculates permit and fee totals.
        /// </summary>
        /// <param name="projAmounts">The project amounts.</param>
        private void CalculatePermitFees(ProjAmounts projAmounts)
        {
            // As in CalculateRCV, a single RCV filter is narrowed to each coverage in turn.
            ActBDCalcSumValues bdSumValues = new ActBDCalcSumValues
            {
                vType = ValueType.RCV,
                CoveragesAndSublimits = new Jalterel.Core.Collections.CoverageAndSublimitCollection(1)
            };

            // Read once for the whole call. It decides how rcvWithPmtsAndFees is built: summed per
            // permit or fee inside the loop when false, or derived after the loop from the
            // coverage's sales tax when true.
            bool defectPermitRoundingErrorFlag = _projAmts.EstData.Estimate.UseFixedCodeForDefect(DefectFlags.IsPermitRoundingErrorFlagSet);

            // Each coverage's three accumulators are rebuilt from the full permit-and-fee list.
            for (int index = _covs.Count, ccIndex = 0; ccIndex < index; ccIndex++)
            {
                int cvId = _covs.Keys[ccIndex];

                // permits and fees
                bdSumValues.CoveragesAndSublimits.ClearThenAdd(cvId);
                // Reset for each coverage, because the flag branch below switches it to TaxTotal.
                bdSumValues.epType = ExtPriceType.None;
                // These three accumulate over all permits and fees for the current coverage and
                // start at zero, so a coverage with no entries gets 0.
                double pmtFees = 0.0;
                double rcvWithPmtsAndFees = 0.0;
                double plFees = 0.0;
                // Null entries in PermitAndFeeList are skipped.
                foreach (PermitOrFeeInfo pof in projAmounts.PermitAndFeeList.Values)
                {
                    if (pof != null)
                    {
                        double extPrice = pof.GetExtendedAmountByCoverage(cvId);
                        // pmtFees keeps the unrounded sum of the extended amounts.
                        pmtFees += extPrice;

                        if (!defectPermitRoundingErrorFlag)
                        {
                            // Each permit or fee's own extended-amount breakdown is totaled with
                            // its constituents and rounded before it is added, so rounding happens
                            // per item.
                            rcvWithPmtsAndFees += GetTotalWithConstituentsRounded(bdSumValues, pof.ExtendedAmountBD, this.TaxNumbers);
                        }

                        // Only price-list fees feed plFees. Each one is rounded to two places
                        // before it is added, and the sum is rounded again when stored.
                        if (pof.IsPriceListFee)
                        {
                            plFees += SysMath.Round(extPrice, 2);
                        }
                    }
                }

                // On this path rcvWithPmtsAndFees is still 0.0 from the loop and is set here
                // instead.
                if (defectPermitRoundingErrorFlag)
                {
                    // Permit&Fees Type = TaxTotalType
                    bdSumValues.epType = ExtPriceType.TaxTotal;
                    // The coverage's sales tax total is compared with the TaxTotal sum over all
                    // permits and fees.
                    double salesTaxAmountByCov = GetSalesTaxAmountByCov(cvId);
                    var total = projAmounts.PermitsAndFees.CalculateSum(bdSumValues);
                    // Example: with salesTaxAmountByCov at 30.00 and total at 12.504, diff is
                    // 17.50 and salesTaxAmountByCovPF is 12.50, which is the permit tax total to
                    // the cent.
                    double diff = SysMath.Round(salesTaxAmountByCov - total, 2);
                    // When the Defect27ResetReprice flag is set and total is zero, the permit
                    // share of tax is set to 0.0 directly instead of going through diff.
                    double salesTaxAmountByCovPF = _projAmts.EstData.Estimate.UseFixedCodeForDefect(DefectFlags.Defect27ResetReprice) && SysMath.IsZero(total) ? 0.0 : SysMath.Round(salesTaxAmountByCov - diff, 2);
                    // Combines the unrounded permit amounts, that tax share, and the two
                    // permit-and-fee addon amounts for this coverage.
                    rcvWithPmtsAndFees = pmtFees + salesTaxAmountByCovPF + ((Collections.BreakdownByID<double>)this._addons1PermitAndFeesAmount).GetAmountByID(cvId) + ((Collections.BreakdownByID<double>)this._addons2PermitAndFeesAmount).GetAmountByID(cvId);
                }

                ((Collections.BreakdownByID<double>)_pmtFees).Set(cvId, pmtFees);
                ((Collections.BreakdownByID<double>)_pmtFeesWithAddonsAndTax).Set(cvId, rcvWithPmtsAndFees);
                ((Collections.BreakdownByID<double>)_plFees).Set(cvId, SysMath.Round(plFees, 2));
                // Set back to None because the flag branch may have left TaxTotal; the price-list
                // fee total with taxes and addons is then summed over projAmounts.PriceListFees.
                bdSumValues.epType = ExtPriceType.None;
                ((Collections.BreakdownByID<double>)_plFeesWithTaxAndAddons).Set(cvId, SysMath.Round(GetTotalWithConstituentsRounded(bdSumValues, projAmounts.PriceListFees, TaxNumbers), 2));
            }
        }

        /// <summary>
        /// Calculates depreciation totals.
        /// </summary>
        /// <param name="totals">The totals.</param>
        /// <param name="taxes">The salestaxes.</param>
        private void CalculateDepreciation(ActivityBreakdown totals, Jalterel.Core.Pricelist.ISalesTaxesDoc taxes)
        {
            // No vType is set here; each step below sets the value type it sums.
            ActBDCalcSumValues bdSumValues = new ActBDCalcSumValues
            {
                CoveragesAndSublimits = new Jalterel.Core.Collections.CoverageAndSublimitCollection(1)
            };

            // The count is read once and shared by both loops. The first loop builds the tax-based
            // depreciation totals and the second builds the addon-based ones.
            int index = _covs.Count;
            for (int ccIndex = 0; ccIndex < index; ccIndex++)
            {
                // breakdown by coverage
                int cvId = _covs.Keys[ccIndex];
                // Narrows every sum in this iteration to the current coverage.
                bdSumValues.CoveragesAndSublimits.ClearThenAdd(cvId);

                // RecDeprec (sub)
                bdSumValues.epType = ExtPriceType.Subtotal;
                // With epType set to Subtotal, this sums recoverable depreciation before taxes;
                // the next sum reuses the filter with only vType changed.
                bdSumValues.vType = ValueType.RecoverableDeprec;
                ((Collections.BreakdownByID<double>)_recDeprecNoTaxes).Set(cvId, totals.CalculateSum(bdSumValues));

                // NonRecDepr (sub)
                bdSumValues.vType = ValueType.NonRecoverableDeprec;
                ((Collections.BreakdownByID<double>)_nonRecDeprecNoTaxes).Set(cvId, totals.CalculateSum(bdSumValues));

                // TotalDepr (no Taxes)
                ((Collections.BreakdownByID<double>)_totalDeprecNoTaxes).Set(cvId, SysMath.Round(((Collections.BreakdownByID<double>)this._recDeprecNoTaxes).GetAmountByID(cvId) + ((Collections.BreakdownByID<double>)this._nonRecDeprecNoTaxes).GetAmountByID(cvId), 2));

                // RecoverableDepreciation Taxes
                bdSumValues.eptType = ExtPriceTaxType.Subtotal;
                // Both paths below keep this eptType, and the else branch also changes epType and
                // taxNum.
                bdSumValues.vType = ValueType.RecoverableDeprec;
                double recoverableDeprec = 0.0;

                // _useNew28Calc decides how the tax on recoverable depreciation is found: either a
                // tax total with constituents rounded to 2 places, or a plain sum over Taxes with
                // taxNum -1, rounded afterward.
                if (_useNew28Calc)
                {
                    recoverableDeprec = GetTaxTotalWithConstituentsRounded(bdSumValues, totals, this.TaxNumbers, 2);
                }
                else
                {
                    // These two settings stay on the filter, so on this path the non-recoverable
                    // sum below uses them too.
                    bdSumValues.epType = ExtPriceType.Taxes;
                    bdSumValues.taxNum = -1;
                    recoverableDeprec = SysMath.Round(totals.CalculateSum(bdSumValues), 2);
                }

                ((Collections.BreakdownByID<double>)this._recoverableDeprec).Set(cvId, SysMath.Round(((Collections.BreakdownByID<double>)this._recDeprecNoTaxes).GetAmountByID(cvId) + recoverableDeprec, 2));

                // NonRecoverableDepreciation Taxes
                bdSumValues.vType = ValueType.NonRecoverableDeprec;
                // Makes the same choice as the recoverable step. On the else path it still sums
                // with epType Taxes and taxNum -1 from that step; on the other path epType is
                // still Subtotal.
                double nonRecoverableDeprec = this._useNew28Calc ? GetTaxTotalWithConstituentsRounded(bdSumValues, totals, this.TaxNumbers, 2) : SysMath.Round(totals.CalculateSum(bdSumValues), 2);

                ((Collections.BreakdownByID<double>)this._nonRecoverableDeprec).Set(cvId, SysMath.Round(((Collections.BreakdownByID<double>)this._nonRecDeprecNoTaxes).GetAmountByID(cvId) + nonRecoverableDeprec, 2));

                // TotalDepreciation
                ((Collections.BreakdownByID<double>)_totalDeprec).Set(cvId, ((Collections.BreakdownByID<double>)this._recoverableDeprec).GetAmountByID(cvId) + ((Collections.BreakdownByID<double>)this._nonRecoverableDeprec).GetAmountByID(cvId));

                // Addons on Taxes
                double recoveredDeprecNoAddons = 0.0;
                // Like recoveredDeprecNoAddons, these add up only the OPOnTax taxes.
                double nonRecDeprecNoAddons = 0.0;
                // Unlike the two sums above, this one uses the general Deprec value type, so it
                // collects depreciation tax without splitting by recoverability.
                double taxDeprecNoAddons = 0.0;

                // The per-tax sums use epType Taxes with eptType Total, with taxNum selecting one
                // tax at a time.
                bdSumValues.epType = ExtPriceType.Taxes;
                bdSumValues.eptType = ExtPriceTaxType.Total;
                // taxNum counts every tax, OPOnTax or not, so it always matches the tax's position.
                // This loop has no null check, so every item must be non-null.
                int taxNum = 0;
                // The taxes come from the taxes parameter, not from the project document.
                foreach (var tax in ((ICollectionDoc<ISalesTaxDoc>)taxes).Items)
                {
                    // Only OPOnTax taxes add to the three sums; the others only advance taxNum.
                    if (tax.TaxOP == TaxOPType.OPOnTax)
                    {
                        bdSumValues.taxNum = taxNum;

                        bdSumValues.vType = ValueType.RecoverableDeprec;
                        // Each per-tax sum is rounded to two places before it is added, so 0.004
                        // in each of three taxes adds 0.00.
                        recoveredDeprecNoAddons += SysMath.Round(totals.CalculateSum(bdSumValues), 2);

                        bdSumValues.vType = ValueType.NonRecoverableDeprec;
                        nonRecDeprecNoAddons += SysMath.Round(totals.CalculateSum(bdSumValues), 2);

                        bdSumValues.vType = ValueType.Deprec;
                        taxDeprecNoAddons += SysMath.Round(totals.CalculateSum(bdSumValues), 2);
                    }

                    taxNum++;
                }

                ((Collections.BreakdownByID<double>)this._recDeprecWithAddonsOnTaxTaxes).Set(cvId, ((Collections.BreakdownByID<double>)this._recDeprecNoTaxes).GetAmountByID(cvId) + recoveredDeprecNoAddons);
                ((Collections.BreakdownByID<double>)this._nonRecDeprecWithAddonsOnTaxTaxes).Set(cvId, ((Collections.BreakdownByID<double>)this._nonRecDeprecNoTaxes).GetAmountByID(cvId) + nonRecDeprecNoAddons);
                ((Collections.BreakdownByID<double>)this._totalDeprecWithAddonsOnTaxTaxes).Set(cvId, ((Collections.BreakdownByID<double>)this._recDeprecNoTaxes).GetAmountByID(cvId) + ((Collections.BreakdownByID<double>)this._nonRecDeprecNoTaxes).GetAmountByID(cvId) + taxDeprecNoAddons);
            }

            // This second pass covers the same coverages. The filter still carries the fields last
            // set in the first loop, and here only vType, act and epType are changed.
            for (int ccIndex = 0; ccIndex < index; ccIndex++)
            {
                int cvId = _covs.Keys[ccIndex];
                // Resets the coverage, as in the first loop.
                bdSumValues.CoveragesAndSublimits.ClearThenAdd(cvId);

                // RecoverableDepreciation Addons
                bdSumValues.vType = ValueType.RecoverableDeprec;
                // Recoverable depreciation including addons for this coverage, as a rounded total
                // with constituents. daRecVal is reused for each of the sums that follow.
                double daRecVal = GetTotalWithConstituentsRounded(bdSumValues, totals, this.TaxNumbers);

                ((Collections.BreakdownByID<double>)this._recoverableDeprecWithAddons).Set(cvId, daRecVal);

                // NonRecoverableDepreciation Addons
                bdSumValues.vType = ValueType.NonRecoverableDeprec;
                daRecVal = GetTotalWithConstituentsRounded(bdSumValues, totals, this.TaxNumbers);

                ((Collections.BreakdownByID<double>)this._nonRecoverableDeprecWithAddons).Set(cvId, daRecVal);

                // RemovalDepreciation Addons
                bdSumValues.vType = ValueType.Deprec;
                // act is "-" only for the removal sum and goes back to null right after, so the
                // factored sums below are not limited by it.
                bdSumValues.act = "-";
                daRecVal = GetTotalWithConstituentsRounded(bdSumValues, totals, this.TaxNumbers);

                ((Collections.BreakdownByID<double>)this._removalDeprecWithAddons).Set(cvId, daRecVal);
                bdSumValues.act = null;

                // Total Depreciation Addons
                ((Collections.BreakdownByID<double>)this._totalDeprecWithAddons).Set(cvId, this._rtManualAdj.GetRecDeprecWithAddons(cvId) + this._rtManualAdj.GetNonRecDeprecWithAddons(cvId));

                // Factored RecoverableDepreciation Addons
                bdSumValues.epType = ExtPriceType.FactoredSubtotal;
                // From here epType is FactoredSubtotal with factored value types; the two results
                // are added unrounded into _totalFactoredDeprecWithAddons.
                bdSumValues.vType = ValueType.FactoredRecoverableDeprec;
                daRecVal = GetTotalWithConstituentsRounded(bdSumValues, totals, this.TaxNumbers);

                ((Collections.BreakdownByID<double>)this._factoredRecoverableDeprecWithAddons).Set(cvId, daRecVal);

                // Factored NonRecoverableDepreciation Addons
                bdSumValues.vType = ValueType.FactoredNonRecoverableDeprec;
                daRecVal = GetTotalWithConstituentsRounded(bdSumValues, totals, this.TaxNumbers);

                ((Collections.BreakdownByID<double>)this._factoredNonRecoverableDeprecWithAddons).Set(cvId, daRecVal);

                ((Collections.BreakdownByID<double>)this._totalFactoredDeprecWithAddons).Set(
                    cvId,
                    ((Collections.BreakdownByID<double>)this._factoredRecoverableDeprecWithAddons).GetAmountByID(cvId) +
                    ((Collections.BreakdownByID<double>)this._factoredNonRecoverableDeprecWithAddons).GetAmountByID(cvId));
            }
        }
    }
}
