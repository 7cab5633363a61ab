/*
 * Looks up category and selector suggestions for grid rows through an auto-suggest service and
 * caches them by category and description. FindSuggestionsNew answers from the cache at once, or
 * else starts an asynchronous search whose results ProcessSuggestionNew turns into at most 10
 * suggestions, passes to CallBack, and caches when the list is non-empty. The cache lasts as long
 * as the processor and is cleared by ClearCache or when Refresh sees a different PL object.
 * Setting Stopped makes late search results be dropped without calling CallBack.
 */
#region

using System;
using System.Collections.Generic;
using System.Linq;
using Core.Data;
using Core.Data.Search;
using Core.Sys;
using Ixrerio.Busi.EDPL;
using Ixrerio.Busi.Search.Interfaces;
using Ixrerio.Data;
using Ixrerio.Data.ProjPLShared;
using Ixrerio.MP.EWD.Presenter.XactContents.CatSelReview;
using EdplSelectorInfo = Ixrerio.Busi.EDPL.SelectorInfo;

#endregion

namespace Ixrerio.MP.EWD.Model.XactContents.CatSelReview {

    internal class CatSelSearchProcessor {
        [NotNull]
        private readonly Dictionary<CatSelCacheKey, BatchObservableCollection<CatSelSuggestionResult>> _cache;
        [NotNull]
        internal bool Stopped { get; set; }
        [NotNull]
        internal Action<CatSelItemRow, BatchObservableCollection<CatSelSuggestion>> CallBack { get; set; }
        [NotNull]
        private EDPL _edPl;

        public IPlAutoSuggest PlAutoSuggest { get; set; }

        /// <summary>
        /// The cache is cleared only when the new EDPL carries a different PL instance, compared by
        /// reference; otherwise the cached results are kept.
        /// </summary>
        public void Refresh([NotNull]EDPL edpl) {
            if (!ReferenceEquals(_edPl.PL, edpl.PL))
                _cache.Clear();
            _edPl = edpl;
        }

        public CatSelSearchProcessor([NotNull] EDPL edpl) {
            _edPl = edpl;
            _cache = new Dictionary<CatSelCacheKey, BatchObservableCollection<CatSelSuggestionResult>>();
        }

        internal void FindSuggestionsNew([NotNull]CatSelItemRow item)
        {
            // Without a suggestion service no search runs, and CallBack is never called for this
            // row.
            if (PlAutoSuggest == null) 
                return;
            string cat = null;
            // A blank initial category, or one equal to MILCategoryDesc, searches with a null
            // category.
            if (!string.IsNullOrWhiteSpace(item.InitialCategory) && !item.InitialCategory.Equals(MiscStrings.MILCategoryDesc))
                cat = item.InitialCategory;
            var key = new CatSelCacheKey(cat, item.Description);
            BatchObservableCollection<CatSelSuggestionResult> sugResult;
            // A cache hit calls CallBack synchronously on the current thread, rebuilding the
            // suggestions so each carries this row's user-selected suggestion.
            if (_cache.TryGetValue(key, out sugResult))
            {
                var sugs = new BatchObservableCollection<CatSelSuggestion>(sugResult.Select(cacheResult => new CatSelSuggestion(cacheResult, item.UserSelectedSuggestion)));
                SysAction.RunAction(CallBack, item, sugs);
            }
            else
            {
                // Without a specific category the search is limited to
                // CONTENTS_CLEANING_CATEGORIES; with one, an empty category list is passed.
                var hasSpecificCategory = !string.IsNullOrWhiteSpace(key.category) && !key.category.Equals(MiscStrings.MILCategoryCode);
                var searchCategories = hasSpecificCategory ? new List<string>() : CatSelHashSet.CONTENTS_CLEANING_CATEGORIES;
                // When the search completes, the callback runs ProcessSuggestionNew for this row.
                PlAutoSuggest.PerformAutoSuggestAsync(key.category, key.description, 46, searchCategories, (results, resultCat, desc) => ProcessSuggestionNew(results, resultCat, desc, item));
            }
        }

        private void ProcessSuggestionNew(IEnumerable<PaletteSearchResult> results, string cat, string description, CatSelItemRow item) {
            // Results that arrive after Stop are ignored, so neither the row nor the cache is
            // updated.
            if (Stopped)
                return;
            var sugResults = ResultsToSuggestionsNew(results, _edPl);
            var sugs = new BatchObservableCollection<CatSelSuggestion>(sugResults.Select(cacheResult => new CatSelSuggestion(cacheResult, item.UserSelectedSuggestion)));
            SysAction.RunAction(CallBack, item, sugs);
            // Empty result sets are not cached, so the same key is searched again next time. The
            // cache key uses the category and description that come back with the results.
            if(sugResults.Count > 0)
                _cache.Overwrite(new CatSelCacheKey(cat, description), sugResults);
        }



        /// <summary>
        /// Builds suggestions from the results, calls Degrade with edpl on the selector set, and
        /// reads only the first 10 positions of the list. A null entry there is skipped without
        /// taking another in its place, so 12 entries with one null among the first 10 give 9
        /// suggestions.
        /// </summary>
        [NotNull]
        private static BatchObservableCollection<CatSelSuggestionResult> ResultsToSuggestionsNew(
            [NotNull] IEnumerable<PaletteSearchResult> results, [NotNull] EDPL edpl)
        {
            var suggestions = new BatchObservableCollection<CatSelSuggestionResult>();
            var edplSelectorInfoHashSet = new CatSelHashSet();

            var filteredResults = results.Where(r => !r.PaletteItem.Category.Equals("JWL") || !r.PaletteItem.Selector.StartsWith("IQ"));

            foreach (var result in filteredResults)
            {
                edplSelectorInfoHashSet.Add(new EdplSelectorInfo(result.PaletteItem.Category, result.PaletteItem.Selector, result.PaletteItem.Desc, 0));
            }

            //CatSelSuggestionResult didn't support IQ results originally, filtered them out 
            //, and limited the result set to 10 results.  Continue to do so now.
            
            edplSelectorInfoHashSet.Degrade(edpl);
            var edplSelectorInfos = edplSelectorInfoHashSet.ToList();

            for (int i = 0; i < 10 && i < edplSelectorInfos.Count; i++)
            {
                var selInfo = edplSelectorInfos[i];
                if(selInfo != null)
                    suggestions.Add(new CatSelSuggestionResult(selInfo));
            }
            return suggestions;
        }

        public void ClearCache()
        {
            _cache.Clear();
        }
    }

    public class CatSelSuggestionResult {
        [NotNull]
        public readonly EdplSelectorInfo selector;

        public CatSelSuggestionResult(EdplSelectorInfo selector) {
            this.selector = selector;
        }
    }

    /// <summary>
    /// Cache key with value equality: two keys match when category and description are both equal
    /// by ordinal string comparison, and null matches only null.
    /// </summary>
    internal class CatSelCacheKey : IEquatable<CatSelCacheKey> {
        public readonly string category;
        public readonly string description;

        public CatSelCacheKey(string cat, string desc) {
            category = cat;
            description = desc;
        }

        public bool Equals(CatSelCacheKey that) {
            if (that == null) return false;
            var catBool = (category == null && that.category == null) || (category != null && category.Equals(that.category));
            var descBool = (description == null && that.description == null) || (description != null && description.Equals(that.description));
            return catBool && descBool;
        }

        public override bool Equals(object that) {
            return that is CatSelCacheKey && Equals(that as CatSelCacheKey);
        }

        /// <summary>
        /// XOR of the two hashes, with 0 for null. Swapped category and description give the same
        /// hash but still compare unequal.
        /// </summary>
        public override int GetHashCode() {
            var hash1 = category != null ? category.GetHashCode() : 0;
            var hash2 = description != null ? description.GetHashCode() : 0;
            return hash1 ^ hash2;
        }
    }

    internal static class CatSelSearchProcessorDictionary {

        private static readonly object Lock = new object();

        /// <summary>
        /// Replaces or adds an entry under one static lock shared by every dictionary; a null
        /// dictionary or a null reference-type key is ignored. The lock orders only the callers
        /// that go through this method.
        /// </summary>
        internal static void Overwrite<TKey, TValue>(this Dictionary<TKey, TValue> dictionary, TKey key, TValue value) {
            if(dictionary == null || (!typeof (TKey).IsValueType && key == null)) return;

            lock(Lock)  {
                if (dictionary.ContainsKey(key))
                    dictionary.Remove(key);
                dictionary.Add(key, value);
            }
        }
    }
}
