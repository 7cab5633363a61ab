/*
 * Checks a project back in to the server as a queued sync task and, on success, removes the local
 * estimate. Process first validates the project GUID and the bridge, then inspects a snapshot of
 * the shared queue. When more than one queued item carries this project's GUID, it logs the task
 * types found and returns SaveAndReenqueue without calling the server. Otherwise the private
 * Process sends Checkin and maps each failure in the response to a specific exception before
 * deleting the estimate.
 */
using System;
using System.Linq;
using System.Threading.Tasks;
using Shared.IoC;
using Shared.Logging;
using Shared.Networking.Api;
using Shared.Networking.Bridge;
using Shared.Networking.Errors;
using Shared.SyncQueue.Interfaces.Estimate;
using Shared.SyncQueue.Interfaces.Shared;
using Jalterel.Core.Project;
using Ixrerio;
using Ixrerio.Data.NetworkingModels;
using Xm8Operations;

namespace Shared.SyncQueue.Estimate.QueueTasks
{
    public class CheckInQueueTask : IEstimateQueueTask, IEstimateCheckinTaskData
    {
        private readonly IXm8EstimateOperations _xm8Operations;
        private readonly INetworkErrorBridge<IProjectApi> _bridge;

        public string ProjectGUID { get; set; }
        public bool RetainProjectStatus { get; set; }

        /// <summary>
        /// Instance, user code and user xid are read from the shared Xm8 state on each access, not
        /// stored in the task.
        /// </summary>
        public int InstanceId => _xm8Operations.Xm8State.Instance;
        public string UserCode => _xm8Operations.Xm8State.UserCode;
        public long UserXid => _xm8Operations.Xm8State.UserXid;
        public bool BypassWifiOnly { get; set; }
        public EstimateQueueTaskType Type { get; } = EstimateQueueTaskType.CheckInQueueTask;

        public CheckInQueueTask(IXm8EstimateOperations xm8Operations,
            INetworkErrorBridge<IProjectApi> bridge)
        {
            _xm8Operations = xm8Operations;
            _bridge = bridge;
        }

        public async Task<EstimateQueueTaskResult> Process(IProgress<float> progress)
        {
            ValidateFields();

            // Example: two items with this GUID in the snapshot give a count of 2 and defer the
            // check-in. A single match, or none, lets it proceed.
            var projectOverridesWaiting = IoCContainer.Instance.Resolve<IQueueManager<IEstimateQueueItem>>()
                .QueuedItemsSnapshot.Where(item => item.Identifier == ProjectGUID);
            if (projectOverridesWaiting.Count() > 1)
            {
                var currentAttemptedTasks = "";
                foreach (var task in projectOverridesWaiting.SelectMany(item => item.Tasks))
                {
                    // Builds a space-separated list of every task type across the matching items;
                    // the list is used only in the warning text.
                    currentAttemptedTasks += $" {task.Type} ";
                }

                var logger = IoCContainer.Instance.Resolve<IMobileLogger>();
                logger.Log(MessageLevel.Warning, MessageSensitivity.Anonymous, $"Attempted to process a {Type} while there were other items in the queue. ProjectGuid:{ProjectGUID}, TypesInQueue: {currentAttemptedTasks}");
                return new EstimateQueueTaskResult
                {
                    Type = EstimateQueueBridgeResult.SaveAndReenqueue
                };
            }

            await Process();

            return new EstimateQueueTaskResult
            {
                Type = EstimateQueueBridgeResult.Success
            };
        }

        /// <summary>
        /// Response checks run in a fixed order: write-lock failure, AttachmentAddFailed, broken
        /// lock, then any other error message. The local estimate is deleted only when none of them
        /// throws, so a failed check-in keeps the local data.
        /// </summary>
        private async Task Process()
        {
            var response = await _bridge.Execute(api => api.Checkin(ProjectGUID, RetainProjectStatus, InstanceId));

            if (_xm8Operations.IsResponseWriteLockFailure(response))
            {
                // A write-lock failure becomes a SyncQueueTaskException of type Dequeue carrying
                // the server's message.
                throw new SyncQueueTaskException(SyncQueueTaskException.ErrorType.Dequeue, response.ErrorMessage);
            }

            if (response.ErrorCode == ErrorCode.AttachmentAddFailed)
            {
                throw new ServerErrorCodeException(response.ErrorCode, response.ErrorMessage);
            }

            string profileCode, projectCode;
            _xm8Operations.GetProfileAndProjectCodes(ProjectGUID, out profileCode, out projectCode);

            if (response.ProjectStatus == ProjectStatus.LockBroken)
            {
                // The broken-lock status is recorded locally before throwing. It is keyed by the
                // estimate key built from the profile and project codes.
                _xm8Operations.SetBrokenLockProjectStatus(_xm8Operations.GetEstKey(profileCode, projectCode));
                throw new ProjectStatusBrokenException(response.ErrorMessage);
            }

            // Any non-blank error message left after the specific cases is treated as an unknown
            // network failure.
            if (!string.IsNullOrWhiteSpace(response.ErrorMessage))
            {
                throw new NetworkTaskException(NetworkTaskException.ErrorType.Unknown, response.ErrorMessage);
            }

            _xm8Operations.DeleteEstimateFromDB(_xm8Operations.GetEstKey(profileCode, projectCode));
        }

        private void ValidateFields()
        {
            if (string.IsNullOrWhiteSpace(ProjectGUID))
            {
                throw new InvalidOperationException("ProjectGUID cannot be null or empty in the QueueItem.");
            }

            if (_bridge == null)
            {
                throw new InvalidOperationException("Bridge cannot be null or empty.");
            }
        }

        /// <summary>
        /// Equality rests on Type alone, so any two check-in tasks compare equal regardless of
        /// project.
        /// </summary>
        public bool Equals(IEstimateQueueTaskData other)
        {
            return Type == other.Type;
        }

        /// <summary>
        /// Resolves the profile and project codes on each call and includes them in the text
        /// alongside the GUID, identity values and type.
        /// </summary>
        public override string ToString()
        {
            string profileCode, projectCode;
            _xm8Operations.GetProfileAndProjectCodes(ProjectGUID, out profileCode, out projectCode);

            return $"{nameof(profileCode)}: {profileCode} {nameof(projectCode)}: {projectCode} {nameof(ProjectGUID)}: {ProjectGUID} "
                   + $" {nameof(InstanceId)}: {InstanceId} {nameof(UserCode)}: {UserCode} {nameof(UserXid)}: {UserXid} {nameof(Type)}: {Type}";
        }
    }
}
