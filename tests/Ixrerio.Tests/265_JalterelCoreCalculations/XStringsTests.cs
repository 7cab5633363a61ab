/*
 * Checks XStrings' code incrementing, whole-text wildcard matching and comma-list lookup.
 */
using System;
using Jalterel.Core.Calculations;
using Xunit;

namespace Ixrerio.Tests
{
    public class XStringsTests
    {
        /// <summary>
        /// The trailing number goes up by one and keeps its zero padding; a code with no number
        /// gets 2; when the result would pass maxLen, letters give way (ABCD9 becomes ABC10); and
        /// all nines at full length wrap to zeros.
        /// </summary>
        [Theory]
        [InlineData("AB009", 10, "AB010")]
        [InlineData("A99", 10, "A100")]
        [InlineData("AB", 10, "AB2")]
        [InlineData("", 10, "2")]
        [InlineData("ABCD9", 5, "ABC10")]
        [InlineData("999999999", 9, "000000000")]
        public void IncrementCodeKeepsPaddingAndLength(string code, int maxLen, string expected)
        {
            XStrings.IncrementCode(ref code, maxLen);
            Assert.Equal(expected, code);
        }

        [Fact]
        public void IncrementCodeRefusesACodeAlreadyTooLong()
        {
            // Six characters already pass maxLen 5, so the call throws rather than shortening the
            // code.
            string code = "ABCDEF";
            Assert.ThrowsAny<Exception>(() => XStrings.IncrementCode(ref code, 5));
        }

        /// <summary>
        /// A pattern must cover the whole text: * spans any run, ? spans one character, and ab does
        /// not match abc.
        /// </summary>
        [Theory]
        [InlineData("abc", "a*", true)]
        [InlineData("abc", "a?c", true)]
        [InlineData("abc", "*c", true)]
        [InlineData("abc", "ab", false)]
        [InlineData("abab", "*b", true)]
        [InlineData("", "**", true)]
        public void WildcardMatchIsWholeText(string text, string pattern, bool expected)
        {
            Assert.Equal(expected, XStrings.WildcardMatch(text, pattern));
        }

        /// <summary>
        /// Items are compared without regard to case but are not trimmed, so " b" does not equal b,
        /// and an empty search finds nothing even among empty items.
        /// </summary>
        [Theory]
        [InlineData("a,B,c", "b", true)]
        [InlineData("a, b", "b", false)]
        [InlineData(",,", "", false)]
        public void StringListContainsStringIgnoresCaseNotSpaces(string list, string find, bool expected)
        {
            Assert.Equal(expected, XStrings.StringListContainsString(list, find));
        }
    }
}
