/*
 * Runs searches for a project in one of two ways. If a handler is registered for the project code,
 * that handler gets the query. Otherwise a direct MIL search runs and its results go to the
 * query's result sub-group. Handlers and a 50-entry result cache keyed by string triples live in
 * static fields, so every provider instance shares them, and both are created on first access.
 * Clearing or cleaning up empties the cache and drops it, so the next access creates a new one.
 */
namespace Ixrerio.Busi.Search
{
    using System;
    using System.Collections.Generic;
    using System.Linq;

    using Core.Busi;
    using static Core.Busi.GlobalXCMILSearch;
    using Core.Data;
    using Core.Data.Search;
    using Core.Interface.ITables;
    using Core.Sys;

    using Interfaces;
    using SearchCore;

    public class XactContentsSearchProvider : BaseSearchProvider
    {
        private static Dictionary<string, Action<SearchQuery>> _handlers;
        private static Dictionary<string, Action<SearchQuery>> Handlers
        {
            get { return _handlers ?? (_handlers = new Dictionary<string, Action<SearchQuery>>()); }
            set { _handlers = value; }
        }

        public static void RegisterSearchHandler(EstimateData.EstData estData, Action<SearchQuery> handler)
        {
            var projCode = estData.Info.ProjCode;
            // The indexer assignment replaces any handler already registered for the same project
            // code instead of throwing.
            Handlers[projCode] = handler;
        }

        public static void RemoveSearchHandler(EstimateData.EstData estData)
        {
            var projCode = estData.Info.ProjCode;
            Action<SearchQuery> handler;
            if (Handlers.TryGetValue(projCode, out handler))
            {
                Handlers.Remove(projCode);
            }
        }

        private static LRUCache<Tuple<string, string, string>, MILSearchResult> _cache;
        private static LRUCache<Tuple<string, string, string>, MILSearchResult> Cache
        {
            get { return _cache ?? (_cache = new LRUCache<Tuple<string, string, string>, MILSearchResult>(50)); }
            set { _cache = value; }
        }

        public override bool CheckCache(string query)
        {
            // Blank queries never match. Other queries are looked up under a key whose first two
            // items are empty, so only entries stored with both of those empty can match.
            if (string.IsNullOrWhiteSpace(query)) { return false; }
            return CheckCache(new Tuple<string, string, string>(string.Empty, string.Empty, query));
        }

        public override void Cleanup()
        {
            Cache.Clear();
            Cache = null;
        }

        public bool CheckCache(Tuple<string, string, string> key)
        {
            // Unlike TryGetFromCache and AddToCache, uses the key exactly as given, without
            // replacing null items.
            return Cache.ContainsKey(key);
        }

        public static bool TryGetFromCache(Tuple<string, string, string> key, out MILSearchResult result)
        {
            key = CleanKey(key);
            return Cache.TryGetValue(key, out result);
        }

        public static void AddToCache(Tuple<string, string, string> key, MILSearchResult result)
        {
            // Result sets with no results are not cached, so repeating a search that found nothing
            // runs it again.
            if (result.SearchResults.Count > 0)
            {
                key = CleanKey(key);
                Cache.Add(key, result);
            }
        }

        public override void ClearCache()
        {
            ClearCacheStatic();
        }
        public static void ClearCacheStatic()
        {
            Cache.Clear();
            // Setting the field to null makes the next Cache access build a fresh cache.
            Cache = null;
        }

        private static Tuple<string, string, string> CleanKey(Tuple<string, string, string> key)
        {
            // Because Tuple.GetHashCode throws an exception when any item is null.
            if (key.Item1 == null || key.Item2 == null || key.Item3 == null)
            {
                var item1 = key.Item1 ?? string.Empty;
                var item2 = key.Item2 ?? string.Empty;
                var item3 = key.Item3 ?? string.Empty;
                // Null items become empty strings, e.g. (null, "a", null) becomes ("", "a", ""). A
                // key stored with nulls therefore matches one looked up with empty strings.
                key = new Tuple<string, string, string>(item1, item2, item3);
            }
            return key;
        }

        protected override void DoSearch(SearchQuery query)
        {
            OnXactContentsDoSearch(query);
        }

        private static void OnXactContentsDoSearch(SearchQuery query)
        {
            Action<SearchQuery> handler;
            // A registered handler takes over the whole search; the default path below runs only
            // for projects without a handler.
            Handlers.TryGetValue(query.ProjectCode, out handler);
            if (handler != null)
            {
                handler(query);
                return;
            }

            SearchOptions searchOptions = new SearchOptions(query.SearchOptions); // do a clean copy - could have SpellCheckString (e.g.)
            // Leading and trailing blanks are removed before searching, so "  pipe " is searched
            // as "pipe".
            searchOptions.SearchString = searchOptions.SearchString.Trim();

            // When the sub-group is marked Skip, no search runs and nothing is reported for this
            // query.
            if (!query.ResultsSubGroup.Skip)
            {
                // Passes 100 and the Active status to the search; null entries in the returned
                // list are dropped before the results are reported.
                List<SearchResultItem> milResultsList = MILSearch.DoMILSearch(searchOptions, 100, MILStatusEnum.Active);
                SearchResultItems milSearchResults = new SearchResultItems();
                foreach (var item in milResultsList.Where(i => i != null))
                {
                    milSearchResults.Add(item);
                }
                query.ResultsSubGroup.MILResultsCompleted(milSearchResults);
            }
        }
    }
}
