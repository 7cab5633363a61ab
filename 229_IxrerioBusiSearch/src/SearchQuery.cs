/*
 * Mutable bag of what one search needs: options, the result sub-group to report to, project code,
 * state and flags. The three-argument constructor takes state and project code from the EDPL's
 * estimate data. The empty constructor leaves the EDPL unset.
 */
namespace Ixrerio.Busi.Search
{
    using System.Collections.Generic;

    using Core.Data;
    using Core.Data.Search;
    using EDPL;
    using EstimateData;
    using Interface.ITables;
    using Ixrerio.Busi.PL;

    public class SearchQuery
    {
        public SearchOptions SearchOptions;
        public SearchResultsSetSubGroup ResultsSubGroup;
        public WebItemResultSet WebItemResults;
        public string ProjectCode;
        public IXm8State Xm8State;
        public int QueryAttempts;
        public PaletteItemDoc.ItemTypeEnum ItemType;
        public bool IsSpellCheck;
        public List<UrlLink> UrlLinks;
        public bool IsSelectionChange;
        public bool IsShownByUI;

        private EDPL _edpl;
        /// <summary>
        /// Reads through the stored EDPL on each access, so it requires a query built with the
        /// EDPL-taking constructor; otherwise _edpl is null and access throws.
        /// </summary>
        public PriceList PL { get { return _edpl.PL; } }

        public SearchQuery() { }

        public SearchQuery(EDPL edpl, SearchOptions searchOptions, SearchResultsSetSubGroup resultsSubGroup)
        {
            _edpl = edpl;
            Xm8State = edpl.ED.Xm8State;
            SearchOptions = searchOptions;
            ResultsSubGroup = resultsSubGroup;
            ProjectCode = edpl.ED.Info.ProjCode;
        }
    }
}
