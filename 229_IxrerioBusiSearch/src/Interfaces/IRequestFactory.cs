/*
 * Builds a search request from a query and hands it to a callback.
 */
namespace Ixrerio.Busi.Search.Interfaces
{
    using System;

    internal interface IRequestFactory
    {
        void CreateNew(SearchQuery query, Action<ISearchRequest> requestCreated);
    }
}
