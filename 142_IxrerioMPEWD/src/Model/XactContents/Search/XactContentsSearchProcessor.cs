/*
 * Submits a batch of searches to the shared SearchProcessor and relays progress to an optional
 * responder. RunSearches builds one list of search types from the estimate's UI document and
 * state, stores the cleaned top-priority term in a static field, then submits each SearchOptions.
 * Only the first search counts as shown by the UI and gets the price range. Before-search setup
 * and per-subgroup results reach the responder only for the term matching that top-priority
 * search. Submitted result sets wait in a locked list until their completion event removes them.
 */
using System;
using System.Collections.Generic;
using Core.Data.Search;
using Core.Sys;
using Core.Data;
using Core.Interface.ITables;
using Ixrerio.Busi.EDPL;
using Ixrerio.Busi.Search;
using Ixrerio.Data.ProjDoc;
using Ixrerio.Interface.ITables;
using Ixrerio.MP.EWD.ViewModel.XactContents;

namespace Ixrerio.MP.EWD.Model.XactContents.Search
{
    public class XactContentsSearchProcessor
    {
        public static int SearchHistoryLimit = 50;

        /// <summary>
        /// These are the four result kinds that have their own responder callbacks. MakeUIPretty,
        /// searchResults_GroupAdded and SubGroupSearchCompleted all switch on these same values.
        /// </summary>
        private const SearchType _generalQuoteType = SearchType.PriceListItems;
        private const SearchType _externalType = SearchType.ExternalItemSource;
        private const SearchType _combinedType = SearchType.XactContentsCombined;
        private const SearchType _vendorType = SearchType.XactContents;

        [NotNull]
        private readonly object _currentlySearchingLock = new object();

        /// <summary>
        /// Result sets awaiting completion, matched by ID. Every access is made under
        /// _currentlySearchingLock.
        /// </summary>
        [NotNull]
        private readonly List<SearchResultsSet> _currentlySearching = new List<SearchResultsSet>();

        /// <summary>
        /// Holds the cleaned top-priority term of the latest RunSearches call, or the null or empty
        /// value given. Being static, it is shared by every instance, so a call on one processor
        /// changes which results any processor reports.
        /// </summary>
        private static string _topPrioritySearch;

        public XactContentsSearchProcessor([NotNull] EDPL edpl)
        {
            EDPL = edpl;
            SearchProcessor.Init(EDPL.ED.Xm8Tables.Core);
        }

        public IXCSearchProcessorResponder SearchProcessorResponder { get; set; }

        /// <summary>
        /// Consulted only for the first search of a batch. With several handlers attached, the last
        /// one's return value is used.
        /// </summary>
        public event Func<PriceRangeViewModel> GetPriceRange;

        [NotNull]
        public EDPL EDPL { get; private set; }

        /// <summary>
        /// A null or empty topPrioritySearch is stored unchanged, which makes ShouldCallOnComplete
        /// false for the whole batch. The responder then gets no before-search or per-subgroup
        /// calls, though whole-set SearchComplete calls still arrive.
        /// </summary>
        public void RunSearches([NotNull] IEnumerable<SearchOptions> searches, [CanBeNull] string topPrioritySearch, bool isSelectionChange = false)
        {
            var estData = EDPL.ED;
            var searchList = BuildSearchList(estData.UI, estData.Xm8State);
            var isShownByUI = true;
            estData.SearchFeedbackManager.Reinitialize();

            if (string.IsNullOrEmpty(topPrioritySearch))
            {
                _topPrioritySearch = topPrioritySearch;
            }
            else
            {
                _topPrioritySearch = SearchProcessor.CleanSearchString(topPrioritySearch);
                estData.SearchFeedbackManager.SearchTerm = _topPrioritySearch;
            }

            foreach (var searchOptions in searches)
            {
                ExecuteSearch(searchOptions, searchList, isSelectionChange, isShownByUI);
                // Only the first search is treated as shown by the UI. Example: three options are
                // submitted with true, false, false.
                isShownByUI = false;
            }
        }

        private void ExecuteSearch([NotNull] SearchOptions searchOptions, List<SearchType> searchList, bool isSelectionChange, bool isShownByUI)
        {
            // Cleaning writes back into the caller's SearchOptions object.
            searchOptions.SearchString = SearchProcessor.CleanSearchString(searchOptions.SearchString);
            var cleanSearchString = searchOptions.SearchString;
            // Compares the cleaned search string; a term that differs only before cleaning is
            // still top priority.
            var isTopPriority = cleanSearchString.Equals(_topPrioritySearch);
            // Runs after cleaning, as it compares the cleaned string with the top priority term.
            MakeUIPretty(searchOptions, searchList);

            if (isShownByUI && GetPriceRange != null)
            {
                var priceRangeViewModel = GetPriceRange();
                // A missing bound becomes 0 through GetValueOrDefault. FilterOnlyByPrice follows
                // only when the options' begin or end range is then non-zero, so a range with
                // neither bound set adds no price-only filtering.
                searchOptions.AddPriceRangeFilter(priceRangeViewModel.LowPrice.GetValueOrDefault(),
                                                  priceRangeViewModel.HighPrice.GetValueOrDefault());

                if (searchOptions.BeginPriceRange != 0 || searchOptions.EndPriceRange != 0)
                {
                    searchOptions.FilterOnlyByPrice(searchOptions.BeginPriceRange, searchOptions.EndPriceRange);
                }
            }

            // The GroupAdded callback hooks each subgroup as it appears. The completion handler is
            // attached next, and the set is recorded so that handler can find it by ID.
            var searchResults = SearchProcessor.Current.AddSearchRequest(searchOptions, searchList, EDPL, isTopPriority, isSelectionChange, isShownByUI, searchResults_GroupAdded);
            searchResults.SearchCompleted += searchResults_SearchCompleted;

            lock (_currentlySearchingLock)
            {
                _currentlySearching.Add(searchResults);
            }

            if (isTopPriority)
            {
                EDPL.ED.RemoveRecentSearch(cleanSearchString);
                EDPL.ED.AddSearchResultsToHistory(cleanSearchString, searchResults);
            }
        }

        public static void ClearCache()
        {
            SearchProcessor.ClearInstanceCache();
        }

        /// <summary>
        /// Uses the same BuildSearchList as RunSearches, so the cache is checked against the
        /// sources a real search would use.
        /// </summary>
        public static bool CheckCache([NotNull] string searchTerm, EDPL edpl)
        {
            return SearchProcessor.CheckInstanceCache(searchTerm, BuildSearchList(edpl.ED.UI, edpl.ED.Xm8State));
        }

        /// <summary>
        /// Does nothing without a responder, or when the string is not the top-priority term.
        /// Otherwise it maps the four kinds in searchList to flags, passes two of them to the
        /// feedback manager, calls BeforeSearch, then makes one NotSearched call per absent kind.
        /// Other types set no flag. Example: general quote, vendor and combined types leave only
        /// ExternalItemSourceNotSearched.
        /// </summary>
        private void MakeUIPretty(SearchOptions searchOptions, List<SearchType> searchList)
        {
            var views = SearchProcessorResponder;

            if (views == null || !ShouldCallOnComplete(searchOptions.SearchString))
            {
                return;
            }

            var searchingForAmazon = false;
            var searchingForExcel = false;
            var searchingForNexTag = false;
            var searchingForVendor = false;

            foreach (var searchType in searchList)
            {
                switch (searchType)
                {
                    case SearchType.XactContentsCombined:
                        searchingForNexTag = true;
                        break;

                    case SearchType.XactContents:
                        searchingForVendor = true;
                        break;

                    case SearchType.PriceListItems:
                        searchingForExcel = true;
                        break;

                    case SearchType.ExternalItemSource:
                        searchingForAmazon = true;
                        break;
                }
            }

            EDPL.ED.SearchFeedbackManager.SearchingForVendorItems = searchingForVendor;
            EDPL.ED.SearchFeedbackManager.SearchingForGeneralQuoteItems = searchingForExcel;

            views.BeforeSearch(searchingForVendor, searchingForNexTag, searchingForExcel, searchingForAmazon);

            if (!searchingForNexTag)
            {
                views.CombinedSearchNotSearched();
            }

            if (!searchingForExcel)
            {
                views.GeneralQuoteItemsNotSearched();
            }

            if (!searchingForVendor)
            {
                views.VendorItemsNotSearched();
            }

            if (!searchingForAmazon)
            {
                views.ExternalItemSourceNotSearched();
            }
        }

        /// <summary>
        /// When the price list is included, the general-quote type comes before the contents types.
        /// The method is static so CheckCache needs no instance.
        /// </summary>
        [NotNull]
        private static List<SearchType> BuildSearchList([NotNull] EstimateUIDoc uiDoc, IXm8State state)
        {
            var list = new List<SearchType>();

            if (uiDoc.SearchesIncludePriceList)
            {
                list.Add(_generalQuoteType);
            }

            list.AddRange(GetContentsSearchTypes(uiDoc, state));

            return list;
        }

        /// <summary>
        /// _externalType passes whenever it is selected. _vendorType needs
        /// SearchesIncludeXactContentsItems, and each of the three types guarded by IsAvailable
        /// needs both its UI flag and availability. Any of those that passes appends _combinedType
        /// once at the end; _externalType alone does not. Example: _externalType and _vendorType
        /// with the flag on give those two plus _combinedType. Each int is cast to SearchType,
        /// values matching no case are dropped, and a type selected twice is added twice.
        /// </summary>
        [NotNull]
        private static IList<SearchType> GetContentsSearchTypes([NotNull] EstimateUIDoc uiDoc, IXm8State state)
        {
            var searchTypes = new List<SearchType>();
            var includesVendorItems = false;
            Core.Sys.CountryType milSearchCountry = state.XCSearchOptions.XCMILSearchCountry;

            foreach (SearchType searchType in GetSelectedSearchTypes(uiDoc))
            {
                switch (searchType)
                {
                    case SearchType.ExternalItemSource:
                        searchTypes.Add(_externalType);
                        break;

                    case SearchType.XactContents:

                        if (uiDoc.SearchesIncludeXactContentsItems)
                        {
                            searchTypes.Add(_vendorType);
                            includesVendorItems = true;
                        }

                        break;

                    case SearchType.Ebay:

                        if (uiDoc.SearchesIncludeEbay && state.IsAvailable(AvailableEnum.Ebay))
                        {
                            searchTypes.Add(SearchType.Ebay);
                            includesVendorItems = true;
                        }

                        break;
                    case SearchType.Amazon:

                        if (uiDoc.SearchesIncludeAmazon && state.IsAvailable(AvailableEnum.Amazon))
                        {
                            searchTypes.Add(SearchType.Amazon);
                            includesVendorItems = true;
                        }

                        break;
                    
                    case SearchType.NexTag:
                        // continue skips this type for the two listed search countries, before its
                        // UI flag or availability is checked.
                        if (milSearchCountry == CountryType.UK
                            || milSearchCountry == CountryType.ChineseTaiwan)
                            continue;

                        if (uiDoc.SearchesIncludeNexTag && state.IsAvailable(AvailableEnum.NexTag))
                        {
                            searchTypes.Add(SearchType.NexTag);
                            includesVendorItems = true;
                        }
                        
                        break;
                }
            }
            
            if (includesVendorItems)
            {
                searchTypes.Add(_combinedType);
            }

            return searchTypes;
        }

        /// <summary>
        /// Turns a null selection into an empty sequence. Being an iterator, it calls
        /// uiDoc.GetSelectedSearchTypes only when enumerated.
        /// </summary>
        [NotNull]
        private static IEnumerable<int> GetSelectedSearchTypes([NotNull] EstimateUIDoc uiDoc)
        {
            var searchTypes = uiDoc.GetSelectedSearchTypes();

            if (searchTypes != null)
            {
                foreach (var searchType in searchTypes)
                {
                    yield return searchType;
                }
            }
        }

        /// <summary>
        /// Only the four kinds with responder callbacks are hooked; other subgroups are never
        /// reported one by one.
        /// </summary>
        private void searchResults_GroupAdded(SearchResultsSet set, SearchResultsSetSubGroup group)
        {
            switch (group.SearchType)
            {
                case SearchType.ExternalItemSource:
                case SearchType.XactContents:
                case SearchType.PriceListItems:
                case SearchType.XactContentsCombined:
                    group.SearchCompleted += SubGroupSearchCompleted;
                    break;
            }
        }

        /// <summary>
        /// Unsubscribes first, so each subgroup reports at most once. Results pass on only while
        /// the group's OriginalCleanSearchString still equals the current top-priority term, so
        /// those of a superseded search are dropped.
        /// </summary>
        private void SubGroupSearchCompleted(SearchResultsSetSubGroup group, string searchName, int resultCount, string xOfYResults)
        {
            group.SearchCompleted -= SubGroupSearchCompleted;
            var views = SearchProcessorResponder;

            if (views != null)
            {
                if (ShouldCallOnComplete(group.SearchOptions.OriginalCleanSearchString))
                {
                    switch (group.SearchType)
                    {
                        case SearchType.ExternalItemSource:
                            views.ExternalItemSourceComplete(group);
                            break;
                        case SearchType.PriceListItems:
                            views.GeneralQuoteItemsComplete(group);
                            break;
                        case SearchType.XactContents:
                            views.VendorItemsComplete(group);
                            break;
                        case SearchType.XactContentsCombined:
                            views.CombinedSearchComplete(group);
                            break;
                    }
                }
            }
        }

        /// <summary>
        /// Removes every pending set with the matching ID, and index-- after RemoveAt keeps the
        /// shifted next element from being skipped. Example: for IDs A, B, A and id A, it removes
        /// position 0, then the A now at position 1, leaving B. SearchComplete is called only for
        /// sets with IsComplete true, and it is called while the lock is held.
        /// </summary>
        private void searchResults_SearchCompleted(string id, int resultCount)
        {
            lock (_currentlySearchingLock)
            {
                for (int index = 0; index < _currentlySearching.Count; index++)
                {
                    if (id == _currentlySearching[index].ID)
                    {
                        var old = _currentlySearching[index];
                        old.SearchCompleted -= searchResults_SearchCompleted;
                        _currentlySearching.RemoveAt(index);
                        index--;

                        var views = SearchProcessorResponder;

                        if (old.IsComplete && views != null)
                        {
                            views.SearchComplete(old);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Plain string equality with the static term. A null or empty string never matches, even
        /// when the stored term is null or empty too.
        /// </summary>
        private bool ShouldCallOnComplete(string searchString)
        {
            if (string.IsNullOrEmpty(searchString))
                return false;

            return _topPrioritySearch == searchString;
        }
    }
}
