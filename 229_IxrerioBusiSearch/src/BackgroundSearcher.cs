/*
 * Runs product searches for an estimate and stores what they return. The batch DoSearch starts one
 * single-item DoSearch per SearchItem, blocks until every one has reported back, then saves each
 * result set in the estimate data (ED) and in the EDPL hash keyed by item ID. The single-item
 * DoSearch is a three-step asynchronous chain: reuse or reset earlier results, build the list of
 * local and online search types, then hand the request to SearchProcessor.Current.
 * GetSelectedSearchTypes supplies the user's chosen types, seeding and saving defaults the first
 * time it is called.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Core.Busi;
using Core.Data;
using Core.Data.Search;
using Core.Interface.ITables;
using Core.Sys;
using Ixrerio.Busi.EDPL;
using Ixrerio.Busi.EstimateData;
using Ixrerio.Data.ProjDoc;

namespace Ixrerio.Busi.Search
{
    public class BackgroundSearcher
    {
        [NotNull]
        public EstData ED { get;private set; }
        [NotNull]
        public EDPL.EDPL EdPL { get;private set; }

        /// <summary>
        /// Also the initial capacity and the item limit of SearchData, so a batch search never
        /// starts more than 100 searches.
        /// </summary>
        public const int MAX_SEARCHES = 100;

        public BackgroundSearcher([NotNull]EstData ed, [NotNull]EDPL.EDPL edPl)
        {
            ED = ed;
            EdPL = edPl;
        }

        /// <summary>
        /// Cancelling first stops this project's in-progress searches before its stored results are
        /// removed.
        /// </summary>
        public void RemoveAllSearchResults(bool clearRecent)
        {
            // Cancel active searches
            if (SearchProcessor.Current != null)
                SearchProcessor.Current.CancelSearchesByProjCode(ED.Info.ProjCode);
            ED.RemoveAllSearchResults(clearRecent);
        }

        public void DoSearch([NotNull]SearchData searchData, [CanBeNull] Action onComplete)
        {
            // Each task pairs a search's result set with the ItemID of the SearchItem that
            // produced it, so results can be filed per item once all have finished.
            List<Task<Tuple<SearchResultsSet, int>>> tasks = new List<Task<Tuple<SearchResultsSet, int>>>(searchData.Count);
                        
            foreach (SearchItem si in searchData)
            {
                // The completion source turns the callback-based DoSearch into a Task that
                // Task.WaitAll can wait on.
                TaskCompletionSource<Tuple<SearchResultsSet, int>> tcs = new TaskCompletionSource<Tuple<SearchResultsSet, int>>();
                
                var so = new SearchOptions(si.CatCode, si.Desc) { ProfileCode = ED.Info.ProfileCode };
                this.DoSearch(null, so, false, false, LabelFilters.All, false, srs =>
                {
                    tcs.TrySetResult(new Tuple<SearchResultsSet, int>(srs, si.ItemID));
                });
                tasks.Add(tcs.Task);
            }
            // Blocks the calling thread until every per-item callback has set its result; results
            // are then stored in the same order as searchData.
            Task.WaitAll(tasks.ToArray());
            tasks.ForEach(task =>
                {
                    Tuple<SearchResultsSet, int> result = task.Result;
                    if (result != null)
                    {
                        ED.AddSearchResults(result.Item1);
                        EdPL.AddToSearchResultHash(result.Item2, result.Item1);
                    }
                });
            SysAction.RunAction(onComplete);
        }

        [NotNull]
        public void DoSearch(string id, [NotNull] SearchOptions searchOptions, bool replaceRecent, bool fromSketch, LabelFilters labelFilter, bool moveToFront,Action<SearchResultsSet> onComplete)
        {
            // Connection state and purchased-contents availability are read once here, before the
            // asynchronous steps run, so later changes do not affect this search.
            EstimateUIDoc uiDoc = ED.UI;
            bool isConnected = InternetConnection.Current.HasConnection;
            SearchResultsSet searchResults = null;

            bool hasPurchasedContents = ED.Xm8State.IsAvailable(AvailableEnum.HasPurchasedXactContents);

            List<SearchType> searchList = new List<SearchType>();

            AsyncTask
            .Do(task =>
            {
                #region FETCH SEARCH RESULTS
                if (id != null)
                {
                    // Looks up an earlier result set by id; when none is found, the last recent
                    // search for the same string is reused only if the options have no filter and
                    // no category.
                    searchResults = ED.GetSearchResults(id);

                    if (searchResults == null)
                    {
                        // We might need to use last search from category page!                    
                        SearchResultsSet catResults = ED.GetResultsFromRecentSearch(searchOptions.SearchString);
                        if (searchOptions.FilterType == SearchOptions.SearchFilterType.NONE &&
                            string.IsNullOrEmpty(searchOptions.SearchCategory))
                            searchResults = catResults;
                        else
                            replaceRecent = false;
                    }

                    if (replaceRecent && searchResults != null)
                    {
                        searchResults.Reset();
                    }
                    
                }
                if (searchResults != null)
                {
                    // Runs whether the set came from the id lookup or from the recent search.
                    searchResults.ResetCombinedAndRefined();
                }
                #endregion

                // Price-list and time-and-material search types are added only when the EDPL has a
                // price list.
                if (EdPL.PL != null)
                {
                    #region PL SEARCHES
                    if (uiDoc.SearchesIncludePriceList)
                        searchList.Add(SearchType.PriceListItems);
                    // LabelFilters.None is treated like All, so every label-dependent type stays
                    // eligible.
                    bool usesAllLabels = labelFilter == LabelFilters.All || labelFilter == LabelFilters.None;
                    if (uiDoc.SearchesIncludeTAMItems)
                    {
                        if (usesAllLabels)
                            searchList.Add(SearchType.TimeAndMaterials);
                    }
                    // Component searches by materials, labor or equipment are added only for TAM
                    // estimates, and each one also needs its label to match the filter.
                    if (ED.IsTAM)
                    {
                        if (uiDoc.SearchesIncludeTAMMat)
                        {
                            if ((usesAllLabels || labelFilter == LabelFilters.Materials))
                                searchList.Add(SearchType.TamMatCmp);
                        }
                        if (uiDoc.SearchesIncludeTAMLab)
                        {
                            if (usesAllLabels || labelFilter == LabelFilters.Labor)
                                searchList.Add(SearchType.TamLabCmp);
                        }
                        if (uiDoc.SearchesIncludeTAMEqu)
                        {
                            if (usesAllLabels || labelFilter == LabelFilters.Equipment)
                                searchList.Add(SearchType.TamEquCmp);
                        }
                    }
                    #endregion
                }                
                #region INTERNET SEARCHES
                task.CompleteTask();
                
            })
            .Next(task =>
            {               
                this.GetSelectedSearchTypes(types =>
                {                                        
                    bool nexTagSelected = false;
                    bool amazonSelected = false;                    
                    bool ebaySelected = false;
                    bool xactContentsSelected = false;
                    foreach (int type in types)
                    {
                        // The stored values are cast to SearchType; types not listed in the switch
                        // are ignored here.
                        SearchType arg = (SearchType)type;
                        switch (arg)
                        {
                            case SearchType.NexTag:
                                nexTagSelected = true;
                                break;
                            case SearchType.Amazon:
                                amazonSelected = true;
                                break;
                            case SearchType.Ebay:
                                ebaySelected = true;
                                break;
                            case SearchType.XactContentsItems:
                                xactContentsSelected = true;
                                break;                            
                        }
                    }
                    // No internet or contents search types are added unless purchased contents are
                    // available.
                    if (hasPurchasedContents)
                    {
                        int onlineSearchesAdded = 0;
                        // NexTag, Amazon and eBay each need a connection, the user's selection,
                        // the UI flag and their own availability flag; XactContents needs no
                        // connection.
                        if (isConnected)
                        {
                            if (uiDoc.SearchesIncludeNexTag)
                            {
                                if (nexTagSelected && ED.Xm8State.IsAvailable(AvailableEnum.IntegratedSearchNexTag))
                                {
                                    searchList.Add(SearchType.NexTag);
                                    onlineSearchesAdded++;
                                }
                            }
                            if (uiDoc.SearchesIncludeAmazon)
                            {
                                if (amazonSelected && ED.Xm8State.IsAvailable(AvailableEnum.IntegratedSearchAmazon))
                                {
                                    searchList.Add(SearchType.Amazon);
                                    onlineSearchesAdded++;
                                }
                            }                            
                            if (uiDoc.SearchesIncludeEbay)
                            {
                                if (ebaySelected && ED.Xm8State.IsAvailable(AvailableEnum.IntegratedSearchEbay))
                                {
                                    searchList.Add(SearchType.Ebay);
                                    onlineSearchesAdded++;
                                }
                            }
                        }
                        if (uiDoc.SearchesIncludeXactContentsItems)
                        {
                            if (xactContentsSelected)
                            {
                                searchList.Add(SearchType.XactContentsItems);
                                onlineSearchesAdded++;
                            }
                        }
                        #region FINAL SEARCH SET
                        // For example, Amazon and eBay both added gives a count of 2, so both
                        // AllOnline and AssemblyItem are appended; a single online type adds only
                        // AssemblyItem.
                        if (onlineSearchesAdded > 1)
                        {
                            searchList.Add(SearchType.AllOnline);
                        }
                        if (onlineSearchesAdded > 0)
                        {
                            searchList.Add(SearchType.AssemblyItem);
                        }
                        #endregion
                        #endregion

                    }

                    task.CompleteTask();
                });
            })
            .Next(task =>
                {
                    // The set returned by SearchProcessor replaces any set found in the first
                    // step, and that returned set is what onComplete receives.
                    searchResults = SearchProcessor.Current.AddSearchRequest(
                        searchOptions, 
                        searchList, 
                        this.EdPL, 
                        moveToFront, 
                        false, 
                        false, 
                        null);
                    SysAction.RunAction(onComplete, searchResults);                    
                })
            .Start();
        }

        /// <summary>
        /// Supplies the stored selection of search type codes, or seeds defaults and saves them
        /// when no selection has been stored yet.
        /// </summary>
        public void GetSelectedSearchTypes(Action<int[]> onComplete)
        {
            int[] searchesSelected = ED.UI.GetSelectedSearchTypes();

            AsyncTask
            .Begin()
            .If(() => searchesSelected == null, task =>
            {
                // No selection stored yet: fall back to the defaults
                ED.UI.SearchesIncludePriceList = true;
                ED.UI.SearchesIncludeNexTag = true;
                ED.UI.SearchesIncludeAmazon = true;
                ED.UI.SearchesIncludeEbay = true;
                ED.UI.SearchesIncludeXactContentsItems = true;

                List<int> defaults;
                CountryType country = ED.Xm8State.XCSearchOptions.XCMILSearchCountry;
                if (country == CountryType.CANADA)
                {
                    // The Canada and UK lists match the default list without -3, and NexTag
                    // searching is switched off for both.
                    defaults = new List<int>(new int[] { -13, -14, -4, -5, -1, -7, -18, -19 });
                    ED.UI.SearchesIncludeNexTag = false;
                }
                else if (country == CountryType.UK)
                {
                    defaults = new List<int>(new int[] { -13, -14, -4, -5, -1, -7, -18, -19 });
                    ED.UI.SearchesIncludeNexTag = false;
                }
                else
                {
                    defaults = new List<int>(new int[] { -13, -14, -3, -4, -5, -1, -7, -18, -19 });
                }
                // A non-TAM estimate ends with 11 codes for the default country, or 10 for Canada
                // and the UK; TAM estimates get 3 more.
                defaults.AddRange(new int[] { -15, -9 });
                if (ED.IsTAM)
                {
                    defaults.AddRange(new int[] { -10, -11, -12 });
                }
                // The defaults are saved before the callback runs, so later calls find a stored
                // selection and skip this branch.
                ED.UI.SetSelectedSearchTypes(defaults.ToArray());

                ED.UI.SearchesIncludeTAMItems = true;
                if (ED.IsTAM)
                {
                    ED.UI.SearchesIncludeTAMMat = true;
                    ED.UI.SearchesIncludeTAMLab = true;
                    ED.UI.SearchesIncludeTAMEqu = true;
                }
                // The callback receives the same defaults that were just saved.
                searchesSelected = defaults.ToArray();
                task.CompleteTask();
            })
            .Next(task =>
            {
                SysAction.RunAction(onComplete, searchesSelected);
            })
            .Start();
        }
    }
}
