/*
 * Asks the ECS API to update the estimate for this project, and reports failure as an
 * ECSCallEndpointFailed result instead of throwing. The environment name comes from the stored
 * ECSEnvironment instance data. If that value is an absolute URI, it is mapped back to its key in
 * the downloaded environment list. If nothing is stored, the first downloaded environment is saved
 * as the default. The inner Process wraps every failure as a NetworkTaskException, and the outer
 * Process catches it.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Core.Data;
using Core.Interface.Database;
using Core.Interface.ITables;
using Core.Sys.PCL;
using Core.Sys.Utility;
using Core.Sys.XactDocs;
using Shared.Caching;
using Shared.Caching.Cache;
using Shared.Networking.Api;
using Shared.Networking.Bridge;
using Shared.Networking.Errors;
using Shared.Res;
using Shared.SyncQueue.Interfaces.Estimate;
using Shared.SyncQueue.Interfaces.Shared;
using Ixrerio.Data.NetworkingModels;
using Ixrerio.Interface.ITables;
using Xm8Operations;
using Constants = Core.Data.Constants;

namespace Shared.SyncQueue.Estimate.QueueTasks
{
	public class ECSCallEndpointQueueTask : IEstimateQueueTask, IEstimateCheckinTaskData
	{
		private readonly IXm8EstimateOperations _xm8Operations;
		private readonly INetworkErrorBridge<IECSApi> _bridge;

		public EstimateKeyPlus EstKey { get; set; }
		public bool RetainProjectStatus { get; set; }
		public int InstanceId => _xm8Operations.Xm8State.Instance;
		public string UserCode => _xm8Operations.Xm8State.UserCode;
		public long UserXid => _xm8Operations.Xm8State.UserXid;
		public bool BypassWifiOnly { get; set; }

		public EstimateQueueTaskType Type { get; } = EstimateQueueTaskType.ECSCallEndpoint;

		public ECSCallEndpointQueueTask(IXm8EstimateOperations xm8Operations, INetworkErrorBridge<IECSApi> bridge)
		{
			_xm8Operations = xm8Operations;
			_bridge = bridge;
		}

		/// <summary>
		/// Calls the ECS endpoint to update the estimate.
		/// </summary>
		public async Task<EstimateQueueTaskResult> Process(IProgress<float> progress)
		{
			// Validation runs outside the try, so a missing key or a null bridge throws to the
			// caller instead of producing ECSCallEndpointFailed.
			ValidateFields();

			try
			{
				await Process();
			}
			catch
			{
				return new EstimateQueueTaskResult {
					Type = EstimateQueueBridgeResult.ECSCallEndpointFailed
				};
			}

			return new EstimateQueueTaskResult {
				Type = EstimateQueueBridgeResult.Success
			};
		}

		private async Task Process()
		{
			ProjectResponse response = null;
			try
			{
				var environment = await GetEcsEnvironmentAsync();
				response = await _bridge.Execute(api => api.UpdateECSEstimate(environment, EstKey.ProjectID));
			}
			catch (System.Exception exception)
			{
				throw new NetworkTaskException(NetworkTaskException.ErrorType.GenericErrorResponse, exception.Message);
			}
			
			// A null response passes this check and counts as success.
			if (!string.IsNullOrWhiteSpace(response?.ErrorMessage))
			{
				throw new NetworkTaskException(NetworkTaskException.ErrorType.GenericErrorResponse, response.ErrorMessage);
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

		private async Task<string> GetEcsEnvironmentAsync()
		{
			// The stored value is used only when Get succeeds and the description is non-empty.
			if (_xm8Operations.Xm8State.CoreTables.InstanceData.Get(InstanceDataType.ECSEnvironment, "", out string desc, out XactDoc doc) && !string.IsNullOrEmpty(desc))
			{
				if (Uri.IsWellFormedUriString(desc, UriKind.Absolute))
				{
					var values = await GetECSEnvironments();
					if (values.Count > 0)
					{
						var keyValue = values.FirstOrDefault(kv => kv.Value == desc);
						desc = keyValue.Key ?? desc;
					}
				}

				return desc;
			}

			// Reached when no environment is stored or the stored description is empty.
			return await SetDefaultEnvironmentAsync();
		}

		private async Task<string> SetDefaultEnvironmentAsync()
		{
			var environments = await GetECSEnvironments();
			if (environments.Count > 0)
			{
				// The first entry the dictionary enumerates is stored as the default, so later
				// calls read it from instance data.
				var defaultEnvironment = environments.First();
				_xm8Operations.Xm8State.CoreTables.InstanceData.AddOrUpdate(null, InstanceDataType.ECSEnvironment, "", defaultEnvironment.Key);
				return defaultEnvironment.Key;
			}

			// With no environments available, nothing is stored and an empty name is sent to
			// UpdateECSEstimate.
			return "";
		}

		private async Task<Dictionary<string, string>> GetECSEnvironments()
		{
			// If the download fails, the warning is logged and this empty dictionary is returned,
			// so callers treat it as having no environments.
			var response = new Dictionary<string, string>();

			try
			{
                response = await NetworkApi
                    .Resolve<IECSApi>()
                    .Execute(api => api.GetAllECSEnvironments(_xm8Operations.Xm8State.Instance));
            }
			catch (System.Exception exception)
			{
				Log.WriteLog(LogLevel.Warning,
					$"Failed to download default ECS Environment for instance {_xm8Operations.Xm8State.Instance}. Reason: {exception.Message}");
			}

			return response;
		}

		/// <summary>
		/// Only Type is compared, not EstKey.
		/// </summary>
		public bool Equals(IEstimateQueueTaskData other)
		{
			return Type == other.Type;
		}

		/// <summary>
		/// Formats the estimate key together with the instance, user and task type for log output.
		/// </summary>
		public override string ToString() {
			             return 
            $"EstKey: {EstKey.ToKey()} " +
					 $" {nameof(InstanceId)}: {InstanceId} {nameof(UserCode)}: {UserCode} {nameof(UserXid)}: {UserXid} {nameof(Type)}: {Type}";
		}
	}
}
