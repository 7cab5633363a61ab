/*
 * Checks line-item matching in EstimateComparison.Compare on small one-room estimates, and the
 * total error percentages of its results. It also calls two CompareRoutines helpers directly: the
 * description score and the error percentage. ItemResults flattens the item results of every group
 * into one array, so each test can assert on the items alone.
 */
using System.Linq;
using Ixrerio.Busi.EstimateData;
using Ixrerio.Busi.ProjComparison;
using Xunit;

namespace Ixrerio.Tests
{
    public class ProjComparisonTests
    {
        private static ItemComparisonResult[] ItemResults(EstimateComparisonResults results)
        {
            return results.Groups.Cast<GroupingComparisonResult>().SelectMany(g => g.ItemResults.Cast<ItemComparisonResult>()).ToArray();
        }

        [Fact]
        public void ComparingARevisedEstimateFindsTheLineItemWhoseQuantityChanged()
        {
            // Same item in the same room, priced at 2.0 per SF; only the quantity changes, from 96
            // to 120.
            EstData original = EstimateBuilder.Estimate("P1", "KITCHEN");
            EstimateBuilder.AddItem(original, "KITCHEN", "DRY", "1/2", "Drywall", 96, 2.0);
            EstData revised = EstimateBuilder.Estimate("P1", "KITCHEN");
            EstimateBuilder.AddItem(revised, "KITCHEN", "DRY", "1/2", "Drywall", 120, 2.0);

            string log;
            EstimateComparisonResults results = EstimateComparison.Compare(original, revised, EstimateComparisonFlags.Modification, out log);

            // A changed quantity still matches the line, so there is one result pairing the two.
            // The IDs are equal because each item is the first line inserted in its estimate.
            ItemComparisonResult item = Assert.Single(ItemResults(results));
            Assert.Equal(item.ItemID1, item.ItemID2);
            Assert.True(item.QtyDifferent);
            Assert.False(item.UnitPriceDifferent);
            // Here ACV is quantity times unit price: 96 × 2.0 = 192 and 120 × 2.0 = 240.
            Assert.Equal(192, item.ACV1);
            Assert.Equal(240, item.ACV2);
            // The calculation ("96" -> "120") is what moved the amount.
            Assert.Equal(ItemACVDiffReasons.Calculation, item.AcvDiffDefaultReason);
        }

        [Fact]
        public void AnItemOnlyInTheSecondEstimateIsReportedAsAdded()
        {
            EstData original = EstimateBuilder.Estimate("P1", "KITCHEN");
            EstimateBuilder.AddItem(original, "KITCHEN", "DRY", "1/2", "Drywall", 96, 2.0);
            EstData revised = EstimateBuilder.Estimate("P1", "KITCHEN");
            EstimateBuilder.AddItem(revised, "KITCHEN", "DRY", "1/2", "Drywall", 96, 2.0);
            // Paint at 200 SF × 1.0 gives the ACV2 of 200 checked below. Its line ID is kept to
            // find it among the results.
            int paint = EstimateBuilder.AddItem(revised, "KITCHEN", "PNT", "P", "Seal & paint the walls", 200, 1.0);

            string log;
            EstimateComparisonResults results = EstimateComparison.Compare(original, revised, EstimateComparisonFlags.Modification, out log);

            ItemComparisonResult[] items = ItemResults(results);
            Assert.Equal(2, items.Length);
            // ItemID1 of 0 marks an item with no line in the first estimate. The drywall line,
            // matched on both sides, has a nonzero one.
            ItemComparisonResult same = items.Single(i => i.ItemID1 != 0);
            Assert.False(same.QtyDifferent);
            Assert.Equal(same.ACV1, same.ACV2);
            ItemComparisonResult added = items.Single(i => i.ItemID1 == 0);
            Assert.Equal(paint, added.ItemID2);
            Assert.Equal(ItemACVDiffReasons.ItemAdded, added.AcvDiffReasons);
            Assert.Equal(200, added.ACV2);
        }

        [Fact]
        public void TheTotalErrorPercentageIsTheChangeOverTheFirstEstimatesTotal()
        {
            EstData original = EstimateBuilder.Estimate("P1", "KITCHEN");
            EstimateBuilder.AddItem(original, "KITCHEN", "DRY", "1/2", "Drywall", 96, 2.0);
            EstData revised = EstimateBuilder.Estimate("P1", "KITCHEN");
            EstimateBuilder.AddItem(revised, "KITCHEN", "DRY", "1/2", "Drywall", 120, 2.0);

            string log;
            EstimateComparisonResults results = EstimateComparison.Compare(original, revised, EstimateComparisonFlags.Modification, out log);

            // 192.00 became 240.00: 48 on 192 is 25 %.
            Assert.Equal(25, results.GetTotalRCVErrorPercentage());
            // The ACV total moves the same way as RCV here, from 192 to 240, so it is also 25.
            Assert.Equal(25, results.GetTotalACVErrorPercentage());
        }

        /// <summary>
        /// Exact text scores 1.0, text that differs only in case and punctuation scores 0.95, and
        /// no word in common scores 0. Scores are compared to six decimal places.
        /// </summary>
        [Theory]
        [InlineData("Drywall - hung, taped", "Drywall - hung, taped", 1.0)]
        [InlineData("Drywall - hung, taped", "DRYWALL HUNG TAPED", 0.95)]   // same after case and punctuation
        [InlineData("Drywall hung", "Paint walls", 0.0)]                    // no word in common
        public void DescriptionsScoreByExactTextThenNormalisedTextThenWords(string desc1, string desc2, double expected)
        {
            Assert.Equal(expected, CompareRoutines.CompareDescriptions(desc1, desc2), 6);
        }

        [Fact]
        public void ErrorPercentageIsTheChangeOverTheBaseCappedOnlyWhenAsked()
        {
            // The first argument is the base and the second the change. 25 on 200 gives 12.5, and
            // a change of -150 on 100 counts by its size, 150.
            Assert.Equal(12.5, CompareRoutines.GetErrorPercentage(200, 25, false));
            Assert.Equal(150, CompareRoutines.GetErrorPercentage(100, -150, false));
            // With the third argument true, the same 150 is capped at 100.
            Assert.Equal(100, CompareRoutines.GetErrorPercentage(100, -150, true));
            // A base of 0 is not divided by; the result is 100.
            Assert.Equal(100, CompareRoutines.GetErrorPercentage(0, 5, false));
        }
    }
}
