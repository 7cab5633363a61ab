/*
 * Category and selector codes with a usage count that travels in JSON as "Count".
 */
using Newtonsoft.Json;

namespace Ixrerio.Data.NetworkingModels
{
    public class CommonItem
    {
        public string CategoryCode { get; set; }
        public string SelectorCode { get; set; }

        [JsonProperty(PropertyName = "Count")]
        public int UsageCount { get; set; }
    }
}
