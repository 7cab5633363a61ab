using System;

namespace Shared
{
    public static class EventPoolUtil
    {
        /// <summary>
        /// Invokes all event handlers in a loop
        /// </summary>
        /// <param name="mDel"></param>
        /// <param name="args"></param>
        public static void InvokeAll(Delegate mDel, params object[] args)
        {
            if (mDel == null) { return; }
            Delegate[] handlerList = mDel.GetInvocationList();
            foreach (Delegate d in handlerList)
            {
                d.DynamicInvoke(args);
            }
        }
    }
}
