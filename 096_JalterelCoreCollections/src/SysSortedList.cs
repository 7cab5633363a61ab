/*
 * Keeps items in ascending order in a List<K>, and key/value pairs in two index-aligned lists, so
 * lookups run as binary searches over the sorted keys. Insertion goes through FindSpot, which both
 * detects an equal key and returns the slot that keeps the order; DoAdd then rejects a null key
 * and inserts. In the pair form, each method here inserts into or removes from the key list and
 * the value list at the same index. Enumerators walk the live lists by position, so changes made
 * between MoveNext calls show up in the remaining items.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace Jalterel.Core.Collections
{
    /// <summary>
    /// Set-like sorted list: Add and AddIfNotExists both go through FindSpot, so items stay
    /// ascending and no two compare equal.
    /// </summary>
    public class SysSortedList<K>
        : IEnumerable<K>
        where K : IComparable
    {
        /// <summary>
        /// Backing list, kept ascending with no two items comparing equal; positions in it are what
        /// IndexOf and the indexer expose.
        /// </summary>
        private readonly List<K> _list;

        #region Constructors
        public SysSortedList()
        {
            _list = new List<K>();
        }

        /// <summary>
        /// Presets the backing list's capacity; a negative value makes the List Capacity setter
        /// throw.
        /// </summary>
        public SysSortedList(int capacity)
        {
            _list = new List<K>
            {
                Capacity = capacity
            };
        }

        /// <summary>
        /// Copies the peer's items into a new list, so later adds or removals on either list do not
        /// affect the other; no re-sort is needed because the peer is already ordered.
        /// </summary>
        public SysSortedList(SysSortedList<K> peer)
        {
            _list = new List<K>(peer._list);
        }
        #endregion

        #region Initial Capacity
        /// <summary>
        /// A capacity below the current Count makes List throw ArgumentOutOfRangeException.
        /// </summary>
        public void SetInitialCapacity(int capacity)
        {
            _list.Capacity = capacity;
        }

        public int GetCapacity()
        {
            return _list.Capacity;
        }
        #endregion
        #region Manipulators

        /// <summary>
        /// Throws ArgumentException when an equal item is already present; AddIfNotExists reports
        /// that case as false instead.
        /// </summary>
        public void Add(K k)
        {
            if (!FindSpot(k, out int posToAdd))
            {
                throw new ArgumentException("Duplicate in SysCollections.SysSortedList");
            }
            DoAdd(k, posToAdd);
        }

        public bool AddIfNotExists(K k)
        {
            if (!FindSpot(k, out int posToAdd))
            {
                return false;
            }
            DoAdd(k, posToAdd);
            return true;
        }

        /// <summary>
        /// Null is checked here, after the search; with an empty list FindSpot makes no comparison,
        /// so this is where a null first item is refused.
        /// </summary>
        private void DoAdd(K k, int posToAdd)
        {
            if (k == null)
            {
                throw new ArgumentNullException(nameof(k));
            }

            _list.Insert(posToAdd, k);
        }

        /// <summary>
        /// K is bound only to non-generic IComparable, so this calls CompareTo(object) and
        /// value-type keys are boxed; only the sign of the result steers the searches.
        /// </summary>
        private int Compare(K k, K kmid)
        {
            return k.CompareTo(kmid);
        }

        /// <summary>
        /// Binary search that returns false on an exact match and otherwise true, with pos set to
        /// the insertion slot. pos starts at Count for a k above every item, and each step to the
        /// left records mid as the smallest larger item seen so far. Example with [10,20,30] and
        /// k=25: mid=1 gives lo=2, then mid=2 gives hi=1 and pos=2, so 25 goes between 20 and 30.
        /// </summary>
        public bool FindSpot(K k, out int pos)
        {
            int lo = 0;
            int hi = _list.Count - 1;
            pos = hi + 1;
            while (lo <= hi)
            {
                int mid = (lo + hi) / 2;
                K kmid = _list[mid];
                var cr = Compare(k, kmid);
                if (cr == 0)
                {
                    return false;
                }

                if (cr > 0)
                {
                    lo = mid + 1;
                }
                else
                {
                    hi = mid - 1;
                    pos = mid;
                }
            }
            return true;
        }

        /// <summary>
        /// Same halving search as FindSpot, but it reports the matching index, or -1 when no item
        /// compares equal.
        /// </summary>
        public int IndexOf(K k)
        {
            int lo = 0;
            int hi = _list.Count - 1;
            while (lo <= hi)
            {
                int mid = (lo + hi) / 2;
                K kmid = _list[mid];
                var cr = Compare(k, kmid);
                if (cr == 0)
                {
                    return mid;
                }

                if (cr > 0)
                {
                    lo = mid + 1;
                }
                else
                {
                    hi = mid - 1;
                }
            }
            return -1;
        }

        public bool Contains(K k)
        {
            return IndexOf(k) >= 0;
        }

        /// <summary>
        /// An absent item is ignored without error; removal shifts later items down, so the order
        /// holds without re-sorting.
        /// </summary>
        public void Remove(K k)
        {
            int pos = IndexOf(k);
            if (pos < 0)
            {
                return;
            }

            _list.RemoveAt(pos);
        }

        /// <summary>
        /// Removing by position cannot break the ascending order, so no search is needed; an
        /// out-of-range pos throws from List.
        /// </summary>
        public void RemoveAt(int pos)
        {
            _list.RemoveAt(pos);
        }

        public void Clear()
        {
            _list.Clear();
        }

        public K[] ToArray()
        {
            return _list.ToArray();
        }

        /// <summary>
        /// Zero-based position in sorted order, not a lookup by value.
        /// </summary>
        public K this[int n] => _list[n];

        public int Count => _list.Count;
        #endregion

        public IEnumerator<K> GetEnumerator()
        {
            return new SysSortedListEnumerator(_list);
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            return new SysSortedListEnumerator(_list);
        }

        /// <summary>
        /// Reads the owner's list by position with no change check, so inserts or removals during a
        /// loop shift which items are seen; reading Current before MoveNext or past the end throws
        /// from the List indexer.
        /// </summary>
        private sealed class SysSortedListEnumerator
            : IEnumerator<K>
        {

            private readonly List<K> _list;
            private int _pos = -1;

            public SysSortedListEnumerator(List<K> list)
            {
                _list = list;
            }

            public void Dispose()
            {
            }

            public bool MoveNext()
            {
                _pos++;
                return _pos < _list.Count;
            }

            public void Reset()
            {
                _pos = -1;
            }
            K IEnumerator<K>.Current => _list[_pos];

            public object Current => _list[_pos];
        }
    }

    /// <summary>
    /// Sorted map held as two parallel lists: index i of _keyList and _valueList forms one pair,
    /// and keys are strictly ascending. The data contract stores the two lists under the names Keys
    /// and Values, so the pairing by index is carried in the serialized form.
    /// </summary>
    [System.Runtime.Serialization.DataContractAttribute]
    public class SysSortedList<K, V> : IEnumerable<KeyValuePair<K, V>>
        where K : IComparable
    {
        [System.Runtime.Serialization.DataMemberAttribute(Name = "Keys")]
        private readonly List<K> _keyList;

        [System.Runtime.Serialization.DataMemberAttribute(Name = "Values")]
        private readonly List<V> _valueList;

        public SysSortedList()
        {
            _keyList = new List<K>();
            _valueList = new List<V>();
        }

        public SysSortedList(int capacity)
        {
            _keyList = new List<K>(capacity);
            _valueList = new List<V>(capacity);
        }

        /// <summary>
        /// Sorts the pairs by key with LINQ's stable OrderBy using the default comparer for K, then
        /// appends them directly without FindSpot; both lists are presized to the input count.
        /// </summary>
        public SysSortedList(List<Tuple<K, V>> initialList)
        {
            _keyList = new List<K>(initialList.Count);
            _valueList = new List<V>(initialList.Count);
            foreach (var kv in initialList.OrderBy(item => item.Item1))
            {
                _keyList.Add(kv.Item1);
                _valueList.Add(kv.Item2);
            }
        }

        #region Capacity extensions

        /// <summary>
        /// Returns the shared capacity, or -1 when the two lists' capacities differ.
        /// </summary>
        public int GetCapacity()
        {
            return _keyList.Capacity == _valueList.Capacity ? _keyList.Capacity : -1;
        }
        #endregion


        /// <summary>
        /// Copies both of the peer's lists, keeping the pairing by index.
        /// </summary>
        public SysSortedList(SysSortedList<K, V> peer)
        {
            _keyList = new List<K>(peer._keyList);
            _valueList = new List<V>(peer._valueList);
        }

        /// <summary>
        /// Sets both lists to match; a capacity below Count throws from the key list's setter
        /// before the value list is touched.
        /// </summary>
        public void SetInitialCapacity(int capacity)
        {
            _keyList.Capacity = capacity;
            _valueList.Capacity = capacity;
        }

        public void Add(KeyValuePair<K, V> pair)
        {
            Add(pair.Key, pair.Value);
        }

        /// <summary>
        /// Throws ArgumentException on an existing key; the indexer setter and AddToEnd send new
        /// keys through here.
        /// </summary>
        public void Add(K k, V v)
        {
            if (!FindSpot(k, out var posToAdd))
            {
                throw new ArgumentException("Duplicate in SysSortedList");
            }
            DoAdd(k, v, posToAdd);
        }

        public bool AddIfNotExists(K k, V v)
        {
            if (!FindSpot(k, out var posToAdd))
            {
                return false;
            }
            DoAdd(k, v, posToAdd);
            return true;
        }
        
        /// <summary>
        /// Since we know the value to add must be GTE the largest value currently in the collection, there's no need to search for the best add position, just add to the end of the collection
        /// </summary>
        /// <param name="k"></param>
        /// <param name="v"></param>
        public void AddToEnd(K k, V v)
        {
            // Only a key strictly above the last key may be appended. Example with keys [10,20]:
            // 30 goes straight to index 2, 15 falls back to Add and lands at index 1, and 20 makes
            // Add throw as a duplicate.
            if (Count > 0 && Compare(k, _keyList[Count - 1]) <= 0)
            {
                //Not actually adding to the end, so run the O(log(N)) find spot method instead
                Add(k, v);
                return;
            }

            // Count is the slot after the last key, so appending there keeps the ascending order;
            // DoAdd still refuses a null key.
            DoAdd(k, v, Count);
        }

        /// <summary>
        /// Inserting into both lists at the same slot keeps each key paired with its value; a null
        /// key is refused before either list changes.
        /// </summary>
        private void DoAdd(K k, V v, int posToAdd)
        {
            if (k == null)
            {
                throw new ArgumentNullException(nameof(k));
            }

            _keyList.Insert(posToAdd, k);
            _valueList.Insert(posToAdd, v);
        }

        private int Compare(K k, K kmid)
        {
            return k.CompareTo(kmid);
        }

        /// <summary>
        /// Will never hit the existing-keyed item, always finds the slot it should be at
        /// </summary>
        /// <param name="k">Key to find the new position for</param>
        /// <param name="pos">The out position</param>
        /// <returns>t/f on whether the key is already found in this collection (returns false on find)</returns>
        private bool FindSpot(K k, out int pos)
        {
            var lo = 0;
            var hi = _keyList.Count - 1;
            pos = hi + 1; //Optimization for ordered inputs that are greater than all currently existing keys
            while (lo <= hi)
            {
                // Example with keys [10,20,30] and k=35: every step moves lo up, so pos keeps its
                // start value 3 and the pair is appended.
                var mid = (lo + hi) / 2;
                var kmid = _keyList[mid];
                var cr = Compare(k, kmid);
                if (cr == 0)
                {
                    return false;
                }

                if (cr > 0)
                {
                    lo = mid + 1;
                }
                else
                {
                    hi = mid - 1;
                    pos = mid;
                }
            }
            return true;
        }

        public int IndexOfKey(K k)
        {
            var lo = 0;
            var hi = _keyList.Count - 1;
            while (lo <= hi)
            {
                var mid = (lo + hi) / 2;
                var kmid = _keyList[mid];
                var cr = Compare(k, kmid);
                if (cr == 0)
                {
                    return mid;
                }

                if (cr > 0)
                {
                    lo = mid + 1;
                }
                else
                {
                    hi = mid - 1;
                }
            }
            //If value is not found *exactly*, return its absence
            return -1;
        }

        /// <summary>
        /// Linear scan using the default equality for V, since values are not sorted; returns the
        /// first matching index or -1.
        /// </summary>
        public int IndexOfValue(V v)
        {
            return _valueList.IndexOf(v);
        }

        /// <summary>
        /// Given the key, we find the closest lower match to hand back
        /// </summary>
        /// <param name="k"></param>
        /// <returns></returns>
        public int FindEqualOrClosestPrior(K k)
        {
            var lo = 0;
            var mid = -1;
            var hi = _keyList.Count - 1;

            if (_keyList.Count == 0)
            {
                return mid;
            }
            while (lo <= hi)
            {
                mid = (lo + hi) / 2;
                K kmid = _keyList[mid];
                int cr = Compare(k, kmid);
                if (cr == 0)
                {
                    return mid;
                }

                if (cr > 0)
                {
                    lo = mid + 1;
                }
                else
                {
                    hi = mid - 1;
                }
            }
            // With no exact match, the loop ends with hi just below where k would go, so hi
            // indexes the largest key below k, or is -1 when k is below all keys. Example with
            // [10,20,30]: k=25 ends with hi=1 (20), k=5 with hi=-1, and k=40 with hi=2 (30). An
            // empty list returns -1 before the loop.
            return hi;
        }

        public bool ContainsKey(K k)
        {
            return IndexOfKey(k) >= 0;
        }

        public bool ContainsValue(V v)
        {
            return IndexOfValue(v) >= 0;
        }

        /// <summary>
        /// Positional read of one pair; an out-of-range index throws from List, unlike GetByIndex,
        /// which returns false.
        /// </summary>
        public KeyValuePair<K, V> ItemAt(int index)
        {
            return new KeyValuePair<K, V>(_keyList[index], _valueList[index]);
        }
        public void Remove(K k)
        {
            var pos = IndexOfKey(k);
            if (pos < 0)
            {
                return;
            }

            _keyList.RemoveAt(pos);
            _valueList.RemoveAt(pos);
        }

        /// <summary>
        /// Removes from both lists at the same position so the remaining pairs stay aligned.
        /// </summary>
        public void RemoveAt(int pos)
        {
            _keyList.RemoveAt(pos);
            _valueList.RemoveAt(pos);
        }

        public void Clear()
        {
            _keyList.Clear();
            _valueList.Clear();
        }

        /// <summary>
        /// The getter throws KeyNotFoundException for a missing key. The setter overwrites the
        /// value in place when the key exists and otherwise adds a new pair at its sorted position,
        /// so a missing key is inserted rather than rejected.
        /// </summary>
        public V this[K k]
        {
            get
            {
                var ix = IndexOfKey(k);
                if (ix >= 0)
                {
                    return _valueList[ix];
                }
                throw new KeyNotFoundException("Key not found in SysSortedList");
            }
            set
            {
                var ix = IndexOfKey(k);
                if (ix >= 0)
                {
                    _valueList[ix] = value;
                }
                else
                {
                    Add(k, value);
                }
            }
        }

        public int Count => _keyList.Count;

        /// <summary>
        /// Builds a new ReadOnlyList around the key list on each access.
        /// </summary>
        public ReadOnlyList<K> Keys
        {
            get
            {
                return new ReadOnlyList<K>(_keyList);
            }
        }

        /// <summary>
        /// Hands out the stored value list itself, not a copy, so assigning through it changes the
        /// values paired with the keys at those indexes.
        /// </summary>
        public IList<V> Values
        {
            get
            {
                return _valueList;
            }
        }

        public bool TryGetValue(K k, out V v)
        {
            var ix = IndexOfKey(k);
            if (ix >= 0)
            {
                v = _valueList[ix];
                return true;
            }
            v = default;
            return false;
        }

        /// <summary>
        /// Bounds-checked read of the value only: an index outside 0..Count-1 yields false and
        /// default instead of throwing, and with an empty list every index fails.
        /// </summary>
        public bool GetByIndex(int index, out V v)
        {
            if (index < 0 || index > Count - 1)
            {
                v = default;
                return false;
            }
            v = _valueList[index];
            return true;
        }

        public IEnumerator<KeyValuePair<K, V>> GetEnumerator()
        {
            return new SysSortedListEnumerator(_keyList, _valueList);
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            return new SysSortedListEnumerator(_keyList, _valueList);
        }

        /// <summary>
        /// Builds each KeyValuePair on demand from the same position in both live lists; it has no
        /// change check, and reading Current outside 0..Count-1 throws from the List indexer.
        /// </summary>
        private sealed class SysSortedListEnumerator
            : IEnumerator<KeyValuePair<K, V>>
        {

            private readonly List<K> _keyList;
            private readonly List<V> _valueList;
            private int _pos = -1;

            public SysSortedListEnumerator(List<K> keyList, List<V> valueList)
            {
                _keyList = keyList;
                _valueList = valueList;
            }

            public void Dispose()
            {
            }

            public bool MoveNext()
            {
                _pos++;
                return _pos < _keyList.Count;
            }

            public void Reset()
            {
                _pos = -1;
            }
            KeyValuePair<K, V> IEnumerator<KeyValuePair<K, V>>.Current => new KeyValuePair<K, V>(_keyList[_pos], _valueList[_pos]);

            public object Current => new KeyValuePair<K, V>(_keyList[_pos], _valueList[_pos]);
        }

    }
}
