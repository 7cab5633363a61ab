using Jalterel.Rules.EvaluationObjects.Conversions;
using Xunit;

namespace Ixrerio.Tests
{
    public class WasteSplitTests
    {
        [Theory]
        [InlineData("1.1*(a+b)", "a+b", 1.1)]
        [InlineData("1.15 * SF", "SF", 1.15)]
        [InlineData("(a+b)*1.2", "a+b", 1.2)]
        [InlineData("SF*1.1", "SF", 1.1)]
        [InlineData("SF", "SF", 1.0)]
        public void RoofCalculationSplitsIntoBaseAndWaste(string calc, string baseCalc, double waste)
        {
            Assert.True(new ProjectToEvaluationObjectsConverter().TrySplitCalculationIntoBaseAndWaste(calc, out string b, out double w));
            Assert.Equal(baseCalc, b);
            Assert.Equal(waste, w, 6);
        }

        [Theory]
        [InlineData("2*(a+b)")]     // 2 is past the 1.99 waste limit
        [InlineData("1*SF")]        // no extra at all
        [InlineData("1.1*SF+b")]    // something trails the base
        [InlineData("1.1*2")]       // a number times a number is a quantity
        [InlineData("(a+b)/1.1")]   // only a multiplied waste counts
        public void OtherShapesAreNotSplit(string calc)
        {
            Assert.False(new ProjectToEvaluationObjectsConverter().TrySplitCalculationIntoBaseAndWaste(calc, out string b, out double w));
            Assert.Equal(1.0, w);
        }
    }
}
