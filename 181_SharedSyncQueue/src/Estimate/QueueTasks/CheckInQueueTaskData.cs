using System;
using Shared.SyncQueue.Interfaces.Estimate;

namespace Shared.SyncQueue.Estimate.QueueTasks
{
    /// <summary>
    /// Carries the codes and user context that a check-in task needs.
    /// </summary>
    public class CheckInQueueTaskData : IEstimateQueueTaskData
    {
        public string ProfileCode { get; set; }
        public string ProjectCode { get; set; }
        public string ProjectGUID { get; set; }


        /// <summary>Gets or sets the instance identifier.</summary>
        /// <value>The instance identifier.</value>
        public int InstanceId { get; set; }
        /// <summary>Gets or sets the user code.</summary>
        /// <value>The user code.</value>
        public string UserCode { get; set; }
        /// <summary>Gets or sets the user XID.</summary>
        /// <value>The user XID.</value>
        public long UserXid { get; set; }
        /// <summary>
        /// Determines whether or not the current task may be processed when a WiFi connection is not present.
        /// </summary>
        /// <value>
        ///   <c>true</c> if [bypass wifi only]; otherwise, <c>false</c>.
        /// </value>
        public bool BypassWifiOnly { get; set; }

        /// <summary>
        /// Type is fixed to CheckIn and cannot be set.
        /// </summary>
        public EstimateQueueTaskType Type { get; } = EstimateQueueTaskType.CheckInQueueTask;

        /// <summary>
        /// InstanceId, UserCode and UserXid are all set here, and BypassWifiOnly keeps its default
        /// of false.
        /// </summary>
        public CheckInQueueTaskData(string profile, string projectCode, string projectGuid, int instance, string userCode, long userXid)
        {

            ProfileCode = profile;
            ProjectCode = projectCode;
            ProjectGUID = projectGuid;
            InstanceId = instance;
            UserCode = userCode;
            UserXid = userXid;
        }
        /// <summary>Indicates whether the current object is equal to another object of the same type.</summary>
        /// <param name="other">An object to compare with this object.</param>
        /// <returns>true if the current object is equal to the <paramref name="other" /> parameter; otherwise, false.</returns>
        public bool Equals(IEstimateQueueTaskData other)
        {
            // Equality compares only Type, so any two check-in items count as equal whatever their
            // codes or GUID.
            return Type == other.Type;
        }
    }
}
