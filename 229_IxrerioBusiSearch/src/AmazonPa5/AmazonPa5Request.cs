/*
 * Drives one product search and turns its reply into the program's search results. InitUrl asks
 * the helper for the endpoint, and OnBuildUrlComplete stores it and signals readiness.
 * CreateRequest then builds the JSON body for the current page and a signed web request around it.
 * GetResultsFromResponse deserializes the reply and drops items lacking a title, a required brand,
 * or a new offer in the country's currency and price range. Each surviving item becomes a
 * SearchResultItem, with category and selector found by walking its browse nodes and ancestors
 * against _mappings.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Core.Busi;
using Core.Data;
using Core.Data.Search;
using Core.Sys.ScaledXML;
using Core.Sys.XactDocs;
using Newtonsoft.Json;
using Jalterel.Core.Calculations;
using Jalterel.Core.Pricelist;
using Jalterel.Core.Project;
using Jalterel.Core.Project.Busi;
using Ixrerio.Busi.Search.AmazonPa5.Model;
using Ixrerio.Busi.Search.AmazonPa5.PaApi;
using Ixrerio.Busi.Search.Interfaces;
using Core.Sys;
using Core.Sys.NoRes;
using Newtonsoft.Json.Converters;
using Item = Ixrerio.Busi.Search.AmazonPa5.PaApi.Item;
using ItemInfo = Ixrerio.Busi.Search.AmazonPa5.PaApi.ItemInfo;

namespace Ixrerio.Busi.Search.AmazonPa5
{
	public class AmazonPa5Request : HttpSearchRequest
	{
		private AmazonPa5Helper _helper;

		public override SearchType Type => SearchType.Amazon;

		/// <summary>
		/// Created on first use from the query's core state, and replaceable before the request
		/// starts.
		/// </summary>
		public AmazonPa5Helper Helper
		{
			get => _helper ?? (_helper = new AmazonPa5Helper(_coreState));
			set => _helper = value;
		}

		public string JsonPayload { get; private set; }

		public string UserAgent { get; set; }

		private Core.Interface.ITables.ICoreState _coreState => _query.Xm8State;

		/// <summary>
		/// Returns an empty list, with totalResults 0 and enoughResultsFound true, for an empty
		/// reply, missing options, unparseable JSON or a reply with no item list.
		/// </summary>
		public override SearchResultItems GetResultsFromResponse(string response, int displayedResultsCount, SearchOptions searchOptions, out bool enoughResultsFound, out int totalResults)
		{
			totalResults = 0;
			enoughResultsFound = true;
			var srItems = new SearchResultItems();
			if (string.IsNullOrEmpty(response) || searchOptions == null)
				return srItems;

			SearchItemResponse searchResponse;
			try
			{
				searchResponse = DeserializeObject<SearchItemResponse>(response);
			}
			catch (Exception)
			{
				searchResponse = null;
			}

			var searchResultItems = searchResponse?.SearchResult?.Items;
			if (searchResultItems == null)
				return srItems;

			// resultsCount starts from the results already shown and grows with each kept item.
			// index counts every item visited, whether kept or not.
			var resultsCount = displayedResultsCount;
			var index = 0;
			totalResults = searchResultItems.Length;
			foreach (var item in searchResultItems)
			{
				index++;
				if (item?.ItemInfo == null)
					continue;
				if (ExcludeItemForIncompleteItemInfo(item.ItemInfo, HasBrandFilter(searchOptions)))
					continue;
				// Check for pricing
				var offers = item.Offers;
				if (offers?.Summaries == null || offers.Summaries.Length == 0)
					continue;


				var addItem = false;
				var low = 0D;
				var high = 0D;
				// The first summary that passes the offer checks supplies the item's low and high
				// prices. If no summary passes, the item is dropped.
				foreach (var summary in offers.Summaries)
				{
					if (summary == null) continue;
					if (ExcludeItemForBadOffer(searchOptions, summary, out low, out high)) continue;
					addItem = true;
					break;
				}

				if (!addItem)
					continue;

				var result = GetSearchResultItem(item, low, high, "Amazon", searchOptions.NonEnglishBasedPL);
				srItems.Add(result);
				resultsCount++;
			}

			// && binds before ||. Every item bumps index, so after 8 returned items index is 8 and
			// the second clause holds. An empty reply counts as enough only when no brand was set.
			enoughResultsFound = totalResults == 0 && searchOptions.Brand == null ||
			                     totalResults == index && totalResults != 0 ||
			                     totalResults > index && resultsCount >= 5;

			return srItems;
		}

		protected override void InitUrl()
		{
			Helper.GetSearchUrl(OnBuildUrlComplete);
		}

		protected override bool OnInit()
		{
			base.OnInit();
			return true;
		}

		protected override IRequest<SearchQuery> CreateRequest(int timeout)
		{
			// The request object sends a page number of 0 or less as 1.
			JsonPayload = Helper.BuildJsonPayload(_query.SearchOptions, _query.WebItemResults.LastWebPageNumber);
			var request = Helper.BuildWebRequest(Url, timeout, JsonPayload);
			if (!string.IsNullOrEmpty(UserAgent)) request.UserAgent = UserAgent;
			return new AsyncWebRequest<SearchQuery>(request, timeout, _query, ProcessResponse, ProcessRequestError);
		}

		/// <summary>
		/// Starts the request only if one exists and has not finished.
		/// </summary>
		public override void BeginGetResponse()
		{
			if (_request != null && _request.CurrentState != RequestState.State.Finished)
				_request.BeginGetResponse();
		}

		/// <summary>
		/// Unknown JSON members are ignored. A reply carrying an Errors list is marked
		/// unsuccessful, with its messages joined one per line.
		/// </summary>
		[CanBeNull]
		private T DeserializeObject<T>(string response) where T : AmazonResponse
		{
			var settings = new JsonSerializerSettings
			{
				MissingMemberHandling = MissingMemberHandling.Ignore
			};

			if (string.IsNullOrEmpty(response)) return null;

			var resultImpl = JsonConvert.DeserializeObject<T>(response, settings);
			resultImpl.Successful = true;
			if (resultImpl.Errors != null)
			{
				resultImpl.Successful = false;
				resultImpl.ErrorMessage = string.Join(Environment.NewLine, resultImpl.Errors.Select(o => o.Message));
			}
			return resultImpl;
		}

		/// <summary>
		/// Text fields default to empty strings, so no result carries a null description,
		/// manufacturer, model or URL. The image is the largest primary one present: large, else
		/// medium, else small.
		/// </summary>
		[NotNull]
		private SearchResultItem GetSearchResultItem([NotNull] Item item, double lowPrice, double highPrice, [CanBeNull] string vendor, bool isNonEnglishBased)
		{
			var result = new SearchResultItem
			{
				Description = string.Empty,
				Manufacturer = string.Empty,
				Model = string.Empty
			};

			var catSel = GetCategoryAndSelFromAmazonItem(item, isNonEnglishBased);
			result.Category = catSel.cat;
			result.Selector = catSel.sel;
			result.Vendor = vendor;


			if (item.ItemInfo != null)
			{
				result.Description = item.ItemInfo.Title.DisplayValue ?? string.Empty;
				result.Manufacturer = item.ItemInfo.ByLineInfo?.Brand?.DisplayValue ?? string.Empty;
				result.Model = item.ItemInfo.ManufactureInfo?.Model?.DisplayValue ?? string.Empty;
			}
			
			result.Price = lowPrice;
			result.PriceHigh = highPrice;
			result.PriceDate = new XWDateTime(true, SaveFormat.Date);
			result.URL = item.DetailPageURL ?? string.Empty;
			result.Source = SearchResultItem.SourceEnum.Amazon;
			if (item.Images?.Primary != null)
			{
				if (item.Images.Primary.Large != null) result.ImageURL = item.Images.Primary.Large.URL;
				else if (item.Images.Primary.Medium != null) result.ImageURL = item.Images.Primary.Medium.URL;
				else if (item.Images.Primary.Small != null) result.ImageURL = item.Images.Primary.Small.URL;
			}
			
			return result;
		}

		/// <summary>
		/// A brand filter counts only when some feature filter is described as Brand and
		/// MatchByBrand is true. For example, a Brand filter with MatchByBrand null gives false.
		/// </summary>
		private static bool HasBrandFilter(SearchOptions searchOptions)
		{
			var matchByBrand = searchOptions.MatchByBrand == true;
			foreach (var featureFilter in searchOptions.FeatureFilters)
				if (featureFilter.Description == "Brand")
					return matchByBrand;
			return false;
		}

		private bool ExcludeItemForIncompleteItemInfo(ItemInfo itemInfo, bool hasBrandFilter)
		{
			// Items may not have any item information, should not typically pass muster.
			if (string.IsNullOrEmpty(itemInfo?.Title?.DisplayValue))
				return true;
			// If the user requested a brand, but no brand is listed for the item discard it.
			if (string.IsNullOrEmpty(itemInfo?.ByLineInfo?.Brand?.DisplayValue) && hasBrandFilter)
				return true;
			return false;
		}

		/// <summary>
		/// Both prices are zeroed first, so a rejected summary reports 0 and 0. The lowest price
		/// must be in the country's currency; a two-letter code such as US gives USD through
		/// RegionInfo. It must also lie above 0 and below 10,000,000 and pass the requested range
		/// check.
		/// </summary>
		private bool ExcludeItemForBadOffer([NotNull] SearchOptions searchOptions, Summary offerSummary, out double lowPrice, out double highPrice)
		{
			lowPrice = highPrice = 0D;
			// Only new items for a decent Jalterel database.
			if (offerSummary?.Condition?.Value?.ToLowerInvariant() != "new")
				return true;
			var LowestPrice = offerSummary.LowestPrice;
			if (!string.IsNullOrEmpty(LowestPrice?.DisplayAmount) && LowestPrice.DisplayAmount.ToLowerInvariant().Contains("too low"))
				return true;

			var currencySymbol = new System.Globalization.RegionInfo(Core.Sys.CountryCode.GetCode2(searchOptions.CountryType)).ISOCurrencySymbol;
			if (LowestPrice?.Currency != currencySymbol)
				return true;
			lowPrice = LowestPrice.Amount;
			highPrice = offerSummary.HighestPrice?.Amount ?? 0D;
			if (lowPrice <= 0 || lowPrice >= 1e7) return true;
			// Check the price against the requested price range
			if (!PriceInRangeOption(searchOptions, lowPrice)) return true;
			return false;
		}

		/// <summary>
		/// Stores the endpoint and tells the waiting caller the request is ready, which ends
		/// InitUrl.
		/// </summary>
		private void OnBuildUrlComplete([NotNull] string url)
		{
			Url = url;
			_initializedCallback?.Invoke(this);
		}

		/// <summary>
		/// Falls back to the generic category and selector when the item has no browse info or no
		/// node maps to a category.
		/// </summary>
		private SearchProcessor.CatSel GetCategoryAndSelFromAmazonItem([CanBeNull]Item item, bool isNonEnglishBased)
		{
			if (item?.BrowseNodeInfo != null)
			{
				var result = ProcessBrowseNodes(item.BrowseNodeInfo.BrowseNodes);
				if (!string.IsNullOrEmpty(result.cat))
					return result;
			}
			return SearchRequest.GetUSRMISCCatSel();
		}

		/// <summary>
		/// This is a breadth-first search. Every returned node is checked before any ancestor, and
		/// each unmatched node adds its parent to the back of the queue, so nearer ancestors come
		/// before farther ones. The first Id found in _mappings wins, and clearing the queue ends
		/// the loop. For example, nodes A and B with parents P and Q are checked in the order A, B,
		/// P, Q. With no match the result keeps its empty default.
		/// </summary>
		private SearchProcessor.CatSel ProcessBrowseNodes([NotNull] BrowseNode[] browseNodes)
		{
			// Normal order is CAT, Selector, Room Type
			// Amazon Browse Nodes
			// https://docs.aws.amazon.com/AWSECommerceService/latest/DG/LocaleUS.html
			// https://docs.aws.amazon.com/AWSECommerceService/latest/DG/BrowseNodeIDs-Cmp.html
			var result = new SearchProcessor.CatSel();
			var queue = new Queue<BrowseNode>();
			if (browseNodes.Length > 0)
				foreach (var node in browseNodes)
					queue.Enqueue(node);

			while (queue.Count > 0)
			{
				var browseNode = queue.Dequeue();
				if (browseNode == null)
					continue;
				if (!string.IsNullOrEmpty(browseNode.Id) && _mappings.ContainsKey(browseNode.Id))
				{
					result = _mappings[browseNode.Id];
					queue.Clear();
				}
				else
				{
					EnqueueAncestors(queue, browseNode.Ancestor);
				}
			}
			return result;
		}

		/// <summary>
		/// Copies the ancestor into a BrowseNode that keeps its own Ancestor link, so each dequeue
		/// climbs one level until a node has none.
		/// </summary>
		private static void EnqueueAncestors([NotNull] Queue<BrowseNode> queue, [CanBeNull] AncestorInfo ancestor)
		{
			// Process Ancestor after children
			if (ancestor == null)
				return;
			var ancestorBrowseNode = new BrowseNode()
			{
				Id = ancestor.Id,
				ContextFreeName = ancestor.ContextFreeName,
				DisplayName = ancestor.DisplayName,
				Ancestor = ancestor.Ancestor
			};
			queue.Enqueue(ancestorBrowseNode);
		}
	}
}
