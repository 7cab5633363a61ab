/*
 * Completes an estimate's project through the project API and, on success, deletes the local
 * estimate. Process first checks the key and bridge, then looks at a snapshot of the estimate
 * queue; if more than one queued item has this EstKey, it logs their task types and asks for a
 * requeue without calling the API. Otherwise it sends Complete with the payload's geo coordinate
 * and payment-tracker flag. A write-lock failure, error code 701, or a broken, reassigned or
 * closed status each updates the local project status and throws a specific exception. The payload
 * travels as JSON through SerializePayload and DeserializePayload.
 */
using System.Linq;
using System.Threading.Tasks;
using Core.Data;
using Core.Interface.Database;
using Core.Interface.ITables;
using Core.Sys.Utility;
using Core.Sys.XactDocs;
using Core.Sys.Debugging;
using Core.Sys.PCL;
using Shared.Caching;
using Shared.Caching.Cache;
using Shared.Networking.Api;
using Shared.Networking.Bridge;
using Shared.Networking.Errors;
using Shared.Res;
using Shared.SyncQueue.Interfaces.Estimate;
using Shared.SyncQueue.Interfaces.Shared;
using TinyMessenger;
using Shared.Messages;
using Ixrerio.Interface.ITables;
using Ixrerio.Data.NetworkingModels;
using Xm8Operations;
using Shared.Logging;
using Shared.IoC;
using System;
using Shared.SyncQueue.Estimate.QueueTasks.Payloads;
using Shared.SyncQueue.Shared.Serializer;
using Jalterel.Core.Project;

namespace Shared.SyncQueue.Estimate.QueueTasks
{
	public class CompleteProjectQueueTask : IEstimateQueueTask, IEstimateQueueTaskData, IPayloadContainer<CompleteProjectQueueTaskPayload>, IPayloadSerializer
	{
		private readonly IXm8EstimateOperations _xm8Operations;
		private readonly INetworkErrorBridge<IProjectApi> _bridge;
		private readonly ITinyMessengerHub _messengerHub;

		/// <summary>
		/// Settable and defaults to Complete; Process sends the create-field-assignment flag only
		/// when this is CompleteCreateFA.
		/// </summary>
		public EstimateQueueTaskType Type { get; set; } = EstimateQueueTaskType.Complete;
		public EstimateKeyPlus EstKey { get; set; }
		public bool BypassWifiOnly { get; set; }
		/// <summary>
		/// These three values are read from Xm8State on every access, so they follow the current
		/// state rather than the state when the task was created.
		/// </summary>
		public int InstanceId => _xm8Operations.Xm8State.Instance;
		public string UserCode => _xm8Operations.Xm8State.UserCode;
		public long UserXid => _xm8Operations.Xm8State.UserXid;
		public CompleteProjectQueueTaskPayload Payload { get; set; }

		public CompleteProjectQueueTask(IXm8EstimateOperations xm8Operations, INetworkErrorBridge<IProjectApi> bridge)
		{
			_xm8Operations = xm8Operations;
			_bridge = bridge;
			// The hub comes from the container at construction, and Process uses it only to
			// announce a closed project.
			_messengerHub = IoCContainer.Instance.Resolve<ITinyMessengerHub>();
		}

		/// <summary>
		/// Completes the Project using the Api.
		/// </summary>
		/// <param name="progress"></param>
		public async Task<EstimateQueueTaskResult> Process(IProgress<float> progress)
		{
			ValidateQueueItem();
			ValidateProjectTask();

			var queueManager = IoCContainer.Instance.Resolve<Interfaces.Shared.IQueueManager<IEstimateQueueItem>>();
			// Deferred query over the snapshot; Count and SelectMany below each enumerate it
			// again.
			var taskItems = queueManager.QueuedItemsSnapshot.Where(item => item.EstKey.CompareEstKeys(EstKey) == 0);

			// Example: two queued items sharing this key give Requeue, and Complete is not sent.
			if (taskItems.Count() > 1)
			{
				var taskTypes = "";
				foreach (var task in taskItems.SelectMany(item => item.Tasks))
				{
					taskTypes += $" {task.Type} ";
				}

				IoCContainer.Instance.Resolve<IMobileLogger>()
					.Log(MessageLevel.Warning, MessageSensitivity.None, $"Attempted to process a {Type.ToString()} while there were other items in the queue. Estimate key:{EstKey.ToKey()}, TypesInQueue: {taskTypes}");
				return new EstimateQueueTaskResult {
					Type = EstimateQueueBridgeResult.Requeue
				};
			}

			var createFieldAssignment = Type == EstimateQueueTaskType.CompleteCreateFA;

            // With a null Payload, the encoder gets a null coordinate and the payment-tracker flag
            // is false.
            var encoder = new GeoCoordinateJsonEncoder(Payload?.GeoCoordinate);
            var initiatedFromPaymentTracker = Payload?.InitiatedFromPaymentTracker ?? false;

            
            // EstKey is non-null here because ValidateQueueItem has already passed.
            var response = await _bridge.Execute(api => api.Complete(createFieldAssignment, initiatedFromPaymentTracker, EstKey?.ProjectID, InstanceId, encoder), progress);

			// The checks run in order and the first match throws, so a write-lock failure wins
			// over any status in the same response.
			if (_xm8Operations.IsResponseWriteLockFailure(response))
			{
				throw new SyncQueueTaskException(
					SyncQueueTaskException.ErrorType.ProjectWriteLockFailed,
					response.ErrorMessage);
			}

			if (response.ErrorCode == 701) //project not found
			{
				// The not-found status is stored locally before the exception leaves Process.
				_xm8Operations.SetProjectNotFoundProjectStatus(EstKey);
				throw new ProjectStatusProjectNotFoundException(response.ErrorMessage);
			}

			if (response.ProjectStatus == ProjectStatus.PROJ_CHECKOUT_BROKEN)
			{
				_xm8Operations.SetBrokenLockProjectStatus(EstKey);
				throw new ProjectStatusBrokenException(response.ErrorMessage);
			}

			if (response.ProjectStatus == ProjectStatus.PROJ_REASSIGNED)
			{
				_xm8Operations.SetReassignedProjectStatus(EstKey);
				throw new ProjectStatusReassignedException(response.ErrorMessage);
			}

			if (response.ProjectStatus == ProjectStatus.PROJ_CLOSED)
			{
				_xm8Operations.SetClosedProjectStatus(EstKey);
				// The closed message is published without being awaited, and the exception
				// follows.
				_messengerHub.PublishAsync(new AssignmentClosedMessage(this, false, EstKey));
				throw new ProjectStatusClosedException(response.ErrorMessage);
			}

			// The estimate is deleted only when the response has a blank error message and none of
			// the checks above matched; any other message becomes a generic error.
			if (string.IsNullOrWhiteSpace(response.ErrorMessage))
			{
				_xm8Operations.DeleteEstimateFromDB(EstKey);
			}
			else
			{
				throw new NetworkTaskException(NetworkTaskException.ErrorType.GenericErrorResponse, response.ErrorMessage);
			}

			return new EstimateQueueTaskResult {
				Type = EstimateQueueBridgeResult.Success
			};
		}

		private void ValidateQueueItem()
		{
			if (EstKey.IsNullOrEmpty())
			{
				throw new InvalidOperationException("EstKey cannot be null or empty in the QueueItem.");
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
		/// Only Type is compared, so two Complete tasks for different estimates are equal.
		/// </summary>
		public bool Equals(IEstimateQueueTaskData other)
		{
			return Type == other.Type;
		}
        
		public string SerializePayload()
		{
			return PayloadJsonSerializer.Instance.Serialize(Payload);
		}

		public void DeserializePayload(string str)
		{
			Payload = PayloadJsonSerializer.Instance.Deserialize<CompleteProjectQueueTaskPayload>(str);
		}
	}
}
