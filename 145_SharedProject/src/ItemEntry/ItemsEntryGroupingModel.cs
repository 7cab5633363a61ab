/*
 * Keeps a tree of item groups built from the grouping documents of _xm8ItemEntryOps, a current
 * group inside it, and a cached flat list of groups to show. Groups makes that list from the
 * current group by running the optional filter visitor, then the injected flattener, then
 * selection, item and leaf filters. Moving, filtering, reloading and rebuilding reset the cache,
 * so the next read recomputes it. A sketch selection notifier, when one is given, pushes selected
 * group ids in through SelectedGroupsUpdated until Dispose unsubscribes.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace Shared.Project.ItemEntry
{
    using ProjDoc = Ixrerio.Data.ProjDoc;

    public class ItemsEntryGroupingModel : ISelectedGroupsObserver, IDisposable
    {
        /// <summary>
        /// Neither this nor ShowOnlySelectedLeavesIfSelected clears the cached list, so a change
        /// shows only after something else resets _groups.
        /// </summary>
        public bool ShowEmptyLeaves { get; set; }
        public bool ShowOnlySelectedLeavesIfSelected { get; set; }
        public Data.ItemsGroup CurrentGroup { get; private set; }

        /// <summary>
        /// Prefers the first direct subgroup marked IsMainLevel, falls back to the first subgroup,
        /// and is null when CurrentGroup has no subgroups.
        /// </summary>
        public Data.ItemsGroup DefaultLevel
        {
            get
            {
                List<Data.ItemsGroup> subGroups = CurrentGroup.SubGroups;
                return subGroups.FirstOrDefault(group => group.IsMainLevel) ??
                       subGroups.FirstOrDefault();
            }
        }

        /// <summary>
        /// Computed once and cached in _groups until a reset. The done flag records whether a
        /// stricter filter already ran; empty leaves are dropped only when none did and
        /// ShowEmptyLeaves is false. For example, with no filter text, no selection and
        /// ShowEmptyLeaves false, an empty leaf is removed but an empty non-leaf stays.
        /// </summary>
        public IReadOnlyList<Data.ItemsGroup> Groups
        {
            get
            {
                if (_groups == null)
                {
                    IEnumerable<Data.ItemsGroup> groups;
                    bool done;
                    if (!string.IsNullOrEmpty(_filterText))
                    {
                        Data.ItemsGroup resultGroup = new Data.ItemsGroupFilterVisitor(_xm8ItemEntryOps, _filterText, _translator).Visit(CurrentGroup);
                        groups = FlattenGroup(resultGroup);
                    }
                    else
                        groups = FlattenGroup(CurrentGroup);

                    done = ShowEmptyLeaves;
                    // Selection narrowing applies only when the first selected id is not a sketch
                    // level; then only groups whose id is in the selection remain.
                    if (ShowOnlySelectedLeavesIfSelected && _selectedGroups != null && _selectedGroups.Any() && !_xm8ItemEntryOps.IsSketchLevel(_selectedGroups.First()))
                    {
                        groups = groups.Where(group => _selectedGroups.Contains(group.GroupId));
                        done = true;
                    }

                    if (!string.IsNullOrEmpty(_filterText))
                    {
                        groups = groups.Where(group => group.ItemsList.Any());
                        done = true;
                    }

                    if (!done)
                        groups = groups.Where(group => !IsGroupLeaf(group) || group.ItemsList.Any());

                    _groups = groups.ToList();
                }

                return _groups;
            }
        }

        private global::Xm8Operations.IXm8ItemEntryOperations _xm8ItemEntryOps;
        private Jalterel.Core.Pricelist.ITranslator _translator;
        private IDisposable _selectedGroupsUnsubscriber;
        private string _filterText;
        private IEnumerable<int> _selectedGroups;
        /// <summary>
        /// Root of the whole tree, which MoveToSubgroup and ReloadGroupItems search by id and
        /// RebuildFullTree replaces.
        /// </summary>
        private Data.ItemsGroup _rootGroup;
        private IItemsGroupFlattener _flattener;
        private List<Data.ItemsGroup> _groups;

        /// <summary>
        /// Shares the other model's operations, translator and tree but passes no notifier, so this
        /// copy gets no selection updates.
        /// </summary>
        public ItemsEntryGroupingModel(int groupId, ItemsEntryGroupingModel model, IItemsGroupFlattener flattener = null) : this(model._xm8ItemEntryOps, model._translator, null, flattener ?? model._flattener, model._rootGroup)
        {
            MoveToSubgroup(groupId);
        }

        public ItemsEntryGroupingModel(Data.ItemsGroup group, ItemsEntryGroupingModel model, IItemsGroupFlattener flattener = null) : this(model._xm8ItemEntryOps, model._translator, null, flattener ?? model._flattener, model._rootGroup)
        {
            CurrentGroup = group;
        }

        public ItemsEntryGroupingModel(global::Xm8Operations.IXm8ItemEntryOperations xm8ItemEntryOps, Jalterel.Core.Pricelist.ITranslator translator, ISketchSelectionNotifier sketchSelectionNotifier, IItemsGroupFlattener flattener = null, Data.ItemsGroup rootGroup = null)
        {
            _xm8ItemEntryOps = xm8ItemEntryOps;
            _translator = translator;
            _rootGroup = rootGroup;
            CurrentGroup = rootGroup;
            _flattener = flattener;
            
            // CurrentGroup is still null here, so RebuildFullTree skips its lookup, and its
            // returned root, or null if group 1 can't be read, becomes current.
            if (rootGroup == null)
                CurrentGroup = RebuildFullTree();
            _selectedGroupsUnsubscriber = sketchSelectionNotifier?.RegisterSelectedGroupsObserver(this);
        }
        /// <summary>
        /// Searches the current tree first and rebuilds it only on a miss, so groups added since
        /// the last build can still be found; a second miss throws.
        /// </summary>
        public void MoveToSubgroup(int groupId)
        {
            Data.FindItemsGroupVisitor visitor = new Data.FindItemsGroupVisitor(groupId);
            Data.ItemsGroup group = visitor.Visit(_rootGroup);
            if (group == null)
            {
                RebuildFullTree();
                group = visitor.Visit(_rootGroup);
                if (group == null)
                    throw new InvalidOperationException($"The group id ({groupId}) supplied did not correspond to an actual group, even after the tree was reloaded");
            }
            CurrentGroup = group;
            _groups = null;
        }

        public void FilterCurrent(string filterText)
        {
            _filterText = filterText;
            _groups = null;
        }

        /// <summary>
        /// Refreshes the group's items, name, folder flag and document in place, and does nothing
        /// for a null group or an unreadable id.
        /// </summary>
        public void ReloadGroupItems(Data.ItemsGroup group)
        {
            if (group == null)
                return;
            if (!_xm8ItemEntryOps.GetGroupingDoc(group.GroupId, out ProjDoc.GroupingDoc groupXm8Doc))
                return;
            group.UpdateItems(groupXm8Doc.Items);
            group.GroupName = GetGroupName(groupXm8Doc);
            group.IsFolder = IsFolder(groupXm8Doc);
            group.GroupingDoc = groupXm8Doc;
            FilterCurrent(_filterText);
        }
        public void ReloadGroupItems(int groupId)
        {
            Data.ItemsGroup group = new Data.FindItemsGroupVisitor(groupId).Visit(_rootGroup);
            ReloadGroupItems(group);
        }

        /// <summary>
        /// Builds depth-first, so each parent is created with its finished child list. levelCode
        /// carries the code of the nearest sketch-level group, the group itself included; under a
        /// depth-1 sketch level with code A, its depth-3 grandchildren get ParentLevelGroupCode A.
        /// </summary>
        private Data.ItemsGroup Build(ProjDoc.GroupingDoc groupDoc, int depth = 0, string levelCode = null)
        {
            List<Data.ItemsGroup> childGroups = new List<Data.ItemsGroup>();
            if (_xm8ItemEntryOps.IsSketchLevel(groupDoc.ID))
                levelCode = groupDoc.Code;
            
            if (groupDoc.GetFirst(out ProjDoc.GroupingDoc childGroupDoc))
                do
                {
                    Data.ItemsGroup child = Build(childGroupDoc, depth + 1, levelCode);
                    childGroups.Add(child);
                }
                while (groupDoc.GetNext(ref childGroupDoc));

            Data.ItemsGroup group = new Data.ItemsGroup(_xm8ItemEntryOps, groupDoc.Items, childGroups)
            {
                GroupName = GetGroupName(groupDoc),
                GroupId = groupDoc.ID,
                IsFolder = IsFolder(groupDoc),
                Depth = depth,
                Code = groupDoc.Code,
                ParentLevelGroupCode = levelCode,
                GroupingDoc = groupDoc
            };

            // Parent links are weak, so a child does not keep its parent reachable.
            foreach (Data.ItemsGroup child in childGroups)
                child.Parent = new WeakReference<Data.ItemsGroup>(group);
            return group;
        }

        /// <summary>
        /// Uses Desc unless it is null or whitespace, else Code, and passes the result through the
        /// translator when there is one.
        /// </summary>
        private string GetGroupName(ProjDoc.GroupingDoc grp)
        {
            string name = string.IsNullOrWhiteSpace(grp.Desc) ? grp.Code : grp.Desc;
            return _translator == null ? name : _translator.GrpDescToDisplay(name);
        }

        /// <summary>
        /// A sketch level deeper than level 2 is never a folder. Otherwise Room groups are folders
        /// when Count is above zero or their level is at most 2, so a Room at level 3 with Count 0
        /// is not; every other source is a folder.
        /// </summary>
        private bool IsFolder(ProjDoc.GroupingDoc grp)
        {
            bool isLevel1 = _xm8ItemEntryOps.IsSketchLevel(grp.ID);
            bool isLevel2 = _xm8ItemEntryOps.GetItemGroupLevel(grp) <= 2;

            // folders below level 2 are invalid
            if (isLevel1 && !isLevel2)
                return false;

            switch (grp.Source)
            {
                case Jalterel.Core.Project.GroupingSource.Room:
                    return grp.Count > 0 || isLevel2;
                case Jalterel.Core.Project.GroupingSource.BuildingDetail:
                    return true;
                case Jalterel.Core.Project.GroupingSource.Package:
                default:
                    return true;
            }
        }
        /// <summary>
        /// Reads group 1 as the root; on failure it logs and returns null, leaving the old tree and
        /// CurrentGroup untouched.
        /// </summary>
        public Data.ItemsGroup RebuildFullTree()
        {
            if (!_xm8ItemEntryOps.GetGroupingDoc(1, out ProjDoc.GroupingDoc rootGrp))
            {
                IoC.IoCContainer.Instance.Resolve<Logging.IMobileLogger>().Log(Logging.MessageLevel.Critical, Logging.MessageSensitivity.Anonymous, "Tried to get group 1 when building tree. But failed");
                return null;
            }

            _rootGroup = Build(rootGrp);
            _rootGroup.GroupName = _xm8ItemEntryOps.EDPL.ED.EstimateDoc.Info.ProjCode;
            // The rebuilt tree holds new objects, so the current group is found again by id; if
            // that id is gone, CurrentGroup becomes null.
            if (CurrentGroup != null)
            {
                Data.FindItemsGroupVisitor visitor = new Data.FindItemsGroupVisitor(CurrentGroup.GroupId);
                CurrentGroup = visitor.Visit(_rootGroup);
                _groups = null;
            }

            return _rootGroup;
        }

        List<Data.ItemsGroup> FlattenGroup(Data.ItemsGroup group)
        {
            return _flattener.Flatten(group).ToList();
        }

        public bool IsGroupLeaf(Data.ItemsGroup group)
        {
            return _flattener.IsGroupLeaf(group);
        }

        /// <summary>
        /// Stores the pushed ids; the cached list is reset only when selection narrowing is on and
        /// RebuildFullTree runs with a non-null CurrentGroup.
        /// </summary>
        public void SelectedGroupsUpdated(IEnumerable<int> newSelectedGroups)
        {
            _selectedGroups = newSelectedGroups;
            if (ShowOnlySelectedLeavesIfSelected)
                RebuildFullTree();
        }

        public void Dispose()
        {
            _selectedGroupsUnsubscriber?.Dispose();
        }
    }
}
