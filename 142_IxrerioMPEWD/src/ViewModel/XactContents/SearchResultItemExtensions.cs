/*
 * Adds asynchronous lookups to a search result item through the shared GlobalXCMILSearch.MILSearch
 * searcher: fetching its feature information for a profile, and checking whether its hierarchy
 * entry has required features. Both methods return nothing and report only through their
 * onComplete callback.
 */
using System;
using Core.Busi;
using Core.Data;
using Core.Data.Search;
using Core.Sys;

namespace Ixrerio.MP.EWD.ViewModel.XactContents
{
    public static class SearchResultItemExtensions
    {
        public static void GetFeaturesAsync(this SearchResultItem item, string profileCode,
            Action<FeatureInfos> onComplete)
        {
            var search = new FeatureSearchOptions()
            {
                SearchCategory = item.Category,
                SearchSelector = item.Selector,
                ProfileCode = profileCode
            };

            GlobalXCMILSearch.MILSearch.DoMILFeatureSearchAsync(search,
            (result) =>
            {
                SysAction.RunAction(onComplete, result.FeatureResults);
            });

        }

        /// <summary>
        /// A null item or a missing hierarchy record reports false; otherwise the hierarchy lookup,
        /// fixed to CountryType.USA, passes onComplete straight on to
        /// CheckHasRequiredFeaturesAsync.
        /// </summary>
        public static void HasRequiredFeaturesAsync(this SearchResultItem searchResultItem, Action<bool> onComplete)
        {
            if (searchResultItem == null)
            {
                SysAction.RunAction(onComplete, false);
                return;
            }
            var searcher = GlobalXCMILSearch.MILSearch;
            RefineSearchViewModel.GetItemHierarchyByCatSelAsync(searcher, searchResultItem.Category, searchResultItem.Selector, CountryType.USA,
                (rec) =>
                {
                    if (rec != null)
                    {
                        searcher.CheckHasRequiredFeaturesAsync(rec.HierarchyID, onComplete);
                    }
                    else
                    {
                        SysAction.RunAction(onComplete, false);
                    }
                });
        }
    }
}
