/*
 * Global-queue checkout item for supplement corrections. It adds correction info and a
 * retain-status flag, includes both in its log text, and reports its own task type.
 */
using Shared.SyncQueue.Interfaces.Global;
using Ixrerio.Data.NetworkingModels;

namespace Shared.SyncQueue.Global
{
    public class SuppCorrCheckoutQueueItem : CheckoutProjectQueueItem
    {
        public SupplementCorrectionInfo SupplementCorrectionInfo { get; set; }

        public bool RetainProjectStatus { get; set; }

        public override string ToString()
        {
            return $"{base.ToString()} {nameof(RetainProjectStatus)}:{RetainProjectStatus} {nameof(SupplementCorrectionInfo)}: {SupplementCorrectionInfo} ";
        }

        /// <summary>
        /// Overrides the base type so consumers can tell this checkout apart from a plain project
        /// checkout.
        /// </summary>
        public override GlobalQueueTaskType Type { get; } = GlobalQueueTaskType.SupplementalCorrectionCheckout;
    }
}
