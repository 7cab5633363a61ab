/*
 * Measures text with a Graphics taken from a small bitmap and checks that AdjustTextToFitWidth
 * returns a prefix no wider than the target. ExceedsWidth must agree on both sides of that width.
 */
using System.Drawing;
using Core.UI;
using Xunit;

namespace Ixrerio.Tests
{
    // Core.UI's StringUtil fits a text into a pixel width (the image viewer's list labels ask
    // ExceedsWidth; list columns shorten their texts with AdjustTextToFitWidth).
    public class StringUtilTests
    {
        const string Text = "The quick brown fox jumps over the lazy dog";

        [Fact]
        public void AdjustTextToFitWidth_CutsALongTextToTheWidth()
        {
            using (var bitmap = new Bitmap(10, 10))
            using (var g = Graphics.FromImage(bitmap))
            using (var font = new Font(FontFamily.GenericSansSerif, 10f))
            {
                var full = g.MeasureString(Text, font).Width;
                // Half the full width, truncated: for example, a full width of 250.4 gives 125, so
                // roughly half the text should remain.
                var width = (int)(full / 2);

                var fitted = StringUtil.AdjustTextToFitWidth(g, width, Text, font, false);

                Assert.True(fitted.Length > 0 && fitted.Length < Text.Length);
                // Assert.StartsWith(expectedStart, actual) checks that the fitted string is a
                // prefix of Text.
                Assert.StartsWith(fitted, Text);
                Assert.True(g.MeasureString(fitted, font).Width <= width);
                Assert.True(StringUtil.ExceedsWidth(g, Text, font, width));
                Assert.False(StringUtil.ExceedsWidth(g, fitted, font, width));
            }
        }

        [Fact]
        public void AdjustTextToFitWidth_LeavesAFittingTextAsItIs()
        {
            using (var bitmap = new Bitmap(10, 10))
            using (var g = Graphics.FromImage(bitmap))
            using (var font = new Font(FontFamily.GenericSansSerif, 10f))
            {
                // A 10-pixel margin above the measured width keeps truncation from turning a
                // fitting text into one that does not fit.
                var width = (int)g.MeasureString(Text, font).Width + 10;

                Assert.Equal(Text, StringUtil.AdjustTextToFitWidth(g, width, Text, font, true));
            }
        }
    }
}
