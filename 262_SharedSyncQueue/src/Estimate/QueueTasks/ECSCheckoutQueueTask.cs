/*
 * Checks out an estimate's project by calling the injected CheckoutProjectModel with this task's
 * key and current instance. A NetworkTaskException becomes a Requeue result. Validation needs a
 * non-empty EstKey and a non-null bridge before the model is called.
 */
using System;
using System.Threading.Tasks;
using Core.Interface.Database;
using Core.Interface.ITables;
using Shared.Networking.Api;
using Shared.Networking.Bridge;
using Shared.Networking.Errors;
using Shared.Project.Checkout;
using Shared.SyncQueue.Interfaces.Estimate;
using Shared.SyncQueue.Interfaces.Shared;
using Ixrerio.Interface.ITables;
using Xm8Operations;
using Constants = Core.Data.Constants;

namespace Shared.SyncQueue.Estimate.QueueTasks
{
	public class ECSCheckoutQueueTask : IEstimateQueueTask, IEstimateCheckinTaskData
	{
		private readonly IXm8EstimateOperations _xm8Operations;
		private readonly INetworkErrorBridge<IProjectApi> _bridge;

		public EstimateKeyPlus EstKey { get; set; }
		public bool RetainProjectStatus { get; set; }
		public int InstanceId => _xm8Operations.Xm8State.Instance;
		public string UserCode => _xm8Operations.Xm8State.UserCode;
		public long UserXid => _xm8Operations.Xm8State.UserXid;
		public bool BypassWifiOnly { get; set; }
		public CheckoutProjectModel Model { get; set; }

		public EstimateQueueTaskType Type { get; } = EstimateQueueTaskType.ECSCheckout;

		public ECSCheckoutQueueTask(IXm8EstimateOperations xm8Operations, CheckoutProjectModel model, INetworkErrorBridge<IProjectApi> bridge)
		{
			_xm8Operations = xm8Operations;
			Model = model;
			_bridge = bridge;
		}

		/// <summary>
		/// Checks out project using the API.
		/// </summary>
		public async Task<EstimateQueueTaskResult> Process(IProgress<float> progress)
		{
			// Validation failures throw instead of returning a result.
			ValidateFields();

			try
			{
				// InstanceId is read from Xm8State at this moment, not when the task was queued.
				await Model.CheckoutProject(EstKey, InstanceId);
				return new EstimateQueueTaskResult {
					Type = EstimateQueueBridgeResult.Success
				};
			}
			catch (NetworkTaskException)
			{
				// Only NetworkTaskException maps to Requeue; any other exception from the checkout
				// propagates to the caller.
				return new EstimateQueueTaskResult {
					Type = EstimateQueueBridgeResult.Requeue
				};
			}
		}

		private void ValidateFields()
		{
			if (EstKey.IsNullOrEmpty())
			{
				throw new System.InvalidOperationException("EstKey cannot be null or empty in the QueueItem.");
			}

			if (_bridge == null)
			{
				throw new System.InvalidOperationException("Bridge cannot be null or empty.");
			}
		}

		/// <summary>
		/// Equality depends only on Type, so any two ECSCheckout tasks compare equal.
		/// </summary>
		public bool Equals(IEstimateQueueTaskData other)
		{
			return Type == other.Type;
		}

		/// <summary>
		/// Builds a log string from the estimate key, instance, user code, user id and task type.
		/// </summary>
		public override string ToString() {
			             return 
            $"EstKey: {EstKey.ToKey()} " +
					 $" {nameof(InstanceId)}: {InstanceId} {nameof(UserCode)}: {UserCode} {nameof(UserXid)}: {UserXid} {nameof(Type)}: {Type}";
		}
    }
}
