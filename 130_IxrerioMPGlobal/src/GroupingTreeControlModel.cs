/*
 * Builds the single-root item collection that a grouping tree control binds to, and records
 * whether the control lets the user pick one room or many. The constructor stores the root
 * grouping document, the disabled marks, the state and a fallback code, then converts the root
 * into a GroupingTreeItem. SelectedGroup and SelectedGroupItems are left for the view to fill.
 */
using System;
using System.Collections.ObjectModel;
using System.Windows.Controls;
using Core.Sys;
using Ixrerio.Busi.EstimateData;
using Ixrerio.Data;
using Ixrerio.Data.ProjDoc;
using Ixrerio.Interface.ITables;
using Ixrerio.MP.Global.Model;
using Ixrerio.MP.Global;

namespace Ixrerio.MP.Global
{
    public class GroupingTreeControlModel : IModel
    {
        internal ObservableCollection<GroupingTreeItem> GroupItems { get; private set; }
        public GroupingTreeItem SelectedGroup { get; set; }
        public ObservableCollection<object> SelectedGroupItems { get; set; }
        public SelectionMode RoomSelectionMode { get; private set; }

        private GroupingDoc       _rootGroup;
        private GroupMarks _disabledMarks;
        private IXm8State         _xm8State;
        private string            _rootGroupCode;

        public GroupingTreeControlModel(GroupingDoc rootGroup, GroupMarks disabledMarks, IXm8State xm8State, string rootGroupCode, bool multipleSelectionMode)
        {
            _rootGroup      = rootGroup;
            _disabledMarks  = disabledMarks;
            _xm8State       = xm8State;
            _rootGroupCode  = rootGroupCode;
            // Extended lets the user add items to the selection with keyboard modifiers; Single
            // allows one item at a time.
            RoomSelectionMode = multipleSelectionMode ? SelectionMode.Extended : SelectionMode.Single;
            InitializeGroupItems();
        }

        private void InitializeGroupItems()
        {
            GroupItems = new ObservableCollection<GroupingTreeItem>();
            GroupItems.Add(GroupingTreeItem.FromGroupingDoc(_rootGroup, _xm8State, _disabledMarks));
            // A root whose GroupName is null or empty is labelled with the root group code passed
            // to the constructor.
            if (GroupItems.Count > 0 && string.IsNullOrEmpty(GroupItems[0].GroupName))
            {
                GroupItems[0].GroupName = _rootGroupCode;
            }
        }
    }
}
