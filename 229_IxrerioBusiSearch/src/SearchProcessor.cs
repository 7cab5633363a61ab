/*
 * Coordinates the searches started from an estimate through one process-wide instance: Init
 * creates it once and Current exposes it. The instance builds a provider for each search family
 * only when first needed, and routes each requested search type to one of them. AddSearchRequest
 * cleans the query and derives per-provider copies of the options. It then adds one result
 * sub-group per search type to a new SearchResultsSet, starts all queued queries in a single pass
 * and reports the query online. Cancel, pending, cache and cleanup calls fan out to whichever
 * providers already exist, and Dispose tears them down once and clears Current. Static helpers
 * post statistics, error reports and referrals over HTTP, mostly after resolving the query host
 * asynchronously.
 */
namespace Ixrerio.Busi.Search
{
	using System;
	using System.Collections.Generic;
	using System.ComponentModel;
	using System.IO;
	using System.Linq;
	using System.Net;
	using System.Text;
	using System.Text.RegularExpressions;
	using System.Threading.Tasks;
	using System.Web;
	using Core.Busi;
	using Core.Data;
	using Core.Data.Search;
	using Core.Interface.ITables;
	using Core.Interface.IDatabase;
	using Core.Sys;
	using EstimateData;
	using EDPL;
	using Interfaces;
	using NexTag;
	using PL;
	using Ixrerio.Data.Res;
	using Ixrerio.Interface.ITables;
	using Ixrerio.Busi.Search.SearchCore;


	/// <summary>
	/// Contains the various search requests that are currently pending.
	/// </summary>
	public class SearchProcessor : IDisposable
	{
		/// <summary>
		/// Null until Init runs and null again after Dispose; the static wrappers below read it
		/// once into a local before use.
		/// </summary>
		[CanBeNull]
		public static SearchProcessor Current { get; set; }

		/// <summary>
		/// Double-checked locking: the unlocked check keeps repeat calls lock-free, and the locked
		/// recheck stops two racing threads from each creating an instance. Once an instance
		/// exists, later calls are no-ops even with a different coreTables.
		/// </summary>
		public static void Init([NotNull] ICoreTables coreTables)
		{
			if (Current != null)
				return;

			lock (_searchProcessorInitLock)
			{
				if (Current == null)
				{
					Current = new SearchProcessor(coreTables);
				}
			}
		}

		/// <summary>
		/// Shared by all instances and filled at most once, by the constructor's asynchronous ini
		/// read; while it is empty, the query notification omits the ip parameter.
		/// </summary>
		private static string IP = "";

		public const int CacheSize = 50;

		/// <summary>
		/// The amount of time before a .NET framework AsyncWebRequest times out
		/// </summary>
		private const int REQUEST_TIMEOUT = 20000; // 20 seconds

		public const string VERSION_FILE = "VERSION";

		/// <summary>
		/// The equivalent to "all" within Amazon search drop down
		/// </summary>
		public const string AMAZON_ALL = "All";
		/// <summary>
		/// Set only inside the constructor's host callback; until that callback runs,
		/// SendSearchErrorEmail builds its payload but posts nothing.
		/// </summary>
		private static string WEB_SERVICE_ERROR_URL;

		/// <summary>
		/// Guards Dispose so teardown runs once; both Dispose and the constructor's host callback
		/// change it under _startEndLockObject.
		/// </summary>
		private bool _endSearches;

		/// <summary>
		/// Each provider field stays null until its Init method first needs it, so the fan-out
		/// members below test for null and skip families never used.
		/// </summary>
		[CanBeNull]
		private ISearchProvider _plSearch;

		[CanBeNull]
		private ISearchProvider _xactContentsSearch;

		[CanBeNull]
		private ISearchProvider _urlSearch;

		[CanBeNull]
		private InternetSearchManager _internetSearches;

		[CanBeNull]
		private CombinedRefinedSearchProvider _combinedSearch;

		/// <summary>
		/// Sets up no providers; it only starts the asynchronous host lookup, so the error URL, IP
		/// and the reset of _endSearches all happen later, on the callback.
		/// </summary>
		public SearchProcessor([NotNull] ICoreTables coreTables)
		{
			Core.Data.MILUtils.GetXactContentsQueryHostAsync(url =>
			{
				var u = new UrlHelper { Host = url, Path = "/serviceerror/default.aspx" };
				WEB_SERVICE_ERROR_URL = u.ToString();
				if (string.IsNullOrEmpty(IP))
				{
					// The ini read is itself asynchronous, so searches started right after
					// construction may still see an empty IP.
					coreTables.IniFile.GetAsync("xcentral.ini", "XactNet", "IP Address", (success, val) =>
					{
						if (success)
						{
							IP = val;
						}
					});
				}
				lock (_startEndLockObject)
				{
					_endSearches = false;
				}
			});
		}

		#region CommunicationError
		/// <summary>
		/// The explicit accessors store subscribers in cc, which OnHttpCommunicationError reads
		/// when raising the event.
		/// </summary>
		public event CommunicationErrorHandler CommunicationError
		{
			add { cc += value; }
			remove { cc -= value; }
		}
		CommunicationErrorHandler cc;
		#endregion

		/// <summary>
		/// Uses the same double-checked lock as Init, with a separate lock object so creating one
		/// provider never waits on another.
		/// </summary>
		private void InitPlSearchProvider()
		{
			if (_plSearch != null)
				return;

			lock (_plSearchInitLockObj)
			{
				if (_plSearch == null)
				{
					_plSearch = new PlSearchProvider();
				}
			}
		}

		/// <summary>
		/// SearchError is subscribed only when the manager is created, so the handler is attached
		/// exactly once; Dispose detaches it before disposing.
		/// </summary>
		private void InitInternetSearches([NotNull] IXm8State xm8State)
		{
			if (_internetSearches != null)
				return;

			lock (_internetSearchInitLock)
			{
				if (_internetSearches == null)
				{
					_internetSearches = new InternetSearchManager(xm8State);
					_internetSearches.SearchError += SendSearchErrorEmail;
				}
			}
		}

		private void InitUrlSearchProvider()
		{
			if (_urlSearch != null)
				return;

			lock (_urlSearchInitLockObj)
			{
				if (_urlSearch == null)
				{
					_urlSearch = new UrlSearchProvider();
				}
			}
		}

		private void InitCombinedRefinedSearchProvider()
		{
			if (_combinedSearch != null)
				return;

			lock (_combinedSearchInitLockObj)
			{
				if (_combinedSearch == null)
				{
					_combinedSearch = new CombinedRefinedSearchProvider();
				}
			}
		}


		/// <summary>
		/// Fires the CommunicationError event
		/// </summary>
		private void OnHttpCommunicationError([CanBeNull] CommunicationErrorEventArgs args)
		{
			// Copying to a local means an unsubscribe between the null test and the call cannot
			// leave a null delegate to invoke.
			var handler = cc;
			if (handler != null)
			{
				handler(args);
			}
		}

		/// <summary>
		/// GlobalXCMILSearch is initialized inside the lock before the provider is built, so the
		/// provider never exists without it; AddSearchRequest passes the estimate's Xm8State here.
		/// </summary>
		private void InitXactContentsSearchProvider([NotNull] ICoreState state)
		{
			if (_xactContentsSearch != null)
				return;

			lock (_xactContentsSearchInitLockObj)
			{
				if (_xactContentsSearch == null)
				{
					GlobalXCMILSearch.Initialize(state);
					_xactContentsSearch = new XactContentsSearchProvider();
				}
			}
		}

		/// <summary>
		///  Get the search results for a given search term as fast as we can.
		/// </summary>
		/// <param name="searchOptions">The search options to search.</param>
		/// <param name="searchesToDo">Where different searches require and/or categories and selectors.</param>
		public SearchResultsSet AddSearchRequest([NotNull] SearchOptions searchOptions, [NotNull] List<SearchType> searchesToDo,
		                                         [NotNull] Ixrerio.Busi.EDPL.EDPL edpl, SearchSubGroupAddedHandler subGroupAdded = null)
		{
			// Forwards with moveToFront, isSelectionChange and isShownByUI all false.
			return AddSearchRequest(searchOptions, searchesToDo, edpl, false, false, false, subGroupAdded);
		}

		/// <summary>
		///  Get the search results for a given search term as fast as we can.
		/// </summary>
		/// <param name="searchOptions">The search options to search.</param>
		/// <param name="searchesToDo">Where different searches require and/or categories and selectors.</param>
		/// <param name="moveToFront">Do the search item(s) immediately if true or add to the search item stack.</param>
		/// <param name="isShownByUI">did the user select this search or it it automatic.</param>
		/// <param name="isSelectionChange">indicates whether search request is due to category drill down or search fixup selection.</param>
		public SearchResultsSet AddSearchRequest([NotNull] SearchOptions searchOptions, [NotNull] List<SearchType> searchesToDo,
												 [NotNull] Ixrerio.Busi.EDPL.EDPL edpl, bool moveToFront, bool isSelectionChange = false, bool isShownByUI = false,
												 SearchSubGroupAddedHandler subGroupAdded = null)
		{
			var ed = edpl.ED;
			var isTAM = ed.IsTAM;
			var xm8State = ed.Xm8State;
			var resultsSet = new SearchResultsSet(ed.NextAvailSearchID, ed.Info.ProjCode, searchOptions);

			// This rewrites the caller's SearchOptions in place, and OriginalCleanSearchString
			// keeps the cleaned text before any variant strips anything further.
			searchOptions.SearchString = CleanSearchString(searchOptions.SearchString);
			searchOptions.OriginalCleanSearchString = searchOptions.SearchString;

			// The variant used by the internet, combined, refine and external-link sub-groups
			// drops every "#:" refine prefix, so "#:drywall" becomes "drywall".
			var isSearchOptions = new SearchOptions(searchOptions);
			isSearchOptions.SearchString = searchOptions.SearchString.Replace("#:", "");

			string model;
			var plSearchOptions = new SearchOptions(searchOptions);
			// The price-list variant has the model split out of its search string; the extracted
			// model itself is not used further here.
			plSearchOptions.SearchString = IDbUtils.SplitOutModel(searchOptions.SearchString, out model);
			var pairs = new List<ProviderQueryPairs>();
			Core.Data.Log.WriteLog("New search initiated at {0} on {1}", DateTime.Now, searchOptions);

			// Build internet requests
			InitInternetSearches(xm8State);
			// Internet requests are built first from the "#:"-free options; their search types are
			// then skipped in the loop below.
			pairs.AddRange(_internetSearches.PrepareSearchRequests(isSearchOptions, resultsSet, searchesToDo, edpl, subGroupAdded));

			// Now build the rest of the requests
			foreach (var searchType in searchesToDo)
			{
				// Each case ends in continue, which moves to the next search type. Only UrlSearch
				// uses break, which falls through to the general price-list query after the
				// switch. The ContainsSubGroup checks keep a type listed twice from getting a
				// second sub-group.
				switch (searchType)
				{
					default:
						continue; // skip this one.

					case SearchType.VendorItems_Depricated:
						if (resultsSet.ContainsSubGroup(searchType))
							continue;

						InitXactContentsSearchProvider(xm8State);

						var currentSubGroup = new SearchResultsSetSubGroup(searchType, RS.VENDOR_ITEMS, searchOptions);
						resultsSet.Add(currentSubGroup);
						OnSubGroupAdded(subGroupAdded, resultsSet, currentSubGroup);

						var sq = new SearchQuery(edpl, searchOptions, currentSubGroup)
						{ IsSelectionChange = isSelectionChange, IsShownByUI = isShownByUI };

						pairs.Add(new ProviderQueryPairs(_xactContentsSearch, sq));
						continue;

					case SearchType.PriceListItems:
						if (resultsSet.ContainsSubGroup(searchType))
							continue;

						pairs.Add(PairForTAMSearch(edpl, plSearchOptions, resultsSet, searchType,
						                           PaletteItemDoc.ItemTypeEnum.PLItem, RS.PLD_ITMS, subGroupAdded));
						continue;

					// The component searches run only for TAM estimates; otherwise no sub-group is
					// added and no query is queued.
					case SearchType.TamMatCmp:
						if (!isTAM || resultsSet.ContainsSubGroup(searchType))
							continue;

						pairs.Add(PairForTAMSearch(edpl, plSearchOptions, resultsSet, searchType,
						                           PaletteItemDoc.ItemTypeEnum.MaterialComp, RS.PLD_MAT_CMPS, subGroupAdded));
						continue;

					case SearchType.TamLabCmp:
						if (!isTAM || resultsSet.ContainsSubGroup(searchType))
							continue;

						pairs.Add(PairForTAMSearch(edpl, plSearchOptions, resultsSet, searchType,
												  PaletteItemDoc.ItemTypeEnum.LaborComp, RS.PLD_LAB_CMPS, subGroupAdded));
						continue;

					case SearchType.TamEquCmp:
						if (!isTAM || resultsSet.ContainsSubGroup(searchType))
							continue;

						pairs.Add(PairForTAMSearch(edpl, plSearchOptions, resultsSet, searchType,
												   PaletteItemDoc.ItemTypeEnum.EquipmentComp, RS.PLD_EQU_CMPS, subGroupAdded));
						continue;

					// This placeholder queues no provider query; it hands the result set a
					// delegate, so the combined search can be started later through
					// AddCombinedRefinedSearchRequest.
					case SearchType.RefineResultsBy:
						if (resultsSet.ContainsSubGroup(searchType))
							continue;

						var combinedRefinedsearchPlaceholder = new SearchResultsSetSubGroup(searchType, RS.XACTCONTENTS_COMBINED_SEARCH, isSearchOptions);
						resultsSet.Add(combinedRefinedsearchPlaceholder);
						resultsSet.StartCombinedRefinedSearch = AddCombinedRefinedSearchRequest;
						OnSubGroupAdded(subGroupAdded, resultsSet, combinedRefinedsearchPlaceholder);
						continue;

					case SearchType.XactContentsCombined:
						if (resultsSet.ContainsSubGroup(searchType))
							continue;

						SearchResultsSetSubGroup refineBySearchPlaceholder = new SearchResultsSetSubGroup(searchType, RS.REFINE_RESULTS_BY_SEARCH, isSearchOptions);
						resultsSet.Add(refineBySearchPlaceholder);
						resultsSet.StartCombinedRefinedSearch = AddCombinedRefinedSearchRequest;
						OnSubGroupAdded(subGroupAdded, resultsSet, refineBySearchPlaceholder);
						continue;

					// We already did these above
					case SearchType.Amazon:
					case SearchType.Ebay:
					case SearchType.NexTag:
					case SearchType.WebImage:
					case SearchType.WebWeb:
						continue;
					case SearchType.UrlSearch:
						break;

					// Uses the URL provider with the "#:"-free options, and the sub-group takes
					// its options through the initializer.
					case SearchType.ExternalUrlLink:
						SearchResultsSetSubGroup externalItemSource = new SearchResultsSetSubGroup(searchType, RS.EXTERNAL_ITEM_SOURCE_SOURCE_VAL) { SearchOptions = isSearchOptions };
						resultsSet.Add(externalItemSource);
						OnSubGroupAdded(subGroupAdded, resultsSet, externalItemSource);

						var sqUrl = new SearchQuery(edpl, isSearchOptions, externalItemSource);

						InitUrlSearchProvider();
						pairs.Add(new ProviderQueryPairs(_urlSearch, sqUrl));
						continue;

					case SearchType.JewelryReferral:
						continue;
				}

				// Reached only from the UrlSearch case, which is served by the price-list provider
				// with item type PLItem.
				if (resultsSet.ContainsSubGroup(searchType))
					continue;

				var sgset = new SearchResultsSetSubGroup(searchType, RS.GENERAL_QUOTE_ITEMS, plSearchOptions);
				// When PriceListItems is also requested, this sub-group is marked Skip but is
				// still added and its query still queued.
				if (searchesToDo.Contains(SearchType.PriceListItems))
				{
					// Indicate we aren't really doing this search. This implies that we are doing four searches: PL (All), PL (material), PL (labor), PL (equipment).
					sgset.Skip = true;
				}
				resultsSet.Add(sgset);
				OnSubGroupAdded(subGroupAdded, resultsSet, sgset);

				InitPlSearchProvider();
				var sqPl = new SearchQuery(edpl, plSearchOptions, sgset) { ItemType = PaletteItemDoc.ItemTypeEnum.PLItem };
				pairs.Add(new ProviderQueryPairs(_plSearch, sqPl));
			}

			// start all the searches
			foreach (var pair in pairs)
			{
				// Starting waits until the loop ends, so every sub-group is already in resultsSet
				// and every subGroupAdded callback has run before any provider receives a query.
				pair.provider.NewSearch(pair.query, moveToFront);
			}

			// Sends the cleaned options and the full searchesToDo list; the notification itself
			// picks out the source types it reports.
			SendQueryNotificationToXm8Online(xm8State, searchOptions, searchesToDo);

			return resultsSet;
		}

		/// <summary>
		/// Clearing the delegate before starting means a result set that stored it from both
		/// placeholder cases can still start the combined search only once.
		/// </summary>
		public void AddCombinedRefinedSearchRequest(SearchResultsSet resultsSet)
		{
			// avoid any potential recursion with one time call
			resultsSet.StartCombinedRefinedSearch = null;
			InitCombinedRefinedSearchProvider();
			_combinedSearch.NewSearch(resultsSet, false);
		}

		/// <summary>
		/// Cancel all searches for this user instance.
		/// </summary>
		/// <param name="projCode"></param>
		public void CancelSearchesByProjCode([CanBeNull] string projCode)
		{
			// All these guys will remove their entries from the hash
			if (_xactContentsSearch != null)
				_xactContentsSearch.CancelSearchesByProjCode(projCode);

			if (_plSearch != null)
				_plSearch.CancelSearchesByProjCode(projCode);

			// The internet manager removes its per-project requests with its own method rather
			// than CancelSearchesByProjCode.
			if (_internetSearches != null)
				_internetSearches.RemoveRequestsForProject(projCode);

			if (_combinedSearch != null)
				_combinedSearch.CancelSearchesByProjCode(projCode);

			if (_urlSearch != null)
			{
				_urlSearch.CancelSearchesByProjCode(projCode);
			}
		}

		/// <summary>
		/// Indicates whether any searches are currently pending for the current estimate(s).
		/// </summary>
		/// <param name="projCode">Null, empty, or a proj code.  Checks all estimates if not specified.</param>
		/// <returns></returns>
		public bool HasSearchRequests([CanBeNull] string projCode)
		{
			// Checks the internet, contents, price-list and URL providers in that order and
			// returns at the first with pending work; the combined provider is not consulted.
			if (_internetSearches != null && _internetSearches.HasSearchRequests(projCode))
			{
				return true;
			}

			if (_xactContentsSearch != null && _xactContentsSearch.HasSearchRequests(projCode))
			{
				return true;
			}

			if (_plSearch != null && _plSearch.HasSearchRequests(projCode))
			{
				return true;
			}

			if (_urlSearch != null && _urlSearch.HasSearchRequests(projCode))
				return true;

			return false;
		}

		[NotNull]
		public static string CleanSearchString([NotNull] string searchString)
		{
			// Three passes in order: drop the regex matches, drop commas, then collapse each run
			// of two or more whitespace characters to one space. For example, "2x4,  stud" becomes
			// "2x4  stud" and then "2x4 stud". Leading and trailing spaces are kept, and a single
			// tab is left as is.
			searchString = regex.Replace(searchString, "");
			searchString = commaReg.Replace(searchString, "");
			return spaceReg.Replace(searchString, " ");
		}

		[NotNull]
		private static readonly Regex spaceReg = new Regex(@"\s{2,}", RegexOptions.Compiled);

		[NotNull]
		private static readonly Regex commaReg = new Regex(",", RegexOptions.Compiled);

		/// <summary>
		/// Matches any character in the class, including the literal | characters inside it, or the
		/// two-character sequence &amp;#; CleanSearchString deletes each match.
		/// </summary>
		[NotNull]
		private static readonly Regex regex = new Regex(@"[�|�|�]|&#", RegexOptions.Compiled);


		/// <summary>
		/// UrlSearch maps to PLItem, matching the price-list query AddSearchRequest builds for it;
		/// any type not listed gives Unknown.
		/// </summary>
		public static PaletteItemDoc.ItemTypeEnum SearchTypeToItemType(SearchType searchType)
		{
			switch (searchType)
			{
				case SearchType.TamEquCmp:
					return PaletteItemDoc.ItemTypeEnum.EquipmentComp;

				case SearchType.TamLabCmp:
					return PaletteItemDoc.ItemTypeEnum.LaborComp;

				case SearchType.TamMatCmp:
					return PaletteItemDoc.ItemTypeEnum.MaterialComp;

				case SearchType.PriceListItems:
					return PaletteItemDoc.ItemTypeEnum.PLItem;

				case SearchType.UrlSearch:
					return PaletteItemDoc.ItemTypeEnum.PLItem;
			}

			return PaletteItemDoc.ItemTypeEnum.Unknown;
		}

		/// <summary>
		/// Runs on a background task and returns at once. Only the two drill-down kinds below are
		/// handled; any other DrillDownType does nothing and calls neither callback.
		/// </summary>
		public static void GetDrillDownItemsAsync([NotNull] SearchResultItem item, [CanBeNull] Action<List<SearchResultItem>, SearchResultItem> success, [CanBeNull] Action<IDrillDownError> error, string profileCode)
		{
			Task.Factory.StartNew(() =>
			{
				switch (item.DrillDownType)
				{
					case SearchResultItem.DrillDownEnum.NexTagItem:

						GetNexTagDrillDownItems(item, success, error);
						break;

					case SearchResultItem.DrillDownEnum.RetiredItem:

						GetMilDrillDownItems(item, success, profileCode);
						break;
				}
			});
		}

		private static void GetMilDrillDownItems([NotNull] SearchResultItem originalItem, [CanBeNull] Action<List<SearchResultItem>, SearchResultItem> success, string profileCode)
		{
			// Carries the retired item's category, selector and the given profile into the
			// higher-score lookup.
			var searchOptions = new FeatureSearchOptions
			{
				SearchCategory = originalItem.Category,
				SearchSelector = originalItem.Selector,
				ProfileCode = profileCode
			};

			// Results are copied to a list and passed back together with the original item, so the
			// caller can tell which item the list belongs to.
			GlobalXCMILSearch.MILSearch.DoSearchForHigherScoreRetiredItemAsync(originalItem.DrillDownItemID, searchOptions, results =>
			{
				success(results.SearchResults.ToList(), originalItem);
			});
		}

		private static void GetNexTagDrillDownItems([NotNull] SearchResultItem originalItem, [CanBeNull] Action<List<SearchResultItem>, SearchResultItem> success, [CanBeNull] Action<IDrillDownError> error)
		{
			// On failure the code and message are logged only for the typed error, but the error
			// report is posted in every case before the caller's optional error callback runs.
			var drillDownRequest = new NexTagDrillDownRequest(REQUEST_TIMEOUT);
			drillDownRequest.GetDrillDownItems(originalItem, success, (ddError, url, response) =>
												{
													var nexTagError = ddError as NexTagDrillDownError;
													if (nexTagError != null)
													{
														Core.Data.Log.WriteLog("Error retrieving drill down items NexTag: Code: {0}, Message: {1}",
																	nexTagError.Code,
																	nexTagError.Message);
													}

													SendSearchErrorEmail("NexTag Drill Down Search", url, response);

													if (error != null)
														error(ddError);
												});

		}


		/// <summary>
		/// Does nothing when searchType is empty or the error URL has not been resolved yet. The
		/// POST is synchronous, empty URL or details go out as empty form values, and failures are
		/// logged rather than thrown.
		/// </summary>
		private static void SendSearchErrorEmail([CanBeNull] string searchType, [CanBeNull] string searchURL, [CanBeNull] string details)
		{
			if (!string.IsNullOrEmpty(searchType))
			{
				var postData = string.Format("sType={0}&sURL={1}&details={2}",
					HttpUtility.UrlEncode(searchType),
					(string.IsNullOrEmpty(searchURL) ? string.Empty : HttpUtility.UrlEncode(searchURL)),
					(string.IsNullOrEmpty(details) ? string.Empty : HttpUtility.UrlEncode(details)));

				if (!string.IsNullOrEmpty(WEB_SERVICE_ERROR_URL))
				{
					try
					{
						var request = HttpUtils.CreateWebRequest(WEB_SERVICE_ERROR_URL);
						request.Method = "POST";
						request.ContentLength = postData.Length;
						request.ContentType = "application/x-www-form-urlencoded";

						using (var writer = new StreamWriter(request.GetRequestStream()))
						{
							writer.Write(postData);
						}
						// The response is closed straight away because only delivery matters, not
						// its content.
						request.GetResponse().Close();
					}
					catch(Exception exc)
					{
						Core.Data.Log.WriteLog("Error sending {0} service error email: {1}", searchType, exc.Message);
					}
				}
			}
		}

		/// <summary>
		/// Does an HTTP POST to log what user adds what items from search dropdown
		/// </summary>
		/// <param name="aisDoc"></param>
		public static void SendItemAddedStats(AddedItemStatDoc aisDoc)
		{
			// Needs a document and a live connection; the serialized document bytes become the
			// POST body sent to the host's /webrequest/ endpoint with v=4.
			if (aisDoc != null && InternetConnection.Current.HasConnection)
			{
				Core.Data.MILUtils.GetXactContentsQueryHostAsync(url =>
				{
					try
					{

						byte[] byteData;
						aisDoc.Save(out byteData, false);

						var sb = new StringBuilder();
						sb.Append(url + "/webrequest/");

						sb.Append("?v=4");

						var temp = sb.ToString();
						var request = HttpUtils.CreateWebRequest(temp);
						request.ContentType = "text/xml";
						request.Method = "POST";
						request.ContentLength = byteData.Length;
						// Fire-and-forget: the asynchronous request uses the shared 20-second
						// timeout, and its result is never inspected.
						Core.Busi.AsyncWebRequest<object> requestResult = new Core.Busi.AsyncWebRequest<object>(request, REQUEST_TIMEOUT);
						requestResult.BeginGetResponse(byteData);
					}
					catch(Exception exc)
					{
						Core.Data.Log.WriteLog(exc.Message);
					}
				});
			}
		}

		/// <summary>
		/// A synchronous round trip to the document's own service address with a 60-second timeout.
		/// It returns null when offline, on any exception, or when the body is empty; otherwise it
		/// parses the body as UTF-8 into a new document.
		/// </summary>
		public static JewelryQuoteDoc SendJeweleryReferral(JewelryQuoteDoc jqDoc)
		{
			JewelryQuoteDoc respDoc = null;
			if (InternetConnection.Current.HasConnection)
			{
				try
				{
					byte[] byteData;
					jqDoc.Save(out byteData, false);

					string temp = jqDoc.WebServiceAddress;
					WebRequest request = WebRequest.Create(temp);
					request.ContentType = "text/xml";
					request.Method = "POST";
					request.Timeout = 60000;
					request.ContentLength = byteData.Length;

					// Write the request
					Stream dataStream = request.GetRequestStream();
					dataStream.Write(byteData, 0, byteData.Length);
					dataStream.Close();

					// Get response
					WebResponse response = request.GetResponse();
					dataStream = response.GetResponseStream();

					// Reads the response
					StreamReader reader = new StreamReader(dataStream);
					string doc = reader.ReadToEnd();

					reader.Close();
					dataStream.Close();
					response.Close();

					if (!string.IsNullOrEmpty(doc))
					{
						respDoc = new JewelryQuoteDoc();
						respDoc.Load(Encoding.UTF8.GetBytes(doc), false);
					}
				}
				catch (Exception ex)
				{
					Core.Data.Log.WriteLog(ex.Message);
				}
			}
			return respDoc;
		}

	    /// <summary>
	    /// Sends every argument URL-encoded in the query string with v=6, so null or special
	    /// characters cannot break the URL. It is fire-and-forget once the host resolves.
	    /// </summary>
	    public static void SendJewelryReferralLog(string claimNumber, string carrierProfile, string xnAddress, string numberOfItems, 
       	                                           string referralCompany, string xnTransactionID, string claimRepName, string carrierID)
	    {
             Core.Data.MILUtils.GetXactContentsQueryHostAsync(url =>
             {
                   var sb = new StringBuilder();    
                   sb.Append(url + "/webrequest/");

                   sb.Append("?v=6");
                   sb.AppendFormat("&cn={0}", HttpUtility.UrlEncode(claimNumber));
                   sb.AppendFormat("&cp={0}", HttpUtility.UrlEncode(carrierProfile));
                   sb.AppendFormat("&xna={0}", HttpUtility.UrlEncode(xnAddress));
                   sb.AppendFormat("&ni={0}", HttpUtility.UrlEncode(numberOfItems));
                   sb.AppendFormat("&rc={0}", HttpUtility.UrlEncode(referralCompany));
                   sb.AppendFormat("&xntid={0}", HttpUtility.UrlEncode(xnTransactionID));
                   sb.AppendFormat("&crn={0}", HttpUtility.UrlEncode(claimRepName));
                   sb.AppendFormat("&cid={0}", HttpUtility.UrlEncode(carrierID));

                   var temp = sb.ToString();
                   var request = HttpUtils.CreateWebRequest(temp);

                   var requestResult = new AsyncWebRequest<object>(request, REQUEST_TIMEOUT);
                   requestResult.BeginGetResponse();
                });
	    }


		/// <summary>
		/// Returns false when no instance exists, so callers need no null check of their own.
		/// </summary>
		public static bool CheckInstanceCache(string query, IEnumerable<SearchType> searchTypes)
		{
			var handler = Current;
			return handler != null && handler.CheckCache(query, searchTypes);
		}

		/// <summary>
		/// Derives the same string variants AddSearchRequest uses, so a cache hit matches what a
		/// real search would query. The contents check keeps "#:", UrlSearch checks the price-list
		/// provider with the model-free string, and the listed internet types use the "#:"-free
		/// string. It returns true on the first hit; types not listed are never checked.
		/// </summary>
		public bool CheckCache(string query, IEnumerable<SearchType> searchTypes)
		{
			var searchString = CleanSearchString(query);

			// could have "#:" in the search string, which is the refine search prefix
			// and we need to strip that out when checking caches
			var contentsOrPlOrImageSearchString = searchString.Replace("#:", "");

			string model;
			var plSearchString = IDbUtils.SplitOutModel(searchString, out model);

			foreach (var searchType in searchTypes)
			{
				switch (searchType)
				{
					case SearchType.VendorItems_Depricated:

						if (_xactContentsSearch != null && _xactContentsSearch.CheckCache(searchString))
							return true;

						break;

					case SearchType.UrlSearch:

						if (_plSearch != null && _plSearch.CheckCache(plSearchString))
							return true;

						break;

					case SearchType.Ebay:
					case SearchType.Amazon:
					case SearchType.NexTag:

						if (_internetSearches != null && _internetSearches.CheckCache(contentsOrPlOrImageSearchString, searchType))
						{
							return true;
						}

						break;
				}
			}

			return false;
		}

		/// <summary>
		/// Empties out the MRU caches
		/// </summary>
		public static void ClearInstanceCache()
		{
			var handler = Current;
			if (handler != null)
				handler.ClearCache();
		}

		/// <summary>
		/// Clears only providers already created; the null fields of unused families are skipped.
		/// </summary>
		public void ClearCache()
		{
			if (_plSearch != null)
				_plSearch.ClearCache();

			if (_xactContentsSearch != null)
				_xactContentsSearch.ClearCache();

			if (_urlSearch != null)
				_urlSearch.ClearCache();

			if (_internetSearches != null)
				_internetSearches.ClearCache();

			if (_combinedSearch != null)
				_combinedSearch.ClearCache();
		}

		/// <summary>
		/// Only the internet manager has per-estimate exit cleanup; nothing happens before Init or
		/// after Dispose.
		/// </summary>
		public static void CleanUpEstimateOnExit(string projCode)
		{
			if ((Current != null) && (Current._internetSearches != null))
			{
				Current._internetSearches.CleanUpEstimateOnExit(projCode);
			}
		}

		#region IDisposable Members

		public void Dispose()
		{
			Dispose(true);
			GC.SuppressFinalize(this);

		}

		/// <summary>
		/// Runs its teardown once under _startEndLockObject. URL, price-list and contents providers
		/// get Cleanup before Dispose, the internet manager is unsubscribed first, and the combined
		/// provider is only disposed. Nulling the fields makes the fan-out members skip them, and
		/// clearing Current lets a later Init build a fresh instance.
		/// </summary>
		protected virtual void Dispose(bool disposing)
		{
			if (disposing)
			{
				// Only perform cleanup once
				lock (_startEndLockObject)
				{
					if (!_endSearches)
					{
						_endSearches = true;

						if (_urlSearch != null)
						{
							_urlSearch.Cleanup();
							_urlSearch.Dispose();
							_urlSearch = null;
						}

						if (_internetSearches != null)
						{
							_internetSearches.SearchError -= SendSearchErrorEmail;
							_internetSearches.Dispose();
							_internetSearches = null;
						}

						if (_plSearch != null)
						{
							_plSearch.Cleanup();
							_plSearch.Dispose();
							_plSearch = null;
						}

						if (_xactContentsSearch != null)
						{
							_xactContentsSearch.Cleanup();
							_xactContentsSearch.Dispose();
							_xactContentsSearch = null;
						}

						if (_combinedSearch != null)
						{
							_combinedSearch.Dispose();
							_combinedSearch = null;
						}

						Current = null;
					}
				}
			}
		}
		#endregion

		#region SearchSubGroupAdded
		// ReSharper disable RedundantDelegateCreation
		internal static void OnSubGroupAdded(SearchSubGroupAddedHandler handler, SearchResultsSet set, SearchResultsSetSubGroup subgroup)
		{
			// A null handler is allowed and simply ignored.
			var sgah = handler;
			if (sgah != null)
			{
				sgah(set, subgroup);
			}
		}
		// ReSharper restore RedundantDelegateCreation
		#endregion

		private ProviderQueryPairs PairForTAMSearch(Ixrerio.Busi.EDPL.EDPL edpl, SearchOptions searchOptionsNoModel, SearchResultsSet resultsSet, SearchType searchType,
		                                            PaletteItemDoc.ItemTypeEnum type, string name, SearchSubGroupAddedHandler subGroupAdded = null)
		{
			// Shared by PriceListItems and the three component searches: it adds a named sub-group
			// and queues a price-list query with the given item type and model-free options.
			var subGroup = new SearchResultsSetSubGroup(searchType, name, searchOptionsNoModel);
			resultsSet.Add(subGroup);
			OnSubGroupAdded(subGroupAdded, resultsSet, subGroup);

			InitPlSearchProvider();
			var sq = new SearchQuery(edpl, searchOptionsNoModel, subGroup) { ItemType = type };
			return new ProviderQueryPairs(_plSearch, sq);
		}

		/// <summary>
		/// Reports the search string and the internet sources searched to the online service.
		/// </summary>
		private static void SendQueryNotificationToXm8Online([NotNull] IXm8State xm8State, [NotNull] SearchOptions searchOptions, [NotNull] List<SearchType> searchesToDo)
		{
			// Sends only with a live connection and when the SearchQueryNotification feature is
			// available.
			if (InternetConnection.Current.HasConnection && xm8State.IsAvailable(AvailableEnum.SearchQueryNotification))
			{
				// IP is read before the host callback runs, so the request carries whatever value
				// was known at call time.
				var ip = IP;
				Core.Data.MILUtils.GetXactContentsQueryHostAsync(url =>
				{
					try
					{
						var sb = new StringBuilder();
						sb.Append(url + "/webrequest/");
						sb.AppendFormat("?q={0}", HttpUtility.UrlEncode(CleanSearchString(searchOptions.SearchString)));

						var isFirstSource = true;
						var hasInternetSearch = false;
						// Joins the reported sources after a single "&is=": with two listed source
						// types the result is "&is=" + first + "," + second, and other search
						// types add nothing.
						for (var i = 0; i < searchesToDo.Count; i++)
						{
							var source = string.Empty;
							switch (searchesToDo[i])
							{
								case SearchType.VendorItems_Depricated:
									hasInternetSearch = true;
									source = RS.VENDOR_ITEMS;
									break;

								case SearchType.Ebay:
									hasInternetSearch = true;
									source = RS.EBAY;
									break;

								case SearchType.Amazon:
									hasInternetSearch = true;
									source = RS.AMAZON;
									break;

								case SearchType.NexTag:
									hasInternetSearch = true;
									source = RS.NEXTAG;
									break;
							}

							if (!string.IsNullOrEmpty(source))
							{
								if (isFirstSource)
								{
									sb.AppendFormat("&is={0}", source);
									isFirstSource = false;
								}
								else
								{
									sb.AppendFormat(",{0}", source);
								}
							}
						}

						// If none of the four listed types was requested, the URL is built but
						// never sent.
						if (hasInternetSearch)
						{
							if (string.IsNullOrEmpty(ip))
								sb.Append("&v=5");
							else
								sb.AppendFormat("&v=5&ip={0}", ip);

							sb.AppendFormat("&lan={0}", Cultures.Current);

							var request = HttpUtils.CreateWebRequest(sb.ToString());
							var requestResult = new AsyncWebRequest<object>(request, REQUEST_TIMEOUT);
							requestResult.BeginGetResponse();
						}
					}
					catch (Exception exc)
					{
						Core.Data.Log.WriteLog(exc.Message);
					}
				});
			}
		}

		[Serializable]
		public struct CatSel
		{
			public string cat;
			public string sel;
		}

		/// <summary>
		/// One lock per lazily created provider, so building one family never blocks another; the
		/// Init lock is static because it guards the static Current.
		/// </summary>
		[NotNull]
		private static readonly object _searchProcessorInitLock = new object();

		[NotNull]
		private readonly object _startEndLockObject = new object();

		[NotNull]
		private readonly object _xactContentsSearchInitLockObj = new object();

		[NotNull]
		private readonly object _plSearchInitLockObj = new object();

		[NotNull]
		private readonly object _internetSearchInitLock = new object();

		[NotNull]
		private readonly object _urlSearchInitLockObj = new object();

		[NotNull]
		private readonly object _combinedSearchInitLockObj = new object();

		public enum PLItemType
		{
			PLItem = 0,
			MaterialComp,
			EquipmentComp,
			LaborComp
		}
	}
}
