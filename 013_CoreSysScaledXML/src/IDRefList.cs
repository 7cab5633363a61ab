/*
 * A list of integer IDs exposed as an ICollection<int>. Add and AddRange skip values already
 * present, and so do the constructors that go through AddRange. Reset, the IDRefList copy
 * constructor and the string constructor take values as given. The list converts to a string
 * through ArrayConversions.IntArrayToString and back through the string constructor. Compare
 * treats two lists as equal when they hold the same values the same number of times, in any order.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using Jalterel.Core.Calculations;
using Core.Sys.NoRes;
using Core.Sys.PCL;
using KeyTuple = System.Tuple<string, uint>;

namespace Core.Sys.ScaledXML
{
    public class IDRefList : ICollection<int>
    {
        List<int> _intList;
        private const int DefaultSize = 4;

        public IDRefList()
        {
            _intList = new List<int>(DefaultSize);
        }

        /// <summary>
        /// Goes through AddRange, so repeated values are dropped and each value keeps its first
        /// position, e.g. [3,3,5] becomes [3,5].
        /// </summary>
        public IDRefList(IEnumerable<int> peer)
        {
            _intList = new List<int>();
            AddRange(peer);
        }

        public IDRefList([CanBeNull] IDRefList peer)
        {
            if (peer != null && peer._intList != null)
            {
                _intList = new List<int>(peer._intList);
            }
            else
            {
                _intList = new List<int>(DefaultSize);
            }
        }

        internal IDRefList(string data)
        {
            // If the string cannot be converted and the result is null, the list starts empty.
            var tmp = ArrayConversions.StringToIntArray(data);
            _intList = (tmp != null) ? new List<int>(tmp) : new List<int>(DefaultSize);
        }

        public int Count { get { return _intList.Count; } }
        public bool IsReadOnly { get { return false; } }

        /// <summary>
        /// Order-insensitive check: every value occurs as often in the peer as in this list.
        /// With duplicates, [1,1] and [1,2] differ but [1,2] and [2,1] match.
        /// </summary>
        public bool Compare([NotNull] IDRefList peer)
        {
            var list1 = _intList;
            var list2 = peer._intList;
            if (list1.Count != list2.Count)
            {
                return false;
            }
            foreach (var val in list1)
            {
                // Lengths already match, so equal counts for every value of this list mean both
                // lists hold the same values. The check costs one count per element, quadratic in
                // length.
                if (list1.Count(x => x == val) != list2.Count(x => x == val))
                {
                    return false;
                }
            }
            return true;
        }

        public void Sort(IComparer<int> comparer)
        {
            if (_intList != null)
            {
                _intList.Sort(comparer);
            }
        }

        public override string ToString()
        {
            // A null conversion result becomes an empty string.
            return ArrayConversions.IntArrayToString(_intList.ToArray()) ?? string.Empty;
        }

        public IEnumerator GetEnumerator()
        {
            return _intList.GetEnumerator();
        }

        IEnumerator<int> IEnumerable<int>.GetEnumerator()
        {
            return _intList.GetEnumerator();
        }

        public bool Contains(int item)
        {
            return _intList.Contains(item);
        }

        public void CopyTo(int[] array, int arrayIndex)
        {
            _intList.CopyTo(array, arrayIndex);
        }

        public void Add(int item)
        {
            // Linear search per add keeps values unique.
            if (!_intList.Contains(item))
            {
                _intList.Add(item);
            }
        }

        public void AddRange([NotNull] IEnumerable<int> items)
        {
            // A null sequence is ignored rather than rejected.
            if (items != null)
            {
                foreach (var item in items)
                {
                    Add(item);
                }
            }
        }

        public void Clear()
        {
            _intList.Clear();
        }

        public bool Remove(int item)
        {
            return _intList.Remove(item);
        }

        public void Reset(IEnumerable<int> items)
        {
            _intList.Clear();
            if (items != null)
            {
                // Unlike AddRange, duplicates in items are kept.
                _intList.AddRange(items);
            }
        }

        public int GetHighest()
        {
            // The appended -1 keeps Max from throwing on an empty list, so an empty list returns
            // -1. It also means [2,7] gives 7 but [-5] gives -1.
            var max = _intList.Concat(new[] { -1 }).Max();
            return max;
        }

        [NotNull]
        public static IDRefList InFirstNotInSecond([CanBeNull]IDRefList idRefList1, [CanBeNull]IDRefList idRefList2)
        {
            var newIdRefList = new IDRefList();
            if (idRefList1 != null)
            {
                foreach (int id in idRefList1)
                {
                    // A null second list leaves nothing to exclude, so the result is every value
                    // of the first list, in its order.
                    if (idRefList2 == null || !idRefList2.Contains(id))
                    {
                        newIdRefList.Add(id);
                    }
                }
            }
            return newIdRefList;
        }

        public int this[int n]
        {
            // Read-only indexer; an out-of-range n throws from the underlying List.
            get { return _intList[n]; }
        }
    }
}
