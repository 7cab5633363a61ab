/*
 * Extension methods that call an Action of one, two or three arguments only when the delegate is
 * non-null, so callers can fire optional callbacks without their own null check.
 */
namespace Dradatia.Busi
{
    using System;

    internal static class ActionExtensions
    {
        public static void RunAction<T1>(this Action<T1> action, T1 arg1)
        {
            // The delegate is this method's own parameter, so it cannot turn null between this
            // check and the call, even if the caller's field changes meanwhile.
            if (action != null)
            {
                action(arg1);
            }
        }

        public static void RunAction<T1, T2>(this Action<T1, T2> action, T1 arg1, T2 arg2)
        {
            if (action != null)
            {
                action(arg1, arg2);
            }
        }

        public static void RunAction<T1, T2, T3>(this Action<T1, T2, T3> action, T1 arg1, T2 arg2, T3 arg3)
        {
            if (action != null)
            {
                action(arg1, arg2, arg3);
            }
        }
    }
}
