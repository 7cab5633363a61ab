/*
 * Generic request factory that builds a fresh RequestType through its parameterless constructor on
 * every CreateNew call. It passes the shared bad-words document, the category mappings, the query
 * and the callback to the request's Init. CreateNew never calls the callback itself; any delivery
 * of the request happens inside Init.
 */
namespace Ixrerio.Busi.Search
{
    using System;
    using System.Collections.Generic;

    using Core.Data;
    using Core.Sys;

    using Interfaces;

    public class SearchRequestFactory<RequestType> : IRequestFactory
        where RequestType : SearchRequest, new()
    {
        private readonly InappropriateWordsDoc _badWords;
        [NotNull]
        private readonly Dictionary<string, SearchProcessor.CatSel> _mappings;

        public SearchRequestFactory([CanBeNull] InappropriateWordsDoc badWordsDoc, [NotNull] Dictionary<string, SearchProcessor.CatSel> mappings)
        {
            _badWords = badWordsDoc;
            _mappings = mappings;
        }

        public void CreateNew([NotNull] SearchQuery query, [NotNull] Action<ISearchRequest> requestCreated)
        {
            RequestType request = new RequestType();
            request.Init(_badWords, _mappings, query, requestCreated);
        }
    }
}
