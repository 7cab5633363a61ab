/*
 * Keeps a set of unique comparable keys in a dictionary whose values are always null, and
 * enumeration yields the keys. Add throws on a duplicate key, while AddIfNotExists ignores it.
 */
using System.Collections;
using System.Collections.Generic;

namespace Core.Sys
{
    [System.Serializable]
    public class SysDictionary<K> : IEnumerable<K> where K : System.IComparable
    {
        [NotNull]
        private readonly Dictionary<K, string> _dict;

        public SysDictionary()
        {
            _dict = new Dictionary<K, string>();
        }

        public SysDictionary([NotNull] SysDictionary<K> peer)
        {
            // Copies the peer's keys into a new dictionary, so adding or removing keys in either
            // set does not affect the other.
            _dict = new Dictionary<K, string>(peer._dict);
        }

        public void Add([NotNull] K k)
        {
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
            _dict.Remove(k);
        }

        public void Clear()
        {
            _dict.Clear();
        }

        public int Count
        {
            get { return _dict.Count; }
        }

        /// <summary>
        /// Two nulls count as the same, and one null against a set counts as different. Otherwise
        /// the sets differ when the counts differ or a key of a is missing from b. Because keys are
        /// unique, equal counts make this one-way check enough: {1,2} against {1,3} differs at 2.
        /// </summary>
        public static bool IsDifferent(SysDictionary<K> a, SysDictionary<K> b)
        {
            if (a == null || b == null)
            {
                return a != b;
            }
            if (a.Count != b.Count)
            {
                return true;
            }
            foreach (K t in a._dict.Keys)
            {
                if (!b._dict.ContainsKey(t))
                {
                    return true;
                }
            }
            return false;
        }

        public IEnumerator<K> GetEnumerator()
        {
            return _dict.Keys.GetEnumerator();
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            return _dict.Keys.GetEnumerator();
        }
    }
}
