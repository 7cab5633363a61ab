/*
 * Runs combined and refined searches for queued search result sets on one background worker
 * thread. Callers queue sets with NewSearch, and the worker takes them in queue order. For each
 * set it restores the culture captured at construction and calls DoSearch. DoSearch gathers items
 * from each sub group, answers the combined part from an in-memory cache when it can, and hands
 * the rest to MILCombinedResults and RefinedSearchOptions, whose callbacks complete the groups.
 * The cache, the queue and the disposal flags are shared by caller threads, the worker and those
 * callbacks, and Dispose stops the worker by disposing the queue before joining the thread.
 */
using System;
using System.Collections.Generic;
using System.Threading;
using Core.Busi;
using Core.Data;
using Core.Sys;
using System.Linq;
using Core.Data.Search;
using Ixrerio.Busi.Search.SearchCore;

namespace Ixrerio.Busi.Search
{
    public class CombinedRefinedSearchProvider : IDisposable
    {
        /// <summary>
        /// Each sub group adds at most this many items to the combined list, while the refined list
        /// takes all of them; for example, a sub group with 35 items adds its first 20 to the
        /// combined list and all 35 to the refined list.
        /// </summary>
        private const int COMBINED_SEARCH_TOP_COUNT = 20;
        /// <summary>
        /// Maps a cleaned search string plus the four source flags to the combined results last
        /// produced for it; it is created with a size argument of 50 and is cleared and dropped on
        /// Dispose.
        /// </summary>
        [NotNull] private LRUCache<CombinedRefinedCacheKey, List<SearchResultItem>> _cache = new LRUCache<CombinedRefinedCacheKey, List<SearchResultItem>>(50);
        private Thread _searchThread;
        /// <summary>
        /// Culture of the constructing thread, reapplied on the worker before each search and again
        /// in the combined results callback.
        /// </summary>
        private string _culture;
        /// <summary>
        /// Set to null on Dispose; the worker loop and CancelSearches check for that.
        /// </summary>
        protected BlockingQueue<SearchResultsSet> _queries;
        private bool _disposed = false;
        /// <summary>
        /// True only while Dispose runs, so the worker loop stops at its next check even before
        /// _disposed is set.
        /// </summary>
        private bool _disposing = false;

        public CombinedRefinedSearchProvider()
        {
            _queries = new BlockingQueue<SearchResultsSet>();
            _searchThread = CoreThread.Start(string.Format("{0} search thread.", GetType().Name), StartMonitoring);
            _culture = Cultures.Current;
        }

        /// <summary>
        /// Next blocks until a set is queued or the queue is disposed; a null result, from disposal
        /// or an empty wake-up, is skipped and the loop conditions are checked again.
        /// </summary>
        private void StartMonitoring()
        {
            while (!_disposing && !_disposed && _queries != null)
            {
                var searchResultsStructure = _queries.Next();
                if (searchResultsStructure != null)
                {
                    Cultures.Current = _culture;
                    DoSearch(searchResultsStructure);
                }
            }
        }

        /// <summary>
        /// True when any cached entry has exactly this search string, whatever its source flags;
        /// null, empty or whitespace queries give false.
        /// </summary>
        public bool CheckCache(string query)
        {
            if (string.IsNullOrWhiteSpace(query)) return false;
            return _cache.Keys.Any(k => k.SearchString == query);
        }

        public void ClearCache()
        {
            if (_cache != null) _cache.Clear();
        }
        /// <summary>
        /// Null sets are ignored; moveToFront puts the set at the head of the queue so the worker
        /// takes it next.
        /// </summary>
        public void NewSearch(SearchResultsSet searchResultsSet, bool moveToFront = false)
        {
            if (searchResultsSet != null)
            {
                _queries.Add(searchResultsSet, moveToFront);
            }
        }

        public void CancelSearchesByProjCode(string projCode)
        {
            CancelSearches(query => query.ProjectCode == projCode);
        }

        /// <summary>
        /// Only sets still waiting in the queue are removed and reset; a set the worker has already
        /// taken keeps running.
        /// </summary>
        private void CancelSearches([NotNull]Func<SearchResultsSet, bool> func)
        {
            if (_queries == null) return;
            var removed = _queries.Remove(func);
            foreach (var sub in removed)
            {
                if (sub != null)
                    sub.Reset();
            }
        }

        /// <summary>
        /// Works out which sources appear among the sub groups, since they form the cache key, then
        /// builds the combined and refined groups from the collected items.
        /// </summary>
        protected void DoSearch([NotNull]SearchResultsSet searchResultsSet)
        {
            SearchResultsSetSubGroup combinedGroup;
            SearchResultsSetSubGroup refinedGroup;
            searchResultsSet.CombinedRefinedSubGroups(out combinedGroup, out refinedGroup);
            var subGroups = searchResultsSet.GetGroupsForCombinedRefined();
            var vendor = false;
            var amazon = false;
            var ebay = false;
            var nextag = false;
            // Each flag records whether at least one sub group of that source is present; with the
            // search string they select the cache entry, so the same query over a different mix of
            // sources is cached separately.
            foreach (var group in subGroups)
            {
                switch (group.SearchType)
                {
                    case SearchType.Amazon:
                        amazon = true;
                        break;
                    case SearchType.Ebay:
                        ebay = true;
                        break;
                    case SearchType.NexTag:
                        nextag = true;
                        break;
                    case SearchType.VendorItems_Depricated:
                        vendor = true;
                        break;

                }
            }

            var options = searchResultsSet.SearchOptions;
            var checkCache = combinedGroup != null && options.CheckCache;
            List<SearchResultItem> cachedResults;
            // A cache hit completes the combined group at once with the cached list and sets
            // combinedGroup to null, so the code below builds only the refined group, if there is
            // one.
            if (checkCache && _cache.TryGetValue(new CombinedRefinedCacheKey(options.OriginalCleanSearchString, amazon, nextag, ebay, vendor), out cachedResults))
            {
                combinedGroup.CombinedResultsCompleted(cachedResults);
                combinedGroup = null;
            }
            // Nothing remains to compute when the combined group was served from the cache or was
            // absent and there is no refined group.
            if (combinedGroup == null && refinedGroup == null) return;

            var combinedSearchResultItems = new List<SearchResultItem>();
            var refineResultsByList = new List<SearchResultItem>();
            var nexTagList = new List<SearchResultItem>();
            // With no refined group only the top items of each source are collected; otherwise
            // every item also goes to refineResultsByList for the refined options.
            foreach (var subGroup in subGroups)
            {
                // The sub group is locked while its results are read.
                lock (subGroup)
                {
                    if (subGroup.SearchType == SearchType.VendorItems_Depricated)
                    {
                        if (refinedGroup == null)
                            AddMILItemsForCombined(combinedSearchResultItems, subGroup);
                        else
                            AddMILItemsForCombinedRefined(combinedSearchResultItems, refineResultsByList, subGroup);
                    }
                    else
                    {
                        // NexTag items are kept in their own list, so they are not passed to
                        // MILCombinedResults and are appended to its result in the callback
                        // instead.
                        var subCombinedResults = subGroup.SearchType == SearchType.NexTag
                            ? nexTagList
                            : combinedSearchResultItems;
                        if (refinedGroup == null)
                            AddSearchItemsForCombined(subCombinedResults, subGroup);
                        else
                            AddSearchItemsForCombinedRefined(subCombinedResults, refineResultsByList, subGroup);
                    }
                }
            }

            if (combinedGroup != null)
            {
                // The callback reapplies _culture, appends the NexTag items, and caches a new list
                // copied from the result, so later changes to result do not alter the cached
                // entry; it then completes the combined group.
                MILCombinedResults.GetCombinedSearchResultsAsync(searchResultsSet.SearchOptions, combinedSearchResultItems, 
                    result =>
                    {
                        Cultures.Current = _culture;
                        result.AddRange(nexTagList);
                        // Empty results are not cached, so a query that found nothing is searched
                        // again next time.
                        if (checkCache && result.Count > 0)
                            _cache.Add(new CombinedRefinedCacheKey(searchResultsSet.SearchOptions.OriginalCleanSearchString, amazon, nextag, ebay, vendor), new List<SearchResultItem>(result));
                        combinedGroup.CombinedResultsCompleted(result);
                    });
            }

            if (refinedGroup != null)
            {
                // The refined group gets options built from every collected item, not only the top
                // 20 per source.
                RefinedSearchOptions.GetRefinedSearchOptionsAsync(refineResultsByList, result => refinedGroup.ResultsCompleted(result));
            }
        }

        /// <summary>
        /// Reads page 0 of the sub group's web results; the first COMBINED_SEARCH_TOP_COUNT items
        /// go to list and every item goes to refineResultsByList. A missing page or result
        /// collection adds nothing.
        /// </summary>
        private static void AddSearchItemsForCombinedRefined([NotNull]List<SearchResultItem> list, [NotNull]List<SearchResultItem> refineResultsByList, [NotNull]SearchResultsSetSubGroup subGroup)
        {
            var subWebItemResultSet = subGroup.GetWebItemResultsForPage(0);
            if (subWebItemResultSet != null)
            {
                var subResultItems = subWebItemResultSet.Results;
                if (subResultItems != null)
                {
                    SearchResultItem item;
                    if (subResultItems.GetFirst(out item))
                    {
                        var count = 0;
                        do
                        {
                            if (count < COMBINED_SEARCH_TOP_COUNT) list.Add(item);
                            refineResultsByList.Add(item);
                            count++;
                        } while (subResultItems.GetNext(ref item));
                    }
                }
            }
        }
        /// <summary>
        /// Same walk as AddSearchItemsForCombinedRefined, but it stops after
        /// COMBINED_SEARCH_TOP_COUNT items because no refined list needs the rest.
        /// </summary>
        private static void AddSearchItemsForCombined([NotNull]List<SearchResultItem> list, [NotNull]SearchResultsSetSubGroup subGroup)
        {
            var subWebItemResultSet = subGroup.GetWebItemResultsForPage(0);
            if (subWebItemResultSet != null)
            {
                var subResultItems = subWebItemResultSet.Results;
                if (subResultItems != null)
                {
                    SearchResultItem item;
                    if (subResultItems.GetFirst(out item))
                    {
                        var count = 0;
                        do
                        {
                            if (count >= COMBINED_SEARCH_TOP_COUNT) break;
                            list.Add(item);
                            count++;
                        } while (subResultItems.GetNext(ref item));
                    }
                }
            }
        }

        /// <summary>
        /// MIL counterpart of AddSearchItemsForCombinedRefined, reading the sub group's
        /// MILResultsSet instead of page 0 of its web results.
        /// </summary>
        private static void AddMILItemsForCombinedRefined([NotNull]List<SearchResultItem> combinedList, [NotNull]List<SearchResultItem> refineResultsByList, [NotNull]SearchResultsSetSubGroup subGroup)
        {
            var count = 0;
            var resultiItems = subGroup.MILResultsSet;
            if (resultiItems != null)
            {
                foreach (SearchResultItem item in resultiItems)
                {
                    refineResultsByList.Add(item);
                    if (count < COMBINED_SEARCH_TOP_COUNT)
                    {
                        combinedList.Add(item);
                    }
                    count++;
                }
            }
        }
        /// <summary>
        /// Copies at most COMBINED_SEARCH_TOP_COUNT MIL items and leaves the loop once that many
        /// are taken.
        /// </summary>
        private static void AddMILItemsForCombined([NotNull]List<SearchResultItem> combinedList, [NotNull]SearchResultsSetSubGroup subGroup)
        {
            var count = 0;
            var resultiItems = subGroup.MILResultsSet;
            if (resultiItems != null)
            {
                foreach (SearchResultItem item in resultiItems)
                {
                    if (count < COMBINED_SEARCH_TOP_COUNT)
                    {
                        combinedList.Add(item);
                    }
                    else
                    {
                        break;
                    }
                    count++;
                }
            }
        }
        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        /// <summary>
        /// The order matters. _disposing stops the loop, and disposing the queue wakes a worker
        /// blocked in Next so it returns null and sees the flag. Only then does Join wait for the
        /// thread to end. The finalizer path, with disposing false, only sets the flags.
        /// </summary>
        protected virtual void Dispose(bool disposing)
        {
            if (_disposed) return;
            _disposing = true;
            if (disposing)
            {
                if (_queries != null)
                {
                    _queries.Dispose();
                    _queries = null;
                }
                if (_searchThread != null)
                {
                    _searchThread.Join();
                    try
                    {
                        _searchThread.Abort();
                    }
                    catch
                    {
                    }
                    _searchThread = null;
                }
                if (_cache != null)
                {
                    _cache.Clear();
                    _cache = null;
                }
            }
            _disposed = true;
            _disposing = false;
        }
        ~CombinedRefinedSearchProvider()
        {
            Dispose(false);
        }
    }

    /// <summary>
    /// Uses tuple equality, so two keys match only when the search string and all four flags are
    /// equal; string comparison is ordinal, so "Shoes" and "shoes" are different keys.
    /// </summary>
    internal class CombinedRefinedCacheKey : Tuple<string, bool, bool, bool, bool>
    {
        internal string SearchString
        {
            get { return Item1; }
        }

        internal bool Amazon
        {
            get { return Item2; }
        }

        internal bool NexTag
        {
            get { return Item3; }
        }

        internal bool Ebay
        {
            get { return Item4; }
        }

        internal bool Vendor
        {
            get { return Item5; }
        }

        public CombinedRefinedCacheKey(string query, bool amazon, bool nexTag, bool ebay, bool vendor)
            : base(query, amazon, nexTag, ebay, vendor)
        {
        }
    }
}
