/*
 * Refit contract for the version 2 price list service. It fetches a price list by name, postal
 * code or region, along with its search index and entries, reference and related item maps, item
 * images, price list info and super items for a country. The three PLResponse calls all use
 * PriceListDeserializer, and query key names vary from call to call, so each alias must match its
 * endpoint.
 */
using Mobile.Lucene.Index;
using Refit;
using Shared.Networking.CustomDeserializers;
using System.Collections.Generic;
using System.Threading.Tasks;
using Ixrerio.Data.NetworkingModels;

namespace Shared.Networking.Api
{
    public interface IPriceListApi
    {

        /// <summary>
        /// plCode fills the route segment, luceneVersion and cultureCode become query values, and
        /// the index comes back as a byte array.
        /// </summary>
        [Get("/v2/Pricelist/{plCode}/index")]
        Task<byte[]> GetLuceneSearchIndex([AliasAs("plCode")] string priceListCode, [AliasAs("luceneVersion")] string indexVersion, [AliasAs("cultureCode")] string culture);

        /// <summary>
        /// Returns the price list entries
        /// </summary>
        [Get("/v2/Pricelist/GetPlItemsJson")]
        Task<List<PriceListEntry>> GetSearchIndex([AliasAs("plcode")] string priceListCode, [AliasAs("cultureCode")] string culture);

        /// <summary>
        /// The returned map has a list of strings for each key, while GetRelatedItems returns
        /// arrays instead.
        /// </summary>
        [Get("/v2/Pricelist/GetPlReferenceItemsJson")]
        Task<Dictionary<string, List<string>>> GetReferenceItems([AliasAs("plcode")] string priceListCode, [AliasAs("cultureCode")] string culture);

        [Get("/v2/Pricelist/GetPlRelatedItemsJson")]
        Task<Dictionary<string, string[]>> GetRelatedItems([AliasAs("plcode")] string priceListCode, [AliasAs("cultureCode")] string culture);

        /// <summary>
        /// The price list is chosen by its code and its own culture (plCulture), with profileCode
        /// and the request cultureCode also sent.
        /// </summary>
        [Get("/v2/Pricelist/GetPriceListByName")]
        [Deserializer(typeof(PriceListDeserializer))]
        Task<PLResponse> GetPriceList([AliasAs("plCode")] string priceListCode, [AliasAs("plCulture")] string priceListCulture, [AliasAs("profileCode")] string profile, [AliasAs("cultureCode")] string cultureCode);

        /// <summary>
        /// The graphic definition goes under the key name and type as an integer query value, and
        /// the image comes back as bytes.
        /// </summary>
        [Get("/v2/PriceList/PriceListItemImage")]
        Task<byte[]> GetItemImage([AliasAs("name")] string graphicDefinition, [AliasAs("type")]int type);


        /// <summary>
        /// The postal and country codes use the keys zipCode and countryCode here.
        /// </summary>
        [Get("/v2/Pricelist/GetPriceListInfo")]
        Task<PriceListInfoResponse> GetPriceListInfoByZip([AliasAs("zipCode")] string postalCode, [AliasAs("countryCode")] string country, [AliasAs("profileCode")] string profile);

        /// <summary>
        /// Unlike GetPriceListInfoByZip, this call uses the keys zip and country, and asOfDate is a
        /// string, so the caller formats the date.
        /// </summary>
        [Get("/v2/Pricelist/GetPricelist")]
        [Deserializer(typeof(PriceListDeserializer))]
        Task<PLResponse> GetPriceListByZip([AliasAs("zip")] string zipCode, [AliasAs("country")] string countryCode, [AliasAs("asOfDate")] string asOfDate, [AliasAs("profileCode")] string profileCode, [AliasAs("cultureCode")] string cultureCode);

        /// <summary>
        /// The profile goes under the key profile here, not profileCode as in the other PLResponse
        /// calls.
        /// </summary>
        [Get("/v2/Pricelist/GetPriceListByRegion")]
        [Deserializer(typeof(PriceListDeserializer))]
        Task<PLResponse> GetPriceListByRegion([AliasAs("region")] string region, [AliasAs("country")] string countryCode, [AliasAs("profile")] string profileCode, [AliasAs("asOfDate")] string asOfDate, [AliasAs("cultureCode")] string cultureCode);

        /// <summary>
        /// countryCode is a route segment, not a query value.
        /// </summary>
        [Get("/v2/Pricelist/superitems/{countryCode}")]
        Task<SuperItems> GetSuperItems([AliasAs("countryCode")] string countryCode);
    }
}
