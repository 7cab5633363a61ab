/*
 * Builds RCV totals for two estimates so they can be compared coverage by coverage. Each total is
 * split four ways: the base subtotal, the Overhead sums (Addons1), the Profit sums (Addons2) and
 * sales taxes. Each of these is held in an ItemComparisonPair, with Amounts1 for the first
 * estimate and Amounts2 for the second. FillTotalsFromActBD is the entry point. It pulls both
 * estimates' amounts through GetAmountsFromActBD, stores them, and only then has each pair derive
 * its over- and underwrite entries.
 */
using Jalterel.Core.Collections;
using Jalterel.Core.Project.Accumulation;
using Jalterel.Core.Project.Busi;
using Jalterel.Core.Project.Extensions.EstimateDoc;
using Jalterel.Core.Calculations;

namespace Jalterel.Core.Project.Comparison
{
    public class ComparisonTotals
    {
        private readonly ItemComparisonPair _baseAmts = new ItemComparisonPair();
        private readonly ItemComparisonPair _salesTaxes = new ItemComparisonPair();

        private readonly ItemComparisonPair _addons1 = new ItemComparisonPair();

        private readonly ItemComparisonPair _addons2 = new ItemComparisonPair();

        public ItemComparisonPair BaseAmounts { get { return _baseAmts; } }
        public ItemComparisonPair SalesTaxes { get { return _salesTaxes; } }
        public ItemComparisonPair Addons1 { get { return _addons1; } }
        public ItemComparisonPair Addons2 { get { return _addons2; } }

        /// <summary>
        /// The same out variables serve both estimates, but GetAmountsFromActBD assigns new
        /// breakdown objects on every call, so the second call does not replace the values already
        /// handed to the Amounts1 side.
        /// </summary>
        public void FillTotalsFromActBD(EstimateComparisonResults estResults, ActivityBreakdown actBD1, ActivityBreakdown actBD2,
            EstDataBase estData1, EstDataBase estData2)
        {
            BreakdownByIdDoubleVal baseAmt;
            BreakdownByIdDoubleVal addons1Amt;
            BreakdownByIdDoubleVal addons2Amt;
            BreakdownByIdDoubleVal taxAmt;
            GetAmountsFromActBD(estResults, estData1, actBD1, true, out baseAmt, out addons1Amt, out addons2Amt, out taxAmt);
            BaseAmounts.Amounts1.SetRcv(baseAmt);
            Addons1.Amounts1.SetRcv(addons1Amt);
            Addons2.Amounts1.SetRcv(addons2Amt);
            SalesTaxes.Amounts1.SetRcv(taxAmt);

            GetAmountsFromActBD(estResults, estData2, actBD2, false, out baseAmt, out addons1Amt, out addons2Amt, out taxAmt);
            BaseAmounts.Amounts2.SetRcv(baseAmt);
            Addons1.Amounts2.SetRcv(addons1Amt);
            Addons2.Amounts2.SetRcv(addons2Amt);
            SalesTaxes.Amounts2.SetRcv(taxAmt);

            // This has to come last, because the over- and underwrite entries depend on both sides
            // of every pair already being filled.
            FillOverandUnderwrites();
        }

        /// <summary>
        /// Loops over every activity in actBD and every coverage of this estimate, and adds rounded
        /// sums keyed by that coverage's index. isEstimate1 tells results which estimate's index
        /// mapping to use for the coverage ID.
        /// </summary>
        private static void GetAmountsFromActBD(EstimateComparisonResults results, EstDataBase estData, ActivityBreakdown actBD, bool isEstimate1,
            out BreakdownByIdDoubleVal baseAmt, out BreakdownByIdDoubleVal addons1Amt, out BreakdownByIdDoubleVal addons2Amt, out BreakdownByIdDoubleVal taxAmt)
        {
            baseAmt = new BreakdownByIdDoubleVal();
            addons1Amt = new BreakdownByIdDoubleVal();
            addons2Amt = new BreakdownByIdDoubleVal();
            taxAmt = new BreakdownByIdDoubleVal();
            // The coverages come only from this estimate, so a coverage found only in the other
            // estimate adds nothing to this side.
            var coverages = new CoverageIDList();
            estData.Estimate.FillWithAllCoverages(coverages);
            foreach (var pair in actBD)
            {
                var actInfo = pair.Value;

                // One calculation object is reused for every coverage and price type; between
                // calls only the coverage filter, epType, eptType and taxNum change.
                var calcInfo = new ActBDCalcSumValues
                {
                    vType = ValueType.RCV,
                    piiType = PaidIfIncurredBreakdown.Type.No,
                    CoveragesAndSublimits = new CoverageAndSublimitCollection(1),
                    };

                foreach (var cvID in coverages)
                {
                    int estimateIndex;
                    results.GetCoverageIndexFromID(cvID, isEstimate1, out estimateIndex);
                    // Clearing first limits each sum to cvID alone, so amounts from earlier
                    // coverages don't carry into this one.
                    calcInfo.CoveragesAndSublimits.ClearThenAdd(cvID, null);

                    calcInfo.epType = ExtPriceType.Subtotal;
                    baseAmt.Add(estimateIndex, SysMath.Round(actInfo.CalculateSum(calcInfo), 2));

                    calcInfo.epType = ExtPriceType.Overhead;
                    addons1Amt.Add(estimateIndex, SysMath.Round(actInfo.CalculateSum(calcInfo), 2));

                    calcInfo.epType = ExtPriceType.Profit;
                    addons2Amt.Add(estimateIndex, SysMath.Round(actInfo.CalculateSum(calcInfo), 2));

                    // Each sales tax gets its own sum, and all of them go under the same coverage
                    // index; with two taxes, taxAmt gets two Add calls for that index.
                    var numTaxes = estData.Estimate.Prm.SalesTaxes.Items.Count;
                    calcInfo.epType = ExtPriceType.Taxes;
                    calcInfo.eptType = ExtPriceTaxType.Total;
                    for (var i = 0; i < numTaxes; i++)
                    {
                        calcInfo.taxNum = i;
                        taxAmt.Add(estimateIndex, SysMath.Round(actInfo.CalculateSum(calcInfo), 2));
                    }
                }
            }
        }

        /// <summary>
        /// Creates sub tally items for over and under write amounts
        /// </summary> 
        private void FillOverandUnderwrites()
        {
            BaseAmounts.CreateOverAndUnderwrites();
            SalesTaxes.CreateOverAndUnderwrites();
            Addons1.CreateOverAndUnderwrites();
            Addons2.CreateOverAndUnderwrites();
        }
    }
}
