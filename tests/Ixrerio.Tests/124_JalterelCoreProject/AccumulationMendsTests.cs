/*
 * Checks that ABAnswer.IsEqual compares the wrapped values rather than the two objects, and that
 * asking an empty ActivityBreakdown for an activity's summed price data yields a zero TotalPrice
 * instead of a failure.
 */
using Jalterel.Core.Project.ABSymbolTree3Doc;
using Jalterel.Core.Project.Accumulation;
using Xunit;

namespace Ixrerio.Tests
{
    public class AccumulationMendsTests
    {
        [Fact]
        public void AnswersBoxedSeparatelyFromTheSameValueAreEqual()
        {
            Assert.True(new ABAnswer(5).IsEqual(new ABAnswer(5)));
            Assert.False(new ABAnswer(5).IsEqual(new ABAnswer(6)));
        }

        [Fact]
        public void SummedPriceDataOfAnActivityNotInTheBreakdownIsEmpty()
        {
            var breakdown = new ActivityBreakdown();

            var epd = breakdown.GetSummedEPD(new ActBDCalcSumValues { act = "+" });

            Assert.Equal(0.0, epd.TotalPrice);
        }
    }
}
