/*
 * Checks that a bad-word list loaded from XML flags text where the word sits between a newline and
 * a tab, and does not flag the same text without it.
 */
using System.Text;
using Core.Data;
using Ixrerio.Busi.Search.SearchCore;
using Xunit;

namespace Ixrerio.Tests
{
    public class SearchExtensionsTests
    {
        [Fact]
        public void ABadWordAfterANewlineOrTabIsFound()
        {
            var badWords = new InappropriateWordsDoc();
            Assert.True(badWords.Load(Encoding.UTF8.GetBytes("<words><word>rude</word></words>"), false));

            Assert.True(SearchExtensions.ContainsOffensiveResult("Cordless drill\nrude\tset", badWords));
            Assert.False(SearchExtensions.ContainsOffensiveResult("Cordless drill\nset", badWords));
        }
    }
}
