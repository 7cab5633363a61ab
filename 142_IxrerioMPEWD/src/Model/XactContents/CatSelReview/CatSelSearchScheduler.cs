/*
 * Runs suggestion searches for grid rows with at most 20 in flight, feeding a queue of pending
 * rows to the search processor. Each finished search, whether from the cache or asynchronous,
 * comes back through SearchCallBack, which frees a slot, hands the suggestions to the row, and
 * starts the next rows. Schedule replaces any earlier queue, and Stop empties both collections,
 * after which the processor drops late results.
 */
#region

using System;
using System.Collections.Generic;
using Core.Sys;
using Ixrerio.Busi.EDPL;
using Ixrerio.Busi.Search.Interfaces;
using Ixrerio.MP.EWD.Presenter.XactContents.CatSelReview;

#endregion

namespace Ixrerio.MP.EWD.Model.XactContents.CatSelReview {

    internal class CatSelSearchScheduler {

        private const int CONCURRENT_SEARCH_LIMIT = 20;

        [NotNull]
        private Queue<CatSelItemRow> PendingItems { get; set; }
        [NotNull]
        private List<CatSelItemRow> SearchingItems { get; set; }
        [NotNull]
        private CatSelSearchProcessor SearchProcessor { get; set; }

        public IPlAutoSuggest PlSuggest {
            set { SearchProcessor.PlAutoSuggest = value; }
            get { return SearchProcessor.PlAutoSuggest; }
        }

        public CatSelSearchScheduler([NotNull]EDPL edpl) {
            PendingItems = new Queue<CatSelItemRow>();
            SearchingItems = new List<CatSelItemRow>();
            SearchProcessor =
                new CatSelSearchProcessor(edpl)
                    {
                        CallBack = SearchCallBack
                    };
        }

        /// <summary>
        /// Stopped is reset before the refresh so searches started here deliver results; pending
        /// rows from an earlier call are discarded.
        /// </summary>
        public void Schedule([NotNull]IList<CatSelItemRow> items, [NotNull]EDPL edpl) {
            SearchProcessor.Stopped = false;
            SearchProcessor.Refresh(edpl);
            PendingItems = new Queue<CatSelItemRow>(items);
            StartNextSearches();
        }

        /// <summary>
        /// Rows already being searched get no callback after this.
        /// </summary>
        public void Stop() {
            SearchProcessor.Stopped = true;
            PendingItems = new Queue<CatSelItemRow>();
            lock (SearchingItems)
                SearchingItems = new List<CatSelItemRow>();
        }

        public void CleanUp() {
            if (SearchProcessor != null)
            {
                SearchProcessor.ClearCache();
            }
        }

        /// <summary>
        /// A cache hit calls this synchronously from inside StartNextSearches. The nested
        /// StartNextSearches call then returns at once and the outer loop goes on.
        /// </summary>
        public void SearchCallBack([NotNull]CatSelItemRow item, [NotNull]BatchObservableCollection<CatSelSuggestion> suggestions) {

                    lock (SearchingItems)
                        SearchingItems.Remove(item);
                    item.SearchCallback(suggestions, true);
                    StartNextSearches();
        }
        

        /// <summary>
        /// The guard is per thread: a callback that arrives on another thread can start searches
        /// even while this thread is inside the loop.
        /// </summary>
        [ThreadStatic]
        private static bool _inStartNextSearches;

        private void StartNextSearches() {
            if (_inStartNextSearches)
                return;
            _inStartNextSearches = true;
            try {
            // A cache hit removes its row inside FindSuggestionsNew, so synchronous results never
            // fill the 20 slots.
            while (SearchingItems.Count < CONCURRENT_SEARCH_LIMIT && PendingItems.Count > 0) {
                CatSelItemRow item = null;
                lock (PendingItems)
                    if (!SearchProcessor.Stopped && PendingItems.Count > 0)
                        item = PendingItems.Dequeue();
                if (item == null) 
                    continue;
                lock (SearchingItems)
                    SearchingItems.Add(item);
                item.SearchStarted();
                SearchProcessor.FindSuggestionsNew(item);

            }
            } finally {
                _inStartNextSearches = false;
            }
        }
    }
}
