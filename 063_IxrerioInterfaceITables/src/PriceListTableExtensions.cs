// Written from callers: PriceListKeyObject and Shared's price-list model, download manager and operations call
// Xm8Tables.PriceList as an IPriceList2 (the best-match lookups and Count, Get, Delete and AddAsync on a
// PriceListFilter, PriceListKey or PriceListData). The table Xm8Tables hands out is an IPriceList (Ixrerio.Db.Tables'
// PriceList, one row per price list name); these answer those calls from its selection items (exact name or all,
// profiles, restriction, and the filter's culture when it names one) and its documents. As the table's own
// callback forms, the Async forms run the lookup and then the callback.
using System;
using System.Collections.Generic;
using System.Linq;
using Core.Sys;
using Ixrerio.Data;
using Ixrerio.Data.PLDoc;

namespace Ixrerio.Interface.ITables
{
    public static class PriceListTableExtensions
    {
        static List<PriceList2SelectionItem> GetMatches(IPriceList table, PriceListFilter filter)
        {
            var items = table.GetSelectionItems(filter.Profiles, filter.Name, true, filter.Type) ?? new List<PriceListSelectionItem>();
            return items.Where(item => filter.Culture == null || item.Culture == filter.Culture)
                .Select(item => new PriceList2SelectionItem(new PriceListKey(table.Instance, item.Name, item.Culture), item.ProfileCode,
                    item.Description, item.FendanexPricing, null, item.Created, item.Modified, item.CurrencyID, null, null, null, item.Flags))
                .ToList();
        }

        /// <summary>Of the matching price lists, the one whose culture best fits the filter's preferred culture.</summary>
        public static bool GetBestMatchItem(this IPriceList table, PriceListFilter filter, out PriceList2SelectionItem item)
        {
            return PriceListDataExtensions.GetBestMatchItem(GetMatches(table, filter), filter.PreferredCulture, out item);
        }

        public static bool BestMatchExists(this IPriceList table, PriceListFilter filter, out PriceListKey key)
        {
            PriceList2SelectionItem item;
            bool result = table.GetBestMatchItem(filter, out item);
            key = item;
            return result;
        }

        /// <summary>The best match with its stored document.</summary>
        public static bool GetBestMatch(this IPriceList table, PriceListFilter filter, out PriceListData data)
        {
            PriceList2SelectionItem item;
            data = table.GetBestMatchItem(filter, out item) ? GetData(table, item) : null;
            return data != null;
        }

        public static void GetBestMatchItemAsync(this IPriceList table, PriceListFilter filter, Action<bool, PriceList2SelectionItem> onComplete)
        {
            PriceList2SelectionItem item;
            bool result = table.GetBestMatchItem(filter, out item);
            SysAction.RunAction(onComplete, result, item);
        }

        public static void BestMatchExistsAsync(this IPriceList table, PriceListFilter filter, Action<bool, PriceListKey> onComplete)
        {
            PriceListKey key;
            bool result = table.BestMatchExists(filter, out key);
            SysAction.RunAction(onComplete, result, key);
        }

        public static void GetBestMatchAsync(this IPriceList table, PriceListFilter filter, Action<bool, PriceListData> onComplete)
        {
            PriceListData data;
            bool result = table.GetBestMatch(filter, out data);
            SysAction.RunAction(onComplete, result, data);
        }

        /// <summary>The price list stored under the key's name, with its document.</summary>
        public static bool Get(this IPriceList table, PriceListKey key, out PriceListData data)
        {
            data = GetData(table, key);
            return data != null;
        }

        static PriceListData GetData(IPriceList table, PriceListKey key)
        {
            PLDoc doc;
            string reason;
            return table.SelectDoc(key.Name, out doc, out reason) ? doc.ToData(key.Instance) : null;
        }

        public static int Count(this IPriceList table, PriceListFilter filter, int? atMost)
        {
            int count = GetMatches(table, filter).Count;
            return atMost.HasValue ? Math.Min(count, atMost.Value) : count;
        }

        public static void CountAsync(this IPriceList table, PriceListFilter filter, int? atMost, Action<int> onComplete)
        {
            SysAction.RunAction(onComplete, table.Count(filter, atMost));
        }

        /// <summary>Deletes the matching price lists; false when there is none or a delete fails.</summary>
        public static bool Delete(this IPriceList table, PriceListFilter filter)
        {
            var matches = GetMatches(table, filter);
            bool result = matches.Count > 0;
            foreach (var item in matches)
                result &= table.Delete(item.Name);
            return result;
        }

        /// <summary>Adds the price list held in the data's document; false when it cannot be read or is not added.</summary>
        public static void AddAsync(this IPriceList table, PriceListData data, Action<bool> onComplete)
        {
            PLDoc doc = data.ToDoc();
            if (doc == null) { SysAction.RunAction(onComplete, false); return; }
            table.AddAsync(doc, status => SysAction.RunAction(onComplete, status == DBOperationStatus.Success));
        }
    }
}
