/*
 * Calls an action on each item of a sequence in order, and does nothing at all when either the
 * sequence or the action is null.
 */
using System;
using System.Collections.Generic;

namespace Core.Sys
{
    public static class EnumerableExtensions
    {
        public static void ForEach<EnumerableType>(this IEnumerable<EnumerableType> enumerable, Action<EnumerableType> action)
        {
            if (enumerable != null && action != null)
            {
                foreach (var obj in enumerable)
                {
                    action(obj);
                }
            }
        }
    }
}
