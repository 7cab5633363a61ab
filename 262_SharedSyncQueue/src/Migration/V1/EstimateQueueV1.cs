/*
 * Describes the legacy JSON estimate queue file that EstimateQueueMigrationV1 deserializes.
 */
using System.Collections.Generic;
using Newtonsoft.Json;

namespace Shared.SyncQueue.Migration.V1
{
    [Preserve(AllMembers = true)]
    class EstimateQueueV1
    {
        #region Estimate Files

        [JsonProperty]
		public Dictionary<string, List<EstimateQueueItemV1>> _queueItems;
		[JsonProperty]
		public Dictionary<string, List<EstimateQueueItemV1>> _downloadQueueItems;

		#endregion
        /// <summary>
        /// Lists the keys whose item lists the migration reads from both dictionaries.
        /// </summary>
        [JsonProperty]
		public string[] QueueListConverter { get; set; }
        [JsonProperty]
		public List<string> PausedQueueItems { get; set; }
    }
}
