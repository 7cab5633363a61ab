/*
 * Drives a single-selection list of the current user's saved tag filters, read from and deleted
 * through the state's user-data table. The constructor builds two columns and removes the view,
 * open, add and edit buttons. It also removes the copy, cut, paste and duplicate menu items, then
 * fetches the data at once. GetData asks for TagFilterData items under the state's user code and
 * wraps each one in a TagFilterRow. WaitingForData stays set while a fetch or delete is running,
 * and a delete request is ignored during that time. When a delete finishes, the list is fetched
 * again. RowSelectionChanged sets SelectedRow to the first selected row.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Core.Data;
using Core.Interface.ITables;
using Core.MP.Model;
using Core.Sys;
using Ixrerio.Data.Res;
using Ixrerio.Interface.ITables;

namespace Ixrerio.MP.Print.Model
{
    public class TagFilterSLModel : SmartListModel
    {
        private IUserData _tagList;
        private TagFilterCollection _filters;

        public IXm8State State { get; set; }
        public Action OkCommand { get; set; }
        public TagFilterRow SelectedRow { get; set; }

        private SmartListColumn CodeColumn { get; set; }
        private SmartListColumn DescColumn { get; set; }

        public IUserData TagList
        {
            get { return _tagList; }
            set { _tagList = value; }
        }

        public TagFilterCollection Filters
        {
            // If no collection was assigned, each read returns a new empty collection that is not
            // stored. Anything added to it is lost.
            get { return _filters ?? new TagFilterCollection(); }
            set { _filters = value; }
        }

        /// <summary>
        /// These keys must match TagFilterRow.CODE_COL and DESC_COL, because GetColVal looks up
        /// cell values by them.
        /// </summary>
        public string Code
        {
            get { return "Code"; }
        }

        public string Desc
        {
            get { return "Desc"; }
        }

        public string UserCode
        {
            get { return State.UserCode; }
        }

        public bool DialogAccepted { get; internal set; }

        public TagFilterSLModel(IXm8State state)
        {
            State = state;
            _tagList = State.CoreTables.UserData;
            SelectedKeys.Clear();
            AllowMultipleSelection = false;
            InitializeColumns();
            InitializeButtonsAndOptions();
            ShowGroupPanel = false;
            ShowButtonsPanel = true;
            ShowSearchPanel = true;
            ShowRowIndicator = false;
            Flags = SLFlags.DisableCopy | SLFlags.DisableCut | SLFlags.DisablePaste;
            RefreshData();
        }

        private void InitializeColumns()
        {
            // Only the code column's title changes with the component price analysis feature; its
            // key stays the same.
            var colTitle = State.IsAvailable(AvailableEnum.ComponentPriceAnalysis) ? RS.SYSINFO_TYPE_OF_EST_COLUMN : RS.SYSINFO_CODE_COLUMN;
            CodeColumn = new SmartListColumn(Code, colTitle, typeof(string), true, false, false, true, true, true) { MinWidth = 100, AutoWidth = true };
            DescColumn = new SmartListColumn(Desc, RS.SYSINFO_DESC, typeof(string), true, false, false, true, true, true) { MinWidth = 150, AutoWidth = true };
            ColumnsList.Add(CodeColumn);
            ColumnsList.Add(DescColumn);
        }

        private void InitializeButtonsAndOptions()
        {
            RemoveOptions(new List<ContextMenuController> { CopyMni, CutMni, PasteMni , DuplicateMni });
            RemoveButtons(new List<Core.Sys.ButtonControllers.ButtonController> 
            { 
                ViewButton,
                OpenButton,
                AddButton,
                EditButton
            });
        }

        internal void RefreshData()
        {
            GetData(RefreshList);
        }

        private void OnDeleteComplete(bool obj)
        {
            // The bool result is not examined: the flag is cleared and the list is reloaded either
            // way.
            WaitingForData = false;
            RefreshData();
        }

        protected override void GetData(Action<IEnumerable<SmartListRow>> OnGetDataComplete)
        {
            WaitingForData = true;

            TagList.GetSelectionItemsAsync(UserCode, new List<UserDataType> { UserDataType.TagFilterData }, (result) =>
            {
                OnGetDataComplete(result.Select(x => (SmartListRow)new TagFilterRow(x.Code, x.Desc)));
                WaitingForData = false;               
            });
        }

        protected override void OnDelete([NotNullAttribute]List<SmartListRow> rows)
        {
            // Only the first selected row is deleted. The request is skipped if that row is null
            // or a fetch or delete is still running.
            if (WaitingForData || rows[0] == null)
                return;

            WaitingForData = true;
            TagList.DeleteAsync(UserCode, UserDataType.TagFilterData, ((TagFilterRow)rows[0]).Code, OnDeleteComplete);
        }

        public override void RowSelectionChanged()
        {
            base.RowSelectionChanged();
            // If no GetSelectedRows delegate is set, or nothing is selected, SelectedRow becomes
            // null.
            var rows = GetSelectedRows != null ? GetSelectedRows() : null;
            SelectedRow = rows != null && rows.Count > 0 ? (TagFilterRow)rows[0] : null;
        }
    }
}
