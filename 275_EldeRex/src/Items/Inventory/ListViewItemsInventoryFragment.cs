/*
 * Shows the project's estimate items as a grouped list (levels, rooms, roofs and folders) inside a
 * master layout with a bottom bar of sketch, add and overview buttons, and lets the user select,
 * edit, delete, duplicate and add groups. Two selections live side by side: group ids in
 * _itemsEntryListModel and item selection or a single highlighted item (SingleSelectRefId, -1 for
 * none) in _itemInventoryAdapter, and the selection handlers clear one kind when the other is
 * chosen. Group dialogs report back through OnAddEditGroupDialogButtonClicked, which saves the
 * estimate items, clears selection, rebuilds the tree and offers to add another group. When the
 * ListViewTablet preference is set, selections also drive the manager returned by _provider,
 * clearing its state and then showing quick reference, details, an item editor or a note editor.
 * Sketch, level and item-change callbacks each end by rebuilding the grouping tree and refreshing
 * the list.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Android.App;
using Android.Content;
using Android.OS;
using Android.Runtime;
using Android.Support.Constraints;
using Android.Support.Design.Widget;
using Android.Support.V4.App;
using Android.Support.V4.Content;
using Android.Views;
using Android.Widget;
using Java.Lang;
using Newtonsoft.Json;
using Shared;
using Shared.Logging;
using Shared.Res;
using Shared.Project.ItemEntry;
using Shared.Project.SketchDimensioning;
using Sketch.Interface;
using Sketch.UI.Logic;
using Jalterel.Core.Project;
using Jalterel.Core.Project.Busi.Transfer;
using EldeRex.AndroidShared;
using EldeRex.AndroidShared.Dialogs;
using EldeRex.AndroidShared.Extensions;
using EldeRex.Estimate;
using EldeRex.Estimate.Interfaces;
using EldeRex.Estimate.Views.AddMenu;
using EldeRex.Sketch;
using EldeRex.Sketch.DimensionDialogs;
using EldeRex.Sketch.Interfaces;
using EldeRex.Sketch.SelectionMenus;
using Ixdalor.Helpers.SketchHelpers;
using Group = Sketch.Busi.Group;
using ISketchLevelHelper = Ixdalor.Helpers.SketchHelpers.ISketchLevelHelper;
using ItemsGroup = Shared.Data.ItemsGroup;
using IMenuItem = Android.Views.IMenuItem;
using TransferItemDoc = Ixrerio.Busi.Transfer.TransferItemDoc;

namespace EldeRex.Items.Inventory
{
    /// <summary>
    /// Registers itself with the adapter as both GroupSelector and ViewClickListener in
    /// CreateItemInventoryAdapter. EnterOverview sets GroupSelector to null and ExitOverview
    /// restores it, so group clicks reach this class only outside overview.
    /// </summary>
    public class ListViewItemsInventoryFragment : ItemsInventoryFragment, View.IOnClickListener, ItemInventoryAdapter.IGroupSelector, IOnSketchDocumentChangedListener,
                                                  IRadialAddMenuListener, ISketchLevelEditDialogListener, IItemChangeListener
    {
        /// <summary>
        /// Also the prefix of the add-level and edit-level dialog tags, which keeps those tags
        /// distinct from tags used by other fragments.
        /// </summary>
        public const string FragmentTag = "ListViewItemsInventoryFragment";

        private ISketchLevelHelper          _sketchLevelHelper;

        /// <summary>
        /// The sketch-loaded check runs only on the first access. After that the cached helper is
        /// returned, whether it is the workspace-backed one or NullSketchLevelHelper.
        /// </summary>
        private ISketchLevelHelper SketchLevelHelper =>
            _sketchLevelHelper ??= IsSketchLoaded ? new SketchLevelHelper(ModelManager.CurrentProjectModel.WorkspaceController, ModelManager.CurrentProjectModel.WorkspaceModel) : new NullSketchLevelHelper();

        /// <summary>
        /// AddNewLevel looks this tag up before showing, so a second tap while the dialog is open
        /// does not stack a duplicate.
        /// </summary>
        const string                        AddLevelDialogTag               = FragmentTag + ".AddLevelDialog";
        const string                        EditLevelDialogTag              = FragmentTag + ".EditLevelDialog";
        /// <summary>
        /// OnResume finds the dialog by this tag and sets its positive callback again, so a
        /// confirmation dialog restored by the fragment manager still deletes through this fragment
        /// instance.
        /// </summary>
        const string                        ConfirmDeleteGroupsDialogTag    = "ConfirmDeleteGroupsDialog";

        TextView _sketchButton;
        TextView _addButton;

        TextView               _overviewEnterButton;
        TextView               _overviewExitButton;
        ConstraintLayout       _bottomBarContraintLayout;

        public override string Title => Preferences.Instance.IsXactContentsInstance ? RS.XACTCONTENTS : RS.ESTIMATE;

        /// <summary>
        /// Resolves only the first selected id against the grouping model. It returns null when
        /// nothing is selected or when that id is no longer in Groups. For example, with selected
        /// ids {7, 3} the result is the group whose GroupId is 7, or null if 7 is gone.
        /// </summary>
        private Shared.Data.ItemsGroup SelectedGroup
        {
            get
            {
                if (_itemsEntryListModel.SelectedGroups.Any())
                {
                    var id = _itemsEntryListModel.SelectedGroups.First();

                    return _itemsEntryGroupingModel.Groups.FirstOrDefault(x => x.GroupId == id);
                }

                return default(Shared.Data.ItemsGroup);
            }
        }

        IOnSketchSelectionChangedListener _sketchSelectionChangedListener;

        RadialAddMenuManager _addMenuManager;

        /// <summary>
        /// Set only for the duration of GroupHelper.DeleteGroup, so DeletedItems callbacks raised
        /// during a group delete skip the base refresh; DeleteSelectedGroup reloads the list itself
        /// afterwards.
        /// </summary>
        private bool                        _deletingGroup;

        /// <summary>
        /// Falls back to a new helper built from the current project models whenever
        /// _sketchGroupHelper is null.
        /// </summary>
        private ISketchGroupHelper GroupHelper => _sketchGroupHelper ?? new SketchGroupHelper(_itemsEntryListModel, _itemsEntryGroupingModel, ModelManager.CurrentProjectModel, ModelManager.CurrentProjectModel.ItemModelFactory.CreateAddItemModel());

        ISketchGroupHelper _sketchGroupHelper;

        /// <summary>
        /// True when items are checked, any group is selected, or a single item is highlighted
        /// (SingleSelectRefId other than -1). It is false while the adapter or list model has not
        /// been created yet, which keeps OnBackButton safe before the view exists.
        /// </summary>
        private bool                        GroupOrItemIsSelected           => _itemInventoryAdapter != null && _itemsEntryListModel != null && (_itemInventoryAdapter.IsAnyItemSelected() || !_itemsEntryListModel.NothingIsSelected || _itemInventoryAdapter.SingleSelectRefId != -1);

        private bool                        IsSketchLoaded                  => ModelManager.CurrentProjectModel.IsSketchLoaded;

        protected override NavigationPage   NavigationPageForLogging        => NavigationPage.ListViewInventory;

        /// <summary>
        /// The base inventory view is inflated with master_layout as its parent for layout
        /// parameters but is not attached, then added by hand, so it sits inside this fragment's
        /// layout next to the bottom bar.
        /// </summary>
        public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
        {
            var root = inflater.Inflate(Resource.Layout.listview_items_inventory_fragment_layout, container, false);
            var masterLayout = root.FindViewById<ViewGroup>(Resource.Id.master_layout);

            var inventoryLayout = base.OnCreateView(inflater, masterLayout, savedInstanceState);

            masterLayout.AddView(inventoryLayout);

            return root;
        }

        public override void OnViewCreated(View view, Bundle savedInstanceState)
        {
            base.OnViewCreated(view, savedInstanceState);

            // The bottom bar ConstraintLayout is kept because ConnectEndOfAddButtonTo rewrites its
            // constraints when overview mode changes.
            _bottomBarContraintLayout = view.FindViewById<ConstraintLayout>(Resource.Id.actionButtonLayout);

            _sketchButton = view.FindViewById<TextView>(Resource.Id.sketchTextViewButton);
            _sketchButton.Text = RS.SKETCH;
            _sketchButton.SetOnClickListener(this);

            _addButton = view.FindViewById<TextView>(Resource.Id.addTextViewButton);
            _addButton.Text = RS.ADD;

            _overviewEnterButton = view.FindViewById<TextView>(Resource.Id.overview_enter_button);
            _overviewEnterButton.Text = RS.OVERVIEW;
            _overviewEnterButton.SetOnClickListener(this);
            // Visibility comes from the current overview state so that a recreated view matches
            // the mode. When overview is available exactly one of the enter and exit buttons
            // shows; when it is not, both are gone.
            _overviewEnterButton.Visibility = _isOverviewAvailable && !_inOverview ? ViewStates.Visible : ViewStates.Gone;

            _overviewExitButton = view.FindViewById<TextView>(Resource.Id.overview_exit_button);
            _overviewExitButton.Text = RS.OVERVIEW;
            _overviewExitButton.SetOnClickListener(this);
            _overviewExitButton.Visibility = _isOverviewAvailable && _inOverview ? ViewStates.Visible : ViewStates.Gone;

            // Created here, after the views exist. OnResume, SelectGroup and DeselectGroups write
            // NoGroupsSelected on it, so they rely on this having run.
            _addMenuManager = new RadialAddMenuManager(view, this, IsSketchLoaded);
        }

        public override void OnCreateOptionsMenu(IMenu menu, MenuInflater inflater)
        {
            base.OnCreateOptionsMenu(menu, inflater);

            // The null-conditional skips inflation when no inflater is passed, but the FindItem
            // calls below still expect these menu ids to be present in the menu.
            inflater?.Inflate(Resource.Menu.menu_list_view_items_inventory, menu);

            menu.FindItem(Resource.Id.edit_menu_item).SetTitle(RS.EDIT);
            menu.FindItem(Resource.Id.delete_menu_item).SetTitle(RS.DELETE);
            menu.FindItem(Resource.Id.duplicate_menu_item).SetTitle(RS.DUPLICATE);
            menu.FindItem(Resource.Id.multi_select_menu_item).SetTitle(RS.SELECT_MULTIPLE);
        }

        /// <summary>
        /// Visibility rules: multi-select needs at least one group, and edit, delete and duplicate
        /// are all hidden without a selected group. With a group, delete shows; edit shows for
        /// levels, for non-root folders, and for other groups whose sketch primitive reports
        /// CanBeEdited; duplicate shows unless the group is root, root of the working tree, or a
        /// level. Example: a selected non-root folder shows edit, delete and duplicate.
        /// </summary>
        public override void OnPrepareOptionsMenu(IMenu menu)
        {
            base.OnPrepareOptionsMenu(menu);

            var editMenu = menu.FindItem(Resource.Id.edit_menu_item);
            var deleteMenu = menu.FindItem(Resource.Id.delete_menu_item);
            var duplicateMenu = menu.FindItem(Resource.Id.duplicate_menu_item);
            var multiSelectMenu = menu.FindItem(Resource.Id.multi_select_menu_item);

            multiSelectMenu.SetVisible(_itemsEntryGroupingModel.Groups.Any());

            var group = SelectedGroup;
            if (group == null)
            {
                editMenu.SetVisible(false);
                deleteMenu.SetVisible(false);
                duplicateMenu.SetVisible(false);
                return;
            }

            deleteMenu.SetVisible(true);
            if (group.IsLevel)
            {
                editMenu.SetVisible(true);
            }
            else if (group.IsFolder)
            {
                editMenu.SetVisible(!group.IsRoot);
            }
            else
            {
                // Rooms, roofs and other sketch groups are looked up in the workspace by id and
                // wrapped so their CanBeEdited answer decides whether edit is offered.
                var primitiveGroup = new global::Sketch.Busi.AutoAddPrimitiveUpdateExisting(SketchGroupHelper.GetGroupById(group.GroupId, ModelManager.CurrentProjectModel.WorkspaceController, ModelManager.CurrentProjectModel.WorkspaceModel));
                editMenu.SetVisible(primitiveGroup.CanBeEdited);
            }

            var duplicateGroupAvailable = !group.IsRoot && !group.IsRootOfWorkingTree && !group.IsLevel;
            duplicateMenu.SetVisible(duplicateGroupAvailable);
        }

        public override bool OnMenuItemClick(IMenuItem item)
        {
            switch (item.ItemId)
            {
                case Resource.Id.edit_menu_item:
                    EditSelectedGroup();
                    return true;
                case Resource.Id.delete_menu_item:
                    ShowDeleteGroupConfirmationDialog();
                    return true;
                case Resource.Id.duplicate_menu_item:
                    DuplicateSelectedGroup();
                    return true;
                case Resource.Id.multi_select_menu_item:
                    // Multi-select starts from the current group the list is showing, not from
                    // SelectedGroup, and passes the overview flag through to the manager.
                    var groupId = _itemsEntryGroupingModel.CurrentGroup.GroupId;
                    (_provider?.ProvideManager() as IListViewManager)?.EnterGroupMultiSelectMode(groupId, _inOverview);
                    return true;
                case Resource.Id.addNoteMenu:
                    // A ref id of -1 opens the note fragment for a new note rather than an
                    // existing one.
                    LaunchInventoryNoteFragment(-1);
                    return true;
                default:
                    return base.OnMenuItemClick(item);
            }
        }

        /// <summary>
        /// SingleSelectRefId is restored from _singleSelectRefId so a highlighted item survives
        /// adapter recreation; -1 means nothing is highlighted. Selection highlighting is tied to
        /// the ListViewTablet preference.
        /// </summary>
        protected override ItemInventoryAdapter CreateItemInventoryAdapter(string currencySymbol)
        {
            var adapter = base.CreateItemInventoryAdapter(currencySymbol);

            adapter.GroupSelector = this;
            adapter.ShowSelectionsWithHighLight = Preferences.Instance.ListViewTablet;
            adapter.SingleSelectRefId = _singleSelectRefId ?? -1;
            adapter.ShowCalc = Resources.GetBoolean(Resource.Boolean.showCalc);
            adapter.ShowCoverage = Resources.GetBoolean(Resource.Boolean.showCoverage);
            adapter.ViewClickListener = this;

            return adapter;
        }

        protected override ItemsEntryListModel CreateItemModel()
        {
            // Reuses the existing list model when there is one. On the first creation with
            // ListViewTablet set, every selected group is deselected, so the fragment opens with
            // no group selected.
            var model = _itemsEntryListModel ?? ModelManager.CurrentProjectModel.ItemModelFactory.CreateItemsEntryListModel();
            if (_firstTime && Preferences.Instance.ListViewTablet)
            {
                model.DeselectGroups(model.SelectedGroups.ToList());
            }

            return model;
        }

        /// <summary>
        /// Builds the grouping model with the list-view flattener and moves it to the project's
        /// ListViewStartingGroupId before the list first binds.
        /// </summary>
        protected override ItemsEntryGroupingModel LoadItemGroupingModel()
        {
            var project = ModelManager.CurrentProjectModel;
            var groupFlattener = ModelManager.CurrentProjectModel.ItemsGroupFlattenerFactory.CreateListViewFlattener();

            var model = project.ItemModelFactory.CreateItemsEntryGroupingModel(groupFlattener);
            model.MoveToSubgroup(project.ListViewStartingGroupId);
            return model;
        }

        public override void OnAttach(Context context)
        {
            base.OnAttach(context);

            // Stays null when the hosting context does not implement the listener;
            // NotifySketchSelectionChanged then does nothing.
            _sketchSelectionChangedListener = context as IOnSketchSelectionChangedListener;
        }

        public override void OnResume()
        {
            base.OnResume();
            if (_itemsEntryListModel != null)
            {
                // Resyncs the add menu with group selection, because selections can change while
                // the fragment is paused.
                _addMenuManager.NoGroupsSelected = _itemsEntryListModel.NothingIsSelected;
            }

            _provider?.ProvideManager()?.View?.SetMasterTitle(Title);

            if (FragmentManager.FindFragmentByTag(ConfirmDeleteGroupsDialogTag) is XactMessageDialogFragment confirmDeleteGroupsDialogFragment)
            {
                confirmDeleteGroupsDialogFragment.OnPositiveButton = bundle => DeleteSelectedGroup();
            }

            // The sketch button shows only when the estimate data reports sketch as available and
            // a sketch is actually loaded.
            _sketchButton.Visibility = ModelManager.CurrentProjectModel.EstimateData.Xm8State.IsAvailable(Core.Interface.ITables.AvailableEnum.Sketch) && IsSketchLoaded ? ViewStates.Visible : ViewStates.Gone;
        }

        public override void OnPause()
        {
            base.OnPause();

            // Dismisses the sketches dropdown on pause so it is not left open over another screen.
            CloseDialogs();
        }

        public override void OnItemsAdded(List<string> itemCodes)
        {
            // The tree is rebuilt before the refresh so the new items are placed into their
            // groups.
            _itemsEntryGroupingModel.RebuildFullTree();
            RefreshItemsInventory(true, true);
        }

        /// <summary>
        /// While a group is being deleted, item-deleted notifications are ignored;
        /// DeleteSelectedGroup performs a full reload afterwards.
        /// </summary>
        public override void DeletedItems()
        {
            if (!_deletingGroup)
            {
                base.DeletedItems();
            }
        }

        protected override void DeleteSelectedItems()
        {
            // Evaluated before base deletion, which clears the selection. All returns true for an
            // empty selection, so that case also refreshes the quick reference.
            var onlyContainsNotes = _itemInventoryAdapter.GetSelectedItems().All(lineItem => lineItem.Type == TransferItemType.Note);
            base.DeleteSelectedItems();
            if (onlyContainsNotes)
            {
                TabletUpdateQuickReference();
            }
        }

        /// <summary>
        /// Consumes the back press only when something is selected: it clears group and item
        /// selections and, with ListViewTablet set, resets the manager and shows the quick
        /// reference. Returning false lets the caller handle back normally.
        /// </summary>
        public override bool OnBackButton()
        {
            if (GroupOrItemIsSelected)
            {
                ClearAllSelections();

                if (Preferences.Instance.ListViewTablet)
                {
                    _provider?.ProvideManager()?.ClearState();

                    (_provider?.ProvideManager() as IListViewManager)?.ShowQuickReference();
                }

                return true;
            }

            return false;
        }

        protected override void InitMenuItem(IMenuItem item)
        {
            // Every menu item gets the blue toolbar tint before its visibility rules run.
            MenuItemExtensions.ChangeColor(item, new Android.Graphics.Color(ContextCompat.GetColor(Context, Resource.Color.toolbarBackgroundBlue)));

            if (item.ItemId == Resource.Id.searchMenu || item.ItemId == Resource.Id.sortMenu)
            {
                item.SetVisible(false);
            }
            else if (item.ItemId == Resource.Id.selectAllItemsMenu)
            {
                // Select-all shows only while some non-note item is still unselected; notes are
                // excluded from the check.
                var shouldBeVisible = !_itemInventoryAdapter.AreAllItemsSelectedExclude(TransferItemType.Note);
                item.SetVisible(shouldBeVisible);
                item.SetTitle(RS.SELECT_ALL);
            }
            else
            {
                base.InitMenuItem(item);
            }
        }

        protected override void AddSelectedToMacro()
        {
            // Called first, as in the other ListViewTablet navigation paths, before the manager's
            // state changes.
            SetIgnoreNextEmptyString();

            // The selected items are captured before DeselectAll, which would otherwise empty the
            // list passed to EnterSelectMacro.
            var items = ItemAdapter.GetSelectedItems();
            if(Preferences.Instance.ListViewTablet)
            {
                _provider?.ProvideManager()?.ClearState();
                DeselectAll();
            }
            ExitSelectionMode();
            _provider?.ProvideManager()?.EnterSelectMacro(items);
        }

        /// <summary>
        /// Left empty so the base handling of sketch selection changes does not run for this
        /// fragment.
        /// </summary>
        public override void OnSketchSelectionChanged(List<int> newSelections)
        {
        }

        /// <summary>
        /// Selection mode is delegated to the manager; nothing happens when it is not an
        /// IListViewManager.
        /// </summary>
        protected override void EnterSelectionMode()
        {
            (_provider?.ProvideManager() as IListViewManager)?.EnterMasterSelectionMode();
        }

        protected override void ExitSelectionMode()
        {
            (_provider?.ProvideManager() as IListViewManager)?.ExitMasterSelectionMode();
        }

        /// <summary>
        /// Both action bar states use the same blue colours and both remove the search listener, so
        /// the toolbar looks the same with or without a selection.
        /// </summary>
        public override void LoadActionBar()
        {
            RemoveSearchListener();
            _provider?.ProvideManager()?.View?.UpdateMasterToolbarColor(Resource.Color.toolbarBackgroundBlue, Resource.Color.toolbarFontWhite, Resource.Color.toolbarArrowWhite);
        }

        public override void LoadItemSelectedActionBar()
        {
            RemoveSearchListener();
            _provider?.ProvideManager()?.View?.UpdateMasterToolbarColor(Resource.Color.toolbarBackgroundBlue, Resource.Color.toolbarFontWhite, Resource.Color.toolbarArrowWhite);
        }

        public override bool OnMenuItemActionExpand(IMenuItem item)
        {
            // Post queues the colour change on the view's message queue, so it runs after the
            // current expand handling returns.
            View.Post(new Action(() =>
                                 {
                                     _provider?.ProvideManager()?.View?.UpdateSearchActionViewColor(Resource.Color.toolbarBackgroundBlue);
                                 }));
            return base.OnMenuItemActionExpand(item);
        }

        /// <summary>
        /// Full group names appear only in overview with a loaded sketch, and only if the base also
        /// allows them.
        /// </summary>
        protected override bool ShowFullGroupName()
        => IsSketchLoaded && _inOverview && base.ShowFullGroupName();

        /// <summary>
        /// The sketches spinner is offered only outside overview and only with a loaded sketch.
        /// </summary>
        protected override bool ShowSketchesSpinner()
        => IsSketchLoaded && !_inOverview;

        protected override void SelectAll()
        {
            // Clears the single-item highlight first so select-all leaves only checkbox selection.
            _itemInventoryAdapter.SingleSelectRefId = -1;

            base.SelectAll();

            // cool hack to update the "price", and put the action bar in selection mode
            OnItemSelectionStateChanged(new TransferItemListItem { TransferItem = new TransferItemDoc { Type = TransferItemType.Item }, Selected = true }, _itemInventoryAdapter.NumberOfItems);
        }

        protected override void DeselectAll()
        {
            // As in SelectAll, the single-item highlight is cleared together with the checkbox
            // selection.
            _itemInventoryAdapter.SingleSelectRefId = -1;

            base.DeselectAll();
        }

        /// <summary>
        /// On the first display with no saved expansion state, only the default group is expanded.
        /// Otherwise the saved state decides, and unknown headers are collapsed. Example: on the
        /// first run with an empty saved state and default group 12, header 12 returns true and
        /// every other header false.
        /// </summary>
        protected override bool GroupIsExpanded(Dictionary<int, bool> expandedGroupIdsState, int headerGroupId)
        {
            if (_firstTime && _savedExpandedGroupsState.Count == 0 && _itemsEntryGroupingModel.DefaultGroup != null)
                return _itemsEntryGroupingModel.DefaultGroup.GroupId == headerGroupId;
            if (expandedGroupIdsState != null && expandedGroupIdsState.ContainsKey(headerGroupId))
                return expandedGroupIdsState[headerGroupId];
            return false;
        }

        void UpdateSelectedSketch()
        {
            // Reads the group id of the workspace's current sketch document, then rebuilds the
            // tree so that group exists before the model moves to it.
            var grpId = ((Group)ModelManager.CurrentProjectModel.WorkspaceController.WrapDoc.SktDoc).GrpID;
            _itemsEntryGroupingModel.RebuildFullTree();
            _itemsEntryGroupingModel.MoveToSubgroup(grpId);
        }

        void ShowChangbrimeRelDocuments(View anchor)
        {
            // Opens the sketches dropdown anchored to the tapped view.
            var menu = AnchorableDialog.Create(anchor, "EldeRex.sketchdroid.sketchesmenu");

            menu.Show(FragmentManager, "EldeRex.sketchdroid.DropDownList");
        }

        private void AddNewLevel()
        {
            // The first level is passed as the template for the new-level dialog; First requires
            // at least one level in SketchLevelHelper.Levels.
            var firstLevelInSketch = SketchLevelHelper.Levels.First();

            if (FragmentManager.FindFragmentByTag(AddLevelDialogTag) == null)
            {
                var levelDialog = SketchLevelEditDialog.CreateForAdding(firstLevelInSketch, this);
                levelDialog.Show(FragmentManager, AddLevelDialogTag);
            }
        }

        private void ShowAddFolderDialog(int parentGroupId)
        {
            // The new folder goes under parentGroupId. A positive result is handled by
            // OnAddEditGroupDialogButtonClicked, which unsubscribes itself.
            var addFolderDialog = AddFolderDialogFragment.Create(new AddEditFolderViewModel(new AddGroupHelper(null, ModelManager.CurrentProjectModel.EstimateData), parentGroupId));
            addFolderDialog.OnXactDialogButton += OnAddEditGroupDialogButtonClicked;
            addFolderDialog.Show(FragmentManager, nameof(AddFolderDialogFragment));
        }

        private void ShowEditFolderDialog()
        {
            // Edits SelectedGroup, so a group must be selected when this runs.
            var editFolderDialog = EditFolderDialogFragment.Create(new AddEditFolderViewModel(new AddGroupHelper(null, ModelManager.CurrentProjectModel.EstimateData), SelectedGroup));
            editFolderDialog.OnXactDialogButton += OnAddEditGroupDialogButtonClicked;
            editFolderDialog.Show(FragmentManager, nameof(EditFolderDialogFragment));
        }

        private void ShowEditNonDimensionedGroupDialog()
        {
            var fragment = EditNonDimensionedGroupFragment.EditRoomDialog(SelectedGroup.GroupId);
            fragment.OnXactDialogButton += OnAddEditGroupDialogButtonClicked;
            fragment.Show(FragmentManager, "com.fendanex.jalterel.SketchDimensionDialog");
        }

        private void ShowDimensionDialog(DimensionDialogType type)
        {
            // An undo point is recorded before the dialog opens, so the dimension changes it makes
            // can be undone as one step.
            ModelManager.CurrentProjectModel.WorkspaceController.IHost.AddUndo();

            SketchDimensionDialogFragment fragment = null;
            switch (type)
            {
                case DimensionDialogType.Room:
                    fragment = CreatbrimeRelDimensionForListView.CreateRoomDialog();
                    break;

                case DimensionDialogType.Roof:
                    fragment = CreatbrimeRelDimensionForListView.CreateRoofDialog();
                    break;
            }

            // Only Room and Roof produce a dialog; any other type leaves fragment null and nothing
            // is shown.
            if (fragment == null)
                return;

            fragment.OnXactDialogButton += OnAddEditGroupDialogButtonClicked;
            fragment.Show(FragmentManager, "com.fendanex.jalterel.SketchDimensionDialog");
        }

        /// <summary>
        /// Rebuilds a dimension dialog from the title and arguments saved by the add-another
        /// snackbar.
        /// </summary>
        private void ShowDimensionDialog(string title, Bundle bundle)
        {
            ModelManager.CurrentProjectModel.WorkspaceController.IHost.AddUndo();

            var fragment = CreatbrimeRelDimensionForListView.CreateDimensionDialogWithArguments(title, bundle);
            fragment.OnXactDialogButton += OnAddEditGroupDialogButtonClicked;
            fragment.Show(FragmentManager, "com.fendanex.jalterel.SketchDimensionDialog");
        }

        private void OnAddEditGroupDialogButtonClicked(XactDialogFragment sender, int eventId)
        {
            // Unsubscribes first so each dialog triggers this handler at most once.
            sender.OnXactDialogButton -= OnAddEditGroupDialogButtonClicked;

            // we don't care about cancel events
            if (eventId == XactDialogFragment.DialogEventPositiveButton)
            {
                // needed to commit the changes to the Sketch document
                _itemsEntryListModel.SaveEstimateItems();
                DeselectAll();
                // Selection is cleared before the reload so the rebuilt list does not keep a
                // selection that points at changed groups.
                ReloadList();

                // If this is an 'ICanAddAnotherGroup', show snackbar
                if (sender is ICanAddAnotherGroup fragment)
                {
                    ShowAddAnotherGroupSnackbar(fragment);
                }
            }
        }

        private void CloseDialogs()
        {
            (FragmentManager.FindFragmentByTag("EldeRex.sketchdroid.sketchesmenu") as DialogFragment)?.Dismiss();
        }

        private void ShowAddAnotherGroupDialog(string title, Bundle bundle, Type dialogType)
        {
            // A folder's parent may have been removed since the first add. If its id is no longer
            // among Groups, the default group is used instead. Example: a saved parent 42 that was
            // deleted becomes DefaultGroup.GroupId.
            if (dialogType == typeof(AddFolderDialogFragment))
            {
                var parentGroupId = bundle.GetInt("ParentGroupId");
                parentGroupId = _itemsEntryGroupingModel.Groups.Select(g => g.GroupId).Contains(parentGroupId) ? parentGroupId : _itemsEntryGroupingModel.DefaultGroup.GroupId;

                ShowAddFolderDialog(parentGroupId);
            }
            else
            {
                // Any dialog type other than the folder dialog is rebuilt as a dimension dialog.
                ShowDimensionDialog(title, bundle);
            }
        }

        private void ShowAddAnotherGroupSnackbar(ICanAddAnotherGroup addAnotherGroupFragment)
        {
            // Title, arguments and fragment type are captured now, because the snackbar action
            // runs after the dialog has been dismissed.
            var title = addAnotherGroupFragment.Title;
            var bundle = addAnotherGroupFragment.CreateAddAnotherParams();
            var fragmentType = addAnotherGroupFragment.GetType();

            var text = $"{addAnotherGroupFragment.GroupName} {RS.MSG_ADDED}";
            Snackbar.Make(SnackbarLayout, text, Snackbar.LengthLong)
                    .SetAction(RS.ADD_ANOTHER, _ => ShowAddAnotherGroupDialog(title, bundle, fragmentType))
                    .Show();
        }

        /// <summary>
        /// Does nothing when no group is selected; otherwise it clears every selected group and
        /// updates the add menu to match.
        /// </summary>
        private void DeselectGroups()
        {
            if (!_itemsEntryListModel.NothingIsSelected)
            {
                _itemsEntryListModel.DeselectGroups(_itemsEntryListModel.SelectedGroups.ToList());

                _addMenuManager.NoGroupsSelected = _itemsEntryListModel.NothingIsSelected;
            }
        }

        private void UpdateCurrentLevelForSelectedGroup(int groupId)
        {
            // Compares the current sketch level code with the selected group's parent level code
            // and switches level only when they differ. CompareOrdinal treats two nulls as equal.
            // A group id missing from Groups yields null, so a level is still switched when the
            // previous code was not null.
            var previousSelectedLevel = ((SketchDocPropData)SketchLevelHelper.GetCurrentLevel())?.Code;
            var newSelectedLevel = _itemsEntryGroupingModel.Groups.FirstOrDefault(group => group.GroupId == groupId)?.ParentLevelGroupCode;

            if (string.CompareOrdinal(previousSelectedLevel, newSelectedLevel) != 0)
            {
                _itemsEntryListModel.SetCurrentLevel(newSelectedLevel);
            }
        }

        /// <summary>
        /// Chooses the dialog by group kind. Levels are matched to the helper's list by code;
        /// folders use the non-dimensioned group dialog when a sketch is loaded and the plain
        /// folder dialog otherwise. The edit menu item is hidden without a selection, which is what
        /// keeps grp from being null here.
        /// </summary>
        private void EditSelectedGroup()
        {
            var grp = SelectedGroup;
            if (grp.IsLevel)
            {
                var levelIndex = SketchLevelHelper.Levels.FindIndex(level => level.Code == grp.Code);
                var editLevelDialog = SketchLevelEditDialog.CreateForEditing(SketchLevelHelper.Levels[levelIndex], this);
                editLevelDialog.Show(FragmentManager, EditLevelDialogTag);
            }
            else if (grp.IsRoom)
            {
                var fragment = EditSketchDimensionDialogFragment.EditRoomDialog(grp.GroupId);
                fragment.OnXactDialogButton += OnAddEditGroupDialogButtonClicked;
                fragment.Show(FragmentManager, "com.fendanex.jalterel.SketchDimensionDialog");
            }
            else if (grp.IsFolder)
            {
                if (IsSketchLoaded)
                {
                    ShowEditNonDimensionedGroupDialog();
                }
                else
                {
                    ShowEditFolderDialog();
                }
            }
            else if (grp.IsRoof)
            {
                var fragment = EditSketchDimensionDialogFragment.EditRoofDialog(grp.GroupId);
                fragment.OnXactDialogButton += OnAddEditGroupDialogButtonClicked;
                fragment.Show(FragmentManager, "com.fendanex.jalterel.SketchDimensionDialog");
            }
        }

        private void ShowDeleteGroupConfirmationDialog()
        {
            // The dialog dismisses itself, and its positive callback is set here and again in
            // OnResume.
            var fragment = XactMessageDialogFragment.CreateDismissing(null, RS.DELETE_SELECTED_FOLDERS, RS.DELETE, RS.CANCEL, null, null);
            fragment.OnPositiveButton = bundle => DeleteSelectedGroup();
            fragment.Show(FragmentManager, ConfirmDeleteGroupsDialogTag);
        }

        private void DeleteSelectedGroup()
        {
            // The group is captured before deletion so its kind and siblings can pick the next
            // selection afterwards.
            var selectedGroup = SelectedGroup;

            _deletingGroup = true;
            GroupHelper.DeleteGroup(SelectedGroup);
            _deletingGroup = false;

            // After deleting a level, the default group is selected. For other groups the next
            // sibling is tried, then the previous one, then -1, which SelectGroup treats as
            // clearing all selections.
            int targetGroupId;
            if (selectedGroup.IsLevel)
            {
                targetGroupId = _itemsEntryGroupingModel.DefaultGroup.GroupId;
            }
            else
            {
                targetGroupId = selectedGroup.GetNextSibling()?.GroupId ?? selectedGroup.GetPreviousSibling()?.GroupId ?? -1;
            }

            // The adapter is told the deleted id before the level list refreshes and the
            // replacement group is selected.
            _itemInventoryAdapter.NotifyGroupDeletedFromEstimate(selectedGroup.GroupId);

            SketchLevelHelper.RefreshLevelList();
            SelectGroup(targetGroupId);
            ReloadList();
        }

        private void DuplicateSelectedGroup()
        {
            GroupHelper.DuplicateGroup(SelectedGroup);
            ReloadList();
        }

        /// <summary>
        /// Rebuilds the grouping tree before refreshing so structural changes such as added,
        /// deleted or duplicated groups show up.
        /// </summary>
        private void ReloadList()
        {
            _itemsEntryGroupingModel?.RebuildFullTree();
            RefreshItemsInventory(true, true, true);
        }

        public override void OnSubFoldersClicked(int groupId, string groupName, int groupDepth)
        {
            // Group selection is cleared before base navigation into the subfolders, and with
            // ListViewTablet set the detail pane is updated to match.
            DeselectGroups();

            if (Preferences.Instance.ListViewTablet)
            {
                TabletGroupStateChanged();
            }

            base.OnSubFoldersClicked(groupId, groupName, groupDepth);
        }

        private void NotifySketchSelectionChanged()
        {
            // Passes a copy of the selected group ids, or null when the list model does not exist
            // yet.
            _sketchSelectionChangedListener?.OnSketchSelectionChanged(_itemsEntryListModel?.SelectedGroups.ToList());
        }

        protected override void EnterOverview(bool preserveExpandedAdapterGroups = true, bool preserveSelectedItems = false)
        {
            // Read before the clearing below, so the quick-reference switch happens only when
            // something had been selected.
            var groupOrItemSelected = GroupOrItemIsSelected;

            _itemInventoryAdapter.GroupSelector = null; //Adapter click events being null will make groups not clickable
            // Any single-item highlight is dropped when entering overview.
            _itemInventoryAdapter.SingleSelectRefId = -1;

            if (!_itemsEntryListModel.NothingIsSelected)
            {
                DeselectGroups();
            }

            if (Preferences.Instance.ListViewTablet && groupOrItemSelected)
            {
                _provider.ProvideManager().ClearState();
                (_provider?.ProvideManager() as IListViewManager)?.ShowQuickReference();
            }
            base.EnterOverview(preserveExpandedAdapterGroups, preserveSelectedItems);

            _overviewEnterButton.Visibility = ViewStates.Gone;
            _overviewExitButton.Visibility = ViewStates.Visible;

            // The add button is hidden, and its end is attached to the exit button so the bottom
            // bar layout stays anchored to whichever overview button is visible.
            ConnectEndOfAddButtonTo(_overviewExitButton);
            _addButton.Visibility = ViewStates.Gone;
        }

        protected override void ExitOverview()
        {
            // Restoring the group selector makes group headers clickable again before the base
            // rebuilds the list.
            _itemInventoryAdapter.GroupSelector = this;

            base.ExitOverview();

            _overviewEnterButton.Visibility = ViewStates.Visible;
            _overviewExitButton.Visibility = ViewStates.Gone;

            // Mirrors EnterOverview: the add button's end is attached back to the enter button and
            // the add button is shown again.
            ConnectEndOfAddButtonTo(_overviewEnterButton);
            _addButton.Visibility = ViewStates.Visible;
        }

        void LaunchInventoryNoteFragment(int RefItemID)
        {
            // A new add-item model supplies the currently selected groups the note belongs to.
            var addItemModel = ModelManager.CurrentProjectModel.ItemModelFactory.CreateAddItemModel();
            _provider?.ProvideManager()?.EnterInventoryNote(RefItemID, addItemModel.CurrentlySelectedGroups);
        }

        public void OnClick(View v)
        {
            switch (v.Id)
            {
                case Resource.Id.overview_enter_button:
                    EnterOverview();
                    break;
                case Resource.Id.overview_exit_button:
                    ExitOverview();
                    break;
                case Resource.Id.fragmentDraw:
                    ShowChangbrimeRelDocuments(v);
                    break;
                case Resource.Id.sketchTextViewButton:
                    // Asks the provider to load the manager for the sketch view.
                    _provider?.LoadNewManagerInstance(SelectedEstimateView.Sketch);
                    break;
            }
        }

        /// <summary>
        /// Toggle semantics. An id of -1 clears everything, an already selected id is deselected,
        /// and any other id replaces the selection after syncing the current sketch level. Example:
        /// with {5} selected, SelectGroup(5) leaves nothing selected and SelectGroup(8) leaves {8}.
        /// Item selection and the single highlight are then cleared so groups and items are never
        /// selected together.
        /// </summary>
        public void SelectGroup(int groupId)
        {
            if (groupId == -1)
            {
                ClearAllSelections();
            }
            else if (_itemsEntryListModel.SelectedGroups.Contains(groupId) && !_itemsEntryListModel.NothingIsSelected)
            {
                _itemsEntryListModel.DeselectGroups(new[] { groupId }.ToList());
            }
            else
            {
                UpdateCurrentLevelForSelectedGroup(groupId);
                _itemsEntryListModel.SetSelectedGroups(new[] { groupId }.ToList());
            }

            _addMenuManager.NoGroupsSelected = _itemsEntryListModel.NothingIsSelected;

            if (_itemInventoryAdapter.IsAnyItemSelected())
            {
                _itemInventoryAdapter.DeselectAllItems();
            }
            else if (_itemInventoryAdapter.SingleSelectRefId != -1)
            {
                _itemInventoryAdapter.SingleSelectRefId = -1;
                _itemInventoryAdapter.NotifyDataSetChanged();
            }
            else
            {
                // Even with no item state to clear, the adapter is refreshed so the group
                // highlight changes show.
                _itemInventoryAdapter.NotifyDataSetChanged();
            }

            SetSelectionMode();

            if (Preferences.Instance.ListViewTablet)
            {
                TabletGroupStateChanged();
            }

            NotifySketchSelectionChanged();
        }

        /// <summary>
        /// With a group selected and details hidden, the manager is reset and details are toggled
        /// open. With nothing selected, it is reset to the quick reference. With a group selected
        /// and details already showing, nothing changes.
        /// </summary>
        void TabletGroupStateChanged()
        {
            SetIgnoreNextEmptyString();
            if (!(_provider.ProvideManager() as IListViewManager).ShowingDetails && !_itemsEntryListModel.NothingIsSelected)
            {
                _provider.ProvideManager().ClearState();
                _provider.ProvideManager().ToggleDetails();
            }
            else if (_itemsEntryListModel.NothingIsSelected)
            {
                _provider.ProvideManager().ClearState();
                (_provider?.ProvideManager() as IListViewManager)?.ShowQuickReference();
            }
        }

        private void ClearAllSelections()
        {
            DeselectGroups();
            DeselectAll();
        }

        private void ConnectEndOfAddButtonTo(View view)
        {
            // Cloning first keeps all other constraints of the bottom bar; only the add button's
            // end constraint is replaced before the set is applied.
            var set = new ConstraintSet();
            set.Clone(_bottomBarContraintLayout);
            set.Connect(_addButton.Id, ConstraintSet.End, view.Id, ConstraintSet.Start);
            set.ApplyTo(_bottomBarContraintLayout);
        }

        public override void OnItemClicked(int position, TransferItemDoc item, bool addMode, bool isRecommendedItem = false)
        {
            // Without ListViewTablet the base click behaviour runs; with it, the click opens or
            // closes the in-place item editor.
            if (!Preferences.Instance.ListViewTablet)
            {
                base.OnItemClicked(position, item, addMode, isRecommendedItem);
            }
            else
            {
                TabletItemClicked(position, item);
            }
        }

        /// <summary>
        /// Acts only when the manager's ClearState returns true; otherwise, or with no provider,
        /// the tap is ignored. Tapping an item not in edit mode clears selections, highlights it
        /// and opens its editor. Tapping the item being edited removes the highlight and returns to
        /// the quick reference, so a second tap closes the editor.
        /// </summary>
        void TabletItemClicked(int position, TransferItemDoc item)
        {
            SetIgnoreNextEmptyString();

            var isItemEditing = _itemInventoryAdapter.IsItemIdInEditMode(item.RefItemID);

            var cleared = _provider?.ProvideManager()?.ClearState() == true;
            if (cleared)
            {
                if (!isItemEditing)
                {
                    ClearAllSelections();
                    _itemInventoryAdapter.SingleSelectRefId = item.RefItemID;
                    _itemInventoryAdapter.NotifyDataSetChanged();
                    EditItems(new List<TransferItemDoc> { item }, false);
                }
                else
                {
                    _itemInventoryAdapter.SingleSelectRefId = -1;
                    _itemInventoryAdapter.NotifyItemChanged(position);
                    (_provider?.ProvideManager() as IListViewManager)?.ShowQuickReference();
                }
            }
        }

        public override void OnItemSelectionStateChanged(TransferItemListItem item, int totalSelected)
        {
            // Any group selection is cleared first, so selecting an item ends group selection.
            if (!_itemsEntryListModel.NothingIsSelected)
            {
                DeselectGroups();
                _itemInventoryAdapter.NotifyDataSetChanged();
            }
            // With ListViewTablet set and outside overview, the detail pane follows the item
            // selection. A note that is selected or being edited becomes the only selected item,
            // opens in the note editor and is reported as one selection. Otherwise, selected notes
            // are dropped, the count returned by DeselectAllNoteItems replaces totalSelected, and
            // the remaining items open for editing. With nothing selected, the quick reference
            // shows.
            if (Preferences.Instance.ListViewTablet && !_inOverview)
            {
                SetIgnoreNextEmptyString();
                _provider.ProvideManager().ClearState();
                var itemInEditMode = _itemInventoryAdapter.IsItemIdInEditMode(item.TransferItem.RefItemID);

                if (item.TransferItem.Type == TransferItemType.Note && (itemInEditMode || item.Selected))
                {
                    _itemInventoryAdapter.DeselectAllItemsExcept(item.TransferItem.RefItemID);
                    LaunchInventoryNoteFragment(item.TransferItem.RefItemID);
                    base.OnItemSelectionStateChanged(item, 1);
                    return;
                }
                else if (_itemInventoryAdapter.IsAnyItemSelected())
                {
                    totalSelected = _itemInventoryAdapter.DeselectAllNoteItems();
                    EditItems(_itemInventoryAdapter.GetSelectedItems(), false);
                }
                else
                {
                    (_provider?.ProvideManager() as IListViewManager)?.ShowQuickReference();
                }
            }
            base.OnItemSelectionStateChanged(item, totalSelected);
        }

        #region IOnSketchDocumentChangedListener
        /// <summary>
        /// Order matters: the grouping model moves to the new sketch's group first, selections are
        /// cleared, the list is rebuilt, listeners get the now-empty selection, and the level list
        /// is refreshed last.
        /// </summary>
        public void OnSketchDocumentChanged()
        {
            UpdateSelectedSketch();
            ClearAllSelections();
            TabletUpdateQuickReference();
            ReloadList(); // Select sketch == reload the ListView
            NotifySketchSelectionChanged();
            SketchLevelHelper.RefreshLevelList();
        }

        void TabletUpdateQuickReference()
        {
            if (Preferences.Instance.ListViewTablet)
            {
                (_provider?.ProvideManager() as IListViewManager)?.ShowQuickReference();
            }
        }

        #endregion
        #region IRadialAddMenuListener

        /// <summary>
        /// The sketch and overview buttons are disabled while the radial menu is open and enabled
        /// again when it closes.
        /// </summary>
        public void RadialAddMenuToggled(bool opened)
        {
            _sketchButton.Enabled = !opened;
            _overviewEnterButton.Enabled = !opened;
            _overviewExitButton.Enabled = !opened;
        }

        public void RadialMenuClicked(MenuButtonType buttonTypeClicked)
        {
            switch (buttonTypeClicked)
            {
                case MenuButtonType.Room:
                    ShowDimensionDialog(DimensionDialogType.Room);
                    break;
                case MenuButtonType.Items:
                    // The Items entry only toggles the manager's details pane.
                    _provider?.ProvideManager()?.ToggleDetails();
                    break;
                case MenuButtonType.Level:
                    AddNewLevel();
                    break;
                case MenuButtonType.Roof:
                    ShowDimensionDialog(DimensionDialogType.Roof);
                    break;
                case MenuButtonType.Folder:
                    // A new folder goes under the grouping model's GroupForFolderAdd; at the
                    // maximum depth a message is shown instead and no dialog opens.
                    var selectedGroup = _itemsEntryGroupingModel.GroupForFolderAdd;

                    if (selectedGroup.IsAtMaximumDepth)
                    {
                        XactMessageDialogFragment.CreateDismissing(null, RS.NEW_FOLDERS_UNAVAILABLE_AT_THIS_DEPTH, RS.OK, null, null, null).Show(FragmentManager, "MaximumDepthErrorDialogTag");
                        return;
                    }

                    ShowAddFolderDialog(selectedGroup.GroupId);
                    break;
            }
        }
        #endregion
        #region ISketchLevelEditDialogListener

        public string GenUniqueLevelCodeFromName(string name, long id)
        {
            // Finds the level's position by id; when no level matches, -1 is passed on unchanged.
            var index = SketchLevelHelper.Levels.FindIndex(level => level.ID == id);
            return SketchLevelHelper.GenUniqueLevelCodeFromName(name, index);
        }

        public void SaveNewLevel(LevelPropData levelData, bool addAbove)
        {
            // Estimate items are saved after the level is added to the document, then the
            // workspace's current level group is selected before the list reloads.
            SketchLevelHelper.AddLevelToDoc(levelData, addAbove);
            _itemsEntryListModel.SaveEstimateItems();
            SelectGroup(ModelManager.CurrentProjectModel.WorkspaceController.GetCurrentLevel().GrpID);
            ReloadList();
        }

        public void SaveEditedLevel(LevelPropData levelData)
        {
            var levels = new List<LevelPropData> { levelData };
            // The edited level goes through the workspace as a one-element list, then the estimate
            // items are saved and the level list is refreshed so later lookups by code see the new
            // values.
            ModelManager.CurrentProjectModel.WorkspaceController.UpdateLevelsWithLevelPropData(levels);

            _itemsEntryListModel.SaveEstimateItems();
            SketchLevelHelper.RefreshLevelList();

            ReloadList();
        }
        #endregion

        #region IItemChangeListener

        public void OnItemChanged(int refId, TransferItemDoc newTransferItem)
        {
            // Finds the group holding the changed item and replaces it at the same index, so its
            // position in the list is kept. When no group holds refId, nothing changes.
            ItemsGroup targetGroup = _itemsEntryGroupingModel.Groups.FirstOrDefault(group => group.ItemsList.Any(item => item.RefItemID == refId));

            if (targetGroup != null)
            {
                var index = targetGroup.FindItemIndex(refId);

                targetGroup.RemoveItemAt(index);
                targetGroup.InsertItem(index, newTransferItem);

                RefreshItemsInventory(true, true, true);
            }
        }

        public void OnItemChanged(List<int> groupIds)
        {
            // The adapter is told that items changed without rebuilding the tree; the group ids
            // are not used.
            _itemInventoryAdapter.NotifyItemsChanged();
        }

        public void OnItemAdded(List<int> groupIds)
        {
            // A full reload is done, because added items can change the group tree.
            ReloadList();
        }

        #endregion

        public override void FindRelatedItem(TransferItemDoc item)
        {
            // Proceeds only when details are already showing or the manager's state was cleared
            // successfully. Then the item's group becomes the selected group and item selection is
            // cleared before the base lookup.
            if ((_provider.ProvideManager() as IListViewManager).ShowingDetails || _provider.ProvideManager()?.ClearState() == true)
            {
                SetIgnoreNextEmptyString();
                _itemsEntryListModel.SetSelectedGroups(new List<int>() { item.RefGrpID });
                DeselectAll();

                base.FindRelatedItem(item);
            }
        }

        public override void OnInventoryNoteClick(InventoryNoteViewHolder holder, int position)
        {
            // With ListViewTablet set the note is selected in the adapter; otherwise the base
            // note-click behaviour runs.
            if (Preferences.Instance.ListViewTablet)
            {
                _itemInventoryAdapter.SelectNote(holder, position);
            }
            else
            {
                base.OnInventoryNoteClick(holder, position);
            }
        }
    }
}
