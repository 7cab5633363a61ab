/*
 * Saved payload of a user profile data queue item: the data type and the owning profile code. The
 * factory uses both to scope the operations object.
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
