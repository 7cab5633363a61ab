/*
 * Serializable payload for price-list filter queue items; it holds only the ByInstance flag.
 */
using Newtonsoft.Json;
using Xm8Operations;

namespace Shared.SyncQueue.CRUD.PriceListFilterItems
{
    public class PriceListFilterQueueItemData
    {
        [JsonProperty]
        public bool ByInstance { get; set; }
    }
}
