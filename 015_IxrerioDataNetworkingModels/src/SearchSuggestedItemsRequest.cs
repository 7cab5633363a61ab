/*
 * Suggested-items search filters serialized with Newtonsoft. Every property ignores nulls, so
 * unset strings and lists are left out of the JSON entirely instead of being written as null.
 */
using Newtonsoft.Json;
using System.Collections.Generic;

namespace Ixrerio.Data.NetworkingModels
{
    public class SearchSuggestedItemsRequest
    {
        [JsonProperty(NullValueHandling = NullValueHandling.Ignore)]
        public string State { get; set; }

        [JsonProperty(NullValueHandling = NullValueHandling.Ignore)]
        public string TypeOfLoss { get; set; }

        /// <summary>
        /// An empty list is not null, so it is still written as []; only null lists are omitted.
        /// </summary>
        [JsonProperty(NullValueHandling = NullValueHandling.Ignore)]
        public List<string> RoomTypes { get; set; }

        [JsonProperty(NullValueHandling = NullValueHandling.Ignore)]
        public List<string> CategoryCodes { get; set; }

        [JsonProperty(NullValueHandling = NullValueHandling.Ignore)]
        public List<string> SelectedItems { get; set; }

        [JsonProperty(NullValueHandling = NullValueHandling.Ignore)]
        public List<string> TotalItems { get; set; }

        [JsonProperty(NullValueHandling = NullValueHandling.Ignore)]
        public string Mfn { get; set; }

        [JsonProperty(NullValueHandling = NullValueHandling.Ignore)]
        public string Guid { get; set; }

        /// <summary>
        /// The enum cannot be null, so this property is always serialized, as 0 for Default when it
        /// is not set.
        /// </summary>
        [JsonProperty(NullValueHandling = NullValueHandling.Ignore)]
        public SearchItemTypeEnum SearchItemType { get; set; }

        public enum SearchItemTypeEnum
        {
            Default = 0,
            Contents = 1
        }
    }
}
