/*
 * Holds result items and their total count for the provider's LRU cache; both values are fixed at
 * construction.
 */
using Core.Data;
using Core.Sys;

namespace Ixrerio.Busi.Search
{
    public class SearchRequestCacheItem
    {
        public SearchRequestCacheItem(SearchResultItems items, int totalResults)
        {
            this.SearchResultItems = items;
            TotalResults = totalResults;
        }

        [NotNull]
        public SearchResultItems SearchResultItems { get; private set; }

        public int TotalResults { get; private set; }
    }
}
