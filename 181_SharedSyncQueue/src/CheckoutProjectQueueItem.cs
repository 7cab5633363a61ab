/*
 * Defines a queue task that checks out a project through the CheckoutProjectModel it is given,
 * along with the data it serializes. Process passes Identifier and ProfileCode to the model
 * together with the stored instance id. A NetworkTaskException becomes a Retry response that
 * carries the exception, while any other exception escapes Process.
 */
using Newtonsoft.Json;
using Shared.Networking.Errors;
using Shared.Project.Checkout;
using Shared.SyncQueue.Interfaces.Data;
using Shared.SyncQueue.Interfaces.Global;
using System;
using System.Threading.Tasks;

namespace Shared.SyncQueue
{
	public class CheckoutProjectQueueItemData : IGlobalQueueTaskData
	{
        [JsonProperty]
        public string Identifier { get; set; }

		[JsonProperty]
		public int InstanceId { get; set; }

		[JsonProperty]
		public string UserCode { get; set; }

		[JsonProperty]
		public long UserXid { get; set; }

		[JsonProperty]
		public string ProfileCode { get; set; }

		[JsonProperty]
		public virtual GlobalQueueTaskType Type { get; } = GlobalQueueTaskType.CheckoutProject;
	}

	public class CheckoutProjectQueueItem : CheckoutProjectQueueItemData, IGlobalQueueTask
	{
		/// <summary>
		/// Has no JsonProperty and must be assigned before Process runs, since Process calls into
		/// it directly.
		/// </summary>
		public CheckoutProjectModel Model { get; set; }

		public async Task<BasicQueueTaskResponse> Process()
		{
			try
			{
				await Model.CheckoutProject(Identifier, ProfileCode, instanceId: InstanceId);
				return new BasicQueueTaskResponse { Response = Interfaces.Data.BasicQueueResponse.Success };
			}
			catch (NetworkTaskException localEx)
			{
				return new BasicQueueTaskResponse()
				{
					Response = Interfaces.Data.BasicQueueResponse.Retry,
					Exception = localEx
				};
			}
		}
	}
}
