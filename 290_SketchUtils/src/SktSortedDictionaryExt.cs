/*
 * Adds a key only when it is absent, returning false and keeping the stored value on a duplicate.
 */
using System.Collections.Generic;


namespace Sketch.Utils
{
    public static class SktSortedDictionaryExt
    {
        public static bool AddIfNotExists<K, V>(this SortedDictionary<K, V> dict, K k, V v)
        {
            if (dict.ContainsKey(k)) return false;
            dict.Add(k, v);
            return true;
        }
    }
}
