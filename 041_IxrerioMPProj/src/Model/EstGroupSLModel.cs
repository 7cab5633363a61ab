/*
 * Drives a selectable list of group codes with a name column and a type column, optionally
 * filtered by room type through a combo box. The constructor builds the columns, preselects
 * default keys and loads the first page of rows through FillSmartList, which asks the group-code
 * table for selection items asynchronously and replaces the list data in the callback. Add, edit
 * and delete go through the same table's asynchronous calls, and each success callback refills the
 * list using the filter type currently shown in the combo box. Names are turned into display form
 * on load and back into stored form before lookups, deletes and adds.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;

using Core.Data;
using Core.Data.Estimation;
using Core.MP.Model;
using Core.Sys;
using Core.Sys.ButtonControllers;
using Ixrerio.Data.Res;
using Ixrerio.Interface.ITables;

namespace Ixrerio.MP.Proj.Model
{
    public class EstGroupSLModel : SmartListModel
    {
        /// <summary>
        /// Keys preselected at construction; each string becomes a one-element key array in
        /// SelectedKeys.
        /// </summary>
        private string[] _pDefPos;
        private bool _comboBoxVisible;
        /// <summary>
        /// Starts as an empty array so the IndexOf check in the constructor works when null is
        /// passed.
        /// </summary>
        private GroupSLFlagBits[] _showRoomFlags = new GroupSLFlagBits[0];
        /// <summary>
        /// Pairs each combo box description with its GroupingType; filled only by SetComboBox, so
        /// it stays empty when the combo box is hidden.
        /// </summary>
        private List<GroupCodeRecord> _comboBoxRecords = new List<GroupCodeRecord>();

        public bool DialogAccepted { get; internal set; }

        public IGroupCode GroupCodes { get; set; }

        internal string Title { get; set; }

        public IXm8State Xm8State { get; set; }

        public ObservableCollection<GroupCodeRecord> Selections { get; set; }

        public object Tag { get; set; }

        public EstGroupSLModel(IGroupCode grpCodeTable, string[] pKeys, GroupSLFlagBits[] showRoomFlags, SLFlags flags, IXm8State xm8State)
        {
            Title = "Grouping Items";
            Flags = flags;
            GroupCodes = grpCodeTable;
            Xm8State = xm8State;
            _pDefPos = pKeys;
            if (showRoomFlags != null)
            {
                _showRoomFlags = showRoomFlags;
            }
            // The combo box appears only when SRT_IN_LIST is among the flags, and this must be set
            // before InitSmartlist reads it.
            _comboBoxVisible = Array.IndexOf(_showRoomFlags, GroupSLFlagBits.SRT_IN_LIST) >= 0;
            InitSmartlist();
            SelectedKeys = new List<object[]>();

            string[] defaultKeys = new string[0];
            List<object[]> selectedKeys = new List<object[]>();
            if (_pDefPos != null)
            {
                defaultKeys = _pDefPos;
            }
            // Default keys are preselected only without the combo box; with it, the list starts
            // unselected.
            if (defaultKeys.Length != 0 && !_comboBoxVisible)
            {
                foreach (string key in defaultKeys)
                {
                    selectedKeys.Add(new string[] { key });
                }
            }
            // With no defaults, SelectedKeys keeps the empty list assigned above rather than
            // becoming null.
            if (selectedKeys.Count != 0)
            {
                SelectedKeys = selectedKeys;
            }
            // SetComboBox must run before FillSmartList, since GetCurrentFilterType reads the
            // combo box's selected value.
            if (_comboBoxVisible)
            {
                SetComboBox();
            }
            FillSmartList(GetCurrentFilterType());
        }

        private void InitSmartlist()
        {
            SmartListColumn nameColumn = new SmartListColumn("Name", RS.GRP_PAD_NAME, typeof(string), true, false, false, true, true, true);
            SmartListColumn typeColumn = new SmartListColumn("Type", "Type", typeof(GroupingType), true, false, false, true, false, true);
            nameColumn.Width = 200;
            nameColumn.IsResizable = false;
            ColumnsList.Add(nameColumn);
            ColumnsList.Add(typeColumn);
            ShowButtonsPanel = true;
            ShowSearchPanel = true;
            ShowGroupPanel = false;
            ShowComboBox = _comboBoxVisible;
            // The list offers no open, view, cut, copy or paste actions.
            RemoveButtons(new List<ButtonController> { OpenButton, ViewButton });
            RemoveOptions(new List<ContextMenuController> { CutMni, CopyMni, PasteMni });
        }

        private void SetComboBox()
        {
            // The combo box gets a single "all" item, selected at start, so the first fill uses
            // GroupingType.All.
            SmartItem allItem = new SmartItem(RS.GRP_SL_ALL);
            AddItemToSmartComboBox(allItem);
            SmartComboBoxSelectedValue = allItem;

            ViewFilter allFilter = new ViewFilter { DisplayName = RS.GRP_SL_ALL };
            ViewFilter livingFilter = new ViewFilter { DisplayName = RS.GRP_SL_LIVING };
            ViewFilter bedFilter = new ViewFilter { DisplayName = RS.GRP_SL_BED };
            ViewFilter kitchenFilter = new ViewFilter { DisplayName = RS.GRP_SL_KITHCEN };
            ViewFilter bathFilter = new ViewFilter { DisplayName = RS.GRP_SL_BATH };
            ViewFilter utilityFilter = new ViewFilter { DisplayName = RS.GRP_SL_UTIL };
            ViewFilter garageFilter = new ViewFilter { DisplayName = RS.GRP_SL_GARAGE };
            ViewFilter attachedFilter = new ViewFilter { DisplayName = RS.GRP_SL_ATTACH };
            FilteredViews = new List<ViewFilter> { allFilter, livingFilter, bedFilter, kitchenFilter, bathFilter, utilityFilter, garageFilter, attachedFilter };
            CurrentViewFilter = allFilter;

            // These descriptions match the view filter names above, which lets
            // GetCurrentFilterType and FilterComboBoxSelectionChanged map a shown description back
            // to its GroupingType.
            _comboBoxRecords.Add(new GroupCodeRecord { Description = RS.GRP_SL_ALL, Type = GroupingType.All });
            _comboBoxRecords.Add(new GroupCodeRecord { Description = RS.GRP_SL_LIVING, Type = GroupingType.Living });
            _comboBoxRecords.Add(new GroupCodeRecord { Description = RS.GRP_SL_BED, Type = GroupingType.Bed });
            _comboBoxRecords.Add(new GroupCodeRecord { Description = RS.GRP_SL_KITHCEN, Type = GroupingType.Kitchen });
            _comboBoxRecords.Add(new GroupCodeRecord { Description = RS.GRP_SL_BATH, Type = GroupingType.Bath });
            _comboBoxRecords.Add(new GroupCodeRecord { Description = RS.GRP_SL_UTIL, Type = GroupingType.Util });
            _comboBoxRecords.Add(new GroupCodeRecord { Description = RS.GRP_SL_GARAGE, Type = GroupingType.Garage });
            _comboBoxRecords.Add(new GroupCodeRecord { Description = RS.GRP_SL_ATTACH, Type = GroupingType.Attached });
        }

        [CanBeNull]
        public EstGroupSLRow GetSelectedRow()
        {
            // Returns null unless exactly one row is selected, so a multi-selection yields no row.
            List<SmartListRow> rows = GetSelectedRows();
            if (rows != null && rows.Count == 1)
            {
                return rows[0] as EstGroupSLRow;
            }
            return null;
        }

        public void Save()
        {
            // Replaces any earlier selections; names are kept in display form, unlike deletes and
            // edits, which translate them back first.
            Selections = new ObservableCollection<GroupCodeRecord>();
            List<SmartListRow> rows = GetSelectedRows();
            if (rows != null)
            {
                foreach (EstGroupSLRow row in rows)
                {
                    Selections.Add(new GroupCodeRecord { Description = row.Name, Type = row.Type });
                }
            }
        }

        public void DeleteSelectedRows()
        {
            List<SmartListRow> rows = GetSelectedRows();
            if (rows != null)
            {
                ObservableCollection<GroupCodeSelectionItem> toDelete = new ObservableCollection<GroupCodeSelectionItem>();
                foreach (EstGroupSLRow row in rows)
                {
                    // Rows hold display names, so each is translated back to its stored
                    // description before the delete request.
                    string description = Xm8State.Translator.GrpDescFromDisplay(row.Name);
                    toDelete.Add(new GroupCodeSelectionItem { Description = description, Type = row.Type });
                }
                // On success the selection is cleared and the list reloaded with the current
                // filter; on failure the list is left as it was.
                GroupCodes.DeleteAsync(toDelete, success =>
                {
                    if (success)
                    {
                        ((List<object[]>)SelectedKeys).Clear();
                        FillSmartList(GetCurrentFilterType());
                    }
                });
            }
        }

        public void SaveAddEdit(GroupCodeViewModel model)
        {
            string description = Xm8State.Translator.GrpDescFromDisplay(model.Name.Trim());
            GroupingType type = model.SelectedType;
            GroupCodeRecord newGcr = new GroupCodeRecord { Description = description, Type = type };
            // An empty PreviousName marks a new code rather than an edit.
            if (model.PreviousName.Length == 0)
            {
                AddIfNotExist(newGcr);
                return;
            }
            // If neither the name nor the type changed, nothing is saved.
            if (model.PreviousName != description || model.PreviousType != model.SelectedType)
            {
                GroupCodeSelectionItem previous = new GroupCodeSelectionItem { Description = model.PreviousName, Type = model.PreviousType };
                ObservableCollection<GroupCodeSelectionItem> toDelete = new ObservableCollection<GroupCodeSelectionItem> { previous };
                // Edit is done as delete then add. If the new description is already taken by
                // another code, nothing is deleted and the old code stays.
                GroupCodes.ExistsAsync(description, exists =>
                {
                    // A match is ignored when it differs from the old name only by case, so
                    // renaming "Kitchen" to "KITCHEN" still goes ahead.
                    if (exists && string.Compare(model.PreviousName, description, StringComparison.OrdinalIgnoreCase) != 0)
                    {
                        return;
                    }
                    GroupCodes.DeleteAsync(toDelete, success =>
                    {
                        if (success)
                        {
                            // AddIfNotExist checks existence again after the delete before adding.
                            AddIfNotExist(newGcr);
                        }
                    });
                });
            }
        }

        /// <summary>
        /// Returns GroupingType.All when the combo box is hidden or its selected text matches no
        /// record; the match is case-sensitive.
        /// </summary>
        public GroupingType GetCurrentFilterType()
        {
            if (_comboBoxVisible)
            {
                foreach (GroupCodeRecord record in _comboBoxRecords)
                {
                    if (string.Compare(SmartComboBoxSelectedValue.Content, record.Description) == 0)
                    {
                        return record.Type;
                    }
                }
            }
            return GroupingType.All;
        }

        /// <summary>
        /// Sealed and empty: selecting in the smart combo box does nothing here; refiltering
        /// happens in FilterComboBoxSelectionChanged.
        /// </summary>
        public sealed override void SmartComboBoxSelectionChanged(string addedStr, string removedStr)
        {
        }

        /// <summary>
        /// A description with no matching record leaves the list unchanged.
        /// </summary>
        public override void FilterComboBoxSelectionChanged(string addedStr, string removedStr)
        {
            foreach (GroupCodeRecord record in _comboBoxRecords)
            {
                if (string.Compare(addedStr, record.Description) == 0)
                {
                    FillSmartList(record.Type);
                }
            }
        }

        private void AddIfNotExist(GroupCodeRecord gcr)
        {
            // An existing description means nothing is added and the list is not refreshed.
            GroupCodes.ExistsAsync(gcr.Description, exists =>
            {
                if (!exists)
                {
                    GroupCodes.AddAsync(gcr, success =>
                    {
                        if (success)
                        {
                            // The new code becomes the only selected key, matched on its
                            // description, before the reload.
                            SelectedKeys = new List<object[]> { new object[] { gcr.Description } };
                            FillSmartList(GetCurrentFilterType());
                        }
                    });
                }
            });
        }

        private void FillSmartList(GroupingType type)
        {
            // When GroupingRoutines.IsBathType accepts the type, all four bath variants are shown
            // together instead of the one type.
            if (GroupingRoutines.IsBathType(type))
            {
                InternalFill(new GroupingType[] { GroupingType.Bath3Q, GroupingType.MasterBath, GroupingType.Bath, GroupingType.BathHalf });
                return;
            }
            InternalFill(new GroupingType[] { type });
        }

        private void InternalFill(GroupingType[] types)
        {
            // A lone All type is sent as null instead of an array of types.
            bool allTypes = types.Length == 1 && types[0] == GroupingType.All;
            GroupCodes.GetSelectionItemsAsync(((Core.Interface.ITables.IBaseProfileTable)GroupCodes).Profile, allTypes ? null : types, items =>
            {
                if (items != null)
                {
                    if (Xm8State.Translator.TranslationActive)
                    {
                        // TranslatedItems rewrites each item's Description in place, so the loop
                        // below sees display names.
                        TranslatedItems(items);
                    }
                    List<string> descriptions = new List<string>();
                    List<SmartListRow> rows = new List<SmartListRow>();
                    foreach (GroupCodeSelectionItem item in items)
                    {
                        // Duplicate descriptions are dropped and the first item's type wins; two
                        // items named "Bath" with types Bath and BathHalf give one row typed Bath.
                        if (!descriptions.Contains(item.Description))
                        {
                            rows.Add(new EstGroupSLRow(item.Description, item.Type));
                            descriptions.Add(item.Description);
                        }
                    }
                    // With no rows, SetListData clears the list.
                    SetListData(rows);
                }
            });
        }

        private IEnumerable<GroupCodeSelectionItem> TranslatedItems(IEnumerable<GroupCodeSelectionItem> items)
        {
            List<GroupCodeSelectionItem> translated = new List<GroupCodeSelectionItem>();
            // Nothing is added to this dictionary, so the Contains check below never finds a
            // match.
            SysDictionary<string> seen = new SysDictionary<string>();
            foreach (GroupCodeSelectionItem item in items)
            {
                string description = item.Description;
                // Changes the caller's item, not a copy.
                item.Description = Xm8State.Translator.GrpDescToDisplay(description);
                if (!seen.Contains(item.Description))
                {
                    translated.Add(item);
                }
            }
            return translated;
        }

        /// <summary>
        /// Of these values, only SRT_IN_LIST is tested by this model.
        /// </summary>
        public enum GroupSLFlagBits
        {
            SRT_IN_LIST = 0,
            SRT_IN_FORM = 1,
            count = 2,
            // Named by 142 (Ixrerio.MP.EWD: the grouping pad's grouping list), which no version of the enum held; added at the end, no number moved.
            DoGroupingFlags = 3,
            // Named by 149 (Ixrerio.UI.EWD: the sketch room-type list), which no version of the enum held; added at the end, no number moved.
            NoRecordZero = 4,
        }
    }
}
