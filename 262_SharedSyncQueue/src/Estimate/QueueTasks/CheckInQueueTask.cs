/*
 * Checks an estimate back in with the server as a sync queue task and, when the server accepts,
 * removes the estimate from the local database. Process first validates the estimate key and the
 * bridge. It then looks at a snapshot of the estimate queue and requeues itself while more than
 * one queued item shares this estimate key. Otherwise it calls the check-in API and maps the
 * response: a write-lock failure requeues, and not-found, Broken, Reassigned or Closed update the
 * local project status and throw a matching exception. Any other error message throws a
 * NetworkTaskException, and instance, user code and user ID are read live from the shared
 * Xm8State.
 */
using System;
using System.Linq;
using System.Threading.Tasks;

using Shared.SyncQueue.Interfaces.Estimate;
using TinyMessenger;

using Shared.SyncQueue.Interfaces.Shared;

using Shared.Networking.Bridge;
using Shared.Networking.Errors;
using Shared.Networking.Api;
using Shared.Networking.Utils;
using Shared.Managers;
using Shared.Logging;
using Shared.IoC;
using Shared.Interfaces;

using Xm8Operations;

using Ixrerio.Interface.ITables;
using Ixrerio.Data.NetworkingModels;
using Jalterel.Core.Project;
using Shared.Messages;

namespace Shared.SyncQueue.Estimate.QueueTasks
{
	public class CheckInQueueTask : IEstimateQueueTask, IEstimateCheckinTaskData
	{

		private readonly IXm8EstimateOperations _xm8Operations;
		private readonly INetworkErrorBridge<IProjectApi> _bridge;

		private readonly ITinyMessengerHub _messengerHub;



		public EstimateKeyPlus EstKey { get; set; }
		public bool RetainProjectStatus { get; set; }
		public int InstanceId { get { return _xm8Operations.Xm8State.Instance; } }
		public string UserCode { get { return _xm8Operations.Xm8State.UserCode; } }
		public long UserXid { get { return _xm8Operations.Xm8State.UserXid; } }
		public bool BypassWifiOnly { get; set; }

		public EstimateQueueTaskType Type {
			get;
		} = EstimateQueueTaskType.CheckIn;

		public CheckInQueueTask(
					IXm8EstimateOperations xm8Operations,
					INetworkErrorBridge<IProjectApi> bridge)
		{
			_xm8Operations = xm8Operations;
			_bridge = bridge;

			_messengerHub = IoC.IoCContainer.Instance.Resolve<ITinyMessengerHub>();
		}

		public async Task<EstimateQueueTaskResult> Process(IProgress<float> progress)
		{
			ValidateFields();

            //check for another checkout/in active
            var matchingEstkeyItems = IoCContainer.Instance
                                                .Resolve<IQueueManager<SyncQueue.Interfaces.Estimate.IEstimateQueueItem>>()
                                                .QueuedItemsSnapshot
                                                .Where(item => item.EstKey.CompareEstKeys(EstKey) == 0); // == 0 if keys match
            // More than one matching item means other work for this estimate is still queued. The
            // task types are joined into one string such as " CheckIn  UploadAttachmentAWS " for
            // the log, and Requeued is returned without contacting the server.
            if (matchingEstkeyItems.Count() > 1)
            {
                var taskTypes = "";
                foreach (var type in matchingEstkeyItems.SelectMany(item => item.Tasks))
                {
                    taskTypes += $" {type.Type} ";
                }
                IoCContainer.Instance.Resolve<IMobileLogger>().Log(MessageLevel.Debug, MessageSensitivity.None, "Attempted to process a " + Type.ToString() + " while there were other items in the queue. Estimate key:" + EstKey.ToKey() + ", TypesInQueue: "+ taskTypes);

                return new EstimateQueueTaskResult()
                {
                    Type = EstimateQueueBridgeResult.Requeued
                };
            }

            await Process();

			return new EstimateQueueTaskResult()
			{
				Type = EstimateQueueBridgeResult.Success
			};
		}

		private async Task Process()
		{

			var result = await _bridge.Execute(api => api.Checkin(EstKey?.ProjectID, RetainProjectStatus, InstanceId));

			// The write-lock check runs before the not-found and status checks, so a lock failure
			// is always retried through a Requeue exception whatever status the response carries.
			if (_xm8Operations.IsResponseWriteLockFailure(result))
			{
				throw new SyncQueueTaskException(
					SyncQueueTaskException.ErrorType.Requeue,
					result.ErrorMessage);
			}

			if (result.ErrorCode == ErrorCode.ProjectNotFoundIn)
			{
				_xm8Operations.SetProjectNotFoundProjectStatus(EstKey);

				throw new ProjectStatusProjectNotFoundException(result.ErrorMessage);
			}
			else if (result.ProjectStatus == ProjectStatus.Broken)
			{
				_xm8Operations.SetBrokenLockProjectStatus(EstKey);

				throw new ProjectStatusBrokenException(result.ErrorMessage);
			}
			else if (result.ProjectStatus == ProjectStatus.Reassigned)
			{
				_xm8Operations.SetReassignedProjectStatus(EstKey);

				throw new ProjectStatusReassignedException(result.ErrorMessage);
			}
			else if (result.ProjectStatus == ProjectStatus.Closed)
			{
				_xm8Operations.SetClosedProjectStatus(EstKey);

				// The closed message is published without being awaited, before the exception is
				// thrown.
				_messengerHub.PublishAsync(new AssignmentClosedMessage(this, isMessageProcessed: false, EstKey));

				throw new ProjectStatusClosedException(result.ErrorMessage);
			}
			else if (!string.IsNullOrWhiteSpace(result.ErrorMessage))
			{
				throw new NetworkTaskException(NetworkTaskException.ErrorType.InvalidRequest, result.ErrorMessage);
			}


			// Reached only when none of the checks above threw, so the local estimate is kept
			// whenever the check-in is rejected.
			_xm8Operations.DeleteEstimateFromDB(EstKey);
		}

		private void ValidateFields()
		{
			if (EstKey.IsNullOrEmpty())
			{
				throw new InvalidOperationException("EstKey cannot be null or empty in the QueueItem.");
			}

			if (_bridge is null)
			{
				throw new InvalidOperationException("Bridge cannot be null or empty.");
			}
		}

		/// <summary>
		/// Only the task type is compared, so any two check-in tasks count as equal whatever their
		/// estimate keys.
		/// </summary>
		public bool Equals(IEstimateQueueTaskData other)
		{
			return Type == other.Type;
		}

		public override string ToString()
		{
			return $"EstKey: {EstKey.ToKey() } " + string.Format(" {0}: {1} {2}: {3} {4}: {5} {6}: {7}", nameof(InstanceId), InstanceId, nameof(UserCode), UserCode, nameof(UserXid), UserXid, nameof(Type), Type);
		}
	}
}
