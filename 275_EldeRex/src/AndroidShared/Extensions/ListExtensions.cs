using System.Collections.Generic;
using System.Linq;

namespace EldeRex.AndroidShared.Extensions
{
    public static class ListExtensions
    {
        /// <summary>
        /// Swaps the specified list items.
        /// </summary>
        /// <typeparam name="T">List type.</typeparam>
        /// <param name="list">List instance.</param>
        /// <param name="fromPosition">From specified position.</param>
        /// <param name="toPosition">To specified position.</param>
        public static void Swap<T>(this IList<T> list, int fromPosition, int toPosition)
        {
            // Both indexes must be valid. Equal indexes leave the list unchanged.
            var item = list[fromPosition];
            list[fromPosition] = list[toPosition];
            list[toPosition] = item;
        }

        /// <summary>
        /// Compares an IEnumerable against another IEnumerable to determine if the two are equal
        /// </summary>
        /// <param name="list">Original IEnumerable.</param>
        /// <param name="other">IEnumerable to compare to.</param>
        /// <typeparam name="T">Type in IEnumerable.</typeparam>
        public static bool AreEqualTo<T>(this IEnumerable<T> list, IEnumerable<T> other)
        {
            // Two nulls count as equal, and one null counts as not equal. Otherwise the items are
            // compared in order with their default equality.
            return (list == null && other == null) || (list != null && other != null && list.SequenceEqual(other));
        }
    }
}
