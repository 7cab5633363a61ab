/*
 * Presents one IMILSearch surface whose calls go to a local search object, an online search object
 * or a fallback that returns empty results, chosen again on every call from the configured search
 * route. The three targets are created lazily on first use, and only the local one is disposed
 * with the router. Hierarchy lookups by parent, ID or category and selector are not forwarded.
 * They are answered from a shared per-culture lookup, which is filled by downloading the hierarchy
 * data file through the routed object, and callers queue until that download ends. Type
 * replacement data fetched asynchronously is kept once a non-empty list arrives. Local MIL data on
 * disk can be removed, which also drops the local search object so the next local call builds a
 * new one.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using Core.Data;
using Core.Data.Res;
using Core.Data.Search;
using Core.Data.XCMil;
using Core.Interface.ITables;
using Core.Sys;

namespace Core.Busi.XCMil
{
	/// <summary>
	/// Use the existing interface for MIL search and route the simple search to either the local database or
	/// to the online version based on how the software is configured. This allows all of the other code to just use
	/// the same API and this class will handle the routing decisions.
	/// </summary>
	public class MILSearchRouter : IMILSearch, IDisposable
	{
		public const int CACHE_SIZE = 10;

		/// <summary>
		/// Supplies the route, core state, XC MIL paths and availability flags, which are read on
		/// every call rather than copied at construction.
		/// </summary>
		private readonly MILSearchProperties _milSearchProperties;

		public MILSearchRouter([NotNull] MILSearchProperties milSearchProperties)
		{
			_milSearchProperties = milSearchProperties;
		}

		/// <summary>
		/// Runs only if Dispose was never called, since Dispose suppresses finalization.
		/// </summary>
		~MILSearchRouter()
		{
			Dispose(false);
		}

		#region MIL Objects

		/// <summary>
		/// Built from the core state on first access and kept for the router's lifetime; nothing in
		/// this class disposes it.
		/// </summary>
		[NotNull]
		private OnlineMILSearch OnlineMIL => _onlineMIL ?? (_onlineMIL = new OnlineMILSearch(_milSearchProperties.CoreState));

		private OnlineMILSearch _onlineMIL;

		/// <summary>
		/// Built on first access. RemoveLocalMilReferences disposes it and clears the field, so the
		/// next access constructs a fresh instance from the same properties.
		/// </summary>
		[NotNull]
		private LocalMILSearch LocalMIL => _localMIL ?? (_localMIL = new LocalMILSearch(_milSearchProperties));

		private LocalMILSearch _localMIL;

		[NotNull]
		private NoResultsMilSearch NoResultsMIL => _noResultsMIL ?? (_noResultsMIL = new NoResultsMilSearch());

		private NoResultsMilSearch _noResultsMIL;

		/// <summary>
		/// Fallback used when the route is neither Local nor Online. Every lookup yields null, an
		/// empty collection or a new empty result object, and every async method hands that value
		/// to its callback at once, so callers complete instead of waiting.
		/// </summary>
		private class NoResultsMilSearch : IMILSearch
		{
			#region IMILSearch Implementation

			[CanBeNull]
			public SearchResultItem GetRetiredItemByID(decimal retiredItemID, [NotNull] string departments)
			{
				return null;
			}

			public void GetRetiredItemByIDAsync(decimal retiredItemID, [NotNull] string departments, [NotNull] Action<SearchResultItem> callback)
			{
				SysAction.RunAction(callback, null);
			}

			[CanBeNull]
			public SearchResultItem GetItemByStoreID(decimal itemID, decimal storeID, [NotNull] string departments, bool activeOnly)
			{
				return null;
			}

			public void GetItemByStoreIDAsync(decimal itemID, decimal storeID, [NotNull] string departments, [NotNull] Action<SearchResultItem> callback, bool activeOnly)
			{
				SysAction.RunAction(callback, null);
			}

			[NotNull]
			public ItemAttrs GetItemAttributesByID(decimal itemID, [NotNull] string departments)
			{
				// A new empty ItemAttrs rather than null, which keeps the NotNull contract for
				// callers.
				return new ItemAttrs();
			}

			public void GetItemAttributesByIDAsync(decimal itemID, [NotNull] string departments, [NotNull] Action<ItemAttrs> callback)
			{
				SysAction.RunAction(callback, new ItemAttrs());
			}

			[NotNull]
			public ItemAttrs GetRetiredItemAttributesByID(decimal retiredID, [NotNull] string departments)
			{
				return new ItemAttrs();
			}

			public void GetRetiredItemAttributesByIDAsync(decimal retiredID, [NotNull] string departments, [NotNull] Action<ItemAttrs> callback)
			{
				SysAction.RunAction(callback, new ItemAttrs());
			}

			public void GetItemHierarchyByParentAsync(decimal parentID, [NotNull] Action<List<MILHierarchyRec>> callback, CultureInfo preferredCulture = null)
			{
				SysAction.RunAction(callback, new List<MILHierarchyRec>());
			}

			/// <summary>
			/// Calls the callback directly with null instead of going through SysAction.RunAction.
			/// </summary>
			public void GetItemHierarchyByIDAsync(decimal itemID, [NotNull] Action<MILHierarchyRec> callback, CultureInfo preferredCulture = null)
			{
				callback(null);
			}

			[NotNull]
			public List<MILManufacturerRec> GetManufacturers(decimal type, [NotNull] string departments)
			{
				return new List<MILManufacturerRec>();
			}

			public void GetManufacturersAsync(decimal type, [NotNull] string departments, [NotNull] Action<List<MILManufacturerRec>> callback)
			{
				callback(new List<MILManufacturerRec>());
			}

			[NotNull]
			public List<SearchResultItem> UPCSearch([NotNull] string upcCode, [NotNull] string departments, [CanBeNull] string profile)
			{
				return new List<SearchResultItem>();
			}

			public void UPCSearchAsync([NotNull] string upcCode, [NotNull] string departments, [CanBeNull] string profile, [NotNull] Action<List<SearchResultItem>> callback)
			{
				SysAction.RunAction(callback, new List<SearchResultItem>());
			}

			[NotNull]
			public List<SearchResultItem> GetItemsByID(decimal itemID, [NotNull] string departments, [CanBeNull] string profile, bool activeOnly)
			{
				return new List<SearchResultItem>();
			}

			public void GetItemsByIDAsync(decimal itemID, [NotNull] string departments, [CanBeNull] string profile, [NotNull] Action<List<SearchResultItem>> callback, bool activeOnly)
			{
				SysAction.RunAction(callback, new List<SearchResultItem>());
			}

			[NotNull]
			public List<SearchResultItem> GetItemsByTypeAndBrand(decimal typeID, decimal brandID, [NotNull] string departments, [CanBeNull] string profile)
			{
				return new List<SearchResultItem>();
			}

			public void GetItemsByTypeAndBrandAsync(decimal typeID, decimal brandID, [NotNull] string departments, [CanBeNull] string profile, [NotNull] Action<List<SearchResultItem>> callback)
			{
				SysAction.RunAction(callback, new List<SearchResultItem>());
			}

			[NotNull]
			public ResultsListWithTotalCount GetItemsByComponentCode([NotNull] string compCode, int startIndex, int count, ComponentCodeSort sort, [NotNull] string departments, [CanBeNull] string profile)
			{
				return new ResultsListWithTotalCount();
			}

			public void GetItemsByComponentCodeAsync([NotNull] string compCode, int startIndex, int count, ComponentCodeSort sort, [NotNull] string departments, [CanBeNull] string profile, [NotNull] Action<ResultsListWithTotalCount> callback)
			{
				SysAction.RunAction(callback, new ResultsListWithTotalCount());
			}

			[NotNull]
			public List<SearchResultItem> GetReplacementItems(decimal itemID, [NotNull] string departments, [CanBeNull] string profile)
			{
				return new List<SearchResultItem>();
			}

			public void GetReplacementItemsAsync(decimal itemID, [NotNull] string departments, [CanBeNull] string profile, [NotNull] Action<List<SearchResultItem>> callback)
			{
				SysAction.RunAction(callback, new List<SearchResultItem>());
			}

			[NotNull]
			public List<MILDepreciationRec> GetDeprList([NotNull] string departments)
			{
				return new List<MILDepreciationRec>();
			}

			public void GetDeprListAsync([NotNull] string departments, [NotNull] Action<List<MILDepreciationRec>> callback)
			{
				SysAction.RunAction(callback, new List<MILDepreciationRec>());
			}

			[NotNull]
			public List<SearchResultItem> DoMILSearch([NotNull] SearchOptions searchOptions, int countSearchResults = 100, MILStatusEnum status = MILStatusEnum.Active)
			{
				return new List<SearchResultItem>();
			}

			public void DoMILSearchAsync([NotNull] SearchOptions searchOptions, [NotNull] Action<List<SearchResultItem>> callback, int countSearchResults = 100, MILStatusEnum status = MILStatusEnum.Active)
			{
				SysAction.RunAction(callback, new List<SearchResultItem>());
			}

			[NotNull]
			public List<SearchResultItem> AutoCompleteItems([NotNull] SearchOptions searchOptions)
			{
				return new List<SearchResultItem>();
			}

			[NotNull]
			public MILSearchCancellationHandle AutoCompleteItemsAsync([NotNull] SearchOptions searchOptions, [NotNull] Action<List<SearchResultItem>> callback)
			{
				SysAction.RunAction(callback, new List<SearchResultItem>());
				// The handle comes back already cancelled, since no pending work exists to stop.
				return new MILSearchCancellationHandle {IsCancelled = true};
			}

			public void CancelAutoCompleteItems([NotNull] MILSearchCancellationHandle handle)
			{
				handle.IsCancelled = true;
			}

			public MILSearchResult DoSearchForHigherScoreNormalItem(decimal retiredItemId, SearchOptions options)
			{
				return new MILSearchResult();
			}

			public void DoSearchForHigherScoreNormalItemAsync(decimal retiredItemId, SearchOptions options, Action<MILSearchResult> callback)
			{
				SysAction.RunAction(callback, new MILSearchResult());
			}

			public MILSearchResult DoSearchForHigherScoreRetiredItem(decimal retiredItemId, SearchOptions options)
			{
				return new MILSearchResult();
			}

			public void DoSearchForHigherScoreRetiredItemAsync(decimal retiredItemId, SearchOptions options, Action<MILSearchResult> callback)
			{
				SysAction.RunAction(callback, new MILSearchResult());
			}

			public MILSearchResult DoMILFeatureSearch(SearchOptions searchOptions, int countSearchResults = 100, MILStatusEnum status = MILStatusEnum.Active)
			{
				return new MILSearchResult();
			}

			public void DoMILFeatureSearchAsync(SearchOptions searchOptions, Action<MILSearchResult> callback, int countSearchResults = 100, MILStatusEnum status = MILStatusEnum.Active)
			{
				SysAction.RunAction(callback, new MILSearchResult());
			}

			public void GetItemHierarchyByCatSelAsync(string category, string selector, Action<MILHierarchyRec> callback, CultureInfo preferredCulture = null)
			{
				SysAction.RunAction(callback, null);
			}

			public void CheckHasRequiredFeaturesAsync(decimal typeId, Action<bool> callback)
			{
				SysAction.RunAction(callback, false);
			}

			public void GetFeatureDataByTypeIDAsync(decimal typeId, Action<FeatureInfos> callback, CultureInfo cultureInfo = null)
			{
				SysAction.RunAction(callback, new FeatureInfos());
			}

			public void GetItemHierarchyDataFileAsync(Action<string> callback, CultureInfo preferredCulture)
			{
				// With null data, ProcessItemHierarchyDataFile leaves the culture uninitialized
				// but still drains the queue, so waiting hierarchy requests run instead of
				// hanging.
				callback(null);
			}

			public MilTypeReplacementList GetTypeReplacementsData()
			{
				// The synchronous form returns null while the async form below hands back an empty
				// list.
				return null;
			}

			public void GetTypeReplacementsDataAsync(Action<MilTypeReplacementList> callback)
			{
				callback(new MilTypeReplacementList());
			}

			#endregion
		}

		#endregion

		#region Methods

		/// <summary>
		/// Clean up any used resources.
		/// </summary>
		public void Dispose()
		{
			// Runs the shared cleanup with disposing set, then stops the finalizer from repeating
			// it.
			Dispose(true);
			GC.SuppressFinalize(this);
		}

		/// <summary>
		/// Clean up any used resources.
		/// </summary>
		protected virtual void Dispose(bool disposing)
		{
			// The Disposed guard makes repeated calls do nothing. The disposing flag is never
			// consulted, so the finalizer path also disposes the local search object.
			if (!Disposed)
			{
				if (_localMIL != null)
					_localMIL.Dispose();

				Disposed = true;
			}
		}

		/// <summary>
		/// Gets a value indicating whether this object is disposed.
		/// </summary>
		/// <value>
		/// <c>true</c> if disposed; otherwise, <c>false</c>.
		/// </value>
		protected bool Disposed { get; private set; }

		/// <summary>
		/// Gets a value indicating whether a MIL is available, either locally or through an internet connection.
		/// </summary>
		public bool IsMILAvailable
		{
			get
			{
				// In local-only mode the internet state is ignored. Otherwise either a live
				// connection or an installed local country MIL counts. Example: no connection with
				// local data present gives true in both modes, while a connection with no local
				// data gives true only when local-only is off.
				if (_milSearchProperties.UseOnlyLocalMil)
					return _milSearchProperties.IsLocalSearchCountryMilAvailable;

				return InternetConnection.Current.HasConnection || _milSearchProperties.IsLocalSearchCountryMilAvailable;
			}
		}

		/// <summary>
		/// Removes the local XC MIL if it's installed.
		/// </summary>
		public void RemoveLocalXCMil()
		{
			// Nothing is deleted unless a local country MIL is reported present.
			if (!_milSearchProperties.IsLocalSearchCountryMilAvailable)
				return;

			var tables = _milSearchProperties.CoreState;
			// Walks every CountryType except UNKNOWN, removing its XCMILCountries global-data
			// entry keyed by the two-letter country code and then its folder tree. With a null
			// core state nothing is deleted, but the local search object is still released below.
			foreach (CountryType countryType in Enum.GetValues(typeof (CountryType)))
			{
				if (countryType != CountryType.UNKNOWN && tables != null)
				{
					tables.CoreTables.GlobalData.Delete(GlobalDataType.XCMILCountries, CountryCode.GetCode2(countryType));
					XCMilFolderManager.DeleteCountryFolderTree(_milSearchProperties.XCMilPaths, countryType);
				}
			}

			// Released after the files are gone, so later local calls construct a new search
			// object rather than reuse the one built over the deleted folders.
			RemoveLocalMilReferences();
		}

		/// <summary>
		/// Remove references to the local XC MIL.
		/// </summary>
		public void RemoveLocalMilReferences()
		{
			// Disposes and clears the field. The LocalMIL property recreates it on next use, so
			// this may be called any number of times.
			if (_localMIL != null)
			{
				_localMIL.Dispose();
				_localMIL = null;
			}
		}

		/// <summary>
		/// Reports the route calls would take right now. For Local, the out parameter gets the
		/// short date converted from the instance ID in the hierarchy Lucene path, or an empty
		/// string when no ID is found or it does not convert. Online and every other route leave it
		/// empty.
		/// </summary>
		public MILSearchProperties.MILSearchRoute GetExpectedSearchMethod(out string localMilDate)
		{
			localMilDate = string.Empty;
			var searchRoute = _milSearchProperties.CurrentSearchRoute;

			if (searchRoute == MILSearchProperties.MILSearchRoute.Local)
			{
				// Builds a new XCMilPaths from the configured one with Department set to
				// Hierarchy, and reads the instance ID from that object's Lucene search path.
				var idFromPath = new XCMilPaths(_milSearchProperties.XCMilPaths) {Department = "Hierarchy"}.GetInstanceIDFromLuceneSearchPath();

				DateTime result;
				localMilDate = !string.IsNullOrEmpty(idFromPath) && SysConvert.InstanceIDToDateTime(idFromPath, out result)
					? result.ToShortDateString()
					: string.Empty;
			}
			return searchRoute;
		}

		#region Core

		/// <summary>
		/// Gets the proper MIL search object that will be handling the search.
		/// </summary>
		/// <returns></returns>
		[NotNull]
		private IMILSearch GetProperMilSearch()
		{
			// The route is read on every call, so a configuration change affects the very next
			// call, while async calls stay with the object chosen when they began. Any route other
			// than Local or Online gets the empty-result fallback.
			switch (_milSearchProperties.CurrentSearchRoute)
			{
				case MILSearchProperties.MILSearchRoute.Local:
					return LocalMIL;
				case MILSearchProperties.MILSearchRoute.Online:
					return OnlineMIL;
				default:
					return NoResultsMIL;
			}
		}

		#endregion

		#endregion

		#region IMILSearch Implementation

		[CanBeNull]
		public SearchResultItem GetRetiredItemByID(decimal retiredItemID, [NotNull] string departments)
		{
			// Members that only call GetProperMilSearch pass their arguments, callbacks and
			// results through unchanged; the router adds no caching or checks to them.
			return GetProperMilSearch().GetRetiredItemByID(retiredItemID, departments);
		}

		public void GetRetiredItemByIDAsync(decimal retiredItemID, [NotNull] string departments, [NotNull] Action<SearchResultItem> callback)
		{
			GetProperMilSearch().GetRetiredItemByIDAsync(retiredItemID, departments, callback);
		}

		[CanBeNull]
		public SearchResultItem GetItemByStoreID(decimal itemID, decimal storeID, [NotNull] string departments, bool activeOnly = true)
		{
			return GetProperMilSearch().GetItemByStoreID(itemID, storeID, departments, activeOnly);
		}

		public void GetItemByStoreIDAsync(decimal itemID, decimal storeID, [NotNull] string departments, [NotNull] Action<SearchResultItem> callback, bool activeOnly = true)
		{
			GetProperMilSearch().GetItemByStoreIDAsync(itemID, storeID, departments, callback, activeOnly);
		}

		[NotNull]
		public ItemAttrs GetItemAttributesByID(decimal itemID, [NotNull] string departments)
		{
			return GetProperMilSearch().GetItemAttributesByID(itemID, departments);
		}

		public void GetItemAttributesByIDAsync(decimal itemID, [NotNull] string departments, [NotNull] Action<ItemAttrs> callback)
		{
			GetProperMilSearch().GetItemAttributesByIDAsync(itemID, departments, callback);
		}

		[NotNull]
		public ItemAttrs GetRetiredItemAttributesByID(decimal retiredID, [NotNull] string departments)
		{
			return GetProperMilSearch().GetRetiredItemAttributesByID(retiredID, departments);
		}

		public void GetRetiredItemAttributesByIDAsync(decimal retiredID, [NotNull] string departments, [NotNull] Action<ItemAttrs> callback)
		{
			GetProperMilSearch().GetRetiredItemAttributesByIDAsync(retiredID, departments, callback);
		}

		/// <summary>
		/// Per-culture hierarchy store shared by the three hierarchy lookups. It is also the lock
		/// object guarding itself, the waiting queue and the per-culture download flags.
		/// </summary>
		private readonly MILHierarchyLookup _hierarchyLookup = new MILHierarchyLookup();

		/// <summary>
		/// Actions waiting on a hierarchy download for any culture; only read or changed while
		/// _hierarchyLookup is locked.
		/// </summary>
		private readonly List<Action> _queuedHierarchyLookups = new List<Action>();

		public void GetItemHierarchyByParentAsync(decimal parentID, [NotNull] Action<List<MILHierarchyRec>> callback, CultureInfo preferredCulture = null)
		{
			// A null culture is replaced first so the lookup key and the download use the same
			// culture.
			preferredCulture = ReplaceNullPreferredCulture(preferredCulture);

			// The lookup runs only after this culture's hierarchy is loaded or its download has
			// ended. The answer comes from _hierarchyLookup, not from the routed search object.
			RequireItemHierarchyAsync(preferredCulture, () => SysAction.RunAction(callback, _hierarchyLookup.GetItemHierarchyByParent(parentID, preferredCulture)));
		}

		public void GetItemHierarchyByIDAsync(decimal itemID, [NotNull] Action<MILHierarchyRec> callback, CultureInfo preferredCulture = null)
		{
			preferredCulture = ReplaceNullPreferredCulture(preferredCulture);

			// Follows the same queued path as GetItemHierarchyByParentAsync, differing only in the
			// lookup performed once the hierarchy is ready.
			RequireItemHierarchyAsync(preferredCulture, () => SysAction.RunAction(callback, _hierarchyLookup.GetItemHierarchyByID(itemID, preferredCulture)));
		}

		[NotNull]
		public List<MILManufacturerRec> GetManufacturers(decimal type, [NotNull] string departments)
		{
			return GetProperMilSearch().GetManufacturers(type, departments);
		}

		public void GetManufacturersAsync(decimal type, [NotNull] string departments, [NotNull] Action<List<MILManufacturerRec>> callback)
		{
			GetProperMilSearch().GetManufacturersAsync(type, departments, callback);
		}

		[NotNull]
		public List<SearchResultItem> UPCSearch([NotNull] string upcCode, [NotNull] string departments, [CanBeNull] string profile)
		{
			return GetProperMilSearch().UPCSearch(upcCode, departments, profile);
		}

		public void UPCSearchAsync([NotNull] string upcCode, [NotNull] string departments, [CanBeNull] string profile, [NotNull] Action<List<SearchResultItem>> callback)
		{
			GetProperMilSearch().UPCSearchAsync(upcCode, departments, profile, callback);
		}

		[NotNull]
		public List<SearchResultItem> GetItemsByID(decimal itemID, [NotNull] string departments, [CanBeNull] string profile, bool activeOnly = true)
		{
			return GetProperMilSearch().GetItemsByID(itemID, departments, profile, activeOnly);
		}

		public void GetItemsByIDAsync(decimal itemID, [NotNull] string departments, [CanBeNull] string profile, [NotNull] Action<List<SearchResultItem>> callback, bool activeOnly = true)
		{
			GetProperMilSearch().GetItemsByIDAsync(itemID, departments, profile, callback, activeOnly);
		}

		[NotNull]
		public List<SearchResultItem> GetItemsByTypeAndBrand(decimal typeID, decimal brandID, [NotNull] string departments, [CanBeNull] string profile)
		{
			return GetProperMilSearch().GetItemsByTypeAndBrand(typeID, brandID, departments, profile);
		}

		public void GetItemsByTypeAndBrandAsync(decimal typeID, decimal brandID, [NotNull] string departments, [CanBeNull] string profile, [NotNull] Action<List<SearchResultItem>> callback)
		{
			GetProperMilSearch().GetItemsByTypeAndBrandAsync(typeID, brandID, departments, profile, callback);
		}

		[NotNull]
		public ResultsListWithTotalCount GetItemsByComponentCode([NotNull] string compCode, int startIndex, int count, ComponentCodeSort sort, [NotNull] string departments, [CanBeNull] string profile)
		{
			return GetProperMilSearch().GetItemsByComponentCode(compCode, startIndex, count, sort, departments, profile);
		}

		public void GetItemsByComponentCodeAsync([NotNull] string compCode, int startIndex, int count, ComponentCodeSort sort, [NotNull] string departments, [CanBeNull] string profile, [NotNull] Action<ResultsListWithTotalCount> callback)
		{
			GetProperMilSearch().GetItemsByComponentCodeAsync(compCode, startIndex, count, sort, departments, profile, callback);
		}

		[NotNull]
		public List<SearchResultItem> GetReplacementItems(decimal itemID, [NotNull] string departments, [CanBeNull] string profile)
		{
			return GetProperMilSearch().GetReplacementItems(itemID, departments, profile);
		}

		public void GetReplacementItemsAsync(decimal itemID, [NotNull] string departments, [CanBeNull] string profile, [NotNull] Action<List<SearchResultItem>> callback)
		{
			GetProperMilSearch().GetReplacementItemsAsync(itemID, departments, profile, callback);
		}

		[NotNull]
		public List<MILDepreciationRec> GetDeprList([NotNull] string departments)
		{
			return GetProperMilSearch().GetDeprList(departments);
		}

		[NotNull]
		public void GetDeprListAsync([NotNull] string departments, [NotNull] Action<List<MILDepreciationRec>> callback)
		{
			GetProperMilSearch().GetDeprListAsync(departments, callback);
		}

		[NotNull]
		public List<SearchResultItem> DoMILSearch([NotNull] SearchOptions searchOptions, int countSearchResults = 100, MILStatusEnum status = MILStatusEnum.Active)
		{
			return GetProperMilSearch().DoMILSearch(searchOptions, countSearchResults, status);
		}

		public void DoMILSearchAsync([NotNull] SearchOptions searchOptions, [NotNull] Action<List<SearchResultItem>> callback, int countSearchResults = 100, MILStatusEnum status = MILStatusEnum.Active)
		{
			GetProperMilSearch().DoMILSearchAsync(searchOptions, callback, countSearchResults, status);
		}

		[NotNull]
		public List<SearchResultItem> AutoCompleteItems([NotNull] SearchOptions searchOptions)
		{
			return GetProperMilSearch().AutoCompleteItems(searchOptions);
		}

		[NotNull]
		public MILSearchCancellationHandle AutoCompleteItemsAsync([NotNull] SearchOptions searchOptions, [NotNull] Action<List<SearchResultItem>> callback)
		{
			// The handle comes from the routed object; the fallback returns one that is already
			// cancelled.
			return GetProperMilSearch().AutoCompleteItemsAsync(searchOptions, callback);
		}

		public void CancelAutoCompleteItems([NotNull] MILSearchCancellationHandle handle)
		{
			// Cancellation goes to whichever object the route names now. That is the object that
			// issued the handle only if the route has not changed in between.
			GetProperMilSearch().CancelAutoCompleteItems(handle);
		}

		[NotNull]
		public MILSearchResult DoSearchForHigherScoreNormalItem(decimal itemId, [NotNull] SearchOptions options)
		{
			return GetProperMilSearch().DoSearchForHigherScoreNormalItem(itemId, options);
		}

		public void DoSearchForHigherScoreNormalItemAsync(decimal itemId, [NotNull] SearchOptions options, [NotNull] Action<MILSearchResult> callback)
		{
			GetProperMilSearch().DoSearchForHigherScoreNormalItemAsync(itemId, options, callback);
		}

		[NotNull]
		public MILSearchResult DoSearchForHigherScoreRetiredItem(decimal retiredItemId, [NotNull] SearchOptions options)
		{
			return GetProperMilSearch().DoSearchForHigherScoreRetiredItem(retiredItemId, options);
		}

		public void DoSearchForHigherScoreRetiredItemAsync(decimal retiredItemId, [NotNull] SearchOptions options, [NotNull] Action<MILSearchResult> callback)
		{
			GetProperMilSearch().DoSearchForHigherScoreRetiredItemAsync(retiredItemId, options, callback);
		}

		[NotNull]
		public MILSearchResult DoMILFeatureSearch([NotNull] SearchOptions searchOptions, int countSearchResults = 100, MILStatusEnum status = MILStatusEnum.Active)
		{
			return GetProperMilSearch().DoMILFeatureSearch(searchOptions, countSearchResults, status);
		}

		public void DoMILFeatureSearchAsync([NotNull] SearchOptions searchOptions, [NotNull] Action<MILSearchResult> callback, int countSearchResults = 100,
			MILStatusEnum status = MILStatusEnum.Active)
		{
			GetProperMilSearch().DoMILFeatureSearchAsync(searchOptions, callback, countSearchResults, status);
		}

		public void GetItemHierarchyByCatSelAsync([CanBeNull] string category, [CanBeNull] string selector, [NotNull] Action<MILHierarchyRec> callback, CultureInfo preferredCulture = null)
		{
			preferredCulture = ReplaceNullPreferredCulture(preferredCulture);

			// Same queued path as the other hierarchy lookups; category and selector may be null
			// and are passed to the lookup as given.
			RequireItemHierarchyAsync(preferredCulture, () => SysAction.RunAction(callback, _hierarchyLookup.GetItemHierarchyByCatSel(category, selector, preferredCulture)));
		}

		public void CheckHasRequiredFeaturesAsync(decimal typeId, Action<bool> callback)
		{
			GetProperMilSearch().CheckHasRequiredFeaturesAsync(typeId, callback);
		}

		public void GetFeatureDataByTypeIDAsync(decimal typeId, Action<FeatureInfos> callback, CultureInfo cultureInfo = null)
		{
			// Unlike GetItemHierarchyDataFileAsync, a null culture is filled in before forwarding.
			GetProperMilSearch().GetFeatureDataByTypeIDAsync(typeId, callback, ReplaceNullPreferredCulture(cultureInfo));
		}

		public void GetItemHierarchyDataFileAsync(Action<string> callback, CultureInfo preferredCulture)
		{
			// The culture is passed as given. RequireItemHierarchyAsync always supplies a non-null
			// one because its callers replace null first.
			GetProperMilSearch().GetItemHierarchyDataFileAsync(callback, preferredCulture);
		}

		/// <summary>
		/// Filled only by the async fetch below. The synchronous GetTypeReplacementsData neither
		/// reads nor writes it.
		/// </summary>
		private MilTypeReplacementList _typeReplacementList;

		public MilTypeReplacementList GetTypeReplacementsData()
		{
			return GetProperMilSearch().GetTypeReplacementsData();
		}

		public void GetTypeReplacementsDataAsync(Action<MilTypeReplacementList> callback)
		{
			//if we have the info, just return it.
			if (_typeReplacementList != null && _typeReplacementList.Count > 0)
			{
				SysAction.RunAction(callback, _typeReplacementList);
				return;
			}

			// A null or empty result is stored but fails the check above, so the next call fetches
			// again. Once a non-empty list is stored, it is returned even if the route later
			// changes.
			GetProperMilSearch().GetTypeReplacementsDataAsync(replacementList =>
			{
				_typeReplacementList = replacementList;
				SysAction.RunAction(callback, replacementList);
			});
		}

		private CultureInfo ReplaceNullPreferredCulture(CultureInfo cultureInfo)
		{
			// The default culture name combines the configured XC MIL search country with the
			// current application language. A non-null argument is returned unchanged, and the
			// default is then not built.
			string miliLanguage = Core.Sys.Cultures.Current;
			return cultureInfo ?? new CultureInfo(DefaultCulture.CreateCultureName(_milSearchProperties.CoreState.XCSearchOptions.XCMILSearchCountry, miliLanguage, false));
		}

		/// <summary>
		/// Guarantee that we're not currently pulling in the MIL hierarchy, and if we are pulling one down, execute action when it's done.
		/// </summary>
		/// <param name="preferredCulture">The preferred culture info.</param>
		/// <param name="action">The action.</param>
		private void RequireItemHierarchyAsync(CultureInfo preferredCulture, Action action)
		{
			// Holding the lock makes the initialized check, the queueing and the flag update one
			// step, so two callers for the same culture cannot both start a download.
			lock (_hierarchyLookup)
			{
				if (!_hierarchyLookup.IsCultureInitialized(preferredCulture))
				{
					if (action != null)
					{
						// A drain for another culture queues this action again while its own
						// download is still running.
						Action queued = null;
						// Declared before assignment so the lambda can refer to itself and put
						// itself back on the queue.
						queued = () =>
						{
							lock (_hierarchyLookup)
							{
								// ProcessItemHierarchyDataFile drains the whole queue whenever any
								// culture finishes, so an action whose own culture is still
								// downloading waits again instead of running early.
								if (_hierarchyLookup.GetDownloadInProgress(preferredCulture))
								{
									_queuedHierarchyLookups.Add(queued);
									return;
								}
							}
							// Runs after the lock is released, once this culture's download has
							// ended, whether or not the data loaded.
							SysAction.RunAction(action);
						};
						_queuedHierarchyLookups.Add(queued);
					}

					// Only the first waiter for a culture starts the download; later callers just
					// queue behind it.
					if (!_hierarchyLookup.GetDownloadInProgress(preferredCulture))
					{
						_hierarchyLookup.SetDownloadInProgress(preferredCulture, true);
						// Captured on the calling thread before the download starts, so the
						// callback can put it back.
						var miliLanguage = Core.Sys.Cultures.CurrentInfo;
						// The data file comes from the routed search object. If that object calls
						// back synchronously, as the fallback does, processing runs inside this
						// lock, which C# lock re-entry on the same thread permits.
						GetItemHierarchyDataFileAsync(data =>
						{
							//even if we lost the culture info, lets restore it.
							Core.Sys.Cultures.CurrentInfo = miliLanguage;
							ProcessItemHierarchyDataFile(data, preferredCulture);
						}, preferredCulture);
					}
				}
				else
					SysAction.RunAction(action);
			}
		}

		/// <summary>
		/// Ends one culture's download: it clears the flag, loads the data if usable, then drains
		/// every queued action for all cultures.
		/// </summary>
		private void ProcessItemHierarchyDataFile(string data, CultureInfo preferredCulture)
		{
			List<Action> actionsCopy;

			lock (_hierarchyLookup)
			{
				_hierarchyLookup.SetDownloadInProgress(preferredCulture, false);

				// Loading is skipped when the culture was initialized meanwhile or the data is
				// null. Null, unloadable or rejected data leaves the culture uninitialized, so the
				// next hierarchy request starts another download.
				if (!_hierarchyLookup.IsCultureInitialized(preferredCulture) && data != null)
				{
					// The text is converted to UTF-8 bytes for MILHierarchyRecs.Load; when Load
					// returns false, the lookup is left untouched.
					var bytes = System.Text.Encoding.UTF8.GetBytes(data);
					var mRecs = new MILHierarchyRecs();
					if (mRecs.Load(bytes, false))
						_hierarchyLookup.Initialize(mRecs, preferredCulture);
				}

				// The queue is copied and emptied under the lock, and the copy runs after the lock
				// is released. An action that re-queues itself therefore goes into the new, empty
				// list rather than the one being walked.
				actionsCopy = _queuedHierarchyLookups.ToList();
				_queuedHierarchyLookups.Clear();
			}

			DoActions(actionsCopy);
		}

		private void DoActions(List<Action> actions)
		{
			// Runs the actions in queue order, each handed to SysAction.RunAction.
			foreach (var action in actions)
				SysAction.RunAction(action);
		}

		#endregion
	}
}
