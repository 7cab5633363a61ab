using System;
using System.Collections.Generic;
using Core.Sys.NoRes;

namespace Core.Sys
{
    /// <summary> Class allows you to store keys. </summary>
    /// <remarks> Some people may be confused by the name of this class.  We 
    ///           basically just use it as a set.  There isn't any value stored.
    /// </remarks>
    [Serializable]
    public class SysDictionary<K> : IEnumerable<K> where K : IComparable
    {
        /// <summary>
        /// Used as a set: the value is always null and only the keys matter.
        /// </summary>
        [NotNull]
        private readonly Dictionary<K, string> _dict;

        public SysDictionary()
        {
            _dict = new Dictionary<K, string>();
        }

        public void Add([NotNull] K k)
        {
            // Throws on a duplicate key, like Dictionary.Add; use AddIfNotExists when duplicates
            // are possible.
            _dict.Add(k, null);
        }

        public void AddIfNotExists([NotNull] K k)
        {
            if (!_dict.ContainsKey(k))
            {
                _dict.Add(k, null);
            }
        }

        public bool Contains([NotNull] K k)
        {
            return _dict.ContainsKey(k);
        }

        public void Remove([NotNull] K k)
        {
            // Removing a missing key is a no-op.
            _dict.Remove(k);
        }

        /// <returns> Returns the number of elements in the dictionary. </returns>
        public int Count
        {
            get { return _dict.Count; }
        }

        #region IEnumerable<K> Members

        /// <summary>
        /// Enumeration order follows Dictionary key order, which is not guaranteed to match
        /// insertion order.
        /// </summary>
        public IEnumerator<K> GetEnumerator()
        {
            return _dict.Keys.GetEnumerator();
        }

        System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator()
        {
            return _dict.Keys.GetEnumerator();
        }

        #endregion
    }
}
