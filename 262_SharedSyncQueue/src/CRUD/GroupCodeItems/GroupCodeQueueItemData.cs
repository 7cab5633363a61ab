/*
 * JSON payload for group-code queue items, holding only the profile code.
 */
using Newtonsoft.Json;

namespace Shared.SyncQueue.CRUD.GroupCodeItems
{
    public class GroupCodeQueueItemData
    {
        [JsonProperty]
        public string ProfileCode { get; set; }
    }
}
