/*
 * Supplies a single-column smart list of coverage names for choosing a sublimit type. The
 * constructor stores the estimate data and the existing sublimits, sets the list flags, builds the
 * Coverage column, removes some buttons and context-menu options, preselects the original name and
 * starts GetData. GetData fetches distinct profile list items asynchronously, translates each code
 * for display, adds an extra row in one profile and coverage case, sorts the rows and hands them
 * to the refresh callback. AlreadyInUsed compares the selected row with the existing sublimits and
 * raises EventWarningMessage on a clash. OnDelete deletes through the filtered profile list copy
 * and then refreshes.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;

using Core.Data;
using Core.Interface.ITables;
using Core.MP.Model;
using Core.MP.ViewModel;
using Core.Sys;
using Core.Sys.ButtonControllers;

using Ixrerio.Busi.EstimateData;
using Ixrerio.Data;
using Ixrerio.Data.ProjDoc;
using Ixrerio.Data.Res;
using Ixrerio.Interface.ITables;

namespace Ixrerio.MP.CovLoss.Model
{
    public class SublimitSLModel : SmartListModel
    {
        /// <summary>
        /// Coverage base type given at construction; with profile code "68" and Basic it makes the
        /// list read-only and adds the extra row in GetData.
        /// </summary>
        private Ixrerio.Data.CovBaseType CovType;

        /// <summary>
        /// Raised by ShowMessage with the warning text; if no handler is attached the message is
        /// dropped.
        /// </summary>
        public event System.Action<string> EventWarningMessage;

        public SublimitSLModel(EstData estData, Core.Interface.ITables.ProfileListType type, List<SubLimitDoc> sublimitList, 
                                                            string origName, Core.MP.Model.SmartListModel.SLFlags flags, Ixrerio.Data.CovBaseType covType)
        {
            EstData = estData;
            State = estData.Xm8State;
            ProfileLstType = type;
            SublimitList = sublimitList;
            OrigName = origName;
            CovType = covType;

            // For profile code "68" with Basic coverage the passed flags are ignored and
            // read-only, record-total and no-context-menu flags are added instead; in every other
            // case the passed flags are OR-ed into the current ones.
            Flags = Flags | (State.ProfileCode == "68" && covType == Ixrerio.Data.CovBaseType.Basic 
                                ? SLFlags.SL_READ_ONLY | SLFlags.ShowRecordsTotal | SLFlags.DisableListContextMenu
                                : flags);

            // Filtered copy of the profile lists for this list type; OnDelete deletes items
            // through this copy.
            TblSublimitList = EstData.Xm8Tables.Core.ProfileLists.ConstructFilteredCopy(ProfileLstType);

            // construct the coverage column
            // Core.MP's SmartListColumn has no column picker; IsReadOnly and IsVisible are its read-only and visible.
            CodeColumn = new Core.MP.Model.SmartListColumn("Coverage", RS.COVERAGE, typeof(string))
                {
                    IsReadOnly = true
                    ,
                    IsVisible = true
                };

            // should be big enough to show full type of loss
            CodeColumn.Width = 200; 
            ColumnsList.Add(CodeColumn);

            // Button Panel and Search Panel
            ShowButtonsPanel = true;
            ShowSearchPanel = true;

            //remove buttons that are not applicable for this mp
            RemoveButtons(new List<ButtonController>() { OpenButton, ViewButton });

            //remove options that are not applicable for this mp
            RemoveOptions(new List<ContextMenuController>() { CutMni, CopyMni, PasteMni, DuplicateMni });

            // One key array holding the original name, matching the single Coverage key column of
            // SublimitSLRow.
            SelectedKeys = new List<object[]>() { new object[] { origName } };

            // Rows arrive asynchronously; RefreshList runs only when GetData's callback completes.
            GetData(RefreshList);
        }

        public string EditTitle { get { return RS.SUBLIMIT_SL; } }

        public string OrigName { get; private set; }

        public Ixrerio.Busi.EstimateData.EstData EstData { get; private set; }

        public Ixrerio.Interface.ITables.IXm8State State { get; private set; }

        public Core.Interface.ITables.ProfileListType ProfileLstType { get; private set; }

        public List<SubLimitDoc> SublimitList { get; private set; }
        
        public SmartListColumn CodeColumn { get; private set; }

        public SmartListColumn TypeColumn { get; private set; }

        public Core.Interface.ITables.IProfileLists TblSublimitList { get; private set; }

        public System.Action ListDataChanged { get; set; }

        // can be called to determine if Ok can be visible.
        public bool IsReadOnly {  get { return ReadOnly; } }

        public bool DialogAccepted { get; set; }

        /// <summary>
        /// At least one row must be selected, since the first selected row is read by index.
        /// Keeping the original name never counts as a clash; any other name clashes when it equals
        /// an existing sublimit's Feature, ignoring case.
        /// </summary>
        public bool AlreadyInUsed()
        {
            var selectedRows = GetSelectedRows();
            var selectedRow = selectedRows[0];
            string selectedCov = selectedRow.GetColVal("Coverage").ToString();

            if (selectedCov != OrigName) // if originally added sublimit type is not changed, just dismiss the box
            {
                foreach (Ixrerio.Data.ProjDoc.SubLimitDoc slimits in SublimitList)
                {
                    // Example: a selected coverage "Roof" matches a Feature of "ROOF", so a
                    // warning is shown and true is returned.
                    if (slimits.Feature.ToUpper() == selectedCov.ToUpper())
                    {
                        ShowMessage(RS.SUBLIMIT_SL_ALREADY_USED(selectedCov));                   
                        return true;
                    }
                }
            }

            return false;
        }

        /// <summary>
        /// WaitingForData stays true from the request until the callback has built, sorted and
        /// delivered the rows.
        /// </summary>
        protected sealed override void GetData(Action<System.Collections.Generic.IEnumerable<Core.Data.SmartListRow>> onGetDataComplete)
        {
            WaitingForData = true;
            //1 - get sl data
            EstData.Xm8Tables.Core.ProfileLists.GetDistinctSelectionItemsAsync(ProfileLstType, (selectionItems) =>
                {
                    List<Core.Data.SmartListRow> rows = new List<Core.Data.SmartListRow>();

                    foreach (var nextItem in selectionItems)
                    {
                        //construct each item of smartlist           
                        string coverage = EstData.Translator.CoverageDescToDisplay(nextItem.Code);

                        var nextRow = new SublimitSLRow(coverage);
                        rows.Add(nextRow);
                    }

                    // Same profile "68" and Basic case as the constructor's read-only flags; adds
                    // a row labelled RS.SUBLIMIT_OTHER that does not come from the profile list.
                    if (State.ProfileCode == "68" && CovType == Ixrerio.Data.CovBaseType.Basic)
                    {
                        SublimitSLRow row = new SublimitSLRow(RS.SUBLIMIT_OTHER);
                        rows.Add(row);
                    }

                    // sorting items
                    rows.Sort(delegate(SmartListRow x, SmartListRow y)
                    {
                        return ((SublimitSLRow)x).Coverage.CompareTo(((SublimitSLRow)y).Coverage);
                    });

                    // WaitingForData is cleared only after the callback has run.
                    SysAction.RunAction(onGetDataComplete,rows);
                    WaitingForData = false;
                });
        }

        /// <summary>
        /// Sends the coverage texts of the deleted rows to the profile list copy. On success the
        /// list is rebuilt from the current rows, leaving out those whose coverage appears in
        /// failedToDeleteRows; on failure the list is left as it is.
        /// </summary>
        protected override void OnDelete([NotNull]List<Core.Data.SmartListRow> deleteRows)
        {
            var selectedItemsCodes = new ObservableCollection<string>(deleteRows.OfType<SublimitSLRow>().Select(row => row.Coverage));

            TblSublimitList.DeleteItemsAsync(selectedItemsCodes, (failedToDeleteRows, success) =>
                {
                    if (success)
                    {
                        var items = new ObservableCollection<Core.Data.SmartListRow>(ListData.OfType<SublimitSLRow>().Where(item => !failedToDeleteRows.Contains(item.Coverage)));
                        RefreshList(items);
                    }
                });
        }

        private void ShowMessage(string msg)
        {
            if (EventWarningMessage != null)
            {
                EventWarningMessage(msg);
            }
        }
    }

    /// <summary>
    /// One list row holding a coverage display text; Coverage is both its only column and its only
    /// key column.
    /// </summary>
    public class SublimitSLRow : Core.Data.SmartListRow
    {
        public const string COL_COVERAGE = "Coverage";
        private string _cov; // Holds current coverage
        
        public string Coverage
        {
            get { return _cov; }
            set
            {
                    // Change notification fires only when the value differs; the constructor
                    // writes the field directly, so constructing a row raises none.
                    if (value != _cov)
                    {
                        _cov = value;
                        OnChange(COL_COVERAGE);
                    }
             }
        }

        public SublimitSLRow(string cov)
        {
            _cov = cov;
        }

        public override object GetColVal(string columnName)
        {
            switch (columnName)
            {
                case COL_COVERAGE:
                    return Coverage;

                default:
                    // Any column name other than Coverage is rejected.
                    throw new ArgumentException(string.Format("Invalid column name: {0}", columnName), "columnName");
            }
        }
        /// <summary>
        /// One array shared by every row, so changing an element would change the key columns of
        /// all rows.
        /// </summary>
        private static readonly string[] _keyColumns = { "Coverage" };
        public override string[] ColumnKeys
        {
            get { return _keyColumns; }
        }
    }
}
