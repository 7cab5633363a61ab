/*
 * Hosts a quick-entry grid and a single line-item pad and keeps them in step. The constructor
 * creates both child presenters from the model's sub-models and wires their events. Selection
 * changes in the grid decide what the pad shows and whether it is enabled, saves in the pad update
 * the grid rows, and clearing the pad clears the grid selection. Macro and search events on this
 * class are forwarded to the quick-entry presenter. CleanUp detaches the handlers before the
 * children clean up.
 */
using System;
using System.Collections.Generic;
using System.Windows.Input;
using Core.Data.Search;
using Core.MP.Presenter;
using Core.Sys;
using Ixrerio.Busi.EDPL;
using Ixrerio.MP.EWD.Model;
using System.Windows.Threading;
using System.Linq;
using System.Collections.ObjectModel;
using Ixrerio.Busi.Transfer;
using Ixrerio.Data.Res;

namespace Ixrerio.MP.EWD.Presenter
{
    public class LinPadContainerPresenter : Presenter<LinPadContainerModel>
    {
        #region Delegates
        /// <summary>
        /// Add and remove pass through to QuickEntryPresenter, which exists from construction, so
        /// handlers end up on the child.
        /// </summary>
        public event Action<ObservableCollection<IQuickEntryRow>> SaveLineItemsMacro
        {
            add { QuickEntryPresenter.SaveLineItemsMacro += value; }
            remove { QuickEntryPresenter.SaveLineItemsMacro -= value; }
        }

        public event Action RetrieveMacro
        {
            add { QuickEntryPresenter.RetrieveMacro += value; }
            remove { QuickEntryPresenter.RetrieveMacro -= value; }
        }


        public event Action<string, SearchCompletedHandler, Action<string>> Search
        {
            add { QuickEntryPresenter.Search += value; }
            remove { QuickEntryPresenter.Search -= value; }
        }

        public event Action<SearchCompletedHandler> UnHookSearchCompletedHandler
        {
            add { QuickEntryPresenter.UnHookSearchCompletedHandler += value; }
            remove { QuickEntryPresenter.UnHookSearchCompletedHandler -= value; }
        }
        #endregion

        /// <summary>
        /// Set only while CurrentItemClearedFromLineItemPad clears the grid selection. This keeps
        /// the selection change raised by that call from clearing the pad a second time.
        /// </summary>
        private bool _isQuickEntryChangedFromLineItemPad;
        private bool _showMultiItemPad;
        private string _selectedItemCountText;

        #region Public Properties

        public LineItemPadPresenter LineItemPadPresenter { get; private set; }
        public QuickEntryPresenter QuickEntryPresenter { get; private set; }

        public QuickEntryModel QuickEntryModel
        {
            get { return _model.QuickEntryModel; }
        }

        public bool IsSummary
        {
            get { return _model.IsSummary; }
        }

        /// <summary>
        /// Custom header for the Estimate PL based on whether or not the display is summary or not.
        /// </summary>
        public string LinPadHeader
        {
            // Summary wins over the other two cases. Otherwise the title depends on whether the
            // grid shows its line pad.
            get
            {
                if (IsSummary)
                    return RS.PROJ_UI_NAVIGATOR_SUM;
                if (QuickEntryPresenter.IsLinePadVisible)
                    return RS.NAVIGATOR_LINE_ITEM_ENTRY;
                return RS.NAVIGATOR_QUICK_ENTRY;
            }
        }

        public bool ShowMultiItemPad
        {
            get { return _showMultiItemPad; }
            private set
            {
                _showMultiItemPad = value;
                // The change is raised on every assignment, even when the value is unchanged.
                OnChange(() => ShowMultiItemPad);
            }
        }
        [CanBeNull]
        public string SelectedItemCountText
        {
            get { return _selectedItemCountText; }
            set { _selectedItemCountText = value; OnChange("SelectedItemCountText"); }
        }

        #region Commands

        [NotNull]
        public ICommand SaveMacroCommand
        {
            get { return QuickEntryPresenter.SaveMacroCommand; }
        }

        [NotNull]
        public ICommand GlobalChangesCommand
        {
            get { return QuickEntryPresenter.GlobalChangesCommand; }
        }

        [NotNull]
        public ICommand DuplicateModifyCommand
        {
            get { return QuickEntryPresenter.DuplicateAndModifyCommand; }
        }
        #endregion
        #endregion

        #region Constructors
        public LinPadContainerPresenter([NotNull] Dispatcher dispatcher, LinPadContainerModel model):base(model)
        {
            InitializePresenters(dispatcher, model);
        }

        #endregion

        #region Private Methods

        private void InitializePresenters([NotNull] Dispatcher dispatcher, LinPadContainerModel model)
        {
            LineItemPadPresenter = new LineItemPadPresenter(model.LineItemPadModel, dispatcher, false);
            LineItemPadPresenter.CurrentItemCleared += CurrentItemClearedFromLineItemPad;
            LineItemPadPresenter.LineItemSaved += LineItemPadSavedItem;
            // The read-only state comes from the estimate's status at construction. SetReadOnly
            // later changes it for both children together.
            LineItemPadPresenter.IsReadOnly = _model.EstDataPriceList.ED.IsReadOnlyStatus();

            QuickEntryPresenter = new QuickEntryPresenter(dispatcher, model.QuickEntryModel);
            QuickEntryPresenter.SelectedRowsChanged += QuickEntryRowSelectionChanged;
            QuickEntryPresenter.FieldChangeCommitted += QuickEntryFieldChangeCommitted;
            // The grid opens the line-item dialog through the pad's own method.
            QuickEntryPresenter.ShowLineItemDialogView = LineItemPadPresenter.ShowLineItemDialogView;
            QuickEntryPresenter.GlobalChangesFinished += OnGlobalChangesFinished;
        }

        private void OnGlobalChangesFinished()
        {
            LineItemPadPresenter.LineItemPadExtraPresenter.UpdateTagPaneAsync();
        }

        private void QuickEntryFieldChangeCommitted()
        {
            // With several rows selected the pad is cleared and disabled. Committed grid edits
            // therefore only refresh it when zero or one row is selected.
            if (!ShowMultiItemPad)
            {
                LineItemPadPresenter.SetPadData();
            }
        }

        private void CurrentItemClearedFromLineItemPad()
        {
            // While the pad is inserting a new item, the grid selection is left as it is.
            if (_model.LineItemPadModel.LineItemData.ItemEditMode != EditMode.Insert)
            {
                _isQuickEntryChangedFromLineItemPad = true;

                QuickEntryPresenter.SetNoSelection();

                // Reset straight after the call, so only selection changes raised during
                // SetNoSelection are skipped.
                _isQuickEntryChangedFromLineItemPad = false;
            }
        }

        private void LineItemPadSavedItem(object sender, LineItemSavedEventArgs e)
        {
            QuickEntryPresenter.ItemsUpdated(e.SavedIds, e.OldSummaryIds);
        }

        private void QuickEntryRowSelectionChanged(object sender, QuickEntrySelectedRowsChangedEventArgs e)
        {
            IEnumerable<int> rowIds = e.SelectedRowIds;
            // Ignored while the pad itself is clearing the grid selection.
            if (_isQuickEntryChangedFromLineItemPad)
                return;

            int numberSelected = rowIds.Count();

            // Reset first, so only the multiple-selection branch leaves it true.
            ShowMultiItemPad = false;
            // no selection, create blank entry
            if (numberSelected.Equals(0))
            {
                LineItemPadPresenter.ClearPadData(false);
                // enable line item pad
                LineItemPadPresenter.IsEnabled = true;
                return;
            }
            // single selection, View Modify or Trash that item
            if (numberSelected.Equals(1))
            {
                var rowId = rowIds.First();

                // A negative id is treated like no selection: the pad is cleared for a new entry
                // and stays enabled.
                if (rowId < 0)
                {
                    LineItemPadPresenter.ClearPadData(false);
                    // enable line item pad
                    LineItemPadPresenter.IsEnabled = true;
                    return;
                }

                // One row with an id of 0 or above loads that item for editing.
                LineItemPadPresenter.SetItemForModify(rowId);
                // enable line item pad
                LineItemPadPresenter.IsEnabled = true;
                return;
            }

            // multiple selection
            ShowMultiItemPad = true;
            // For example, three selected rows pass 3 to the resource text. The pad is cleared and
            // stays disabled until the selection drops to one row or none.
            SelectedItemCountText = RS.EWD2_NUM_ITEMS_SELECTED_(numberSelected);
            LineItemPadPresenter.ClearPadData(false);
            // disable line item pad
            LineItemPadPresenter.IsEnabled = false;
        }

        public override void Initialized()
        {
        }
        #endregion

        #region Public Methods
        public void RefreshSummary()
        {
            // Only IsSummary is announced. The tag pane is refreshed asynchronously.
            OnChange("IsSummary");
            LineItemPadPresenter.LineItemPadExtraPresenter.UpdateTagPaneAsync();
        }

        internal void SetReadOnly(bool isReadOnly)
        {
            LineItemPadPresenter.IsReadOnly = isReadOnly;
            QuickEntryPresenter.IsReadOnly = isReadOnly;
        }

        public void CleanUp()
        {
            // Removes the clear, save, selection and field-commit handlers, and lets each child
            // clean up. ShowLineItemDialogView is set to null so the grid no longer calls into the
            // pad.
            LineItemPadPresenter.CurrentItemCleared -= CurrentItemClearedFromLineItemPad;
            LineItemPadPresenter.LineItemSaved -= LineItemPadSavedItem;

            QuickEntryPresenter.CleanUp();
            QuickEntryPresenter.SelectedRowsChanged -= QuickEntryRowSelectionChanged;
            QuickEntryPresenter.FieldChangeCommitted -= QuickEntryFieldChangeCommitted;
            QuickEntryPresenter.ShowLineItemDialogView = null;

            LineItemPadPresenter.Cleanup();
        }
        #endregion
    }
}
