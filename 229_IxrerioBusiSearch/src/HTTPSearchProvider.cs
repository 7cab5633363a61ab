/*
 * Performs HTTP searches of one search type: it throttles network requests, caches results by
 * search string and tracks open requests. DoSearch either answers from the cache or waits out the
 * gap since the last request, raises BeforeSearch and asks the factory for a request.
 * RequestCreated subscribes to the new request's events, records it and starts it. Each completion
 * runs CleanOpenRequests, which completes timed-out queries empty and requeues queries short of
 * results up to a retry limit; AfterSearch is raised after that. Every access to the shared
 * _openRequests list after construction holds its monitor.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using State = Core.Busi.RequestState.State;
using Core.Data;
using Core.Data.Search;
using Core.Sys;
using Ixrerio.Busi.Search.Interfaces;
using Ixrerio.Busi.Search.SearchCore;

namespace Ixrerio.Busi.Search
{
    /// <summary>
    /// A Provider object that performs
    /// an http based search 
    /// </summary>
    internal class HttpSearchProvider : BaseSearchProvider, IHttpSearchProvider
    {
        /// <summary>
        /// Set to two seconds in the constructor. DoSearch keeps at least this gap between the
        /// starts of consecutive requests.
        /// </summary>
        private readonly TimeSpan _waitTimeBetweenRequests;

        /// <summary>
        /// Holds the type of http search request this object can perform
        /// </summary>
        private SearchType _type;

        [NotNull]
        protected IRequestFactory _requestFactory;

        /// <summary>
        /// storage for all of the open requests
        /// </summary>
        [NotNull]
        protected List<ISearchRequest> _openRequests;

        /// <summary>
        /// The datetime (in UTC) of our last request
        /// </summary>
        private DateTime _lastRequest;

        public event SearchErrorDelegate SearchError;
        public event CommunicationErrorHandler CommunicationError;
        public event Action BeforeSearch;
        public event Action AfterSearch;

        /// <summary>
        /// stores the return values of all searches when 
        /// CheckCache is true so future duplicate searches
        /// are not performed over the network
        /// </summary>
        internal LRUCache<string, SearchRequestCacheItem> Cache = new LRUCache<string, SearchRequestCacheItem>(50);


        /// <summary>
        /// initialization of http search provider and set its type
        /// </summary>
        /// <param name="requestFactory">object creator</param>
        /// <param name="type">Holds the type of http search request this object 
        /// can perform</param>
        public HttpSearchProvider([NotNull]IRequestFactory requestFactory, SearchType type)
        {
            _type = type;
            _openRequests = new List<ISearchRequest>();
            _requestFactory = requestFactory;
            _waitTimeBetweenRequests = new TimeSpan(0, 0, 0, 2);
        }

        /// <summary>
        /// checks if there are any open search request with the given 
        /// project code
        /// </summary>
        /// <param name="projCode">search request context's project code
        /// to compare to</param>
        public override bool HasSearchRequests(string projCode)
        {
            // Base requests are checked first; the open list is scanned for a matching ProjectCode
            // only when the base has none.
            if (base.HasSearchRequests(projCode))
            {
                return true;
            }

            bool lockTaken = false;
            try
            {
                // Passing lockTaken to Monitor.Enter lets the finally block call Exit only when
                // the lock was actually acquired.
                Monitor.Enter(_openRequests, ref lockTaken);
                return _openRequests.Any(item => item.CurrentContext.ProjectCode == projCode);
            }
            finally
            {
                if (lockTaken)
                {
                    Monitor.Exit(_openRequests);
                }
            }
        }

        /// <summary>
        /// Cleans up current searching requests and the cache
        /// </summary>
        /// <param name="projCode"></param>
        public void ClearAllOutstandingRequestsAndCache(string projCode)
        {
            if (HasSearchRequests(projCode))
            {
                // Matching searches are cancelled first and then dropped from the open list.
                this.CancelSearchesByProjCode(projCode);

                bool lockTaken = false;
                try
                {
                    Monitor.Enter(_openRequests, ref lockTaken);
                    _openRequests.RemoveAll(item => item.CurrentContext.ProjectCode == projCode);
                }
                finally
                {
                    if (lockTaken)
                    {
                        Monitor.Exit(_openRequests);
                    }
                }
            }

            // This clears the whole cache, not just this project's entries, and it runs even when
            // no request matched.
            this.ClearCache();
        }

        public override void Cleanup()
        {
            this.ClearCache();
        }

        public override void ClearCache()
        {
            this.Cache.Clear();
        }

        /// <summary>
        /// we have an exception due to a bad http request.
        /// completes the query with an empty result set and
        /// reports the exception, if any.
        /// </summary>
        protected void OnError([NotNull] SearchQuery query, [CanBeNull] Exception ex)
        {
            // Completing with an empty result set lets the sub-group finish despite the failure.
            // CommunicationError is raised only when an exception was passed.
            if (query.ResultsSubGroup != null)
            {
                query.ResultsSubGroup.ResultsCompleted(new WebItemResultSet(0, this._type));
            }

            if (ex == null)
            {
                return;
            }

            // Copying the delegate to a local stops a concurrent unsubscribe from nulling it
            // between the check and the call.
            CommunicationErrorHandler handler = this.CommunicationError;

            if (handler != null)
            {
                handler(new CommunicationErrorEventArgs(ex, query));
            }
        }

        /// <summary>
        /// performs an http base search
        /// </summary>
        /// <param name="query">the group of information required to perform
        /// the search</param>
        protected override void DoSearch(SearchQuery query)
        {
            SearchResultsSetSubGroup results = query.ResultsSubGroup;

            // A new query gets a result set for the sub-group's next page and start index. A query
            // that already has one keeps it, and its page number goes up by one.
            if (query.WebItemResults == null)
            {
                query.WebItemResults = new WebItemResultSet(
                    results.GetNextWebItemPageNumber(),
                    results.GetNextWebItemStartIndex(this._type), this._type);
            }
            else
            {
                query.WebItemResults.LastWebPageNumber++;
            }

            SearchOptions options = query.SearchOptions;
            // The cache key is the search string alone, so two queries that differ only in other
            // options share one entry.
            bool checkCache = (options != null) && options.CheckCache;
            SearchRequestCacheItem cacheItem;
            if (checkCache && this.Cache.TryGetValue(options.SearchString, out cacheItem))
            {
                ProcessCachedResults(query, cacheItem);
                return;
            }

            // The first request skips the wait, because _lastRequest starts at MinValue. Otherwise
            // the thread polls every 100 ms; a request 0.5 s after the previous one sleeps about
            // 1.5 s.
            if (_lastRequest != DateTime.MinValue)
            {
                DateTime comparisonTime = _lastRequest;
                while (DateTime.UtcNow.Subtract(comparisonTime) < this._waitTimeBetweenRequests)
                {
                    Thread.Sleep(100);
                }
            }

            // The timestamp is taken before the request is created, so the gap is measured between
            // request starts.
            _lastRequest = DateTime.UtcNow;
            SysAction.RunAction(BeforeSearch);

            this._requestFactory.CreateNew(query, request => RequestCreated(query, request));
        }

        public override bool CheckCache(string query)
        {
            if (string.IsNullOrWhiteSpace(query))
            {
                return false;
            }

            return this.Cache.ContainsKey(query);

        }

        protected virtual void ProcessCachedResults([NotNull] SearchQuery query, [NotNull]SearchRequestCacheItem item)
        {
            // The culture comes from the query's translator. The cached items then replace the
            // current results, and the sub-group completes with the cached total.
            Cultures.Current = query.Xm8State.Translator.Culture;
            var results = query.WebItemResults;
            results.Results.Assign(item.SearchResultItems);
            query.ResultsSubGroup.ResultsCompleted(results, item.TotalResults, true);
        }

        private void RequestCreated([NotNull] SearchQuery query, [CanBeNull]ISearchRequest request)
        {
            // With no request, the query's sub-group is completed empty, and AfterSearch still runs
            // so BeforeSearch and AfterSearch stay paired.
            if (request == null)
            {
                this.OnError(query, null);
                SysAction.RunAction(this.AfterSearch);
                return;
            }

            // DetachRequestEvents removes these handlers again when CleanOpenRequests drops the
            // request.
            request.RequestComplete += RequestComplete;
            request.Error += request_Error;
            request.SearchError += request_SearchError;
            request.TryAddToCache += OnTryAddToCache;
            bool lockTaken = false;
            try
            {
                Monitor.Enter(_openRequests, ref lockTaken);
                // The request is recorded before DoRequest runs, so a completion raised during the
                // request finds it in the open list.
                _openRequests.Add(request);
            }
            finally
            {
                if (lockTaken)
                {
                    Monitor.Exit(_openRequests);
                }
            }


            request.DoRequest(REQUEST_TIMEOUT);
        }

        private void OnTryAddToCache(string key, SearchRequestCacheItem item, bool enoughResults)
        {
            // Only results flagged as enough and holding at least one item are cached; the LRU
            // cache keeps at most 50 entries.
            if (enoughResults && item.SearchResultItems.Count > 0)
            {
                this.Cache.Add(key, item);
            }
        }

        protected virtual SearchRequestCacheItem CreateSearchRequestCacheItem(WebItemResultSet results)
        {
            // The stored total is just the number of results collected so far.
            return new SearchRequestCacheItem(results.Results, results.Results.Count);
        }

        private void CleanOpenRequests()
        {
            List<SearchQuery> requeueList = new List<SearchQuery>();

            bool lockTaken = false;
            try
            {
                Monitor.Enter(_openRequests, ref lockTaken);
                // Walking backwards keeps RemoveAt from shifting entries not yet visited.
                // In-progress requests stay in the list.
                for (int i = _openRequests.Count - 1; i >= 0; --i)
                {
                    ISearchRequest request = _openRequests[i];
                    State cs = request.CurrentState;

                    if (cs == State.InProgress)
                    {
                        continue;
                    }

                    _openRequests.RemoveAt(i);

                    DetachRequestEvents(request);

                    SearchQuery query = request.CurrentContext;

                    if (cs == State.TimedOut)
                    {
                        query.ResultsSubGroup.ResultsCompleted(new WebItemResultSet(0, request.Type));
                        continue;
                    }

                    // A query is retried only when its sub-group could hold more results and fewer
                    // than 5 web results came back. A finished request that fails this test is
                    // just removed here.
                    if ((query.ResultsSubGroup.TotalPossible > query.ResultsSubGroup.ResultCount) &&
                        (query.WebItemResults.Results.Count < 5))
                    {
                        // Once three attempts are counted, the partial results are cached as
                        // enough and the sub-group completes with -1 as its total. Below that
                        // count, the attempt counter rises and the query is requeued.
                        if (query.QueryAttempts >= 3)
                        {
                            OnTryAddToCache(
                                query.SearchOptions.SearchString,
                                this.CreateSearchRequestCacheItem(query.WebItemResults),
                                true);
                            query.ResultsSubGroup.ResultsCompleted(query.WebItemResults, -1, true);
                        }
                        else
                        {
                            query.QueryAttempts++;
                            requeueList.Add(query);
                        }
                    }
                }

            }
            finally
            {
                if (lockTaken)
                {
                    Monitor.Exit(_openRequests);
                }
            }
            // Requeueing happens after the lock is released. When _queries is null, the requeue
            // list is dropped.
            if (this._queries == null)
            {
                return;
            }

            foreach (SearchQuery query in requeueList)
            {
                this._queries.Add(query, true);
            }
        }

        private void DetachRequestEvents([CanBeNull]ISearchRequest request)
        {
            if (request == null)
            {
                return;
            }

            request.RequestComplete -= RequestComplete;
            request.Error -= request_Error;
            request.SearchError -= request_SearchError;
            request.TryAddToCache -= OnTryAddToCache;
        }

        private void request_SearchError([CanBeNull]string searchType, [CanBeNull]string searchURL, [CanBeNull]string details)
        {
            NotifySearchError(searchType, searchURL, details);
        }

        private void request_Error([CanBeNull]CommunicationErrorEventArgs args)
        {
            if (args == null)
            {
                return;
            }

            // A communication error completes the query's sub-group with an empty set and reports
            // the exception.
            this.OnError(args.Query, args.Ex);
        }

        private void RequestComplete()
        {
            // Each completion scans every open request, not only the one that finished, before
            // AfterSearch is raised.
            CleanOpenRequests();

            this.OnAfterSearch();
        }

        private void OnAfterSearch()
        {
            SysAction.RunAction(AfterSearch);
        }

        private void NotifySearchError([CanBeNull]string searchType, [CanBeNull]string searchURL, [CanBeNull]string details)
        {
            SearchErrorDelegate tmp = this.SearchError;
            if (tmp != null)
            {
                tmp(searchType, searchURL, details);
            }
        }
    }
}
