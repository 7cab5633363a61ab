using System;
using System.Threading.Tasks;
using Xm8Operations;
using Ixrerio.Interface.ITables;
using Shared.SyncQueue.Interfaces.Estimate;
using Shared.SyncQueue.Interfaces.Estimate.Results;
using Shared.SyncQueue.Interfaces.Shared;
using Shared.Project;
using Core.Sys.XactDocs;
using Shared.Messages;
using Shared.Logging;
using Shared.Networking.Api;
using Shared.Networking.Errors;
using Shared.ProjectDuplicator;
using Shared.IoC;
using Shared.Project.Sync;
using Shared.Networking.Bridge;
using Ixrerio.Data.NetworkingModels;
using Ixrerio.Busi.EstimateData;
using Jalterel.Core.Project;
using Shared.Util;
using TinyMessenger;

namespace Shared.SyncQueue.Estimate.QueueTasks {

	/// <summary>
	/// Saves a project and updates its status for the data we find on the Ixrerio. If an error occurs, a few different events can happen
	/// to demonstrate the issue found when the queue item failed to complete.
	/// </summary>
	public class SaveProjectQueueTask : IEstimateQueueTask, IEstimateQueueTaskData {

		// This is the operations we perform on data specific to ixrerio that require a specified state.
		private readonly IXm8EstimateOperations _xm8Operations;

		// Error bridge to perform throttling logic for network calls
		private readonly INetworkErrorBridge<IProjectApi> _bridge;
		/// <summary>
		/// Hub used to announce closed, updated and re-keyed projects; publishes are
		/// fire-and-forget and never awaited here.
		/// </summary>
		private readonly ITinyMessengerHub _messageHub;

		/// <summary>
		/// Never assigned in the shown code, so it keeps the enum's default value, and Equals and
		/// the log messages see that value.
		/// </summary>
		public EstimateQueueTaskType Type { get; }

		#region IEstimateQueueTaskData

		// Primary key
		public EstimateKeyPlus EstKey { get; set; }

		/// <summary>
		/// The user's instance ID
		/// </summary>
		public int InstanceId => _xm8Operations.Xm8State.Instance;

		/// <summary>
		/// The user's user code
		/// </summary>
		public string UserCode => _xm8Operations.Xm8State.UserCode;

		/// <summary>
		/// The user's unique id
		/// </summary>
		public long UserXid => _xm8Operations.Xm8State.UserXid;

		/// <summary>
		/// Flag used to perform the queue item regardless of the user's advanced settings
		/// </summary>
		public bool BypassWifiOnly { get; set; }

		#endregion

		/// <summary>
		/// The messenger is registered before resolving so the hub exists even when this task is
		/// built before anything else has set it up.
		/// </summary>
		public SaveProjectQueueTask(IXm8EstimateOperations xm8Operations, INetworkErrorBridge<IProjectApi> bridge) {

			// Assigns
			_xm8Operations = xm8Operations;
			_bridge = bridge;

			// Create
			TinyMessengerUtil.RegisterTinyMessengerIfNeeded();
			_messageHub = IoCContainer.Instance.Resolve<ITinyMessengerHub>();
		}

		/// <summary>
		/// Processess the logic for saving a project
		/// </summary>
		/// <param name="progress">Upload Progress Indicator</param>
		/// <returns>Success if no errors</returns>
		public async Task<EstimateQueueTaskResult> Process(IProgress<float> progress) {

			// Have required data?
			ValidateRequiredFields(progress);

			// Perform network request
			ProcessUploadResponse(await PerformNetworkCall(progress));

			// just return success because before of the formatting around the errors with the queue item we will sync the results if we were able to detect all the error types correctly before
			return new EstimateQueueTaskResult { Type = EstimateQueueBridgeResult.Success };
		}

		/// <summary>
		/// Performs network call corresponding to the data provided in the queue item.
		/// Logs exceptions and errors for the calls.
		/// </summary>
		/// <param name="progress">Upload Progress Indicator</param>
		/// <returns>Api response</returns>
		private async Task<ProjectResponse> PerformNetworkCall(IProgress<float> progress) {

			// Load data
			var projectBytes = LoadProjectBytes(EstKey);

			// Get our state manager that will tell us if this upload is a duplication
			var duplicationStateManager = new ProjectDuplicationStateManager();
			// Asked once per run; the same answer picks the API call and also decides whether
			// error 701 counts as "project not found" below.
			var isDuplicatingProject = duplicationStateManager.IsProjectBeingDuplicated(EstKey.ProjectID);

			// Perform the proper action
			ProjectResponse projectResponse;
			// A duplication upload sends the original GUID along with the bytes; a plain save
			// sends only the bytes and instance.
			if (isDuplicatingProject) {

				// Get the original GUID that we used to originally make the duplication call
				var originalGuid = duplicationStateManager.GetGuidBeingUsedToDuplicateProject(EstKey.ProjectID);

				// Make our network call for duplication
				projectResponse = await _bridge.Execute<ProjectResponse>(
					api => api.LocalProjectDuplicated(originalGuid, EstKey.ProjectName, EstKey.ProfileCode, projectBytes, InstanceId),
					progress);

				// Check if we actually uploaded! If we failed for whatever reason, we want to make sure we don't duplicate the project again.
				if (projectResponse.ErrorCode == ErrorCode.NONE) {
					// The stored GUID is cleared only on success, so a failed duplication retries
					// with the same GUID instead of starting a new duplicate.
					duplicationStateManager.SetGuidBeingUsedToDuplicateProject(estimateGuid: EstKey.ProjectID, guidBeingUsed: null);
				}
			} else {

				// Make our network call for a save regularly
				projectResponse = await _bridge.Execute<ProjectResponse>(
					api => api.Save(projectBytes, InstanceId),
					progress);
			}

			// Check for errors
			CheckForErrors(projectResponse, isDuplicatingProject);

			// Return our response
			return projectResponse;
		}

		/// <summary>
		/// Checks the response from the backend for any errors
		/// </summary>
		/// <param name="response">Response from the backend</param>
		private void CheckForErrors(ProjectResponse response, bool isDuplicatingProject) {

			// Skipped while duplicating, since the server may not know the project yet; a 701 then
			// falls through to the later checks.
			if ((int)response.ErrorCode == 701 && !isDuplicatingProject) { // Project not found
				_xm8Operations.SetProjectNotFoundProjectStatus(EstKey);
				throw new ProjectStatusProjectNotFoundException(response.ErrorMessage);

			} else if (response.ProjectStatus == ProjectStatus.ERR_OCC) { // Broken Lock
				_xm8Operations.SetBrokenLockProjectStatus(EstKey);
				throw new ProjectStatusBrokenException(response.ErrorMessage);

			} else if (response.ProjectStatus == ProjectStatus.ABORT) { // Reassigned
				_xm8Operations.SetReassignedProjectStatus(EstKey);
				throw new ProjectStatusReassignedException(response.ErrorMessage);

			} else if (response.ProjectStatus == ProjectStatus.CLOSED) { // Closed
				_xm8Operations.SetClosedProjectStatus(EstKey);
				// Only the closed case tells the rest of the app, so open assignment screens can
				// react; the other statuses just mark the record.
				_messageHub.PublishAsync(new AssignmentClosedMessage(sender: this, isCancellation: false, estimate: EstKey));
				throw new ProjectStatusClosedException(response.ErrorMessage);

			} else if ((int)response.ErrorCode == 704) { // Not Saved
				throw new ProjectSaveFailedException(response.ErrorMessage);

			} else if (!string.IsNullOrEmpty(response.ErrorMessage)) {
				throw new NetworkTaskException(NetworkTaskException.ErrorType.NetworkError, response.ErrorMessage);
			}
		}

		/// <summary>
		/// Updates the appropriate data from the api response. Logs and exceptions.
		/// </summary>
		/// <param name="response">Api response</param>
		private void ProcessUploadResponse(ProjectResponse response) {

			// Remove estimate guid from dirty estimate container
			DirtyEstimateContainer.Instance.RemoveEstimateGuid(EstKey);

			// Grab data from backend response
			var isUpdatedProjectCode = false;
			// Both flags start false, so a response with no estimate data still updates the record
			// using the current key.
			var isUpdatedProjectGuid = false;
			if (response.ProjectEstData != null) {

				// Convert to EstData
				var estimateData = new EstData(_xm8Operations.Xm8State);
				// The returned bytes are parsed with the current user's state so the new code and
				// GUID can be compared with the queued key.
				estimateData.EstimateDoc.Load(response.ProjectEstData, true);

				// Log to ensure bytes we're saving match our response status
				var logger = IoCContainer.Instance.Resolve<IMobileLogger>();
				logger.Log(
					level: MessageLevel.Info,
					sensitivity: MessageSensitivity.Neutral,
					message: $"After saving a project the estimate status is: {estimateData.EstimateDoc.Info.Status} and the response status is: {response.ProjectStatus}");

				// Check if project code was updated
				isUpdatedProjectCode = estimateData.EstimateDoc.Info.ProjCode != EstKey.ProjectName;

				// Check if project guid was updated
				isUpdatedProjectGuid = estimateData.EstimateDoc.Info.ProjectGUID != EstKey.ProjectID;

				// When the server re-keyed the project, the local save is skipped and listeners
				// get the bytes to handle under the new key.
				if (isUpdatedProjectCode || isUpdatedProjectGuid) {

					// Log that we're aborting sync
					if (isUpdatedProjectGuid) {
						// A GUID change takes precedence over a code change; when both differ,
						// only the GUID message is published.
						logger.Log(
							level: MessageLevel.Warning,
							sensitivity: MessageSensitivity.CustomerProvided,
							message: $"Failed to process a {Type.ToString()}. Project updated with new GUID: {estimateData.EstimateDoc.Info.ProjectGUID}. Original project GUID: {EstKey.ProjectID}");

						// Publish a message letting the user know that a project has been updated
						_messageHub.PublishAsync(new ProjectUpdatedWithNewGuidMessage(
							sender: this,
							estimateKeyPlus: EstKey,
							projectBytes: response.ProjectEstData,
							instanceId: InstanceId,
							userCode: UserCode));

					} else {

						// Log that we're aborting sync
						logger.Log(
							level: MessageLevel.Warning,
							sensitivity: MessageSensitivity.External,
							message: $"Failed to process a {Type.ToString()}. Project updated with new code: {estimateData.EstimateDoc.Info.ProjCode}. Original project code: {EstKey.ProjectName}");

						// Publish a message letting the user know that a project has been updated
						_messageHub.PublishAsync(new ProjectUpdatedWithNewCodeMessage(
							sender: this,
							estimateKeyPlus: EstKey,
							projectBytes: response.ProjectEstData,
							instanceId: InstanceId,
							userCode: UserCode));
					}

					// Update new key
					EstKey = estimateData.ToKeyPlus();

				} else {

					// Save estimate data to database
					if (!_xm8Operations.SaveEstimate(estimateData))
						throw new NetworkTaskException(NetworkTaskException.ErrorType.NetworkError, "An unhandled error occured while processing a queue item.");

					// Publish a message
					_messageHub.PublishAsync(new ProjectUpdatedMessage(sender: this, key: EstKey));
				}
			}

			// Update record if necessary (we don't do this if we updated the data)
			if (!isUpdatedProjectCode && !isUpdatedProjectGuid) {
				// Runs whenever the key was unchanged, including when the response had no estimate
				// data.
				_xm8Operations.UpdateEstimateRecord(
					estKey: EstKey,
					checkedOutBy: response.CheckedOutBy,
					lastSyncTime: response.DateTimeLastSynced);
			}
		}

		/// <summary>
		/// Validates that required data is present on this object
		/// </summary>
		/// <param name="progress">Progress reporter</param>
		private void ValidateRequiredFields(IProgress<float> progress) {

			// Check that we have a valid estimate key before event queuing
			if (EstKey.IsNullOrEmpty())
				throw new InvalidOperationException("Estimate key cannot be null or empty in the QueueItem.");

			// Process reports into progress without a null check, so a missing reporter is
			// rejected up front.
			if (progress == null) throw new InvalidOperationException("Progress cannot be null.");
		}

		/// <summary>
		/// Loads the project bytes for the given estimate key and handles any encountered exceptions. Exceptions are logged and
		/// appropriate queue item exception rethrown.
		/// </summary>
		/// <param name="estKey">Estimate Key</param>
		/// <returns>Project bytes</returns>
		private byte[] LoadProjectBytes(EstimatePrimaryKey estKey) {
			// Only InvalidOperationException is turned into a file error; any other exception from
			// the load passes through unchanged.
			try {
				return _xm8Operations.LoadEstBytesFromTable(estKey);
			} catch (InvalidOperationException ex) {
				throw new SyncQueueTaskException(SyncQueueTaskException.ErrorType.FileError, ex.Message, ex);
			}
		}

		/// <summary>
		/// Determines whether the specified <see cref="T:System.Object"/> is equal to the current <see cref="T:System.Object"/>.
		/// </summary>
		/// <param name="other">The <see cref="T:System.Object"/> to compare with the current <see cref="T:System.Object"/>.</param>
		/// <returns>true if the specified object  is equal to the current object; otherwise, false.</returns>
		public bool Equals(IEstimateQueueTaskData other) {
			// Matches by task type only, so two saves for different projects compare as equal.
			return this.Type == other.Type;
		}

		/// <summary>
		/// Returns a <see cref="T:System.String"/> that represents the current <see cref="T:System.Object"/>.
		/// </summary>
		/// <returns>A <see cref="T:System.String"/> that represents the current <see cref="T:System.Object"/>.</returns>
		public override string ToString() {
			// Includes the user code, so these strings carry user details wherever they are
			// logged.
			return $"EstKey: {EstKey.ToKey()} " +
				$" {nameof(InstanceId)}: {InstanceId} " +
				$"{nameof(UserCode)}: {UserCode} " +
				$"{nameof(UserXid)}: {UserXid} " +
				$"{nameof(Type)}: {Type}";
		}
	}
}
