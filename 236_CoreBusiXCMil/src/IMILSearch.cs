using System;
using System.Collections.Generic;
using System.Globalization;
using Core.Data;
using Core.Data.Search;
using Jalterel.Core.Project;
using Core.Sys.NoRes;

namespace Core.Busi.XCMil
{
    /// <summary>
    /// Catalogue item lookup and search, including finding replacements for retired items.
    /// GetItemByStoreID returns null when no item matches. DoMILSearch returns at most
    /// countSearchResults items, 100 by default, and searches only active items unless told
    /// otherwise. The async members deliver their result through the callback instead of a return
    /// value. When no preferredCulture is given for the hierarchy file, the implementation chooses
    /// the culture.
    /// </summary>
    public interface IMILSearch
    {
        /// <summary>
        /// Gets the item by the item/store ID
        /// </summary>
        /// <param name="itemID">ID of the item you wish to return</param>
        /// <param name="storeID">The store in which you are looking for in </param>
        /// <param name="departments">In which section of the item hierarchy are you searching</param>
        /// <param name="activeOnly">Filter option to only return Active Items. Defaults to True.</param>
        /// <returns>Search result item if it existed; otherwise, returns null.</returns>
        ISearchResultItem GetItemByStoreID(decimal itemID, decimal storeID, [NotNull] string departments, bool activeOnly = true);

        /// <summary>
        /// Does a MIL search based on the input you provided. Please view the SearchOptions definition for detailed description
        /// </summary>
        /// <param name="searchOptions">Search Options to be used on the search</param>
        /// <param name="countSearchResults">Number of search results to return for the seach. The default is 100.</param>
        /// <param name="status">Status argument to send to the MIL search</param>
        /// <returns>Returns a list of search result items.</returns>
        List<ISearchResultItem> DoMILSearch([NotNull] SearchOptions searchOptions, int countSearchResults = 100, MILStatusEnum status = MILStatusEnum.Active);

        /// <summary>
        /// Does an async MIL search based on the input you provided to search for a retired item. This will search for the next like higher scoring item 
        /// for the given retired item.
        /// </summary>
        /// <param name="retiredItemId">Retired Item ID that you are looking for a higher scored item</param>
        /// <param name="options">Search Options to be used on the search</param>
        /// <param name="callback">Callback containing the result of the search.</param>
        void DoSearchForHigherScoreRetiredItemAsync(decimal retiredItemId, SearchOptions options, Action<MILSearchResult> callback);

        /// <summary>
        /// Gets the culture specific file ItemHierarchyDataFile asynchronously
        /// </summary>
        /// <param name="callback">Callback which returns the path and name of the file on the user's machine.</param>
        /// <param name="preferredCulture">Culture by which to refine the search for this file.</param>
        void GetItemHierarchyDataFileAsync(Action<string> callback, CultureInfo preferredCulture = null);
    }
}
