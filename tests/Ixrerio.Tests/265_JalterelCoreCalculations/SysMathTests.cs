/*
 * Checks SysMath's rounding, its ways of adjusting values to a target total, and its tolerance
 * comparisons on doubles.
 */
using System.Linq;
using Jalterel.Core.Calculations;
using Xunit;

namespace Ixrerio.Tests
{
    public class SysMathTests
    {
        [Fact]
        public void AdjustTotalDecisivelyRoundsAndMakesTheTotal()
        {
            var values = new[] { 0.335, 0.335, 0.33 };

            // The arguments are values, target total and decimal places. The two 0.335 values
            // cannot both round up without the sum passing 1.00, so one becomes 0.33 and the other
            // 0.34, and the third stays 0.33.
            SysMath.AdjustTotalDecisively(values, 1, 2);

            Assert.Equal(1.0, values.Sum(), 9);
            // Which of the first two gets 0.34 isn't fixed, so they are sorted before comparing.
            Assert.Equal(new[] { 0.33, 0.34 }, values.Take(2).OrderBy(v => v));
            Assert.Equal(0.33, values[2]);
        }

        [Fact]
        public void ProportionallyAdjustTotalScalesAndSmooths()
        {
            var scaled = new[] { 1.0, 3.0 };
            // 1 and 3 sum to 4, so each is scaled by 8/4, giving 2 and 6.
            SysMath.ProportionallyAdjustTotal(scaled, 8, null, false);
            Assert.Equal(new[] { 2.0, 6.0 }, scaled);

            var thirds = new[] { 0.0, 0.0, 0.0 };
            // All zeros are spread evenly: each third rounds to 0.33, and the leftover 0.01 goes
            // to the middle entry.
            SysMath.ProportionallyAdjustTotal(thirds, 1, 2, true);
            Assert.Equal(new[] { 0.33, 0.34, 0.33 }, thirds);
        }

        [Fact]
        public void AdjustTotalPutsTheDifferenceOnTheLastNonZeroEntry()
        {
            var values = new[] { 1.0, 2.0, 0.0 };
            // The sum is 3 against a target of 4; the difference of 1 goes to the 2.0, the last
            // non-zero entry, not to the trailing zero.
            SysMath.AdjustTotal(values, 4);
            Assert.Equal(new[] { 1.0, 3.0, 0.0 }, values);

            var zeros = new[] { 0.0, 0.0 };
            // With no non-zero entry, the whole total goes to the first.
            SysMath.AdjustTotal(zeros, 5);
            Assert.Equal(new[] { 5.0, 0.0 }, zeros);
        }

        [Theory]
        [InlineData(2.5, 0, 3.0)]
        [InlineData(-2.5, 0, -3.0)]
        [InlineData(0.125, 2, 0.13)]
        [InlineData(12345.675, 2, 12345.68)]
        public void RoundTakesMidpointsAwayFromZero(double value, int places, double expected)
        {
            Assert.Equal(expected, SysMath.Round(value, places));
        }

        [Fact]
        public void ToleranceRules()
        {
            // Comparisons allow a tolerance: 1.001 counts as equal to 1.0, and 1.0009 does not
            // count as greater.
            Assert.True(SysMath.DoubleEQ(1.001, 1.0));
            Assert.False(SysMath.DoubleGT(1.0009, 1.0));
            Assert.True(SysMath.DoubleLE(1.0005, 1.0));
            // A tiny excess above a whole number does not raise the ceiling.
            Assert.Equal(100.0, SysMath.Ceiling(100.0000001));
            Assert.Equal(8, SysMath.RoundUpToPowerOf2(5));
            // -2.5 rounds away from zero, to -3.
            Assert.Equal(-3, SysMath.RoundDoubleToInt(-2.5));
        }
    }
}
