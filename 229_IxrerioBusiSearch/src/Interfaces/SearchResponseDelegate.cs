/*
 * Delivers a non-null raw response with its URL, query and result subgroup.
 */
using Core.Busi;
using Core.Data;
using Core.Data.Search;
using Core.Sys;

namespace Ixrerio.Busi.Search.Interfaces
{
    public delegate void SearchResponseDelegate([NotNull]string response, string searchUrl, SearchQuery query, SearchResultsSetSubGroup resultsSubGroup);
}
