/*
 * Serialized payload for process-activity tasks, naming the process that delete requests address.
 */
using Newtonsoft.Json;

namespace Shared.SyncQueue
{
    public class ProcessActivityQueueItemData
    {
        #region properties

        [JsonProperty]
        public string Process { get; set; }
        #endregion
    }
}
