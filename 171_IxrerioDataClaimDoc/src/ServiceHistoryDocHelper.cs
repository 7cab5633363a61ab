/*
 * Holds one shared list that pairs each service-history status with its name and a label from the
 * RS resources. The list is built on first use and reused afterwards, and
 * ServiceHistoryStatusEnum.Unknown is passed as a separate first argument ahead of the four
 * entries.
 */
using System.Linq;
using Jalterel.Core.Collections;
using Jalterel.Core.Project;
using Ixrerio.Data.Res;
using Jalterel.Core.Project.ClaimDoc;

namespace Ixrerio.Data.ClaimDoc
{
    #region Static/Immutable Data

    internal static class ServiceHistoryDocHelper
    {
        /// <summary>
        /// Reading this property triggers the one-time build of the list and then returns the same
        /// instance on every later call.
        /// </summary>
        public static EnumDbUIList<ServiceHistoryStatusEnum> ServiceHistoryStatusList
        {
            get { return _serviceHistoryStatusList.Value; }
        }

        /// <summary>
        /// Wraps the list in System.Lazy so the list and its labels are created once, on first
        /// access. The name of each entry comes from nameof, which gives the member's identifier,
        /// for example "Scheduled".
        /// </summary>
        private static readonly System.Lazy<EnumDbUIList<ServiceHistoryStatusEnum>>
            _serviceHistoryStatusList =
            new System.Lazy<EnumDbUIList<ServiceHistoryStatusEnum>>(() =>
                new EnumDbUIList<ServiceHistoryStatusEnum>(
                    ServiceHistoryStatusEnum.Unknown,
                    new EnumDbUI<ServiceHistoryStatusEnum>(ServiceHistoryStatusEnum.Scheduled, nameof(ServiceHistoryStatusEnum.Scheduled), RS.CLMDOC_SCHED),
                    new EnumDbUI<ServiceHistoryStatusEnum>(ServiceHistoryStatusEnum.Inspected, nameof(ServiceHistoryStatusEnum.Inspected), RS.CLMDOC_INSPECTED),
                    new EnumDbUI<ServiceHistoryStatusEnum>(ServiceHistoryStatusEnum.Closed, nameof(ServiceHistoryStatusEnum.Closed), RS.CLMDOC_CLOSED),
                    new EnumDbUI<ServiceHistoryStatusEnum>(ServiceHistoryStatusEnum.Paid, nameof(ServiceHistoryStatusEnum.Paid), RS.CLMDOC_PAID)));
    }
    #endregion
}
