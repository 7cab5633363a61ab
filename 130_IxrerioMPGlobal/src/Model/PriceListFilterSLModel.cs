/*
 * Backs a list dialog of price-list filters, showing each filter's display name and whether it is
 * a system filter, with single or multiple selection plus delete and duplicate. The constructor
 * preselects keys from a comma-separated string, builds the two columns, removes the copy, cut and
 * paste options and the view and open buttons, then starts loading. Loading, deleting and
 * duplicating all run asynchronously through the PriceListFilter table. Delete and duplicate check
 * the WaitingForData flag and return early while another request is pending. Names are turned into
 * display text for the rows and back into exact codes before each table call.
 */
using Core.MP.Model;
using System;
using System.Collections.Generic;
using System.Linq;
using Core.Sys;
using System.Collections.ObjectModel;
using Ixrerio.Data.SmartListRows;
using Ixrerio.Data.Res;
using RS = Ixrerio.Data.Res.RS;
using Ixrerio.Interface.ITables;
using Core.Data;
using Core.Interface.ITables;
using Ixrerio.Busi.PL;
using Core.Data.Res;

namespace Ixrerio.MP.Global.Model {

    public class PriceListFilterSLModel : SmartListModel {

        #region Constructors

        /// <summary>
        /// Defaults to Ixrerio flags with SL_OK_MULTIPLE and multiple selection turned on.
        /// </summary>
        public PriceListFilterSLModel(PLFilterData plFilterData, string selections, IXm8State state) :
            this(plFilterData, selections, SLFlags.Ixrerio | SLFlags.SL_OK_MULTIPLE, true, state) { }

        public PriceListFilterSLModel(PLFilterData plFilterData, string initialSelections,
            SLFlags? flags, bool selectMultiple, IXm8State state) {
            Xm8State = state;
            PlFilterData = plFilterData;
            SelectedKeys.Clear();
            // Each comma-separated entry is trimmed and added as a one-part key, so "A, B" gives
            // {"A"} and {"B"}; a null or empty string leaves nothing preselected.
            if (!string.IsNullOrEmpty(initialSelections)) {
                string[] stringArray = initialSelections.Split(new char[] { ',' });
                foreach (string name in stringArray) {
                    SelectedKeys.Add(new string[] { name.Trim() });
                }
            }
            AllowMultipleSelection = selectMultiple;
            InitializeColumns();
            InitializeButtonsAndOptions();
            ShowGroupPanel = false;
            ShowButtonsPanel = true;
            ShowSearchPanel = true;
            ShowRowIndicator = false;
            // Flags passed in replace the default, and SL_OK_MULTIPLE is added afterwards
            // whenever selectMultiple is true, even if the caller's flags leave it out.
            Flags = flags ?? SLFlags.Ixrerio;
            if (selectMultiple) Flags |= SLFlags.SL_OK_MULTIPLE;

            // Loading starts only after columns, buttons and flags are set.
            RefreshData();
        }

        #endregion 

        #region Methods

        private void InitializeButtonsAndOptions() {
            RemoveOptions(new List<ContextMenuController> { CopyMni, CutMni, PasteMni });
            RemoveButtons(new List<Core.Sys.ButtonControllers.ButtonController> { ViewButton, OpenButton });
        }

        private void InitializeColumns() {
            NameColumn =
                new SmartListColumn("Name", RS.NAME, typeof(string), true, false, false, true, true, true) {
                    MinWidth = 150, AutoWidth = true
                };
            SystemColumn =
                new SmartListColumn("System", RS.GLOBAL_SYSTEM, typeof(bool), true, false, false, true, true, true) {
                    Width = 60
                };
            ColumnsList.Add(NameColumn);
            ColumnsList.Add(SystemColumn);
        }

        internal void RefreshData() {
            GetData(RefreshList);
        }

        /// <summary>
        /// Which standard filter types are requested depends on whether contents are online and
        /// whether NoStandardPLFilters is available. WaitingForData is cleared only after the
        /// translated rows have been passed to OnGetDataComplete.
        /// </summary>
        protected sealed override void GetData(Action<IEnumerable<SmartListRow>> OnGetDataComplete) {
            WaitingForData = true;
            bool isXactContentsOnline = Xm8State.IsXactContentsOnline;
            bool noStdPLFilters = Xm8State.IsAvailable(AvailableEnum.NoStandardPLFilters);
            List<PLFilterTypeEnum> stdPLFilterTypes = PLFilterData.GetStandardPLFilterTypes(isXactContentsOnline, noStdPLFilters);
            Xm8State.Xm8Tables.PriceListFilter.GetSelectionItemsAsync(stdPLFilterTypes, result => {
                SysAction.RunAction(OnGetDataComplete, result.Select(x => new PriceListFilterHeaderRow(Xm8State.Translator.PLFilterExactCodeToDisplay(x.Name), x.IsSystem)));
                WaitingForData = false;
            });
        }

        protected override void OnDelete(List<SmartListRow> rows) {
            // Rows flagged as system are dropped before the request, so they are never sent for
            // deletion even when selected; the rest go back to exact codes.
            if (WaitingForData) return;
            WaitingForData = true;
            ObservableCollection<string> collection =
                new ObservableCollection<string>(
                    rows.Cast<PriceListFilterHeaderRow>()
                        .Where(row => !row.System)
                        .Select(row => Xm8State.Translator.PLFilterExactCodeFromDisplay(row.Name)));
            Xm8State.Xm8Tables.PriceListFilter.DeleteListAsync(collection, OnDeleteComplete);
        }

        /// <summary>
        /// The returned names are not used; the flag is cleared and the whole list is reloaded.
        /// </summary>
        private void OnDeleteComplete(IEnumerable<string> obj) {
            WaitingForData = false;
            RefreshData();
        }

        /// <summary>
        /// Works on the current item, not the multi-selection, and does nothing with no current row
        /// or while a request is pending. The table receives both the exact code and the shown
        /// name.
        /// </summary>
        internal void DuplicateMenuClick(object sender, EventArgs eventArgs) {
            PriceListFilterHeaderRow selectedRow = CurrentItem as PriceListFilterHeaderRow;
            if (selectedRow == null || WaitingForData) return;
            WaitingForData = true;
            Xm8State.Xm8Tables.PriceListFilter.DuplicateRowAsync(
                Xm8State.Translator.PLFilterExactCodeFromDisplay(selectedRow.Name), selectedRow.Name, (string newName) => {
                    RefreshData();
                    // The selection is replaced by the new name as a one-part key, the same form
                    // the constructor uses.
                    SelectedKeys.Clear();
                    SelectedKeys.Add(new string[] { newName });
                    WaitingForData = false;
                });
        }

        /// <summary>
        /// Selections is rebuilt from the GetSelectedRows delegate and is null when that delegate
        /// is unset or returns null. If any selected row is a system filter, Edit and Delete are
        /// disabled; otherwise their state is left as the base call set it.
        /// </summary>
        public override void RowSelectionChanged() {
            base.RowSelectionChanged();
            List<SmartListRow> selectedRows = GetSelectedRows == null ? null : GetSelectedRows();
            Selections = selectedRows == null
                ? null
                : new List<PriceListFilterHeaderRow>(selectedRows.Cast<PriceListFilterHeaderRow>());
            if (Selections != null && Selections.Count > 0) {
                if (Selections.Any(selectedRow => selectedRow.System)) {
                    EditButton.IsEnabled = false;
                    DeleteButton.IsEnabled = false;
                }
            }
        }

        #endregion

        #region Properties

        public IList<PriceListFilterHeaderRow> Selections { [CanBeNull]get; [CanBeNull]private set; }
        internal PLFilterData PlFilterData { get; set; }
        private SmartListColumn NameColumn { get; set; }
        private SmartListColumn SystemColumn { get; set; }
        public IXm8State Xm8State { get; private set; }
        /// <summary>
        /// Both flags are only written from inside the assembly and are not read in this class.
        /// </summary>
        public bool DialogAccepted { get; internal set; }
        public bool NoneSelected { get; internal set; }

        #endregion
    }
}
