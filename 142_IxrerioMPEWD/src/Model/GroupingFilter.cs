/*
 * Narrows a list of grouping IDs using a user checklist keyed on each group's room name or room
 * type, as FilterType chooses. Setting UnfilteredGroupIds discards both checklists and keeps their
 * dictionaries as the previous ticks. The next read of FilterItems or GetFilteredGroupIds rebuilds
 * only the checklist for the current FilterType: one item per distinct non-empty description,
 * taking the earlier tick where the description matches. GetFilteredGroupIds then keeps each ID
 * whose description's item is ticked. Each checklist is an ObservableCollection for display, plus
 * a dictionary holding the same item objects for lookup by description.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;

using Core.Data.Estimation;
using Core.Sys;
using Ixrerio.Busi.EstimateData;
using Ixrerio.Data.ProjDoc;

namespace Ixrerio.MP.EWD.Model
{
    public class GroupingFilter
    {
        /// <summary>
        /// Chooses how a group ID becomes a checklist key: RoomName through GetRoomName, RoomType
        /// through GetRoomType.
        /// </summary>
        public enum GroupingFilterType
        {
            RoomName,
            RoomType
        }

        // Instance Variables
        [NotNull] private readonly EstData _ed;
        /// <summary>
        /// Null until first set; the setter stores its own copy and turns null into an empty list.
        /// </summary>
        private IList<int> _unfilteredGroupIds;
        /// <summary>
        /// Lookup by description into the same item objects held in _filterItemsByRoomName; null
        /// while that checklist is not built.
        /// </summary>
        private IDictionary<string, GroupingFilterOptionsItem> _filterItemsByRoomNameHash;
        private ObservableCollection<GroupingFilterOptionsItem> _filterItemsByRoomName;
        private IDictionary<string, GroupingFilterOptionsItem> _filterItemsByRoomTypeHash;
        private ObservableCollection<GroupingFilterOptionsItem> _filterItemsByRoomType;
        /// <summary>
        /// Checklist dictionaries from before the last change of UnfilteredGroupIds, read only for
        /// their IsFiltered ticks when a checklist is rebuilt.
        /// </summary>
        private IDictionary<string, GroupingFilterOptionsItem> _oldFilterItemsByRoomName = new Dictionary<string, GroupingFilterOptionsItem>();
        private IDictionary<string, GroupingFilterOptionsItem> _oldFilterItemsByRoomType = new Dictionary<string, GroupingFilterOptionsItem>();

        // Instance Properties
        public GroupingFilterType FilterType { get; set; }
        public IList<int> UnfilteredGroupIds
        {
            get { return _unfilteredGroupIds; }
            set
            {
                // Copying keeps later changes to the caller's list from reaching this filter.
                _unfilteredGroupIds = (value == null) ? new List<int>() : new List<int>(value);

                // Update oldFilterItems
                if (_filterItemsByRoomNameHash != null) _oldFilterItemsByRoomName = _filterItemsByRoomNameHash;
                // A null hash means that checklist was never built since the last change, so the
                // previously remembered ticks stay in place and survive two ID changes with no
                // rebuild between them.
                if (_filterItemsByRoomTypeHash != null) _oldFilterItemsByRoomType = _filterItemsByRoomTypeHash;

                // Clear the filterItems to rebuild them the next time they are referenced.
                ClearFilterItems();
            }
        }
        /// <summary>
        /// Changing FilterType clears nothing, so the other type's checklist is built from the same
        /// IDs when it is first read.
        /// </summary>
        public ObservableCollection<GroupingFilterOptionsItem> FilterItems
        {
            get
            {
                ObservableCollection<GroupingFilterOptionsItem> output = null;

                if (FilterType == GroupingFilterType.RoomName) output = FilterItemsByRoomName;
                if (FilterType == GroupingFilterType.RoomType) output = FilterItemsByRoomType;

                // Both properties build their checklist when it is missing, so output stays null
                // only when FilterType holds a value outside the two named ones.
                if (output == null)
                {
                    throw new InvalidOperationException();
                }

                return output;
            }
        }

        // Instance Constructors
        private GroupingFilter()
        {
            // not for public use
        }
        public GroupingFilter(EstData ed)
            : this()
        {
            if (ed == null) throw new ArgumentNullException("ed");

            _ed = ed;
        }
        /// <summary>
        /// The ID list and every built checklist item are duplicated, so ticks in the copy are
        /// independent, while the EstData is shared.
        /// </summary>
        public GroupingFilter(GroupingFilter original)
        {
            if (original == null) throw new ArgumentNullException("original");

            _ed = original._ed;

            FilterType = original.FilterType; // copy filterType first so the clearFilterItems works correctly!

            // Copy Unfiltered rooms 1 deep
            if (original.UnfilteredGroupIds != null) UnfilteredGroupIds = new List<Int32>(original.UnfilteredGroupIds);


            // Reading the original's FilterItems builds its checklist for the current FilterType
            // if it is not built yet; the other type's checklist is copied only if already built.
            // The copy gets cloned items so ticking in one filter does not change the other.
            ObservableCollection<GroupingFilterOptionsItem> originalCurrentItems = original.FilterItems;
            // Checks the field, not the property, so an unbuilt checklist is not generated just to
            // be copied; the copy's remembered ticks start empty.
            if (original._filterItemsByRoomName != null)
            {
                List<GroupingFilterOptionsItem> _newList = new List<GroupingFilterOptionsItem>(original.FilterItemsByRoomName.Count);
                Dictionary<string, GroupingFilterOptionsItem> _newHash = new Dictionary<string, GroupingFilterOptionsItem>(original.FilterItemsByRoomName.Count);
                foreach (GroupingFilterOptionsItem item in original.FilterItemsByRoomName)
                {
                    GroupingFilterOptionsItem newItem = item.Clone();
                    _newList.Add(newItem);
                    // Descriptions are unique within a built checklist, so Add meets no duplicate
                    // key here.
                    _newHash.Add(newItem.Description, newItem);
                }
                FilterItemsByRoomName = new ObservableCollection<GroupingFilterOptionsItem>(_newList);
                _filterItemsByRoomNameHash = _newHash;
            }

            if (original._filterItemsByRoomType != null)
            {
                List<GroupingFilterOptionsItem> _newList = new List<GroupingFilterOptionsItem>(original.FilterItemsByRoomType.Count);
                Dictionary<string, GroupingFilterOptionsItem> _newHash = new Dictionary<string, GroupingFilterOptionsItem>(original.FilterItemsByRoomType.Count);
                foreach (GroupingFilterOptionsItem item in original.FilterItemsByRoomType)
                {
                    GroupingFilterOptionsItem newItem = item.Clone();
                    _newList.Add(newItem);
                    _newHash.Add(newItem.Description, newItem);
                }
                FilterItemsByRoomType = new ObservableCollection<GroupingFilterOptionsItem>(_newList);
                _filterItemsByRoomTypeHash = _newHash;
            }
            
        }

        // Instance Methods
        public IList<Int32> GetFilteredGroupIds()
        {
            // For example, IDs 5, 7 and 9 named Kitchen, Bath and Kitchen, with only Bath
            // unticked, give 5 and 9.
            if (FilterType == GroupingFilterType.RoomName)
            {
                return GetFilteredGroupIds(FilterItemsByRoomName, _filterItemsByRoomNameHash, GetRoomName);
            }
            if (FilterType == GroupingFilterType.RoomType)
            {
                return GetFilteredGroupIds(FilterItemsByRoomType, _filterItemsByRoomTypeHash, GetRoomType);
            }

            // Reached only when FilterType holds a value outside the two named ones.
            throw new InvalidOperationException();
        }
        private IList<Int32> GetFilteredGroupIds(IEnumerable<GroupingFilterOptionsItem> filterItems, IDictionary<string, GroupingFilterOptionsItem> hash, Func<Int32, string> getDescriptionMethod)
        {
            if (hash == null) throw new ArgumentNullException("hash");
            if (filterItems == null) throw new ArgumentNullException("filterItems");
            if (getDescriptionMethod == null) throw new ArgumentNullException("getDescriptionMethod");

            var filteredIds = new List<Int32>();

            // The result keeps the order of UnfilteredGroupIds and repeats any repeated ID; an ID
            // whose description is null, empty or missing from the checklist is dropped.
            if (UnfilteredGroupIds != null)
            {
                foreach (Int32 groupId in UnfilteredGroupIds)
                {
                    string description = getDescriptionMethod(groupId);

                    if (String.IsNullOrEmpty(description) == false && hash.ContainsKey(description) && hash[description].IsFiltered)
                        filteredIds.Add(groupId);
                }
            }

            return filteredIds;
        }

        /// <summary>
        /// Only the fields are nulled; the property getters rebuild on the next read.
        /// </summary>
        private void ClearFilterItems()
        {
            _filterItemsByRoomNameHash = null;
            FilterItemsByRoomName = null;
            _filterItemsByRoomTypeHash = null;
            FilterItemsByRoomType = null;
        }

        private ObservableCollection<GroupingFilterOptionsItem> FilterItemsByRoomName
        {
            get
            {
                // GenerateFilterItems builds the checklist for the current FilterType; the callers
                // here read this property only when that type is RoomName.
                if (_filterItemsByRoomName == null) GenerateFilterItems();
                return _filterItemsByRoomName;
            }
            set { _filterItemsByRoomName = value; }
        }
        private ObservableCollection<GroupingFilterOptionsItem> FilterItemsByRoomType
        {
            get
            {
                if (_filterItemsByRoomType == null) GenerateFilterItems();
                return _filterItemsByRoomType;
            }
            set { _filterItemsByRoomType = value; }
        }

        private void GenerateFilterItems()
        {
            // A fresh dictionary each time, so earlier item objects are not reused; only their
            // ticks are read through the old dictionary.
            if (FilterType == GroupingFilterType.RoomName)
            {
                _filterItemsByRoomNameHash = new Dictionary<string, GroupingFilterOptionsItem>(); 
                FilterItemsByRoomName = GenerateFilterItems(_filterItemsByRoomNameHash, _oldFilterItemsByRoomName, GetRoomName);
            }
            else if (FilterType == GroupingFilterType.RoomType)
            {
                _filterItemsByRoomTypeHash = new Dictionary<string, GroupingFilterOptionsItem>();
                FilterItemsByRoomType = GenerateFilterItems(_filterItemsByRoomTypeHash, _oldFilterItemsByRoomType, GetRoomType);
            }
            else
            {
                throw new InvalidOperationException();
            }
        }
        private ObservableCollection<GroupingFilterOptionsItem> GenerateFilterItems(IDictionary<string, GroupingFilterOptionsItem> hash, IDictionary<string, GroupingFilterOptionsItem> oldItems,
            Func<Int32, string> getDescriptionMethod)
        {
            if (hash == null) throw new ArgumentNullException("hash");
            if (getDescriptionMethod == null) throw new ArgumentNullException("getDescriptionMethod");

            var list = new List<GroupingFilterOptionsItem>();

            if (UnfilteredGroupIds != null)
            {
                foreach (Int32 groupId in UnfilteredGroupIds)
                {
                    string description = getDescriptionMethod(groupId);

                    // Skips groups with no description and any description already added, so
                    // several groups sharing a name share one item.
                    if (string.IsNullOrEmpty(description) == false && hash.ContainsKey(description) == false)
                    {
                        // A known description keeps its earlier tick, and a new one starts ticked
                        // so that new groups pass by default. With old ticks {Kitchen: false} and
                        // new IDs named Kitchen and Office, Kitchen stays unticked and Office is
                        // ticked.
                        if (oldItems != null && oldItems.ContainsKey(description))
                        {
                            var newItem = new GroupingFilterOptionsItem(description, oldItems[description].IsFiltered);
                            hash.Add(description, newItem);
                            list.Add(newItem);
                        }
                        else
                        {
                            var newItem = new GroupingFilterOptionsItem(description, true);
                            hash.Add(description, newItem);
                            list.Add(newItem);
                        }
                    }
                }
            }
            // Sorted with string.CompareTo, a culture-sensitive comparison, so the display order
            // does not follow the ID order.
            list.Sort(CompareFilterItems);

            return new ObservableCollection<GroupingFilterOptionsItem>(list);
        }
        private int CompareFilterItems(GroupingFilterOptionsItem left, GroupingFilterOptionsItem right)
        {
            return left.Description.CompareTo(right.Description);
        }

        private string GetRoomName(int groupId)
        {
            string description = null;

            // The root group is described by the project code instead of a GroupingDoc
            // description.
            if (groupId == _ed.RootGrpID)
            {
                description = _ed.Info.ProjCode;
            }
            else
            {
                GroupingDoc group;
                _ed.Get(groupId, out group);
                // If group comes back null, the description stays null and the callers skip this
                // ID.
                if (group != null)
                {
                    description = _ed.Xm8State.Translator.GrpDescToDisplay(group.Desc);
                }
            }
            return description;
        }
        private string GetRoomType(int groupId)
        {
            string description = null;

            var helper = new GroupingRoutines();
            // The root group is described as the Project grouping type.
            if (groupId == _ed.RootGrpID)
            {
                description = helper.GetUIName(GroupingType.Project);
            }
            else
            {
                GroupingDoc group;
                _ed.Get(groupId, out group);
                if (group != null)
                {
                    description = helper.GetUIName(group.Type);
                }
            }
            return description;
        }


        /// <summary>
        /// Same result as the copy constructor.
        /// </summary>
        [NotNull]
        public GroupingFilter Clone()
        {
            return new GroupingFilter(this);
        }
    }
}
