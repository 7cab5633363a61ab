/*
 * Checks Activity's static rules over activity codes: which code contains which, and single-code
 * checks for removal, depreciation, legality and the taxable activity.
 */
using Jalterel.Core.Calculations;
using Xunit;

namespace Ixrerio.Tests
{
    public class ActivityTests
    {
        /// <summary>
        /// Containment runs one way: &amp; contains + and -, but - does not contain &amp;, and +
        /// does not contain -.
        /// </summary>
        [Theory]
        [InlineData("&", "+", true)]
        [InlineData("&", "-", true)]
        [InlineData("+", "M", true)]
        [InlineData("+", "-", false)]
        [InlineData("-", "&", false)]
        [InlineData("X", "X", true)]
        public void IsPartOfFollowsTheActivityMakeUp(string whole, string part, bool expected)
        {
            Assert.Equal(expected, Activity.IsPartOf(whole, part));
        }

        [Fact]
        public void ActivityRules()
        {
            Assert.True(Activity.HasRemove("&"));
            Assert.False(Activity.HasRemove("+"));
            Assert.False(Activity.CanDepreciate("R"));
            // The lower-case r is not a legal code.
            Assert.False(Activity.IsLegal("r"));
            Assert.Equal("+", Activity.TaxableActivityWhenExcessTaxed("&"));
            // Only some codes have a taxable activity; for - the answer is null.
            Assert.Null(Activity.TaxableActivityWhenExcessTaxed("-"));
        }
    }
}
