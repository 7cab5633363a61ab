/*
 * Table-driven checks of two similarity scores in the range 0 to 1, CompareDescriptions and
 * CompareSelCodes, each compared to 9 decimal places.
 */
using Jalterel.Core.Project.Comparison;
using Xunit;

namespace Ixrerio.Tests
{
    public class EstimateComparisonRulesTests
    {
        [Theory]
        [InlineData("Drywall", "Drywall", 1.0)]
        [InlineData("Drywall, 1/2\"", "DRYWALL 1/2", 0.95)]
        [InlineData("Remove drywall", "Drywall removal", 0.3)]
        [InlineData("Roofing felt", "Roof felt", 0.5969387755)]
        [InlineData("Roof", "Roofline", 0.0)]
        [InlineData("Tear off", "Tile", 0.0)]
        public void DescriptionsScoreByNearMatchThenByPairedWords(string desc1, string desc2, double expected)
        {
            // Identical text scores 1.0, and a difference only in case and punctuation scores
            // 0.95. Reordered word forms score 0.3. "Roof" against "Roofline" scores 0.0, so a
            // shared prefix alone earns nothing.
            Assert.Equal(expected, CompareRoutines.CompareDescriptions(desc1, desc2), 9);
        }

        [Theory]
        [InlineData("1/2", "1/2", false, false, 1.0)]
        [InlineData("+REM", "REM", false, false, 0.85)]
        [InlineData("REM2B", "REM3B", false, false, 0.8)]
        [InlineData("REMO", "REM", false, false, 0.75)]
        [InlineData("REM", "REE", false, false, 0.7)]
        [InlineData("REMO", "REEE", false, false, 0.4)]
        [InlineData("RE", "EE", false, false, 0.0)]
        [InlineData("REM", "REM", true, false, 0.0)]
        [InlineData("REM", "REM", true, true, 1.0)]
        public void SelectorCodesScoreTheBestAlterationThatMakesThemEqual(string sel1, string sel2, bool laborMinimums, bool catsMatch, double expected)
        {
            // Rows show a leading "+" scoring 0.85 and one changed digit scoring 0.8. With
            // laborMinimums true, equal codes score 0.0 unless catsMatch is also true, in which
            // case they score 1.0.
            Assert.Equal(expected, ItemComparison.CompareSelCodes(sel1, sel2, laborMinimums, catsMatch), 9);
        }
    }
}
