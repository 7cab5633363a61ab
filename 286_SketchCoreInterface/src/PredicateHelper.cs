using System.Collections.Generic;

namespace Sketch.CoreInterface
{
    public static class PredicateHelper
    {
        /// <summary>
        /// Check if the collection contains an element that satisfies predicate. For
        /// example, in .NET, you can say:
        ///     List.Exists(x => x &lt; 10);
        /// to see if there is an element that is satisfies the predicate specified. This doesn't
        /// exist for ICollection, so we'll add an extension method. Also, the .NET version only
        /// allows predicates that return booleans.
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <param name="source"></param>
        /// <param name="match"></param>
        /// <returns></returns>
        public static bool ExistsSketch<T>(this System.Collections.Generic.ICollection<T> source, System.Predicate<T> match)
        {
            // A null source or a null predicate gives false rather than an exception.
            if (source != null && match != null)
            {
                foreach (T t in source)
                {
                    if (match(t))
                        return true;
                }
            }

            return false;
        }

        public static KeyValuePair<S, T> FindSketch<S, T>(this System.Collections.Generic.List<KeyValuePair<S, T>> source, System.Predicate<KeyValuePair<S, T>> match)
        {
            if (source != null && match != null)
            {
                foreach (KeyValuePair<S, T> i in source)
                {
                    if (match(i))
                        return i;
                }
            }

            // When nothing matches, the result is a default pair with a null or zero key and
            // value, and the caller cannot tell this apart from a real entry holding those values.
            return default(KeyValuePair<S,T>);
        }

        /// <summary>
        /// The index counts enumeration order, so it only has meaning for ordered sources.
        /// </summary>
        public static int FindIndexSketch<T>(this IEnumerable<T> source, System.Predicate<T> match)
        {
            if (source != null && match != null)
            {
                int nCnt = 0;
                foreach (T t in source)
                {
                    if (match(t))
                        return nCnt;
                    ++nCnt;
                }
            }

            return -1;
        }

        public static bool TrueForAllSketch<T>(this ICollection<T> source, System.Predicate<T> match)
        {
            // A null source or predicate returns false, but an empty collection returns true.
            if (source == null || match == null)
                return false;

            foreach (T t in source)
            {
                if (!match(t))
                    return false;
            }

            return true;
        }

        /// <summary>
        /// The result is always a new list and never null, and it is empty for a null source or
        /// predicate.
        /// </summary>
        public static IEnumerable<T> WherbrimeRel<T>(this IEnumerable<T> source, System.Predicate<T> match)
        {
            // The matches are copied into a list now rather than evaluated lazily.
            List<T> filterList = new List<T>();

            if (source != null && match != null)
            {
                foreach (T t in source)
                {
                    if (match(t))
                        filterList.Add(t);
                }
            }

            return filterList;
        }
    }
}
