 /*
  * Keeps a tree of GroupingFilterInfo nodes that mirrors the estimate's grouping documents, and
  * turns user actions on that tree (selecting, filtering, adding, editing, grouping under,
  * dragging, deleting, cutting, copying and pasting) into calls on the estimate data reached
  * through EdPL. ResetGroupingCache rebuilds the lookup tables keyed by grouping ID from the
  * estimate and keeps filter flags and expanded state by ID. RefreshGroupingData and
  * FillGroupingData then project the current table into the bound GroupingFilterInfoData
  * collection, either nested or as a flat pre-order list. GetCurrentHashtable picks the table that
  * every selection and filter method reads. Dialogs, warnings and prompts go out through public
  * Action fields and events, so the host must wire them before triggering the actions that use
  * them. CleanUp must be called to drop the ItemsChanged and messenger subscriptions made by the
  * constructor.
  */
 using System;
 using System.Collections;
 using System.Collections.Generic;
 using System.Collections.ObjectModel;
 using System.IO;
 using System.Linq;
 using System.Windows;
 using System.Windows.Controls;
 using System.Windows.Threading;
 using Core.Sys;
 using Core.Data.Estimation;
 using Core.Interface.ITables;
 using GalaSoft.MvvmLight.Messaging;
 using Telerik.Windows.Controls.GridView;
 using Ixrerio.Data;
 using Ixrerio.Data.Res;
 using Ixrerio.Busi.Dim;
 using Ixrerio.Busi.EDPL;
 using Ixrerio.Busi.EstimateData;
 using Ixrerio.Busi.PL;
 using Ixrerio.Busi.PaymentTracker;
 using Ixrerio.Busi.Transfer;
 using Ixrerio.Data.ProjDoc;
 using Ixrerio.Data.ProjPLShared;
 using Ixrerio.Interface.ITables;
 using Ixrerio.MP.EWD.Model.Messages;
 using Ixrerio.MP.EWD.Presenter;
 using Ixrerio.MP.Proj.Model.Dim;
 using Ixrerio.MP.Proj.Presenter.Dim;
 using Ixrerio.MP.EWD.Model.XactContents.Messages;
 using Sketch.Interface;
 using Ixrerio.MP.EWD.Model.LinHelpers;
 using Ixrerio.MP.EWD.ViewModel;


namespace Ixrerio.MP.EWD.Model
{
    /// <summary>
    /// One instance backs one grouping control; the internal constructor switches it into summary
    /// mode, which changes the node type created and how subtotals are computed.
    /// </summary>
    public class GroupingControlModel : IModel
    {
        #region Fields

        /// <summary>
        /// Grid column names; they are static and not readonly, so assigning one changes it for
        /// every instance.
        /// </summary>
        public static string GROUPING_ID_COLUMN = "GroupingID";
        public static string GROUPING_ORDER_COLUMN = "Order";
        public static string GROUPING_COLUMN = "Grouping";
        public static string GROUPING_ICON_COLUMN = "GroupingIcon";
        public static string CALC_COLUMN = "Calc";
        public static string QUANTITY_COLUMN = "Quantity";
        public static string DEPRECIATION_COLUMN = "Depreciation";
        public static string EXISTS_COLUMN = "Exists";

        /// <summary>
        /// Fixed at construction; when true, CreateGroupingFilterInfo builds
        /// SummaryGroupingFilterInfo nodes and GetSubtotal reads summary totals for _summaryID
        /// instead of filtered room totals.
        /// </summary>
        protected readonly bool _isSummaryMode = false;

        /// <summary>
        /// After each SetupGroupingHashtable this holds exactly the same node instances as
        /// _originalGroupingHashtable, so a flag set through one table is visible through the
        /// others.
        /// </summary>
        private readonly Dictionary<int, GroupingFilterInfo> _filterToSelectedHashtable = new Dictionary<int, GroupingFilterInfo>();
        /// <summary>
        /// Holds detached copies of the previous nodes, made at the start of ResetGroupingCache, so
        /// that SetupGroupingHashtable can carry IsPartOfFilterToSelected and
        /// ShowInCurrentRoomFilter over to the rebuilt nodes by ID.
        /// </summary>
        private readonly Dictionary<int, GroupingFilterInfo> _copyOfOriginalHashTable = new Dictionary<int, GroupingFilterInfo>();
        /// <summary>
        /// Master table with one node for the root and for each grouping reachable from it; the
        /// root's ParentID is -1, which ends every upward walk over ParentID.
        /// </summary>
        private readonly Dictionary<int, GroupingFilterInfo> _originalGroupingHashtable = new Dictionary<int, GroupingFilterInfo>();
        /// <summary>
        /// Filled and cleared together with the other two tables; GetCurrentHashtable returns it
        /// first whenever IsRoomFilterOn is set.
        /// </summary>
        private readonly Dictionary<int, GroupingFilterInfo> _roomFilterHashtable = new Dictionary<int, GroupingFilterInfo>();
        /// <summary>
        /// IDs are taken out of this list for each deleted grouping and all of its descendants.
        /// </summary>
        private readonly List<int> _collapsedIDs = new List<int>();

        /// <summary>
        /// Converts grouping types into display names for the RoomType shown on each node.
        /// </summary>
        private readonly GroupingRoutines _groupingRoutines = new GroupingRoutines();

        /// <summary>
        /// Summary line passed to GetExtendedSummaryInfo in summary mode; the public constructor
        /// sets int.MinValue.
        /// </summary>
        protected int _summaryID;

        /// <summary>
        /// The add pad model and presenter are created once by StartAdding and reused on later
        /// calls until the pad window closes and CleanupGroupingPadPresenter sets the presenter to
        /// null.
        /// </summary>
        private GroupingPadFormModel _groupingPadModel;
        private GroupingPadFormPresenter _groupingPadPresenter;
        /// <summary>
        /// Default room sizes looked up by name when a new group gets dimensions; loaded lazily
        /// from profile data by StartAdding and StartGrouping unless supplied through
        /// SetDefaultDimensionsDoc.
        /// </summary>
        private DefaultGroupSizesDoc _defaultGroupSizesDoc;

        #endregion

        #region Constructor and initialization

        /// <summary>
        /// Normal (non-summary, non-express) control; the summary ID is int.MinValue because it is
        /// only read in summary mode.
        /// </summary>
        public GroupingControlModel([NotNull] Dispatcher dispatcher, [NotNull] EDPL edpl, LineItemData lineItemData)
            : this(dispatcher, edpl, lineItemData, false, int.MinValue, false)
        {
        }

        // Used for the sumamry grouping control
        internal GroupingControlModel([NotNull] Dispatcher dispatcher, [NotNull] EDPL edpl, LineItemData lineItemData,
            bool isSummaryMode, int summaryID, bool isExpressView)
        {
            // Order matters here: EdPL must be set before ResetGroupingCache because ED reads
            // through it, and GroupingFilterInfoData must exist because RefreshGroupingData clears
            // and refills it.
            Dispatcher = dispatcher;
            LineItemData = lineItemData;
            IsExpressView = isExpressView;
            _isSummaryMode = isSummaryMode;
            _summaryID = summaryID;

            EdPL = edpl;
            IsTreeView = true;
            
            GroupingFilterInfoData = new BatchObservableCollection<GroupingFilterInfo>();

            // On this first build the copy table is empty, so every node starts included in both
            // filters; RefreshCallback is still null and is not invoked.
            ResetGroupingCache();

            // Created after the tables exist so that RefreshGroupingFilter can hand it the IDs
            // from the current table; both filter flags are false here, so that is the original
            // table.
            GroupingFilter = new GroupingFilter(ED);
            RefreshGroupingFilter();

            // Keeps per-group counts and subtotals current as items change; both this and the
            // messenger registration stay live until CleanUp runs.
            ED.ItemsChanged += OnItemsChanged;
            Messenger.Register<RefreshFilteredCountGroupingControl>(this, ReceiveRefreshMessage);
            

        }

        /// <summary>
        /// Undoes the constructor's subscriptions and unhooks the persistent add pad if one exists;
        /// pads made by StartGrouping unhook themselves through their CleanUpEvent.
        /// </summary>
        internal void CleanUp()
        {
            ED.ItemsChanged -= OnItemsChanged;

            if(_groupingPadPresenter != null)
            {
                _groupingPadPresenter.AddGroupingRequested -= OnAddGroupingRequested;
            }

            Messenger.Unregister<RefreshFilteredCountGroupingControl>(this, ReceiveRefreshMessage);
        }
        #endregion

        #region Public Methods

        public event Action<GroupingPasteOptionsViewModel> OpenGroupingPasteDialog;

        public event EventHandler<AddGroupingRequestedEventArgs> AddGroupingRequested;

        /// <summary>
        /// Outside subscribers are notified first in every case; only a non-empty grouping name
        /// goes on to be configured asynchronously into a GroupingItem and added with the requested
        /// add method, with no completion callback.
        /// </summary>
        public void OnAddGroupingRequested(object sender, AddGroupingRequestedEventArgs e)
        {
            EventHandler<AddGroupingRequestedEventArgs> del = AddGroupingRequested;

            if (del != null)
            {
                del(sender, e);
            }

            if (string.IsNullOrEmpty(e.GroupingName))
            {
                return;
            }

            // The configurer yields a single item, so it is wrapped in a one-element array to
            // reuse the batch path in AddGroups.
            Action<GroupingItem> thenCallback = (item) =>
            {
                GroupingItem[] items1 = new[] { item };
                AddGroups(items1, e.GroupingAddMethod, null);
            };

            GroupingItemConfigurer configurer = new GroupingItemConfigurer(ED.Xm8State.Translator, ED.Xm8State.ProfileCode, ED.Xm8Tables.GroupCode);
            configurer.ConfigureItemFromEventArgsAsync(e, thenCallback);
        }

        public event EventHandler<AddGroupingRequestedEventArgs> GroupGroupingsRequested;
        /// <summary>
        /// Same flow as OnAddGroupingRequested, but the configured item becomes a new parent for
        /// the selected groupings, and the pad is asked to close whether or not TryGroupUnder
        /// succeeded.
        /// </summary>
        public void OnGroupGroupingsRequested(object sender, AddGroupingRequestedEventArgs e)
        {
            EventHandler<AddGroupingRequestedEventArgs> del = GroupGroupingsRequested;

            if (del != null)
            {
                del(sender, e);
            }

            if (string.IsNullOrEmpty(e.GroupingName))
            {
                return;
            }

            Action<GroupingItem> thenCallback = (item) =>
            {
                TryGroupUnder(item);
                // The event is copied to a local before the null check so that an unsubscription
                // between the check and the call cannot leave a null delegate.
                EventHandler work = CloseGroupingPadFormRequested;
                if (work != null)
                {
                    work(this, null);
                }
            };

            GroupingItemConfigurer configurer = new GroupingItemConfigurer(ED.Xm8State.Translator, ED.Xm8State.ProfileCode, ED.Xm8Tables.GroupCode);
            configurer.ConfigureItemFromEventArgsAsync(e, thenCallback);
        }

        public event EventHandler CloseGroupingPadFormRequested;

        public event Action<IEnumerable<GroupingFilterInfo>> SetSelections;
        public event EventHandler SelectionChanged;

        internal event Action<BaseDimensionFormPresenter> ShowBaseDimensionForm;

        /// <summary>
        /// Invoked without a null check by many paths (cut, paste, delete, add, edit), so it must
        /// be assigned before those run.
        /// </summary>
        public Action<string> ShowWarningModel;
        /// <summary>
        /// The callback receives the user's answer; every caller here carries on only when the
        /// answer is true.
        /// </summary>
        public Action<string, Action<bool>> ShowYesNoModel;
        /// <summary>
        /// Receives the combined state of the marked groups and the delete options allowed for that
        /// state; DeleteGroups calls it only after its guards pass.
        /// </summary>
        public Action<GroupingMarkedState, GroupingDeleteOptions> ShowGroupingDeleteView;
        

        /// <summary>
        /// Invoked at the end of each ResetGroupingCache, after the tree and its expanded state
        /// have been rebuilt.
        /// </summary>
        public Action RefreshCallback;

        public Action<EditGroupingPopupPresenter> OnDimension;

        public Action GroupingFilterInfoDataChanged;

        /// <summary>
        /// Assigned to every node that AttachDispatchers reaches after each rebuild.
        /// </summary>
        [NotNull]
        private Dispatcher Dispatcher
        {
            get;
            set;
        }

        public Ixrerio.Busi.EDPL.LineItemData LineItemData
        {
            get;
            private set;
        }

        public bool IsExpressView { 
            get; 
            set; 
        }

        /// <summary>
        /// Takes precedence over IsFilterToSelectedOn when GetCurrentHashtable chooses a table.
        /// </summary>
        public bool IsRoomFilterOn
        {
            get;
            set;
        }

        public bool IsFilterToSelectedOn
        {
            get;
            set;
        }

        /// <summary>
        /// When false, FillGroupingData shows every child and UpdateFilter resets all three filter
        /// flags on every node to true.
        /// </summary>
        public bool IsFilterOn
        {
            get;
            set;
        }

        public int ClickedSelection
        {
            get;
            set;
        }

        public bool GroupingStructureModified
        {
            get;
            set;
        }

        public bool GroupingSelectionModified
        {
            get;
            set;
        }

        /// <summary>
        /// Read through EdPL on every access, so it follows any change to the estimate behind EdPL.
        /// </summary>
        public Ixrerio.Busi.EstimateData.EstData ED
        {
            get
            {
                return EdPL.ED;
            }
        }

        public EDPL EdPL
        {
            get;
            private set;
        }

        /// <summary>
        /// Reads and writes the price list on EdPL directly; nothing is cached here.
        /// </summary>
        public PriceList PL
        {
            get
            {
                return EdPL.PL;
            }
            set
            {
                EdPL.PL = value;
            }
        }

        public BatchObservableCollection<GroupingFilterInfo> GroupingFilterInfoData
        {
            get;
            set;
        }


        /// <summary>
        /// Set to true by the constructor; FillGroupingData uses it to choose between filling each
        /// parent's SubGroups and filling one flat list.
        /// </summary>
        public bool IsTreeView
        {
            get;
            set;
        }

        public GroupingFilter GroupingFilter
        {
            get;
            set;
        }

        public SelectionMode SelectionMode
        {
            get;
            set;
        }

        public bool SimpleContextMenu
        {
            get;
            set;
        }

        /// <summary>
        /// True only while SetSelections handlers run inside UpdateSelections, so a handler that
        /// pushes selection back can tell that the change came from here.
        /// </summary>
        public bool IsUpdatingSelections { get; private set; }

        public string TagSortName
        {
            get;
            set;
        }

        /// <summary>
        /// Looked up from the current ED on each access, so messages stay scoped to that estimate.
        /// </summary>
        public Messenger Messenger
        {
            get
            {
                return EstimateMessenger.GetMessenger(ED);
            }
        }
        #endregion

        #region Public methods
        /// <summary>
        /// Lets the host supply the sizes document up front so that StartAdding and StartGrouping
        /// skip the asynchronous profile load.
        /// </summary>
        internal void SetDefaultDimensionsDoc(DefaultGroupSizesDoc doc)
        {
            _defaultGroupSizesDoc = doc;
        }

        /// <summary>
        /// For each dropped item: if the estimate refuses placing it or any of its descendants
        /// under destinationID, the result is whether the item already has destinationParentID as
        /// its parent, returned at once without checking the remaining items; otherwise the move is
        /// refused when destinationID lies inside the item's own subtree. An empty collection
        /// returns true. Example: item with ParentID 2 refused under 9 but destinationParentID 2
        /// gives true.
        /// </summary>
        public bool IsMoveAllowed(Collection<GroupingFilterInfo> droppedItems, int destinationID, int destinationParentID)
        {
            foreach(GroupingFilterInfo grp in droppedItems)
            {
                if(!DropAllowed(grp, destinationID))
                {
                    return grp.ParentID == destinationParentID; 
                }

                GroupingDoc grpDoc;
                // Dropping a group onto one of its own descendants would make it its own ancestor,
                // so any match in its subtree refuses the move.
                if(ED.Get(grp.ID, out grpDoc)
                    && GroupingHasChild(grpDoc, destinationID))
                {
                    return false;
                }
            }

            return true;
        }

        /// <summary>
        /// The sketch-room flag from the move is not used; the tables and tree are rebuilt
        /// afterwards, but RefreshGroupingFilter is not called here.
        /// </summary>
        public void MoveGroup(int grpID, int newParentID, int siblingID)
        {
            bool hasSketchRoom;

            ED.MoveGroup(grpID, newParentID, siblingID, out hasSketchRoom);
            ResetGroupingCache();
        }

        /// <summary>
        /// Count events are released only through the original table; right after setup the other
        /// two tables hold the same instances, so this covers them too. The copy table is not
        /// cleared here.
        /// </summary>
        private void ClearHashtables()
        {
            foreach (var grpInfo in _originalGroupingHashtable.Values)
            {
                grpInfo.CleanupCountEvents();
            }
            _originalGroupingHashtable.Clear();
            _filterToSelectedHashtable.Clear();
            _roomFilterHashtable.Clear();
        }

        /// <summary>
        /// The order of steps matters: the copy of the old nodes must be taken before
        /// ClearHashtables, and tempCopy must be taken while GroupingFilterInfoData still holds the
        /// old nodes, because RefreshGroupingData clears it and refills it with new instances.
        /// </summary>
        public void ResetGroupingCache()
        {
            // Here, we copy off the filter info that should survive the ResetGroupingCache(). 
            // Once this is done we should should not have any code relying on the copy in the hashtable
            _copyOfOriginalHashTable.Clear();
            // Add throws on a duplicate key, which is why the copy table is cleared just before
            // this.
            CopyOriginalHashTableData();

            // Setup hashtable backs
            ClearHashtables();
            // Rebuilding reads the copy taken above; groupings that no longer exist simply drop
            // out, and new ones start with both filter flags true.
            SetupGroupingHashtable(false);

            // Copy the current state of the tree so that our expanded state is remembered
            ObservableCollection<GroupingFilterInfo> tempCopy = Copy(this.GroupingFilterInfoData);

            //Refresh collections data 
            RefreshGroupingData();

            // Expanded state is matched by grouping ID, so nodes that survived the rebuild keep
            // being open or closed as before.
            CopyExpandedState(tempCopy);

            if (this.RefreshCallback != null)
            {
                this.RefreshCallback();
            }
        }

        /// <summary>
        /// Each value goes through the GroupingFilterInfo copy constructor, so clearing and
        /// rebuilding the live tables afterwards does not touch this snapshot.
        /// </summary>
        private void CopyOriginalHashTableData()
        {
            foreach (KeyValuePair<int, GroupingFilterInfo> pair in _originalGroupingHashtable)
            {
                GroupingFilterInfo copyInfo = new GroupingFilterInfo(pair.Value);

                _copyOfOriginalHashTable.Add(pair.Key, copyInfo);
            }
        }

        /// <summary>
        /// The root node is added only if the current table has it; otherwise the bound collection
        /// stays empty. In flat mode the root sits at index 0 and FillGroupingData appends
        /// everything after it.
        /// </summary>
        public void RefreshGroupingData()
        {
            this.GroupingFilterInfoData.Clear();

            GroupingFilterInfo main;

            if (GetCurrentHashtable().TryGetValue(ED.RootGroup.ID, out main))
            {
                main.IsTreeView = this.IsTreeView;

                this.GroupingFilterInfoData.Add(main);
                FillGroupingData(ED.RootGroup.ID, GetCurrentHashtable());
                AttachDispatchers(main);
            }
        }


        /// <summary>
        /// Walks SubGroups recursively, so it reaches only nodes that FillGroupingData placed under
        /// a parent; in flat mode those lists are cleared.
        /// </summary>
        private void AttachDispatchers([NotNull]GroupingFilterInfo grouping)
        {
            grouping.Dispatcher = Dispatcher;

            foreach(var sub in grouping.SubGroups)
            {
                AttachDispatchers(sub); 
            }
        }

        /// <summary>
        /// Copies or cuts the marked groupings (the current filtered selection unless copyMarks is
        /// given) into the in-process clipboard. Cutting the root is refused with a warning,
        /// copying it is allowed, and any marked sketch grouping refuses both actions. When the
        /// marks contain both a group and some of its descendants, the user must confirm before the
        /// transfer runs.
        /// </summary>
        public void TransferGroupingsToClipboard(bool delete, GroupMarks copyMarks = null)
        {
            GroupMarks marks = copyMarks ?? GetSelectedIDs();

            if (marks.IsMarked(ED.RootGrpID))
            {
                if (delete)
                {
                    // Can't cut the topmost root group.
                    this.ShowWarningModel(RS.GRP_CUT_ROOT_SELECTED);
                    return;
                }
            }

            if (ED.AnyMarkedSketchGroupings(marks))
            {
                string action = delete ? RS.GRP_CUT : RS.GRP_COPY;
                this.ShowWarningModel(RS.GRP_SKETCH_DOESNT_ALLOW(action));
                return;
            }

            // Currency, labor cost model and estimate code are stored so that a later paste can
            // check them against the target estimate.
            TransferContainerDocAndMarks container = new TransferContainerDocAndMarks()
            {
                Currency = ED.Info.Currency,
                LaborCostModel = ED.Prm.LaborCostModel,
                EstName = ED.Info.ProjCode,
            };

            GroupMarks tempMarks = new GroupMarks(marks);
            // On copy the container keeps the marks so that FinishPasting can copy the same
            // groupings again after a paste; on cut it keeps none.
            container.Marks = delete ? null : tempMarks;

            // A true result means some marks were children of other marked groups; the transfer
            // then continues only after the yes/no prompt.
            if (ED.UnmarkChildrenOfMarkedGroups(tempMarks))
            {
                string action = delete ? RS.GRP_CUT : RS.GRP_COPY;
                string actionOperative = delete ? RS.GRP_CUT : RS.GRP_COPIED;
                
                this.ShowYesNoModel(RS.GRP_BAD_SELECTION(action, actionOperative), (result) =>
                {
                    if (result)
                    {
                        this.FinishTransfer(container, tempMarks, delete);
                    }
                });
            }
            else
            {
                FinishTransfer(container, tempMarks, delete);
            }
        }

        /// <summary>
        /// Takes the in-process clipboard first; if it is empty or its currency cannot be pasted
        /// here (which already shows a warning), it loads from the system clipboard instead.
        /// Content with groupings is pasted as group subtrees under the first selected grouping,
        /// and content without groupings is pasted as line items.
        /// </summary>
        public void TransferGroupingsFromClipboard()
        {
            TransferContainerDoc container = GroupingClipboard.ClipboardData;

            if (container == null || !IsCurrencyValidForPaste(ED.Xm8State.CurrencyInfo.Currencies, container.Currency, ED.Info.Currency))
            {
                container = new TransferContainerDoc();
                Busi.XactClipboard.LoadXactDocFromClipboard(container, true);
            }

            ED.ConvertToXSS(container);

            if (container.Groupings.Count > 0)
            {
                // Deepest level in the copied subtrees; GetPasteOptions uses it to check whether
                // the paste would exceed the maximum grouping depth.
                int depth = container.Groupings.MaxDepth();
                List<int> currs = GetSelections();
                // The first ID comes from the current table's enumeration order, not from the
                // position in the tree.
                int currentID = currs.Count > 0 ? currs[0] : 0;

                if (currentID == 0)
                {
                    // Okay, nothing is actually selected, paste them into the root.
                    currentID = ED.RootGrpID;
                }

                GroupingPasteOptions options = GetPasteOptions(depth,currentID);

                // Only None is acted on here; any other combination goes on to PasteGroupings.
                if (options == GroupingPasteOptions.None)
                {
                    this.ShowWarningModel(RS.GRP_NO_PASTE);
                    return;
                }

                PasteGroupings(container,currentID, GroupingAddMethod.Attach);
            }
            else
            {
                PasteItems(container);
            }
        }

        /// <summary>
        /// Collects IDs whose nodes are selected and also part of both filters, so selected nodes
        /// hidden by a filter are left out; GetSelections ignores the filter flags.
        /// </summary>
        [NotNull]
        public GroupMarks GetSelectedIDs()
        {
            GroupMarks ids = new GroupMarks();

            foreach (KeyValuePair<int, GroupingFilterInfo> pair in GetCurrentHashtable())
            {
                GroupingFilterInfo info = pair.Value;

                if (info.IsSelected && info.IsPartOfFilterToSelected && info.IsPartOfRoomFilter)
                {
                    int id = pair.Key;
                    ids.Mark(id);
                }
            }

            return ids;
        }

        /// <summary>
        /// Replaces the whole selection: each node in the current table ends up selected exactly
        /// when the marks contain its ID.
        /// </summary>
        public void MarkAllSelections(GroupMarks marks)
        {
            foreach (KeyValuePair<int, GroupingFilterInfo> pair in GetCurrentHashtable())
            {
                GroupingFilterInfo info = pair.Value;
                info.IsSelected = marks.IsMarked(info.ID);
            }

            UpdateSelections();
        }
        /// <summary>
        /// Same as the GroupMarks overload, using a list lookup for each node.
        /// </summary>
        public void MarkAllSelections(List<int> selections)
        {
            foreach (KeyValuePair<int, GroupingFilterInfo> pair in GetCurrentHashtable())
            {
                GroupingFilterInfo info = pair.Value;
                info.IsSelected = selections.Contains(info.ID);
            }

            UpdateSelections();
        }

        public void MarkSelections(List<int> selections)
        {
            this.ModifySelections(selections, true);
        }

        public void UnMarkSelections(List<int> selections)
        {
            this.ModifySelections(selections, false);
        }

        /// <summary>
        /// Changes only nodes in the current table whose IDs are listed; unknown IDs are ignored
        /// and unlisted nodes keep their selection. SelectionChanged is not raised from here.
        /// </summary>
        private void ModifySelections(List<int> selections, bool markSelected)
        {
            IEnumerable<GroupingFilterInfo> itemsToBeChanged = from x in GetCurrentHashtable().Values
                                                               where selections.Contains(x.ID)
                                                               select x;

            foreach (GroupingFilterInfo info in itemsToBeChanged)
            {
                info.IsSelected = markSelected;
            }

            UpdateSelections();
        }

        /// <summary>
        /// Returns every selected node's ID regardless of filter flags, in table enumeration order;
        /// it returns an empty list, not null, when nothing is selected.
        /// </summary>
        public List<int> GetSelections()
        {
            var selectedGroupings = (from x in GetCurrentHashtable().Values
                                     where x.IsSelected
                                     select x).ToList();

            List<int> ids = (from y in selectedGroupings
                             select y.ID).ToList();

            return ids;
        }

        /// <summary>
        /// An ID not found in the current table does nothing, not even an UpdateSelections.
        /// </summary>
        public void SelectGroupingItem(bool select, int id)
        {
            foreach (KeyValuePair<int, GroupingFilterInfo> pair in GetCurrentHashtable())
            {
                GroupingFilterInfo info = pair.Value;
                if (info.ID == id)
                {
                    if (select)
                    {
                        MarkSelections(new List<int> { id });
                    }
                    else
                    {
                        UnMarkSelections(new List<int> { id });
                    }
                    return;
                }
            }
        }

        /// <summary>
        /// Unlike the other mark methods, this raises SelectionChanged after updating the
        /// selection.
        /// </summary>
        public void SelectDeselectAll(bool select)
        {
            ModifySelections((from x in GetCurrentHashtable().Values select x.ID).ToList(), select);
            NotifySelectionChanged();
        }

        public void NotifySelectionChanged()
        {
            EventHandler works = SelectionChanged;

            if (works != null)
            {
                works(this, EventArgs.Empty);
            }
        }

        /// <summary>
        /// Builds the coverage choices for the grouping pad: the coverages used in the estimate,
        /// with a Default row (ID -1) put first and, when the last-used coverage feature is
        /// available, a last-used row (ID -2) put ahead of it, giving [-2, -1, coverages...].
        /// </summary>
        public static List<CoverageDataRow> GetCoverageTypeItems(EstData estdata, bool includeAddlCoverages)
        {
            var coverages = estdata.GetCoveragesUsedInEstimate(true, false, true); 
            var defaultCoverageType = new CoverageDataRow(-1, RS.GRP_COV_TYPE_DEFAULT, CovBaseType.Default, false); 
            coverages.Insert(0, defaultCoverageType);

            if (estdata.Xm8State.IsAvailable(AvailableEnum.LCMDefaultCoverage))
            {
                var lastCoverageType = new CoverageDataRow(-2, RS.GRP_LAST_USED_COVERAGE, CovBaseType.Default, false); 
                coverages.Insert(0, lastCoverageType);
            }

            return coverages;
        }

        // should only be called if is a valid selection 
        public void DeleteGroups()
        {
            // prevent editing in readonly mode
            if (ED.IsReadOnlyStatus())
            {
                return;
            }

            // Guards run in this order: read-only estimate (silent), nothing marked, sketch
            // groupings that may not be deleted, no allowed options, then a confirmation if
            // distributed items are involved. Example: only the root marked, with child groups but
            // no items, gives Root|Headers; options lose Grouping (root) and LineItemsOnly (no
            // items), so the no-delete warning appears.
            GroupMarks marks = GetSelectedIDs();
            int count = marks.Count;
            if (count == 0)
            {
                this.ShowWarningModel(RS.GRP_NO_GROUPS_MARKED);
                return;
            }

            GroupingMarkedState state = GetStateMarkedGroups(marks);
            GroupingDeleteOptions options = GetDeleteOptionsFromState(state);

            if(SysMath.IsFlagOn((uint)state, (uint)GroupingMarkedState.SketchNoDelete))
            {
                this.ShowWarningModel(RS.GRP_CANT_MOD_SKETCH_LEVEL);
                return;
            }

            if (options == GroupingDeleteOptions.None)
            {
                this.ShowWarningModel(RS.GRP_NO_DELETE);
                return;
            }

            if(SysMath.IsFlagOn((uint)state, (uint)GroupingMarkedState.HasDistributedItems))
            {
                this.ShowYesNoModel(RS.DISTRIBUTED_ITEM_DELETE_CONFIRMATION, (result) =>
                    {
                        if(result)
                        {
                            SysAction.RunAction(ShowGroupingDeleteView, state, options);
                        }
                    });
            }
            else
            {
                if (this.ShowGroupingDeleteView != null)
                {
                    this.ShowGroupingDeleteView(state, options);
                }
            }
        }

        /// <summary>
        /// Three paths: items-only deletion, confirmed first when sketch items are present;
        /// grouping deletion with child groupings, confirmed first; or grouping deletion straight
        /// away. Only the grouping paths rebuild the tree and move the selection afterwards.
        /// </summary>
        public void DeleteGrouping(GroupingDeleteViewModel model)
        {
            Action deleteGroupingActions = () =>
                {
                    // The parent of the first marked group is looked up before FinishDelete
                    // removes the marked groups, so it can become the new selection.
                    int firstSelectedID;
                    GroupMarks marks = GetSelectedIDs();
                    ED.GetFirstMarkedGroup(marks, out firstSelectedID);
                    GroupingDoc firstGroupingDoc;
                    ED.Get(firstSelectedID, out firstGroupingDoc);
                    GroupingDoc parentGrp;
                    firstGroupingDoc.GetGroupParent(out parentGrp);

                    FinishDelete(model);

                    // Refresh the tree and then reset the selection to the parent of the 
                    // "first selected line item".
                    this.ResetGroupingCache();
                    // The filter has to get the rebuilt ID set before selection is reset on the
                    // new nodes.
                    RefreshGroupingFilter();
                    this.SetAndUpdateSelections(new List<int> { parentGrp.ID });
                };

            if (model.DeleteLineItemsOnly)
            {
                if (SysMath.IsFlagOn((uint)model.State, (uint)GroupingMarkedState.SketchItems))
                {
                    this.ShowYesNoModel(RS.GRP_CONT_DEL_NONSKETCH_ITEMS, (result) =>
                    {
                        if (result)
                        {
                            this.FinishDelete(model);
                        }
                    });
                }
                else
                {
                    this.FinishDelete(model);
                }
            }
            else if (!model.DeleteLineItemsOnly && SysMath.IsFlagOn((uint)model.State, (uint)GroupingMarkedState.Headers))
            {
                this.ShowYesNoModel(RS.GRP_CONT_DEL_HEADER, (result) =>
                {
                    if (result)
                    {
                        deleteGroupingActions();
                    }
                });
            }
            else
            {
                deleteGroupingActions();
            }
        }

        /// <summary>
        /// Determines if the grouping item is a child of a collapsed parent. 
        /// Should only be used when we are in tree mode. 
        /// </summary>
        public bool IsDescendentOfCollapsedNode(GroupingFilterInfo info)
        {
            // Walks ParentID upward through the current table and returns true at the first
            // collapsed ancestor; the walk ends at the root, whose ParentID of -1 is never a key.
            // The node's own expanded state is not considered.
            if(!IsTreeView)
            {
                return false;
            }

            var hashtable = GetCurrentHashtable();
            int parentID = info.ParentID;

            while (hashtable.ContainsKey(parentID))
            {
                var filterParent = hashtable[parentID];

                if(!filterParent.IsExpanded)
                {
                    return true;
                }

                parentID = filterParent.ParentID;
            }

            return false;
        }

        #endregion

        #region Event Receivers

        /// <summary>
        /// Triggered through the estimate's messenger; recomputes every displayed node's count.
        /// </summary>
        private void ReceiveRefreshMessage(RefreshFilteredCountGroupingControl msg)
        {
            foreach (GroupingFilterInfo info in this.GroupingFilterInfoData)
            {
                RecursivelyRefreshGroupingFilters(info);
            }
        }

        /// <summary>
        /// Children are recalculated before their parent, so the deepest nodes are updated first.
        /// </summary>
        private void RecursivelyRefreshGroupingFilters(GroupingFilterInfo group)
        {
            if(group == null)
            {
                return;
            }

            foreach (GroupingFilterInfo info in group.SubGroups)
            {
                RecursivelyRefreshGroupingFilters(info);
            }

            group.RecalculateCount();
        }

        #endregion

        #region Helpers

        /// <summary>
        /// In summary mode, marks only this group and takes the total sale price from the summary
        /// info for _summaryID; otherwise it asks the estimate for the group's filtered room total.
        /// </summary>
        protected double GetSubtotal(int grpID)
        {
            if (_isSummaryMode)
            {
                int higestview;
                double glTax, totalSaleprice;

                GroupMarks id = new GroupMarks();
                id.Mark(grpID);

                EdPL.ED.GetExtendedSummaryInfo(_summaryID, null, id,
                    out higestview, out glTax, out totalSaleprice);

                return totalSaleprice;
            }
            else
            {
                return ED.GetFilteredRoomTotal(grpID);
            }
        }

        /// <summary>
        /// Makes a new collection of copies of the top-level entries, using the GroupingFilterInfo
        /// copy constructor.
        /// </summary>
        private ObservableCollection<GroupingFilterInfo> Copy(ObservableCollection<GroupingFilterInfo> data)
        {
            ObservableCollection<GroupingFilterInfo> copy = new ObservableCollection<GroupingFilterInfo>();
            foreach (GroupingFilterInfo info in data)
            {
                copy.Add(new GroupingFilterInfo(info));
            }
            return copy;
        }

        /// <summary>
        /// For each old node, finds the node with the same ID anywhere in the rebuilt tree and
        /// copies IsExpanded, then recurses into the old node's SubGroups; IDs that no longer exist
        /// are skipped. Each lookup searches the whole tree.
        /// </summary>
        private void CopyExpandedState(ObservableCollection<GroupingFilterInfo> data)
        {
            foreach (GroupingFilterInfo info in data)
            {
                GroupingFilterInfo infoToChange = FindGroupingFilterInfo(info.ID, this.GroupingFilterInfoData);
                if (infoToChange != null)
                {
                    infoToChange.IsExpanded = info.IsExpanded;
                }
                CopyExpandedState(info.SubGroups);
            }
        }

        /// <summary>
        /// Depth-first search that checks a node before its subgroups and returns the first node
        /// with the ID, or null.
        /// </summary>
        private GroupingFilterInfo FindGroupingFilterInfo(int id, ObservableCollection<GroupingFilterInfo> data)
        {
            foreach (GroupingFilterInfo info in data)
            {
                if (info.ID == id)
                {
                    return info;
                }

                if (info.SubGroups.Count > 0)
                {
                    GroupingFilterInfo result = FindGroupingFilterInfo(id, info.SubGroups);

                    if (result != null)
                    {
                        return result;
                    }
                }
            }
            return null;
        }

        /// <summary>
        /// Marks the selected IDs in the group marks object returned by ED.EstItemsGroupMarks,
        /// which PasteItems later uses as the target for pasted items. When nothing is selected
        /// those marks are left as they were, and if they are empty the root is marked so the set
        /// is never empty. Example: no selection and marks {7} keep {7}.
        /// </summary>
        private void UpdateSelections()
        {
            List<GroupingFilterInfo> selectedGroupings = (from item in GetCurrentHashtable().Values
                                                          where item.IsSelected
                                                          select item).ToList();

            GroupMarks selectedMarks = ED.EstItemsGroupMarks;

            //Find the selected grouping ids
            if (selectedGroupings.Count > 0)
            {
                selectedMarks.UnmarkAll();
                foreach (GroupingFilterInfo info in selectedGroupings)
                {
                    if (info != null)
                    {
                        selectedMarks.Mark(info.ID);
                    }
                }
            }

            if (selectedMarks.Count == 0)
            {
                selectedMarks.Mark(ED.RootGrpID);
            }

            // The flag is raised only around the SetSelections handlers, so code they call can
            // recognise an update coming from this model.
            this.IsUpdatingSelections = true;
            {
                if (SetSelections != null)
                {
                    SetSelections(selectedGroupings);
                }
            }
            this.IsUpdatingSelections = false;
        }

        /// <summary>
        /// Sets each node's selection to whether its ID is in the sequence, then syncs the marks
        /// and notifies the view.
        /// </summary>
        private void SetAndUpdateSelections(IEnumerable<int> selections)
        {
            foreach (GroupingFilterInfo info in GetCurrentHashtable().Values)
            {
                info.IsSelected = selections.Contains(info.ID);
            }

            UpdateSelections();
        }

        /// <summary>
        /// Recomputes the subtotal of each marked group found in the current table; IDs without a
        /// node are skipped.
        /// </summary>
        public void UpdateGroupSubtotal(GroupMarks groupMarks)
        {
            for (int i = 0, count = groupMarks.Count; i < count; ++i)
            {
                int id = groupMarks[i];
                var hash = GetCurrentHashtable();
                GroupingFilterInfo info;
                if (hash.TryGetValue(id, out info) && info != null)
                {
                    info.Subtotal = GetSubtotal(id);
                }

            }
        }

        /// <summary>
        /// Applies the count change and a fresh subtotal to the changed group's node; groups not in
        /// the current table are ignored.
        /// </summary>
        private void OnItemsChanged(object sender, ItemsChangedEventArgs e)
        {
            var hash = GetCurrentHashtable();
            GroupingFilterInfo info;
            if (hash.TryGetValue(e.GroupId, out info))
            {
                info.UpdateCount(e.ItemCountChange);
                info.Subtotal = GetSubtotal(e.GroupId);
            }
        }

        /// <summary>
        /// The restore point label depends on the mode. Pricing is told about groupings with
        /// distributed items before they are swept, while the selection still names them, and the
        /// refresh message says whether only items were removed.
        /// </summary>
        private void FinishDelete(GroupingDeleteViewModel model)
        {
            EdPL.SaveRestorePoint(model.DeleteLineItemsOnly ? RS.DELETE_ROOM_ITEMS : RS.DELETE_ROOMS);

            if (SysMath.IsFlagOn((uint)model.State, (uint)GroupingMarkedState.HasDistributedItems))
            {
                Busi.PricingTaskManager.GroupingDeleted(ED, GetSelectedIDs());
            }

            SweepMarkedRooms(model.DeleteLineItemsOnly);
            Messenger.Send(new XCRefreshMessage(model.DeleteLineItemsOnly, null));
        }

        #region Grouping Pad Methods

        /// <summary>
        /// Decides where new groups go: with no selection or the root selected, the root is both
        /// sibling and parent; with Attach, the selected group is both; with Append or Insert, the
        /// selected group is the sibling and its parent is used for the duplicate-name check. The
        /// items are then added one at a time through the asynchronous chain.
        /// </summary>
        internal void AddGroups(GroupingItem[] items, Ixrerio.MP.EWD.Model.GroupingAddMethod wayToAdd, Action<bool> onComplete)
        {
            EstData estData = ED;

            GroupingDoc focusedGroup, parentGrp;

            // Get info for new groups
            int selectedID = GetFirstSelection();
            if (selectedID == 0 || selectedID == estData.RootGrpID)
            {
                // use the top-level group
                focusedGroup = estData.RootGroup;
                parentGrp = focusedGroup;
            }
            else if (wayToAdd == Ixrerio.MP.EWD.Model.GroupingAddMethod.Attach)
            {
                // attaches the new group below the selection
                estData.Get(selectedID, out focusedGroup);
                parentGrp = focusedGroup;
            }
            else
            {
                // Append/Insert - attaches to group one level up
                estData.Get(selectedID, out focusedGroup);
                focusedGroup.GetGroupParent(out parentGrp);
            }

            // A stupid hack to know if any groups have been added. This happens because of the recursive nature
            // of the AddGroupsAsyncloop
            ThisIsAStupidHack hack = new ThisIsAStupidHack()
                                 {
                                     ID = -1,
                                     AllFailed = true,
                                 };
            List<int> addedGrps = new List<int>();

            // A stack built from the array pops the last element first, so items [A, B, C] are
            // added in the order C, B, A.
            Stack<GroupingItem> stack = new Stack<GroupingItem>(items);

            DoAddGroupsAsync(stack, estData, parentGrp, focusedGroup, wayToAdd, addedGrps, hack, () =>
            {
                FinishAddGroupsAsync(onComplete, hack.AllFailed, hack.ID, estData);
            });
        }

        /// <summary>
        /// Processes one item per call and then recurses, either straight away when the group was
        /// not added or from the dimension step's completion callback, which may wait for a
        /// dimension window to close. When the stack is empty, onComplete runs once.
        /// </summary>
        private void DoAddGroupsAsync(Stack<GroupingItem> items, EstData estData, GroupingDoc parentGrp, GroupingDoc focusedGrp,
            Ixrerio.MP.EWD.Model.GroupingAddMethod wayToAdd, List<int> addedGrps, ThisIsAStupidHack hack, Action onComplete)
        {
            if (items.Count > 0)
            {
                var item = items.Pop();

                // copy data from GroupingPadModel to new GroupingDoc
                GroupingDoc addedGrp = GetGroupingFromItem(item);

                // Provide an ID for paste Grp
                addedGrp.ID = estData.NextAvailGrpID;

                // Add new group, shifting the focused (if needed)
                bool added = AddGrouping(addedGrp, parentGrp, focusedGrp, wayToAdd);

                // AllFailed flips to false on the first success and is never set back, so it ends
                // true only when no item was added.
                if (hack.AllFailed && added)
                {
                    hack.AllFailed = false;
                }

                if (added)
                {
                    addedGrps.Add(addedGrp.ID);

                    // A better way needs to be thought of in the future.
                    hack.ID = addedGrp.ID;

                    this.AddDimensionsToNewGroupAsync(item, estData, addedGrp,
                        () => this.DoAddGroupsAsync(items, estData, parentGrp, focusedGrp, wayToAdd, addedGrps, hack, onComplete));
                }
                else
                {
                    // Don't bother adding dimension stuff if the grouping wasn't added, just go on to the next stuff
                    this.DoAddGroupsAsync(items, estData, parentGrp, focusedGrp, wayToAdd, addedGrps, hack, onComplete);
                }
            }
            else
            {
                SysAction.RunAction(onComplete);
            }
        }

        /// <summary>
        /// Runs only when at least one group was added: selects the last group added, rebuilds the
        /// tree and filter, then either primes the persistent pad for another add or asks it to
        /// close. onComplete receives whether anything was added. Reads _groupingPadPresenter,
        /// which StartAdding creates and CleanupGroupingPadPresenter sets to null.
        /// </summary>
        private void FinishAddGroupsAsync(Action<bool> onComplete,
            bool allFailed, int newID, EstData estData)
        {
            if (!allFailed)
            {
                // refresh grouping tree
                List<int> selections = GetSelections();
                
                // If newID was set by the hack, then set the focus to that new group
                if(newID != -1)
                {
                    // Given !allFailed, the last successful add has already set newID, so the new
                    // group always becomes the selection here.
                    selections = new List<int>{ newID };
                }

                ResetGroupingCache();
                RefreshGroupingFilter();
                SetAndUpdateSelections(selections);

                if (this._groupingPadPresenter.ContinuousAddChecked)
                {
                    // Reset the groupingpadpresenter so that the appropriate group action is shown
                    this._groupingPadPresenter.IsTargetGroupingRoot = this.GetFirstSelection() == ED.RootGrpID;
                    // The pad's target flags are recomputed against the new selection before focus
                    // returns to the name field.
                    this.HackFunction();

                    // add another? 
                    this._groupingPadPresenter.GroupPadPresenter.RequestMoveFocusToNameField();
                }
                else // close 
                {
                    EventHandler work = CloseGroupingPadFormRequested;
                    if(work != null)
                    {
                        work(this, null);
                    }
                }
                if (estData.UIExchange != null)
                    estData.UIExchange.Refresh(Busi.EstimateData.CommunicateMessage.UpdateGroupingTooltips);

                // Flags the estimate as modified only when a group was really added.
                estData.Changed = true;
            }

            if (onComplete != null)
            {
                onComplete(!allFailed);
            }
        }

        /// <summary>
        /// Applies the item's default size: null, empty or "None" does nothing; "Custom" opens the
        /// base dimension form and continues when it closes; any other name is looked up in
        /// _defaultGroupSizesDoc and, if found, its length, width, height and wall openings are
        /// applied. A name that is not found, or a missing sizes document, adds no dimensions.
        /// </summary>
        private void AddDimensionsToNewGroupAsync(GroupingItem item, EstData estData,
            GroupingDoc newGrp, Action onComplete)
        {
            string box = item.DefaultSizeName;

            if (!String.IsNullOrEmpty(box) && box != "None")
            {
                if (box == "Custom")
                {
                    BaseDimensionFormModel model = new BaseDimensionFormModel(estData, newGrp.ID, 0, true);
                    BaseDimensionFormPresenter presenter = new BaseDimensionFormPresenter(model);
                    presenter.WindowClosedEvent += (returnedModel) =>
                    {
                        SysAction.RunAction(onComplete);
                    };
                    // onComplete is called only from the form's close event, so without a
                    // ShowBaseDimensionForm subscriber the add chain does not go on past this
                    // group.
                    if (this.ShowBaseDimensionForm != null)
                    {
                        this.ShowBaseDimensionForm(presenter);
                    }
                }
                else
                {
                    DefaultGroupSizeDoc doc;

                    if (_defaultGroupSizesDoc != null && _defaultGroupSizesDoc.GetFirst(out doc))
                    {
                        // Stops at the first size entry whose name equals the chosen one; if the
                        // loop runs out, no dimensions are applied.
                        bool dimFound = false; // find selected doc
                        do
                        {
                            if (doc.Name == box)
                            {
                                dimFound = true;
                                break;
                            }
                        } while (_defaultGroupSizesDoc.GetNext(ref doc));

                        if (dimFound)
                        {
                            // The box calculator writes the room's variables for the new group
                            // from the stored length, width and height.
                            DimCalculateBox wallOffClacs = new DimCalculateBox(estData, newGrp.ID, 0, true);
                            wallOffClacs.InitVars();
                            wallOffClacs.RoomLength = doc.Length;
                            wallOffClacs.RoomWidth = doc.Width;
                            wallOffClacs.RoomHeight = doc.Height;
                            wallOffClacs.CalculateVars();
                            wallOffClacs.SaveVars();

                            var wallOpenings = doc.WallOpenings;
                            if (wallOpenings != null && wallOpenings.Count > 0 && wallOpenings.GetFirst(out DimMissingWallDoc mWall))
                            {
                                // Wall openings are copied only into the group's first subroom,
                                // and only if there is one.
                                DimSubroomDoc subroom = newGrp.Dim[0];
                                if (subroom != null)
                                {
                                    do
                                    {
                                        bool isMetric = estData.Info.IsMetric;
                                        // exluded wall always stored as actual value
                                        DimMissingWallDoc wall = new DimMissingWallDoc(mWall);
                                        // Each opening is copied before its length and height are
                                        // converted with DimUtil.ToSKU for the estimate's unit
                                        // system, so the size document's entries keep their
                                        // values.
                                        wall.Length = DimUtil.ToSKU(wall.Length, isMetric);
                                        wall.Height = DimUtil.ToSKU(wall.Height, isMetric);
                                        subroom.MissingWalls.Add(wall);
                                    } while (wallOpenings.GetNext(ref mWall));
                                }
                            }

                            // Recomputes the group's variables after the box and openings are set.
                            estData.RecomputeVariables(newGrp.ID);
                        }
                    }
                    SysAction.RunAction(onComplete);
                }
            }
            else
            {
                SysAction.RunAction(onComplete);
            }
        }

        /// <summary>
        /// Creates a new GroupingDoc object based on the GroupingItem.
        /// </summary>
        /// <param name="item">GroupingItem we want to create the Grouping from.</param>
        /// <returns>A GroupingDoc build using the values from the GroupingItem.</returns>
        private static GroupingDoc GetGroupingFromItem(GroupingItem item)
        {
            // The ID is left for the caller to set from NextAvailGrpID.
            GroupingDoc grouping = new GroupingDoc()
            {
                Code = item.Code,
                Desc = item.Desc,
                Type = item.Type,
                CoverageID = item.CoverageID,
                SubcoverageID = item.SubcoverageID,
                // its always created manually
                Source = GroupingSource.User
            };

            return grouping;
        }

        /// <summary>
        /// Checks run in this order and each failure shows a warning and returns false: a child
        /// with the same code already under parentGrp, a code longer than 12 characters (for
        /// example a 14-character code), then the description. The new group is placed relative to
        /// siblingGrp with the given method; an unknown method returns false.
        /// </summary>
        private bool AddGrouping(GroupingDoc newGrp, GroupingDoc parentGrp, GroupingDoc siblingGrp, Ixrerio.MP.EWD.Model.GroupingAddMethod wayToAdd)
        {
            // First check if the new group has a duplicate.
            // If yes, then abort and set a warning
            if (ED.GroupChildExists(parentGrp, newGrp.Code) != 0)
            {
                ShowWarningModel(RS.GRP_NAME_EXISTS_LONG(newGrp.Code) + "  " + RS.GRP_NOT_ADDED);
                return false;
            }

            // Second check if the code is too long.
            if (newGrp.Code.Length > 12)
            {
                ShowWarningModel(RS.GRP_NAME_TOO_LONG(newGrp.Code, 12) + " " + RS.GRP_NOT_ADDED);
                return false;
            }

            // Next check the Description for any invalid characters.
            // We don't need to check the Code here because the Estdata's ConvertCode function will take care of this.
            if (!CheckForInvalidCharacters(newGrp.Desc)) return false;

            // All conditions passed. Go ahead and append/insert/attach the new group.
            bool added = false;
            // Append and Insert place the group beside siblingGrp and Attach places it beneath,
            // which is why AddGroups passes the selected group as siblingGrp for every method.
            switch (wayToAdd)
            {
                case Ixrerio.MP.EWD.Model.GroupingAddMethod.Append:
                    added = ED.AppendGroup(siblingGrp, newGrp);
                    break;
                case Ixrerio.MP.EWD.Model.GroupingAddMethod.Insert:
                    added = ED.InsertGroup(siblingGrp, newGrp);
                    break;
                case Ixrerio.MP.EWD.Model.GroupingAddMethod.Attach:
                    added = ED.AttachGroup(siblingGrp, newGrp);
                    break;
            }

            return added;
        }

        public static bool GroupingDescriptionHasInvalidCharacters(string newGrpDesc)
        {
            return false;
        }

        /// <summary>
        /// Rejects a description flagged by GroupingDescriptionHasInvalidCharacters, which
        /// currently returns false for every input, or one that is empty; each rejection shows its
        /// own warning.
        /// </summary>
        private bool CheckForInvalidCharacters(string newGrpDesc)
        {
            if (GroupingDescriptionHasInvalidCharacters(newGrpDesc))
            {
                ShowWarningModel(RS.GRP_NAME_INVALID + ". " + RS.GRP_NOT_ADDED);
                return false;
            }

            if (newGrpDesc.Length == 0)
            {
                ShowWarningModel(RS.GRP_EMPTY_NAME + ". " + RS.GRP_NOT_ADDED);
                return false;
            }

            return true;
        }

        /// <summary>
        /// This modifies more than one grouping at the same time, does not show the rename options view. 
        /// Used for multi selection 
        /// </summary>
        /// <param name="groupingItems"></param>
        public bool TryEditGroupings(List<GroupingItem> groupingItems)
        {
            // Applies each edit without warnings or dimension changes and without refreshing the
            // tree. It returns true only if every edit succeeded, so an empty list gives true; the
            // estimate is flagged as changed if at least one edit succeeded.
            int count = 0;
            GroupingDoc grpDoc;
            string editCode;

            foreach (GroupingItem item in groupingItems)
            {
                ED.Get(item.GrpID, out grpDoc);

                editCode = item.Code;
                // The root's code is passed as null to ModifyGroup instead of the item's code.
                if (item.GrpID == ED.RootGrpID)  // HACK!
                {
                    editCode = null;
                }

                bool codeExists;

                if (ED.ModifyGroup(grpDoc, editCode, item.Desc, item.Type, item.CoverageID, item.SubcoverageID, out codeExists))
                {
                    count++;
                }
            }

            if (count > 0)
            {
                ED.Changed = true;
            }

            return count == groupingItems.Count;
        }

        /// <summary>
        /// A similar function to try edit groupings, but will also show all of the correct warning dialogs
        /// Modifies one grouping at a time, shows the new grouping view
        /// </summary>
        /// <param name="groupingItem"></param>
        internal bool TryEditSingleGrouping(GroupingItem groupingItem, string initialDefaultSizeName)
        {
            // Edits one grouping with warnings: an over-long code (except on the root) or a
            // duplicate code refuses the edit; any other ModifyGroup failure only refreshes the
            // filter and still returns true. After a successful edit, dimensions are changed when
            // the default size changed, and the displayed names and paths are updated for non-root
            // groupings.
            int editedID = groupingItem.GrpID;

            string editCode = groupingItem.Code;

            if (editedID != ED.RootGrpID && editCode.Length > 12)
            {
                this.ShowWarningModel(RS.GRP_NAME_TOO_LONG(editCode, 12) + " " + RS.GRP_NAME_NOT_CHANGED);
                return false;
            }

            GroupingDoc editedGrp;
            if (!ED.Get(editedID, out editedGrp))
            {
                return false;
            }

            if (editedID == ED.RootGrpID)  // HACK!
            {
                editCode = null;
            }

            bool codeExists;
            if (!ED.ModifyGroup(editedGrp, editCode, groupingItem.Desc, groupingItem.Type, groupingItem.CoverageID, groupingItem.SubcoverageID, out codeExists))
            {
                if (codeExists)
                {
                    this.ShowWarningModel(RS.GRP_NAME_EXISTS_LONG(editCode ?? "") + "  " + RS.GRP_NAME_NOT_CHANGED);
                    return false;
                }
                else
                {
                    RefreshGroupingFilter();
                }
            }
            else
            {
                string selectedDefaultSize = groupingItem.DefaultSizeName;

                if (!string.IsNullOrEmpty(selectedDefaultSize))
                {
                    bool removeOldDims = false;
                    bool addNewDimsToNewGrouping = false;

                    // Size changes: Custom to a named size removes old dimensions and adds new
                    // ones; Custom to None only removes. None to anything adds. A named size to
                    // anything else removes and adds, and adding does nothing when the new choice
                    // is None. Example: "Small" to "None" removes the old dimensions only. An
                    // empty initial size changes nothing.
                    if (!string.IsNullOrEmpty(initialDefaultSizeName) && selectedDefaultSize != initialDefaultSizeName)
                    {
                        switch (initialDefaultSizeName)
                        {
                            case "Custom":
                                if (selectedDefaultSize != "Custom")
                                {
                                    removeOldDims = true;
                                    if(selectedDefaultSize != "None")
                                    {
                                        addNewDimsToNewGrouping = true;
                                    }
                                }
                                break;
                            case "None":
                                addNewDimsToNewGrouping = true;
                                break;
                            default:
                                removeOldDims = true;
                                addNewDimsToNewGrouping = true;
                                break;
                        }
                    }

                    if (removeOldDims)
                    {
                        DimSubroomDoc dim;
                        if (editedGrp.Dim.GetFirst(out dim))
                        {
                            do
                            {
                                editedGrp.Dim.Remove(dim);
                            } while (editedGrp.Dim.GetNext(ref dim));
                        }
                    }

                    if (addNewDimsToNewGrouping)
                    {
                        // The tree is updated only after the dimension step finishes, which for
                        // Custom is when its window closes; the root is never passed to
                        // UpdateFromEdit.
                        this.AddDimensionsToNewGroupAsync(groupingItem, ED, editedGrp, () =>
                        {
                            if(editedID != ED.RootGrpID)
                            {
                                this.UpdateFromEdit(editedID, editedGrp);
                            }
                        });
                    }
                    else if (editedID != ED.RootGrpID)
                    {
                        UpdateFromEdit(editedID, editedGrp);
                    }
                }
                else if (editedID != ED.RootGrpID)
                {
                    UpdateFromEdit(editedID, editedGrp);
                }
            }

            ED.Changed = true;

            return true;
        }

        /// <summary>
        /// Puts the translated description and type display name on the node in each table that has
        /// the ID, refreshes the filter, then recomputes display paths for the group and all its
        /// descendants. The marks gathered by UpdateRoomPaths are not used here.
        /// </summary>
        private void UpdateFromEdit(int editedID, GroupingDoc editedGrp)
        {
            string name = editedGrp.Desc;
            name = ED.Xm8State.Translator.GrpDescToDisplay(name);

            string type = _groupingRoutines.GetUIName(editedGrp.Type);

            GroupingFilterInfo grpInfo;
            if (_originalGroupingHashtable.ContainsKey(editedID))
            {
                grpInfo = _originalGroupingHashtable[editedID];
                grpInfo.RoomName = name;
                grpInfo.RoomType = type;
            }

            GroupingFilterInfo filterInfo;
            if (_filterToSelectedHashtable.ContainsKey(editedID))
            {
                filterInfo = _filterToSelectedHashtable[editedID];
                filterInfo.RoomName = name;
                filterInfo.RoomType = type;
            }

            GroupingFilterInfo filterCopiedToRoomsInfo;
            if (_roomFilterHashtable.ContainsKey(editedID))
            {
                filterCopiedToRoomsInfo = _roomFilterHashtable[editedID];
                filterCopiedToRoomsInfo.RoomName = name;
                filterCopiedToRoomsInfo.RoomType = type;
            }

            RefreshGroupingFilter();

            GroupMarks groupMarks = new GroupMarks();
            UpdateRoomPaths(editedID, ref groupMarks);
        }

        /// <summary>
        /// The display path is the group's stored Path plus " - " and its translated name, or just
        /// the name when Path is empty; for example Path "Main Level" with name "Kitchen" gives
        /// "Main Level - Kitchen". Each node found is updated, its ID added to marks, and its
        /// children are handled recursively. An ID of -1 or an unknown ID does nothing.
        /// </summary>
        internal void UpdateRoomPaths(int editedID, ref GroupMarks marks)
        {
            GroupingDoc editedGrp;

            if (editedID != -1 && ED.Get(editedID, out editedGrp))
            {
                string name = editedGrp.Desc;
                name = ED.Xm8State.Translator.GrpDescToDisplay(name);


                string path = editedGrp.Path;
                if (path.Length == 0)
                {
                    path = name;
                }
                else
                {
                    path += " - " + name;
                }

                GroupingFilterInfo info;
                if (_originalGroupingHashtable.ContainsKey(editedID))
                {
                    info = _originalGroupingHashtable[editedID];
                    info.ChangePathAndName(path, name);
                }
                GroupingFilterInfo filterInfo;
                if (_filterToSelectedHashtable.ContainsKey(editedID))
                {
                    filterInfo = _filterToSelectedHashtable[editedID];
                    filterInfo.ChangePathAndName(path, name);
                }
                GroupingFilterInfo filterCopiedToRoomsInfo;
                if (_roomFilterHashtable.ContainsKey(editedID))
                {
                    filterCopiedToRoomsInfo = _roomFilterHashtable[editedID];
                    filterCopiedToRoomsInfo.ChangePathAndName(path, name);
                }

                marks.Mark(editedID);

                GroupingDoc grpChild;
                if (editedGrp.GetFirst(out grpChild))
                {
                    do
                    {
                        UpdateRoomPaths(grpChild.ID, ref marks);
                    }
                    while (editedGrp.GetNext(ref grpChild));
                }
            }
        }

        // Called when the grouping doc changes into adding state 
        public GroupingPadButtonsState GroupingStateChangedToAdding()
        {
            // With no selection only Button3 (the Attach check) is enabled; otherwise each button
            // is enabled by the estimate's Append, Insert and Attach checks for the first selected
            // grouping.
            int selection = GetFirstSelection();

            if (selection == 0)
            {
                return GroupingPadButtonsState.Button3On;
            }

            GroupingPadButtonsState buttonState = GroupingPadButtonsState.AllOff;

            if (ED.IsAppendAvail(selection))
            {
                buttonState |= GroupingPadButtonsState.Button1On;
            }

            if (ED.IsInsertAvail(selection))
            {
                buttonState |= GroupingPadButtonsState.Button2On;
            }

            if (ED.IsAttachAvail(selection))
            {
                buttonState |= GroupingPadButtonsState.Button3On;
            }

            return buttonState;
        }

        // This will be called when teh grouping doc changes into editing state
        public bool GroupingStateChangedToEditing()
        {
            // True exactly when the first selection is the root; with no selection the ID is 0.
            int selection = GetFirstSelection();

            return (ED.RootGroup.ID == selection);
        }

        /// <summary>
        /// Returns 0 when nothing is selected, which the add and paste paths treat as the root.
        /// </summary>
        public int GetFirstSelection()
        {
            List<int> selections = GetSelections();

            return (selections == null || selections.Count == 0) ? 0 : selections[0];
        }

        /// <summary>
        /// Creates a grouping from item, inserts it beside the first marked grouping under that
        /// grouping's parent, then moves all marked groupings into it and selects it. Returns false
        /// for a null item, an empty filtered selection, or a failed add; on success the tree and
        /// filter are rebuilt and the estimate is flagged as changed.
        /// </summary>
        internal bool TryGroupUnder(GroupingItem item)
        {
            if (item == null)
            {
                return false;
            }

            int selectedID;
            GroupMarks selectedMarks = GetSelectedIDs();
            if (!ED.GetFirstMarkedGroup(selectedMarks, out selectedID))
            {
                return false;
            }


            GroupingDoc first;
            ED.Get(selectedID, out first);
            GroupingDoc parent;
            first.GetGroupParent(out parent);

            GroupingDoc newGrp = GetGroupingFromItem(item);
            newGrp.ID = ED.NextAvailGrpID;

            // Built from the selection before the new grouping is inserted, so it names only the
            // groupings to be moved under it.
            GroupMarks newMarks = new GroupMarks(selectedMarks);

            if (!AddGrouping(newGrp, parent, first, Ixrerio.MP.EWD.Model.GroupingAddMethod.Insert))
            {
                return false;
            }

            ED.GroupRooms(newGrp.ID, newMarks);

            GroupMarks tempMarks = new GroupMarks(newMarks);
            ED.UnmarkChildrenOfMarkedGroups(tempMarks);
            selectedMarks.UnmarkAll();
            selectedMarks.Mark(newGrp.ID);

            // refresh grouping tree 
            ResetGroupingCache();
            RefreshGroupingFilter();
            SetAndUpdateSelections(new List<int> { newGrp.ID }); 

            ED.Changed = true;
            return true;
        }
        #endregion
        /// <summary>
        /// Loads the default group sizes from profile data asynchronously, parses them into a fresh
        /// document and passes it to onComplete.
        /// </summary>
        internal void GetDefaultDimensionOptionsAsync(Action<DefaultGroupSizesDoc> onComplete)
        {
            ED.Xm8State.Xm8Tables.ProfileData.GetAsync(ProfileDataTypes.DefaultGroupSizes, bytes =>
                {
                    DefaultGroupSizesDoc sizesDoc = new DefaultGroupSizesDoc();
                    sizesDoc.Load(bytes, true);
                    SysAction.RunAction(onComplete, sizesDoc);
                });
        }

        /// <summary>
        /// Loads the sizes document on first use and then calls itself again. Each call builds a
        /// new pad in grouping mode, whose add and group-under events come back here and are
        /// unhooked when that pad cleans up; the OnGroup handler displays it.
        /// </summary>
        internal void StartGrouping()
        {
            if(this._defaultGroupSizesDoc == null)
            {
                this.GetDefaultDimensionOptionsAsync(sizesDoc =>
                    {
                        this._defaultGroupSizesDoc = sizesDoc;
                        this.StartGrouping();
                    });
            }
            else
            {
                GroupingPadFormModel groupingModel = new GroupingPadFormModel(this.EdPL, false, GetCoverageTypeItems(ED, false), ED.Xm8Tables.GroupCode, this._defaultGroupSizesDoc, this.IsExpressView);
                GroupingPadFormPresenter groupingPresenter = new GroupingPadFormPresenter(groupingModel, true, this.IsExpressView);

                groupingPresenter.AddGroupingRequested += OnAddGroupingRequested;
                groupingPresenter.GroupGroupingsRequested += OnGroupGroupingsRequested;
                groupingPresenter.CleanUpEvent += delegate()
                    {
                        groupingPresenter.AddGroupingRequested -= OnAddGroupingRequested;
                        groupingPresenter.GroupGroupingsRequested -= OnGroupGroupingsRequested;
                    };
                SetUpGroupingPadEventHandlers(groupingModel);
                groupingModel.StartGrouping();

                if (this.OnGroup != null)
                {
                    OnGroup(groupingPresenter);
                }
            }
        }

        public Action<GroupingPadFormPresenter> OnGroup;

        /// <summary>
        /// Loads the sizes document on first use and calls itself again. The add pad is built once
        /// and reused until its window closes; nothing is started or shown unless OnAdd is set. The
        /// close handler is removed before it is added so that repeated calls never attach it
        /// twice.
        /// </summary>
        internal void StartAdding()
        {
            if (this._defaultGroupSizesDoc == null)
            {
                this.GetDefaultDimensionOptionsAsync(sizesDoc =>
                {
                    this._defaultGroupSizesDoc = sizesDoc;
                    this.StartAdding();
                });
            }
            else
            {
                //start it up! 
                if (_groupingPadPresenter == null)
                {
                    _groupingPadModel = new GroupingPadFormModel(this.EdPL, false, GetCoverageTypeItems(ED, true), ED.Xm8Tables.GroupCode, this._defaultGroupSizesDoc, this.IsExpressView);
                    _groupingPadPresenter = new GroupingPadFormPresenter(_groupingPadModel, false, this.IsExpressView);
                    _groupingPadPresenter.AddGroupingRequested += OnAddGroupingRequested;
                    _groupingPadPresenter.IsTargetGroupingRoot = (GetFirstSelection() == ED.RootGrpID);
                    HackFunction();

                    SetUpGroupingPadEventHandlers(_groupingPadModel);
                }

                if (OnAdd != null)
                {
                    _groupingPadModel.StartAdding();

                    _groupingPadPresenter.WindowClosedEvent -= FinishAdding;
                    _groupingPadPresenter.WindowClosedEvent += FinishAdding;
                    SysAction.RunAction(OnBeforeAdd);
                    OnAdd(_groupingPadPresenter);
                }
            }
        }

        /// <summary>
        /// When the target is not the root, tells the pad to treat the target as a sketch grouping
        /// whenever Attach is not available for the first selection.
        /// </summary>
        private void HackFunction()
        {
            if (!_groupingPadPresenter.IsTargetGroupingRoot)
            {
                int selection = GetFirstSelection();
                bool attachAvailable = ED.IsAttachAvail(selection);

                _groupingPadPresenter.GroupPadPresenter.IsTheTargetGroupingASketchGrouping = !attachAvailable;
            }
        }

        public Action OnBeforeAdd;
        public Action OnAfterAdd;
        public Action<GroupingPadFormPresenter> OnAdd;

        /// <summary>
        /// Closing the add pad window runs the shared cleanup.
        /// </summary>
        private void FinishAdding(GroupingPadFormModel model)
        {
            CleanupGroupingPadPresenter();
        }

        /// <summary>
        /// The pad model calls back for its button states and sends named notifications that
        /// GroupingNotify dispatches; these subscriptions are not removed here.
        /// </summary>
        private void SetUpGroupingPadEventHandlers(GroupingPadFormModel model)
        {
            // Wire up grouping pad events
            model.GroupingsAdded += AddGroups;
            // provide our GroupingPadModel an implementation to determine what 
            // state we are in
            model.GroupingStateChangedToAdding += GroupingStateChangedToAdding;
            model.GroupingStateChangedToEditing += GroupingStateChangedToEditing;
            // grouping pad wants to run a notification by name
            model.GroupingNotify += GroupingNotify;
        }

        /// <summary>
        /// OnAfterAdd runs before the presenter is released; setting the field to null makes the
        /// next StartAdding build a new pad.
        /// </summary>
        private void CleanupGroupingPadPresenter()
        {
            SysAction.RunAction(OnAfterAdd);

            _groupingPadPresenter.CleanUpMemory();
            _groupingPadPresenter.WindowClosedEvent -= FinishAdding;
            _groupingPadPresenter = null;
        }

        internal void EditSelected()
        {
        }
        #endregion

        /// <summary>
        /// Routes a pad or menu notification to the matching action. The sort notifications apply
        /// to the marked groups and show a wait indicator that is disposed when the sort returns;
        /// the tag sort uses TagSortName, which must be set beforehand.
        /// </summary>
        internal void GroupingNotify(GroupingNotification notification)
        {
            switch (notification)
            {
                case GroupingNotification.Deleting: DeleteGroups();            break;
                case GroupingNotification.Adding:   StartAdding();             break;
                case GroupingNotification.Editing:  EditSelected();            break;
                case GroupingNotification.Cutting:  TransferGroupingsToClipboard(true);  break;
                case GroupingNotification.Copying:  TransferGroupingsToClipboard(false); break;
                case GroupingNotification.Pasting:  TransferGroupingsFromClipboard();    break;
                case GroupingNotification.GroupUnder: StartGrouping(); break;

                case GroupingNotification.GlobalItemSortByCat:  using (new WaitIndicator()) { ED.SortItemsByCategoryForMarkedGrps(); }  break;
                case GroupingNotification.GlobalItemSortByDiv:  using (new WaitIndicator()) { ED.SortItemsByDivisionForMarkedGrps(); }  break;
                case GroupingNotification.GlobalItemSortByTrade:using (new WaitIndicator()) { ED.SortItemsByTradeForMarkedGrps();   }  break;
                case GroupingNotification.GlobalItemSortByLine: using (new WaitIndicator()) { ED.SortItemsByLineForMarkedGrps();    }  break;
                case GroupingNotification.GlobalItemSortByTotal:using (new WaitIndicator()){  ED.SortItemsByTotalForMarkedGrps();   }  break;
                case GroupingNotification.GlobalItemSortByTag:  using (new WaitIndicator()) { ED.SortItemsByTagForMarkedGrps(TagSortName); }  break; 


                default:   break;
            }
        }

        #region Transfering to and from Clipboard

        // This realy shouldn't be here, but it'll take a while to move this into a higher-level class
        public static class GroupingClipboard
        {
            /// <summary>
            /// Static, so it is shared by every instance in the process; it holds the last copied
            /// or cut container and is set to null after content without copy marks is pasted.
            /// </summary>
            public static TransferContainerDoc ClipboardData
            {
                get;
                set;
            }
        }

        /// <summary>
        /// Adds each marked grouping's subtree to the container in tree position order, then
        /// converts the container asynchronously; the clipboard is set, and for a cut the restore
        /// point and deletion happen, only when the conversion completes. The cut deletes whatever
        /// GetSelectedIDs returns at that moment.
        /// </summary>
        private void FinishTransfer(TransferContainerDoc container, GroupMarks marks, bool delete)
        {
            // get grps in order 
            List<int> grpIDs = ED.GetGrpIDsInPositionOrderFromGroupMarks(marks);

            foreach (int id in grpIDs)
            {
                ED.AddGrpTreeToContainer(id, container);
            }

            ED.ConvertAwayFromXSSAsync(container, () =>
                {
                    GroupingClipboard.ClipboardData = container;

                    if (delete)
                    {
                        EdPL.SaveRestorePoint(RS.CUT_ROOMS);
                        SweepMarkedRooms(false);
                    }
                }, false);
        }

        private static void DebugCheck(bool conditionShouldBeTrue, string message)
        {
        }

        /// <summary>
        /// The restore point is saved before the paste dialog opens. The dialog is raised only when
        /// a handler is attached, the target grouping exists and the container is not null, and
        /// FinishPasting is passed in to complete the paste.
        /// </summary>
        private void PasteGroupings(TransferContainerDoc container, int currentID, GroupingAddMethod method)
        {
            EdPL.SaveRestorePoint(RS.PASTE_ROOMS);

            GroupingDoc parentGrp;
            ED.Get(currentID, out parentGrp);

            var handler = OpenGroupingPasteDialog;
            if (handler != null && parentGrp != null && container != null)
            {
                GroupingPasteOptionsViewModel pasteOptions = new GroupingPasteOptionsViewModel(parentGrp, container, FinishPasting);
                GroupingPasteOptionsViewModel.State = ED.Xm8State;
                handler(pasteOptions);
            }
        }

        /// <summary>
        /// ED.UIExchange is set to null for the whole paste and put back at the end, including when
        /// parentGrp is null. Group subtrees are extracted first, and line items are inserted only
        /// if the labor minimum check passes, which otherwise shows a warning but keeps the pasted
        /// groupings.
        /// </summary>
        private void FinishPasting(GroupingDoc parentGrp, int siblingID, TransferContainerDoc container)
        {
            CSEstUIExchange currentUIExchange = ED.UIExchange;
            ED.UIExchange = null;

            if (parentGrp != null)
            {
                ED.ProjectAuditTrail(
                    AuditType.FormattedString, 
                    string.Empty, 
                    "", 
                    "", 
                    "");

                SysSortedList<int, ItemRemapData> grpRemapping = new SysSortedList<int, ItemRemapData>();
                bool added = ED.ExtractGrpSubTrees(parentGrp.ID, siblingID, container, grpRemapping);

                if (IsLaborMinimumValidForPaste(container.LaborCostModel, ED.Prm.LaborCostModel, container.EstName, ED.Info.ProjCode))
                {
                    ED.InsertLineItems(container, grpRemapping);
                }

                if (added)
                {
                    // Refresh Grouping
                    ResetGroupingCache();
                    // The remapping values carry the IDs of the pasted groupings; they are added
                    // to the existing selection, not put in place of it.
                    List<int> idsToMark = grpRemapping.Select(kvp => kvp.Value.GrpID).ToList();
                    this.MarkSelections(idsToMark);
                    ED.ProjectAuditTrail(
                        AuditType.Paste, 
                        RS.AUDIT_PASTE_ITEMS(container.Items.ItemCount, container.EstName, container.UserName), 
                        container.Items.ItemCount.ToString(), 
                        container.EstName,
                        container.UserName);
                }

                ED.Changed = true;

                // Paste has mark include original, handle this set of before
                TransferContainerDocAndMarks ms = container as TransferContainerDocAndMarks;
                // Content copied with marks is copied again from those marks so that the clipboard
                // is refilled after the paste; other content (cut or from the system clipboard)
                // clears the in-process clipboard, so the next paste reads the system clipboard.
                if (ms != null && ms.Marks != null)
                {
                    TransferGroupingsToClipboard(false, ms.Marks);
                }
                else
                {
                    GroupingClipboard.ClipboardData = null;
                }
            }

            ED.UIExchange = currentUIExchange;
        }

        /// <summary>
        /// Pastes line items when the clipboard has no groupings, into the groups in
        /// ED.EstItemsGroupMarks, with a duplicate check that shows its view through
        /// ShowLinDupView. Afterwards the new items' units are refreshed through UIExchange, if
        /// present, and a refresh message names the new item IDs.
        /// </summary>
        private void PasteItems(TransferContainerDoc container)
        {
            EdPL.SaveRestorePoint(RS.LIN_LIST_UNDO_PASTE);

            ED.ProjectAuditTrail(
                AuditType.FormattedString, 
                string.Empty, 
                "", 
                "", 
                "");

            LinDuplicateCheck dupChecker = new LinDuplicateCheck(new IntPtr(), EdPL, Options.LIN_DC_GRP_OPTIONS)
                {
                    ShowLinDupView = this.ShowLinDupView,
                };

            LinUtilInsertData insertData = new LinUtilInsertData()
                {
                    Container = container,
                    Edpl = EdPL,
                    InsertSource = LinInsertSource.TransferItem,
                    ParentWin = new IntPtr(),
                    PLinDupChk = dupChecker,
                    PreceedingItemID = 0,
                    SetEditPadToLast = true
                };

            // LinUtil.ShowLinPadDialog is static, so this points every LinUtil caller at this
            // instance's dialog method.
            LinUtil.ShowLinPadDialog = this.ShowLineItemDialogView;

            LinUtil.AppendTransferableItemsAsync(ED.EstItemsGroupMarks, insertData, (count, newItemIDs) =>
            {
                if (this.ED.UIExchange != null)
                {
                    this.ED.UIExchange.Refresh(CommunicateMessage.UpdateUnit, newItemIDs.Select(id => (object)id).ToArray());
                }

                this.Messenger.Send(new XCRefreshMessage(true, newItemIDs.ToArray()));
            });
        }

        /// <summary>
        /// Opens a line item pad in Edit mode on the transfer item, with the valid categories, and
        /// passes the edited item to onComplete when the window closes. Without a
        /// ShowLineItemPadDialogView handler the window is never shown and onComplete never runs.
        /// </summary>
        public void ShowLineItemDialogView(TransferItemDoc tdoc, EditMode mode, Action<TransferItemDoc> onComplete)
        {
            ObservableCollection<CategoryInfo> cats = new ObservableCollection<CategoryInfo>();
            EdPL.GetValidCategoriesList(Core.Data.LabelFilters.All_MasterCategory_UnusableCategory_BackChargeEntry).ForEach(cats.Add);

            LineItemPadModel model = new LineItemPadModel(LineItemData, cats, false)
            {
                TransferItem = tdoc,
            };
            model.SetSelectedCategory();

            LineItemPadDialogPresenter presenter =
                new LineItemPadDialogPresenter(model,
                    LineItemPadDialogPresenter.LineItemPadMode.Edit, Dispatcher);

            presenter.WindowClosedEvent += (m) =>
                {
                    SysAction.RunAction(onComplete, m.TransferItem);
                };

            if (ShowLineItemPadDialogView != null)
            {
                ShowLineItemPadDialogView(presenter);
            }
        }

        public Action<LineItemPadDialogPresenter> ShowLineItemPadDialogView;

        public Action<LinDupPresenter> ShowLinDupView;

        /// <summary>
        /// When the currencies cannot be pasted together, shows a warning naming both currencies if
        /// both are found, or a generic message otherwise, and returns false.
        /// </summary>
        private bool IsCurrencyValidForPaste(Core.Data.CurrenciesDoc currencies, int srcCurr, int destCurr)
        {
            if (!Core.Data.CurrencyDoc.IsValidForPaste(srcCurr, destCurr))
            {
                Core.Data.CurrencyDoc srcCurrDoc, destCurrDoc;

                string warningText;
                if (currencies.Get(srcCurr, out srcCurrDoc) && currencies.Get(destCurr, out destCurrDoc))
                {
                    warningText = Core.Data.Res.RS.CURRENCY_PASTE_MATCH_PARAMS(srcCurrDoc.ToString(), destCurrDoc.ToString());
                }
                else
                {
                    warningText = Core.Data.Res.RS.CURRENCY_PASTE_MATCH;
                }

                this.ShowWarningModel(warningText);

                return false;
            }

            return true;
        }

        /// <summary>
        /// Shows the message produced by the clipboard's labor minimum check when the check fails.
        /// </summary>
        private bool IsLaborMinimumValidForPaste(LCMChoice srcLCM, LCMChoice destLCM, [CanBeNull]string src, [CanBeNull]string dest)
        {
            string message;
            if(!Busi.XactClipboard.IsLaborMinimumValidForPaste(srcLCM, destLCM, out message, src, dest))
            {
                this.ShowWarningModel(message);
                return false;
            }

            return true;
        }

        /// <summary>
        /// A separate type from Ixrerio.MP.EWD.Model.GroupingAddMethod used by AddGroups; inside
        /// this class the unqualified name binds to this nested enum, so PasteGroupings takes this
        /// one.
        /// </summary>
        public enum GroupingAddMethod
        { Append, Insert, Attach };

        #endregion

        #region Paste options in context menu

        /// <summary>
        /// Bit flags, so GetPasteOptions can clear each placement on its own.
        /// </summary>
        [Flags]
        public enum GroupingPasteOptions
        {
            None = 0x00,
            Append = 0x01,
            Insert = 0x02,
            Attach = 0x04,
            All = Append | Insert | Attach
        }

        /// <summary>
        /// Starts with all options. A root target loses Append and Insert. Attach is dropped when
        /// target Level plus paste depth exceeds GroupingDoc.MaxDepth or the target has dimensions,
        /// and only then Append and Insert are also dropped if Level plus depth minus one exceeds
        /// it. Example if MaxDepth were 4: Level 3, depth 2 gives 5 &gt; 4, dropping Attach, but 4
        /// is not &gt; 4, so Append and Insert stay.
        /// </summary>
        private GroupingPasteOptions GetPasteOptions(int depth, int currentID)
        {
            GroupingPasteOptions paste = GroupingPasteOptions.All;

            if (currentID == ED.RootGrpID)
            {
                paste &= ~GroupingPasteOptions.Append;
                paste &= ~GroupingPasteOptions.Insert;
            }

            GroupingDoc parent;

            if (ED.Get(currentID, out parent))
            {
                if (parent.Level + depth > GroupingDoc.MaxDepth || parent.Dim.Count > 0)
                {
                    paste &= ~GroupingPasteOptions.Attach;
                    if (parent.Level + depth - 1 > GroupingDoc.MaxDepth)
                    {
                        paste &= ~GroupingPasteOptions.Append;
                        paste &= ~GroupingPasteOptions.Insert;
                    }
                }
            }

            return paste;
        }

        #endregion

        #region Manage the Dragging around of groupings

        /// <summary>
        /// The estimate must allow the group and each node below it in SubGroups under parentID; in
        /// flat mode SubGroups are empty, so only the group itself is checked.
        /// </summary>
        private bool DropAllowed(GroupingFilterInfo group, int parentID)
        {
            if(!this.ED.IsMoveAllowed(group.ID, parentID))
            {
               return false; 
            }
            
            foreach (GroupingFilterInfo grp in group.SubGroups)
            {
                if(!DropAllowed(grp, parentID))
                {
                    return false;
                }
            }

            return true;
        }

        /// <summary>
        /// Depth-first search of every descendant of grpDoc for the given ID.
        /// </summary>
        private static bool GroupingHasChild(GroupingDoc grpDoc, int parentID)
        {
            GroupingDoc child;
            if(grpDoc.GetFirst(out child))
            {
                do
                {
                    if(child.ID == parentID)
                    {
                        return true;
                    }
                    if (GroupingHasChild(child, parentID))
                    {
                        return true;
                    }
                }while (grpDoc.GetNext(ref child));
            }

            return false;
        }
        #endregion

        #region Storing Groupings

        /// <summary>
        /// Tree mode fills each parent's SubGroups from 0; flat mode starts at 1 because
        /// RefreshGroupingData has already put the root at index 0 of the flat list.
        /// </summary>
        private void FillGroupingData(int parentID, Dictionary<int, GroupingFilterInfo> hash)
        {
            int index = this.IsTreeView ? 0 : 1;

            FillGroupingData(parentID, hash, index);
        }

        /// <summary>
        /// Reconciles the display in place: for each child in the estimate's order, a child that
        /// passes the filter is inserted at the running index unless it is already there, and then
        /// its own children are processed; a child that fails is removed if present. Returns the
        /// next free index, so in flat mode children follow their parent in pre-order: root 0, A 1,
        /// A's child 2, B 3. Throws if hash is null.
        /// </summary>
        private int FillGroupingData(int parentID, Dictionary<int, GroupingFilterInfo> hash, int index)
        {
            if (hash == null)
            {
                throw new ArgumentNullException("hash");
            }
            
            // First get the parent node from the estimate data
            GroupingDoc parentDoc;
            if (ED.Get(parentID, out parentDoc))
            {
                GroupingFilterInfo parent = hash[parentID];

                // If we're in tree view, start with a clean list
                // If not in tree view than the GroupingFilterInfoData is meant to show a flat list
                // which means we don't want to clear the flat list at any point in the recursion 
                // (Only ResetGroupingCache should clear things). 
                BatchObservableCollection<GroupingFilterInfo> groupData = this.IsTreeView ? parent.SubGroups : this.GroupingFilterInfoData;

                // Clear all the subnodes underneith the tree view.
                groupData.SuppressNotifications();
                // In flat mode nodes must not also carry nested children, or they would be shown
                // twice.
                if (!this.IsTreeView)
                {
                    parent.SubGroups.Clear();
                }

                GroupingDoc grpChild;
                if (parentDoc.GetFirst(out grpChild))
                {
                    do
                    {
                        // Go through the list of subnodes and see if they should be included in the current
                        // filter.

                        GroupingFilterInfo child = hash[grpChild.ID];

                        // Reads as: no filter, or the child is both in filter-to-selected and
                        // shown in the current room filter.
                        if (!this.IsFilterOn
                           || child.IsPartOfFilterToSelected && child.ShowInCurrentRoomFilter)
                        {
                            child.IsTreeView = this.IsTreeView;
                            if (groupData.Count == index || groupData[index] != child)
                            {
                                groupData.Insert(index, child);
                            }

                            index++;

                            // If in tree-mode, do the recursion; if not in tree mode, then the index always stays the same.
                            int lastIndex = FillGroupingData(grpChild.ID, hash, this.IsTreeView ? 0 : index);
                            // In flat mode the recursion has moved further along the shared list,
                            // so the parent loop carries on from where it stopped.
                            if (!this.IsTreeView)
                            {
                                index = lastIndex;
                            }
                        }
                        else
                        {
                            int removeIndex;
                            if((removeIndex = groupData.IndexOf(child)) > -1)
                            {
                                groupData.RemoveAt(removeIndex);
                            }
                        }
                    } while (parentDoc.GetNext(ref grpChild));
                }
                // Notifications were suppressed around the batch of changes and are resumed once
                // the level is done.
                groupData.StopSuppressingNotifications();
            }

            return index;
        }

        /// <summary>
        /// Room filter wins over filter-to-selected, and the original table is used when neither is
        /// on. In this code the three tables are always cleared and filled together, so they hold
        /// the same nodes.
        /// </summary>
        [NotNull]
        private Dictionary<int, GroupingFilterInfo> GetCurrentHashtable()
        {
            if (this.IsRoomFilterOn)
            {
                return this._roomFilterHashtable;
            }
            if (this.IsFilterToSelectedOn)
            {
                return this._filterToSelectedHashtable;
            }

            return this._originalGroupingHashtable;
        }

        /// <summary>
        /// Summary mode builds the SummaryGroupingFilterInfo subtype with the same arguments.
        /// </summary>
        [NotNull]
        private GroupingFilterInfo CreateGroupingFilterInfo([NotNull] string roomType, [NotNull]string roomName,
            [NotNull]string roomPath, IconType type, int id, int parentID, double total, bool partOfFilterToSelected,
            bool showinCurrGroupingFolder)
        {
            if (!this._isSummaryMode)
            {
                return new GroupingFilterInfo(roomType, roomName, roomPath, type, id,
                    parentID, total, this.EdPL, partOfFilterToSelected, showinCurrGroupingFolder);
            }
            else
            {
                return new SummaryGroupingFilterInfo(roomType, roomName, roomPath, type, id,
                    parentID, total, this.EdPL, partOfFilterToSelected, showinCurrGroupingFolder);
            }
        }

        /// <summary>
        /// Recreates the dictionary that holds the list of filters and corresponding index position for easy lookup.
        /// </summary>  
        private void SetupGroupingHashtable(bool defaultSelect)
        {
            // Builds the root node, named after the project code with the highest grouping type, a
            // folder icon and parent -1, then every descendant, and finally fills the two filter
            // tables with the same instances. Filter flags come from the copy table when the ID
            // existed before and default to true otherwise.
            string displayHighest = ED.Info.ProjCode;
            string roomPath = displayHighest;
            string roomType = this._groupingRoutines.GetUIName(GroupingType.Highest);
            int order = 0;

            int selectedID = ED.RootGroup.ID;

            double subtotal = GetSubtotal(selectedID);

            // Some hack to get the filterToSelected and copiedFlags to be properly set.
            bool isSelectedSelected;
            bool showInCurrentFilter; // If this is false, it is in the "filtered to selected rooms" bucket
            if (_copyOfOriginalHashTable.ContainsKey(selectedID))
            {
                isSelectedSelected = this._copyOfOriginalHashTable[selectedID].IsPartOfFilterToSelected;
                showInCurrentFilter = this._copyOfOriginalHashTable[selectedID].ShowInCurrentRoomFilter;
            }
            else
            {
                isSelectedSelected = true;
                showInCurrentFilter = true;
            }

            this._originalGroupingHashtable.Add(selectedID,
                this.CreateGroupingFilterInfo(roomType, displayHighest, roomPath, GroupingControlModel.IconType.Folder, 
                selectedID, -1, subtotal, isSelectedSelected, showInCurrentFilter));

            SetupGroupingHashtable(selectedID, ref order, defaultSelect);

            // Initialize the other two hash tables
            this._filterToSelectedHashtable.Clear();
            this._roomFilterHashtable.Clear();
            foreach (KeyValuePair<int, GroupingFilterInfo> pair in this._originalGroupingHashtable)
            {
                this._filterToSelectedHashtable.Add(pair.Key, pair.Value);
                this._roomFilterHashtable.Add(pair.Key, pair.Value);
            }
        }

        /// <summary>
        /// Recrusive portion of dictionary creation.
        /// </summary>
        /// <param name="groupingID"></param>
        /// <param name="order"></param>
        private void SetupGroupingHashtable(int groupingID, ref int order, bool defaultSelect)
        {
            // Visits children depth-first and adds a node only for an ID not yet present, but
            // recurses into every child either way; a child without a parent gets ParentID -1.
            // Subtotals are computed for each new node as it is created.
            GroupingDoc grpParentDoc;
            if (groupingID != -1 && ED.Get(groupingID, out grpParentDoc))
            {
                GroupingDoc grpChildDoc;
                if (grpParentDoc.GetFirst(out grpChildDoc))
                {
                    do
                    {
                        int id = grpChildDoc.ID;

                        if (!this._originalGroupingHashtable.ContainsKey(id))
                        {
                            string roomType = this._groupingRoutines.GetUIName(grpChildDoc.Type);
                            string roomName = grpChildDoc.Desc;
                            roomName = ED.Xm8State.Translator.GrpDescToDisplay(roomName);

                            string roomPath = grpChildDoc.Path;

                            if (roomPath.Length == 0)
                            {
                                roomPath = roomName;
                            }
                            else
                            {
                                roomPath = roomPath + " - " + roomName;
                            }

                            int parentID = -1;
                            GroupingDoc parent;
                            if (grpChildDoc.GetGroupParent(out parent))
                            {
                                parentID = parent.ID;
                            }

                            double subtotal = this.GetSubtotal(id);
                            
                            bool isChildSelected;
                            bool showInCurrentFilter; // If this is false, it is in the "filtered to selected rooms" bucket
                            if(_copyOfOriginalHashTable.ContainsKey(id))
                            {
                                isChildSelected = this._copyOfOriginalHashTable[id].IsPartOfFilterToSelected;
                                showInCurrentFilter = this._copyOfOriginalHashTable[id].ShowInCurrentRoomFilter;
                            }
                            else
                            {
                                isChildSelected = true; 
                                showInCurrentFilter = true; 
                            }
                            this._originalGroupingHashtable.Add(id,
                                this.CreateGroupingFilterInfo(roomType, roomName, roomPath, GetIconType(grpChildDoc),
                                id, parentID, subtotal, isChildSelected, showInCurrentFilter));
                        }

                        SetupGroupingHashtable(id, ref order, defaultSelect);
                    }
                    while (grpParentDoc.GetNext(ref grpChildDoc));
                }
            }
        }

        /// <summary>
        /// A Sketch-source grouping shows the sketch icon only if the sketch document confirms it
        /// is a sketch room, otherwise a folder; any other source shows the dimension icon when it
        /// has at least one subroom, otherwise a folder.
        /// </summary>
        private IconType GetIconType([NotNull] GroupingDoc doc)
        {
            GroupingSource source = doc.Source;

            switch (source)
            {
                // If source is a Sketch Room, we need to test if it's actually a sketch room.
                // If not, then it'll be a regular room.
                case GroupingSource.Sketch:
                    if (doc.IsSketchRoom(ED.SketchDocument))
                    {
                        return GroupingControlModel.IconType.Sketch;
                    }
                    else
                    {
                        return GroupingControlModel.IconType.Folder;
                    }

                default:
                    if (doc.Dim.Count > 0)
                    {
                        return GroupingControlModel.IconType.Dim;
                    }
                    else
                    {
                        return GroupingControlModel.IconType.Folder;
                    }
            }
        }
        #endregion

        #region Grouping State management
        public enum IconType { Folder, Dim, Sketch }
        #endregion

        #region Deleting methods 

        /// <summary>
        /// Items-only mode deletes the line items of each selected grouping without touching child
        /// groupings and without rebuilding the tree. Grouping mode first drops marks of groupings
        /// that sit under another marked grouping, so each subtree is deleted once through its top,
        /// then deletes and rebuilds. Both set the estimate as changed.
        /// </summary>
        private void SweepMarkedRooms(bool itemsOnly)
        {
            if (itemsOnly) //Delete all items in each marked room
            {
                GroupMarks selectedIDs = GetSelectedIDs();

                int[] groups = selectedIDs.GetMarkedGrpIDs();

                foreach (int id in groups)
                {
                    this.ED.DeleteLineItems(id, false, true);
                }
            }
            else
            {
                // Delete any groupings that have been marked
                GroupMarks selectedIDs = GetSelectedIDs();

                ED.UnmarkChildrenOfMarkedGroups(selectedIDs);

                int[] groups = selectedIDs.GetMarkedGrpIDs();

                foreach (int id in groups)
                {
                    // Must run before DeleteGroup because it walks the grouping's children in the
                    // estimate.
                    RemovedIDsFromCollapsedIDs(id);
                    ED.DeleteGroup(id, false);
                }

                // refresh grouping tree
                ResetGroupingCache();
            }

            this.ED.Changed = true;
        }

        /// <summary>
        /// Removes the grouping and, recursively, every descendant from the collapsed list; -1 or
        /// an unknown ID only affects the list entry.
        /// </summary>
        private void RemovedIDsFromCollapsedIDs(int groupingID)
        {
            if (_collapsedIDs.Contains(groupingID))
            {
                _collapsedIDs.Remove(groupingID);
            }

            GroupingDoc grpParentDoc;
            if (groupingID != -1 && ED.Get(groupingID, out grpParentDoc))
            {
                GroupingDoc grpChildDoc;
                if (grpParentDoc.GetFirst(out grpChildDoc))
                {
                    do
                    {
                        int id = grpChildDoc.ID;
                        RemovedIDsFromCollapsedIDs(id);
                    }
                    while (grpParentDoc.GetNext(ref grpChildDoc));
                }
            }
        }

        /// <summary>
        /// Bit flags accumulated over all marked groups; LeafsNoItems is the empty value.
        /// </summary>
        [Flags]
        public enum GroupingMarkedState
        {
            LeafsNoItems = 0x00,
            LineItems = 0x01,
            SketchItems = 0x02,
            Headers = 0x04,
            Root = 0x08,
            SketchNoDelete = 0x10,
            HasDistributedItems = 0x20,
        }

        /// <summary>
        /// ORs together, over every marked grouping: Root, Headers for a non-zero Count,
        /// SketchNoDelete when its subtree has a grouping the sketch refuses to delete,
        /// HasDistributedItems, and LineItems or SketchItems depending on each item's
        /// SketchAlgorithmType. Example: items with types 0 and 3 give LineItems|SketchItems.
        /// </summary>
        private GroupingMarkedState GetStateMarkedGroups(GroupMarks grpIDs)
        {
            GroupingMarkedState state = GroupingMarkedState.LeafsNoItems;

            for (int i = 0, count = grpIDs.Count; i < count; i++)
            {
                GroupingDoc doc;

                if (ED.Get(grpIDs[i], out doc))
                {
                    if (doc.ID == ED.RootGrpID)
                    {
                        state |= GroupingMarkedState.Root;
                    }

                    if (doc.Count > 0)
                    {
                        state |= GroupingMarkedState.Headers;
                    }

                    if (!IsDeleteable(doc))
                    {
                        state |= GroupingMarkedState.SketchNoDelete;
                    }

                    if(ED.HasDistributedItems(doc))
                    {
                        state |= GroupingMarkedState.HasDistributedItems;
                    }

                    ItemsDoc items = doc.Items;

                    ItemDoc item;
                    if (items.GetFirst(out item))
                    {
                        do
                        {
                            if (item.SketchAlgorithmType != 0)
                            {
                                state |= GroupingMarkedState.SketchItems;
                            }
                            else
                            {
                                state |= GroupingMarkedState.LineItems;
                            }

                            // Once both item flags are set nothing more can be learned from items,
                            // so the scan of this grouping's items stops; flags set by earlier
                            // groupings count too.
                            if ((SysMath.IsFlagOn((uint)state, (uint)GroupingMarkedState.LineItems)) && (SysMath.IsFlagOn((uint)state, (uint)GroupingMarkedState.SketchItems)))
                            {
                                break;
                            }
                        } while (items.GetNext(item, out item));
                    }
                }
            }

            return state;
        }

        /// <summary>
        /// A Sketch-source grouping asks the sketch document; any other grouping counts as
        /// deletable. The result is then ANDed down the tree, and the loop stops at the first child
        /// subtree that is not deletable.
        /// </summary>
        private bool IsDeleteable(GroupingDoc grp)
        {
            bool del = true;

            if (grp.Source == GroupingSource.Sketch)
            {
                del = ED.SketchDocument.IsDeleteable((uint)grp.ID);
            }

            GroupingDoc child;
            if (del && grp.GetFirst(out child))
            {
                do
                {
                    del = IsDeleteable(child);
                } while (del && grp.GetNext(ref child));
            }

            return del;
        }

        [Flags]
        public enum GroupingDeleteOptions
        {
            None = 0x00,
            Grouping = 0x01,
            LineItemsOnly = 0x02,
            All = Grouping | LineItemsOnly,
        }

        /// <summary>
        /// Starts from All, drops Grouping when the root is marked and drops LineItemsOnly when no
        /// ordinary line items are present, so sketch items alone never allow items-only deletion.
        /// Example: LineItems|Headers keeps All.
        /// </summary>
        private static GroupingDeleteOptions GetDeleteOptionsFromState(GroupingMarkedState state)
        {
            GroupingDeleteOptions options = GroupingDeleteOptions.All;

            if (SysMath.IsFlagOn((uint)state, (uint)GroupingMarkedState.Root))
            {
                options &= ~GroupingDeleteOptions.Grouping;
            }

            if (SysMath.IsFlagOff((uint)state, (uint)GroupingMarkedState.LineItems))
            {
                options &= ~GroupingDeleteOptions.LineItemsOnly;
            }

            return options;
        }

        #endregion

        #region Grouping Filter

        /// <summary>
        /// Gives the filter the current table's IDs as its unfiltered set; it is called after
        /// rebuilds and edits so the filter never holds stale IDs.
        /// </summary>
        internal void RefreshGroupingFilter()
        {
            List<int> intList = GetCurrentHashtable().Select(pair => pair.Key).ToList();

            this.GroupingFilter.UnfilteredGroupIds = intList;
        }

        /// <summary>
        /// With the filter on, clears all three flags on every node, then marks either the IDs the
        /// GroupingFilter returns or, under filter-to-selected, the currently selected nodes, each
        /// with its ancestors. With the filter off every flag is set to true. Either way the
        /// display is then re-filled.
        /// </summary>
        public void UpdateFilter()
        {
            Dictionary<int, GroupingFilterInfo> hash = GetCurrentHashtable();
            if (this.IsFilterOn)
            {
                List<GroupingFilterInfo> currentSelections = new List<GroupingFilterInfo>();
                foreach (KeyValuePair<int, GroupingFilterInfo> pair in hash)
                {
                    GroupingFilterInfo groupInfo = pair.Value;
                    groupInfo.IsPartOfFilterToSelected = false;
                    groupInfo.ShowInCurrentRoomFilter = false;
                    groupInfo.IsPartOfRoomFilter = false;
                    if (groupInfo.IsSelected)
                    {
                        currentSelections.Add(groupInfo);
                    }
                }

                if (!this.IsFilterToSelectedOn)
                {
                    IList<int> indexes = this.GroupingFilter.GetFilteredGroupIds();
                    foreach (int index in indexes)
                    {
                        MarkInfoAndItsParents(hash[index], true);
                    }
                }
                else
                {
                    foreach (GroupingFilterInfo info in currentSelections)
                    {
                        MarkInfoAndItsParents(info, true);
                    }
                }
            }
            else
            {
                foreach (KeyValuePair<int, GroupingFilterInfo> pair in hash)
                {
                    GroupingFilterInfo info = pair.Value;
                    info.IsPartOfFilterToSelected = true;
                    info.ShowInCurrentRoomFilter = true;
                    info.IsPartOfRoomFilter = true;
                }
            }

            this.FillGroupingData(ED.RootGroup.ID, hash);
        }

        /// <summary>
        /// The node itself gets all three flags, but ancestors get only IsPartOfFilterToSelected
        /// and ShowInCurrentRoomFilter. They therefore show in the tree yet are left out of
        /// GetSelectedIDs even when selected. The walk stops at the root's ParentID of -1.
        /// </summary>
        private void MarkInfoAndItsParents(GroupingFilterInfo info, bool isPartOfFilterToSelected)
        {
            if (info != null)
            {
                if (isPartOfFilterToSelected)
                {
                    info.IsPartOfFilterToSelected = true;
                }
                info.ShowInCurrentRoomFilter = true;
                info.IsPartOfRoomFilter = true;

                int parentID = info.ParentID;
                while (parentID != -1)
                {
                    GroupingFilterInfo parentInfo = this.GetCurrentHashtable()[parentID];
                    if (isPartOfFilterToSelected)
                    {
                        parentInfo.IsPartOfFilterToSelected = true;
                    }
                    parentInfo.ShowInCurrentRoomFilter = true;
                    parentID = parentInfo.ParentID;
                }
            }
        }

        #endregion

        #region Line item highlighting

        /// <summary>
        /// Selects the groupings that contain the line item's category and selector.
        /// </summary>
        /// <param name="sumid">Summary Line ID</param>
        public void MarkFromID(int sumid)
        {
            // Finds the item with this ID and, if it exists, selects every grouping holding an
            // item with the same category and selector; an unknown ID changes nothing.
            TransferItemDoc tdoc = GetLineItem(sumid);

            if (null != tdoc)
            {
                this.MarkFromInfo(tdoc.Cat, tdoc.Sel);
            }
        }

        public void MarkFromInfo(CategoryInfo cat, SelectorInfo sel)
        {
            if (cat != null && sel != null)
            {
                this.MarkFromInfo(cat.ToString(), sel.ToString());
            }
        }

        /// <summary>
        /// Always clears the selection first, raising SelectionChanged; only with both strings
        /// non-empty are matching groupings then selected, with a second SelectionChanged.
        /// </summary>
        private void MarkFromInfo(string cat, string sel)
        {
            this.SelectDeselectAll(false);

            if (!String.IsNullOrEmpty(cat) && !String.IsNullOrEmpty(sel))
            {
                this.ModifySelections((from x in this.GetCurrentHashtable().Values
                                       where
                                           this.GroupHasLineItem(x, sel, cat)
                                       select x.ID).ToList(), true);
                this.NotifySelectionChanged();
            }
        }

        /// <summary> 
        /// Returns the line item from EstData.
        /// </summary>
        /// <param name="itemID">Line Item ID</param>
        private TransferItemDoc GetLineItem(int itemID)
        {
            // Searches the items of each grouping in the current table that the estimate also
            // lists, in turn, and returns the display form of the first item with the ID, or null.
            var lookup = this.GetCurrentHashtable().Values; // I guess we don't even need a hashtable any more.

            var ids = this.ED.GetGroupIDs(null);

            foreach (GroupingFilterInfo groupID in from g in lookup
                                                   where ids.Contains(g.ID)
                                                   select g)
            {
                GroupingDoc grpDoc;
                this.ED.Get(groupID.ID, out grpDoc);

                ItemDoc item;
                grpDoc.Items.GetFirst(out item);
                while (item != null)
                {
                    if (item.ID == itemID)
                    {
                        return this.ED.GetDisplayLinItemCheckForError(item);
                    }
                    grpDoc.Items.GetNext(item, out item);
                }
            }
            return null;
        }

        /// <summary>
        /// True when the grouping holds an item of type Item whose selector and category equal the
        /// given strings and that passes the current item view filter.
        /// </summary>
        private bool GroupHasLineItem(GroupingFilterInfo groupID, string selection, string category)
        {
            var ids = this.ED.GetGroupIDs(null);
            if (ids.Contains(groupID.ID))
            {
                GroupingDoc grpDoc;
                this.ED.Get(groupID.ID, out grpDoc);

                ItemDoc item;
                grpDoc.Items.GetFirst(out item);

                FilterOptions options = this.EdPL.ItemViewFilterOptions;


                while (item != null)
                {
                    TransferItemDoc tdoc = this.ED.GetDisplayLinItemCheckForError(item);
                    if (tdoc.Type == Jalterel.Core.Project.TransferItemType.Item
                        && tdoc.Sel.Equals(selection)
                        && tdoc.Cat.Equals(category)
                        && options.ItemFitsFilter(tdoc))
                    {
                        return true;
                    }
                    grpDoc.Items.GetNext(item, out item);
                }
            }
            return false;
        }

        #endregion

        /// <summary>
        /// Mutable holder shared by the recursive add chain, whose callbacks cannot return values:
        /// AllFailed stays true until a group is added, and ID holds the most recent added group's
        /// ID, starting at -1.
        /// </summary>
        private class ThisIsAStupidHack
        {
            public int ID
            {
                get;
                set;
            }

            public bool AllFailed
            {
                get;
                set;
            }
        }
    }
}
