/*
 * Serializable payload naming the profile-data type and profile that a queued profile-data item
 * targets.
 */
using System;
using Newtonsoft.Json;
using Ixrerio.Interface.ITables;

namespace Shared.SyncQueue
{
    public class ProfileDataQueueItemData
    {
        [JsonProperty]
        public ProfileDataTypeEnum Type { get; set; }

        [JsonProperty]
        public string Profile { get; set; }
    }
}
