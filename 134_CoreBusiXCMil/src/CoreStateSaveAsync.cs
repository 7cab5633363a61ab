// Added for the build (not a file of the original): XCRequestMilProperties saves the core state
// through ICoreState.SaveAsync, which the built Core.Interface.ITables (232) lacks; this runs its
// Save(out reason) on a worker thread and hands the result and the reason to the callback.
using System;
using System.Threading;
using Core.Interface.ITables;
using Core.Sys;

namespace Core.Busi.XCMil
{
    internal static class CoreStateSaveAsync
    {
        public static void SaveAsync(this ICoreState coreState, Action<bool, string> onComplete)
        {
            ThreadPool.QueueUserWorkItem(state =>
            {
                string reason;
                bool result = coreState.Save(out reason);
                SysAction.RunAction(onComplete, result, reason);
            });
        }
    }
}
