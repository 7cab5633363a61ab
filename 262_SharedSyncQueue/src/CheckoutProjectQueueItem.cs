/*
 * Describes a queued project checkout. The data class holds the serialized fields and derives its
 * queue identifier and instance from the estimate key. The task subclass adds a checkout model and
 * runs the checkout when Process is called. A NetworkTaskException becomes a Fail response; any
 * other exception escapes to the caller.
 */
using System.Threading.Tasks;

using Newtonsoft.Json;

using Shared.Networking.Errors;
using Shared.Project.Checkout;
using Shared.SyncQueue.Interfaces.Data;
using Shared.SyncQueue.Interfaces.Global;
using Shared.SyncQueue.Interfaces.Shared;

using Ixrerio.Data.NetworkingModels;
using Ixrerio.Interface.ITables;

namespace Shared.SyncQueue
{
    public class CheckoutProjectQueueItemData : IGlobalQueueTaskData, IQueueTaskOwner
    {
        [JsonProperty] public virtual GlobalQueueTaskType Type { get; } = GlobalQueueTaskType.EstimateCheckOut;
        /// <summary>
        /// Identifier and InstanceId are computed rather than serialized, so they always follow
        /// whatever EstKey is restored.
        /// </summary>
        [JsonIgnore]   public string Identifier => EstKey.ToQueueIdentifier();
        [JsonProperty] public string UserCode { get; set; }
        [JsonProperty] public long UserXid { get; set; }
        [JsonIgnore]   public int InstanceId => EstKey.Instance;
        [JsonProperty] public EstimateKeyPlus EstKey { get; set; }
    }
    
    public class CheckoutProjectQueueItem : CheckoutProjectQueueItemData, IGlobalQueueTask
    {
        /// <summary>
        /// Must be assigned before Process runs, because Process calls it with no null check.
        /// </summary>
        public CheckoutProjectModel Model { get; set; }

        public async Task<BasicQueueTaskResponse> Process()
        {
            try
            {
                await Model.CheckoutProject(EstKey, InstanceId);
                return new BasicQueueTaskResponse
                {
                    Response = BasicQueueResponse.Success
                };
            }
            catch (NetworkTaskException ex)
            {
                // Only network errors are mapped here, and they map to plain Fail, not the
                // exponential-backoff variant.
                return new BasicQueueTaskResponse
                {
                    Response = BasicQueueResponse.Fail,
                    Exception = ex
                };
            }
        }
    }
}
