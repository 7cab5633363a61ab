/*
 * Callback receiving auto-suggest selector results together with the query that produced them.
 */
using System.Collections.Generic;
using Core.Busi;

namespace Ixrerio.Busi.Search.Interfaces
{
    public delegate void PlAutoSuggestCompleted(IEnumerable<PlAutoSuggestSelectorResult> results, string query);
}
