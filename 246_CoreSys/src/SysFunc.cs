/*
 * Extension methods that call a Func when it is not null and otherwise return a fallback supplied
 * by the caller.
 */
using System;
using System.Diagnostics;
using Core.Sys.NoRes;

namespace Core.Sys {
    /// <summary>
    /// Pattern:  x = func?.RunFunc() ?? default i.e. not null-coalesce as to avoid Roslyn Xam
    /// </summary>
    public static class SysFunc {
        [DebuggerStepThrough]
        public static TResult RunFunc<TResult>([CanBeNull] this Func<TResult> func, TResult defaultResult = default(TResult)) {
            if (func != null) {
                return func();
            }
            return defaultResult;
        }

        [DebuggerStepThrough]
        public static TResult RunFunc<T, TResult>([CanBeNull] this Func<T, TResult> func, T arg, TResult defaultResult = default(TResult)) {
            if (func != null) {
                return func(arg);
            }
            return defaultResult;
        }
    }
}
