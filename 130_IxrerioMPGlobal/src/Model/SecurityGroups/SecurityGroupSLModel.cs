/*
 * Builds a selectable list of security groups from a collection of RolesSelectionItem. The
 * constructor defines three visible display columns and two hidden raw columns, trims buttons and
 * menu items, loads the rows, then reselects any codes it was given. GetSecurityGroups drops
 * repeated codes, translates code and description for display, and marks System yes for profile
 * "00". DeleteRows sends the non-system rows to the Role table's asynchronous delete.
 * DeleteRowsComplete then takes out of the grid only the rows whose delete did not fail. _toDelete
 * stays non-null while a delete is pending, so a second request during that time is ignored.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using Core.Data;
using Core.Data.Res;
using Core.Interface.ITables;
using Core.MP.Model;
using Core.Sys;
using Core.Sys.ButtonControllers;
using Ixrerio.Interface.ITables;

namespace Ixrerio.MP.Global.Model.SecurityGroups
{
    public class SecurityGroupSLModel : SmartListModel
    {
        #region [Props]
        /// <summary>
        /// Codes to select once the rows are loaded; null means nothing is preselected and the
        /// current selection is left alone.
        /// </summary>
        private ICollection<String>                 _preSelectedCodes;
        /// <summary>
        /// Rows sent for deletion and still awaiting the result; non-null only between DeleteRows
        /// and DeleteRowsComplete.
        /// </summary>
        private List<SmartListRow>                  _toDelete;

        [NotNull] public IXm8State                  State                  { get; private set; }
        internal  ApplicationEnum                   Application            { get { return State.Application; } }
        [NotNull] public SmartListColumn            CodeDisplayColumn      { get; private set; }
        [NotNull] public SmartListColumn            SystemColumn           { get; private set; }
        [NotNull] public SmartListColumn            DescriptionDisplayColumn { get; private set; }
        [NotNull] public SmartListColumn            CodeColumn             { get; private set; }
        [NotNull] public SmartListColumn            DescriptionColumn      { get; private set; }
        #endregion [Props]

        #region [cTor]
        /// <summary>
        /// Shortcut for a list with no flags and no preselected codes.
        /// </summary>
        public SecurityGroupSLModel([NotNull] IXm8State state, [NotNull] ObservableCollection<RolesSelectionItem> groupList) 
            : this(state, SLFlags.SL_NONE, null, groupList) { }
        public SecurityGroupSLModel([NotNull] IXm8State state, SLFlags flags, [CanBeNull] ICollection<string> selectedCodes, [NotNull] ObservableCollection<RolesSelectionItem> groupList)
        {
            State = state;
            SelectedSecurityGroups = new List<SecurityGroupRow>();
            // The visible columns are bound by name to the row's display properties; the hidden
            // Code and Description columns below keep the untranslated values.
            CodeDisplayColumn = new SmartListColumn("CodeDisplay", RS.SECURITY_GROUP_CODE_COLUMN, typeof(String), true, false, false, true, true, true) {AutoWidth = true};
            SystemColumn = new SmartListColumn("System", RS.SECURITY_GROUP_SYSTEM_COLUMN, typeof(String), true, false, false, true, true, true) {AutoWidth = true};
            DescriptionDisplayColumn = new SmartListColumn("DescriptionDisplay", RS.SECURITY_GROUP_DESC_COLUMN, typeof(String), true, false, false, true, true, true) {AutoWidth = true};
            CodeColumn = new SmartListColumn(SecurityGroupRow.CODE_COL, "Code", typeof(String), false, false, false, false, false, true) {AlwaysHidden = true};
            DescriptionColumn = new SmartListColumn(SecurityGroupRow.DESCRIPTION_COL, "Description", typeof(String), false, false, false, false, false, true) {AlwaysHidden = true};
            _preSelectedCodes = selectedCodes;

            ColumnsList.Add(CodeDisplayColumn);
            ColumnsList.Add(SystemColumn);
            ColumnsList.Add(DescriptionDisplayColumn);
            ColumnsList.Add(CodeColumn);
            ColumnsList.Add(DescriptionColumn);

            Flags = flags;
            ShowButtonsPanel = true;
            ShowGroupPanel = false;
            ShowSearchPanel = true;
            ShowRowIndicator = false;

            RemoveButtons(new List<ButtonController> {OkButton, ViewButton, OpenButton });
            RemoveOptions(new List<ContextMenuController> {CutMni, CopyMni, PasteMni });

            CancelButton.ButtonName = RS.CLOSE;
            // Order matters: GetSecurityGroups must fill ListData before SetPreSelectedRows looks
            // in it for the codes to select.
            SetListData(null);
            GetSecurityGroups(groupList);
            SetPreSelectedRows(ListData);
        }
        #endregion [cTor]

        /// <summary>
        /// Removes the OK button and the Cancel button, which the constructor relabelled Close.
        /// </summary>
        public void RemoveDialogOptions()
        {
            RemoveButtons(new List<ButtonController> {OkButton, CancelButton });
        }

        #region [Methods]
        internal void GetSecurityGroups([NotNull] ObservableCollection<RolesSelectionItem> groupList)
        {
            // A sorted list keyed by code, so rows reach RefreshList in code order. If items
            // A/"00" and A/"10" arrive in that order, only the first is kept, giving one row with
            // System yes.
            SysSortedList<String, SecurityGroupRow> tempList = new SysSortedList<String, SecurityGroupRow>();

            foreach (RolesSelectionItem item in groupList)
            {
                if (!tempList.ContainsKey(item.Code))
                {
                    String code = item.Code;
                    String desc = item.Description;
                    // Profile "00" gives the yes text in the System column; any other profile,
                    // including null, gives no.
                    SecurityGroupRow secGrpRow = new SecurityGroupRow(item.Code, State.Translator.SecurityGrpCodeToDisplay(code),
                                                            item.Profile == "00" ? RS.CORE_DATA_YES : RS.CORE_DATA_NO,
                                                            item.Description, State.Translator.SecurityGrpDescToDisplay(desc));
                    tempList.Add(item.Code, secGrpRow);
                }
            }
            // Only the sorted values are passed on; the cast and Select hand over the rows as they
            // are.
            RefreshList(tempList.Values.Cast<SecurityGroupRow>().Select(row => row));
        }

        private void SetPreSelectedRows([CanBeNull] IEnumerable<SmartListRow> rows)
        {
            // Does nothing when there are no rows or no preselected codes, so any selection
            // already made stays.
            if (rows == null || _preSelectedCodes == null) return;

            // The selection is rebuilt from scratch: each row whose code is in _preSelectedCodes
            // adds its key (just the code), then SetSelectKeys applies the list.
            SelectedKeys.Clear();
            foreach (SmartListRow row in rows)
            {
                SecurityGroupRow sgr = row as SecurityGroupRow;
                if (sgr != null && _preSelectedCodes.Contains(sgr.Code))
                {
                    SelectedKeys.Add(sgr.GetKeys());
                }
            }
            SetSelectKeys();
        }

        /// <summary>
        /// Only runs when no delete is pending. Rows showing the yes text in System are never sent
        /// and so remain in the grid.
        /// </summary>
        internal void DeleteRows(IEnumerable<SecurityGroupRow> rows)
        {
            if (_toDelete == null && State != null && rows != null)
            {
                _toDelete = new List<SmartListRow>();
                ObservableCollection<RoleKey> keys = new ObservableCollection<RoleKey>();
                foreach (SecurityGroupRow row in rows)
                {
                    if (row.System != RS.CORE_DATA_YES)
                    {
                        _toDelete.Add(row);
                        // Every key uses profile "--" and the model's Application;
                        // DeleteRowsComplete matches failures on this same profile and the code.
                        keys.Add(new RoleKey {Application = Application, Profile = "--", Code = row.Code});
                    }
                }
                // Called even when every row was a system row, in which case the key collection is
                // empty.
                State.CoreTables.Role.DeleteListAsync(keys, DeleteRowsComplete);
            }
        }

        private void DeleteRowsComplete(ObservableCollection<RoleKey> failed)
        {
            if (_toDelete != null)
            {
                // Loops over a copy so that rows can be removed from _toDelete during the loop.
                List<SmartListRow> temp = new List<SmartListRow>(_toDelete);
                if (failed != null)
                {
                    foreach (RoleKey roleKey in failed)
                    {
                        foreach (SecurityGroupRow toDeleteRow in temp)
                        {
                            // Example: rows A and B are sent and failed holds (--, B); B is
                            // dropped from _toDelete, so only A leaves the grid.
                            if ("--" == roleKey.Profile && toDeleteRow.Code == roleKey.Code)
                            {
                                _toDelete.Remove(toDeleteRow);
                            }
                        }
                    }
                }
                // Clearing _toDelete after the grid update is what lets the next DeleteRows call
                // go ahead.
                AgDeleteRows(_toDelete);
                _toDelete = null;
            }
        }
        #endregion [Methods]

        public Boolean DialogAccepted { get; internal set; }
        /// <summary>
        /// Starts as an empty list from the constructor; only code in this assembly can replace it.
        /// </summary>
        [NotNull] public List<SecurityGroupRow> SelectedSecurityGroups { get; internal set; }
    }
}
