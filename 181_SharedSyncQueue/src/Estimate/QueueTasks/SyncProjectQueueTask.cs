/*
 * Pulls a project's sync data from the server for ProjectGUID and applies it locally. Process
 * validates its inputs, calls the sync API, then hands the response to SyncedCompleted.
 * SyncedCompleted applies the returned document, or records a closed or broken-lock status, and
 * publishes hub messages. Only after that does Process throw if the response carried an error
 * message, so local status changes and messages always come before that failure.
 */
using System;
using System.Threading.Tasks;
using Core.Interface.ITables;
using Shared.IoC;
using Shared.Messages;
using Shared.Networking.Api;
using Shared.Networking.Bridge;
using Shared.Networking.Errors;
using Shared.Project.Sync;
using Shared.SyncQueue.Interfaces.Estimate;
using Shared.SyncQueue.Interfaces.Shared;
using TinyMessenger;
using Jalterel.Core.Project;
using Ixrerio.Data.NetworkingModels;
using Xm8Operations;

namespace Shared.SyncQueue.Estimate.QueueTasks
{
    public class SyncProjectQueueTask : IEstimateQueueTask
    {
        private readonly IXm8EstimateOperations _xm8EstimateOperations;
        private readonly INetworkErrorBridge<ISyncApi> _bridge;
        private ITinyMessengerHub _messageHub;

        public string ProjectGUID { get; set; }

        public int InstanceId => _xm8EstimateOperations.Xm8State.Instance;

        public string UserCode => _xm8EstimateOperations.Xm8State.UserCode;

        public long UserXid => _xm8EstimateOperations.Xm8State.UserXid;
        public bool BypassWifiOnly { get; set; }

        /// <summary>
        /// The type is fixed at construction, and Equals relies on it.
        /// </summary>
        public EstimateQueueTaskType Type { get; } = EstimateQueueTaskType.SyncProjectQueueTask;

        public SyncProjectQueueTask(IXm8EstimateOperations xm8EstimateOperations, INetworkErrorBridge<ISyncApi> bridge)
        {
            _xm8EstimateOperations = xm8EstimateOperations;
            _bridge = bridge;
            // The hub is resolved straight from the IoC container when the task is built.
            _messageHub = IoCContainer.Instance.Resolve<ITinyMessengerHub>();
        }

        public async Task<EstimateQueueTaskResult> Process(IProgress<float> progress)
        {
            ValidateFields(progress);

            // The request is keyed by GUID and instance id, not by the profile and project codes.
            var response = await _bridge.Execute(api => api.GetProjectSyncData(ProjectGUID, InstanceId), progress);

            // SyncedCompleted runs before the error-message check. For example, a Closed response
            // with a message first marks the project closed and publishes an error and an ended
            // message, and only then throws Unknown here.
            SyncedCompleted(response, ProjectGUID);

            if (!string.IsNullOrEmpty(response.ErrorMessage))
            {
                throw new NetworkTaskException(NetworkTaskException.ErrorType.Unknown, response.ErrorMessage);
            }
            
            return new EstimateQueueTaskResult {Type = EstimateQueueBridgeResult.Success};
        }

        private void ValidateFields(IProgress<float> progress)
        {
            if (string.IsNullOrWhiteSpace(ProjectGUID))
            {
                throw new InvalidOperationException("ProjectGUID cannot be null or empty in the QueueItem.");
            }

            if (progress == null)
            {
                throw new InvalidOperationException("Progress cannot be null.");
            }

            // The bridge is checked here because the constructor accepts null.
            if (_bridge == null)
            {
                throw new InvalidOperationException("Bridge cannot be null or empty.");
            }
        }

        private void SyncedCompleted(ProjectResponse response, string projectGuid)
        {
            // Required due to how ixrerio api returns error code '701' for an estimate that doesn't exist
            if ((int)response.ErrorCode == 701)
            {
                // Nothing local is changed and no message is published before this exception.
                throw new ServerErrorCodeException(response.ErrorCode, response.ErrorMessage);
            }
            
            string profileCode;
            string projectCode;
            // The codes come from the ProjectGUID property, while the document sync below uses the
            // projectGuid argument; Process passes the same value for both.
            _xm8EstimateOperations.GetProfileAndProjectCodes(ProjectGUID, out profileCode, out projectCode);

            if (string.IsNullOrEmpty(response.ErrorMessage))
            {
                if (response.ProjectEstData != null)
                {
                    // The document is synced under the GUID-based estimate key, while the status
                    // updates below use the key made from the profile and project codes.
                    _xm8EstimateOperations.SyncProjectDoc(response.ProjectEstData, _xm8EstimateOperations.GetEstKey(projectGuid));
                    _messageHub.PublishAsync(new ProjectUpdatedMessage(this, projectGuid, projectCode, profileCode));
                }
            }
            else if (response.ProjectStatus == ProjectStatus.Closed)
            {
                // The project is marked closed locally, and the closed exception is published
                // inside a ProjectErrorMessage rather than thrown. The ended message below still
                // follows.
                _xm8EstimateOperations.SetClosedProjectStatus(_xm8EstimateOperations.GetEstKey(profileCode, projectCode));

                var exception = new ProjectStatusClosedException(response.ErrorMessage);
                var errorMessage = new ProjectErrorMessage(this, response.ErrorMessage, new Ixrerio.Interface.ITables.EstimateKeyPlus(InstanceId, profileCode, projectCode, projectGuid), exception);

                _messageHub.PublishAsync(errorMessage);
            }
            else if (response.ProjectStatus == ProjectStatus.LockBroken)
            {
                // The lock is marked broken and an error message is published; the return skips
                // the ended message that every other non-throwing path sends.
                _xm8EstimateOperations.SetBrokenLockProjectStatus(_xm8EstimateOperations.GetEstKey(profileCode, projectCode));

                var exception = new ProjectStatusBrokenException(response.ErrorMessage);
                var errorMessage = new ProjectErrorMessage(this, response.ErrorMessage, new Ixrerio.Interface.ITables.EstimateKeyPlus(InstanceId, profileCode, projectCode, projectGuid), exception);

                _messageHub.PublishAsync(errorMessage);

                return;
            }
            else if (response.ProjectStatus == ProjectStatus.Reassigned)
            {
                // Reassigned is thrown with no local change or message. A success, a closed status
                // or an unrecognised status with a message all fall through to the
                // ProjectEndedMessage.
                throw new ProjectStatusReassignedException(response.ErrorMessage);
            }
            
            //We need to publish this event to let the Client Interface know.
            _messageHub.PublishAsync(new ProjectEndedMessage(this, new Ixrerio.Interface.ITables.EstimateKeyPlus(InstanceId, profileCode, projectCode, projectGuid)));
        }

        /// <summary>
        /// Only the task type is compared, so two sync tasks for different projects are equal.
        /// </summary>
        public bool Equals(IEstimateQueueTaskData other)
        {
            return Type == other.Type;
        }
    }
}
