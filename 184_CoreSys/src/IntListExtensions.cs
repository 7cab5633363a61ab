using System.Collections.Generic;

namespace Core.Sys
{
    public static class IntListExtensions
    {
        /// <summary>
        /// Like Add, but it will not add anything if the item already exists in the collection.
        /// </summary>
        public static void AddUnique(this List<int> list, int id)
        {
            // Contains is a linear scan, so adding n items this way costs O(n²).
            if (!list.Contains(id))
            {
                list.Add(id);
            }
        }

        /// <summary>
        /// Duplicates inside range are collapsed too.
        /// </summary>
        public static void AddUniqueRange(this List<int> list, IEnumerable<int> range)
        {
            foreach (int id in range)
            {
                list.AddUnique(id);
            }
        }
    }
}
