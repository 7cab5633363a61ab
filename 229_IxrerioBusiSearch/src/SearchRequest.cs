/*
 * Base class for one search against one source. It holds the query and settings passed to Init,
 * runs a request built by the derived class, turns the raw response into result items and reports
 * them to the query's result subgroup. The flow is Init, which may invoke the initialized callback
 * at once, then DoRequest, which creates the request and starts it, then ProcessResponse. That
 * step parses through the abstract GetResultsFromResponse, filters, stores, optionally caches and
 * completes the subgroup. Failures surface through the SearchError and Error events, and helpers
 * check prices, currencies and offensive text for derived parsers.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using Core.Busi;
using Core.Data;
using Core.Data.Search;
using Core.Interface.ITables;
using Core.Sys;
using Ixrerio.Busi.Search.SearchCore;
using Ixrerio.Data;
using Ixrerio.Busi.Search.Interfaces;
namespace Ixrerio.Busi.Search
{
    public abstract class SearchRequest : ISearchRequest, IRequest<SearchQuery>
    {
        public const int WEB_ITEM_MIN_ACCEPTABLE_RESULTS = 5;
        protected const int MAX_PRICE = 1000000;

        #region Private Fields

        private const string GB_CURRENCY_CODE = "GBP";
        private const string USA_CURRENCY_CODE = "USD";
        private const string CAN_CURRENCY_CODE = "CAD";
        protected InappropriateWordsDoc _badWords;
        protected IRequest<SearchQuery> _request;
        protected Action<ISearchRequest> _initializedCallback;

        [NotNull]
        protected Dictionary<string, SearchProcessor.CatSel> _mappings;

        [NotNull]
        protected SearchQuery _query;

        #endregion

        public event SearchErrorDelegate SearchError;
        public event CommunicationErrorHandler Error;
        public event Action RequestComplete;
        public event Action<string, SearchRequestCacheItem, bool> TryAddToCache;

        [NotNull]
        protected abstract IRequest<SearchQuery> CreateRequest(int timeout);

        #region Implementation of ISearchRequest

        /// <summary>
        /// Gets the type of the search.
        /// </summary>
        /// <value>The type of the search.</value>
        public abstract SearchType Type { get; }

        /// <summary>
        /// Gets the state of the current.
        /// </summary>
        /// <value>
        /// The state of the current.
        /// </value>
        public RequestState.State CurrentState
        {
            get
            {
                // Before DoRequest has created a request, the state reads as Finished.
                if (_request == null)
                {
                    return RequestState.State.Finished;
                }
                return _request.CurrentState;
            }
        }

        /// <summary>
        /// Gets the current context.
        /// </summary>
        /// <value>
        /// The current context.
        /// </value>
        public SearchQuery CurrentContext
        {
            get { return _query; }
        }

        /// <summary>
        /// Initializes the specified bad words doc.
        /// </summary>
        /// <param name="badWordsDoc">The bad words doc.</param>
        /// <param name="mappings">The mappings.</param>
        /// <param name="query">The query.</param>
        /// <param name="initializedCallback">The initialized callback.</param>
        public void Init(InappropriateWordsDoc badWordsDoc, Dictionary<string, SearchProcessor.CatSel> mappings,
            SearchQuery query, Action<ISearchRequest> initializedCallback)
        {
            _badWords = badWordsDoc;
            _mappings = mappings;
            _query = query;
            _initializedCallback = initializedCallback;
            // When OnInit returns false, as the base version does, the initialized callback is
            // invoked before Init returns; a true result leaves that call to the derived class.
            if (!OnInit())
            {
                _initializedCallback(this);
            }
        }

        protected virtual bool OnInit()
        {
            return false;
        }

        /// <summary>
        /// Dos the request.
        /// </summary>
        /// <param name="timeout">The timeout.</param>
        public void DoRequest(int timeout)
        {
            // Each call replaces any previous request before starting the new one.
            _request = CreateRequest(timeout);
            BeginGetResponse();
        }

        protected virtual void AddToCache(string key, SearchResultItems items, int totalResults, bool enoughResultsFound)
        {
            OnTryAddToCache(key, new SearchRequestCacheItem(items, totalResults), enoughResultsFound);
        }

        protected void OnTryAddToCache(string key, SearchRequestCacheItem item, bool enoughResultsFound)
        {
            SysAction.RunAction(TryAddToCache, key, item, enoughResultsFound);
        }

        /// <summary>
        /// Begins the get response.
        /// </summary>
        public virtual void BeginGetResponse()
        {
            // A request already in progress is not started a second time, and with no request
            // nothing happens.
            if (_request != null && _request.CurrentState != RequestState.State.InProgress)
            {
                _request.BeginGetResponse();
            }
        }

        protected void OnSearchError([CanBeNull] string searchType, [CanBeNull] string searchURL, [CanBeNull] string details, 
            [CanBeNull] string additionalMsg = null)
        {
            // check for null
            if (SearchError != null)
            {
                // The additional message comes first, then a blank line, then the details; nothing
                // is raised when there are no subscribers.
                var det2 = string.Format("{0}\n\n{1}", additionalMsg, details);
                SearchError(searchType, searchURL, det2);
            }
        }

        protected void OnError([NotNull] CommunicationErrorEventArgs args)
        {
            if (Error != null)
            {
                Error(args);
            }
        }

        protected void OnErrorResults([NotNull] SearchQuery query)
        {
            if (query.ResultsSubGroup != null)
            {
                WebItemResultSet set = query.WebItemResults;
                if (set != null)
                {
                    // Completes the subgroup with the results already held, passing true for
                    // enough results. When there is no result set, an empty set of this search's
                    // type is used instead.
                    query.ResultsSubGroup.ResultsCompleted(set, set.Results != null ? set.Results.Count : 0, true);
                }
                else
                {
                    query.ResultsSubGroup.ResultsCompleted(new WebItemResultSet(0, Type));
                }
            }
        }

        protected virtual void ProcessResponse([NotNull] string response, [NotNull] string searchUrl,
            [NotNull] SearchResultsSetSubGroup resultsSubGroup)
        {
            // Cultures.Current is set from the query's translator before any parsing takes place.
            Cultures.Current = _query.Xm8State.Translator.Culture;
            WebItemResultSet results = _query.WebItemResults;
            SearchResultItems items = results.Results;
            bool enoughResultsFound;
            int totalResults;

            try
            {
                // The count of items already held is passed as the displayed count. The parsed and
                // filtered items then go through Assign on the existing collection rather than
                // replacing it.
                SearchResultItems ret = GetResultsFromResponse(response, items.Count, _query.SearchOptions, out enoughResultsFound, out totalResults);

                FilterOutItemsWithNoPriceManufacturerOrModel(ret);

                items.Assign(ret);

                OnAfterGetResultsFromResponse(results);
                if (_query.SearchOptions.CheckCache)
                {
                    // The cache key is the raw search string, and the cached items are the
                    // filtered parse result.
                    AddToCache(_query.SearchOptions.SearchString, ret, totalResults, enoughResultsFound);
                }
            }
            catch (Exception ex)
            {
                // Any failure while parsing, filtering, storing or caching completes the subgroup
                // with the existing results, logs the message and raises SearchError with the raw
                // response as details. The return skips the normal completion below, so the
                // subgroup is completed once.
                OnErrorResults(_query);

                var exception = new StringBuilder();
                var searchName = Type.ToString();
                exception.AppendFormat("{0} Exception:\n\n", searchName);
                exception.Append(ex.Message);
                var msg = exception.ToString();
                Log.WriteLog(msg);
                OnSearchError(searchName, searchUrl, response, msg);
                return;
            }
            resultsSubGroup.ResultsCompleted(results, totalResults, enoughResultsFound);
        }

        private void FilterOutItemsWithNoPriceManufacturerOrModel(SearchResultItems items)
        {
            // An item is dropped only when all three hold: a price equal to zero by DoubleEQ, no
            // manufacturer and no model. Example: a zero-price item with a model set stays.
            var itemsToRemove = items.Where(i => SysMath.DoubleEQ(i.Price, 0) &&
                String.IsNullOrEmpty(i.Manufacturer) && String.IsNullOrEmpty(i.Model)).ToList();
            // The matches are copied to a list first, so removing from the collection does not
            // disturb the enumeration.
            foreach (SearchResultItem item in itemsToRemove)
            {
                items.Remove(item);
            }
        }

        protected virtual void OnAfterGetResultsFromResponse(
            [NotNull] WebItemResultSet webItemResults)
        {
        }

        /// <summary>
        /// Gets the results from response.
        /// </summary>
        /// <param name="response">The response.</param>
        /// <param name="displayedResultsCount">The displayed results count.</param>
        /// <param name="searchOptions">The search options.</param>
        /// <param name="enoughResultsFound">if set to <c>true</c> [enough results found].</param>
        /// <param name="totalResults">The total results.</param>
        /// <returns></returns>
        public abstract SearchResultItems GetResultsFromResponse(string response, int displayedResultsCount, 
            SearchOptions searchOptions, out bool enoughResultsFound, out int totalResults);

        protected void OnRequestComplete()
        {
            if (RequestComplete != null)
            {
                RequestComplete();
            }
        }

        #endregion

        protected static SearchProcessor.CatSel GetUSRMISCCatSel()
        {
            // A fixed category selection built from the MIL category code and the MISC selection.
            return new SearchProcessor.CatSel { cat = MiscStrings.MILCategoryCode, sel = "MISC" };
        }

        protected bool ContainsOffensiveResult([CanBeNull] string value)
        {
            return SearchExtensions.ContainsOffensiveResult(value, _badWords);
        }

        /// <summary>
        /// Only a PRICE filter restricts prices, and both bounds are inclusive. An end below the
        /// start means no upper limit: begin 10 and end 0 give a range of 10 to int.MaxValue, so 5
        /// fails and 500 passes.
        /// </summary>
        protected bool PriceInRangeOption([NotNull] SearchOptions searchOptions, double price)
        {
            bool retVal = true;
            var decimalPrice = Convert.ToDecimal(price);
            if (searchOptions.FilterType == SearchOptions.SearchFilterType.PRICE)
            {
                decimal min = searchOptions.BeginPriceRange;
                decimal max = searchOptions.EndPriceRange;
                if (max < min) max = int.MaxValue;
                if (decimalPrice < min || decimalPrice > max)
                    retVal = false;
            }
            return retVal;
        }

        protected bool PriceUnitMatchesCountry([NotNull] string unit)
        {
            // The unit must equal the search country's currency code, ignoring case (e.g. "usd"
            // matches for the USA). Countries other than the USA, UK and Canada never match.
            var country = _query.Xm8State.XCSearchOptions.XCMILSearchCountry;
            if (country == CountryType.USA)
                return
                    String.Compare(unit, USA_CURRENCY_CODE,
                                   StringComparison.CurrentCultureIgnoreCase) ==
                    0;
            if (country == CountryType.UK)
                return
                    String.Compare(unit, GB_CURRENCY_CODE,
                                   StringComparison.CurrentCultureIgnoreCase) ==
                    0;
            if (country == CountryType.CANADA)
                return
                    String.Compare(unit, CAN_CURRENCY_CODE,
                                   StringComparison.CurrentCultureIgnoreCase) ==
                    0;
            return false;
        }
    }
}
