/*
 * Callback receiving palette search results with their category and the originating query string.
 */
using System.Collections.Generic;
using Core.Data;
using Core.Data.Search;

namespace Ixrerio.Busi.Search.Interfaces
{
    public delegate void PlAutoSuggestExtendedCompleted(IEnumerable<PaletteSearchResult> results, string category, string query);
}
