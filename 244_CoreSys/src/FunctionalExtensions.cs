/*
 * Chaining helpers on any value. Map transforms the value, InCaseOfNull substitutes a fallback
 * computed only when needed, Tee runs a side effect and returns the same value, and ToResult wraps
 * it as a successful Result.
 */
namespace Core.Sys
{
    using System;

    public static class FunctionalExtensions
    {
        public static TResult Map<T, TResult>(this T @this, Func<T, TResult> fn)
        {
            return fn(@this);
        }

        public static T InCaseOfNull<T>(this T @this, Func<T> fn)
        {
            if (@this != null)
            {
                return @this;
            }

            return fn.Invoke();
        }

        public static T Tee<T>(this T @this, Action<T> fn)
        {
            fn.Invoke(@this);
            return @this;
        }

        public static Result<T> ToResult<T>(this T @this)
        {
            return Result<T>.OK(@this);
        }
    }
}
