/*
 * JSON shape of the V1 queue: upload and download item lists keyed by a string, plus the key list
 * and the paused entries.
 */
using System.Collections.Generic;
using Newtonsoft.Json;

namespace Shared.SyncQueue.Migration.V1
{
    [Preserve(AllMembers = true)]
    internal class EstimateQueueV1
    {
        [JsonProperty]
        public Dictionary<string, List<EstimateQueueItemV1>> _queueItems;
        [JsonProperty]
        public Dictionary<string, List<EstimateQueueItemV1>> _downloadQueueItems;
        /// <summary>
        /// The keys the migration walks over both dictionaries.
        /// </summary>
        [JsonProperty]
        public string[] QueueListConverter { get; set; }
        [JsonProperty]
        public List<string> PausedQueueItems { get; set; }
    }
}
