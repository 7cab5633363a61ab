/*
 * Builds a callback that stops the estimate queue only when the error's instance number equals the
 * Xm8 state's instance number; with different numbers the returned action does nothing.
 */
using System;
using Shared.SyncQueue.Interfaces.Estimate;
using Shared.SyncQueue.Interfaces.Shared;

namespace Ixrerio.MP.ControlCenter.Presenter
{
    public static class EstimateQueueErrors
    {
        public static Action<IQueueManager<IEstimateQueueItem>> BuildQueueStopper(int errorInstance, int xm8StateInstance)
        {
            return async (IQueueManager<IEstimateQueueItem> estimateQueue) =>
            {
                if (errorInstance == xm8StateInstance)
                {
                    await estimateQueue.StopQueue();
                }
            };
        }
    }
}
