using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using Core.Sys;

namespace Core.Data
{
	/// <summary>
	/// a simple hashtable which can be based on an LRU cache
	/// </summary>
	public class LRUCache<TKey, TValue> : IDictionary<TKey,TValue>
	{
		/// <summary>
		/// Upper bound on entries. Add evicts the least recently used entry once the count reaches
		/// this value.
		/// </summary>
		private readonly int _capacity;

		/// <summary>
		/// Guards Get, Add, Remove, Clear and TryGetValue. The other members read the map and list
		/// without taking this lock.
		/// </summary>
		private readonly object _lock = new object();

		// a hashtable that maps keys to a linked list chain
		private readonly Dictionary<TKey, LinkedListNode<KeyValuePair<TKey, TValue>>> _cacheMap =
			new Dictionary<TKey, LinkedListNode<KeyValuePair<TKey, TValue>>>();

		// a linked list, to track the lru least recently used items
		private readonly LinkedList<KeyValuePair<TKey, TValue>> _lruList = 
			new LinkedList<KeyValuePair<TKey, TValue>>();

		/// <summary>
		/// constructor
		/// </summary>
		/// <param name="capacity">the max items this cache will hold</param>
		public LRUCache(int capacity)
		{
			_capacity = capacity;
		}

		/// <summary>
		/// get an item from the cache. you can also use indexing.
		/// </summary>
		/// <returns>the value or null if not found</returns>

		[CanBeNull]
		public TValue Get([NotNull] TKey key)
		{
			// Get takes the lock because a hit changes the list order as well as reading it.
			lock (_lock)
			{
				LinkedListNode<KeyValuePair<TKey, TValue>> cachedItem;

				// look up in the cache
				if (_cacheMap.TryGetValue(key, out cachedItem))
				{
					// The value is copied out before the node is moved. The node is the same
					// object afterwards, so the map entry stays valid.
					TValue value = cachedItem.Value.Value;

					// move the cached item to the end of the lru list to indicate it was recently used
					_lruList.Remove(cachedItem);
					// The same node is re-linked at the tail rather than recreated, so _cacheMap
					// needs no update.
					_lruList.AddLast(cachedItem);
					return value;
				}

				// not found in cache
				return default(TValue);
			}
		}

		public bool ContainsKey([NotNull] TKey key)
		{
			return _cacheMap.ContainsKey(key);
		}

		/// <summary>
		/// add an item to the cache. overwrites the item if it is already in the cache
		/// </summary>

		public void Add([NotNull] TKey key, [CanBeNull] TValue value)
		{
			lock (_lock)
			{
				// if already in the cache, then remove from the cache
				LinkedListNode<KeyValuePair<TKey, TValue>> cachedItem;
				// An existing key is unlinked first so it is not counted against capacity.
				// Overwriting a key in a full cache therefore evicts nothing else.
				if (_cacheMap.TryGetValue(key, out cachedItem))
				{
					// remove it from the lru list, so that it can be added again as most recently used item
					_lruList.Remove(cachedItem);
					_cacheMap.Remove(key);
				}

				// if we are at capacity, then remove the first
				if (_cacheMap.Count > 0 && _cacheMap.Count >= _capacity)
				{
					// This runs after any old copy of the key is removed, so at most one entry is
					// evicted per Add. An empty cache evicts nothing, so a capacity of zero or less
					// holds a single item.
					RemoveFirst();
				}

				// create a new cache item, add the most recently used item to the end
				KeyValuePair<TKey, TValue> cacheItem = new KeyValuePair<TKey, TValue>(key, value);
				cachedItem = new LinkedListNode<KeyValuePair<TKey, TValue>>(cacheItem);
				// New and overwritten entries both go to the tail as most recently used.
				_lruList.AddLast(cachedItem);

				// add the item to our hashtable
				_cacheMap.Add(key, cachedItem);
			}
		}

		/// <summary>
		/// add an item to the cache. overwrites the item if it is already in the cache
		/// </summary>

		public void Add([NotNull] KeyValuePair<TKey, TValue> item)
		{
			// Same overwrite and eviction rules as Add(key, value).
			Add(item.Key, item.Value);
		}

		/// <summary>
		/// return true if an item in the cache
		/// </summary>

		public bool Remove([NotNull] TKey key)
		{
			// Returns false for an absent key and leaves the cache unchanged.
			lock (_lock)
			{
				LinkedListNode<KeyValuePair<TKey, TValue>> cachedItem;

				// if not in the cache, return
				if (!_cacheMap.TryGetValue(key, out cachedItem))
					return false;

				// remove
				_lruList.Remove(cachedItem);
				_cacheMap.Remove(key);
				return true;
			}
		}

		/// <summary>
		/// Removes the pair only where the key holds that value.
		/// </summary>
		public bool Remove(KeyValuePair<TKey, TValue> item)
		{
			TValue value;
			return TryGetValue(item.Key, out value) && EqualityComparer<TValue>.Default.Equals(value, item.Value) && Remove(item.Key);
		}

		/// <summary>
		/// like .Get, but returns a bool and out parameter for whether the item is found
		/// </summary>

		public bool TryGetValue([NotNull] TKey key, [CanBeNull] out TValue value)
		{
			lock (_lock)
			{
				LinkedListNode<KeyValuePair<TKey, TValue>> cachedItem;
				// Unlike Get, a hit here does not move the entry in the LRU order. The indexer
				// getter uses this path, so indexed reads do not refresh recency.
				bool tryGetValue = _cacheMap.TryGetValue(key, out cachedItem);
				value = tryGetValue ? cachedItem.Value.Value : default(TValue);
				return tryGetValue;
			}
		}

		/// <summary>
		/// get an item from the cache
		/// </summary>

		[CanBeNull]
		public TValue this[[NotNull] TKey key]
		{
			get
			{
				TValue value;
				TryGetValue(key, out value);
				return value;
			}
			set
			{
				// Setting through the indexer follows Add's rules, so it overwrites and may evict.
				Add(key, value);
			}
		}

		/// <summary>
		/// returns all the keys -- not as a snapshot. should not be modified.
		/// </summary>

		[NotNull]
		public ICollection<TKey> Keys
		{
			// This is the live key collection of the map, not a copy. Changing the cache while
			// enumerating it invalidates that enumeration.
			get { return _cacheMap.Keys; }
		}

		/// <summary>
		/// returns all the values
		/// </summary>

		[NotNull]
		public ICollection<TValue> Values
		{
			// Unlike Keys, this is a new list built on each call, so it is a snapshot.
			get { return _cacheMap.Values.Select(v => v.Value.Value).ToList(); }
		}

		/// <summary>
		/// remove the least recently used item from the cache
		/// </summary>
		protected void RemoveFirst()
		{
			// The head node is taken before unlinking it so its key can be used to drop the
			// matching map entry.
			LinkedListNode<KeyValuePair<TKey, TValue>> keyToRemove = _lruList.First;
			_lruList.RemoveFirst();
			_cacheMap.Remove(keyToRemove.Value.Key);
		}

		/// <summary>
		/// get an enumerator
		/// </summary>

		[NotNull]
		public IEnumerator<KeyValuePair<TKey, TValue>> GetEnumerator()
		{
			// Enumeration follows the map's order, not the LRU order.
			return new LRUCacheEnumerator(this);
		}

		/// <summary>
		/// get an enumerator
		/// </summary>

		[NotNull]
		IEnumerator IEnumerable.GetEnumerator()
		{
			return GetEnumerator();
		}

		public void Clear()
		{
			lock (_lock)
			{
				_cacheMap.Clear();
				_lruList.Clear();
			}
		}

		public bool Contains([NotNull] KeyValuePair<TKey, TValue> item)
		{
			// This compares whole key/value pairs by walking the list, so it costs time
			// proportional to Count.
			return _lruList.Contains(item);
		}

		public void CopyTo([NotNull] KeyValuePair<TKey, TValue>[] array, int arrayIndex)
		{
			int index = arrayIndex;
			foreach (TKey key in Keys)
			{
				// Each value is read through the indexer, which does not change the LRU order.
				array[index++] = new KeyValuePair<TKey, TValue>(key, this[key]);
			}
		}

		public int Count
		{
			get { return _cacheMap.Count; }
		}

		public bool IsReadOnly
		{
			get { return false; }
		}

		/// <summary>
		/// an enumerator
		/// </summary>
		private sealed class LRUCacheEnumerator : IEnumerator<KeyValuePair<TKey, TValue>>
		{
			private LRUCache<TKey,TValue> _cache;
			private Dictionary<TKey, LinkedListNode<KeyValuePair<TKey,TValue>>>.Enumerator _enumerator;

			// when its constructed, get an iterator on the cache
			public LRUCacheEnumerator([NotNull] LRUCache<TKey, TValue> cache)
			{
				_cache = cache;
				_enumerator = cache._cacheMap.GetEnumerator();
			}

			public void Dispose()
			{
				_enumerator.Dispose();
			}

			public bool MoveNext()
			{
				return _enumerator.MoveNext();
			}

			public void Reset()
			{
				_enumerator.Dispose();
				Dispose();
				_enumerator = _cache._cacheMap.GetEnumerator();
			}

			[NotNull]
			public KeyValuePair<TKey, TValue> Current
			{
				get
				{
					// Guards against reading before MoveNext or after the end, where the node is
					// null. In that case an empty pair is returned.
					return _enumerator.Current.Value != null ? _enumerator.Current.Value.Value : default(KeyValuePair<TKey, TValue>);
				}
			}

			[NotNull]
			object IEnumerator.Current
			{
				get { return Current; }
			}
		}
	}
}
