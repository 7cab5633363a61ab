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
    }
}
