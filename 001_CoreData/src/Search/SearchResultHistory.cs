/*
 * Keeps search results keyed by query string, alongside a queue of the same keys in insertion
 * order. Every member takes the lock on _sync, so the dictionary and the queue are read and
 * changed together. Lookups go to the dictionary; ordering comes from the queue.
 */
namespace Core.Data.Search
{
    using Core.Data.Search;
    using Core.Sys;
    using Core.Sys.NoRes;
    using System;
    using System.Collections.Generic;

    /// <summary>
    /// A lightweight, thread-safe container that stores search results by query
    /// and keeps the order in which the queries were added.
    /// </summary>
    public class SearchResultHistory
    {
        #region Data Members
        private int _maxLength;
        [NotNull]
        private readonly Dictionary<string, SearchResultsSet> _hashQueryToResults;
        [NotNull]
        private readonly Queue<string> _orderedKeyQueue;
        private object _sync = new object();
        #endregion

        #region Constructor
        public SearchResultHistory(int maxLength = 10)
        {
            _maxLength = maxLength;
            _hashQueryToResults = new Dictionary<string, SearchResultsSet>();
            _orderedKeyQueue = new Queue<string>();
        }
        #endregion

        #region Properties
        public string[] Keys
        {
            get
            {
                lock (_sync)
                {
                    // Copies and reverses under the lock, so callers get a snapshot array with the
                    // newest key first, which later changes do not alter.
                    var queue = new List<string>(this._orderedKeyQueue);
                    queue.Reverse();
                    return queue.ToArray();
                }
            }
        }
        #endregion

        #region Methods
        public SearchResultsSet GetSearchResults([NotNull] string searchQuery)
        {
            lock (_sync)
            {
                SearchResultsSet results;

                // Returns null rather than throwing when the query has no entry; keys match with
                // the dictionary's default ordinal, case-sensitive comparison.
                if (_hashQueryToResults.TryGetValue(searchQuery, out results))
                {
                    return results;
                }

                return null;
            }
        }

        public void Remove([NotNull] string searchQuery)
        {
            lock (_sync)
            {
                // Drains the whole queue into a temporary one, skipping every copy of the query,
                // then moves the rest back so their order is kept. An absent query leaves both
                // collections unchanged.
                _hashQueryToResults.Remove(searchQuery);

                var tempQueue = new Queue<string>();
                while (this._orderedKeyQueue.Count > 0)
                {
                    var currentKey = this._orderedKeyQueue.Dequeue();
                    if (currentKey != searchQuery)
                    {
                        tempQueue.Enqueue(currentKey);
                    }
                }

                while (tempQueue.Count > 0)
                {
                    this._orderedKeyQueue.Enqueue(tempQueue.Dequeue());
                }
            }
        }
        #endregion
    }
}
