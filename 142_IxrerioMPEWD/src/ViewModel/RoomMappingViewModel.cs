/*
 * Lets the user pair groups from an imported grouping tree with groups from the project's existing
 * tree, then run the import using those pairs. The constructor wraps both groupings in
 * GroupMappingItem trees, and the row-click handlers link a leaf import item and an existing item
 * to each other in both directions. The OK command turns the existing tree into an imported-ID to
 * existing-ID map and the import tree into a list of room names to import. It passes both to the
 * importer, then saves the pairs as a dated record in the project's mapping history.
 * DoPreviousMapping turns that history into text for the ShowPreviousMappings event.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows.Input;
using Core.Data;
using Core.Data.Res;
using Core.MP.XactNet;
using Core.Sys;
using Core.Sys.MVVM;
using Ixrerio.Busi;
using Ixrerio.Busi.Transfer;
using Ixrerio.Data.ProjDoc;
using Ixrerio.Data.Res;
using Ixrerio.MP.EWD.Model;
using System.Text;
using Ixrerio.Data.ProjPLShared;
using RS = Ixrerio.Data.Res.RS;

namespace Ixrerio.MP.EWD.ViewModel
{
    public class RoomMappingViewModel : ViewModelBase<ViewModelBaseEventArgs>
    {
        /// <summary>
        /// Set only by Close and exposed through OKPressed, so it stays false after Cancel or if
        /// the view model is finished without either command.
        /// </summary>
        private bool _okPressed;
        private readonly RoomMappingModel _model;
        protected SVMImport _importer;
        private GroupMappingItem _selectedImportGroup;
        private GroupMappingItem _selectedExistingGroup;

        public RoomMappingViewModel([NotNull] RoomMappingModel mappingModel, SVMImport importer)
        {
            _model = mappingModel;
            _importer = importer;
            // The import runs before Close(true), so ImportStatus is set and the mapping record
            // that Save writes matches the pairs used for the import. If ImportAndMap throws,
            // Close is not reached and nothing is saved.
            OkCommand = new RelayCommand(() =>
                                             {
                                                 ImportStatus = ImportAndMap();
                                                 Close(true);
                                             });
            CancelCommand = new RelayCommand(() => Close(false));

            // Each root constructor walks its whole grouping document, so both trees are complete
            // before any selection happens.
            this.ImportGroupRoot = new GroupMappingItem(_model.ImportGrouping);
            ExistingGroupRoot = new GroupMappingItem(_model.ExistingGrouping);
            // Each collection holds only its root item, and GetGroupIDMap and GroupCount depend on
            // that.
            ImportGroupCollection = new ObservableCollection<GroupMappingItem>{this.ImportGroupRoot};
            ExistingGroupCollection= new ObservableCollection<GroupMappingItem>{this.ExistingGroupRoot};

            this.PreviousMappingCommand = new RelayCommand(DoPreviousMapping);
        }

        [NotNull]
        public GroupMappingItem ImportGroupRoot { get; private set; }

        public ImportStatus ImportStatus { get; protected set; }

        [NotNull]
        public GroupMappingItem ExistingGroupRoot { get; private set; }

        [CanBeNull]
        public GroupMappingItem SelectedImportGroup
        {
            get { return _selectedImportGroup; }
            set 
                    {
                        // Returning on the same reference avoids raising a change notification
                        // when the selection did not change.
                        if (_selectedImportGroup == value)
                            return;

                        _selectedImportGroup = value;
                        OnChange("SelectedImportGroup");
                    }
        }

        [CanBeNull]
        public GroupMappingItem SelectedExistingGroup
        {
            get { return _selectedExistingGroup; }
            set 
                    {
                        if (_selectedExistingGroup == value)
                            return;

                        _selectedExistingGroup = value;
                        OnChange("SelectedExistingGroup");
                    }
        }

        [NotNull]
        public ObservableCollection<GroupMappingItem> ImportGroupCollection { get; private set; }

        [NotNull]
        public ObservableCollection<GroupMappingItem> ExistingGroupCollection { get; private set; }

        public event Action<string> ShowPreviousMappings;

        [NotNull]
        public ICommand OkCommand { get; private set; }

        [NotNull]
        public ICommand CancelCommand { get; private set; }

        [NotNull]
        public ICommand PreviousMappingCommand { get; private set; }

        public void ImportRowClicked()
        {
            if (this.SelectedImportGroup == null)
                return;

            // Clicking an import row removes its current pairing, and the partner's back-link with
            // it, before any existing row is chosen.
            ClearMapping(this.SelectedImportGroup);
        }

        public void ExistingRowClicked()
        {
            // Only leaf import groups can be paired; clicking an existing row while a parent
            // import group is selected does nothing.
            if (this.SelectedImportGroup == null || !this.SelectedImportGroup.IsLeafGroup)
                return;

            // Clearing both sides first keeps each pairing one-to-one. The import item's old
            // partner and the existing item's old partner both lose their back-links. When the
            // pair is already linked, clearing is skipped and the same links are simply set again.
            if (this.SelectedImportGroup.MappedRoom != this.SelectedExistingGroup)
            {
                ClearMapping(this.SelectedImportGroup);
                ClearMapping(this.SelectedExistingGroup);
            }

            // Both directions are assigned. Setting a non-null MappedRoom also turns ImportRoom on
            // for each item.
            this.SelectedImportGroup.MappedRoom = this.SelectedExistingGroup;
            this.SelectedExistingGroup.MappedRoom = this.SelectedImportGroup;            
        }

        public ImportStatus ImportAndMap()
        {
            // The map is built from the existing side, starting at the existing root, which is the
            // collection's first item.
            SysSortedList<int,int> groupMap = ExistingGroupCollection != null ? GetGroupIDMap(ExistingGroupCollection[0]) : null; 

            // get the list of room names to import
            var roomsToImport = GetRoomsToImport(ImportGroupRoot);
            int[] partRMTypes;//(not used from here)
            string[] partIDKeys;//(not used from here)
            bool forceUpdateOfLineItemsFromMSM;//(not used from here)

            // The importer's status is returned unchanged. OkCommand stores it as ImportStatus.
            ImportStatus status = _importer.ImportItemsFromXML(_importer.EDPL,groupMap, roomsToImport, out partRMTypes, out partIDKeys,out forceUpdateOfLineItemsFromMSM);

            return status;
        }

        /// <summary>
        /// Walks the tree depth-first and adds a node's name before the names of its descendants.
        /// The recursion does not look at a parent's flag. For example, if group A has ImportRoom
        /// off but its child A1 has been turned back on, the result still contains A1.
        /// </summary>
        public List<string> GetRoomsToImport(GroupMappingItem groupMappingItem)
        {
            List<string> roomsToImport = new List<string>();

            if (groupMappingItem.ImportRoom)
                roomsToImport.Add(groupMappingItem.RoomName);

            if (groupMappingItem.Groups != null)
            {
                foreach (GroupMappingItem subItem in groupMappingItem.Groups)
                {
                    var subItemRooms = GetRoomsToImport(subItem);
                    foreach (string subItemRoom in subItemRooms)
                        roomsToImport.Add(subItemRoom);
                }
            }
            return roomsToImport;
        }

        private static void ClearMapping([NotNull] GroupMappingItem mappedItem)
        {
            // Unlinks the partner's back-reference as well as this item's own link, so neither
            // side is left pointing at the other.
            GroupMappingItem itemToClear = mappedItem.MappedRoom;
            if (itemToClear != null)
                itemToClear.MappedRoom = null;
            mappedItem.MappedRoom = null;
        }

        private void DoPreviousMapping()
        {
            var stringBuilder = new StringBuilder();

            // The mapping history lives on the project document, reached by casting the model's
            // ED.
            var mappings = ((ProjectDoc)_model.ED).MSMImport.MSMMappings;

            Func<XWDateTime, string> importText = RS.IMPORT_WITH_LABEL;

            string importName = RS.IMPORT_NAME;
            string existingName = RS.EXISTING_NAME;
            // Dash lines the same length as each column heading act as underlines.
            string importNameLine = new string('-', importName.Length);
            string existingNameLine = new string('-', existingName.Length);

            MSMMappingDoc mappingDoc;

            if (mappings.GetFirst(out mappingDoc))
            {
                do
                {
                    // Each stored mapping record starts with its date line and a separator line.
                    stringBuilder.AppendLine(importText(mappingDoc.MAPPING_DATE))
                        .AppendLine("----------------------------");
                    string oldParent = string.Empty;
                    MSMMapDoc mapDoc = new MSMMapDoc();

                    if (mappingDoc.GetFirst(out mapDoc))
                    {
                        do
                        {
                            string parentName = mapDoc.PARENT_NAME;

                            // A parent heading and its column headers are written whenever the
                            // parent name differs from the previous entry's. Save records entries
                            // depth-first, so one parent can get more than one heading if a nested
                            // group's entries fall between its children.
                            if (string.Compare(parentName, oldParent, StringComparison.InvariantCulture) != 0)
                            {
                                stringBuilder.AppendLine()
                                    .AppendLine(mapDoc.PARENT_NAME)
                                    .AppendLine()
                                    .Append("\t ")
                                    .Append(importName)
                                    .Append(" \t\t ")
                                    .AppendLine(existingName)
                                    .Append("\t ")
                                    .Append(importNameLine)
                                    .Append(" \t\t ")
                                    .AppendLine(existingNameLine);
                                oldParent = parentName;
                            }

                            // Each pair is written as one tab-separated line, with the import name
                            // first and the existing name after a dash marker.
                            stringBuilder.AppendLine("\t " + mapDoc.IMPORT_NAME + "\t\t" + "----" + "\t  " + mapDoc.Existing_NAME);
                        } while (mappingDoc.GetNext(mapDoc, out mapDoc));
                    }

                    stringBuilder.AppendLine();
                } while (mappings.GetNext(mappingDoc, out mappingDoc));
            }

            // The whole text is handed to ShowPreviousMappings subscribers through
            // SysAction.RunAction.
            SysAction.RunAction(ShowPreviousMappings, stringBuilder.ToString());
        }

        private void Close(bool saveChanges)
        {
            // Saving happens before FinishWithViewModel, so the new record is already in the
            // project document when the dialog finishes.
            _okPressed = saveChanges;
            if (saveChanges)
                Save();

            FinishWithViewModel(null);
        }

        private void Save()
        {
            MSMMappingDoc mappingDoc = new MSMMappingDoc();
            // The record is stamped with the local current time, which DoPreviousMapping later
            // prints as its heading.
            mappingDoc.MAPPING_DATE = new XWDateTime(System.DateTime.Now);
            GetCurrentMappingsRecursive(this.ExistingGroupRoot, null, mappingDoc);
            ((ProjectDoc)_model.ED).MSMImport.MSMMappings.Add(mappingDoc);
        }

        [NotNull]
        private static void GetCurrentMappingsRecursive([NotNull] GroupMappingItem existingGroupMapping, [CanBeNull] GroupMappingItem parent, MSMMappingDoc mappingDoc)
        {
            // One entry is recorded for each existing item that has a partner. It stores the
            // existing name, the partner's import name and the enclosing existing group's name,
            // which is empty at the root.
            if (existingGroupMapping.MappedRoom != null)
            {
                MSMMapDoc mapDoc = new MSMMapDoc 
                    {
                        Existing_NAME = existingGroupMapping.RoomName,
                        IMPORT_NAME = existingGroupMapping.MappedRoom.RoomName,
                        PARENT_NAME = parent == null ? string.Empty : parent.RoomName
                    };
                mappingDoc.Add(mapDoc);
            }

            // Groups is always created by the GroupMappingItem constructor, so it can be counted
            // without a null check.
            int existingGroupCount = existingGroupMapping.Groups.Count;
            for (int existingGroupIndex = 0; existingGroupIndex < existingGroupCount; existingGroupIndex++)
            {
                GetCurrentMappingsRecursive(existingGroupMapping.Groups[existingGroupIndex], existingGroupMapping, mappingDoc);
            }
        }

        /// <summary>
        /// Get the id map of all the mapped rooms
        /// Key: imported room ID
        /// Value: existing room ID
        /// </summary>
        /// <param name="groupMappingItem"></param>
        /// <returns></returns>
        public SysSortedList<int,int> GetGroupIDMap(GroupMappingItem groupMappingItem)
        {
            SysSortedList<int, int> returnMap = new SysSortedList<int, int>();
            if(groupMappingItem.MappedRoom != null)
                returnMap.Add(groupMappingItem.MappedRoom.GroupingDoc.ID, groupMappingItem.GroupingDoc.ID);

            if (groupMappingItem.Groups != null)
                foreach (GroupMappingItem existingGroup in groupMappingItem.Groups)
                {
                    // Each subtree's entries are copied into this level's map, so the root call
                    // returns the pairs for the whole tree.
                    SysSortedList<int, int> subGroupMap = GetGroupIDMap(existingGroup);
                    foreach (KeyValuePair<int, int> groupID in subGroupMap)
                        returnMap.Add(groupID);
                }

            return returnMap;
        }

        private int GroupCount()
        {
            int groupCount = 0;
            foreach(GroupMappingItem displayRoom in ExistingGroupCollection)
                groupCount = checked(groupCount + displayRoom.Groups.Count);

            return groupCount;
        }

        public bool IsMappedVisible
        {
            // True when the existing root has at least one child group to map onto.
            get{ return ExistingGroupCollection != null && GroupCount() > 0;}
        }

        public bool OKPressed
        {
            get
            {
                return _okPressed;
            }
        }

        public class GroupMappingItem : System.ComponentModel.INotifyPropertyChanged
        {
            private GroupMappingItem _mappedRoom;
            private bool _importRoom;
            /// <summary>
            /// The ImportRoom field is set directly, so the default of true raises no notification
            /// and is not pushed into the children.
            /// </summary>
            public GroupMappingItem([NotNull] GroupingDoc doc)
            {
                this.GroupingDoc = doc;
                SetupSubGroups();
                _importRoom = true;
            }

            [NotNull]
            internal GroupingDoc GroupingDoc { get; private set; }

            [NotNull]
            public string RoomName
            {
                get { return GroupingDoc.Code; }
            }

            [NotNull]
            public ObservableCollection<GroupMappingItem> Groups { get; private set; }

            [CanBeNull]
            public GroupMappingItem MappedRoom
            {
                get { return _mappedRoom; }
                set
                    {
                        // Only this item's link is changed here. Callers such as
                        // ExistingRowClicked and ClearMapping set the partner's side themselves.
                        _mappedRoom = value;

                        // A paired item is always marked for import. If it was off, this also
                        // turns its descendants back on through the ImportRoom setter.
                        if (_mappedRoom != null)
                            this.ImportRoom = true;

                        OnChange("MappedRoom");
                        // IsMapped is computed from MappedRoom, so it is notified together with
                        // it.
                        OnChange("IsMapped");
                    }
            }

            public bool IsMapped
            {
                get { return MappedRoom != null; }
            }

            public bool IsLeafGroup
            {
                get { return Groups.Count == 0; }
            }

            public bool ImportRoom
            {
                get { return _importRoom; }
                set
                    {
                        if (_importRoom != value)
                        {
                            _importRoom = value;
                            // The new value cascades to every descendant. Each child's setter does
                            // work only if its own value differs.
                            foreach(GroupMappingItem grouping in Groups)
                            {
                                grouping.ImportRoom = value;
                            }

                            if (_importRoom == false)
                            {
                                // Turning an item off also removes its pairing on both sides, so
                                // an unimported group never stays mapped.
                                if (this.MappedRoom != null)
                                    this.MappedRoom.MappedRoom = null;

                                this.MappedRoom = null;
                            }

                            OnChange("ImportRoom");
                        }
                    }
            }

            private void SetupSubGroups()
            {
                this.Groups = new ObservableCollection<GroupMappingItem>();
                GroupingDoc grouping;
                // One child item is created for each sub-grouping. Each child builds its own
                // children in turn, so the whole subtree is built recursively.
                if (GroupingDoc.GetFirst(out grouping))
                {
                    do
                    {
                        this.Groups.Add(new GroupMappingItem(grouping));
                    } while (GroupingDoc.GetNext(ref grouping));
                }
            }
            #region INotifyPropertyChanged Implementation
            /// <summary>
            /// Represents the method that will handle the <see cref="INotifyPropertyChanged.PropertyChanged"/> event raised when a property is changed on a component.
            /// </summary>
            public event System.ComponentModel.PropertyChangedEventHandler PropertyChanged;

            private void OnChange(string propertyName)
            {
                // Reading the handler into a local once means the null check and the call use the
                // same delegate.
                var onChange = PropertyChanged;
                if (onChange != null)
                    onChange(this, new System.ComponentModel.PropertyChangedEventArgs(propertyName));
            }
            #endregion

        }
    }
}
