using System;
using System.Globalization;
using System.Linq;
using System.Web;
using System.Xml.Linq;
using Core.Busi.XCMil;
using Core.Data;
using Core.Data.Search;
using Core.Data.XCMil;
using Core.Sys;

namespace Ixrerio.Busi.Search
{
	/// <summary>
	/// eBay product search over eBay's Finding API (findItemsByKeywords, XML reply). The site of the
	/// search country (host, global id and application id) comes from the XactContents host's
	/// integrated search domains, as AmazonPa5Helper's does; the request counts as initialized only
	/// once the URL is set, so without the domains it never starts.
	/// </summary>
	public class EbayRequest : HttpSearchRequest
	{
		private static readonly XNamespace Ns = "http://www.ebay.com/marketplace/search/v1/services";

		/// <summary>
		/// Fetched once and shared by every request, as AmazonPa5Helper's.
		/// </summary>
		private static IntegratedSearchDomains _domains;

		public override SearchType Type => SearchType.Ebay;

		protected override bool OnInit()
		{
			base.OnInit();
			return true;
		}

		protected override void InitUrl()
		{
			if (_domains != null)
			{
				SetUrl();
				return;
			}

			new XCRequestWebClient().GetIntegratedSearchDomains(_query.Xm8State, "Ebay", (success, domains) =>
			{
				// On failure nothing is cached and no URL is set.
				if (!success)
					return;
				_domains = domains;
				SetUrl();
			});
		}

		private void SetUrl()
		{
			var country = _query.Xm8State.XCSearchOptions.XCMILSearchCountry;
			var site = _domains.Cast<SiteDomain>().FirstOrDefault(d => d.CountryType == country)
			           ?? new SiteDomain { Domain = "svcs.ebay.com", SiteId = "EBAY-US", CountryType = country, SiteName = "Ebay" };
			var options = _query.SearchOptions;
			var url = string.Format(CultureInfo.InvariantCulture,
				"https://{0}/services/search/FindingService/v1?OPERATION-NAME=findItemsByKeywords&SERVICE-VERSION=1.0.0&SECURITY-APPNAME={1}&GLOBAL-ID={2}&RESPONSE-DATA-FORMAT=XML&keywords={3}&paginationInput.pageNumber={4}",
				site.Domain, HttpUtility.UrlEncode(site.AssociateID ?? string.Empty), site.SiteId,
				HttpUtility.UrlEncode(options.SearchString ?? string.Empty), Math.Max(1, _query.WebItemResults.LastWebPageNumber));
			if (options.HasPriceRangeFilter)
			{
				url += string.Format(CultureInfo.InvariantCulture, "&itemFilter(0).name=MinPrice&itemFilter(0).value={0:0.00}", options.BeginPriceRange);
				// An end price of zero or less means no upper limit.
				if (options.EndPriceRange > 0)
					url += string.Format(CultureInfo.InvariantCulture, "&itemFilter(1).name=MaxPrice&itemFilter(1).value={0:0.00}", options.EndPriceRange);
			}
			Url = url;
			_initializedCallback?.Invoke(this);
		}

		/// <summary>
		/// Items without a price above 0 and below MAX_PRICE, outside the requested price range or with
		/// an offensive title are left out. An item's eBay category name picks its category and selector
		/// through the eBay mappings (keyed by name); unmapped items go to the miscellaneous selector.
		/// </summary>
		public override SearchResultItems GetResultsFromResponse(string response, int displayedResultsCount, SearchOptions searchOptions, out bool enoughResultsFound, out int totalResults)
		{
			enoughResultsFound = true;
			totalResults = 0;
			var results = new SearchResultItems();
			if (string.IsNullOrEmpty(response))
				return results;

			var doc = XDocument.Parse(response);
			int.TryParse((string)doc.Descendants(Ns + "totalEntries").FirstOrDefault(), out totalResults);
			foreach (var element in doc.Descendants(Ns + "item"))
			{
				var title = (string)element.Element(Ns + "title");
				double price;
				double.TryParse((string)element.Element(Ns + "sellingStatus")?.Element(Ns + "currentPrice"), NumberStyles.Float, CultureInfo.InvariantCulture, out price);
				if (price <= 0 || price >= MAX_PRICE || ContainsOffensiveResult(title) || !PriceInRangeOption(searchOptions, price))
					continue;

				SearchProcessor.CatSel catSel;
				var categoryName = (string)element.Element(Ns + "primaryCategory")?.Element(Ns + "categoryName");
				if (categoryName == null || _mappings == null || !_mappings.TryGetValue(categoryName, out catSel))
					catSel = GetUSRMISCCatSel();

				results.Add(new SearchResultItem
				{
					Description = title,
					Price = SysMath.Round(price, 2),
					PriceDate = new XWDateTime(true),
					URL = (string)element.Element(Ns + "viewItemURL") ?? string.Empty,
					ImageURL = (string)element.Element(Ns + "galleryURL") ?? string.Empty,
					Vendor = "eBay",
					Source = SearchResultItem.SourceEnum.Ebay,
					Category = catSel.cat,
					Selector = catSel.sel
				});
			}
			return results;
		}
	}
}
