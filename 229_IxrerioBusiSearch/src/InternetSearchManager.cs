/*
 * Turns requested search types into provider-and-query pairs for eBay, Amazon and NexTag, creating
 * each HTTP search provider lazily the first time its type is requested and reusing it afterwards.
 * The constructor starts loading category mappings from global data into three dictionaries, which
 * are handed to the request factories when providers are built. Each provider's BeforeSearch and
 * AfterSearch events go to one shared throttle, and its SearchError events are re-raised through
 * this class's SearchError event. The cache, cancellation and cleanup methods act on whichever
 * providers exist and skip the rest, and Dispose unhooks and disposes them along with the
 * throttle.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using Core.Busi;
using Core.Data;
using Core.Data.Search;
using Core.Interface.ITables;
using Core.Sys;
using Ixrerio.Busi.EDPL;
using Ixrerio.Busi.EstimateData;
using Ixrerio.Busi.PL;
using Ixrerio.Busi.Search.Amazon;
using Ixrerio.Busi.Search.Interfaces;
using Ixrerio.Busi.Search.NexTag;
using Ixrerio.Busi.Search.SearchCore;
using Ixrerio.Busi.Transfer;
using Ixrerio.Data;
using Ixrerio.Data.Res;

namespace Ixrerio.Busi.Search
{
    /// <summary>
	/// Responsible for initiating and managing
	/// internet searches.
	/// </summary>
	public sealed class InternetSearchManager : IDisposable
	{
		#region EVENTS

		/// <summary>
		/// Occurs when the search process has reported an error
		/// back to the caller.
		/// </summary>
		public event SearchErrorDelegate SearchError;

		#endregion

		#region FIELDS

		/// <summary>
		/// Slot count given to the throttle's Init in the constructor. All three providers share
		/// one throttle, so the bound applies to their requests together, not to each provider.
		/// </summary>
		private const int MAX_WEB_ITEM_CONNECTIONS = 10;

		/// <summary>
		/// Each provider has its own lock, so creating one site's provider never waits on
		/// another's.
		/// </summary>
		[NotNull]
        private readonly object _nexTagLock = new object();
        [NotNull]
        private readonly object _amazonLock = new object();
        [NotNull]
        private readonly object _ebayLock = new object();

		private bool _disposed;

		/// <summary>
		/// Null until the first PrepareSearchRequests call that needs this type. Every method that
		/// reads these fields tests for null first.
		/// </summary>
		[CanBeNull]
		private IHttpSearchProvider _nexTagSearchProvider;
		[CanBeNull]
		private IHttpSearchProvider _amazonSearchProvider;
		[CanBeNull]
		private IHttpSearchProvider _ebaySearchProvider;

		/// <summary>
		/// Set to null in Dispose. The Before/After handlers test for null, so search events raised
		/// after disposal skip the throttle.
		/// </summary>
		[CanBeNull]
		private SearchThrottle _requestThrottle;

		/// <summary>
		/// NexTag and Amazon key these by department code and eBay by lower-cased department name.
		/// Each value holds the category and selector from that department's first category entry.
		/// </summary>
		[NotNull]
		private readonly Dictionary<string, SearchProcessor.CatSel> _nexTagMappings;
		[NotNull]
		private readonly Dictionary<string, SearchProcessor.CatSel> _amazonMappings;
		[NotNull]
		private readonly Dictionary<string, SearchProcessor.CatSel> _ebayMappings;

		[NotNull]
		private readonly ICoreState _coreState;

		#endregion

        public InternetSearchManager([NotNull]ICoreState xm8State)
		{
			// This throttle ensures no more than x HTTP connections are active
			// at any one time.
            _requestThrottle = new SearchThrottle();
            _requestThrottle.Init(MAX_WEB_ITEM_CONNECTIONS);

			_coreState = xm8State;

			// set up integrated search mappings
			_nexTagMappings = new Dictionary<string, SearchProcessor.CatSel>();
			_amazonMappings = new Dictionary<string, SearchProcessor.CatSel>();
			_ebayMappings = new Dictionary<string, SearchProcessor.CatSel>();

			// The dictionaries must exist before this call because the load callback writes into
			// them. They may still be empty when the constructor returns if GetAsync completes
			// later.
			SetupIntegratedSearchMappings(_coreState.CoreTables);
		}

        #region PUBLIC METHODS

        /// <summary>
		/// This will create a list of ProviderQueryPairs based on the search options passed
		/// </summary>
		/// <param name="searchOptions"></param>
		/// <param name="resultsSet"></param>
		/// <param name="searchesToDo"></param>
		/// <param name="edpl"> </param>
		/// <param name="subGroupAdded"> </param>
		/// <returns></returns>
		[NotNull]
		public List<ProviderQueryPairs> PrepareSearchRequests([NotNull] SearchOptions searchOptions, [NotNull] SearchResultsSet resultsSet, [NotNull] List<SearchType> searchesToDo, [NotNull] EDPL.EDPL edpl, SearchSubGroupAddedHandler subGroupAdded = null)
		{
			var rtn = new List<ProviderQueryPairs>();

			// A type already present in resultsSet produces no pair, so the returned list can be
			// shorter than searchesToDo, or empty.
			foreach (var t in searchesToDo)
			{
                var searchType = t;
			    // Search types other than these three fall through the switch and add nothing.
			    switch (searchType)
			    {
                    case SearchType.Ebay: // Ebay
						{
							if (!resultsSet.ContainsSubGroup(t))
							{
                                // The provider is built or reused before the pair below is formed,
                                // so the pair gets the instance stored in the field.
                                InitEbaySearchProvider();

								var subGroup = new SearchResultsSetSubGroup(t, RS.EBAY, searchOptions);
								var query = new SearchQuery(edpl, searchOptions, subGroup);

								// The subgroup is registered and announced before its pair is
								// returned. The query built above wraps this same subgroup object.
								resultsSet.Add(subGroup);

                                SearchProcessor.OnSubGroupAdded(subGroupAdded, resultsSet, subGroup);

								rtn.Add(new ProviderQueryPairs(_ebaySearchProvider, query));
							}
						}
					    break;
                    case SearchType.Amazon: // Amazon
						{
							if (!resultsSet.ContainsSubGroup(t))
							{
								InitAmazonSearchProvider();

								var subGroup = new SearchResultsSetSubGroup(t, RS.AMAZON, searchOptions);
								var query = new SearchQuery(edpl, searchOptions, subGroup);

								resultsSet.Add(subGroup);
								SearchProcessor.OnSubGroupAdded(subGroupAdded, resultsSet, subGroup);

								rtn.Add(new ProviderQueryPairs(_amazonSearchProvider, query));
							}
						}
					    break;
                    case SearchType.NexTag:// NexTag
						{
							if (!resultsSet.ContainsSubGroup(t))
							{
								InitNexTagSearchProvider();

                                var subGroup = new SearchResultsSetSubGroup(t, RS.NEXTAG, searchOptions);
								var query = new SearchQuery(edpl, searchOptions, subGroup);

								resultsSet.Add(subGroup);
								SearchProcessor.OnSubGroupAdded(subGroupAdded, resultsSet, subGroup);

								rtn.Add(new ProviderQueryPairs(_nexTagSearchProvider, query));
							}
						}
					    break;
			    }
			}

			return rtn;
		}

		/// <summary>
		/// Handles the clean up of any unprocessed EDPLs in the web searches
		/// </summary>
		public void CleanUpEstimateOnExit(string projCode)
		{
			// Only providers whose concrete type is HttpSearchProvider have
			// ClearAllOutstandingRequestsAndCache. This class creates all three as that type, and
			// providers never created are skipped.
			if (_amazonSearchProvider != null)
			{
				var httpSearchProvider = _amazonSearchProvider as HttpSearchProvider;
				if (httpSearchProvider != null)
				{
					httpSearchProvider.ClearAllOutstandingRequestsAndCache(projCode);
				}
			}

			if (_ebaySearchProvider != null)
			{
				var httpSearchProvider = _ebaySearchProvider as HttpSearchProvider;
				if (httpSearchProvider != null)
				{
					httpSearchProvider.ClearAllOutstandingRequestsAndCache(projCode);
				}
			}

			if (_nexTagSearchProvider != null)
			{
				var httpSearchProvider = _nexTagSearchProvider as HttpSearchProvider;
				if (httpSearchProvider != null)
				{
					httpSearchProvider.ClearAllOutstandingRequestsAndCache(projCode);
				}
			}
		}

		/// <summary>
		/// Removes any requests from the pending request queue for the specified project
		/// </summary>
		public void RemoveRequestsForProject([CanBeNull]string projCode)
		{
			// A site that was never searched has no provider and so nothing to cancel.
			if (_nexTagSearchProvider != null)
			{
				_nexTagSearchProvider.CancelSearchesByProjCode(projCode);
			}

			if (_ebaySearchProvider != null)
			{
				_ebaySearchProvider.CancelSearchesByProjCode(projCode);
			}

			if (_amazonSearchProvider != null)
			{
				_amazonSearchProvider.CancelSearchesByProjCode(projCode);
			}
		}

		/// <summary>
		/// Determines whether or not there are any pending search requests for the project
		/// </summary>
		/// <returns></returns>
		[SuppressMessage("Microsoft.Design", "CA1031:DoNotCatchGeneralExceptionTypes")]
		public bool HasSearchRequests([CanBeNull]string projCode)
		{
			// Returns at the first provider reporting pending work. Returns false when no provider
			// exists or none has requests for projCode.
			if (_nexTagSearchProvider != null && _nexTagSearchProvider.HasSearchRequests(projCode))
			{
				return true;
			}
			
			if (_ebaySearchProvider != null && _ebaySearchProvider.HasSearchRequests(projCode))
			{
				return true; 
			}
			
			if (_amazonSearchProvider != null && _amazonSearchProvider.HasSearchRequests(projCode))
			{
				return true; 
			}

			return false;
		}

		/// <summary>
		/// Taken the global data {Mapping Doc} and parses it in
		/// a local Dictionary map that we will be using.
		/// </summary>
		public static void SetupIntegratedSearchMappings([CanBeNull]XactDoc doc, [CanBeNull]string siteName, [NotNull]Dictionary<string, SearchProcessor.CatSel> ht, bool useCodeForKey)
		{
			// A null doc, a site name not found in it, or a site with no departments leaves ht
			// unchanged.
			if (doc == null)
			{
				return;
			}
			var mapDoc = new IntegratedSearchMappingMappingDoc();
			mapDoc.CloneReferenceFrom(doc);

			IntegratedSearchMappingSiteDoc siteDoc;
			if (!mapDoc.Get(siteName, out siteDoc))
			{
				return;
			}

			IntegratedSearchMappingDepartmentDoc deptDoc;
			if (siteDoc == null || !siteDoc.GetFirst(out deptDoc))
			{
				return;
			}

			do
			{
				IntegratedSearchMappingCatDoc catDoc;
				// Only the first category of each department is used, and departments without a
				// category add nothing.
				if (deptDoc.GetFirst(out catDoc))
				{
					string category = catDoc.Name;
					string selector = catDoc.Selector;
					// Example: with useCodeForKey false, departments named "Tools" and "TOOLS"
					// both map to "tools". Only the first one met is stored, because existing keys
					// are never overwritten.
					string key = useCodeForKey ? deptDoc.Code : deptDoc.Name.ToLower();

					if (!ht.ContainsKey(key))
					{
						ht.Add(key, new SearchProcessor.CatSel { cat = category, sel = selector });
					}
				}
			} while (siteDoc.GetNext(deptDoc, out deptDoc));
		}

		#endregion PUBLIC METHODS

		#region PRIVATE METHODS

		/// <summary>
		/// Lazy initializes the Amazon search provider by either the read lock or creating it if it doesn't exist.
		/// </summary>
		private void InitAmazonSearchProvider()
		{
			// Double-checked creation. The unlocked test skips the lock once the provider exists,
			// and the test under the lock stops two racing callers from each building a provider.
			if (_amazonSearchProvider != null)
			{
				return;
			}
			lock (_amazonLock)
			{
				if (_amazonSearchProvider != null)
				{
					return;
				}

				// The factory gets the Amazon mapping dictionary and the inappropriate-word list
				// from core state.
				_amazonSearchProvider = new HttpSearchProvider(new SearchRequestFactory<AmazonPa5.AmazonPa5Request>(_coreState.InappropriateWords, _amazonMappings), SearchType.Amazon);
				_amazonSearchProvider.BeforeSearch += SearchProvider_BeforeSearch;
				_amazonSearchProvider.AfterSearch += SearchProvider_AfterSearch;
				_amazonSearchProvider.SearchError += NotifySearchError;
			}
		}

		/// <summary>
		/// Lazy initializes the Ebay search provider by either the read lock or creating it if it doesn't exist.
		/// </summary>
		private void InitEbaySearchProvider()
		{
			// Same double-checked creation as the Amazon provider, using the eBay request type and
			// eBay mappings.
			if (_ebaySearchProvider != null)
			{
				return;
			}
			lock (_ebayLock)
			{
				if (_ebaySearchProvider != null)
				{
					return;
				}

				_ebaySearchProvider = new HttpSearchProvider(new SearchRequestFactory<EbayRequest>(_coreState.InappropriateWords, _ebayMappings), SearchType.Ebay);
				_ebaySearchProvider.BeforeSearch += SearchProvider_BeforeSearch;
				_ebaySearchProvider.AfterSearch += SearchProvider_AfterSearch;
				_ebaySearchProvider.SearchError += NotifySearchError;
			}
		}

		/// <summary>
		/// Lazy initializes the NextTag search provider by either the read lock or creating it if it doesn't exist.
		/// </summary>
		private void InitNexTagSearchProvider()
		{
			// Same double-checked creation as the Amazon provider, using the NexTag request type
			// and NexTag mappings.
			if (_nexTagSearchProvider != null)
			{
				return;
			}
			lock (_nexTagLock)
			{
				if (_nexTagSearchProvider != null)
				{
					return;
				}
				
				_nexTagSearchProvider = new HttpSearchProvider(new SearchRequestFactory<NexTagRequest>(_coreState.InappropriateWords, _nexTagMappings), SearchType.NexTag);
				_nexTagSearchProvider.BeforeSearch += SearchProvider_BeforeSearch;
				_nexTagSearchProvider.AfterSearch += SearchProvider_AfterSearch;
				_nexTagSearchProvider.SearchError += NotifySearchError;
			}
		}

		private void NotifySearchError([CanBeNull]string searchType, [CanBeNull]string searchUrl, [CanBeNull]string details)
		{
			// Copying the delegate first means a handler removed between the null test and the
			// call cannot cause a null invocation.
			var temp = SearchError;
			if (temp != null)
			{
				temp(searchType, searchUrl, details);
			}
		}

		/// <summary>
		/// Taken the global data {Mapping Doc} and parses it in
		/// a local Dictionary map that we will be using.
		/// </summary>
		private void SetupIntegratedSearchMappings([CanBeNull]ICoreTables coreTables)
		{
			// Without core tables or global data, no mappings are loaded and the request factories
			// receive empty dictionaries.
			if (coreTables == null || coreTables.GlobalData == null)
			{
				return;
			}
			Action<byte[]> success = bytes =>
			{
				var doc = new XactDoc();
				// If the bytes do not load as a document, no mappings are added.
				if (doc.Load(bytes, null))
				{
					SetupIntegratedSearchMappings(doc, "NexTag", _nexTagMappings, true);
					SetupIntegratedSearchMappings(doc, "Amazon", _amazonMappings, true);
					SetupIntegratedSearchMappings(doc, "Ebay", _ebayMappings, false);
				}
			};

			coreTables.GlobalData.GetAsync(GlobalDataType.IntegratedSearchMappings, success);
		}

		/// <summary>
		/// Raised by a provider before a request. WaitOne asks the shared throttle for a slot,
		/// limiting concurrent requests to MAX_WEB_ITEM_CONNECTIONS.
		/// </summary>
		private void SearchProvider_BeforeSearch()
		{
			if (_requestThrottle != null)
			{
				_requestThrottle.WaitOne();
			}
		}

		/// <summary>
		/// Gives back the slot taken in SearchProvider_BeforeSearch. A slot is returned only when a
		/// provider raises AfterSearch.
		/// </summary>
		private void SearchProvider_AfterSearch()
		{
			if (_requestThrottle != null)
			{
				_requestThrottle.Release();
			}
		}

		public void Dispose()
		{
			Dispose(true);
			GC.SuppressFinalize(this);
		}

		private void Dispose(bool disposing)
		{
			// _disposed is set at the end of the first call, so later calls do nothing.
			if (_disposed)
			{
				return;
			}

			if (disposing)
			{
				// The throttle is disposed and nulled first, after which the event handlers stop
				// using it.
				if (_requestThrottle != null)
				{
					_requestThrottle.Dispose();
					_requestThrottle = null;
				}
				if (_nexTagSearchProvider != null)
				{
					// Handlers are removed before each provider is disposed, so it can no longer
					// reach this manager's throttle or SearchError event.
					_nexTagSearchProvider.BeforeSearch -= SearchProvider_BeforeSearch;
					_nexTagSearchProvider.AfterSearch -= SearchProvider_AfterSearch;
					_nexTagSearchProvider.SearchError -= NotifySearchError;
					
					_nexTagSearchProvider.Dispose();
					_nexTagSearchProvider = null;
				}
				if (_amazonSearchProvider != null)
				{
					_amazonSearchProvider.BeforeSearch -= SearchProvider_BeforeSearch;
					_amazonSearchProvider.AfterSearch -= SearchProvider_AfterSearch;
					_amazonSearchProvider.SearchError -= NotifySearchError;
					_amazonSearchProvider.Dispose();
					_amazonSearchProvider = null;
				}
				if (_ebaySearchProvider != null)
				{
					_ebaySearchProvider.BeforeSearch -= SearchProvider_BeforeSearch;
					_ebaySearchProvider.AfterSearch -= SearchProvider_AfterSearch;
					_ebaySearchProvider.SearchError -= NotifySearchError;
					_ebaySearchProvider.Dispose();
					_ebaySearchProvider = null;
				}
			}

			_disposed = true;
		}

		#endregion

		#region CACHE

		/// <summary>
		/// Clears out the cache of URLs that have already been searched.
		/// </summary>
		public void ClearCache()
		{
			if (_amazonSearchProvider != null)
			{
				_amazonSearchProvider.ClearCache();
			}

			if (_nexTagSearchProvider != null)
			{
				_nexTagSearchProvider.ClearCache();
			}

			if (_ebaySearchProvider != null)
			{
				_ebaySearchProvider.ClearCache();
			}
		}

		/// <summary>
		/// Checks a cache based on the type
		/// </summary>
		/// <returns>True if located, otherwise false</returns>
		public bool CheckCache(string query, SearchType type)
		{
			// A type outside the three sites, or a site whose provider has not been created yet,
			// gives false.
			ISearchProvider provider = null;
			switch (type)
			{
                case SearchType.Ebay:
					provider = _ebaySearchProvider;
					break;
                case SearchType.Amazon:
					provider = _amazonSearchProvider;
					break;
                case SearchType.NexTag:
					provider = _nexTagSearchProvider;
					break;
			}

			return provider != null && provider.CheckCache(query);
		}

		#endregion
	}
}
