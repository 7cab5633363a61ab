/*
 * Holds the state of a category selection review grid: review items keyed by integer id, the rows
 * built from them, and one filter model per column. LoadRows builds the rows, and their column
 * texts supply the value lists that filter models are created from, so a filter requested before
 * the rows load starts with an empty list. SaveToEstimate saves one edited item once
 * EnsureDeprListAsync has called back, and BatchSaveMIRs saves many rows at once; both send a
 * refresh message to the estimate's messenger after saving. FinalCleanUp drops every reference, so
 * no other member may be used after it.
 */
#region

using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Threading;
using System.Windows.Media;
using Core.Sys;
using Ixrerio.Busi.EDPL;
using Ixrerio.Busi.EstimateData;
using Ixrerio.Data.ProjPLShared;
using Ixrerio.MP.EWD.Model.XactContents.Messages;
using Ixrerio.MP.EWD.Presenter.XactContents.CatSelReview;

#endregion

namespace Ixrerio.MP.EWD.Model.XactContents.CatSelReview {
    public class CatSelReviewModel : IInspectionModel {
        #region State
        [NotNull]
        internal EDPL EdPl { get; private set; }
        [CanBeNull]
        internal Dictionary<int, ManagementInformationReviewItem> ManagementInformationReviewItems;

        /// <summary>
        /// Items queued for a later batch save, created on first use.
        /// </summary>
        [CanBeNull]
        internal Dictionary<int, ManagementInformationReviewItem> BatchSaveManagementInformationReviewItems; //batch approval
        public const double UNINITIALIZED_SELECTORINFO_UNIT_COST_VALUE = 0;

        private Dictionary<CatSelColumnName, FilteringModel> _filterModels;
        private List<CatSelItemRow> _rowsForGrid;
        #endregion

        #region Constructor

        public CatSelReviewModel([NotNull] EDPL edpl) {
            EdPl = edpl;
            _filterModels = new Dictionary<CatSelColumnName, FilteringModel>();
        }

        #endregion

        #region Model Methods

        /// <summary>
        /// Blocks the calling thread until EnsureDeprListAsync runs its callback, so the save has
        /// finished when this returns. If the wait handle has been disposed, the wait ends without
        /// an error.
        /// </summary>
        internal void SaveToEstimate(int key, bool suppressModifyLineItem)
        {
            var deprListLoaded = new ManualResetEvent(false);
            EdPl.ED.EnsureDeprListAsync(() => { 
                SavetoEstimate2(key,suppressModifyLineItem); 
                deprListLoaded.Set();
            });
            try
            {
                deprListLoaded.WaitOne();
            }
            catch (ObjectDisposedException)
            {
                
            }
        }
        /// <summary>
        /// When review items are loaded, the keyed item is saved at once unless
        /// suppressModifyLineItem is set, in which case nothing happens.
        /// </summary>
        private void SavetoEstimate2(int key, bool suppressModifyLineItem)
        {
            if (ManagementInformationReviewItems != null)
            {
                if (!suppressModifyLineItem)
                {

                    // Wraps only the edited item in a one-entry dictionary, so
                    // SaveManagementInformationReview writes just that item.
                    var singleItem = new Dictionary<int, ManagementInformationReviewItem>(1);
                    CatSelSearchProcessorDictionary.Overwrite(singleItem, key, ManagementInformationReviewItems[key]);
                    EdPl.SaveManagementInformationReview(singleItem, EdPl.PL);
                    SendXCRefreshMessage();
                }
            }
            else
            {
                if (BatchSaveManagementInformationReviewItems == null)
                    BatchSaveManagementInformationReviewItems = new Dictionary<int, ManagementInformationReviewItem>();
                ManagementInformationReviewItem item;
                // An entry already queued under this key is kept; otherwise a found, non-null item
                // is added.
                if (!BatchSaveManagementInformationReviewItems.TryGetValue(key, out item) && ManagementInformationReviewItems.TryGetValue(key, out item))
                    if (item != null)
                        BatchSaveManagementInformationReviewItems.Add(key, item);
            }
        }


        /// <summary>
        /// Creates a column's filter model the first time it is asked for, from the column's sorted
        /// unique values at that moment, and returns the stored one after that, so values from rows
        /// loaded later are not added. Data types other than Int and String create nothing; the out
        /// value is then any model already stored, or null.
        /// </summary>
        internal void GetFilterModelForCol(CatSelColumnName colName, CatSelColumnDataType columnDataType, out FilteringModel filteringModelForCol)
        {
            switch (columnDataType)
            {
                case CatSelColumnDataType.Int:
                    if (!_filterModels.ContainsKey(colName))
                        _filterModels.Add(colName, new IntFilteringModel(GetUniqueEntriesSorted(colName)));
                    break;
                case CatSelColumnDataType.String:

                    if (!_filterModels.ContainsKey(colName))
                        _filterModels.Add(colName, new StringFilteringModel(GetUniqueEntriesSorted(colName)));
                    break;

            }
            _filterModels.TryGetValue(colName, out filteringModelForCol);

        }


   
        /// <summary>
        /// A row is hidden as soon as any column's filter rejects its text, so filters on different
        /// columns combine as AND. With no filter models, nothing is hidden.
        /// </summary>
        internal bool IsRowFilteredOut(CatSelItemRow row)
        {
            foreach (var filteringModel in _filterModels)
            {
                if (filteringModel.Value.IsFilteredOut(row.GetInfoFromColumnAsString(filteringModel.Key)))
                {
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// Collects each distinct non-empty text in the column and sorts the list with the default
        /// string comparison. For example, rows holding B, empty, A, B give A, B. Before any rows
        /// load, the list is empty.
        /// </summary>
        private IEnumerable<string> GetUniqueEntriesSorted(CatSelColumnName colName)
        {
            var uniqueEntries = new List<string>();
            if (_rowsForGrid != null)
            {
                foreach (var row in _rowsForGrid)
                {

                    var str = row.GetInfoFromColumnAsString(colName);
                    if (string.IsNullOrEmpty(str)) continue;
                    if (!uniqueEntries.Contains(str))
                        uniqueEntries.Add(str);

                }
                uniqueEntries.Sort();
            }
            return uniqueEntries;
        }



        /// <summary>
        /// Builds one row per review item, in dictionary order, and keeps the list for the filter
        /// value lists; an item with a null value becomes a null entry. Each row gets
        /// SaveToEstimate as its save callback and the category text that assignCat returns.
        /// </summary>
        internal List<CatSelItemRow> LoadRows([NotNull] ObservableCollection<CategoryInfo> categoryCollection, [NotNull]Action<CatSelItemRow> itemApprovabilityChanged, [NotNull]Action<Action> dispatch, Func<string, string> assignCat, SolidColorBrush grayBrush, SolidColorBrush blackBrush)
        {
            _rowsForGrid = ManagementInformationReviewItems.Select(
                            item => item.Value == null ? null : new CatSelItemRow(item.Key, item.Value, categoryCollection, EdPl, SaveToEstimate, grayBrush, blackBrush, assignCat(item.Value.TrItem.Cat), itemApprovabilityChanged, dispatch)).ToList();
            return _rowsForGrid;
        }
        public bool BatchSaveMIRs([NotNull] IEnumerable<CatSelItemRow> itemsToApproveList)
        {
            if (ManagementInformationReviewItems != null)
            {
                var exchange = EdPl.ED.UIExchange;
                // Clears UIExchange for the save and then restores the old value, unless the save
                // set a new one, which is kept.
                EdPl.ED.UIExchange = null;
                // A null row is passed on as a null item.
                var successes = EdPl.SaveManagementInformationReview(itemsToApproveList.Select(it => it == null ? null : it.CatSelItem), EdPl.PL);
                EdPl.ED.UIExchange = EdPl.ED.UIExchange ?? exchange;
                SendXCRefreshMessage();
                return successes;
            }
            // Without loaded review items, nothing is saved and false is returned.
            return false;
        }

        private void SendXCRefreshMessage() {
            EstimateMessenger.GetMessenger(EdPl.ED).Send(new XCRefreshMessage(true, null));
        }

        public void FinalCleanUp() {
            EdPl = null;
            _filterModels = null;
            _rowsForGrid = null;
            ManagementInformationReviewItems = null;
            BatchSaveManagementInformationReviewItems = null;
        }
        #endregion

        #region Model Computed Properties

        public bool IsBusy { get; set; }
        #endregion
    }
}
