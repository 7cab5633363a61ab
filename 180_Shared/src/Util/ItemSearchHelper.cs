using System;
using System.Collections.Generic;
using Core.Data.Search;
using Jalterel.Core.Pricelist;
using Jalterel.Core.Project;
using Jalterel.Core.Project.ProjDoc;
using Ixrerio.Busi.EDPL;
using Ixrerio.Busi.Transfer;
using Ixrerio.Interface.ITables;
using Ixrerio.Data.ProjDoc;
using Xm8Operations;

namespace Shared.Util
{
    public static class ItemSearchHelper
    {
        public static TransferItemDoc CreateUsrMiscTransferItemDoc(string desc, IXm8ItemEntryOperations xm8ItemOps)
        {
            // The user misc item (USR/MISC, as Ixrerio.Busi's pack-out import makes it) with the description given.
            string errorMsg;
            var item = xm8ItemOps.GetTransferItemFromCatSel("USR", "MISC", string.Empty, out errorMsg);
            if (item != null)
                item.Desc = desc;
            return item;
        }

        // Called by nothing (private); written against the mobile coverage list (GetList, CovBaseType UserMisc/PriceList).
#if false
        static int GetUserMiscCoverageTypeForCurrentSearchScope(EDPL edpl, bool searchPriceList)
        {
            var coverageDocs = edpl.ED.EstimateDoc.Adm.CoverageLossInfo.Coverages.GetList();
            foreach (var coverageDoc in coverageDocs)
            {
                var covType = coverageDoc.Type;
                if (!searchPriceList && covType == CovBaseType.UserMisc)
                {
                    return coverageDoc.ID;
                }
                else if (searchPriceList && covType == CovBaseType.PriceList)
                {
                    return coverageDoc.ID;
                }
            }

            return 0;
        }
#endif

		public static ISearchResultItems PullSearchResultItemsFromSearchResultSet(SearchResultsSet xcResultsSet)
		{
			ISearchResultItems searchItems = null;
			for (int recordsIndx = 0; recordsIndx < xcResultsSet.Count; recordsIndx++)
			{
				// There should only ever be one record returned. If there are ever more, simply choose the last one 
				searchItems = xcResultsSet.GetGroup(recordsIndx).MILResultsSet;
			}

			return searchItems;
		}

        public static IEnumerable<TransferItemDoc> CreateTransferItemDocsFromSearchResultItems(IList<ISearchResultItem> searchResults, IXm8ItemEntryOperations xm8ItemOps)
        {
            return xm8ItemOps.GetTransferItemsFromContentsSearch(searchResults);
        }

        // No part calls the three below; written against the other (mobile) macro table (GetDataItems(filter),
        // Get(selection item, out data), MacroRecord), which 115's Macro table does not offer.
#if false
        public static IEnumerable<MacroSelectionItem> GetMacroSelectionItems(EDPL edpl, LabelFilters labelFilter)
        {
            var xm8State = edpl.ED.Xm8State;
            var lvl = xm8State.Instance;
            var xid = xm8State.UserRecord.Xid;
            var macroSelectionItems = new List<MacroSelectionItem>();
            var filter = new MacroFilter(lvl, xid, true);
            var macroDocs = xm8State.Xm8Tables.Macro.GetDataItems(filter);
            if (macroDocs != null)
            {
                foreach (var doc in macroDocs)
                {
                    string errMsg;
                    var record = new MacroRecord();
                    if (record.FromData(doc, out errMsg) && record.IsInFilter(labelFilter))
                    {
                        // record is in filter and does not have error.
                        macroSelectionItems.Add(doc);
                    }
                }
            }

            return macroSelectionItems;
        }

        public static IEnumerable<MacroDoc> GetDocsFromSelectionItems(EDPL edpl, IEnumerable<MacroSelectionItem> macroItems)
        {
            foreach (var macroItem in macroItems)
            {
                yield return GetDocFromSelectionItem(edpl, macroItem);
            }
        }

        public static MacroDoc GetDocFromSelectionItem(EDPL edpl, MacroSelectionItem macroItem)
        {
            MacroDocData macroData;
            if (!edpl.ED.Xm8Tables.Macro.Get(macroItem, out macroData))
            {
                return null;
            }

            string errMsg;
            var record = new MacroRecord();
            if (!record.FromData(macroData, out errMsg))
            {
                return null;
            }

            return record.Doc;
        }
#endif
    }
}
