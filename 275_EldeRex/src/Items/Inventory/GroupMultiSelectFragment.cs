/*
 * Shows the current project's groups as a multi-select list and runs bulk add, paste, duplicate
 * and delete actions on the selected groups. OnCreate reads the group id from Arguments and builds
 * three models (item list, grouping, selection), which OnCreateView passes to the adapter. Paste,
 * duplicate, delete and the item-add and undo callbacks rebuild the grouping tree and restart
 * GroupsLoader, which turns the grouping model's groups into headers on a background thread.
 * OnLoadFinished gives those headers to the adapter and replays the current selection through
 * OnSketchSelectionChanged, which drives the host manager's selection mode and the bottom toolbar.
 * The host context must implement IEstimateProvider.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Android.Content;
using Android.Graphics;
using Android.OS;
using Android.Runtime;
using Android.Support.V4.App;
using Android.Support.V4.Content;
using Android.Support.V7.Widget;
using Android.Views;
using Android.Widget;
using Shared.Data;
using Shared.Project;
using Shared.Project.ItemEntry;
using Shared.Res;
using Shared.Util;
using Ixrerio.Busi.Transfer;
using EldeRex.AndroidShared;
using EldeRex.AndroidShared.Dialogs;
using EldeRex.AndroidShared.Interfaces;
using EldeRex.AndroidShared.Utilities;
using EldeRex.Estimate.Interfaces;
using EldeRex.Sketch;
using ItemsGroup = Shared.Data.ItemsGroup;

namespace EldeRex.Items.Inventory
{
    public class GroupMultiSelectFragment : global::Android.Support.V4.App.Fragment, IOnSketchSelectionChangedListener,
        IBackButtonListener, Android.Support.V4.App.LoaderManager.ILoaderCallbacks, View.IOnClickListener, IActionBarLoader,
        IBundleStorage, Android.Support.V7.Widget.Toolbar.IOnMenuItemClickListener, IOnItemsAddedListener, IUndoItemAdd
    {
        public const string FragmentTag = "GroupMultiSelectFragment";
        /// <summary>
        /// Used both to show the deletion dialog and to find it again by tag after the fragment is
        /// recreated.
        /// </summary>
        public const string ConfirmDeletionDialogTag = "GroupMultiSelectFragment.ConfirmDeletionDialogTag";
        /// <summary>
        /// Shared by Create, which writes the initial Arguments, and Store, which saves the current
        /// group id.
        /// </summary>
        public const string GroupIdKey = "GroupMultiSelectFragment.GroupIdKey";
        protected IEstimateProvider _provider;

        private RecyclerView _recyclerView;
        private ProgressBar _progressSpinner;
        private TextView _addItemsButton;
        private TextView _pasteButton;
        private TextView _duplicateButton;
        private TextView _deleteButton;

        private GroupMultiSelectAdapter _adapter;
        private ItemsEntryGroupingModel _itemGroupingModel;
        private ItemsEntryListModel _itemsEntryListModel;
        private MultiselectSelectionModel _multiSelectModel;

        /// <summary>
        /// Selection count from the previous OnSketchSelectionChanged call; a change from zero is
        /// what makes the tablet layout reset and open the details pane.
        /// </summary>
        private int _previousSelectionCount;
        /// <summary>
        /// True while at least one group is selected; stops EnterMasterSelectionMode from being
        /// called again on each later selection change.
        /// </summary>
        private bool _inSelectionMode;
        private bool _inOverview;

        private int _groupId;

        /// <summary>
        /// Read from ModelManager on every access, so it always reflects whichever project is
        /// current at that moment.
        /// </summary>
        private ProjectModel _projectModel => ModelManager.CurrentProjectModel;

        public static GroupMultiSelectFragment Create(int groupId, bool inOverview)
        {
            var fragment = new GroupMultiSelectFragment();
            var arguments = new Bundle();
            arguments.PutInt(GroupIdKey, groupId);
            fragment.Arguments = arguments;
            // This flag is set on the instance only, not in Arguments, so it lives only as long as
            // this object does.
            fragment._inOverview = inOverview;
            return fragment;
        }

        public override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);
            // A retained instance keeps its fields and models across configuration changes, so
            // OnCreate and ReloadModels do not run again when the activity is recreated.
            RetainInstance = true;
            HasOptionsMenu = true;
            _groupId = Arguments.GetInt(GroupIdKey);
            ReloadModels(_groupId);
        }

        public override void OnAttach(Context context)
        {
            base.OnAttach(context);
            // Every later call into the host goes through this provider; a context that does not
            // implement IEstimateProvider fails right here.
            _provider = context as IEstimateProvider;
            if (_provider == null)
            {
                throw new InvalidCastException("Failed to get the manager provider: " + context);
            }
        }

        public override void OnDetach()
        {
            base.OnDetach();
            // Cleared so that a detached fragment makes no calls into its old host; every use of
            // _provider is null-conditional for this reason.
            _provider = null;
        }

        public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
        {
            var view = inflater.Inflate(Resource.Layout.FragmentInventoryGroupMultiSelect, container, false);

            _progressSpinner = view.FindViewById<ProgressBar>(Resource.Id.Progress1);
            _addItemsButton = view.FindViewById<TextView>(Resource.Id.AddItemsButton);
            _addItemsButton.Text = RS.ADD_ITEMS;
            _addItemsButton.SetOnClickListener(this);
            // In the tablet list view the add button is hidden, so adding items goes only through
            // the details pane that OnSketchSelectionChanged opens.
            _addItemsButton.Visibility =
                Preferences.Instance.ListViewTablet ? ViewStates.Gone : ViewStates.Visible;
            _pasteButton = view.FindViewById<TextView>(Resource.Id.PasteButton);
            _pasteButton.Text = RS.PASTE_ITEMS;
            _pasteButton.SetOnClickListener(this);
            _duplicateButton = view.FindViewById<TextView>(Resource.Id.DuplicateButton);
            _duplicateButton.Text = RS.DUPLICATE;
            _duplicateButton.SetOnClickListener(this);
            _deleteButton = view.FindViewById<TextView>(Resource.Id.DeleteButton);
            _deleteButton.Text = RS.DELETE;
            _deleteButton.SetOnClickListener(this);

            _recyclerView = view.FindViewById<RecyclerView>(Resource.Id.CarrierCondoMapping_RecyclerView);
            _recyclerView.SetLayoutManager(new LinearLayoutManager(Context));
            _recyclerView.AddItemDecoration(new TransferItemListDivider(Context));

            // The adapter gets the same model instances this fragment holds, so selections made in
            // the list are visible through _multiSelectModel; the listener is null when the
            // context lacks that interface.
            _adapter = new GroupMultiSelectAdapter(_itemsEntryListModel, _itemGroupingModel, _multiSelectModel,
                Context as IOnSketchSelectionChangedListener, _projectModel.Pricing.GetCurrentCurrencySymbol());
            _recyclerView.SetAdapter(_adapter);

            return view;
        }

        public override void OnResume()
        {
            base.OnResume();

            _provider?.ProvideManager()?.View?.SetMasterTitle(RS.SELECT_MULTIPLE);

            // A dialog restored by the FragmentManager does not carry its delegate along, so the
            // positive-button handler is attached again here.
            if (FragmentManager.FindFragmentByTag(ConfirmDeletionDialogTag) is XactMessageDialogFragment dialog)
            {
                dialog.OnPositiveButton = OnConfirmDeletionDialogPositiveButton;
            }

            // Reloaded on every resume so that changes made while the fragment was paused show up
            // in the list.
            ReloadGroups();
        }

        public override void OnPause()
        {
            base.OnPause();

            // Resetting this lets the post-load selection replay enter master selection mode again
            // after a resume.
            _inSelectionMode = false;
        }

        public override void OnCreateOptionsMenu(IMenu menu, MenuInflater inflater)
        {
            if (inflater != null)
            {
                inflater.Inflate(Resource.Menu.select_items_menu, menu);
            }
        }

        public override void OnPrepareOptionsMenu(IMenu menu)
        {
            base.OnPrepareOptionsMenu(menu);
            var iconTint = new Color(ContextCompat.GetColor(Context, Resource.Color.xactActionBarBackground));
            for (int i = 0; i < menu.Size(); i++)
            {
                // Mutate gives each icon its own drawable state, so the tint does not spread to
                // other users of the same drawable.
                menu.GetItem(i)?.Icon?.Mutate().SetColorFilter(iconTint, PorterDuff.Mode.SrcAtop);
            }
        }

        private void ReloadGroups()
        {
            var loader = LoaderManager.GetInstance(this);
            // Restarting with a fixed id drops any load already running for that id and starts a
            // fresh one against the current grouping model.
            loader.RestartLoader(666, null, this);
        }

        private void ReloadModels(int groupId)
        {
            // The list model is created only once and reused across later reloads; only the
            // grouping and selection models are rebuilt.
            if (_itemsEntryListModel == null)
            {
                _itemsEntryListModel = _projectModel.ItemModelFactory.CreateItemsEntryListModel();
            }

            var flattenerFactory = ModelManager.CurrentProjectModel.ItemsGroupFlattenerFactory;
            // For example, outside the overview, a group id equal to ListViewStartingGroupId gets
            // the list-view flattener, and any other id gets the subgroups flattener; note that
            // the test reads the _groupId field, not the parameter.
            var flattener = _inOverview
                ? flattenerFactory.CreateOverviewFlattener()
                : _groupId == _projectModel.ListViewStartingGroupId
                    ? flattenerFactory.CreateListViewFlattener()
                    : flattenerFactory.CreateSubgroupsFlattener();
            _itemGroupingModel = _projectModel.ItemModelFactory.CreateItemsEntryGroupingModel(flattener);
            _itemGroupingModel.MoveToSubgroup(groupId);

            // Built last because it wraps the list and grouping models that were just created.
            _multiSelectModel = new MultiselectSelectionModel(_itemsEntryListModel, _itemGroupingModel, _projectModel,
                _projectModel.ItemModelFactory.CreateAddItemModel(false));
        }

        private void PasteCopiedItems()
        {
            // The paste runs on a thread pool thread; UI work must come back through
            // RunOnUiThread.
            Task.Run(async () =>
            {
                var pastedItems = await _projectModel
                    .ItemModelFactory
                    .CreateAddItemModel(false)
                    .PasteCopiedItemsAsync(_itemsEntryListModel.CopiedItems);

                Activity?.RunOnUiThread(() =>
                {
                    // The fragment may have been detached while the paste was running; if it has
                    // been, neither the reload nor the toast happens.
                    if (IsAdded)
                    {
                        UpdateSelectionModelsAndReloadGroups();
                        UiDisplayUtil.MakeCenteredToast(Context, RS.ITEMS_PASTED(pastedItems.Count), ToastLength.Short)
                            .Show();
                    }
                });
            });
        }

        private void DuplicateSelectedItems()
        {
            // Save runs after the duplication so the new groups are stored, and the tree is
            // rebuilt last so the loader sees them.
            _multiSelectModel.DuplicateSelectedGroups();
            _itemsEntryListModel.SaveEstimateItems();
            UpdateSelectionModelsAndReloadGroups();
        }

        private void DeleteSelectedItems()
        {
            // The actual deletion happens only in OnConfirmDeletionDialogPositiveButton, once the
            // user confirms.
            var dialog = XactMessageDialogFragment.CreateDismissing(RS.WARNING, RS.DELETE_SELECTED_FOLDERS,
                RS.OK, RS.CANCEL, null, null, true);
            dialog.OnPositiveButton = OnConfirmDeletionDialogPositiveButton;
            dialog.Show(FragmentManager, ConfirmDeletionDialogTag);
        }

        private void OnConfirmDeletionDialogPositiveButton(Bundle bundle)
        {
            _multiSelectModel.DeleteSelectedGroups();
            _itemsEntryListModel.SaveEstimateItems();
            UpdateSelectionModelsAndReloadGroups();
        }

        private void UpdateSelectionModelsAndReloadGroups()
        {
            // The tree must be rebuilt before the loader restarts, because LoadInBackground reads
            // the grouping model's Groups.
            _itemGroupingModel.RebuildFullTree();
            ReloadGroups();
        }

        private void UpdateBottomToolbar()
        {
            // With no group selected, all four buttons are disabled; paste also needs at least one
            // copied item, and duplicate is disabled when a level is among the selection.
            bool folderSelected = _multiSelectModel.GroupSelected;
            _addItemsButton.Enabled = folderSelected;
            _pasteButton.Enabled = folderSelected && _itemsEntryListModel.CopiedItems.Count > 0;
            _duplicateButton.Enabled = folderSelected && !_multiSelectModel.IsLevelSelected;
            _deleteButton.Enabled = folderSelected;
        }

        private void MoveToGroup(int groupId)
        {
            // The old selection is cleared before the models are replaced, and the adapter then
            // receives the new instances before the reload.
            _multiSelectModel.Clear();
            ReloadModels(groupId);
            _adapter.SetModels(_itemsEntryListModel, _itemGroupingModel, _multiSelectModel);
            ReloadGroups();
        }

        public virtual bool OnBackButton()
        {
            // A back press with groups still selected only clears the selection and reports the
            // press as handled.
            if (_adapter.SelectedGroupIds.Any())
            {
                _adapter.DeselectAllGroups();
                return true;
            }

            // Otherwise the manager state is reset and the quick reference is shown; returning
            // false lets the normal back handling go on.
            _provider?.ProvideManager().ClearState();
            (_provider?.ProvideManager() as IListViewManager)?.ShowQuickReference();
            return false;
        }

        public Android.Support.V4.Content.Loader OnCreateLoader(int id, Bundle args)
        {
            // The spinner stays visible until OnLoadFinished hides it.
            _progressSpinner.Visibility = ViewStates.Visible;
            return new GroupsLoader(Context, _itemGroupingModel);
        }

        public void OnLoadFinished(Android.Support.V4.Content.Loader loader, Java.Lang.Object data)
        {
            // The loader wraps its result in a JavaObject so it can cross the Java loader API; any
            // other data type yields null and leaves the adapter unchanged.
            var result = (data as JavaObject<GroupsLoader.GroupLoaderResult>)?.Value;
            if (result != null)
            {
                _adapter.SetSections(result.GroupHeaders);
                // Posted so that the replay runs after the adapter has applied the new sections,
                // which keeps the toolbar and selection mode matched to the reloaded list.
                View?.Post(() => { OnSketchSelectionChanged(_adapter.SelectedGroupIds.ToList()); });
            }

            _progressSpinner.Visibility = ViewStates.Gone;
        }

        public void OnLoaderReset(Android.Support.V4.Content.Loader loader)
        {
        }

        public void OnSketchSelectionChanged(List<int> newSelections)
        {
            // Example on a tablet: going from 0 to 2 selections clears state, toggles details and
            // enters selection mode; going from 2 to 3 skips that block because _inSelectionMode
            // is already true; dropping to 0 shows the multi-select quick reference and exits
            // selection mode.
            int newSelected = newSelections.Count;
            if (newSelected == 0)
            {
                if (Preferences.Instance.ListViewTablet)
                {
                    _provider?.ProvideManager().ClearState();
                    (_provider?.ProvideManager() as IListViewManager)?.ShowSelectMultipleQuickReference();
                }

                (_provider?.ProvideManager() as IListViewManager)?.ExitMasterSelectionMode();
            }
            else if (newSelected > 0 && !_inSelectionMode)
            {
                // Only the first selection after an empty one resets the manager and opens the
                // details pane.
                if (Preferences.Instance.ListViewTablet && _previousSelectionCount == 0)
                {
                    _provider?.ProvideManager().ClearState();
                    _provider?.ProvideManager().ToggleDetails();
                }

                (_provider?.ProvideManager() as IListViewManager)?.EnterMasterSelectionMode();
            }

            UpdateBottomToolbar();
            // Both values are saved after the toolbar update so that the next call can compare
            // against them.
            _previousSelectionCount = newSelections.Count;
            _inSelectionMode = newSelections.Any();
        }

        public void OnClick(View v)
        {
            switch (v.Id)
            {
                case Resource.Id.AddItemsButton:
                    // The same toggle the tablet layout makes on the first selection; on tablets
                    // this button is hidden.
                    _provider?.ProvideManager()?.ToggleDetails();
                    break;
                case Resource.Id.PasteButton:
                    PasteCopiedItems();
                    break;
                case Resource.Id.DuplicateButton:
                    DuplicateSelectedItems();
                    break;
                case Resource.Id.DeleteButton:
                    DeleteSelectedItems();
                    break;
            }
        }

        public void LoadActionBar()
        {
            _provider?.ProvideManager()?.View?.UpdateMasterToolbarColor(Resource.Color.xactActionBarBackground,
                Resource.Color.xactLightActionBarBackground, Resource.Color.xactActionBarText);
        }

        public void LoadItemSelectedActionBar()
        {
            // Uses the same colours as LoadActionBar, so the toolbar looks the same whether or not
            // an item is selected.
            _provider?.ProvideManager()?.View?.UpdateMasterToolbarColor(Resource.Color.xactActionBarBackground,
                Resource.Color.xactLightActionBarBackground, Resource.Color.xactActionBarText);
        }

        public bool OnMenuItemClick(IMenuItem item)
        {
            if (item.ItemId == Resource.Id.menu_select_all)
            {
                // The adapter's selection change then reaches OnSketchSelectionChanged through the
                // listener passed to the adapter.
                _adapter.SelectAllGroups();
                return true;
            }

            return false;
        }

        public void OnItemsAdded(List<string> itemCodes)
        {
            UpdateSelectionModelsAndReloadGroups();
        }

        public void UndoItemsAdded(List<TransferItemDoc> addedItems)
        {
            UpdateSelectionModelsAndReloadGroups();
        }

        public void Store(Bundle bundle, string uniqueKey)
        {
            // Only the group id is saved; Retrieve puts it back into Arguments, where the next
            // OnCreate reads it.
            bundle.PutInt(GroupIdKey, _groupId);
        }

        public void Retrieve(Bundle bundle, string uniqueKey)
        {
            Arguments = new Bundle(bundle);
        }

        private class GroupsLoader : Android.Support.V4.Content.AsyncTaskLoader
        {
            private ItemsEntryGroupingModel _itemGroupingModel;

            public GroupsLoader(Context context, ItemsEntryGroupingModel itemGroupingModel) : base(context)
            {
                _itemGroupingModel = itemGroupingModel;
            }

            protected override void OnStartLoading()
            {
                // Loads every time loading starts, with no cached result to hand back first.
                ForceLoad();
            }

            public override Java.Lang.Object LoadInBackground()
            {
                GroupLoaderResult result = new GroupLoaderResult();

                // Each header is built with expanded false, selectable true, the short group name,
                // isSubSection set to whether the group is a leaf, and expandable false.
                foreach (ItemsGroup itemGroup in _itemGroupingModel.Groups)
                {
                    bool isLeaf = _itemGroupingModel.IsGroupLeaf(itemGroup);
                    result.GroupHeaders.Add(new InventoryGroupHeader(
                        itemGroup,
                        false,
                        true,
                        false,
                        isLeaf,
                        false));
                }

                // Wrapped so that the managed result can be passed through the Java.Lang.Object
                // loader API.
                return new JavaObject<GroupLoaderResult>(result);
            }

            public class GroupLoaderResult
            {
                public List<InventoryGroupHeader> GroupHeaders { get; set; } = new List<InventoryGroupHeader>();
            }
        }
    }
}
