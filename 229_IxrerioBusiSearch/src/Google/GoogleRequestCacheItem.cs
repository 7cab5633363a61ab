/*
 * A cache entry for Google searches that also stores the alternate spelling text with the items
 * and total.
 */
using Core.Data;

namespace Ixrerio.Busi.Search.Google
{
    public class GoogleRequestCacheItem : SearchRequestCacheItem
    {
        public GoogleRequestCacheItem(SearchResultItems items, int totalResults, string alternativeSpellText)
            : base(items, totalResults)
        {
            AlternateSpellText = alternativeSpellText;
        }

        public string AlternateSpellText { get; private set; }
    }
}
