/*
 * JSON payload for company-header queue items, holding only the profile code.
 */
using Newtonsoft.Json;

namespace Shared.SyncQueue.CRUD.CompanyHeaderItems
{
    public class CompanyHeaderQueueItemData
    {
        [JsonProperty]
        public string ProfileCode { get; set; }
    }
}
