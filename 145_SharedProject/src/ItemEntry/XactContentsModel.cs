/*
 * Runs a contents search and delivers its priced or ContentsMIL results as transfer item
 * documents. The constructor stores the operations and initializes shared search services from the
 * estimate state. SearchXactContents stores the callback and starts the search, and each added
 * sub-group of the two contents types gets a completion handler. Price-matching results take
 * precedence; ContentsMIL results are used only when the set has no price-matching sub-group.
 * Chosen results replace TransferItemDocs, each item's sketch calculation is updated, and the
 * callback then receives the list. The search-type selection methods pass through to the item
 * entry operations.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using ixrerio = Ixrerio;
using busiTfr = Ixrerio.Busi.Transfer;
using data = Core.Data;
using search = Core.Data.Search;
using busi = Core.Busi;
using static Core.Data.SearchType;
using ops = Xm8Operations;
using Shared.Util;

namespace Shared.Project.ItemEntry
{
    public class XactContentsModel: IItemsListModel
    {
        /// <summary>
        /// Only the callback from the latest SearchXactContents call is kept, so an earlier search
        /// that completes later reports to the newer callback.
        /// </summary>
        private Action<List<busiTfr.TransferItemDoc>> _xcSearchCompleted;
        /// <summary>
        /// Read when deciding whether ContentsMIL results may be used.
        /// </summary>
        private search.SearchResultsSet _xcResultsSet;
        private ops.IXm8ItemEntryOperations _xm8ItemEntryOps;
        private ops.IXm8EstimateOperations _xm8EstOps;

        /// <summary>
        /// The same list instance is cleared, refilled and passed to the callback on each completed
        /// search, so callers holding it see later changes.
        /// </summary>
        public List<busiTfr.TransferItemDoc> TransferItemDocs { get; } = new List<busiTfr.TransferItemDoc>();
            
        public XactContentsModel(ops.IXm8ItemEntryOperations xm8ItemEntryOps, ops.IXm8EstimateOperations estimateOps)
        {
            this._xm8ItemEntryOps = xm8ItemEntryOps;
            this._xm8EstOps = estimateOps;
            SetupXactContents();
        }

        public void SearchXactContents(string query, Action<List<busiTfr.TransferItemDoc>> completed)
        {
            _xcSearchCompleted = completed;
            _xcResultsSet = _xm8ItemEntryOps.RequestXactContentsSearch(query, GroupAddedHandler);
        }
        
        public List<data.SearchType> GetCurrentlySelectedContentsSearchTypes()
        {
            return _xm8ItemEntryOps.GetCurrentlySelectedContentsSearchTypes();
        }

        public void SetCurrentlySelectedContentsSearchTypes(IList<data.SearchType> selectedSearches)
        {
            _xm8ItemEntryOps.SetCurrentlySelectedContentsSearchTypes(selectedSearches);
        } 

        public bool IsContentsSearchTypeSelected(data.SearchType searchType)
        {
            return _xm8ItemEntryOps.GetCurrentlySelectedContentsSearchTypes().Contains(searchType);
        }

        public void SetContentsSearchTypeSelected(data.SearchType searchType, bool selected)
        {
            // The list returned by the operations is edited and written back only when it changed;
            // adding a type already selected, or removing one that is absent, does nothing.
            var selectedUpdated = _xm8ItemEntryOps.GetCurrentlySelectedContentsSearchTypes();
            var changes = false;
            if (selected && !selectedUpdated.Contains(searchType))
            {
                selectedUpdated.Add(searchType);
                changes = true;
            }
            else if (!selected && selectedUpdated.Contains(searchType))
            {
                selectedUpdated.Remove(searchType);
                changes = true;
            }

            if (changes)
            {
                _xm8ItemEntryOps.SetCurrentlySelectedContentsSearchTypes(selectedUpdated);
            }
        }

        public List<data.SearchType> GetAvailableContentsSearchTypes()
        {
            return _xm8ItemEntryOps.GetAvailableContentsSearchTypes();
        }

        private void SetupXactContents()
        {
            // These calls act on static, shared objects rather than on this instance.
            busi.InternetConnection.Current.HasPreferredConnection = true;
            ixrerio.Busi.Search.SearchProcessor.Init(this._xm8EstOps.Xm8State);
            busi.XCMil.GlobalXCMILSearch.Initialize(this._xm8EstOps.Xm8State);
        }

        #region Xact Search methods

        private void GroupAddedHandler(search.SearchResultsSet set, search.SearchResultsSetSubGroup group)
        {
            var groupType = group.SearchType;
            
            // Sub-groups of other types are never subscribed, so they never reach the callback.
            if (groupType == ContentsWithPriceMatching || groupType == ContentsMIL)
            {
                group.SearchCompleted += SubGroupSearchCompleted;
            }
        }

        private void SubGroupSearchCompleted(search.SearchResultsSetSubGroup group,
            string searchName,
            int resultCount,
            string xOfYResults)
        {
            // Unsubscribing first makes each sub-group report only once.
            group.SearchCompleted -= SubGroupSearchCompleted;
            
            // E.g. when both ContentsWithPriceMatching and ContentsMIL sub-groups exist, only the
            // price-matching completion delivers results; when only ContentsMIL exists, its
            // completion does.
            if (ShouldSubGroupItemsBeAdded(group))
            {
                var listItems = GetResultsFromSubGroup(group);
                if (listItems != null)
                {
                    // The list is cleared before refilling, so it holds only this sub-group's
                    // items when the callback runs.
                    TransferItemDocs.Clear();
                    TransferItemDocs.AddRange(ItemSearchHelper.CreateTransferItemDocsFromSearchResultItems(listItems, _xm8ItemEntryOps));                    
                    foreach (var item in TransferItemDocs)
                    {
                        _xm8ItemEntryOps.UpdateEvaluatedSketchCalc(item);
                    }
                }
                _xcSearchCompleted?.Invoke(TransferItemDocs);
            }            
        }
        
        private List<Jalterel.Core.Project.ISearchResultItem> GetResultsFromSubGroup(search.SearchResultsSetSubGroup subGroup)
        {            
            if (subGroup.SearchType == ContentsWithPriceMatching)
            {
                return subGroup.XactContentsCombinedResults;
            }
            // A ContentsMIL sub-group without a results set yields an empty list, which still
            // clears TransferItemDocs.
            if (subGroup.SearchType == ContentsMIL && subGroup.MILResultsSet != null)
            {
                return subGroup.MILResultsSet.Items.ToList();
            }

            return new List<Jalterel.Core.Project.ISearchResultItem>();
        }
        
        private bool ShouldSubGroupItemsBeAdded(search.SearchResultsSetSubGroup group)
        {
            return group.SearchType == ContentsWithPriceMatching || 
                   (group.SearchType == ContentsMIL && !_xcResultsSet.ContainsSubGroup(ContentsWithPriceMatching));
        }

        #endregion
    }

    public class XactContentsTransferItemDocEqualityComparer : IEqualityComparer<busiTfr.TransferItemDoc>
    {
        public bool Equals(busiTfr.TransferItemDoc doc1, busiTfr.TransferItemDoc doc2)
        {
            // Null never equals anything, not even another null; otherwise equality is a
            // case-sensitive WebURL match.
            if (doc1 == null || doc2 == null)
                return false;
            return doc1.WebURL.Equals(doc2.WebURL);
        }

        public int GetHashCode(busiTfr.TransferItemDoc obj)
        {
            // The hash uses WebURL as well, which keeps it consistent with Equals.
            return obj.WebURL.GetHashCode();
        }
    }
}
