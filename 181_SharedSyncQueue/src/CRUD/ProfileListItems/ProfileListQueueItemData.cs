/*
 * Serializable payload for profile-list queue items, holding the profile code, list type and
 * ByInstance flag that address the list on the server. The factory and the base class treat a null
 * or empty ProfileCode as no payload.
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
