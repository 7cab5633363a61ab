/*
 * Declares a price list table built from the instance table members and from generic basic and
 * paged query contracts, typed by PriceListFilter, PriceListKey, PriceList2SelectionItem and
 * PriceListData. It adds best-match lookups driven by a PriceListFilter, each returning a bool
 * with its result in an out parameter. Their async forms pass that bool and result to an
 * onComplete callback.
 */
using System;
using System.Collections.Generic;
using Core.Interface.IDatabase;
using Core.Sys;
using Jalterel.Core.Collections;
using Ixrerio.Interface.ITables;

namespace Ixrerio.Interface.ITables
{
    public interface IPriceList2 :
        IInstanceTable,
        IBasicTableAsync<PriceListFilter, PriceListKey, PriceList2SelectionItem, PriceListData>,
        IPagedQueryTableAsync<PriceListFilter, PriceList2SelectionItem, PriceListPagedQueryParams>
    {
        #region Methods

        #region BestMatch Functions

        bool BestMatchExists(PriceListFilter filter, out PriceListKey key);
        bool GetBestMatchItem(PriceListFilter filter, out PriceList2SelectionItem item);
        bool GetBestMatch(PriceListFilter filter, out PriceListData data);
        bool GetListOfBestMatches(PriceListFilter filter, out List<PriceListData> list);

        void BestMatchExistsAsync(PriceListFilter filter, Action<bool, PriceListKey> onComplete);
        void GetBestMatchItemAsync(PriceListFilter filter, Action<bool, PriceList2SelectionItem> onComplete);
        void GetBestMatchAsync(PriceListFilter filter, Action<bool, PriceListData> onComplete);
        void GetListOfBestMatchesAsync(PriceListFilter filter, Action<bool, List<PriceListData>> onComplete);

        #endregion

        bool GetSelectionItem(PriceListKey key, out PriceList2SelectionItem item);
        /// <summary>
        /// Unlike the other reads here, this returns PriceListData directly with no bool. Its async
        /// form's callback receives only that data.
        /// </summary>
        PriceListData GetMostRecentlyModifiedPL(PriceListFilter filter);

        /// <summary>
        /// The filename comes back through the out parameter, with the bool as the call's result.
        /// </summary>
        bool GetBlobFilename(PriceListKey key, out string filename);

        void GetSelectionItemAsync(PriceListKey key, Action<bool, PriceList2SelectionItem> onComplete);
        void GetMostRecentlyModifiedPLAsync(PriceListFilter filter, Action<PriceListData> onComplete);

        #endregion
    }
}
