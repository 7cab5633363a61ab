/*
 * Generic item list with a filter status; the list maps to the JSON name "Counts".
 */
using Newtonsoft.Json;
using System.Collections.Generic;

namespace Ixrerio.Data.NetworkingModels
{
    public class CommonItemsResponse<T>
    {
        public TypeOfLossFilterStatus Status { get; set; }

        [JsonProperty(PropertyName = "Counts")]
        public List<T> Items { get; set; }
    }
}
