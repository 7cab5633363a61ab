/*
 * Groups the per-store subgroups of one combined search and coordinates their completion. Add
 * stamps each subgroup with the set's ID and hooks group_SearchCompleted for every type except
 * combined and refine-by ones, whose presence instead marks that a combined and refined follow-up
 * search is wanted. Each completion copies any alternate spelling, feeds equipment crossovers into
 * a skipped price-list group, reports completion once every ordinary group is done, and raises
 * StartCombinedRefinedSearch at most once until ResetCombinedAndRefined or Reset clears the
 * started flag.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Core.Sys.NoRes;

namespace Core.Data.Search
{
    /// <summary>
    /// A set of subgroups of search results from a combined search.
    /// </summary>
    [Serializable]
    public class SearchResultsSet
    {
        /// <summary>
        /// Guards the subgroup list in Add and the completion checks; Monitor locks are re-entrant,
        /// so CanStartCombinedRefined can take it again while group_SearchCompleted already holds
        /// it.
        /// </summary>
        private readonly object _sync = new object();
        [NotNull]
        private readonly List<SearchResultsSetSubGroup> _subGroupsList = new List<SearchResultsSetSubGroup>();

        private SearchCompletedHandler SearchCompleted;
        public StartCombinedRefinedSearchHandler StartCombinedRefinedSearch;

        /// <summary>
        /// Set by Add when a combined or refine-by subgroup joins; without it
        /// CombinedRefinedSubGroups returns nulls and the start event never fires.
        /// </summary>
        bool _doCombinedAndRefined;
        /// <summary>
        /// Set once the follow-up search has been requested so the event fires only once per round;
        /// ResetCombinedAndRefined and Reset clear it.
        /// </summary>
        bool _startedCombinedAndRefined;

        /// <summary>
        /// Readable only inside the class; group_SearchCompleted overwrites it with the latest
        /// non-empty spelling a subgroup reports.
        /// </summary>
        public string AlternateSpellText { set; private get; }

        [NotNull]
        public string ID
        {
            get; private set;
        }

        /// <summary>
        /// The code name of the project for which this search set is being created.
        /// </summary>
        [NotNull]
        public string ProjectCode
        {
            get; private set;
        }

        public SearchOptions SearchOptions
        {
            get; set;
        }

        public SearchResultsSet([NotNull]string id, string projCode, SearchOptions searchOptions)
        {
            ID = id;
            ProjectCode = projCode;
            SearchOptions = searchOptions;

            _startedCombinedAndRefined = false;
        }

        /// <summary>
        /// Returns null rather than throwing for a negative or too large index, e.g. index 3 on a
        /// set of 3 groups.
        /// </summary>
        public SearchResultsSetSubGroup GetGroup(int index)
        {
            if (index >= 0 && index < _subGroupsList.Count)
                return _subGroupsList[index];

            return null;
        }

        public bool ContainsSubGroup(SearchType subGroupType)
        {
            return _subGroupsList.Any(subGroup => subGroup.SearchType == subGroupType);
        }

        [NotNull]
        public IEnumerable<SearchResultsSetSubGroup> GetGroupsForCombinedRefined()
        {
            // The filter is deferred, so it runs against the live list when enumerated, outside
            // the lock.
            return _subGroupsList.Where(subGroup => subGroup.SearchType == SearchType.Amazon ||
                subGroup.SearchType == SearchType.Ebay ||
                subGroup.SearchType == SearchType.XactContentsItems);
        }

        /// <summary>
        /// Both outputs stay null unless a combined or refine-by subgroup was added; if a type
        /// occurs more than once, the last one in the list wins.
        /// </summary>
        public void CombinedRefinedSubGroups(out SearchResultsSetSubGroup combined, out SearchResultsSetSubGroup refined)
        {
            combined = refined = null;

            if (_doCombinedAndRefined)
            {
                foreach (var subGroup in _subGroupsList)
                {
                    if (subGroup.SearchType == SearchType.XactContentsCombined)
                        combined = subGroup;
                    else if (subGroup.SearchType == SearchType.RefineResultsBy)
                        refined = subGroup;
                }
            }
        }

        public SearchResultsSetSubGroup GetGroup(SearchType subGroupType)
        {
            return _subGroupsList.FirstOrDefault(subGroup => subGroup.SearchType == subGroupType);
        }

        public void Add([NotNull]SearchResultsSetSubGroup group)
        {
            lock (_sync)
            {
                _subGroupsList.Add(group);
            }

            group.SearchID = ID;

            // Combined and refine-by groups are not hooked; adding one only flags the follow-up
            // search, which is why OnSearchCompleted tolerates their missing handler.
            if (group.SearchType != SearchType.XactContentsCombined &&
                group.SearchType != SearchType.RefineResultsBy)
            {
                group.SearchCompleted += group_SearchCompleted;
            }
            else
            {
                _doCombinedAndRefined = true;
            }
        }

        public int TotalSearchResultCount
        {
            // Sums ResultCount over every subgroup, combined and refine-by ones included.
            get { return _subGroupsList.Sum(g => g.ResultCount); }
        }

        /// <summary>
        /// True only before the follow-up search has started and when no subgroup outside the
        /// listed types is incomplete, so price-list, external link and time and material groups do
        /// not hold it back. With a finished Amazon group and an unfinished PriceListItems group it
        /// is true while IsComplete is still false.
        /// </summary>
        private bool CanStartCombinedRefined
        {
            get
            {
                // sub groups must be completed before combining
                if (!_startedCombinedAndRefined)
                {
                    var incompleteGroups = _subGroupsList.Where(subGroup =>
                    (subGroup.SearchType != SearchType.XactContentsCombined &&
                        subGroup.SearchType != SearchType.RefineResultsBy &&
                        subGroup.SearchType != SearchType.PriceListItems &&
                        subGroup.SearchType != SearchType.ExternalUrlLink &&
                        subGroup.SearchType != SearchType.TimeAndMaterials &&
                        subGroup.SearchType != SearchType.TamMatCmp &&
                        subGroup.SearchType != SearchType.TamLabCmp &&
                        subGroup.SearchType != SearchType.TamItem &&
                        subGroup.SearchType != SearchType.TamEquCmp) && !subGroup.IsComplete);

                    bool anyIncomplete;

                    lock (_sync)
                    {
                        anyIncomplete = incompleteGroups.Any();
                    }

                    return !anyIncomplete && _startedCombinedAndRefined == false;
                }

                return false;
            }
        }

        public bool IsComplete
        {
            get
            {
                // Skips combined and refine-by groups, so the set can count as complete before
                // those follow-up groups have run.
                var incompleteGroups = _subGroupsList.Where(subGroup =>
                    subGroup.SearchType != SearchType.XactContentsCombined &&
                    subGroup.SearchType != SearchType.RefineResultsBy &&
                    subGroup.IsComplete == false);

                bool anyIncomplete;

                lock (_sync)
                {
                    anyIncomplete = incompleteGroups.Any();
                }

                return !anyIncomplete;
            }
        }

        void group_SearchCompleted([NotNull]SearchResultsSetSubGroup group, string searchName,
            int resultCount, string xOfYResults)
        {
            if (!string.IsNullOrEmpty(group.AlternateSpellText))
                AlternateSpellText = group.AlternateSpellText;

            // check for equipment crossovers
            if (group.SearchType == SearchType.TamItem)
            {
                var plGroup = GetGroup(SearchType.PriceListItems);
                if (plGroup != null && plGroup.Skip)
                {
                    var plResults = group.PLResults.Where(result => result.IsContents).ToList();
                    plGroup.PLResults = plResults;
                    plGroup.ResultsCompleted(group.SearchOptions, true, plResults.Count());
                }
            }

            // Raised on every completion that finds the set complete, so the handler can be called
            // more than once.
            if (IsComplete) // raise event for UI update
            {
                var handler = SearchCompleted;
                if (handler != null)
                    handler(ID, TotalSearchResultCount);
            }

            bool startCombinedRefined = false;
            // The check and the flag change happen together under _sync, so only one completing
            // group can claim the start; the event is raised after the lock is released.
            lock (_sync)
            {
                if (CanStartCombinedRefined && _doCombinedAndRefined)
                {
                    _startedCombinedAndRefined = true;
                    startCombinedRefined = true;
                }
            }

            if (startCombinedRefined)
            {
                var handler = StartCombinedRefinedSearch;
                if (handler != null)
                    handler(this);
            }
        }

        /// <summary>
        /// Unhooks exactly the groups Add hooked, then empties the list.
        /// </summary>
        public void Reset()
        {
            _startedCombinedAndRefined = false;
            _doCombinedAndRefined = false;

            // unhook events
            foreach (var group in _subGroupsList)
            {
                if (group.SearchType != SearchType.XactContentsCombined &&
                    group.SearchType != SearchType.RefineResultsBy)
                {
                    group.SearchCompleted -= group_SearchCompleted;
                }
            }

            _subGroupsList.Clear();
        }

        /// <summary>
        /// Lets StartCombinedRefinedSearch fire again on the next completion that finds all
        /// ordinary groups done.
        /// </summary>
        public void ResetCombinedAndRefined()
        {
            _startedCombinedAndRefined = false;
        }

        public int Count
        {
            get
            {
                return _subGroupsList.Count;
            }
        }

        public override string ToString()
        {
            var me = GetType().ToString();

            if (SearchOptions != null)
                me = SearchOptions.OriginalCleanSearchString;

            return me;
        }
    }
}
