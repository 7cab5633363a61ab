/*
 * Uploads a project's locally stored estimate bytes to the server, then reconciles what the server
 * sends back. Process runs in a fixed order: validate, look up the profile and project codes, load
 * the bytes, call the API and turn bad statuses into exceptions, then apply the response.
 * Instance, user code and user id are read live from Xm8State on every access. ProjectGUID is
 * shared state: ProcessUploadResponse replaces it when the server returns a different GUID. Change
 * notices go out on the TinyMessenger hub taken from the IoC container.
 */
using System;
using System.Threading.Tasks;
using Core.Interface.ITables;
using Shared.IoC;
using Shared.Networking.Api;
using Shared.Networking.Bridge;
using Shared.Networking.Errors;
using Shared.Project;
using Shared.Project.Sync;
using Shared.SyncQueue.Interfaces.Estimate;
using Shared.SyncQueue.Interfaces.Shared;
using Shared.Util;
using TinyMessenger;
using Jalterel.Core.Project;
using Ixrerio.Busi.EstimateData;
using Ixrerio.Data.NetworkingModels;
using Xm8Operations;

namespace Shared.SyncQueue.Estimate.QueueTasks
{
    public class SaveProjectQueueTask : IEstimateQueueTask
    {
        private readonly IXm8EstimateOperations _xm8Operations;
        private readonly INetworkErrorBridge<IProjectApi> _bridge;
        private readonly ITinyMessengerHub _messageHub;

        public EstimateQueueTaskType Type { get; }
        public string ProjectGUID { get; set; }

        /// <summary>
        /// Each read goes back to the current Xm8State, so the value follows that state rather than
        /// being fixed when the task is built.
        /// </summary>
        public int InstanceId => _xm8Operations.Xm8State.Instance;

        public string UserCode => _xm8Operations.Xm8State.UserCode;

        public long UserXid => _xm8Operations.Xm8State.UserXid;
        public bool BypassWifiOnly { get; set; }

        public SaveProjectQueueTask(IXm8EstimateOperations xm8Operations,
            INetworkErrorBridge<IProjectApi> bridge)
        {
            _xm8Operations = xm8Operations;
            _bridge = bridge;

            // The messenger is registered before it is resolved, so Resolve can find a hub even if
            // nothing registered one earlier.
            TinyMessengerUtil.RegisterTinyMessengerIfNeeded();
            _messageHub = IoCContainer.Instance.Resolve<ITinyMessengerHub>();
        }

        public async Task<EstimateQueueTaskResult> Process(IProgress<float> progress)
        {
            // Throws InvalidOperationException before any table or network access if the GUID is
            // blank or progress is null.
            ValidateRequiredFields(progress);

            string profileCode;
            string projectCode;
            _xm8Operations.GetProfileAndProjectCodes(ProjectGUID, out profileCode, out projectCode);
            var projectBytes = LoadProjectBytes(profileCode, projectCode);

            var response = await PerformNetworkCallAndCheckForErrors(projectBytes, progress);

            ProcessUploadResponse(response);

            return new EstimateQueueTaskResult {Type = EstimateQueueBridgeResult.Success};
        }

        private async Task<ProjectResponse> PerformNetworkCallAndCheckForErrors(byte[] projectBytes, IProgress<float> progress)
        {
            // The whole estimate is sent as bytes together with the instance id, and the bridge
            // reports upload progress.
            var response = await _bridge.Execute(api => api.Save(projectBytes, InstanceId), progress);

            string profileCode;
            string projectCode;
            _xm8Operations.GetProfileAndProjectCodes(ProjectGUID, out profileCode, out projectCode);
            
            // Statuses are checked before error codes. LockBroken and Closed first update the
            // local project status and then throw; Reassigned throws with no local change.
            if (response.ProjectStatus == ProjectStatus.LockBroken)
            {
                _xm8Operations.SetBrokenLockProjectStatus(_xm8Operations.GetEstKey(profileCode, projectCode));
                throw new ProjectStatusBrokenException(response.ErrorMessage);
            }

            if (response.ProjectStatus == ProjectStatus.Closed)
            {
                _xm8Operations.SetClosedProjectStatus(_xm8Operations.GetEstKey(profileCode, projectCode));
                throw new ProjectStatusClosedException(response.ErrorMessage);
            }

            if (response.ProjectStatus == ProjectStatus.Reassigned)
            {
                throw new ProjectStatusReassignedException(response.ErrorMessage);
            }

            // Error code 704 is checked before the general message test, so it raises
            // ProjectSaveFailedException even when ErrorMessage is also set.
            if ((int)response.ErrorCode == 704)
            {
                throw new ProjectSaveFailedException(response.ErrorMessage);
            }

            // Any other non-empty error message becomes an Unknown NetworkTaskException; only a
            // response with no message is returned.
            if (!string.IsNullOrEmpty(response.ErrorMessage))
            {
                throw new NetworkTaskException(NetworkTaskException.ErrorType.Unknown, response.ErrorMessage);
            }

            return response;
        }

        private void ProcessUploadResponse(ProjectResponse response)
        {
            // The GUID is removed from the dirty set before the response is applied, so it stays
            // removed even if the save further down throws.
            DirtyEstimateContainer.Instance.RemoveEstimateGuid(ProjectGUID);

            bool wasClaimNumberChanged = false;
            bool wasGuidChanged = false;

            string profileCode;
            string projectCode;
            _xm8Operations.GetProfileAndProjectCodes(ProjectGUID, out profileCode, out projectCode);


            // If the server returns no estimate data, only the record update at the end runs.
            if (response.ProjectEstData != null)
            {
                var returnedEstData = new EstData(_xm8Operations.Xm8State);
                returnedEstData.EstimateDoc.Load(response.ProjectEstData, true);

                // The returned estimate is compared with the local codes and GUID. For example, a
                // local project code "A1" and a returned ProjCode "A2" means the claim number was
                // changed.
                wasClaimNumberChanged = returnedEstData.EstimateDoc.Info.ProjCode != projectCode;
                wasGuidChanged = returnedEstData.EstimateDoc.Info.ProjectGUID != ProjectGUID;

                if (wasClaimNumberChanged || wasGuidChanged)
                {
                    // A GUID change wins over a code change: if both changed, only the new-GUID
                    // message is sent. In both cases the local estimate is not saved here; the raw
                    // returned data goes out in the message.
                    if (wasGuidChanged)
                    {
                        _messageHub.PublishAsync(new ProjectUpdatedWithNewGuidMessage(this, ProjectGUID, projectCode, profileCode, response.ProjectEstData, InstanceId, UserCode));
                    }
                    else
                    {
                        _messageHub.PublishAsync(new ProjectUpdatedWithNewCodeMessage(this, projectCode, profileCode, response.ProjectEstData, InstanceId, UserCode));
                    }

                    // ProjectGUID is replaced only after the message is built, so the message
                    // carries the old GUID and the task then points at the new one.
                    ProjectGUID = returnedEstData.EstimateDoc.Info.ProjectGUID;
                }
                else
                {
                    // The estimate is saved locally only when both code and GUID are unchanged,
                    // and a failed save raises an Unknown error.
                    var wasSaved = _xm8Operations.SaveEstimate(returnedEstData);
                    if (!wasSaved)
                    {
                        throw new NetworkTaskException(NetworkTaskException.ErrorType.Unknown, "An unhandled error occured while processing a queue item.");
                    }

                    _messageHub.PublishAsync(new ProjectUpdatedMessage(this, ProjectGUID, projectCode, profileCode));
                }
            }

            // The record is updated under the old key only if code and GUID are unchanged, and
            // this also runs when the server returned no estimate data.
            if (!wasClaimNumberChanged && !wasGuidChanged)
            {
                _xm8Operations.UpdateEstimateRecord(_xm8Operations.GetEstKey(profileCode, projectCode), response.CheckedOutBy, response.DateTimeLastSynced);
            }
        }

        /// <summary>
        /// Checks that Process needs before it does anything; a whitespace-only GUID fails the same
        /// as a null one.
        /// </summary>
        private void ValidateRequiredFields(IProgress<float> progress)
        {
            if (string.IsNullOrWhiteSpace(ProjectGUID))
            {
                throw new InvalidOperationException("ProjectGUID cannot be null or empty in the QueueItem.");
            }

            if (progress == null)
            {
                throw new InvalidOperationException("Progress cannot be null.");
            }
        }

        /// <summary>
        /// Only InvalidOperationException is wrapped as CouldNotLoadProject; any other exception
        /// from the table passes through unchanged.
        /// </summary>
        private byte[] LoadProjectBytes(string profileCode, string projectCode)
        {
            try
            {
                return _xm8Operations.LoadEstBytesFromTable(_xm8Operations.GetEstKey(profileCode, projectCode));
            }
            catch (InvalidOperationException ex)
            {
                throw new SyncQueueTaskException(SyncQueueTaskException.ErrorType.CouldNotLoadProject, ex.Message, ex);
            }
        }

        /// <summary>
        /// Equality depends only on Type, not on ProjectGUID or the user.
        /// </summary>
        public bool Equals(IEstimateQueueTaskData other)
        {
            return Type == other.Type;
        }

        /// <summary>
        /// Looks up the profile and project codes again on every call, so the text shows the codes
        /// for the current ProjectGUID.
        /// </summary>
        public override string ToString()
        {
            string profileCode;
            string projectCode;
            _xm8Operations.GetProfileAndProjectCodes(ProjectGUID, out profileCode, out projectCode);

            return $"{"profileCode"}: {profileCode} {"projectCode"}: {projectCode} {"ProjectGUID"}: {ProjectGUID} " +
                   $" {"InstanceId"}: {InstanceId} {"UserCode"}: {UserCode} {"UserXid"}: {UserXid} {"Type"}: {Type}";
        }
    }
}
