/*
 * Extension methods that let a value flow through a chain of function calls, including into and
 * out of Result, where failed results are filtered out rather than raising.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace Core.Sys
{
    public static class FunctionalExtensions
    {
        public static TResult Map<T, TResult>(this T @this, Func<T, TResult> fn)
        {
            return fn(@this);
        }

        public static T InCaseOfNull<T>(this T @this, Func<T> fn)
        {
            // The fallback fn is called only for null, so it may be costly or have side effects.
            if (@this != null)
            {
                return @this;
            }
            return fn();
        }

        public static T Tee<T>(this T @this, Action<T> fn)
        {
            fn(@this);
            return @this;
        }

        public static Result<T> ToResult<T>(this T @this)
        {
            return Result<T>.OK(@this);
        }

        public static IEnumerable<T> GetSuccessValues<T>(this IEnumerable<Result<T>> results)
        {
            // Failed results are dropped before Value is read, so no exception is raised for them.
            return results.Where(result => result.IsSuccess).Select(result => result.Value);
        }
    }
}
