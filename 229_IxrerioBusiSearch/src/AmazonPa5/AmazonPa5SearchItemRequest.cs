/*
 * Request body for a search, written by Json.NET. Partner tag, partner type and marketplace are
 * fixed at construction. Members marked Required.Always must be non-null, or serialization fails.
 */
using System.Collections.Generic;
using JsonIgnoreAttribute = Newtonsoft.Json.JsonIgnoreAttribute;
using JsonObjectAttribute = Newtonsoft.Json.JsonObjectAttribute;
using JsonPropertyAttribute = Newtonsoft.Json.JsonPropertyAttribute;
using JsonSerializerSettings = Newtonsoft.Json.JsonSerializerSettings;
using JsonSerializer = Newtonsoft.Json.JsonSerializer;
using ReferenceLoopHandling = Newtonsoft.Json.ReferenceLoopHandling;
using JsonConvert = Newtonsoft.Json.JsonConvert;
using Required = Newtonsoft.Json.Required;

namespace Ixrerio.Busi.Search.AmazonPa5
{
	public class AmazonPa5SearchItemRequest
	{
		private int? _itemPage;

		[JsonProperty(Required = Required.Always)]
		public List<string> Resources { get; } = new List<string>();

		public AmazonPa5SearchItemRequest(string partnerTag, string marketplace, string keywords)
		{
			PartnerTag = partnerTag;
			Marketplace = marketplace;
			PartnerType = "Associates";
			Keywords = keywords;
		}

		[JsonProperty(Required = Required.Always)]
		public string PartnerTag { get; }

		[JsonProperty(Required = Required.Always)]
		public string PartnerType { get; }

		[JsonProperty(Required = Required.Always)]
		public string Marketplace { get; }

		[JsonProperty(Required = Required.Always)]
		public string Keywords { get; set; }

		[JsonProperty]
		public string Brand { get; set; }

		[JsonProperty]
		public int? ItemPage
		{
			get => _itemPage;
			// Values of 0 or less become 1 while null passes through, so 0 gives 1, -3 gives 1 and
			// 4 stays 4. A null page is left out when nulls are ignored.
			set => _itemPage = value <= 0 ? 1 : value;
		}

		[JsonProperty]
		public int? MaxPrice { get; set; }

		[JsonProperty]
		public int? MinPrice { get; set; }

		public void AddResource(string resource)
		{
			Resources.Add(resource);
		}
	}
}
