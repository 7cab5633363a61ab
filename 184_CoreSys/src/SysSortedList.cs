using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.Serialization;

namespace Core.Sys
{
    ///<summary>
    /// Implements an ordered list of key/value pairs
    ///</summary>
    [DataContract]
    public class SysSortedList<K, V> : IEnumerable<KeyValuePair<K, V>> where K : System.IComparable
    {
        // These two lists must be kept in sync. For maximum performance, they are not exposed. This is very important
        [NotNull]
        [DataMember(Name = "Keys")]
        private readonly List<K> _keyList;          // Keys must be sorted, since this is the whole point of having a SysSortedList
        /// <summary>
        /// The value at index i belongs to the key at index i. Every insert and remove must change
        /// both lists at the same position.
        /// </summary>
        [NotNull]
        [DataMember(Name = "Values")]
        private readonly List<V> _valueList;

        ///<summary>
        /// Initializes a new instance of the SysSortedList class.
        ///</summary>
        public SysSortedList()
        {
            _keyList = new List<K>();
            _valueList = new List<V>();
        }

        /// <summary>
        /// Initializes a new instance of the SysSortedList class 
        /// with the given initial capacity.
        /// </summary>
        public SysSortedList(int capacity)
        {
            _keyList = new List<K>(capacity);
            _valueList = new List<V>(capacity);
        }

        /// <summary>
        /// Data contract serialization for NetMap does not preserve capacity, but it does preserve that the two capacities are equal
        /// </summary>
        public int GetCapacity()
        {
            // Returns -1 when the two capacities do not match.
            return _keyList.Capacity == _valueList.Capacity ? _keyList.Capacity : -1;
        }


        ///<summary>
        /// Initializes a new instance of the SysSortedList class.
        ///</summary>
        ///<param name="initialList">initialList</param>
        ///Note - underlying lists start out right-sized
        public SysSortedList(List<Tuple<K, V>> initialList)
        {
            _keyList = new List<K>(initialList.Count);
            _valueList = new List<V>(initialList.Count);
            // OrderBy is a stable sort, and this path does not check for duplicates. Duplicate
            // keys in initialList stay next to each other and break the unique-key rule that Add
            // enforces.
            IEnumerable<Tuple<K, V>> sorted = initialList.OrderBy(item => item.Item1);
            foreach (Tuple<K, V> tup in sorted)
            {
                _keyList.Add(tup.Item1);
                _valueList.Add(tup.Item2);
            }
        }


        ///<summary>
        /// Initializes a new instance of the SysSortedList class.
        ///</summary>
        public SysSortedList([NotNull] SysSortedList<K, V> peer)
        {
            // Note that this is a deep copy, but not a clone. References are not copied just because the
            // enclosing list is copied. If you need a clone, there is probably a Clone method in the enclosed
            // types - K and V.
            _keyList = new List<K>(peer._keyList);
            // Shallow copy: the new lists hold the same key and value references as the peer.
            _valueList = new List<V>(peer._valueList);
        }

        ///<summary>
        /// Set initial capacity
        ///</summary>
        ///<param name="capacity">Number of items the list is expected to contain</param>
        public void SetInitialCapacity(int capacity)
        {
            // Setting a capacity lower than the current Count throws ArgumentOutOfRangeException.
            _keyList.Capacity = capacity;
            _valueList.Capacity = capacity;
        }

        ///<summary>
        /// Adds an element to the collection
        ///</summary>
        ///<param name="pair">The pair to add</param>
        /// <exception cref="System.ArgumentException">Duplicate key</exception>
        public void Add(KeyValuePair<K, V> pair)
        {
            Add(pair.Key, pair.Value);
        }

        ///<summary>
        /// Adds an element to the collection
        ///</summary>
        ///<param name="k">The element to add.</param>
        ///<param name="v">v</param>
        /// <exception cref="System.ArgumentException">Duplicate key</exception>
        public void Add(K k, V v)
        {
            int posToAdd;
            if (!FindSpot(k, out posToAdd))
            {
                // FindSpot returns false when the key already exists.
                throw new System.ArgumentException("Duplicate in SysSortedList");
            }
            DoAdd(k, v, posToAdd);
        }

        public bool AddIfNotExists(K k, V v)
        {
            int posToAdd;
            if (!FindSpot(k, out posToAdd))
            {
                // Already there
                return false;
            }
            DoAdd(k, v, posToAdd);
            return true;
        }

        ///<summary>
        /// Add item to the end of the list.  If the key does not come after the last key, then the normal
        /// (slow) add is used
        ///</summary>
        ///<param name="k">k</param>
        ///<param name="v">v</param>
        public void AddToEnd(K k, V v)
        {
            // Takes the fast path only when k is strictly greater than the last key. Anything
            // else, including an equal key, goes through Add, which throws on a duplicate.
            if (Count > 0 && k.CompareTo(_keyList[Count - 1]) <= 0)
            {
                // Wrong order, use normal function
                Add(k, v);
                return;
            }
            // Go ahead and put it in the end
            DoAdd(k, v, Count);
        }

        private void DoAdd(K k, V v, int posToAdd)
        {
            // A null key is rejected here, but FindSpot has already called k.CompareTo before this
            // point. A null reference key therefore fails earlier with NullReferenceException.
            if (k == null)
            {
                throw new System.ArgumentNullException("k");
            }
            _keyList.Insert(posToAdd, k);
            _valueList.Insert(posToAdd, v);
        }

        /// <summary>
        /// Returns false if the key is present. Otherwise returns true and sets pos to the
        /// insertion index that keeps the list sorted, which is the smallest index whose key is
        /// greater than k, or Count.
        /// </summary>
        private bool FindSpot(K k, out int pos)
        {
            // Do a binary search to find where this key should/does exist in our list
            int lowerPos = 0;
            int higherPos = _keyList.Count - 1;
            pos = _keyList.Count; // initialize to the end of the list
            while (lowerPos <= higherPos)
            {
                int testPos = (lowerPos + higherPos) / 2;
                K testK = _keyList[testPos];
                int compareVal = k.CompareTo(testK);
                if (compareVal == 0)
                {
                    // Found it
                    return false;
                }
                if (compareVal > 0)
                {
                    // The key we are looking for is higher than the key at integerPos, so no point checking any items below that
                    lowerPos = testPos + 1;
                    continue;
                }
                higherPos = testPos - 1;
                // The key here is greater than k, so this is the best insertion point so far.
                // Later iterations only move pos further left.
                pos = testPos;
            }
            return true;
        }

        public int IndexOfKey(K k)
        {
            // Do a binary search to find where this key should/does exist in our list
            int lowerPos = 0;
            int higherPos = _keyList.Count - 1;
            while (lowerPos <= higherPos)
            {
                int testPos = (lowerPos + higherPos) / 2;
                K testK = _keyList[testPos];
                int compareVal = k.CompareTo(testK);
                if (compareVal == 0)
                {
                    // Found an exact match, return index
                    return testPos;
                }
                if (compareVal > 0)
                {
                    // The key we are looking for is higher than the key at integerPos, so no point checking any items below that
                    lowerPos = testPos + 1;
                    continue;
                }
                higherPos = testPos - 1;
            }
            return -1;
        }

        public int IndexOfValue(V v)
        {
            // Linear search using the default equality of V.
            return _valueList.IndexOf(v);   // This is a brute force slow way to do this
        }

        /// <summary>
        /// Use a binary search to find this key or the closest key that is prior to k
        /// </summary>
        /// <returns>index of item, or -1 if all keys are above k, which can only happen if there are no keys in list</returns>
        public int FindEqualOrClosestPrior(K k)
        {
            // If every key is greater than k, the result can be -1 from the loop (higherPos drops
            // below 0) as well as from an empty list. This is contrary to the summary above.
            int integerPos = -1; //initial position meant as an error if this function is erroneously called when _keyList is empty                       
            if (_keyList.Count == 0)
            {
                return integerPos;
            }
            int lowerPos = 0;
            int higherPos = _keyList.Count - 1;
            while (lowerPos <= higherPos)
            {
                integerPos = (lowerPos + higherPos) / 2;
                K keyAtPos = _keyList[integerPos];
                int cmp = k.CompareTo(keyAtPos);
                if (cmp == 0)
                {
                    //found it
                    return integerPos;
                }
                if (cmp > 0)
                {
                    // The key we are looking for is higher than the key at pos, so no point checking any items below that
                    lowerPos = integerPos + 1;
                }
                else
                {
                    higherPos = integerPos - 1;
                }
            }
            // We didn't find an exact match, so higherPos is the closest prior item (or -1 if none)
            return higherPos;
        }

        public bool ContainsKey(K k)
        {
            return IndexOfKey(k) >= 0;
        }

        public bool ContainsValue(V v)
        {
            return IndexOfValue(v) >= 0;
        }

        public KeyValuePair<K, V> ItemAt(int index)
        {
            return new KeyValuePair<K, V>(_keyList[index], _valueList[index]);
        }

        public void Remove(K k)
        {
            int pos = IndexOfKey(k);
            if (pos < 0)
            {
                return;
            }
            _keyList.RemoveAt(pos);
            _valueList.RemoveAt(pos);
        }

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

        public V this[K k]
        {
            get
            {
                int pos = IndexOfKey(k);
                if (pos >= 0)
                {
                    return _valueList[pos];
                }
                throw new KeyNotFoundException("Key not found in SysSortedList");
            }
            set
            {
                int pos = IndexOfKey(k);
                if (pos >= 0)
                {
                    _valueList[pos] = value;
                    return;
                }
                // Setting a missing key inserts it in sorted order rather than throwing.
                Add(k, value);
            }
        }

        public int Count
        {
            get { return _keyList.Count; }
        }

        [NotNull]
        public ReadOnlyList<K> Keys
        {
            // Wraps the live key list, so it reflects later changes to this list.
            get { return new ReadOnlyList<K>(_keyList); }
        }

        [NotNull]
        public IList<V> Values
        {
            // Exposes the live value list. Writing through it changes values in place. Adding or
            // removing through it breaks the pairing with the keys.
            get { return _valueList; }
        }

        /// <summary>
        /// Reads the live lists with no version check, so changing the list during enumeration does
        /// not throw and can skip or repeat items.
        /// </summary>
        private sealed class SysSortedListEnum : IEnumerator<KeyValuePair<K, V>>
        {
            private int _pos = -1;
            private readonly List<K> _keyList;
            private readonly List<V> _valueList;

            public SysSortedListEnum(List<K> keyList, List<V> valueList)
            {
                _keyList = keyList;
                _valueList = valueList;
            }

            #region IEnumerator Members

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

            KeyValuePair<K, V> IEnumerator<KeyValuePair<K, V>>.Current
            {
                get { return new KeyValuePair<K, V>(_keyList[_pos], _valueList[_pos]); }
            }

            public object Current
            {
                get { return new KeyValuePair<K, V>(_keyList[_pos], _valueList[_pos]); }
            }

            #endregion
        }

        /// <returns>out v</returns>
        public bool TryGetValue(K k, out V v)
        {
            int pos = IndexOfKey(k);
            if (pos >= 0)
            {
                v = _valueList[pos];
                return true;
            }
            v = default(V);
            return false;
        }

        public bool GetByIndex(int index, out V v)
        {
            // Out-of-range indexes return false instead of throwing.
            if (index < 0 || index >= Count)
            {
                v = default(V);
                return false;
            }
            v = _valueList[index];
            return true;
        }

        public IEnumerator<KeyValuePair<K, V>> GetEnumerator()
        {
            return new SysSortedListEnum(_keyList, _valueList);
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            return new SysSortedListEnum(_keyList, _valueList);
        }
    }

    /// <summary>
    /// A sorted set of unique keys. It has the same binary-search rules as the key/value version.
    /// </summary>
    public class SysSortedList<K> : IEnumerable<K> where K : System.IComparable
    {
        // For maximum performance, the list is not exposed. This is very important
        [NotNull]
        private readonly List<K> _list;  // List must be sorted, since this is the whole point of having a SysSortedList

        public SysSortedList()
        {
            _list = new List<K>();
        }


        /// <summary>
        /// Initializes a new instance of the SysSortedList class with the given initial capacity.
        /// </summary>
        public SysSortedList(int capacity)
        {
            // Capacity is set after construction, so a negative value throws from the setter.
            _list = new List<K>() { Capacity = capacity };
        }

        public SysSortedList([NotNull] SysSortedList<K> peer)
        {
            _list = new List<K>(peer._list);
        }

        // These methods allow us to optimize performance for known size lists
        // Capacity is the number of elements that the List can store before resizing is needed, while Count is the number of elements that are actually in the List.
        // Setting Capacity is like a perf hint to the list. It makes it use more memory, but run faster.
        public void SetInitialCapacity(int capacity)
        {
            _list.Capacity = capacity;
        }

        public int GetCapacity()
        {
            return _list.Capacity;
        }

        public void Add(K k)
        {
            int posToAdd;
            if (!FindSpot(k, out posToAdd))
            {
                throw new System.ArgumentException("Duplicate in SysCollections.SysSortedList");
            }
            DoAdd(k, posToAdd);
        }

        public bool AddIfNotExists(K k)
        {
            int posToAdd;
            if (!FindSpot(k, out posToAdd))
            {
                // Already there
                return false;
            }
            DoAdd(k, posToAdd);
            return true;
        }

        private void DoAdd(K k, int posToAdd)
        {
            if (k == null)
            {
                throw new System.ArgumentNullException("k");
            }
            _list.Insert(posToAdd, k);
        }

        /// <summary>
        /// Public here, unlike in the key/value version. It returns false when k is already
        /// present, with pos set to k's index.
        /// </summary>
        public bool FindSpot(K k, out int pos)
        {
            // Do a binary search to find where this key should/does exist in our list
            int lowerPos = 0;
            int higherPos = _list.Count - 1;
            pos = _list.Count;      // initialize to the end of the list
            while (lowerPos <= higherPos)
            {
                int testPos = (lowerPos + higherPos) / 2;
                K testK = _list[testPos];
                int compareVal = k.CompareTo(testK);
                if (compareVal == 0)
                {
                    // Found it
                    pos = testPos;
                    return false;
                }
                if (compareVal > 0)
                {
                    // The key we are looking for is higher than the key at integerPos, so no point checking any items below that
                    lowerPos = testPos + 1;
                    continue;
                }
                higherPos = testPos - 1;
                pos = testPos;
            }
            return true;
        }

        public int IndexOf(K k)
        {
            // Do a binary search to find where this key should/does exist in our list
            int lowerPos = 0;
            int higherPos = _list.Count - 1;
            while (lowerPos <= higherPos)
            {
                int testPos = (lowerPos + higherPos) / 2;
                K testK = _list[testPos];
                int compareVal = k.CompareTo(testK);
                if (compareVal == 0)
                {
                    // Found a match
                    return testPos;
                }
                if (compareVal > 0)
                {
                    // The key we are looking for is higher than the key at integerPos, so no point checking any items below that
                    lowerPos = testPos + 1;
                    continue;
                }
                higherPos = testPos - 1;
            }
            return -1;
        }

        public bool Contains(K k)
        {
            return IndexOf(k) >= 0;
        }

        public void Remove(K k)
        {
            int pos = IndexOf(k);
            if (pos < 0)
            {
                return;
            }
            _list.RemoveAt(pos);
        }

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

        public K this[int n]
        {
            // Indexes by position, not by key.
            get { return _list[n]; }
        }

        public int Count
        {
            get { return _list.Count; }
        }

        public IEnumerator<K> GetEnumerator()
        {
            return new SysSortedListEnum(_list);
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            return new SysSortedListEnum(_list);
        }

        private sealed class SysSortedListEnum : IEnumerator<K>
        {
            private int _pos = -1;
            private readonly List<K> _list;

            public SysSortedListEnum(List<K> list)
            {
                _list = list;
            }

            #region IEnumerator Members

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

            K IEnumerator<K>.Current
            {
                get { return _list[_pos]; }
            }

            public object Current
            {
                get { return _list[_pos]; }
            }

            #endregion
        }
    }
}
