namespace Ixrerio.Busi.Search.PL
{
    using System;
    using System.Collections.Generic;
    using System.Threading;
    using Core.Data;
    using Core.Data.Search;
    using Core.Sys;
    using Interfaces;
    using Ixrerio.Busi.EDPL;
    using Ixrerio.Interface.ITables;
    using Ixrerio.Busi.PL;

    public class PlSearchUtils
    {
        private static readonly object _plHashLock = new object();
        private static int _plHash;
        private static string _sharedNum;
        /// <summary>
        /// Only these attributes feed the CRC; a change to any other attribute leaves the shared
        /// num unchanged.
        /// </summary>
        private static List<XMLTag> _attrList = new List<XMLTag>
            {
                XMLTagStrings.GetTag("sel"), 
                XMLTagStrings.GetTag("cat"), 
                XMLTagStrings.GetTag("dsc"), 
                XMLTagStrings.GetTag("srchFct")
            };

        /// <summary>
        /// Gets the lucene index number for the shared search document.  
        /// </summary>
        /// <param name="priceList"></param>
        /// <param name="translator"></param>
        /// <returns></returns>
        public static string GetSharedNum(
            [NotNull] PriceList priceList,
            [NotNull] ITranslator translator)
        {
            // Online builds skip the cache and rebuild the num on every call.
            if (BuildType.Online == BuildOnlineEnum.OnlineServer)
            {
                // force build of shared search document
                return InternalGetSharedNum(priceList, translator);
            }

            // The cache holds one entry only, keyed by the price list's hash code; a different
            // price list, or a new instance of the same one, replaces it and rebuilds the num.
            int hash = priceList.GetHashCode();
            // The compare, the rebuild and the read happen under one lock so a caller never gets a
            // num paired with another thread's hash.
            lock (_plHashLock)
            {
                if (_plHash != hash)
                {
                    _plHash = hash;
                    _sharedNum = InternalGetSharedNum(priceList, translator);
                }

                return _sharedNum;
            }
        }

        /// <summary>
        /// Constructs the uniquue identifier for a SharedSearch document.  The identifier must change whn a document
        /// changes.  Since a document goes in and out of memory, GetHashCode will not work. The identifier will 
        /// be used to uniquely identify any indexes created for a document
        /// </summary>
        /// <param name="priceList">The price list whose document will be used for shared search</param>
        /// <param name="translator">A translator for the price list's factory.</param>
        /// <returns></returns>
        private static string InternalGetSharedNum(
            [NotNull] PriceList priceList,
            [NotNull] ITranslator translator)
        {
            // The name, a CRC over the searchable attributes in _attrList and the culture are
            // joined, so the num changes when any of those attributes change or the translator's
            // culture differs, even if the name stays the same.
            string num = string.Concat(
                priceList.PLDoc.PLInfo.Name,
                "_",
                priceList.PLDoc.GetAttributListCRC(_attrList),
                translator.Culture);
            return num;
        }

        /// <summary>
        /// Converts the return data from the palette search API to the type 
        /// required for the web.  
        /// </summary>
        /// <param name="list">The result from the palette search API</param>
        /// <returns>The collection of price lines matching the palette search criteria</returns>
        [NotNull]
        internal static List<PlSuggestResult> PaletteSearchResultToPlSuggestResult(
            [NotNull] IEnumerable<PaletteSearchResult> list,
            [NotNull] EDPL edpl)
        {
            var extendedList = new List<PlSuggestResult>();

            var priceList = edpl.PL;
            var translator = edpl.Translator;
            // Without both a price list and a translator nothing can be resolved, so an empty list
            // is returned instead of partial results.
            if (priceList == null || translator == null)
            {
                return extendedList;
            }

            foreach (var result in list)
            {
                var plSuggestResult = new PlSuggestResult(result);

                // fill in the extra price line info
                var item = result.PaletteItem;
                string category = item.Category;
                string selector = item.Selector;
                plSuggestResult.Code = translator.ItemCodeToDisplay(item.ID);

                Ixrerio.Data.PLDoc.ItemDoc priceLine;
                // A hit whose item is not in the price list is still returned, with its code but
                // with the default unit price and no description.
                if (priceList.GetItem(category, selector, out priceLine))
                {
                    string activity = edpl.GetDefaultActivity(priceLine);
                    // An item with no default activity gets a unit price of 0 rather than a priced
                    // lookup.
                    plSuggestResult.UnitPrice = string.IsNullOrEmpty(activity)
                        ? 0d
                        : (double)edpl.GetUnitPrice(priceLine, activity);
                    plSuggestResult.Description = translator.ItemDescToDisplay(
                        category,
                        selector,
                        priceLine.Description);
                }

                extendedList.Add(plSuggestResult);
            }
            return extendedList;
        }

        /// <summary>
        /// Converts the return data from the palette search API to the type 
        /// required for the web.  
        /// </summary>
        /// <param name="list">The result from the palette search API</param>
        /// <returns>The collection of price lines matching the palette search criteria</returns>
        [NotNull]
        public static List<PlAutoSuggestSelectorResult> PaletteSearchResultToPlAutoSuggestResults(
            [NotNull] IEnumerable<Core.Data.Search.PaletteSearchResult> list,
            [NotNull] EDPL edpl)
        {
            var extendedList = new List<PlAutoSuggestSelectorResult>();

            var priceList = edpl.PL;
            var translator = edpl.Translator;
            if (priceList == null || translator == null)
            {
                return extendedList;
            }

            foreach (var result in list)
            {
                var plAutoSuggestResult = new PlAutoSuggestSelectorResult();
                var item = result.PaletteItem;
                // fill in the extra price line info
                string category = item.Category;
                string selector = item.Selector;
                plAutoSuggestResult.DisplayCategory = translator.CatCodeToDisplay(category);
                plAutoSuggestResult.Category = category;
                plAutoSuggestResult.Selector = selector;
                plAutoSuggestResult.DisplaySelector = translator.SelCodeToDisplay(category, selector);
                Ixrerio.Data.PLDoc.ItemDoc priceLine;
                // As above, hits missing from the price list keep only category and selector
                // fields, and an empty activity gives a price of 0.
                if (priceList.GetItem(category, selector, out priceLine))
                {
                    string activity = edpl.GetDefaultActivity(priceLine);
                    plAutoSuggestResult.UnitPrice = string.IsNullOrEmpty(activity)
                        ? 0d
                        : (double)edpl.GetUnitPrice(priceLine, activity);
                    plAutoSuggestResult.SelectorDescription = edpl.Translator.ItemDescToDisplay(
                        category,
                        selector,
                        priceLine.Description);
                }

                extendedList.Add(plAutoSuggestResult);
            }
            return extendedList;
        }

        public static void GetSelectorCollectionAsync(
            [CanBeNull] string category, 
            [NotNull] EDPL edpl, 
            [CanBeNull]string searchID,
            [NotNull] PlAutoSuggestCompleted onComplete)
        {
            // Runs on a thread pool thread, so onComplete is called on that thread, not the
            // caller's.
            ThreadPool.QueueUserWorkItem(o => GetSelectorCollection(category, edpl, searchID, onComplete));
        }

        /// <summary>
        /// Gets the selector collection for a specified category
        /// </summary>
        /// <param name="category"></param>
        /// <param name="edpl"></param>
        /// <param name="searchID"></param>
        /// <param name="onComplete"></param>
        public static void GetSelectorCollection(
            [CanBeNull] string category,
            [NotNull]EDPL edpl,
            [CanBeNull]string searchID,
            [NotNull]PlAutoSuggestCompleted onComplete)
        {
            var results = new List<PlAutoSuggestSelectorResult>();

            // A null, empty or whitespace category still calls onComplete, with an empty list.
            if (!string.IsNullOrWhiteSpace(category))
            {
                var translator = edpl.Translator;

                // The incoming category is a display value; it is turned into a code before the
                // lookup, while the raw display value is what goes into each result and into the
                // JWL check.
                string catCode = translator.CatCodeFromDisplay(category);
                var selectorCollection = LinActions.GetSelectorCollection(edpl, catCode, LabelFilters.All, false);

                foreach (var selInfo in selectorCollection)
                {
                    string selCode = translator.SelCodeFromDisplay(catCode, selInfo.DisplaySelector);

                    //filter out IQ's
                    if (category != "JWL" || !selCode.StartsWith("IQ"))
                    {
                        results.Add(new PlAutoSuggestSelectorResult(category,
                                                                catCode,
                                                                selCode,
                                                                selInfo.DisplaySelector,
                                                                translator.ItemDescToDisplay(catCode, selCode, selInfo.Description),
                                                                selInfo.GetUnitPrice()));
                    }
                }
            }

            //call completion code with results and originating search ID
            onComplete(results, searchID);
        }
    }
}
