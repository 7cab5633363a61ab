using Core.Sys;
using Xunit;

namespace Ixrerio.Tests
{
    /// <summary>
    /// RtfParser: RTF notes to plain text, and to HTML through the document classes (the Telerik
    /// stand-in converts the text and paragraphs).
    /// </summary>
    public class CoreSysRtfTests
    {
        /// <summary>
        /// The font and colour tables must not reach the output, and each \par ends a paragraph.
        /// \'e9 is a hex-escaped character, and &amp; &lt; &gt; test HTML escaping. Of the two
        /// spaces after \b0, the first ends the control word, so one space is left.
        /// </summary>
        private const string Note = @"{\rtf1\ansi\deff0{\fonttbl{\f0 Arial;}}{\colortbl;\red255\green0\blue0;}" +
                                    @"\f0\fs20 Water \b damage\b0  in the hall\par Dry\'e9 & paint <2> walls\par}";

        [Fact]
        public void RtfNoteConvertsToHtmlParagraphs()
        {
            Assert.Equal("<p>Water damage in the hall</p><p>Dry&#233; &amp; paint &lt;2&gt; walls</p>", RtfParser.ConvertToHtml(Note));
        }

        [Fact]
        public void RtfNoteGivesItsPlainText()
        {
            string text = RtfParser.PlainTextFromRtf(Note);
            Assert.Contains("Water damage in the hall", text);
            Assert.DoesNotContain("Arial", text);
            // Text without an RTF header comes back unchanged.
            Assert.Equal("just text", RtfParser.PlainTextFromRtf("just text"));
        }

        [Theory]
        [InlineData(null, null)]
        [InlineData("", "")]
        [InlineData("plain note", "<span>plain note</span>")]
        public void TextThatIsNoRtfDocumentIsNotConverted(string input, string html)
        {
            // null and an empty string come back as given; other plain text is wrapped in a span
            // rather than a paragraph.
            Assert.Equal(html, RtfParser.ConvertToHtml(input));
        }

        [Fact]
        public void BoldAndUnderlineAreFoundOnlyWhenAllTextHasThem()
        {
            RtfParser.IsAllTextBoldedAndUnderlined(@"{\rtf1\ansi \b\ul Title\ul0\b0\par}", out bool bold, out bool underlined);
            Assert.True(bold && underlined);
            // The unformatted " body" means not all text has the styles, so both flags come back
            // false.
            RtfParser.IsAllTextBoldedAndUnderlined(@"{\rtf1\ansi \b\ul Title\ul0\b0  body\par}", out bold, out underlined);
            Assert.False(bold || underlined);
        }

        [Fact]
        public void UnicodeAbove7FFFWrittenNegativeIsDecoded()
        {
            // RTF writes U+D55C (54620) as \u-10916.
            Assert.Contains("\uD55C", RtfParser.PlainTextFromRtf(@"{\rtf1\ansi \u-10916?\par}"));
        }
    }
}
