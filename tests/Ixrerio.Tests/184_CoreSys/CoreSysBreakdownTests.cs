using Core.Sys;
using Xunit;

namespace Ixrerio.Tests
{
    /// <summary>
    /// BreakdownByIdDoubleVal: amounts kept by ID stay with their IDs through a proportional
    /// adjustment.
    /// </summary>
    public class CoreSysBreakdownTests
    {
        [Fact]
        public void ProportionalAdjustKeepsEachAmountWithItsIdWhenOneRoundsToZero()
        {
            var breakdown = new BreakdownByIdDoubleVal();
            breakdown.Set(1, 0.4);
            breakdown.Set(2, 100);
            breakdown.Set(3, 100);

            breakdown.ProportionallyAdjustTotal(200, 0);

            Assert.Equal(0, breakdown.GetAmountByID(1));
            Assert.Equal(100, breakdown.GetAmountByID(2));
            Assert.Equal(100, breakdown.GetAmountByID(3));
        }

        /// <summary>10.00 split into 30 equal shares: every share rounds by the same amount, and the ten cents
        /// left over go one each to the first ten shares.</summary>
        [Fact]
        public void AnAmountSplitIntoManyEqualSharesGetsItsLeftoverCentsOnTheFirstShares()
        {
            var shares = new double[30];
            for (int i = 0; i < shares.Length; i++)
                shares[i] = 10.0 / 30;

            SysMath.AdjustTotalDecisively(shares, 10, 2);

            for (int i = 0; i < shares.Length; i++)
                Assert.Equal(i < 10 ? 0.34 : 0.33, shares[i]);
        }
    }
}
