/*
 * Checks resource-string lookup and its helpers: missing keys, culture mapping, escape handling,
 * which text counts as translatable, and how DebugResourceManager flags untranslated text.
 */
using Jalterel.Core.ResourceStrings;
using Xunit;

namespace Ixrerio.Tests
{
    public class ResourceStringsTests
    {
        [Fact]
        public void MissingStringGivesEmptyText()
        {
            // A missing key gives an empty string in any culture, not an exception.
            Assert.Equal("", RC.GetStr("NO_SUCH_KEY"));
            Assert.Equal("", RC.GetStr("NO_SUCH_KEY", "fr-CA"));
            // This accessor returns its own key name, and the argument 3 does not appear in the
            // result.
            Assert.Equal("INVALID_PARAMETER_VALUE", Jalterel.Core.ResourceStrings.General.RS.INVALID_PARAMETER_VALUE(3));
        }

        /// <summary>
        /// Culture names match without regard to case; English variants, null and unknown cultures
        /// all map to en-US.
        /// </summary>
        [Theory]
        [InlineData("en-CA", "en-US")]
        [InlineData("fr-ca", "fr-CA")]
        [InlineData(null, "en-US")]
        [InlineData("xx-YY", "en-US")]
        public void CultureMapsToItsResourceCulture(string culture, string expected)
        {
            Assert.Equal(expected, ResourceBase.CultureToResourceCulture(culture));
        }

        /// <summary>
        /// Only known escapes change: an unknown one such as \q stays as typed, and a lone trailing
        /// backslash is kept.
        /// </summary>
        [Theory]
        [InlineData(@"a\nb", "a\nb")]
        [InlineData(@"a\\b", @"a\b")]
        [InlineData(@"a\qb", @"a\qb")]
        [InlineData(@"x\t", "x\t")]
        [InlineData(@"end\", @"end\")]
        public void EscapesBecomeTheirCharacters(string stored, string expected)
        {
            Assert.Equal(expected, ResourceBase.ReplaceEscapeCharacters(stored));
        }

        /// <summary>
        /// Words and labels count as translatable; a URL, letter-digit codes, camelCase names and
        /// blank text do not.
        /// </summary>
        [Theory]
        [InlineData("Hello", true)]
        [InlineData("Date:", true)]
        [InlineData("http://host", false)]
        [InlineData("X12", false)]
        [InlineData("A1", false)]
        [InlineData("myValue", false)]
        [InlineData(" ", false)]
        public void TranslatableText(string text, bool expected)
        {
            Assert.Equal(expected, Translation.IsTranslatable(text));
        }

        [Fact]
        public void TranslatorFlagsMarkUntranslatedText()
        {
            // Sets fr-CA with the flag argument true; the finally block puts back en-US with false
            // so other tests see unflagged strings.
            DebugResourceManager.InitializeDictionary("fr-CA", true);
            try
            {
                // Text identical to its English form gets its first letter replaced by Δ.
                Assert.Equal("\u0394ate:", DebugResourceManager.FlagSameAsEnglish("Date", "Date:", false));
                // Matching text gets an @ prefix, while T123 x comes back unflagged.
                Assert.Equal("@Hello", DebugResourceManager.FlagPendingOrSameAsEnglish("Hello", "Hello", false));
                Assert.Equal("T123 x", DebugResourceManager.FlagPendingOrSameAsEnglish("T123 x", "T123 x", false));
            }
            finally
            {
                DebugResourceManager.InitializeDictionary("en-US", false);
            }
        }
    }
}
