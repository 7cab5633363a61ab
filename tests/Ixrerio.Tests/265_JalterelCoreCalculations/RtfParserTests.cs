/*
 * Checks RtfParser's conversion of RTF into plain text or into styled runs, and its test for
 * whether text starts as RTF.
 */
using System.Linq;
using Jalterel.Core.Calculations;
using Xunit;

namespace Ixrerio.Tests
{
    public class RtfParserTests
    {
        /// <summary>
        /// Holds a font table that must not appear in the output, a hex escape, a bold group, a
        /// paragraph break and a Unicode escape followed by its ? fallback.
        /// </summary>
        const string Rtf = @"{\rtf1\ansi{\fonttbl{\f0 Arial;}}\f0 Caf\'e9 {\b bold}\par next\u8364?}";

        [Fact]
        public void RtfBecomesPlainText()
        {
            Assert.Equal("Café bold\nnext€", RtfParser.PlainTextFromRtf(Rtf));
        }

        [Fact]
        public void RtfBecomesStyledRuns()
        {
            var runs = RtfParser.ParseRtf(Rtf, new TextStyle());

            // Entering and leaving the bold group and the paragraph break each start a new run.
            Assert.Equal(new[] { "Café ", "bold", "\n", "next€" }, runs.Select(r => r.Text));
            Assert.Equal(new[] { false, true, false, false }, runs.Select(r => r.Bold));
        }

        /// <summary>
        /// Case is ignored, but the prefix must be complete; a cut-off, empty or plain string is
        /// not RTF.
        /// </summary>
        [Theory]
        [InlineData(@"{\RTF1 x}", true)]
        [InlineData(@"{\rt", false)]
        [InlineData("", false)]
        [InlineData("plain", false)]
        public void IsRtfLooksAtTheStart(string text, bool expected)
        {
            Assert.Equal(expected, RtfParser.IsRtf(text));
        }

        /// <summary>
        /// Text after the closing brace is dropped, \* groups are skipped, and \{ \} \\ and \tab
        /// become their characters.
        /// </summary>
        [Theory]
        [InlineData("plain text", "plain text")]
        [InlineData(@"{\rtf1 a}b", "a")]
        [InlineData(@"{\rtf1 {\*\unknown hidden}shown}", "shown")]
        [InlineData(@"{\rtf1 a\{b\}\\c\tab d}", "a{b}\\c\td")]
        public void PlainTextRules(string rtf, string expected)
        {
            Assert.Equal(expected, RtfParser.PlainTextFromRtf(rtf));
        }
    }
}
