/*
 * Keeps the labor minimums grid in step with the estimate's embedded price-list minimums. Each
 * MinimumDoc is wrapped in a LaborMinimumsRow, and a blank row marked IsNewRow is kept for
 * entering a new minimum. UpdateLaborMinimums rebuilds the grid from the document. Deleting and
 * moving rows edit the grid first, then call RefreshEstDataMinimumsCollection to bring the
 * document collection in line with it. Column visibility reaches the view only through the Action
 * fields, and each one does nothing if the view leaves it unset.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows;
using System.Windows.Threading;
using Core.Data;
using Core.Interface.ITables;
using Core.Sys;
using Ixrerio.Busi;
using Ixrerio.Busi.EDPL;
using Ixrerio.Data;
using Ixrerio.Data.ProjDoc;
using Ixrerio.Data.ProjPLShared;
using Ixrerio.Data.Res;
using Ixrerio.MP.EWD.Model;
using Ixrerio.MP.EWD.Model.Jewelry;
using Ixrerio.MP.EWD.ViewModel;
using AvailableEnum = Core.Interface.ITables.AvailableEnum;

namespace Ixrerio.MP.EWD.Presenter
{
    public class LaborMinimumsPresenter : Presenter<LaborMinimumsModel>
    {
        /// <summary>
        /// Handed on to each items-in-minimum view model this presenter creates.
        /// </summary>
        private readonly Dispatcher _dispatcher;
        /// <summary>
        /// Created over the row collection by UpdateLaborMinimums, so UpdateLaborMinimums must run
        /// before RowsDeleted can use it.
        /// </summary>
        private ListUndoManager<LaborMinimumsRow> undoManager;
        public Action<string> SetOPLabel;
        public Action HideOPColumns;
        public Action LeavingLaborMinimums;
        public Action HideDepreciation;
        public Action HideCoverage;

        public LaborMinimumsPresenter(LaborMinimumsModel model, Dispatcher dispatcher) : base(model)
        {
            _dispatcher = dispatcher;
            // Goes through the property setter, so the empty collection is stored on the model and
            // a change is raised.
            LaborMinimums = new ObservableCollection<LaborMinimumsRow>();
        }

        public override void Initialized()
        {
        }

        /// <summary>
        /// Stored on the model rather than in this presenter, so replacing it swaps the model's
        /// collection as well.
        /// </summary>
        public ObservableCollection<LaborMinimumsRow> LaborMinimums
        {
            get => _model.LaborMinimums;
            set
            {
                _model.LaborMinimums = value;
                OnChange(nameof(LaborMinimums));
            }
        }

        public Dictionary<CategoryInfo, List<SelectorInfo>> CategorySelectors => _model.CategorySelectors;

        public bool IsReadOnly => _model.EstData.IsReadOnlyStatus();

        public bool UseFilter { [NotNull] get; [NotNull] set; }

        public EDPL EstDataPL => _model.EstDataPriceList;

        public void LeavingLaborMinimumsTab()
        {
            LeavingLaborMinimums?.Invoke();
        }

        /// <summary>
        /// Order matters: the columns and read-only state are refreshed and the model's minimums
        /// updated before the rows are rebuilt. The blank row is added last, and a fresh undo
        /// manager is bound to the rebuilt collection.
        /// </summary>
        public void UpdateLaborMinimums()
        {
            UpdateColumnVisibility();
            OnChange(() => IsReadOnly);
            _model.UpdatePLMinimums();
            LaborMinimums.Clear();
            if (_model.EstData.EmbeddedPL.Minimums.Count > 0)
            {
                foreach (MinimumDoc r in _model.EstData.EmbeddedPL.Minimums)
                {
                    var newRow = CreateLaborMinimumsRow(r);
                    // Each row is initialized only after CreateLaborMinimumsRow has copied its
                    // fields from the document.
                    newRow.InitializeRow();
                    LaborMinimums.Add(newRow);
                }
            }

            AddNewRow();
            undoManager = new ListUndoManager<LaborMinimumsRow>(_model.LaborMinimums);
        }

        /// <summary>
        /// Neither commission option available: the OP columns are hidden. Comm_Downline available:
        /// the columns are relabeled. Only Comm_AllCarrier available: neither action is taken.
        /// Depreciation and coverage columns are hidden on their own checks.
        /// </summary>
        public void UpdateColumnVisibility()
        {
            var xm8State = _model.EstData.Xm8State;
            var isCommissionAvailable = xm8State.IsAvailable(AvailableEnum.Comm_Downline);
            var isCommissionAllCarriersAvailable = xm8State.IsAvailable(AvailableEnum.Comm_AllCarrier);
            // Check for Depreciation availabilty
            var isDepreciationAvailable = xm8State.IsAvailable(AvailableEnum.DepSched_ANdAdj);
            // Check for Excess/Deductible availability
            var isCoverageAvailable = xm8State.IsAvailable(AvailableEnum.Prompt_CovBase_Xc_Dp);
            // Turn off op columns if not available
            if (!isCommissionAvailable && !isCommissionAllCarriersAvailable)
            {
                HideOPColumns?.Invoke();
            }
            else if (isCommissionAvailable)
            {
                SetOPLabel?.Invoke(RS.EWD2_M_M);
            }

            // Turn off depreciation column if not available
            if (!isDepreciationAvailable)
            {
                HideDepreciation?.Invoke();
            }

            // Turn off the excess/deductible column if not available
            if (!isCoverageAvailable)
            {
                HideCoverage?.Invoke();
            }
        }

        public LaborMinimumsRow CreateLaborMinimumsRow(MinimumDoc doc)
        {
            // IsUpdatingTransferDoc is held true while the row's properties are filled from the
            // document, and cleared just before the row is returned.
            LaborMinimumsRow newRow = new LaborMinimumsRow(doc, _model.EstDataPriceList.ED, this);
            newRow.SetLock(doc.Locked);
            newRow.IsUpdatingTransferDoc = true;
            newRow.CategoryCollection = _model.CategoryCollection;
            newRow.SelectorCollection = new ObservableCollection<SelectorInfo>();
            newRow.CoverageCollection = _model.CoverageCollection;
            newRow.IsNewRow = false;
            // The stored selector code is turned into display form so it can be matched against
            // DisplaySelector.
            string dispSelector = _model.EstData.Translator.SelCodeToDisplay(doc.Category, doc.Selector);
            if (_model.CategoryCollection != null)
            {
                newRow.Category = _model.CategoryCollection.FirstOrDefault(x => x.Code == doc.Category);
            }

            if (newRow.SelectorCollection != null)
            {
                newRow.Selector = newRow.SelectorCollection.FirstOrDefault(x => x.DisplaySelector == dispSelector);
            }

            // A coverage matches only when both CoverageID and SublimitID agree; with no match,
            // Coverage is null.
            newRow.Coverage = _model.CoverageCollection.FirstOrDefault(x =>
                x.CoverageID == doc.CoverageID && x.SubCoverageID == doc.SublimitID);

            newRow.ApplyMinimum = doc.Apply;
            newRow.IsUpdatingTransferDoc = false;
            return newRow;
        }

        public void AddNewRow()
        {
            // The blank row's Apply flag starts from the estimate's ApplyLaborMinimums setting.
            // Because the row is flagged IsNewRow, RefreshEstDataMinimumsCollection never adds its
            // document to the estimate.
            var model = new MinimumDoc();
            model.Apply = _model.EstData.Prm.ApplyLaborMinimums;
            LaborMinimums.Add(new LaborMinimumsRow(model, _model.EstDataPriceList.ED, this)
            {
                CategoryCollection = _model.CategoryCollection,
                SelectorCollection = new ObservableCollection<SelectorInfo>(),
                CoverageCollection = _model.CoverageCollection,
                IsNewRow = true
            });
        }

        public void RowsDeleted(IEnumerable<LaborMinimumsRow> items)
        {
            // The restore point is saved before anything is removed, so UndoRemove can bring back
            // the whole deletion.
            _model.EstData.UIExchange.EDCommSaveRestorePoint(RS.UNDO_LABOR_MINIMUM_DELETE);
            foreach (var r in items)
            {
                _model.EstData.CleanUpItemsUsingALaborMinForRemove(r.MinimumDoc.ID);
                r.MinimumDoc.DetachedCopy();
                // Each row is taken out of the grid through the undo manager, after the items
                // using its minimum are cleaned up.
                undoManager.Remove(r);
            }

            // Add a new row if none is left
            if (!LaborMinimums.Any(x => x.IsNewRow))
            {
                AddNewRow();
            }

            // Drops the deleted rows' documents from the estimate's minimums collection.
            RefreshEstDataMinimumsCollection();

            _model.EstData.Changed = true;
        }

        public void UndoRemove()
        {
            _model.EstData.UIExchange.EDCommUndo();
            // The grid is rebuilt from the restored document rather than patched row by row.
            UpdateLaborMinimums();
        }

        /// <summary>
        /// First pass: every document entry with no grid row of the same ID is removed, and its
        /// category is dropped if nothing else uses it. Second pass: rows flagged IsRemoved leave
        /// the grid, and non-new rows missing from the document are appended to it and registered
        /// in QuickLookup.
        /// </summary>
        public void RefreshEstDataMinimumsCollection()
        {
            MinimumsDoc edMinimumsCollection = _model.EstData.EmbeddedPL.Minimums;
            // Verify all rows from this doc in the Est Data Collection still exist
            for (int i = 0; i < edMinimumsCollection.Count; i++)
            {
                var min = edMinimumsCollection[i];
                if (!LaborMinimums.Any(x => x.MinimumDoc.ID == min.ID))
                {
                    edMinimumsCollection.Remove(min);
                    _model.EstData.RemoveCategoryIfNotReferenced(min.Category);
                    // Removing shifts the next entry into slot i, so i is stepped back. With
                    // [A,B,C] and B removed at i=1, C is checked next at i=1.
                    i--;
                }
            }

            for (int i = 0; i < LaborMinimums.Count; i++)
            {
                var row = LaborMinimums[i];
                if (row.IsRemoved)
                {
                    // If marked for removal, remove from grid
                    LaborMinimums.Remove(row);
                    i--;
                }
                else if (!row.IsNewRow) // Add existing rows to Est Data doc, leave new ones empty
                {
                    // A row that is no longer new, but whose ID the document lacks, is added at
                    // the end of the document.
                    if (!edMinimumsCollection.Any(x => x.ID == row.MinimumDoc.ID))
                    {
                        _model.EstData.EmbeddedPL.Minimums.Add(row.MinimumDoc);
                        _model.EstData.QuickLookup.AddLaborMinimum(row.MinimumDoc.ID, row.MinimumDoc.Amount,
                            row.MinimumDoc.Apply);
                    }
                }
            }
        }

        public void MoveRows(LaborMinimumsRow rowOver, List<LaborMinimumsRow> rowsToMove)
        {
            MinimumsDoc minimums = _model.EstData.EmbeddedPL.Minimums;
            // This is the slot just above the blank row: with [A,B,C,new], Count is 4 and
            // startIndex is 2.
            var startIndex = LaborMinimums.Count - 2; // this is the index to use when there is no rowOver
            var isTopOfList = false;
            var overRow = rowOver; // overRow will change if moved item will be at the end of the list of non-new items
            // Holds the rows that stay in place, without the moved rows and the blank row.
            var existingRows = new List<LaborMinimumsRow>();
            foreach (var laborMinimum in LaborMinimums)
            {
                if (!rowsToMove.Contains(laborMinimum) && !laborMinimum.IsNewRow)
                {
                    existingRows.Add(laborMinimum);
                }
            }

            // when there is no rowOver, it is assumed that the moved item will be placed at the end of the list
            // before the New Row
            if (rowOver != null)
            {
                if (rowOver.IsNewRow)
                {
                    // existingRows holds no rows flagged IsNewRow, so dropping onto the blank row
                    // gives -1 here. overRow then becomes null, and MoveBefore is passed null.
                    var newRowIndex = existingRows.IndexOf(rowOver);
                    if (newRowIndex == -1)
                    {
                        overRow = null;
                    }
                    else if (newRowIndex < existingRows.Count - 1)
                    {
                        overRow = existingRows[newRowIndex + 1];
                    }
                }

                // Dropping over B in [A,B,C,new] (index 1) gives startIndex 0. Dropping over the
                // first row gives -1, which is clamped to 0 and sets isTopOfList.
                startIndex = LaborMinimums.IndexOf(rowOver) - 1; // -1 to insert it before row it was dropped over since the row was removed
                if (startIndex < 0)
                {
                    startIndex = 0;
                    isTopOfList = true;
                }
            }

            var targeter = rowsToMove.FirstOrDefault();
            // When the first moved row lies below the target, the rows are moved last to first,
            // each going into the same slot, so their order is kept; otherwise they are moved
            // first to last.
            if (LaborMinimums.IndexOf(targeter) > startIndex)
            {
                for (var i = rowsToMove.Count - 1; i >= 0; --i)
                {
                    MoveLaborMinimum(rowsToMove[i], startIndex, isTopOfList, minimums, overRow);
                }
            }
            else
            {
                for (var i = 0; i < rowsToMove.Count; ++i)
                {
                    MoveLaborMinimum(rowsToMove[i], startIndex, isTopOfList, minimums, overRow);
                }
            }

            // Brings the document back in line with the grid before the view is told the
            // collection changed.
            RefreshEstDataMinimumsCollection();
            OnChange(nameof(LaborMinimums));
        }

        /// <summary>
        /// The document position follows minimumsRowOver, while the grid position follows index.
        /// The blank row has no document entry, so only its grid position moves.
        /// </summary>
        private void MoveLaborMinimum(LaborMinimumsRow currentRow, int index, bool isTopOfList,
            MinimumsDoc minimums, LaborMinimumsRow minimumsRowOver)
        {
            // move minimum in doc collection
            if (!currentRow.IsNewRow)
            {
                if (minimumsRowOver != null)
                {
                    minimums.MoveBefore(currentRow.MinimumDoc, minimumsRowOver.MinimumDoc);
                }
                else
                {
                    minimums.MoveBefore(currentRow.MinimumDoc, null);
                }
            }

            // move minimum in wrapper collection
            int currentIndex = LaborMinimums.IndexOf(currentRow);
            // when the row lies below the target index, it is inserted one position after that index
            if (currentIndex > index && !isTopOfList)
            {
                LaborMinimums.Remove(currentRow);
                LaborMinimums.Insert(index + 1, currentRow);
            }
            else
            {
                LaborMinimums.Remove(currentRow);
                LaborMinimums.Insert(index, currentRow);
            }
        }

        public void RemoveLaborMinimum(LaborMinimumsRow row)
        {
            // Nothing is removed while any item is still attached to this minimum; the row simply
            // stays.
            _model.EstData.QuickLookup.AreItemsAttachedToLaborMin(row.MinimumDoc.ID,
                out var itemsAttachedToMinimum);
            if (itemsAttachedToMinimum.Count == 0)
            {
                _model.EstData.QuickLookup.RemoveLaborMinimum(row.MinimumDoc.ID);
                _model.EstData.EmbeddedPL.Minimums.Remove(row.MinimumDoc);
                // The flag lets the next RefreshEstDataMinimumsCollection drop the row from the
                // grid.
                row.IsRemoved = true;
            }
        }

        public void SaveColumnState([NotNull] ViewDoc view)
        {
            // The grid's column layout is kept with the estimate's UI data, so it is saved along
            // with that data.
            _model.EstData.UI.LaborMinimumsColumns = view;
        }

        [NotNull]
        public ViewDoc GetColumnState()
        {
            return _model.EstData.UI.LaborMinimumsColumns;
        }

        public ItemsInLaborMinViewModel GetItemsInLaborMinViewModel(LaborMinimumsRow laborMinimumsRow)
        {
            // The items covered by this row's minimum are listed through the same price list and
            // dispatcher as this presenter.
            return new ItemsInLaborMinViewModel(EstDataPL, laborMinimumsRow.GetItemsIncludedInMinimum(), _dispatcher);
        }
    }
}
