using System;
using System.Collections.Generic;
using Core.Data;
using Core.Data.Search;
using Core.Interface.ITables;
using Core.Sys;
using Ixrerio.Busi.EDPL;
using Ixrerio.Busi.EstimateData;
using Ixrerio.Busi.PL;
using Ixrerio.Busi.Search;
using Ixrerio.Data.ProjDoc;
using Ixrerio.Interface.ITables;

namespace Ixrerio.MP.EWD.Model.Search
{
    /// <summary>
    /// Model for the AutoSearchResults object.
    /// </summary>
    public class AutoSearchResultsModel : IModel
    {
        /// <summary>
        /// Constructor creates a model with the passed EDPL and SketchMode.
        /// </summary>
        /// <param name="edpl">Must not be null reference.</param>
        /// <param name="sketchMode"></param>
        public AutoSearchResultsModel([NotNull] EDPL edpl, bool sketchMode)
        {
            if (edpl == null) throw new ArgumentNullException("edpl");

            EDPL = edpl;
            SketchMode = sketchMode;
        }
    
        /// <summary>
        /// Gets the EDPL object containing an initialized EstData and PriceList object.
        /// </summary>
        [NotNull]
        public EDPL EDPL { get; private set; }

        /// <summary>
        /// Gets the SearchOptions which were passed in the RunSearch() method call.
        /// </summary>
        [CanBeNull]
        public SearchOptions SearchOptions { get; private set; }

        /// <summary>
        /// Gets the SearchResultsSet which was passed to the onComplete action from the RunSearch() method.
        /// </summary>
        [CanBeNull]
        public SearchResultsSet SearchResultsSet { get; private set; }

        /// <summary>
        /// Gets whether this search was performed from within the sketch control.
        /// </summary>
        public bool SketchMode { get; private set; }

        /// <summary>
        /// Runs a new search as defined by the model's properties.
        /// Note: Initializes one or more SearchResultsSets in the model's EstData object.
        /// </summary>
        /// <param name="searchOptions">Options to define the search.</param>
        /// <param name="onComplete">Optional callback to be called when the search is complete; note that this callback will only be invoked if a new SearchResultsSet was returned from the backend, and therefore it itself will never be null if the callback is invoked.</param>
        /// <param name="SearchIDDelegate"> </param>
        public void RunSearch([NotNull] SearchOptions searchOptions, [CanBeNull] Action<SearchResultsSet> onComplete, [NotNull] Action<string> SearchIDDelegate)
        {
            // The options object is kept before the empty check, so SearchOptions is set even when
            // no search runs.
            SearchOptions = searchOptions;
            // The cleaned string is written back into the caller's options object, so later
            // readers see the cleaned text.
            searchOptions.SearchString = SearchProcessor.CleanSearchString(searchOptions.SearchString);
            var searchText = searchOptions.SearchString;

            // An empty cleaned string ends here without calling onComplete or SearchIDDelegate.
            if (searchText.Length == 0)
            {
                return;
            }

            var ed = EDPL.ED;
            string srSearchID = null;
            bool replaceRecent = true;
            LabelFilters labelFilter = LabelFilters.LBRMATEQU;
            bool moveToFront = true;

            // A recent search for the same text supplies the ID of a results set to reuse; when
            // none exists, srSearchID stays null and a new set is requested.
            var results = ed.GetResultsFromRecentSearch(searchText);

            if (results != null)
            {
                srSearchID = results.ID;
            }

            DoSearch(
                srSearchID,
                searchOptions,
                replaceRecent,
                this.SketchMode,
                labelFilter,
                moveToFront,
                delegate(SearchResultsSet searchResultsSet)
                {
                    this.SearchResultsSet = searchResultsSet;

                    // Only a search with no earlier history entry is added to history, so
                    // repeating the same text never adds a second entry.
                    if (results == null)
                    {
                        ed.AddSearchResultsToHistory(searchText, searchResultsSet); 
                    }

                    if (onComplete != null)
                        onComplete(searchResultsSet);
                },
                SearchIDDelegate);
        }

        /// <summary>
        /// Translate the VM's search options into a SearchOptions object and initiate a search.
        /// </summary>
        /// <param name="id">Null iff a new results set is to be generated.</param>
        /// <param name="searchOptions"></param>
        /// <param name="replaceRecent">True to reuse (and wipe) recent results; false to start a new results set.</param>
        /// <param name="fromSketch"></param>
        /// <param name="labelFilter"></param>
        /// <param name="moveToFront">Set to true to move this group to the top of the results in the UI. False to leave it wherever it was.</param>
        /// <param name="onComplete">Callback for when the search results are ready.</param>
        /// <param name="SearchIDDelegate"> </param>
        private void DoSearch(
            [NotNull] string id,
            [NotNull] SearchOptions searchOptions,
            bool replaceRecent,
            bool fromSketch,
            LabelFilters labelFilter,
            bool moveToFront,
            [CanBeNull] Action<SearchResultsSet> onComplete,
            [NotNull] Action<string> SearchIDDelegate)
        {
            var edpl = EDPL;
            var ed = edpl.ED;
            var pl = edpl.PL;
            var uiDoc = ed.UI;

            var state = ed.Xm8State;
            var hasPurchasedContents = state.IsAvailable(AvailableEnum.Estimating_PurchasedContents);

            // This is a task for EstData, not ClaimsVM!!
            SearchResultsSet results = null;
            // A null id skips all reuse logic; results stays null until AddSearchRequest supplies
            // the set.
            if (id != null)
            {
                results = ed.GetSearchResults(id);
                if (results == null)
                {
                    // The ID no longer resolves to a set, so fall back to the recent set for this
                    // text, but only when the options are the defaults.
                    var recentSearchResultSet = ed.GetResultsFromRecentSearch(searchOptions.SearchString);

                    //The click options are set to defaults, there is no category to filter on, so use it.
                    if (searchOptions.FilterType == SearchOptions.SearchFilterType.AndWithSeeAlso &&
                         string.IsNullOrEmpty(searchOptions.SearchCategory))
                    {
                        results = recentSearchResultSet;
                    }
                    else //Otherwise, make a new one based on the options always.
                    {
                        // With a category or non-default filter, the recent set is not reused and
                        // is not wiped.
                        replaceRecent = false;
                    }
                }

                // Reset wipes the reused set before it is filled again.
                if (replaceRecent && results != null)
                {
                    results.Reset();
                }
            }

            // Combined and refined results are cleared for any reused set, whether or not it was
            // reset.
            if (results != null)
            {
                //Reset/Clear combined and refined, as there is now a new search.
                results.ResetCombinedAndRefined();
            }
            var searchTypes = GetSearchTypes(
                fromSketch, labelFilter, pl, uiDoc, state, ed.IsTAM, hasPurchasedContents);

            // The returned set replaces any reused one; its ID goes to SearchIDDelegate, which is
            // invoked without a null check and so must not be null.
            results = SearchProcessor.Current.AddSearchRequest(
                searchOptions,
                searchTypes,
                edpl,
                moveToFront,
                false,
                false,
                null);

            SearchIDDelegate(results.ID);

            if (onComplete != null)
            {
                onComplete(results);
            }
        }

        /// <summary>
        /// Builds the ordered list of sources to query; price-list and TAM sources need a price
        /// list, and outside vendors need the purchased-contents feature and a non-sketch search.
        /// </summary>
        private List<SearchType> GetSearchTypes(
            bool fromSketch,
            LabelFilters labelFilter,
            PriceList pl,
            EstimateUIDoc uiDoc,
            IXm8State state,
            bool isTAM,
            bool hasPurchasedContents)
        {
            //(TFS 21754): Sketch does not include pricelist or purchased contents in search
            var searchTypes = new List<SearchType>();
            var srcsCount = 0;
            

            if (pl != null)
            {
                if (uiDoc.SearchesIncludePriceList && hasPurchasedContents && !fromSketch) //Not available to sketch
                    searchTypes.Add(SearchType.XactCommerce);

                // The TAM group is added only for the combined labor, material and equipment
                // filter.
                if (uiDoc.SearchesIncludeTAMItems && (labelFilter == LabelFilters.LBRMATEQU))
                    searchTypes.Add(SearchType.TAMGroup);

                // Each TAM category is added when its setting is on and the filter is either the
                // combined one or that category alone.
                if (isTAM)
                {
                    if (uiDoc.SearchesIncludeTAMMat)
                        if (labelFilter == LabelFilters.LBRMATEQU || labelFilter == LabelFilters.Materials)
                            searchTypes.Add(SearchType.TamMatCmp);

                    if (uiDoc.SearchesIncludeTAMLab)
                        if (labelFilter == LabelFilters.LBRMATEQU || labelFilter == LabelFilters.Labor)
                            searchTypes.Add(SearchType.TamLabCmp);

                    if (uiDoc.SearchesIncludeTAMEqu)
                        if (labelFilter == LabelFilters.LBRMATEQU || labelFilter == LabelFilters.Equipment)
                            searchTypes.Add(SearchType.TamEquCmp);
                }
            }

            bool isNexCon = false,
                isAmazon = false,
                isEbay = false,
                isXactEx = false;
            var selSearchTypes = GetSelectedSearchTypes();

            // Selected checkbox values are cast to SearchType; unknown values and XactExTag set no
            // flag.
            foreach (var st in selSearchTypes)
            {
                switch ((SearchType)st)
                {
                    case SearchType.XactContents:
                        isXactEx = true;
                        break;
                    case SearchType.XactExTag:
                        break;
                    case SearchType.Ebay:
                        isEbay = true;
                        break;
                    case SearchType.Amazon:
                        isAmazon = true;
                        break;
                    case SearchType.NexTag:
                        isNexCon = true;
                        break;
                }
            }


            // A vendor is added only when its checkbox is selected, the user setting includes it
            // and, for the three outside vendors, the feature is licensed.
            if (hasPurchasedContents && !fromSketch)
            { //Order is bubble order (checkbox lists will have different order)
                if (uiDoc.SearchesIncludeNexTag && isNexCon && state.IsAvailable(AvailableEnum.Estimating_PurchasedContents_NexTag))
                {
                    searchTypes.Add(SearchType.NexTag);
                    srcsCount++;
                }
                if (uiDoc.SearchesIncludeAmazon && isAmazon && state.IsAvailable(AvailableEnum.Estimating_PurchasedContents_Amazon))
                {
                    searchTypes.Add(SearchType.Amazon);
                    srcsCount++;
                }
                if (uiDoc.SearchesIncludeEbay && isEbay && state.IsAvailable(AvailableEnum.Estimating_PurchasedContents_EBay))
                {
                    searchTypes.Add(SearchType.Ebay);
                    srcsCount++;
                }
                if (uiDoc.SearchesIncludeXactContentsItems && isXactEx)
                {
                    searchTypes.Add(SearchType.XactContents);
                    srcsCount++;
                }
                // With two or more vendor sources a TagGroup is added; with one or more, a Source
                // entry follows it.
                if (srcsCount > 1)
                {
                    searchTypes.Add(SearchType.TagGroup);
                }
                if (srcsCount > 0)
                {
                    searchTypes.Add(SearchType.Source);
                }
            }

            return searchTypes;
        }

        /// <summary>
        /// Get types for selected checkboxes.
        /// </summary>
        /// <returns>Array of types selected.</returns>
        [NotNull]
        private IEnumerable<int> GetSelectedSearchTypes()
        {
            // A null selection from the UI is treated as no selected types.
            foreach (var i in EDPL.ED.UI.GetSelectedSearchTypes() ?? new int[0])
            {
                yield return i;
            }
        }
    }
}
