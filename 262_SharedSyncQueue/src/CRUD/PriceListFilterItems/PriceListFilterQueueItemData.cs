/*
 * Payload saved with a price list filter queue item. It holds only the ByInstance flag that Delete
 * items send to the server.
 */
using Newtonsoft.Json;

namespace Shared.SyncQueue.CRUD.PriceListFilterItems
{
    public class PriceListFilterQueueItemData
    {
        [JsonProperty]
        public bool ByInstance { get; set; }
    }
}
