/*
 * Holds one project's estimate work: the project GUID as identifier, the owning instance and user,
 * and a list of tasks. The tasks drive both the Wi-Fi bypass decision and the log text.
 */
using System.Collections.Generic;
using System.Linq;
using Shared.IoC;
using Shared.SyncQueue.Interfaces.Estimate;
using Shared.SyncQueue.Interfaces.Shared;
using IoCContainer = Shared.IoC.IoCContainer;

namespace Shared.SyncQueue.Estimate
{
    public class EstimateQueueItem : IEstimateQueueItem
    {
        /// <summary>
        /// Starts as an empty list, so BypassWifiOnly and ToString still work before any tasks are
        /// assigned.
        /// </summary>
        public IEnumerable<IEstimateQueueTask> Tasks { get; set; } = new List<IEstimateQueueTask>();

        public EstimateQueueItem(string projectGuid)
        {
            Identifier = projectGuid;
        }

        public string Identifier { get; private set; }

        public int InstanceId { get; set; }

        public string UserCode { get; set; }

        public long UserXid { get; set; }

        /// <summary>
        /// True as soon as one task asks to bypass Wi-Fi; false for an empty list.
        /// </summary>
        public bool BypassWifiOnly => Tasks.Any(x=>x.BypassWifiOnly);

        public override string ToString()
        {
            // Tasks are joined with "|". Identifier is not included in the output.
            var tasks = string.Join("|", Tasks.Select(item => item.ToString()));
            
            return
                $" {nameof(InstanceId)}: {InstanceId} "+
                $"{nameof(UserCode)}: {UserCode} "+
                $"{nameof(UserXid)}: {UserXid} "+
                $"{nameof(Tasks)}: {tasks}";
        }
    }
}
