/*
 * Checks small numeric and text helpers: clamping, a division that gives zero for a tiny
 * denominator, conversion to and from SKU units, bit flags, parsing a comma list and conversion of
 * editor text to RTF.
 */
using Jalterel.Core.Calculations;
using Xunit;

namespace Ixrerio.Tests
{
    public class CalculationRulesTests
    {
        [Theory]
        [InlineData(-1.0, 0.0)]
        [InlineData(5.0, 5.0)]
        [InlineData(11.0, 10.0)]
        public void KeepInRangeClampsToTheBounds(double value, double expected)
        {
            // -1 clamps up to the lower bound 0, 11 clamps down to the upper bound 10, and 5 stays
            // as it is.
            Assert.Equal(expected, SysMath.KeepInRange(value, 0, 10));
        }

        [Theory]
        [InlineData(6.0, 3.0, 2.0)]
        [InlineData(6.0, 0.0, 0.0)]
        [InlineData(6.0, 0.0000005, 0.0)]
        [InlineData(6.0, -0.0000005, 0.0)]
        public void SafeDivideGivesZeroForANearZeroDenominator(double num, double denom, double expected)
        {
            // 6/3 gives 2. Denominators of 0 and of plus or minus 0.0000005 all give 0, so the
            // near-zero cut-off is larger than 5e-7.
            Assert.Equal(expected, SysMath.SafeDivide(num, denom));
        }

        [Theory]
        [InlineData(3048.0, false, 2.0)]
        [InlineData(12500.0, true, 2.5)]
        public void SkuConvertsToFeetOrMetersAndBack(double sku, bool isMetric, double length)
        {
            // Each pair is checked in both directions, so ToSKU has to undo FromSKU exactly for
            // these values.
            Assert.Equal(length, DimUtil.FromSKU(sku, isMetric));
            Assert.Equal(sku, DimUtil.ToSKU(length, isMetric));
        }

        [Fact]
        public void FlagRules()
        {
            uint flags = 0;
            // flags goes from 0 to 4. IsFlagOn(4, 6) is expected true since the masks share bit 4,
            // and IsFlagOff(4, 3) is true since 4 & 3 is 0. ToggleFlag with 6 gives 4 ^ 6 = 2.
            SysMath.SetFlag(ref flags, 4u);
            Assert.True(SysMath.IsFlagOn(flags, 6u));
            Assert.True(SysMath.IsFlagOff(flags, 3u));
            Assert.True(SysMath.IsOnlyFlag(flags, 4u));
            SysMath.ToggleFlag(ref flags, 6u);
            Assert.Equal(2u, flags);
        }

        [Theory]
        [InlineData("1, 2,3", new[] { 1, 2, 3 })]
        [InlineData("1,x,3", null)]
        [InlineData("", null)]
        public void StringToIntArrayRejectsTheWholeStringOnOneBadEntry(string text, int[] expected)
        {
            // Spaces around entries are accepted. One unparsable entry, or an empty string, gives
            // null instead of a partial array.
            Assert.Equal(expected, ArrayConversions.StringToIntArray(text));
        }

        [Fact]
        public void EditorTextBecomesRtfOnce()
        {
            // The input is a{b}, a backslash, CR LF and c.
            string rtf = RtfConvert.MleAndHtmlToRtf("a{b}\\\r\nc");

            Assert.StartsWith(@"{\rtf1\ansi", rtf);
            // Braces and the backslash are escaped, and the CR LF becomes \par.
            Assert.EndsWith(@"\fs17 a\{b\}\\\par c}", rtf);
            // Text that is already RTF comes back unchanged, and null gives an empty string.
            Assert.Equal(rtf, RtfConvert.MleAndHtmlToRtf(rtf));
            Assert.Equal("", RtfConvert.MleAndHtmlToRtf(null));
        }

        [Fact]
        public void AFieldEndingInABareXAfterADivisionSignConvertsWithoutThrowing()
        {
            // An editor note (assignment stamp 'õ') holding a field "øù1 ... X" and a '÷' before it: the '÷' is
            // removed and the field is cut on the changed text. The marked HTML form gives an empty RTF text.
            Assert.Equal("", RtfConvert.MleAndHtmlToRtf("õ÷÷øù1 a b c dX"));
        }
    }
}
