/*
 * Collects the sub-groups of one search, usually one per search type, and tracks when they finish.
 * Add subscribes the set to the SearchCompleted event of each group that is not
 * XactContentsCombined or RefineResultsBy. Each completion then runs group_SearchCompleted, which
 * copies any spelling suggestion and feeds contents results from a TamItem group into a skipped
 * PriceListItems group. It raises SearchCompleted whenever every other group is complete, and
 * raises StartCombinedRefinedSearch at most once per pass if a combined or refine group was added.
 * The combined and refine groups are never subscribed, so their own completion does not reach the
 * set. RemoveAt, Reset and ResetCombinedAndRefined clear the once-only flag so another pass can
 * start.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Core.Data.Res;
using Core.Sys;

namespace Core.Data.Search
{
	[Serializable]
	public class SearchResultsSet
	{
		/// <summary>
		/// Raised with the set's ID and the summed result count on every group completion that
		/// finds the set complete, so it can fire more than once for one search.
		/// </summary>
		public event SearchCompletedHandler SearchCompleted;
		/// <summary>
		/// A public delegate field rather than an event; group_SearchCompleted calls it with this
		/// set when the combined and refined pass may begin.
		/// </summary>
		public StartCombinedRefinedSearchHandler StartCombinedRefinedSearch;

		public string AlternateSpellText { get; set; }
		private readonly object _sync = new object();
		[NotNull]
		private readonly List<SearchResultsSetSubGroup> _subGroupsList;

		[NotNull]
		public string ID { get; private set; }

		/// <summary>
		/// Set by Add when an XactContentsCombined or RefineResultsBy group is added, and cleared
		/// only by Reset; without it CombinedRefinedSubGroups returns nothing and the pass never
		/// starts.
		/// </summary>
		private bool _doCombinedAndRefined;
		/// <summary>
		/// Once-only latch for the combined and refined pass; set under _sync in
		/// group_SearchCompleted.
		/// </summary>
		private bool _startedCombinedAndRefined;
		[NotNull]
		public string ProjectCode { get; private set; }
		public SearchOptions SearchOptions { get; set; }

		public SearchResultsSet([NotNull] string id, string projCode, SearchOptions searchOptions)
		{
			ID = id;
			ProjectCode = projCode;
			SearchOptions = searchOptions;
			_startedCombinedAndRefined = false;
			_subGroupsList = new List<SearchResultsSetSubGroup>();
		}
		/// <summary>
		/// Returns null for an index outside the list, for example -1 or Count, instead of
		/// throwing.
		/// </summary>
		public SearchResultsSetSubGroup GetGroup(int index)
		{
			if (index >= 0 && index < _subGroupsList.Count)
			{
				return _subGroupsList[index];
			}
			return null;
		}
		public bool ContainsSubGroup(SearchType subGroupType)
		{
			foreach (SearchResultsSetSubGroup subGroup in _subGroupsList)
			{
				if (subGroup.SearchType == subGroupType)
				{
					return true;
				}
			}
			return false;
		}
		/// <summary>
		/// Matches on Name, which is SetName; the first match wins and null means none.
		/// </summary>
		public SearchResultsSetSubGroup GetGroup(string subGroupName)
		{
			foreach (SearchResultsSetSubGroup subGroup in _subGroupsList)
			{
				if (subGroup.Name == subGroupName)
				{
					return subGroup;
				}
			}
			return null;
		}

		[NotNull]
		public IEnumerable<SearchResultsSetSubGroup> GetGroupsForCombinedRefined()
		{
			return _subGroupsList.Where(subGroup => subGroup.SearchType == SearchType.Amazon || subGroup.SearchType == SearchType.Ebay || subGroup.SearchType == SearchType.NexTag || subGroup.SearchType == SearchType.XactContentsItems);
		}

		/// <summary>
		/// Both outputs stay null until a combined or refine group has been added; if several
		/// groups share one of these types, the last one in the list wins.
		/// </summary>
		public void CombinedRefinedSubGroups(out SearchResultsSetSubGroup combined, out SearchResultsSetSubGroup refined)
		{
			combined = null;
			refined = null;
			if (_doCombinedAndRefined)
			{
				foreach (SearchResultsSetSubGroup subGroup in _subGroupsList)
				{
					if (subGroup.SearchType == SearchType.XactContentsCombined)
					{
						combined = subGroup;
					}
					else if (subGroup.SearchType == SearchType.RefineResultsBy)
					{
						refined = subGroup;
					}
				}
			}
		}
		public SearchResultsSetSubGroup GetGroup(SearchType subGroupType)
		{
			foreach (SearchResultsSetSubGroup subGroup in _subGroupsList)
			{
				if (subGroup.SearchType == subGroupType)
				{
					return subGroup;
				}
			}
			return null;
		}
		/// <summary>
		/// Overwrites the group's SearchID with this set's ID. Combined and refine groups are left
		/// unsubscribed, which is allowed because their OnSearchCompleted does not throw without a
		/// handler.
		/// </summary>
		public void Add([NotNull] SearchResultsSetSubGroup group)
		{
			lock (_sync)
			{
				_subGroupsList.Add(group);
			}
			group.SearchID = ID;
			if (group.SearchType != SearchType.XactContentsCombined && group.SearchType != SearchType.RefineResultsBy)
			{
				group.SearchCompleted += group_SearchCompleted;
			}
			else
			{
				_doCombinedAndRefined = true;
			}
		}
		/// <summary>
		/// Removes only the first group of the given type and does nothing if there is none; it
		/// unsubscribes exactly the groups that Add subscribed.
		/// </summary>
		public void RemoveGroup(SearchType subGroupType)
		{
			int index = 0;
			bool removed = false;
			for (int i = 0; i < _subGroupsList.Count; i++)
			{
				if (_subGroupsList[i].SearchType == subGroupType)
				{
					index = i;
					removed = true;
					break;
				}
			}
			if (removed)
			{
				lock (_sync)
				{
					if (_subGroupsList[index].SearchType != SearchType.XactContentsCombined && _subGroupsList[index].SearchType != SearchType.RefineResultsBy)
					{
						_subGroupsList[index].SearchCompleted -= group_SearchCompleted;
					}
					_subGroupsList.RemoveAt(index);
				}
			}
		}
		/// <summary>
		/// Sums every group, including combined and refine groups.
		/// </summary>
		public int TotalSearchResultCount => _subGroupsList.Sum(g => g.ResultCount);

		/// <summary>
		/// True only while the latch is clear and every group outside the excluded types is
		/// complete. For example, a pending PriceListItems or TimeAndMaterials group does not hold
		/// the pass back.
		/// </summary>
		private bool CanStartCombinedRefined
		{
			get
			{
				if (!_startedCombinedAndRefined)
				{
					bool isComplete;
					var subgroups = _subGroupsList.Where(subGroup => subGroup.SearchType != SearchType.XactContentsCombined &&
						subGroup.SearchType != SearchType.RefineResultsBy && subGroup.SearchType != SearchType.PriceListItems &&
						subGroup.SearchType != SearchType.ExternalUrlLink && subGroup.SearchType != SearchType.TimeAndMaterials &&
						subGroup.SearchType != SearchType.TamMatCmp &&
						subGroup.SearchType != SearchType.TamLabCmp &&
						subGroup.SearchType != SearchType.TamItem &&
						subGroup.SearchType != SearchType.TamEquCmp && !subGroup.IsComplete);
					lock (_sync)
					{
						isComplete = !subgroups.Any();
					}

					return isComplete && !_startedCombinedAndRefined;
				}
				return false;
			}
		}
		/// <summary>
		/// An empty set counts as complete, because no group is left pending.
		/// </summary>
		public bool IsComplete
		{
			get
			{
				bool isComplete;
				var subgroups = _subGroupsList.Where(subGroup => subGroup.SearchType != SearchType.XactContentsCombined &&
					subGroup.SearchType != SearchType.RefineResultsBy && !subGroup.IsComplete);
				lock (_sync)
				{
					isComplete = !subgroups.Any();
				}

				return isComplete;
			}
		}
		/// <summary>
		/// Compares by reference; a group that is not in the set is reported as complete.
		/// </summary>
		public bool IsSubGroupComplete([NotNull] SearchResultsSetSubGroup group)
		{
			foreach (SearchResultsSetSubGroup subGroup in _subGroupsList)
			{
				if (subGroup == group)
				{
					return subGroup.IsComplete;
				}
			}
			return true;
		}
		private void group_SearchCompleted([NotNull] SearchResultsSetSubGroup group, string searchName, int resultCount, string xOfYResults)
		{
			if (!string.IsNullOrEmpty(group.AlternateSpellText))
			{
				AlternateSpellText = group.AlternateSpellText;
			}
			// Completing a skipped PriceListItems group raises its own SearchCompleted, which
			// re-enters this handler before the rest of this call runs.
			if (group.SearchType == SearchType.TamItem)
			{
				var groupFound = GetGroup(SearchType.PriceListItems);
				if (groupFound != null && groupFound.Skip)
				{
					var plResults = group.PLResults.Where(result => result.IsContents).ToList();
					groupFound.PLResults = plResults;
					groupFound.ResultsCompleted(group.SearchOptions, true, plResults.Count);
				}
			}
			if (IsComplete)
			{
				var handler = SearchCompleted;
				if (handler != null)
				{
					handler(ID, TotalSearchResultCount);
				}
			}
			bool startCombinedRefined = false;
			lock (_sync)
			{
				if (CanStartCombinedRefined && _doCombinedAndRefined)
				{
					// Set before raising the event so a completion arriving during the handler, or
					// on another thread, cannot start a second pass.
					_startedCombinedAndRefined = true;
					startCombinedRefined = true;
				}
			}
			if (startCombinedRefined)
			{
				var handler = StartCombinedRefinedSearch;
				if (handler != null)
				{
					handler(this);
				}
			}
		}

		/// <summary>
		/// An index outside the list throws, as List.RemoveAt does; the latch is cleared so the
		/// remaining groups can start a new pass.
		/// </summary>
		public void RemoveAt(int index)
		{
			lock (_sync)
			{
				if (_subGroupsList[index].SearchType != SearchType.XactContentsCombined && _subGroupsList[index].SearchType != SearchType.RefineResultsBy)
				{
					_subGroupsList[index].SearchCompleted -= group_SearchCompleted;
				}
				_subGroupsList.RemoveAt(index);
				_startedCombinedAndRefined = false;
			}
		}

		/// <summary>
		/// Only detaches and drops the groups; the groups themselves keep their results and state.
		/// </summary>
		public void Reset()
		{
			_startedCombinedAndRefined = false;
			_doCombinedAndRefined = false;
			foreach (SearchResultsSetSubGroup subGroup in _subGroupsList)
			{
				if (subGroup.SearchType != SearchType.XactContentsCombined && subGroup.SearchType != SearchType.RefineResultsBy)
				{
					subGroup.SearchCompleted -= group_SearchCompleted;
				}
			}
			_subGroupsList.Clear();
		}

		/// <summary>
		/// Allows the pass to run again without removing any groups.
		/// </summary>
		public void ResetCombinedAndRefined()
		{
			_startedCombinedAndRefined = false;
		}

		public int Count => _subGroupsList.Count;
		/// <summary>
		/// Shows the original cleaned search string when options are set, and the type name
		/// otherwise.
		/// </summary>
		public override string ToString()
		{
			string name = GetType().ToString();
			if (SearchOptions != null)
			{
				name = SearchOptions.OriginalCleanSearchString;
			}
			return name;
		}
	}
}
