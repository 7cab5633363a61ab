using System.Collections.Generic;
using System.Threading.Tasks;
using Ixrerio.Data.NetworkingModels;
using Refit;
using Shared.Networking.CustomDeserializers;

namespace Shared.Networking.Api
{
    /// <summary>
    /// Api for Price List
    /// </summary>
    public interface IPriceListApi
    {
        /// <summary>
        /// Gets the Lucene Search Index for Price Lists
        /// </summary>
        /// <param name="priceListCode"></param>
        /// <param name="indexVersion"></param>
        /// <param name="culture"></param>
        /// <returns></returns>
        [Get("/v2/Pricelist/{plCode}/index")]
        Task<byte[]> GetLuceneSearchIndex([AliasAs("plCode")] string priceListCode, [AliasAs("luceneVersion")] string indexVersion, [AliasAs("cultureCode")] string culture);

        /// <summary>
        /// Gets the Search Index for Price Lists
        /// </summary>
        /// <param name="priceListCode"></param>
        /// <param name="culture"></param>
        /// <returns></returns>
        [Get("/v2/Pricelist/GetPlItemsJson")]
        Task<List<Mobile.Lucene.Index.PriceListEntry>> GetSearchIndex([AliasAs("plcode")] string priceListCode, [AliasAs("cultureCode")] string culture);

        /// <summary>
        /// Gets all related items from a 
        /// </summary>
        /// <param name="priceListCode"></param>
        /// <param name="culture"></param>
        /// <returns></returns>
        [Get("/v2/Pricelist/GetPlReferenceItemsJson")]
        Task<Dictionary<string, List<string>>> GetReferenceItems([AliasAs("plcode")] string priceListCode, [AliasAs("cultureCode")] string culture);

        /// <summary>
        /// Gets all line items from a price list
        /// </summary>
        /// <param name="priceListCode"></param>
        /// <param name="culture"></param>
        /// <returns></returns>
        [Get("/v2/Pricelist/GetPlRelatedItemsJson")]
        Task<Dictionary<string, string[]>> GetRelatedItems([AliasAs("plcode")] string priceListCode, [AliasAs("cultureCode")] string culture);

        /// <summary>
        /// Obtains a price list by name.
        /// </summary>
        /// <param name="priceListCode">Pricelist render name, or lastviewed/lastapproved.</param>
        /// <param name="priceListCulture">Culture of the pricelist being downloaded</param>
        /// <param name="profile">Profile of the requested installed pricelist.</param>
        /// <param name="cultureCode"></param>
        /// <returns></returns>
        [Deserializer(typeof(PriceListDeserializer))]
        [Get("/v2/Pricelist/GetPriceListByName")]
        Task<PLResponse> GetPriceList([AliasAs("plCode")] string priceListCode, [AliasAs("plCulture")] string priceListCulture, [AliasAs("profileCode")] string profile, [AliasAs("cultureCode")] string cultureCode);

        /// <summary>
        /// Returns information about the price list of a specific profile in a specific area.
        /// </summary>
        /// <param name="postalCode">Zip/Postal of the specific area.</param>
        /// <param name="country">Country of the specific area.</param>
        /// <param name="profile">Requested profile to get the price list for.</param>
        /// <returns>Name , Revision Date (UTC) of the requested profile.</returns>
        [Get("/v2/Pricelist/GetPriceListInfo")]
        Task<PriceListInfoResponse> GetPriceListInfoByZip([AliasAs("zipCode")] string postalCode, [AliasAs("countryCode")] string country, [AliasAs("profileCode")] string profile);

        /// <summary>
        /// Gets a file from the server
        /// </summary>
        /// <param name="graphicDefinition">WDef of the graphic</param>
        /// <param name="type"><see cref="Networking.PriceListController.ImageType"/></param>
        /// <returns></returns>
        [Get("/v2/PriceList/PriceListItemImage")]
        Task<byte[]> GetItemImage([AliasAs("name")] string graphicDefinition, [AliasAs("type")] int type);
        
        /// <summary>
        /// Get the given price list from the server
        /// </summary>
        /// <param name="zipCode"></param>
        /// <param name="countryCode"></param>
        /// <param name="asOfDate">As Of Date in DateTime</param>
        /// <param name="profileCode"></param>
        /// <param name="cultureCode"></param>
        [Deserializer(typeof(PriceListDeserializer))]
        [Get("/v2/Pricelist/GetPricelist")]
        Task<PLResponse> GetPriceListByZip([AliasAs("zip")] string zipCode, [AliasAs("country")] string countryCode, [AliasAs("asOfDate")] string asOfDate, [AliasAs("profileCode")] string profileCode, [AliasAs("cultureCode")] string cultureCode);

        /// <summary>
        /// Gets a pricelist via a region/country, profile code
        /// </summary>
        /// <param name="region"></param>
        /// <param name="countryCode"></param>
        /// <param name="profileCode"></param>
        /// <param name="asOfDate"></param>
        /// <param name="cultureCode"></param>
        /// <returns></returns>
        [Deserializer(typeof(PriceListDeserializer))]
        [Get("/v2/Pricelist/GetPriceListByRegion")]
        Task<PLResponse> GetPriceListByRegion([AliasAs("region")] string region, [AliasAs("country")] string countryCode, [AliasAs("profile")] string profileCode, [AliasAs("asOfDate")] string asOfDate, [AliasAs("cultureCode")] string cultureCode);
        
        /// <summary>
        /// Get the given price list for the given 
        /// </summary>
        /// <param name="countryCode">Country Code</param>
        [Get("/v2/Pricelist/superitems/{countryCode}")]
        Task<SuperItems> GetSuperItems([AliasAs("countryCode")] string countryCode);

        /// <summary>
        /// Downloads a static price list with only materials and superitems.
        /// </summary>
        /// <returns></returns>
        [Get("/v1/pricelist/static")]
        Task<byte[]> GetStaticPriceList();

        /// <summary>
        /// Loads the price list and determines which price lists contain the specified plCode.
        /// </summary>
        /// <param name="plCode">the custom price list code to determine its cultures</param>
        /// <returns></returns>
        [Get("/v2/Pricelist/{plCode}/cultures")]
        Task<List<string>> GetCulturesForCustomPriceList([AliasAs("plCode")]string plCode);
    }
}
