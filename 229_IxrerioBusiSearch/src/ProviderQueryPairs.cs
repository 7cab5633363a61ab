/*
 * Immutable pairing of a search provider with a search query. The ": this()" call lets the struct
 * constructor assign its auto-properties.
 */
namespace Ixrerio.Busi.Search
{
    public struct ProviderQueryPairs
    {
        public Interfaces.ISearchProvider provider { get; private set; }

        public SearchQuery query { get; private set; }

        public ProviderQueryPairs(Interfaces.ISearchProvider provider, SearchQuery query)
            : this()
        {
            this.provider = provider;
            this.query = query;
        }
    }
}
