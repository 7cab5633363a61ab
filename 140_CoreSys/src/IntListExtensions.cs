/*
 * Adds ints to a list only when they are not already present, checked by linear search; duplicates
 * inside an added range are also skipped.
 */
using System.Collections.Generic;
using System.Linq;

namespace Core.Sys
{
    public static class IntListExtensions
    {
        public static void AddUnique(this List<int> list, int id)
        {
            if (!list.Contains(id))
                list.Add(id);
        }

        public static void AddUniqueRange(this List<int> list, IEnumerable<int> range)
        {
            foreach (int item in range)
                list.AddUnique(item);
        }
    }
}
