using System;
using System.Collections.Generic;
using Core.Sys;

namespace Core.Data.Search
{
    /// <summary>
    /// This class is designed to serve as a cache for search results.
    /// <para>The history has a limit, and sets the maximum number of elements that can
    /// be maintained. Once the number of elements exceeds this limit, the oldest element
    /// is removed from the history (this is a FIFO. queue).</para>
    /// </summary>
    public class SearchResultHistory
    {
        /// <summary>
        /// The maximum length of the history.
        /// </summary>
        private int _maxLength;
        /// <summary>
        /// Key-value mapping to search results
        /// </summary>
        [NotNull]
        private readonly Dictionary<string, SearchResultsSet> _hashQueryToResults;
        /// <summary>
        /// Ordered list of keys
        /// </summary>
        [NotNull]
        private readonly Queue<string> _orderedKeyQueue;

        private object _sync = new object();

        /// <summary>
        /// Initializes a new instance of the SearchResultHistory class
        /// </summary>
        /// <param name="maxLength">The maximum length of the history.</param>
        public SearchResultHistory(int maxLength = 10)
        {
            _maxLength = maxLength;

            _hashQueryToResults = new Dictionary<string, SearchResultsSet>();
            _orderedKeyQueue = new Queue<string>();
        }

        /// <summary>
        /// Gets or sets the maximum length for the history.
        /// </summary>
        public int MaxLength { get { return _maxLength; } set { _maxLength = value; } }

        /// <summary>
        /// Returns all the search queries that are currently stored in the cache, in
        /// decreasing order of their age (i.e. latest 1st).
        /// </summary>

        public string[] Keys
        {
            get
            {
                lock (_sync)
                {
                    // The queue holds oldest first; reversing gives newest first.
                    var keys = new List<string>(_orderedKeyQueue);
                    keys.Reverse();
                    return keys.ToArray();
                }
            }
        }

        /// <summary>
        /// Gets the number of cached queries.
        /// </summary>
        public int Count
        {
            get
            {
                lock (_sync)
                    return _hashQueryToResults.Count;
            }
        }

        /// <summary>
        /// Adds a new query to the history. If the query already existed, it merely
        /// updates the search results making the query more recent. If the query did
        /// not already exist in the cache, it will be added as a new key.
        /// </summary>
        /// <param name="searchQuery">The query to store.</param>
        /// <param name="results">The results to add.</param>
        public void AddSearchResults([NotNull] string searchQuery, SearchResultsSet results)
        {
            lock (_sync)
            {
                if (_hashQueryToResults.ContainsKey(searchQuery))
                {
                    // An existing query gets new results but keeps its queue position; it is not
                    // made more recent.
                    _hashQueryToResults[searchQuery] = results;
                    return;
                }

                // At the limit the oldest key is evicted before the new one is added. With a limit
                // of 0 or less, a first entry still gets added, since dequeue needs a non-empty
                // queue.
                if (_orderedKeyQueue.Count >= _maxLength)
                {
                    var oldest = _orderedKeyQueue.Dequeue();
                    if (oldest != null) _hashQueryToResults.Remove(oldest);
                }

                _orderedKeyQueue.Enqueue(searchQuery);
                _hashQueryToResults.Add(searchQuery, results);
            }
        }

        /// <summary>
        /// Returns the search results that were agsociated with the specified query.
        /// </summary>
        /// <param name="searchQuery">The key to look up.</param>
        /// <returns></returns>
        [CanBeNull]
        public SearchResultsSet GetSearchResults([NotNull] string searchQuery)
        {
            lock (_sync)
            {
                SearchResultsSet results;
                if (_hashQueryToResults.TryGetValue(searchQuery, out results))
                    return results;

                return null;
            }
        }

        /// <summary>
        /// Determines if a given query has an associated cache hit.
        /// </summary>
        /// <param name="searchQuery">Key to look up.</param>
        /// <returns></returns>
        public bool Contains([NotNull] string searchQuery)
        {
            lock (_sync)
                return _hashQueryToResults.ContainsKey(searchQuery);
        }

        /// <summary>
        /// Removes a query from the cache.
        /// </summary>
        /// <param name="searchQuery">The key to be removed from the cache.</param>
        public void Remove([NotNull] string searchQuery)
        {
            // Removing a key not present is harmless; the queue is rebuilt without it, keeping the
            // order of the remaining keys.
            lock (_sync)
            {
                _hashQueryToResults.Remove(searchQuery);

                // have to copy the queue to remove it since there is no Queue.Remove method
                var clone = new Queue<string>();
                while (_orderedKeyQueue.Count > 0)
                {
                    var dequeued = _orderedKeyQueue.Dequeue();
                    if (dequeued != searchQuery)
                        clone.Enqueue(dequeued);
                }

                while (clone.Count > 0)
                    _orderedKeyQueue.Enqueue(clone.Dequeue());
            }
        }

        /// <summary>
        /// Removes all cache entries from the SearchResultHistory cache.
        /// </summary>
        public void Clear()
        {
            lock (_sync)
            {
                _hashQueryToResults.Clear();
                _orderedKeyQueue.Clear();
            }
        }
    }
}
