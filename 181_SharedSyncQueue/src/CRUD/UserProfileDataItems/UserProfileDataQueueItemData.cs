/*
 * Serializable payload for user profile data queue items, holding the data type and profile code.
 * The factory treats a null or empty ProfileCode as no payload.
 */
using Newtonsoft.Json;
using Ixrerio.Interface.ITables;

namespace Shared.SyncQueue.CRUD.UserProfileDataItems
{
    public class UserProfileDataQueueItemData
    {
        [JsonProperty]
        public UserProfileDataType Type { get; set; }

        [JsonProperty]
        public string ProfileCode { get; set; }
    }
}
