/*
 * Keeps keys in a List ordered by ascending CompareTo with no duplicates. AddIfNotExists asks
 * FindSpot's binary search for the insertion index and inserts there, which preserves the order.
 * The indexer and the enumerator then read that list in sorted order.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using Core.Sys.NoRes;

namespace Core.Sys {
    /// <summary> A sorted list that allows for binary search of key and sequential iterating </summary>
    public class SysTree<K> : IEnumerable<K> where K : IComparable {
        /// <summary>
        /// The list stays in strictly ascending order, which FindSpot's binary search relies on; in
        /// this class only DoAdd changes it.
        /// </summary>
        [NotNull] readonly List<K> _list;

        public SysTree() {
            _list = new List<K>();
        }
        /// <summary> Returns false if name exists. Otherwise, creates new entry
        /// and returns true.  Time O(log N) </summary>
        public bool AddIfNotExists(K k) {
            int pos;
            // When isNew is false, an equal key is already present and pos is not used.
            bool isNew = FindSpot(k, out pos);
            if (!isNew) {
                return false;
            }
            DoAdd(k, pos);
            return true;
        }
        /// <summary> Time O(N) </summary>
        void DoAdd(K k, int posToAdd) {
            // Null keys are rejected here, before the list is changed.
            if (k == null) {
                throw new ArgumentNullException("k");
            }
            _list.Insert(posToAdd, k);
        }

        /// <summary>Returns false when name is found. Otherwise, fills in spot and returns True.  Time O(log(N))</summary>
        public bool FindSpot(K k, out int pos) {
            int minSpot = 0;
            int maxSpot = _list.Count - 1;
            // The default answer is to append after the last element, which is used when k is
            // larger than every stored key.
            pos = maxSpot + 1;
            while (minSpot <= maxSpot) {
                int spot = (minSpot + maxSpot) / 2;
                K k2 = _list[spot];
                int compRes = k.CompareTo(k2);
                if (compRes == 0) {
                    return false;
                } else if (compRes > 0) {
                    minSpot = spot + 1;
                } else {
                    maxSpot = spot - 1;
                    // Each time k falls to the left of spot, spot becomes the best insertion index
                    // found so far. For example, [2,5,8] with k=6 compares against 5 and then 8,
                    // and ends with pos 2, between 5 and 8.
                    pos = spot;
                }
            }
            return true;
        }
        public K this[int n] {
            get { 
                return _list[n];
            }
        }

        public int Count {
            get { return _list.Count; }
        }
        #region IEnumerable<K> Members

        public IEnumerator<K> GetEnumerator() {
            // The enumerator reads the same list the tree holds, by index, in sorted order.
            return new SysSortedListEnum(_list);
        }

        #endregion
        #region IEnumerable Members

        IEnumerator IEnumerable.GetEnumerator() {
            return new SysSortedListEnum(_list);
        }
        #endregion
        sealed class SysSortedListEnum : IEnumerator<K> {
            readonly List<K> _list;
            /// <summary>
            /// Starts before the first element, so MoveNext must run before Current is read.
            /// </summary>
            int _pos = -1;
            public SysSortedListEnum(List<K> list) {
                _list = list;
            }
            public void Dispose() { }

            public bool MoveNext() {
                _pos++;
                return _pos < _list.Count;
            }

            public void Reset() {
                _pos = -1;
            }

            K IEnumerator<K>.Current {
                get {
                    return _list[_pos];
                }
            }

            public object Current {
                get {
                    return _list[_pos];
                }
            }
        }
    }
}
