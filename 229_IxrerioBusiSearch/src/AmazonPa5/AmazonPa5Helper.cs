/*
 * Builds and signs search calls to the Product Advertising API. GetSearchUrl must run first.
 * Through GetDomains it reads the marketplace list, picks the entry for the user's search country
 * and stores it in _site; the list is kept in a static cache after the first successful fetch.
 * BuildJsonPayload and BuildWebRequest then read _site for the partner tag, domain, region and
 * keys. The body string from BuildJsonPayload must reach BuildWebRequest unchanged, because
 * BuildWebRequest both signs it and writes it.
 */
using System;
using System.Linq;
using System.Net;
using System.Text;
using System.Web;
using Core.Busi.XCMil;
using Core.Data;
using Core.Data.Search;
using Core.Data.XCMil;
using Core.Interface.ITables;
using Core.Sys;
using Core.Sys.NoRes;
using Newtonsoft.Json;
using Ixrerio.Busi.Search.Interfaces;
using Jalterel.Core.Project;
using Jalterel.Core.Project.Busi;
// ReSharper disable CommentTypo

namespace Ixrerio.Busi.Search.AmazonPa5
{
	public class AmazonPa5Helper
	{
		private readonly ICoreState _coreState;
		/// <summary>
		/// GetDomains uses this client when it is set. The constructor clears it, so assign it
		/// after creating the helper.
		/// </summary>
		[CanBeNull]
		public static IXCRequestWebClient TestWebClient { get; set; }

		/// <summary>
		/// Shared by every instance, and null until a fetch succeeds.
		/// </summary>
		private static IntegratedSearchDomains _integratedSearchDomains;
		private const string HOST_PREFIX = "webservices.";
		private const string MARKET_PLACE_PREFIX = "www.";
		private const string URI_PATH = "/paapi5/searchitems";
		private const string AMAZON_PA5_API = "ProductAdvertisingAPI";
		private SiteDomain _site;

		public AmazonPa5Helper(ICoreState coreState)
		{
			_coreState = coreState;
			TestWebClient = null;
		}

		public void GetSearchUrl(Action<string> callback)
		{
			// If the domain fetch fails, GetDomains never calls back, so this callback and the
			// caller's never run.
			GetDomains(site =>
			{
				_site = site;

				// A record without a region gets the default one. Its domain is lower-cased and
				// stripped of HOST_PREFIX so the prefix is not doubled below:
				// WebServices.Amazon.com becomes amazon.com.
				if (string.IsNullOrEmpty(_site.SiteId))
				{
					_site.SiteId = "us-east-1";
					_site.Domain = _site.Domain.ToLower().Replace(HOST_PREFIX, "");
				}

				callback?.Invoke($"https://{HOST_PREFIX + _site.Domain}{URI_PATH}");
			});
		}

		public string BuildJsonPayload([NotNull]SearchOptions searchOptions, int pageNumber)
		{
			var offers = new AmazonPa5SearchItemRequest(_site.AssociateID, MARKET_PLACE_PREFIX + _site.Domain, searchOptions.SearchString)
			{
				ItemPage = pageNumber
			};
			// The brand goes into the JSON body as given, since JSON needs no URL encoding.
			if (!string.IsNullOrEmpty(searchOptions.Brand)) offers.Brand = searchOptions.Brand;
			// Prices go out as truncated whole cents: a range of 12.5 to 40 gives MinPrice 1250
			// and MaxPrice 4000. An end of 0 or less sends no upper bound.
			if (searchOptions.HasPriceRangeFilter)
			{
				offers.MinPrice = (int)(searchOptions.BeginPriceRange * 100);
				if (searchOptions.EndPriceRange > 0)
					offers.MaxPrice = (int)(searchOptions.EndPriceRange * 100);
			}

			offers.AddResource("BrowseNodeInfo.BrowseNodes");
			offers.AddResource("BrowseNodeInfo.BrowseNodes.Ancestor");
			offers.AddResource("Images.Primary.Small");
			offers.AddResource("Images.Primary.Medium");
			offers.AddResource("Images.Primary.Large");
			offers.AddResource("ItemInfo.ByLineInfo");
			offers.AddResource("ItemInfo.ManufactureInfo");
			offers.AddResource("ItemInfo.Title");
			offers.AddResource("Offers.Summaries.HighestPrice");
			offers.AddResource("Offers.Summaries.LowestPrice");
			// Null members such as an unset Brand or MaxPrice are left out. The returned string is
			// exactly what gets signed, so it must reach BuildWebRequest unaltered.
			var serializerSettings = new JsonSerializerSettings
			{
				NullValueHandling = NullValueHandling.Ignore,
				Formatting = Formatting.Indented,
				TypeNameHandling = TypeNameHandling.None,
				
			};
			return JsonConvert.SerializeObject(offers, serializerSettings);
		}

		public HttpWebRequest BuildWebRequest(string url, int timeout, string jsonPayload)
		{
			var authClient = new AwsV4Auth(_site.AccessKey, _site.SecretKey, HttpMethodType.Post, HOST_PREFIX + _site.Domain, URI_PATH, _site.SiteId, AMAZON_PA5_API, jsonPayload);
			var request = HttpUtils.CreateWebRequest(url, timeout);
			request.Method = authClient.CurrentHttpMethod;
			// HttpWebRequest rejects Host and Content-Type in its Headers collection. Host
			// therefore goes through its own property and Content-Type is set below; every other
			// header, Authorization included, is copied as is.
			foreach (var header in authClient.GetHeaders())
				switch (header.Key.ToLowerInvariant())
				{
					case "content-type":
						continue;
					case "host":
						request.Host = header.Value;
						continue;
					default:
						request.Headers[header.Key] = header.Value;
						break;
				}
			request.ContentType = "application/json; charset=utf-8";
			// Opening the request stream freezes the headers, so this step must stay last.
			SetPostPayload(jsonPayload, request);
			return request;
		}

		private static void SetPostPayload(string jsonPayload, HttpWebRequest request)
		{
			using var stream = request.GetRequestStream();
			// UTF-8 matches both the declared charset and the bytes AwsV4Auth hashed, so the body
			// agrees with the signature.
			var bytes = Encoding.UTF8.GetBytes(jsonPayload);
			stream.Write(bytes, 0, bytes.Length);
		}

		private void GetDomains([NotNull] Action<SiteDomain> callback)
		{
			//Check to see if we already have them from last time
			if (_integratedSearchDomains != null)
			{
				callback?.Invoke(GetSearchCountryDomain());
				return;
			}

			(TestWebClient ?? new XCRequestWebClient()).GetIntegratedSearchDomains(_coreState, "Amazon", (success, domains) =>
			{
				if (!success)
					return;
				// On new/slow laptop it took couple of tries to get a valid response, so now we cache the response
				_integratedSearchDomains = domains;

				callback?.Invoke(GetSearchCountryDomain());
			});
		}

		/// <summary>
		/// Returns the first cached record for the user's search country, or else a fallback
		/// amazon.com record in us-east-1.
		/// </summary>
		private SiteDomain GetSearchCountryDomain()
		{
			var country = _coreState.XCSearchOptions.XCMILSearchCountry;

			foreach (var domain in _integratedSearchDomains.Cast<SiteDomain>().Where(domain => domain.CountryType == country))
			{
				return domain;
			}

			return new SiteDomain { Domain = "amazon.com", CountryType = country, SiteName = "Amazon", SiteId = "us-east-1" };
		}
	}
}
