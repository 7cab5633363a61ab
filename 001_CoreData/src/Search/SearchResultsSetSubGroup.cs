/*
 * Collects the results of one search type within a search set and reports when they are ready. The
 * completion methods store results, set ResultCount and the matching-items text, mark the group
 * complete and then call OnSearchCompleted outside their locks; the paged web overload does this
 * only once enough results are found. Web searches can complete page by page, appending each page
 * to a list that the page and start index getters read. The completion event needs a subscriber,
 * which SearchResultsSet.Add provides, except for combined and refine-by groups.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Core.Data.Res;
using Core.Sys.NoRes;
using Jalterel.Core.Pricelist;
using Jalterel.Core.Project;

namespace Core.Data.Search
{
    /// <summary>
    /// Contains a collection of <see cref="PaletteSearchResult"/>s for one type of store.
    /// </summary>
    [Serializable]
    public class SearchResultsSetSubGroup
    {
        /// <summary>
        /// One entry per completed web page in arrival order; created lazily, so null means no page
        /// is stored yet.
        /// </summary>
        List<WebItemResultSet> _webItemResultsDocList;
        /// <summary>
        /// These lock objects are static, so each is shared by every subgroup instance, and each
        /// overload takes its own.
        /// </summary>
        private static readonly object _lockResultsCompleted = new Object();
        private static readonly object _lockResultsCompleted1 = new Object();
        private static readonly object _lockResultsCompleted2 = new Object();
        private static readonly object _lockResultsCompleted3 = new Object();
        private static readonly object _lockResultsCompleted4 = new Object();
        private static readonly object _lockResultsCompleted5 = new Object();
        private static readonly object _lockResultsCompleted6 = new Object();
        private bool IsPLSearch { set; get; }
        string _searchId;
        RefinedSearchOptions _refineResultsByResults;
        List<UrlLink> _urlLinks;

        #region Properties

        public string SetName { get; private set; }

        public SearchType SearchType { get; private set; }

        public bool IsComplete { get; private set; }

        public int ResultCount { get; private set; } // # of results after all filters are applied

        public int TotalPossible { get; private set; } // maximum possible (if not filtered)

        public string XOfYResultsString { get; private set; }

        public SearchOptions SearchOptions { set; get; }

        /// <summary>
        /// Write-only; SearchResultsSet.Add sets it to the owning set's ID.
        /// </summary>
        public string SearchID
        {
            set { _searchId = value; }
        }

        public String AlternateSpellText { get; private set; }

        #endregion // Properties

        #region Construction

        public SearchResultsSetSubGroup()
        {
        }

        /// <summary>
        /// Starts with Error at Success; the parameterless constructor leaves it at the enum
        /// default 0, which is also Success.
        /// </summary>
        public SearchResultsSetSubGroup(SearchType searchType, string name)
        {
            Error = ErrorCode.Success;
            SearchType = searchType;
            SetName = name;
        }

        public SearchResultsSetSubGroup(SearchType searchType, string name, SearchOptions searchOptions)
            : this(searchType, name)
        {
            SearchOptions = searchOptions;
        }

        public override string ToString()
        {
            return $"{Name} complete:{IsComplete}";
        }
        #endregion Construction

        #region Events

        public event SearchGroupCompletedHandler SearchCompleted;

        /// <summary>
        /// Throws when nothing subscribed to SearchCompleted, except for combined and refine-by
        /// groups, so a group must be added to a SearchResultsSet before it reports completion.
        /// </summary>
        internal void OnSearchCompleted([NotNull]SearchResultsSetSubGroup subGroup, string setName,
            int resultCount, string xOfYResults)
        {
            var handler = SearchCompleted;
            if (handler != null)
            {
                handler(subGroup, setName, resultCount, xOfYResults);
            }
            else if (subGroup.SearchType != SearchType.XactContentsCombined &&
                 subGroup.SearchType != SearchType.RefineResultsBy)
            {
                throw new Exception(string.Format("SearchCompleted event not handled: {0}", setName));
            }
        }

        #endregion Events

        #region Search Complete

        /// <summary>
        /// Link results: the count is the number of links and an empty string replaces the
        /// matching-items text; a null list throws.
        /// </summary>
        public void ResultsCompleted(List<UrlLink> urls)
        {
            lock (_lockResultsCompleted)
            {
                IsComplete = true;
                UrlLinks = urls;
                ResultCount = urls.Count;
            }

            OnSearchCompleted(this, SetName, ResultCount, "");
        }

        /// <summary>
        /// Records only options and a count, not items; SearchResultsSet calls it with isPLSearch
        /// true to complete a price-list group from equipment crossovers.
        /// </summary>
        public void ResultsCompleted(SearchOptions searchOptions, bool isPLSearch, int resultCount)
        {
            lock (_lockResultsCompleted1)
            {
                IsPLSearch = isPLSearch;
                IsComplete = true;
                SearchOptions = searchOptions;
                ResultCount = resultCount;
                XOfYResultsString = RS._0_MATCHING_ITEMS(ResultCount);
            }

            OnSearchCompleted(this, SetName, ResultCount, XOfYResultsString);
        }

        /// <summary>
        /// Accumulates pages: each call appends the page and adds its item count, so pages of 20
        /// and 15 items give ResultCount 35, and raises the event each time.
        /// </summary>
        public void ResultsCompleted([NotNull]WebItemResultSet webItemResults)
        {
            lock (_lockResultsCompleted2)
            {
                if (_webItemResultsDocList == null)
                    _webItemResultsDocList = new List<WebItemResultSet>();

                _webItemResultsDocList.Add(webItemResults);

                IsComplete = true;

                ResultCount += webItemResults.Results.Count;
                XOfYResultsString = RS._0_MATCHING_ITEMS(ResultCount);

                if (!string.IsNullOrEmpty(webItemResults.AlternateSpellText))
                    AlternateSpellText = webItemResults.AlternateSpellText;
            }

            OnSearchCompleted(this, SetName, ResultCount, XOfYResultsString);
        }

        /// <summary>
        /// While the group is incomplete, ResultCount becomes this page's item count and
        /// TotalPossible rises to totalResultCount if larger, then drops to ResultCount when that
        /// exceeds it or enough results were found. For example, 20 items of 100 with
        /// enoughResultsFound false give ResultCount 20, TotalPossible 100 and no event; with true,
        /// TotalPossible becomes 20, the page is stored, the group completes and the event is
        /// raised.
        /// </summary>
        public void ResultsCompleted([NotNull]WebItemResultSet webItemResults, int totalResultCount, bool enoughResultsFound)
        {
            lock (_lockResultsCompleted3)
            {
                if (!IsComplete)
                {
                    ResultCount = webItemResults.Results.Count;

                    if (totalResultCount > TotalPossible)
                        TotalPossible = totalResultCount;

                    if (ResultCount > TotalPossible || enoughResultsFound)
                        TotalPossible = ResultCount;
                }
            }

            // On an already complete group, a call with enoughResultsFound true still appends the
            // page and raises the event again, keeping the earlier counts.
            if (enoughResultsFound)
            {
                lock (_lockResultsCompleted3)
                {
                    if (_webItemResultsDocList == null)
                        _webItemResultsDocList = new List<WebItemResultSet>();

                    XOfYResultsString = RS._0_MATCHING_ITEMS(ResultCount);

                    _webItemResultsDocList.Add(webItemResults);

                    if (!string.IsNullOrEmpty(webItemResults.AlternateSpellText))
                        AlternateSpellText = webItemResults.AlternateSpellText;

                    IsComplete = true;
                }
                OnSearchCompleted(this, SetName, ResultCount, XOfYResultsString);
            }
        }

        /// <summary>
        /// Called when an Jalterel or Time &amp; Material search is completed.
        /// </summary>
        public void MILResultsCompleted(ISearchResultItems resultsSet)
        {
            // A null set still completes the group, with a count of 0.
            lock (_lockResultsCompleted4)
            {
                MILResultsSet = resultsSet;
                IsComplete = true;
                ResultCount = 0;
                if (resultsSet != null)
                    ResultCount = resultsSet.Items.Count;

                XOfYResultsString = RS._0_MATCHING_ITEMS(ResultCount);
            }

            OnSearchCompleted(this, SetName, ResultCount, XOfYResultsString);
        }

        /// <summary>
        /// Called when a combined Jalterel/web search is completed.
        /// </summary>
        public void CombinedResultsCompleted(List<ISearchResultItem> resultsSet)
        {
            lock (_lockResultsCompleted5)
            {
                XactContentsCombinedResults = resultsSet;
                IsComplete = true;
                ResultCount = 0;
                if (resultsSet != null)
                    ResultCount = resultsSet.Count;

                XOfYResultsString = RS._0_MATCHING_ITEMS(ResultCount);
            }

            OnSearchCompleted(this, SetName, ResultCount, XOfYResultsString);
        }

        /// <summary>
        /// Called when a 'refine search' is completed.
        /// </summary>
        public void ResultsCompleted(RefinedSearchOptions resultsSet)
        {
            lock (_lockResultsCompleted6)
            {
                RefineResultsByResults = resultsSet;
                IsComplete = true;
                ResultCount = 0;
                // Adds the brand, price group and vendor counts, e.g. 3 brands, 2 price groups and
                // 4 vendors give 9.
                if (resultsSet != null)
                    ResultCount = resultsSet.BrandCount + resultsSet.PriceGroupCount + resultsSet.VendorCount;

                XOfYResultsString = RS._0_MATCHING_ITEMS(ResultCount);
            }

            OnSearchCompleted(this, SetName, ResultCount, XOfYResultsString);
        }

        /// <summary>
        /// Completed with result count of 0.
        /// </summary>
        public void ResultsCompleted()
        {
            // Takes no lock, unlike the other completion methods.
            IsComplete = true;
            ResultCount = 0;
            XOfYResultsString = RS._0_MATCHING_ITEMS(0);

            OnSearchCompleted(this, SetName, ResultCount, XOfYResultsString);
        }

        #endregion Search Complete

        #region Getters

        public string Name
        {
            get
            {
                return SetName;
            }
        }

        public ISearchResultItems MILResultsSet { get; private set; }

        public List<ISearchResultItem> XactContentsCombinedResults { get; private set; }

        RefinedSearchOptions RefineResultsByResults
        {
            set { _refineResultsByResults = value; }
        }

        public List<PaletteSearchResult> PLResults { get; set; }

        List<UrlLink> UrlLinks
        {
            set { _urlLinks = value; }
        }

        /// <summary>
        /// Pages are zero-based list positions: page 0 is the first stored page, and a page past
        /// the end yields null.
        /// </summary>
        public WebItemResultSet GetWebItemResultsForPage(int page)
        {
            WebItemResultSet results = null;

            if (_webItemResultsDocList != null && _webItemResultsDocList.Count > page)
                results = _webItemResultsDocList[page];

            return results;
        }

        /// <summary>
        /// Returns 1 before any page is stored; otherwise the page after the newest one, capped at
        /// 10 for Amazon, so a last page of 10 gives 10 again on Amazon and 11 for other types.
        /// </summary>
        public int GetNextWebItemPageNumber()
        {
            if (_webItemResultsDocList == null || _webItemResultsDocList.Count < 1)
                return 1;

            var lastResults = _webItemResultsDocList[_webItemResultsDocList.Count - 1];

            var nextPage = lastResults.LastWebPageNumber + 1;

            if (lastResults.Type == SearchType.Amazon) // amazon can only get 10
                nextPage = nextPage > 10 ? 10 : nextPage;

            return nextPage;
        }

        /// <summary>
        /// Returns 1 before any page is stored; otherwise steps 250 past the newest page's start
        /// index, e.g. 1 becomes 251.
        /// </summary>
        public int GetNextWebItemStartIndex(SearchType searchType)
        {
            if (_webItemResultsDocList == null || _webItemResultsDocList.Count < 1)
                return 1;

            var lastResults = _webItemResultsDocList[_webItemResultsDocList.Count - 1];

            const int maxResults = 250;

            return lastResults.StartIndex + maxResults;
        }

        #endregion // Getters

        #region Fail conditions

        public enum ErrorCode
        {
            Success = 0,
            APILimitReached = 1,
            ProxyNameResolutionFailure = 2,
            ProtocolError = 3,
            ConnectFailure = 4,
            NameResolutionFailure = 5,
            ServiceUnavailable = 6,
            InternalServerError = 7
        }

        public ErrorCode Error { private get; set; }

        #endregion // Fail Conditions

        #region Misc

        /// <summary>
        /// Whether or not this group should be skipped in the results display (a totally filtered out search).
        /// </summary>
        public bool Skip { get; set; }

        #endregion // Misc
    }
}
