/*
 * Holds a list of integer ids behind ICollection<int>. Add and AddRange skip values already
 * present. Reset, the copy constructor and the string constructor load values without that check.
 * Compare ignores order, InFirstNotInSecond builds a difference, and ToString and the internal
 * string constructor go through SysConvert.
 */
using System;
using System.Linq;
using System.Collections.Generic;

namespace Core.Sys
{
    public class IDRefList : ICollection<int>
    {
        private List<int> _intList;
        private const int DefaultSize = 4;

        public IDRefList()
        {
            _intList = new List<int>(DefaultSize);
        }

        /// <summary>
        /// Copies the peer's values into a new list, so later changes to either list do not affect
        /// the other; a null peer gives an empty list.
        /// </summary>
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
        
        /// <summary>
        /// A null result from StringToIntArray leaves an empty list.
        /// </summary>
        internal IDRefList(string data)
        {
            int[] intArray = SysConvert.StringToIntArray(data);
            _intList = (intArray != null)
                           ? new List<int>(intArray)
                           : new List<int>(DefaultSize);
        }


        /// <summary>
        /// Exposes the live backing list; adding through it skips the duplicate check in Add.
        /// </summary>
        [NotNull]
        public List<int> IntList { get { return _intList; } }

        public int Count
        {
            get { return IntList.Count; }
        }

        public bool IsReadOnly { get { return false; } }


        /// <summary>
        /// Ignores order, e.g. [1,2] equals [2,1]. Every id must occur as often in the peer as in
        /// this list, so [1,1] and [1,2] differ.
        /// </summary>
        public bool Compare ([NotNull] IDRefList peer)
        {
            List<int> a = IntList;
            List<int> b = peer.IntList;
            if (a.Count != b.Count)
            {
                return false;                
            }
            // Counting each value in both lists costs O(n²). Because the totals already match,
            // equal counts for every value of a also mean b holds nothing extra.
            foreach (var idValue in a)
            {
                if (a.Count(x => x == idValue) != b.Count(x => x == idValue))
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


        /// <summary>
        /// A null result from IntArrayToString becomes an empty string.
        /// </summary>
        public override string ToString()
        {
            return SysConvert.IntArrayToString(IntList.ToArray()) ?? string.Empty;
        } // ToString

        public System.Collections.IEnumerator GetEnumerator ()
        {
            return IntList.GetEnumerator();
        }

        IEnumerator<int> IEnumerable<int>.GetEnumerator ()
        {
            return IntList.GetEnumerator();
        }
        
        public bool Contains(int item)
        {
            return IntList.Contains(item);
        }

       
        public void CopyTo(int[] array, int arrayIndex)
        {
             IntList.CopyTo(array, arrayIndex);
        }

        
        /// <summary>
        /// Linear Contains check: adding 5 twice leaves one 5.
        /// </summary>
        public void Add(int item)
        {
            if (!IntList.Contains(item))
            {
                IntList.Add(item);
            }
        }
        

        public void AddRange([NotNull] IEnumerable<int> items)
        {
            foreach (var item in items)
                Add(item);
        }
        
        
        public void Clear()
        {
            IntList.Clear();
        }

        
        public bool Remove(int item)
        {
            return IntList.Remove(item);
        }

        
        /// <summary>
        /// Replaces the contents as given, including duplicates; null items leaves the list empty.
        /// </summary>
        public void Reset(IEnumerable<int> items)
        {
            IntList.Clear();
            if (items != null)
            {
                IntList.AddRange(items);
            }
        }

       
        /// <summary>
        /// Appending -1 keeps Max from throwing on an empty list. Example: [3, 7] gives 7, [] gives
        /// -1, and [-5] also gives -1.
        /// </summary>
        public int GetHighest()
        {
            return IntList.Concat(new[] { -1 }).Max();
        }


        /// <summary>
        /// Example: [1, 2, 3] and [2] give [1, 3]. A null second list copies the first through Add,
        /// so duplicates are dropped, and a null first list gives an empty result.
        /// </summary>
        [NotNull]
        public static IDRefList InFirstNotInSecond([CanBeNull] IDRefList idRefList1,
                                                   [CanBeNull] IDRefList idRefList2)
        {
            IDRefList result = new IDRefList();

            if (idRefList1 != null)
            {
                foreach (int value in idRefList1)
                {
                    if (idRefList2 == null || 
                        !idRefList2.Contains(value))
                    {
                        result.Add(value);
                    }
                }
            }
            return result;
        }
        /// <summary>
        /// Read-only; an index outside 0 to Count-1 throws ArgumentOutOfRangeException from
        /// List&lt;int&gt;.
        /// </summary>
        public int this[int n]
        {
            get { return IntList[n]; }
        }
    }
    
}
