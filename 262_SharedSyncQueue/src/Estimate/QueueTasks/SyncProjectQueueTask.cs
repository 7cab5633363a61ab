using System;
using System.Threading.Tasks;
using Shared.IoC;
using Shared.Logging;
using Shared.Messages;
using Shared.Networking.Api;
using Shared.Networking.Bridge;
using Shared.Networking.Errors;
using Shared.Project;
using Shared.Project.Sync;
using Shared.SyncQueue.Interfaces.Estimate;
using Shared.SyncQueue.Interfaces.Estimate.Results;
using Shared.SyncQueue.Interfaces.Shared;
using Shared.Util;
using TinyMessenger;
using Jalterel.Core.Project;
using Ixrerio.Data.NetworkingModels;
using Ixrerio.Interface.ITables;
using Xm8Operations;


namespace Shared.SyncQueue.Estimate.QueueTasks {

	/// <summary>
	/// Syncs a project and updates its status for the data we find on the Ixrerio. If an error occurs, a few different events can happen
	/// to demonstrate the issue found when the queue item failed to complete.
	/// </summary>
	public class SyncProjectQueueTask : IEstimateQueueTask, IEstimateQueueTaskData {

		// This is the operations we perform on data specific to ixrerio that require a specified state.
		private readonly IXm8EstimateOperations _xm8EstimateOperations;

		// Error bridge to perform throttling logic for network calls
		private readonly INetworkErrorBridge<ISyncApi> _bridge;
		/// <summary>
		/// Unlike the save task, this resolves the hub without registering it first, so it relies
		/// on the hub already being registered.
		/// </summary>
		private readonly ITinyMessengerHub _messageHub;

		#region IEstimateQueueTaskData

		// Primary key
		public EstimateKeyPlus EstKey { get; set; }

		/// <summary>
		/// The user's instance ID
		/// </summary>
		public int InstanceId => _xm8EstimateOperations.Xm8State.Instance;

		/// <summary>
		/// The user's user code
		/// </summary>
		public string UserCode => _xm8EstimateOperations.Xm8State.UserCode;

		/// <summary>
		/// The user's unique id
		/// </summary>
		public long UserXid => _xm8EstimateOperations.Xm8State.UserXid;

		/// <summary>
		/// Flag used to perform the queue item regardless of the user's advanced settings
		/// </summary>
		public bool BypassWifiOnly { get; set; }

		// Queue item type
		public EstimateQueueTaskType Type { get; } = EstimateQueueTaskType.SyncQueueTask;
		#endregion

		public SyncProjectQueueTask(IXm8EstimateOperations xm8EstimateOperations, INetworkErrorBridge<ISyncApi> bridge) {

			// Assigns
			_xm8EstimateOperations = xm8EstimateOperations;
			_bridge = bridge;

			// Grab message hub
			_messageHub = IoCContainer.Instance.Resolve<ITinyMessengerHub>();
		}

		/// <summary>
		/// Processess the logic for syncing a project
		/// </summary>
		/// <param name="progress">Download Progress Indicator</param>
		/// <returns>Success if no errors</returns>
		public async Task<EstimateQueueTaskResult> Process(IProgress<float> progress) {

			// Requires checks
			ValidateFields(progress);

			// Load the estimate data from the database
			string estimatePath;
			// Loaded only for its current status, which the server receives with the sync request;
			// the out value is the reason given when the load fails.
			var estimateData = _xm8EstimateOperations.LoadEstDataFromTable(EstKey, out estimatePath);
			if (estimateData == null)
				throw new SyncQueueTaskException(SyncQueueTaskException.ErrorType.LocalError, estimatePath);
			var projectStatus = estimateData.EstimateDoc.Info.Status.ToString();

			// Perform network request
			var projectResponse = await _bridge.Execute<ProjectResponse>(
				api => api.GetProjectSyncData(EstKey?.ProjectID, InstanceId,
					projectStatus),
				progress);

			// Process response from the network request
			ProcessSyncResponse(projectResponse);

			// just return success because before of the formatting around the errors with the queue item we will sync the results if we were able to detect all the error types correctly before
			return new EstimateQueueTaskResult { Type = EstimateQueueBridgeResult.Success };
		}

		/// <summary>
		/// Validates that requeired fields are set for this queue task
		/// </summary>
		private void ValidateFields(IProgress<float> progress) {
			// Checked before the bridge, so a task with an empty key fails whatever else is set.
			if (EstKey.IsNullOrEmpty())
				throw new InvalidOperationException("Estimate key cannot be null or empty in the QueueItem.");

			if (progress == null)
				throw new InvalidOperationException("Progress cannot be null.");

			if (_bridge == null)
				throw new InvalidOperationException("Bridge cannot be null or empty.");
		}

		/// <summary>
		/// Processes the response from the Api service and resolves
		/// conflicts when appropriate.
		/// </summary>
		/// <param name="response">Api response</param>
		private void ProcessSyncResponse(ProjectResponse response) {

			CheckForErrors(response);

			// Resolve conflicts with new data
			if (response.ProjectEstData != null) {
				// Runs only after CheckForErrors passes, so data from a closed, missing or
				// reassigned project is never merged.
				_xm8EstimateOperations.SyncProjectDoc(response.ProjectEstData, EstKey);

				// Publish a message
				_messageHub.PublishAsync(new ProjectUpdatedMessage(sender: this, key: EstKey));
			}
		}

		/// <summary>
		/// Checks the response from the backend for errors
		/// </summary>
		/// <param name="response">Response from the backend</param>
		private void CheckForErrors(ProjectResponse response) {

			// CLOSED is checked before 701 here, the reverse of the save task, so a closed project
			// that also reports 701 is announced as closed.
			if (response.ProjectStatus == ProjectStatus.CLOSED) { // Closed
				_xm8EstimateOperations.SetClosedProjectStatus(EstKey);
				_messageHub.PublishAsync(new AssignmentClosedMessage(sender: this, isCancellation: false, estimate: EstKey));
				throw new ProjectStatusClosedException(response.ErrorMessage);

			} else if ((int)response.ErrorCode == 701) { // Project not found
				_xm8EstimateOperations.SetProjectNotFoundProjectStatus(EstKey);
				throw new ProjectStatusProjectNotFoundException(response.ErrorMessage);

			} else if (response.ProjectStatus == ProjectStatus.ERR_OCC) { // Broken Lock
				_xm8EstimateOperations.SetBrokenLockProjectStatus(EstKey);
				throw new ProjectStatusBrokenException(response.ErrorMessage);

			} else if (response.ProjectStatus == ProjectStatus.ABORT) { // Reassigned
				_xm8EstimateOperations.SetReassignedProjectStatus(EstKey);
				throw new ProjectStatusReassignedException(response.ErrorMessage);

			} else if (!string.IsNullOrEmpty(response.ErrorMessage)) {
				throw new NetworkTaskException(NetworkTaskException.ErrorType.NetworkError, response.ErrorMessage);
			}
		}

		/// <summary>
		/// Determines whether the specified <see cref="T:System.Object"/> is equal to the current <see cref="T:System.Object"/>.
		/// </summary>
		/// <param name="other">The <see cref="T:System.Object"/> to compare with the current <see cref="T:System.Object"/>.</param>
		/// <returns>true if the specified object  is equal to the current object; otherwise, false.</returns>
		public bool Equals(IEstimateQueueTaskData other) {
			// Equality is by task type alone, not by project key.
			return this.Type == other.Type;
		}
	}
}
