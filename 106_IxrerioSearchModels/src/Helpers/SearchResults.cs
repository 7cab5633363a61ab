/*
 * Search response wrappers: a sequence of documents plus a separate Total, which can differ from
 * the number of documents held; the second form also carries an aggregation result.
 */
using System.Collections.Generic;

namespace Ixrerio.Search.Models.Helpers
{
    public class SearchResults<TDocType>
    {
        public IEnumerable<TDocType> Documents { get; set; }
        public long Total { get; set; }
    }

    public class SearchResults<TDocType, TAggregation> : SearchResults<TDocType>
    {
        public TAggregation Aggregation { get; set; }
    }
}
