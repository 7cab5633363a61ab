/*
 * Two extension helpers: a fallback for null values whose factory runs only when it is needed, and
 * a ForEach that applies an action to each item of any sequence in order.
 */
using System;
using System.Collections.Generic;

namespace Jalterel.MSOffice
{
    internal static class FunctionalExtensions
    {
        internal static T InCaseOfNull<T>(this T @this, Func<T> fn)
        {
            return @this ?? fn();
        }

        internal static void ForEach<T>(this IEnumerable<T> enumeration, Action<T> action)
        {
            foreach (var item in enumeration)
            {
                action(item);
            }
        }
    }
}
