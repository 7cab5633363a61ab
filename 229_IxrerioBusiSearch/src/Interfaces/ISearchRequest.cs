/*
 * Contract for a search request over a SearchQuery. A caller initialises it with a bad-words
 * document, category mappings, the query and a callback, then runs it with a timeout. The response
 * text is turned into result items, and errors, completion and cache insertion are signalled
 * through events.
 */
using System;
using Core.Busi;
using Core.Data;
using Core.Data.Search;
using Core.Sys;
using Ixrerio.Busi.Search.SearchCore;

namespace Ixrerio.Busi.Search.Interfaces
{
    public interface ISearchRequest: IRequest<SearchQuery>
    {
        event SearchErrorDelegate SearchError;

        event CommunicationErrorHandler Error;

		event Action RequestComplete;

		event Action<string, SearchRequestCacheItem, bool> TryAddToCache;

        SearchType Type { get; }

        void Init(InappropriateWordsDoc badWordsDoc, [NotNull]System.Collections.Generic.Dictionary<string, SearchProcessor.CatSel> mappings, [NotNull]SearchQuery query, [NotNull]Action<ISearchRequest> intializedCallback);

        /// <summary>
        /// The response may be null, but a result is always expected; the out values report whether
        /// enough results were found and the total count.
        /// </summary>
        [NotNull]SearchResultItems GetResultsFromResponse([CanBeNull]string response, int displayedResultsCount, [NotNull]SearchOptions searchOptions, out bool enoughResultsFound, out int totalResults);

        void DoRequest(int timeout);
    }
}
