/*
 * Serialized payload of a profile list queue item: the owning profile code, the ByInstance flag
 * and the list type. The factory uses ProfileCode and Type to rebuild the table operations object.
 */
using Core.Interface.ITables;
using Newtonsoft.Json;

namespace Shared.SyncQueue.CRUD.ProfileListItems
{
    public class ProfileListQueueItemData
    {
        [JsonProperty]
        public string ProfileCode { get; set; }

        [JsonProperty]
        public bool ByInstance { get; set; }

        [JsonProperty]
        public ProfileListType Type { get; set; }
    }
}
