/*
 * Marks a project complete on the server as a queued sync task and deletes the local estimate once
 * the server reports no error. It follows the same sequence as check-in. It validates the GUID and
 * bridge, returns SaveAndReenqueue while more than one queued item shares the project GUID, and
 * calls the project API. It then maps write-lock, attachment, broken-lock and other errors to
 * exceptions. Because Type is settable, one class serves both plain completion and completion that
 * creates a field assignment.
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
using static Shared.SyncQueue.Interfaces.Shared.SyncQueueTaskException;

namespace Shared.SyncQueue.Estimate.QueueTasks
{
    //Complete Project
    public class CompleteProjectQueueTask : IEstimateQueueTask
    {
        private readonly IXm8EstimateOperations _xm8Operations;
        private readonly INetworkErrorBridge<IProjectApi> _bridge;
        public string ProjectGUID { get; set; }
        public bool BypassWifiOnly { get; set; }

        /// <summary>
        /// Identity values come from the shared Xm8 state at the moment they are read.
        /// </summary>
        public int InstanceId => _xm8Operations.Xm8State.Instance;
        public string UserCode => _xm8Operations.Xm8State.UserCode;
        public long UserXid => _xm8Operations.Xm8State.UserXid;
        public EstimateQueueTaskType Type { get; set; } = EstimateQueueTaskType.CompleteProjectQueueTask;

        public CompleteProjectQueueTask(
            IXm8EstimateOperations xm8Operations,
            INetworkErrorBridge<IProjectApi> bridge)
        {
            _xm8Operations = xm8Operations;
            _bridge = bridge;
        }

        public async Task<EstimateQueueTaskResult> Process(IProgress<float> progress)
        {
            ValidateQueueItem();
            ValidateProjectTask();

            var projectOverridesWaiting = IoCContainer.Instance.Resolve<IQueueManager<IEstimateQueueItem>>()
                .QueuedItemsSnapshot.Where(item => item.Identifier == ProjectGUID);

            // Example: two snapshot items with this GUID defer completion and log their task
            // types. One match, or none, lets the call go ahead.
            if (projectOverridesWaiting.Count() > 1)
            {
                var currentAttemptedTasks = "";
                foreach (var task in projectOverridesWaiting.SelectMany(item => item.Tasks))
                {
                    currentAttemptedTasks += $" {task.Type} ";
                }

                var logger = IoCContainer.Instance.Resolve<IMobileLogger>();
                logger.Log(MessageLevel.Warning, MessageSensitivity.Anonymous, $"Attempted to process a {Type} while there were other items in the queue. ProjectGuid:{ProjectGUID}, TypesInQueue: {currentAttemptedTasks}");
                return new EstimateQueueTaskResult
                {
                    Type = EstimateQueueBridgeResult.SaveAndReenqueue
                };
            }
            // This is true only when Type has been set to
            // CompleteProjectCreateFieldAssignmentTask; the default type sends false. Unlike
            // check-in, this call forwards the progress reporter to the bridge.
            var createFieldAssignment = Type == EstimateQueueTaskType.CompleteProjectCreateFieldAssignmentTask;
            var response = await _bridge.Execute(api => api.Complete(createFieldAssignment, false, ProjectGUID, InstanceId), progress);

            if (_xm8Operations.IsResponseWriteLockFailure(response))
            {
                // A write-lock failure is raised as a Dequeue error carrying the server message.
                throw new SyncQueueTaskException(ErrorType.Dequeue, response.ErrorMessage);
            }

            if (response.ErrorCode == ErrorCode.AttachmentAddFailed)
            {
                throw new ServerErrorCodeException(response.ErrorCode, response.ErrorMessage);
            }
            
            string profileCode;
            string projectCode;
            _xm8Operations.GetProfileAndProjectCodes(ProjectGUID, out profileCode, out projectCode);

            if (response.ProjectStatus == ProjectStatus.LockBroken)
            {
                // The broken lock is recorded against the estimate key before throwing, so local
                // state reflects it even though the task fails.
                _xm8Operations.SetBrokenLockProjectStatus(_xm8Operations.GetEstKey(profileCode, projectCode));
                throw new ProjectStatusBrokenException(response.ErrorMessage);
            }

            // The estimate is deleted only when the error message is blank. Any other text throws
            // an unknown NetworkTaskException, and the estimate stays.
            if (string.IsNullOrWhiteSpace(response.ErrorMessage))
            {
                _xm8Operations.DeleteEstimateFromDB(_xm8Operations.GetEstKey(profileCode, projectCode));
            }
            else
            {
                throw new NetworkTaskException(NetworkTaskException.ErrorType.Unknown, response.ErrorMessage);
            }

            return new EstimateQueueTaskResult
            {
                Type = EstimateQueueBridgeResult.Success
            };
        }

        private void ValidateQueueItem()
        {
            if (string.IsNullOrWhiteSpace(ProjectGUID))
            {
                throw new InvalidOperationException("ProjectGUID cannot be null or empty in the QueueItem.");
            }
        }

        private void ValidateProjectTask()
        {
            if (_bridge == null)
            {
                throw new InvalidOperationException("Bridge cannot be null or empty.");
            }
        }

        /// <summary>
        /// Compares Type only. A plain completion and a field-assignment completion are therefore
        /// unequal, while two tasks of the same kind always compare equal.
        /// </summary>
        public bool Equals(IEstimateQueueTaskData other)
        {
            return Type == other.Type;
        }
    }
}
