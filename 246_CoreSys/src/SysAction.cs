/*
 * Extension methods that invoke an Action with zero to five arguments only when the delegate is
 * not null, and do nothing otherwise, so callers can raise optional callbacks without writing
 * their own null checks.
 */
using System;
using System.Diagnostics;
using Core.Sys.NoRes;

namespace Core.Sys {
    /// <summary>
    /// Pattern:  action?.RunAction() i.e. not null-coalesce as to avoid Roslyn Xam
    /// </summary>
    public static class SysAction {
        /// <summary>
        /// DebuggerStepThrough makes the debugger step over this wrapper, but breakpoints inside
        /// the invoked delegate still stop.
        /// </summary>
        [DebuggerStepThrough]
        public static void RunAction([CanBeNull] this Action action) {
            // A null delegate is skipped silently, so an event with no subscribers raises no
            // exception.
            if (action != null) {
                action();
            }
        }
        [DebuggerStepThrough]
        public static void RunAction<T>([CanBeNull] this Action<T> action, T obj) {
            if (action != null) {
                action(obj);
            }
        }
        [DebuggerStepThrough]
        public static void RunAction<T1, T2>([CanBeNull] this Action<T1, T2> action, T1 arg1, T2 arg2) {
            if (action != null) {
                action(arg1, arg2);
            }
        }
        [DebuggerStepThrough]
        public static void RunAction<T1, T2, T3>([CanBeNull] this Action<T1, T2, T3> action, T1 arg1, T2 arg2, T3 arg3) {
            if (action != null) {
                action(arg1, arg2, arg3);
            }
        }
        [DebuggerStepThrough]
        public static void RunAction<T1, T2, T3, T4>([CanBeNull] this Action<T1, T2, T3, T4> action, T1 arg1, T2 arg2, T3 arg3, T4 arg4) {
            if (action != null) {
                action(arg1, arg2, arg3, arg4);
            }
        }
        // Called with five arguments by 062 (Ixrerio.MP.ClaimManager: the claim report print event).
        [DebuggerStepThrough]
        public static void RunAction<T1, T2, T3, T4, T5>([CanBeNull] this Action<T1, T2, T3, T4, T5> action, T1 arg1, T2 arg2, T3 arg3, T4 arg4, T5 arg5) {
            // Arguments are passed on in order, unchanged, and nothing is returned, so the caller
            // cannot see any result from the handler.
            if (action != null) {
                action(arg1, arg2, arg3, arg4, arg5);
            }
        }
    }
}
