/*
 * Holds base, sales tax and two addon amounts for both estimates, each as an ItemComparisonPair
 * whose Amounts1 and Amounts2 are keyed by coverage index. FillTotalsFromActBD reads each activity
 * breakdown for every coverage of its estimate and stores the amounts on the matching side. Only
 * after both sides are set does it build the over- and underwrites of every pair.
 */
using System.Collections.Generic;
using Core.Sys;
using Ixrerio.Busi.EstimateData;
using Ixrerio.Busi.ProjAccum;
using Ixrerio.Data.ProjDoc;

namespace Ixrerio.Busi.ProjComparison
{
    public class ComparisonTotals
    {
        [NotNull]
        public ItemComparisonPair BaseAmounts { get { return _baseAmts; } }
        [NotNull]
        public ItemComparisonPair SalesTaxes { get { return _salesTaxes; } }
        [NotNull]
        public ItemComparisonPair Addons1 { get { return _addons1; } }
        [NotNull]
        public ItemComparisonPair Addons2 { get { return _addons2; } }

        /// <summary>
        /// Each pair is created once and never replaced, so the public properties return the same
        /// objects every time.
        /// </summary>
        [NotNull]
        private readonly ItemComparisonPair _baseAmts = new ItemComparisonPair();
        [NotNull]
        private readonly ItemComparisonPair _salesTaxes = new ItemComparisonPair();
        [NotNull]
        private readonly ItemComparisonPair _addons1 = new ItemComparisonPair();
        [NotNull]
        private readonly ItemComparisonPair _addons2 = new ItemComparisonPair();

        /// <summary>
        /// Estimate 1 fills Amounts1 and estimate 2 fills Amounts2; the isEstimate1 flag selects
        /// which coverage index mapping the results use.
        /// </summary>
        public void FillTotalsFromActBD([NotNull] EstimateComparisonResults estResults, [NotNull] ActivityBreakdown actBD1, [NotNull] ActivityBreakdown actBD2, [NotNull] EstData estData1, [NotNull] EstData estData2)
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

            // This runs last because the over- and underwrites need both sides filled.
            FillOverandUnderwrites();
        }

        #region Getting Breakdowns by Category
        /// <summary>
        /// For each activity and each coverage of the estimate, it limits the sum to that one
        /// coverage. It then takes the subtotal as the base, overhead as addons 1, profit as addons
        /// 2, and the tax total once per sales tax area, all as RCV with no paid-if-incurred part.
        /// </summary>
        private static void GetAmountsFromActBD([NotNull] EstimateComparisonResults results, [NotNull] EstData estData, [NotNull] ActivityBreakdown actBD, bool isEstimate1, [NotNull] out BreakdownByIdDoubleVal baseAmt, [NotNull] out BreakdownByIdDoubleVal addons1Amt, [NotNull] out BreakdownByIdDoubleVal addons2Amt, [NotNull] out BreakdownByIdDoubleVal taxAmt)
        {
            baseAmt = new BreakdownByIdDoubleVal();
            addons1Amt = new BreakdownByIdDoubleVal();
            addons2Amt = new BreakdownByIdDoubleVal();
            taxAmt = new BreakdownByIdDoubleVal();

            CoverageIDList covIDs = new CoverageIDList();
            covIDs.SetAllCoverages(estData);
            foreach (KeyValuePair<string, ActivityInfo> act in actBD)
            {
                var actInfo = act.Value;

                ActBDCalcSumValues sumValues = new ActBDCalcSumValues
                                               {
                                                   vType = ValueType.RCV,
                                                   piiType = PaidIfIncurredBreakdown.Type.No,
                                                   CoveragesAndSublimits = new CoverageAndSublimitCollection(1)
                                               };
                foreach (int covId in covIDs)
                {
                    int covIndex;
                    // Coverage IDs are mapped to the index the results use for this estimate, so
                    // the amounts of both estimates line up under the same key.
                    results.GetCoverageIndexFromID(covId, isEstimate1, out covIndex);

                    // The same collection is reused for every coverage and cleared each time, so
                    // each sum covers only covId.
                    sumValues.CoveragesAndSublimits.ClearThenAdd(covId);

                    //do unadjusted
                    sumValues.epType = ExtPriceType.Subtotal;
                    // Every value is rounded to two decimals before it is added, so rounding
                    // applies per activity, coverage and tax area rather than to a final figure.
                    baseAmt.Add(covIndex, SysMath.Round(actInfo.CalculateSum(sumValues), 2));

                    //get adjusted
                    sumValues.epType = ExtPriceType.Overhead;
                    addons1Amt.Add(covIndex, SysMath.Round(actInfo.CalculateSum(sumValues), 2));

                    sumValues.epType = ExtPriceType.Profit;
                    addons2Amt.Add(covIndex, SysMath.Round(actInfo.CalculateSum(sumValues), 2));

                    int numberOfScAreas = estData.SalesTaxes.Count;
                    sumValues.epType = ExtPriceType.Taxes;
                    sumValues.eptType = ExtPriceTaxType.Total;
                    // With no sales tax areas, nothing is added to the tax breakdown for this
                    // coverage.
                    for (int i = 0; i < numberOfScAreas; i++)
                    {
                        sumValues.taxNum = i;
                        taxAmt.Add(covIndex, SysMath.Round(actInfo.CalculateSum(sumValues), 2));
                    }
                }
            }
        }
        #endregion Getting Breakdowns by Category

        private void FillOverandUnderwrites()
        {
            BaseAmounts.CreateOverAndUnderwrites();
            SalesTaxes.CreateOverAndUnderwrites();
            Addons1.CreateOverAndUnderwrites();
            Addons2.CreateOverAndUnderwrites();
        }
    }
}
