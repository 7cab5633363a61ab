/*
 * Keeps a capacity-bounded key/value store made of two structures. A dictionary maps each key to
 * its node in a linked list, and the list holds entries in the order they were last added or set,
 * with the oldest at the front. Add, Remove, TryGetValue and Clear take one shared lock and change
 * both structures together, so they keep the same set of keys. When adding would go past capacity,
 * entries are evicted from the front through RemoveFirst before the new node is appended at the
 * back. Enumeration walks the dictionary rather than the list, so it does not follow eviction
 * order.
 */
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using Core.Sys.NoRes;

namespace Core.Data
{
    /// <summary>
    /// An IDictionary with a capacity.  When capacity is exceeded,
    /// the Least Recently Used (LRU) entry is removed from the dictionary.
    /// </summary>
    public class LRUCache<TKey, TValue> : IDictionary<TKey, TValue>
    {
        /// <summary>
        /// Upper bound that Add enforces by evicting while count &gt;= capacity and count &gt; 0.
        /// With a capacity of 0 or less one entry is still kept: with A stored, Add(B) evicts A,
        /// the count drops to 0, the loop stops, and B is added.
        /// </summary>
        private readonly int _capacity;
        private readonly object _lock = new object();
        /// <summary>
        /// Gives constant-time lookup of a key's list node, so that node can be unlinked without
        /// searching the list.
        /// </summary>
        private readonly Dictionary<TKey, LinkedListNode<KeyValuePair<TKey, TValue>>> _cacheMap =
                new Dictionary<TKey, LinkedListNode<KeyValuePair<TKey, TValue>>>();
        /// <summary>
        /// Front is the entry added or set longest ago and back is the newest; eviction always
        /// takes the front.
        /// </summary>
        private readonly LinkedList<KeyValuePair<TKey, TValue>> _lruList =
                new LinkedList<KeyValuePair<TKey, TValue>>();


        public LRUCache(int capacity) { _capacity = capacity; }


        public bool ContainsKey([NotNull] TKey key) { return _cacheMap.ContainsKey(key); }

        public void Add([NotNull] TKey key, [CanBeNull] TValue value)
        {
            lock (_lock)
            {
                LinkedListNode<KeyValuePair<TKey, TValue>> node;
                // An existing key is unlinked first, for two reasons: Dictionary.Add would throw
                // on a duplicate, and the re-added entry must move to the back. Because the count
                // drops by one first, replacing a key never evicts another entry. For example,
                // with capacity 2 holding A then B, Add(A) leaves only B, skips eviction and
                // appends A after B.
                if (_cacheMap.TryGetValue(key, out node))
                {
                    _lruList.Remove(node);
                    _cacheMap.Remove(key);
                }
                // With capacity 3 holding A, B and C, Add(D) sees 3 >= 3, evicts A, then appends
                // D, so the count stays at 3.
                while (_cacheMap.Count > 0 && _cacheMap.Count >= _capacity)
                {
                    RemoveFirst();
                }
                node = new LinkedListNode<KeyValuePair<TKey, TValue>>(
                        new KeyValuePair<TKey, TValue>(key, value));
                _lruList.AddLast(node);
                _cacheMap.Add(key, node);
            }
        }

        public void Add([NotNull] KeyValuePair<TKey, TValue> item) { Add(item.Key, item.Value); }

        public bool Remove([NotNull] TKey key)
        {
            lock (_lock)
            {
                LinkedListNode<KeyValuePair<TKey, TValue>> last;
                if (_cacheMap.TryGetValue(key, out last))
                {
                    _lruList.Remove(last);
                    _cacheMap.Remove(key);
                    return true;
                }
                return false;
            }
        }

        /// <summary>
        /// Lookups do not move the entry in the list, so reading a key does not protect it from
        /// eviction.
        /// </summary>
        public bool TryGetValue([NotNull] TKey key, [CanBeNull] out TValue value)
        {
            lock (_lock)
            {
                LinkedListNode<KeyValuePair<TKey, TValue>> node;
                var results = _cacheMap.TryGetValue(key, out node);
                // When the key is missing, node is null and value becomes default(TValue), so a
                // stored default value and a missing key both give the same value; only the return
                // flag tells them apart.
                value = node == null ? default(TValue) : node.Value.Value;
                return results;
            }
        }

        [CanBeNull]
        public TValue this[[NotNull] TKey key]
        {
            // Unlike Dictionary, a missing key gives default(TValue) rather than throwing.
            get
            {
                TValue result;
                TryGetValue(key, out result);
                return result;
            }

            // Goes through Add, so assigning to an existing key moves it to the newest position,
            // and a new key can evict the oldest entry.
            set
            {
                Add(key, value);
            }
        }

        [NotNull]
        public ICollection<TKey> Keys => _cacheMap.Keys;

        /// <summary>
        /// Builds a new list on every read, so the result is a snapshot that later cache changes do
        /// not update.
        /// </summary>
        [NotNull]
        public ICollection<TValue> Values => _cacheMap.Values.Select(v => v.Value.Value).ToList();

        /// <summary>
        /// Expects a non-empty list: with no entries First is null and reading node.Value throws.
        /// Add calls it under the lock and only while the count is above zero.
        /// </summary>
        protected void RemoveFirst()
        {
            var node = _lruList.First;
            _lruList.RemoveFirst();
            _cacheMap.Remove(node.Value.Key);
        }

        #region Implementation of IEnumerable

        [NotNull]
        public IEnumerator<KeyValuePair<TKey, TValue>> GetEnumerator() { return new LRUCacheEnumerator(this); }

        [NotNull]
        IEnumerator IEnumerable.GetEnumerator() { return GetEnumerator(); }

        #endregion

        #region Implementation of ICollection<KeyValuePair<TKey,TValue>>

        public void Clear()
        {
            lock (_lock)
            {
                _cacheMap.Clear();
                _lruList.Clear();
            }
        }

        /// <summary>
        /// Searches the list linearly and needs both the key and the value to be equal.
        /// </summary>
        public bool Contains([NotNull] KeyValuePair<TKey, TValue> item) { return _lruList.Contains(item); }

        /// <summary>
        /// Copies in dictionary key order by looking up each key through the indexer.
        /// </summary>
        public void CopyTo([NotNull] KeyValuePair<TKey, TValue>[] array, int arrayIndex)
        {
            var i = arrayIndex;
            foreach (var key in Keys)
            {
                array[i++] = new KeyValuePair<TKey, TValue>(key, this[key]);
            }
        }


        public int Count => _cacheMap.Count;

        public bool IsReadOnly => false;

        #endregion

        #region Nested type: LRUCacheEnumerator

        /// <summary>
        /// Wraps the dictionary's enumerator and unwraps each node into its key/value pair.
        /// </summary>
        private sealed class LRUCacheEnumerator : IEnumerator<KeyValuePair<TKey, TValue>>
        {
            private LRUCache<TKey, TValue> _cache;
            private Dictionary<TKey, LinkedListNode<KeyValuePair<TKey, TValue>>>.Enumerator _enumerator;

            public LRUCacheEnumerator([NotNull] LRUCache<TKey, TValue> cache)
            {
                _cache = cache;
                _enumerator = cache._cacheMap.GetEnumerator();
            }

            public void Dispose() { _enumerator.Dispose(); }

            public bool MoveNext() { return _enumerator.MoveNext(); }

            /// <summary>
            /// Starts over by taking a fresh enumerator from the cache's dictionary.
            /// </summary>
            public void Reset()
            {
                _enumerator.Dispose();
                Dispose();
                _enumerator = _cache._cacheMap.GetEnumerator();
            }

            /// <summary>
            /// Before MoveNext, or past the end, the node is null and the default pair is returned.
            /// </summary>
            [NotNull]
            public KeyValuePair<TKey, TValue> Current => _enumerator.Current.Value?.Value ?? default(KeyValuePair<TKey, TValue>);

            [NotNull]
            object IEnumerator.Current => Current;
        }

        #endregion
    }
}
