/*
 * Raises an event from an extension method, skipping the call when the handler is null.
 */
using System;
using System.Diagnostics;
using Core.Sys.NoRes;

namespace Core.Sys.Windows
{
    public static class SysEventHandler
    {
        /// <summary>
        /// DebuggerStepThrough makes the debugger step over this helper.
        /// </summary>
        [DebuggerStepThrough]
        public static void RunEvent<T>([CanBeNull] this EventHandler eventHandler, object sender, T e) where T : EventArgs
        {
            if (eventHandler != null)
            {
                eventHandler(sender, e);
            }
        }
    }
}
