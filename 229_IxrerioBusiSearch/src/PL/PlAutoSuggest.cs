/*
 * Looks up price-list auto-suggest results on thread-pool threads and reports them through
 * callbacks. Each overload first checks that the needed data is present, and if not it calls the
 * callback at once with an empty list. Otherwise it queues work that first reads a static cache
 * keyed by category and query and, on a miss, falls back to the search provider. The first
 * overload returns the palette results as they are. The other two convert them into their own
 * result types before calling back.
 */
using System;
using System.Collections.Generic;
using Ixrerio.Busi.Search.Interfaces;
using Ixrerio.Busi.PL;
using Core.Interface.ITables;
using Core.Data;
using Core.Data.Search;
using Ixrerio.Busi.EstimateData;
using Core.Sys;
using System.Threading;

namespace Ixrerio.Busi.Search.PL
{
    public class PlAutoSuggest : IPlAutoSuggest
    {
        [CanBeNull]
        private PriceList PriceList
        {
            get
            {
                return EDPL.PL;
            }
        }
        [NotNull]
        private PaletteItemDoc.ItemTypeEnum ItemType
        {
            get
            {
                return PaletteItemDoc.ItemTypeEnum.PLItem;
            }
        }
        [NotNull]
        private ICoreTables CoreTables
        {
            get
            {
                return EDPL.ED.Xm8State.CoreTables;
            }
        }
        [CanBeNull]
        private Translator Translator
        {
            get
            {
                if (EDPL == null)
                    return null;
                return EDPL.Translator;
            }
        }
        [NotNull]
        private EstData ED
        {
            get
            {
                return EDPL.ED;
            }
        }
        [CanBeNull]
        private ICoreTables CoreTablesSafe
        {
            get
            {
                // Returns null when EDPL, its ED or Xm8State is null. This lets the first overload
                // bail out before queuing work, whereas CoreTables above dereferences the whole
                // chain.
                if (EDPL == null || EDPL.ED == null || EDPL.ED.Xm8State == null)
                    return null;
                return EDPL.ED.Xm8State.CoreTables;
            }
        }
        [NotNull]
        public EDPL.EDPL EDPL
        {
            get;
            private set;
        }
        public bool OnlyContents
        {
            get;
            private set;
        }

        /// <summary>
        /// Static, so every instance and every queued worker shares it. Keys are (category, query)
        /// pairs, and either part may be null.
        /// </summary>
        private static readonly LRUCache<Tuple<string, string>, List<PaletteSearchResult>> _autoSuggestCache = new LRUCache<Tuple<string, string>, List<PaletteSearchResult>>(50);

        public PlAutoSuggest([NotNull] EDPL.EDPL EDPL, bool onlyContents)
        {
            this.EDPL = EDPL;
            OnlyContents = onlyContents;
        }

        public void PerformAutoSuggestAsync([CanBeNull] string category, [CanBeNull] string query, int maxResults, [NotNull] List<string> categoriesToExclude, [NotNull] PlAutoSuggestExtendedCompleted OnComplete)
        {
            // The three values are read once on the calling thread, so the queued work uses
            // exactly what was checked here.
            var priceList = PriceList;
            var coreTables = CoreTablesSafe;
            var translator = Translator;
            if(priceList == null || coreTables == null || translator == null)
            {
                // When any dependency is missing, the callback runs synchronously on the caller's
                // thread rather than on the pool.
                OnComplete(new List<PaletteSearchResult>(), category, query);
                return;
            }
            ThreadPool.QueueUserWorkItem((o) =>
            {
                List<PaletteSearchResult> possibleResults;
                var key = new Tuple<string, string>(category, query);
                if (!_autoSuggestCache.TryGetValue(key, out possibleResults))
                {
                    string indexPath;
                    // Yields indexPath, which DoPLAutoSuggest then searches, so this call must
                    // come first.
                    PlSearchProvider.CreatePLIndexIfNecessary(priceList, coreTables, translator, out indexPath);
                    possibleResults = PlSearchProvider.DoPLAutoSuggest(category, query, categoriesToExclude, ItemType, indexPath, translator, OnlyContents, maxResults);
                }
                // Runs on a thread-pool thread, so a callback that touches UI state must marshal
                // back itself.
                OnComplete(possibleResults, category, query);
            });
        }

        public void PerformAutoSuggestAsync([CanBeNull] string Category, [CanBeNull] string query, [NotNull] PlAutoSuggestCompleted OnComplete)
        {
            // Only the price list is checked here. CoreTables and Translator are read later inside
            // the worker, and only on a cache miss.
            if (PriceList == null)
            {
                OnComplete(new List<PlAutoSuggestSelectorResult>(), query);
                return;
            }
            ThreadPool.QueueUserWorkItem((o) =>
            {
                List<PaletteSearchResult> possibleResults;
                var key = new Tuple<string, string>(Category, query);
                if (!_autoSuggestCache.TryGetValue(key, out possibleResults))
                    possibleResults = PlSearchProvider.PerformPLAutoSuggest(Category, query, ItemType, PriceList, CoreTables, Translator, OnlyContents);
                // Conversion happens on both cache hits and misses and needs EDPL.
                var plAutoSuggestResults = PlSearchUtils.PaletteSearchResultToPlAutoSuggestResults(possibleResults, EDPL);
                OnComplete(plAutoSuggestResults, query);
            });
        }
        
        public void PerformAutoSuggestAsync(string Category, string query, Action<List<PlSuggestResult>> OnComplete)
        {
            if (PriceList == null)
            {
                // The empty result goes through SysAction.RunAction, the same route the worker
                // uses for real results.
                SysAction.RunAction(OnComplete, new List<PlSuggestResult>());
                return;
            }
            ThreadPool.QueueUserWorkItem((o) =>
            {
                List<PaletteSearchResult> possibleResults;
                var key = new Tuple<string, string>(Category, query);
                if (!_autoSuggestCache.TryGetValue(key, out possibleResults))
                    possibleResults = PlSearchProvider.PerformPLAutoSuggest(Category, query, ItemType, PriceList, CoreTables, Translator, OnlyContents);
                var plAutoSuggestResults = PlSearchUtils.PaletteSearchResultToPlSuggestResult(possibleResults, EDPL);
                SysAction.RunAction(OnComplete, plAutoSuggestResults);
            });
        }
    }
}
