using System;
using System.Collections.Generic;
using Jalterel.Core.Project;
using System.Globalization;
using System.Linq;
using System.Text;
using Core.Sys;
using Core.Sys.NoRes;
using Core.Data;
using Core.Data.Search;
using Core.Data.XCMil;
using Core.Sys.XactDocs;

namespace Core.Busi.XCMil
{
	/// <summary>
	/// Picks online or empty search on every call from the current network state, and serializes
	/// hierarchy loads per culture.
	/// </summary>
	public class MILSearchRouter : IMILSearch, IDisposable
	{
		private readonly MILSearchProperties _milSearchProperties;
		private readonly MILHierarchyLookup _hierarchyLookup = new MILHierarchyLookup();
		/// <summary>
		/// Callbacks waiting for a culture's hierarchy; all are drained together when any download
		/// finishes, whatever its culture.
		/// </summary>
		private readonly List<Action> _queuedHierarchyLookups = new List<Action>();

		public MILSearchRouter(MILSearchProperties milSearchProperties)
		{
			_milSearchProperties = milSearchProperties;
		}

		private OnlineMILSearch _onlineMIL;
		private NoResultsMilSearch _noResultsMIL;

		[NotNull]
		private OnlineMILSearch OnlineMIL
		{
			// Created lazily on first online search and reused afterwards, even across connection
			// changes.
			get { return _onlineMIL ?? (_onlineMIL = new OnlineMILSearch(_milSearchProperties.CoreState)); }
		}

		[NotNull]
		private NoResultsMilSearch NoResultsMIL
		{
			get { return _noResultsMIL ?? (_noResultsMIL = new NoResultsMilSearch()); }
		}

		~MILSearchRouter()
		{
			Dispose(false);
		}

		public void Dispose()
		{
			Dispose(true);
			GC.SuppressFinalize(this);
		}

		/// <summary>
		/// Only sets the flag; nothing is released.
		/// </summary>
		protected virtual void Dispose(bool disposing)
		{
			if (!Disposed)
			{
				Disposed = true;
			}
		}

		protected bool Disposed { get; private set; }

		public bool IsMILAvailable
		{
			get { return (((INetworkState)InternetConnection.Current)?.HasPreferredConnection ?? false); }
		}

		/// <summary>
		/// If no internet connection options return null item
		/// </summary>
		[CanBeNull]
		public ISearchResultItem GetItemByStoreID(decimal itemID, decimal storeID, [NotNull] string departments, 
			bool activeOnly = true)
		{
			var milSearchState = GetProperMilSearch();
			return milSearchState.GetItemByStoreID(itemID, storeID, departments, activeOnly);
		}

		public void GetItemHierarchyByParentAsync(decimal parentID, [NotNull] Action<List<MILHierarchyRec>> callback, CultureInfo preferredCulture = null)
		{
			// Fix the culture once so the queued lookup and the download use the same key.
			preferredCulture = ReplaceNullPreferredCulture(preferredCulture);
			RequireItemHierarchyAsync(preferredCulture, () =>
			{
				callback.RunAction(_hierarchyLookup.GetItemHierarchyByParent(parentID, preferredCulture));
			});
		}

		public void GetItemHierarchyByIDAsync(decimal itemID, [NotNull] Action<MILHierarchyRec> callback, CultureInfo preferredCulture = null)
		{
			preferredCulture = ReplaceNullPreferredCulture(preferredCulture);
			RequireItemHierarchyAsync(preferredCulture, () =>
			{
				callback.RunAction(_hierarchyLookup.GetItemHierarchyByID(itemID, preferredCulture));
			});

		}

		[NotNull]
		public List<ISearchResultItem> DoMILSearch([NotNull] SearchOptions searchOptions, int countSearchResults = 100,
													   MILStatusEnum status = MILStatusEnum.ActiveRetired)
		{
			var milSearchState = GetProperMilSearch();
			return milSearchState.DoMILSearch(searchOptions, countSearchResults, status);
		}

		public void DoSearchForHigherScoreRetiredItemAsync(decimal retiredItemId, [NotNull] SearchOptions options, [NotNull] Action<MILSearchResult> callback)
		{
			var milSearchState = GetProperMilSearch();
			milSearchState.DoSearchForHigherScoreRetiredItemAsync(retiredItemId, options, callback);
		}

		public void GetItemHierarchyDataFileAsync(Action<string> callback, CultureInfo preferredCulture)
		{
			var milSearchState = GetProperMilSearch();
			milSearchState.GetItemHierarchyDataFileAsync(callback, preferredCulture);
		}

		/// <summary>
		/// Needs CoreState to be non-null when cultureInfo is null.
		/// </summary>
		private CultureInfo ReplaceNullPreferredCulture(CultureInfo cultureInfo)
		{
			//for a null culture, we will use the last known culture instead.  then get the culture info from searchcountry/culture
			var culture = Cultures.Current;

			//don't trust .Default (if set before any other culture info is set) use .Current which pulls from
			//operating system
			return cultureInfo ?? new CultureInfo(DefaultCulture.CreateCultureName(_milSearchProperties.CoreState.XCSearchOptions.XCMILSearchCountry, culture, false));
		}

		private void RequireItemHierarchyAsync(CultureInfo preferredCulture, Action action)
		{
			//Centralized place to guarantee that hierarchy data is properly attained before getting hierarchy information.
			//The data file is huge and can take awhile on the first attempt to load in. After the first attempt, it will usually be instant.

			lock (_hierarchyLookup)
			{
				// Checked and queued under the lock so a download finishing concurrently cannot
				// drain the queue before this action is added.
				if (!_hierarchyLookup.IsCultureInitialized(preferredCulture))
				{
					// A drain for another culture re-queues this action while its own download is
					// still running.
					Action queued = null;
					queued = () =>
					{
						lock (_hierarchyLookup)
						{
							if (_hierarchyLookup.GetDownloadInProgress(preferredCulture))
							{
								_queuedHierarchyLookups.Add(queued);
								return;
							}
						}
						action.RunAction();
					};
					if (action != null) _queuedHierarchyLookups.Add(queued);

					// Only the first request per culture starts a download; later ones just wait
					// in the queue.
					if (!_hierarchyLookup.GetDownloadInProgress(preferredCulture))
					{
						_hierarchyLookup.SetDownloadInProgress(preferredCulture, true);

						//Preserve the culture info from the parent thread
						var parentThreadCulture = Cultures.CurrentInfo;

						// The callback may run on another thread, or synchronously here while the
						// lock is still held, which works because the lock is reentrant.
						GetItemHierarchyDataFileAsync((data) =>
						{
							// Restores the requesting thread's culture before parsing and running
							// queued callbacks.
							Cultures.CurrentInfo = parentThreadCulture;
							ProcessItemHierarchyDataFile(data, preferredCulture);
						}, preferredCulture);
					}
					// The action runs later from ProcessItemHierarchyDataFile, not here.
					return;
				}
			}

			// Run outside the lock so slow callbacks do not block other lookups.
			action.RunAction();
		}

		private void ProcessItemHierarchyDataFile(string data, CultureInfo preferredCulture)
		{
			List<Action> actions;
			lock (_hierarchyLookup)
			{
				// Cleared even when data is null or fails to load, so the next request retries the
				// download.
				_hierarchyLookup.SetDownloadInProgress(preferredCulture, false);

				// Null data, for example from the offline search, leaves the culture
				// uninitialized; queued callbacks still run and get empty or null results.
				if (!_hierarchyLookup.IsCultureInitialized(preferredCulture) && data != null)
				{
					var bytes = Encoding.UTF8.GetBytes(data);
					var hierarchys = new MILHierarchyRecs();

					// A failed parse leaves the culture uninitialized, so later requests download
					// again.
					if (hierarchys.Load(bytes, false))
					{
						_hierarchyLookup.Initialize(hierarchys, preferredCulture);
					}
				}

				//Make a copy because running the callback may queue up requests for these show up in ths new list 
				actions = _queuedHierarchyLookups.ToList();

				// Cleared inside the lock so actions queued during DoActions wait for the next
				// download.
				_queuedHierarchyLookups.Clear();
			}

			// Callbacks run outside the lock; one that asks for a still-missing culture queues
			// again and starts a new download.
			DoActions(actions);
		}

		private void DoActions(List<Action> actions)
		{
			foreach (var item in actions)
			{
				item.RunAction();
			}
		}

		[NotNull]
		private IMILSearch GetProperMilSearch()
		{
			// Route is evaluated per call, so connectivity changes take effect on the next
			// request.
			if (_milSearchProperties.CurrentSearchRoute == MILSearchProperties.MILSearchRoute.Online)
			{
				return OnlineMIL;
			}
			else
			{
				return NoResultsMIL;
			}
		}

		internal class NoResultsMilSearch : IMILSearch
		{
			[CanBeNull]
			public ISearchResultItem GetItemByStoreID(decimal itemID, decimal storeID, [NotNull] string departments, 
				bool activeOnly)
			{
				return null;
			}

			[NotNull]
			public List<ISearchResultItem> DoMILSearch([NotNull] SearchOptions searchOptions, int countSearchResults = 100,
															 MILStatusEnum status = MILStatusEnum.ActiveRetired)
			{
				//an exception should never be thrown here
				return new List<ISearchResultItem>(); 
			}

			public void DoSearchForHigherScoreRetiredItemAsync(decimal retiredItemId, SearchOptions options,
																Action<MILSearchResult> callback)
			{
				callback.RunAction(new MILSearchResult());
			}

			public void GetItemHierarchyDataFileAsync(Action<string> callback, CultureInfo preferredCulture)
			{
				// Null signals "no data" to ProcessItemHierarchyDataFile.
				callback(null);
			}
		}
	}
}
