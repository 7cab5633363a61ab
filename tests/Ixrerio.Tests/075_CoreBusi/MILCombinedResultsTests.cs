/*
 * Tests MILCombinedResults, which ranks search items against the search text. The synchronous call
 * returns indices into the input list, best match first, and keeps every item. The asynchronous
 * call delivers a list through a callback, which is awaited here with a ManualResetEvent and a 30
 * second limit.
 */
using System.Collections.Generic;
using System.Threading;
using Core.Busi;
using Core.Data;
using Core.Data.Search;
using Xunit;

namespace Ixrerio.Tests
{
    public class MILCombinedResultsTests
    {
        [Fact]
        public void ItemsComeBackRankedByTheSearchTextKeepingTheOnesThatDoNotMatch()
        {
            var items = new List<SearchResultItem>
            {
                new SearchResultItem { Description = "Oak dining table" },
                new SearchResultItem { Description = "Blue ceramic coffee mug" },
                new SearchResultItem { Description = "Glass vase" },
            };

            var order = MILCombinedResults.GetCombinedSearchResults(new SearchOptions { SearchString = "ceramic mug" }, items);

            Assert.Equal(3, order.Count);
            // Index 1 is the mug, the only item matching both words.
            Assert.Equal(1, order[0]);
        }

        [Fact]
        public void AsyncRankingAnswersEvenWhenAMilItemLacksItsMilInfoFlag()
        {
            var items = new List<SearchResultItem>
            {
                new SearchResultItem { Description = "Oak dining table", Source = SearchResultItem.SourceEnum.MIL },
            };

            List<SearchResultItem> result = null;
            using (var done = new ManualResetEvent(false))
            {
                MILCombinedResults.GetCombinedSearchResultsAsync(new SearchOptions { SearchString = "oak" }, items, r =>
                {
                    result = r;
                    done.Set();
                });
                Assert.True(done.WaitOne(30000));
            }
            // A MIL-sourced item without its MIL info flag still lets the callback run, and the
            // result comes back empty.
            Assert.Empty(result);
        }
    }
}
