/*
 * Shows the current project's inventory as grouped, expandable sections in a RecyclerView, with
 * text or voice filtering, copy, paste, delete, edit, notes and an optional overview mode.
 * LoadData creates the models and adapter. Every reload then goes through RefreshItemsInventory,
 * which snapshots the adapter's expansion and selection into fields and calls LoadSectionsAsync.
 * That method builds the sections on a thread-pool thread and hands them to the adapter back on
 * the UI thread. OnStart and OnStop register and unregister the deleted-items observer and the
 * permission broadcast receiver as a pair. OnPause snapshots adapter state and cancels any load
 * still running.
 */
using Android.App;
using Android.Content;
using Android.Graphics;
using Android.OS;
using Android.Support.V4.Content;
using Android.Support.V7.App;
using Android.Support.V7.Widget;
using Android.Support.V7.Widget.Helper;
using Android.Telephony;
using Android.Util;
using Android.Views;
using Android.Views.InputMethods;
using Android.Widget;
using Java.Interop;
using Shared;
using Shared.Data;
using Shared.Logging;
using Shared.Models;
using Shared.Project.ItemEntry;
using Shared.Res;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using Jalterel.Core.Project;
using Jalterel.Core.Project.Busi.Transfer;
using EldeRex.AndroidShared;
using EldeRex.AndroidShared.Dialogs;
using EldeRex.AndroidShared.Extensions;
using EldeRex.AndroidShared.Interfaces;
using EldeRex.AndroidShared.Permissions;
using EldeRex.AndroidShared.Services;
using EldeRex.AndroidShared.Utilities;
using EldeRex.Onboarding;
using EldeRex.Sketch;
using Android.Speech;
using Ixrerio.Busi.Transfer;
using TransferItemDoc = Ixrerio.Busi.Transfer.TransferItemDoc;
using SearchView = Android.Support.V7.Widget.SearchView;

namespace EldeRex.Items.Inventory
{
    /// <summary>
    /// Acts as its own listener for search, menu expansion, permission broadcasts, item deletions,
    /// sub-folder clicks and note events. It passes itself to the adapter three times in
    /// CreateItemInventoryAdapter.
    /// </summary>
    public class ItemsInventoryFragment : ItemSelectionFragment, IMenuItemOnActionExpandListener,
        SearchView.IOnQueryTextListener, VelroFenBroadcastReceiverListener,
        ISnackBarUndo, ItemInventoryAdapter.ISubFoldersClickListener, IDeletedItemsObserver, IBundleStorage,
        IInventoryNoteClickListener, InventoryNoteFragment.IInventoryNoteFragmentListener
    {
        public const string FragmentTag = "ItemsInventoryFragment";

        /// <summary>
        /// Used both to show the delete dialog and, in OnResume, to find it again under the same
        /// tag.
        /// </summary>
        private const string ConfirmDeleteItemDialogTag = "ItemsInventoryFragment.ConfirmDeleteItemDialog";
        /// <summary>
        /// Sent with the RecordAudio permission request; OnReceive acts only on results that carry
        /// this code.
        /// </summary>
        private const int RecordAudioRequestCode = 112;
        /// <summary>
        /// Passed to StartActivityForResult for speech recognition and matched again in
        /// OnActivityResult.
        /// </summary>
        private const int RecognizeSpeechRequestCode = 8564;

        /// <summary>
        /// Appended to the caller's uniqueKey in Store and Retrieve, so several stored fragments
        /// can share one bundle.
        /// </summary>
        private const string InOverviewKey = "ItemsInventoryFragment.InOverview";
        private const string SavedExpandedGroupsKey = "ItemsInventoryFragment.SavedExpandedGroups";

        protected ItemsEntryListModel _itemsEntryListModel;
        protected ItemsEntryGroupingModel _itemsEntryGroupingModel;
        protected ItemInventoryAdapter _itemInventoryAdapter;

        private RecyclerView _itemsListRecyclerView;

        private AddItemModel _addItemModel;
        private ProgressBar _progressBar;
        private TextView _emptyView;

        private IMenuItem _micMenuItem;
        private IMenuItem _searchMenuItem;
        private IMenuItem _overviewEnterMenuItem;
        private IMenuItem _overviewExitMenuItem;

        private SearchView _searchView;
        /// <summary>
        /// Set by SetIgnoreNextEmptyString; OnQueryTextChange clears it when it drops the next
        /// null-or-empty text.
        /// </summary>
        private bool _ignoreNextEmptyString;
        /// <summary>
        /// Outlives the search view: SetupSearchView re-expands and refills a rebuilt view from it,
        /// and LoadData reapplies it as the model filter.
        /// </summary>
        private string _searchQuery;

        private IPermissionGranter _permissionGranter;
        private XactBroadcastReceiver _receiver;

        /// <summary>
        /// One source per LoadSectionsAsync call. Starting a new load cancels the previous one,
        /// which then stops at its next per-group check. OnPause cancels and disposes it.
        /// </summary>
        private CancellationTokenSource _tokenSource;

        private IDisposable _deleteObserverDisposable;

        protected bool _inOverview;
        /// <summary>
        /// Maps a group id to its expanded flag. A group missing from the map counts as expanded,
        /// as GroupIsExpanded shows. RefreshItemsInventory can set it to null when there is no
        /// adapter.
        /// </summary>
        protected Dictionary<int, bool> _savedExpandedGroupsState = new Dictionary<int, bool>();
        /// <summary>
        /// Latest sketch selection from OnSketchSelectionChanged; LoadSectionsAsync uses it to
        /// choose how to expand and select groups.
        /// </summary>
        private List<int> _newSelections;
        /// <summary>
        /// Ref ids of items selected before a reload. GetInventorySection applies them to the
        /// rebuilt rows, and LoadSectionsAsync clears them once the adapter is updated.
        /// </summary>
        private List<int> _savedSelectedRefIds;
        protected int? _singleSelectRefId;
        private SwipeItemCallback _swipeCallback;

        /// <summary>
        /// True only when the view was created without saved state; the first load's finally block
        /// sets it to false.
        /// </summary>
        protected bool _firstTime;

        protected bool _isOverviewAvailable => Resources.GetBoolean(Resource.Boolean.isOverviewAvailable);

        public override string Title => RS.INVENTORY;

        public override string Tag => FragmentTag;

        public override int ContentDescriptionResId => Resource.String.itemsInventoryScreenContentDescriptionResId;

        protected override IItemSelectionAdapter ItemAdapter => _itemInventoryAdapter;

        protected override bool AddMode => false;

        protected override int? ActionBarResourceId => Resource.Menu.menu_items_inventory_actions;

        protected override int? SelectedActionBarResourceId => Resource.Menu.menu_item_inventory_selected_actions;

        protected override AddItemModel AddItemModel => _addItemModel;

        protected virtual NavigationPage NavigationPageForLogging => NavigationPage.ItemsInventory;

        protected View SnackbarLayout =>
            _provider?.ProvideManager()?.View?.GetSnackbarRootView();

        protected TranslatorModel Translator => ModelManager.TranslatorModel;

        /// <summary>
        /// False whenever the hosting activity is not a SketchActivity.
        /// </summary>
        protected bool IsListView =>
            (Activity as SketchActivity)?.GetCurrentEstimateMode() == Estimate.SelectedEstimateView.ListView;

        protected bool IsListViewTabletMode => Preferences.Instance.ListViewTablet && IsListView;

        /// <summary>
        /// The permission granter is created only when the context is an IPermissionHost. Otherwise
        /// it stays null and the microphone action requests nothing.
        /// </summary>
        public override void OnAttach(Context context)
        {
            base.OnAttach(context);
            if (context is IPermissionHost permissionHost)
            {
                _permissionGranter = new XactPermissionGranter();
                _permissionGranter.AttachPermissionHost(permissionHost);
            }
        }

        /// <summary>
        /// Inflates the layout and wires the list with a vertical LinearLayoutManager and a
        /// divider. The adapter is attached later in SetupAdapter.
        /// </summary>
        public override View OnCreateView(LayoutInflater inflater, ViewGroup container,
            Bundle savedInstanceState)
        {
            var view = inflater.Inflate(Resource.Layout.fragment_items_inventory, container, false);
            var layoutManager = new LinearLayoutManager(Activity, LinearLayoutManager.Vertical, false);

            _itemsListRecyclerView = view.FindViewById<RecyclerView>(Resource.Id.items_list);
            _itemsListRecyclerView.SetLayoutManager(layoutManager);
            _itemsListRecyclerView.AddItemDecoration(new TransferItemListDivider(Activity));
            _progressBar = view.FindViewById<ProgressBar>(Resource.Id.progressBar);
            _emptyView = view.FindViewById<TextView>(Resource.Id.empty);

            _firstTime = savedInstanceState == null;
            return view;
        }

        /// <summary>
        /// Registers for finished-deletion notifications, which call DeletedItems, and for local
        /// "PermissionResultAction" broadcasts, which call OnReceive. OnStop undoes both, so they
        /// stay paired with the started state.
        /// </summary>
        public override void OnStart()
        {
            base.OnStart();
            _deleteObserverDisposable = ModelManager.CurrentProjectModel.ItemModelFactory.ItemsEntryNotifier
                .RegisterFinishedUpdatingItemsObserver(this);

            _receiver = new XactBroadcastReceiver();
            _receiver.SetListener(this);
            LocalBroadcastManager.GetInstance(Activity).RegisterReceiver(_receiver,
                new IntentFilter("PermissionResultAction"));

            NavigationLogger.EnteredPage(NavigationPageForLogging);
        }

        public override void OnResume()
        {
            base.OnResume();

            // Sets the delete callback again on a delete dialog found under
            // ConfirmDeleteItemDialogTag. This covers a dialog the FragmentManager restored, which
            // does not carry the delegate set in ShowDeleteConfirmation.
            if (FragmentManager.FindFragmentByTag(ConfirmDeleteItemDialogTag) is XactMessageDialogFragment
                deleteConfirmationMessageDialog)
            {
                deleteConfirmationMessageDialog.OnPositiveButton = bundle => DeleteSelectedItems();
            }
        }

        /// <summary>
        /// Copies selection, expansion and single-select state out of the adapter before it may be
        /// rebuilt, so the next load can restore them. Any load in progress is then cancelled.
        /// </summary>
        public override void OnPause()
        {
            base.OnPause();

            if (_itemInventoryAdapter != null)
            {
                _itemInventoryAdapter.UpdateExpandedGroupIdsState();
                _savedSelectedRefIds = _itemInventoryAdapter
                    .GetSelectedItems()?.Select(item => item.RefItemID)?.ToList();
                _savedExpandedGroupsState = _itemInventoryAdapter.ExpandedStates;
                _singleSelectRefId = _itemInventoryAdapter.SingleSelectRefId;
            }

            if (_tokenSource != null)
            {
                _tokenSource.Cancel();
                _tokenSource.Dispose();
                _tokenSource = null;
            }
        }

        public override void OnStop()
        {
            base.OnStop();

            _deleteObserverDisposable.Dispose();
            _deleteObserverDisposable = null;

            LocalBroadcastManager.GetInstance(Activity).UnregisterReceiver(_receiver);

            NavigationLogger.LeftPage(NavigationPageForLogging);
        }

        public override void OnDetach()
        {
            base.OnDetach();
            _permissionGranter = null;
        }

        #region IBundleStorage

        /// <summary>
        /// Writes the expanded group ids as an int array under the prefixed key. Each flag goes
        /// under the plain id string. For example, {7: true, 9: false} with uniqueKey "A" stores
        /// [7, 9] under "A" + SavedExpandedGroupsKey, with "7" = true and "9" = false.
        /// </summary>
        public virtual void Store(Bundle bundle, string uniqueKey)
        {
            bundle.PutBoolean(uniqueKey + InOverviewKey, _inOverview);

            if (_savedExpandedGroupsState != null)
            {
                bundle.PutIntArray(uniqueKey + SavedExpandedGroupsKey, _savedExpandedGroupsState.Keys.ToArray());
                foreach (var key in _savedExpandedGroupsState.Keys)
                {
                    bundle.PutBoolean(key.ToString(), _savedExpandedGroupsState[key]);
                }
            }
        }

        /// <summary>
        /// A null bundle leaves overview off and the expansion map unchanged. Entries are added to
        /// the existing map, so an id already present makes Dictionary.Add throw.
        /// </summary>
        public virtual void Retrieve(Bundle bundle, string uniqueKey)
        {
            _inOverview = bundle?.GetBoolean(uniqueKey + InOverviewKey) ?? false;

            var savedExpandedGroupIds = bundle?.GetIntArray(uniqueKey + SavedExpandedGroupsKey);
            if (savedExpandedGroupIds != null)
            {
                foreach (var id in savedExpandedGroupIds)
                {
                    _savedExpandedGroupsState.Add(id, bundle.GetBoolean(id.ToString()));
                }
            }
        }

        #endregion

        public override void OnItemsAdded(List<string> itemCodes)
        {
        }

        /// <summary>
        /// Takes the first recognizer match, trimmed and lower-cased, and places it in the search
        /// view without submitting. Any listener attached to the view then sees the text change and
        /// filters.
        /// </summary>
        public override void OnActivityResult(int requestCode, int resultCode, Intent data)
        {
            if (requestCode == RecognizeSpeechRequestCode)
            {
                if (resultCode == (int)Result.Ok)
                {
                    var matches = data.GetStringArrayListExtra(RecognizerIntent.ExtraResults);
                    if (matches.Count != 0)
                    {
                        var textInput = matches[0].Trim().ToLower();
                        _searchView.SetQuery(textInput, false);
                    }
                }
            }

            base.OnActivityResult(requestCode, resultCode, data);
        }

        #region Interface Impl

        /// <summary>
        /// Does nothing until both models exist. Unless told not to, it first copies the adapter's
        /// expansion and selection into the saved fields, because LoadSectionsAsync rebuilds the
        /// rows from those fields. After the load task, a continuation runs DemonstrateFiltered on
        /// the list.
        /// </summary>
        public void RefreshItemsInventory(bool checkActionBar = true,
            bool preserveExpandedAdapterGroups = true, bool preserveSelectedItems = true,
            bool refreshSelections = false, InventoryAdapterBehavior behavior = null)
        {
            if (_itemsEntryListModel != null && _itemsEntryGroupingModel != null)
            {
                if (preserveExpandedAdapterGroups)
                {
                    _savedExpandedGroupsState = _itemInventoryAdapter?.ExpandedStates;
                }

                if (preserveSelectedItems)
                {
                    _savedSelectedRefIds = ItemAdapter?.GetSelectedItems()?.Select(item => item.RefItemID)?.ToList();
                }

                LoadSectionsAsync(checkActionBar, refreshSelections, behavior).SafeContinueWith(() =>
                    _itemsListRecyclerView.DemonstrateFiltered(VisitedKey.ItemInventoryList));
            }
        }

        /// <summary>
        /// Deletes the adapter's selected items through the list model. Afterwards, if a workspace
        /// controller exists and its CheckFlooring returns false, a local "RemoveFlooring"
        /// broadcast is sent.
        /// </summary>
        protected virtual void DeleteSelectedItems()
        {
            if (_itemInventoryAdapter != null)
            {
                _itemsEntryListModel.DeleteItems(_itemInventoryAdapter.GetSelectedItems(),
                    ModelManager.CurrentProjectModel.ItemModelFactory);
                var controller = ModelManager.CurrentProjectModel.WorkspaceController;
                if (controller != null && !controller.CheckFlooring())
                {
                    LocalBroadcastManager.GetInstance(Activity).SendBroadcast(new Intent("RemoveFlooring"));
                }
            }
        }

        #endregion

        #region Action Bar

        /// <summary>
        /// The dialog title is the selected count followed by the items label, for example "3 "
        /// plus RS.ITEMS. Showing it under ConfirmDeleteItemDialogTag lets OnResume reattach the
        /// callback.
        /// </summary>
        private void ShowDeleteConfirmation()
        {
            if (_itemInventoryAdapter != null)
            {
                var title = $"{_itemInventoryAdapter.GetSelectedItems().Count} {RS.ITEMS}";
                var deleteConfirmationMessageDialog =
                    XactMessageDialogFragment.CreateDismissing(
                        null,
                        title,
                        RS.LBL_REMOVE,
                        RS.CANCEL,
                        null, null, true);

                deleteConfirmationMessageDialog.OnPositiveButton = bundle => DeleteSelectedItems();

                deleteConfirmationMessageDialog.Show(FragmentManager, ConfirmDeleteItemDialogTag);
            }
        }

        private void CopySelectedItems()
        {
            if (_itemInventoryAdapter != null)
            {
                // copy selected items to copied items cache (on model)
                _itemsEntryListModel.CopiedItems.Clear();
                // The cache is cleared first, so each copy replaces the earlier one rather than
                // adding to it.
                _itemsEntryListModel.CopiedItems.AddRange(_itemInventoryAdapter.GetSelectedItems());

                // exit the selection mode
                this.DeselectAll();

                // display a toast indicating copy performed.
                var message = ItemUtil.ItemsCopiedActionMessage(_itemsEntryListModel.CopiedItems.Count);

                var toast = UiDisplayUtil.MakeCenteredToast(Context, message, ToastLength.Long);
                toast.Show();
            }
        }

        private void PasteCopiedItems()
        {
            if (_itemInventoryAdapter != null)
            {
                // clear any previous state on the model
                _itemsEntryListModel.PastedItems.Clear();

                // paste the previously copied items into the current project.
                var pastedResults = _addItemModel.PasteCopiedItems(_itemsEntryListModel.CopiedItems);
                // One paste result can carry several ref ids, so they are flattened into a single
                // sequence. The snackbar shows the result count together with all the ids.
                var pastedRefIds = pastedResults.SelectMany(result => result.RefIds);
                _itemsEntryListModel.PastedItems.AddRange(pastedRefIds);

                ItemUtil.ShowItemSnackbar(ItemUtil.SnackbarMessageType.ItemPasted,
                    pastedResults.Count, pastedRefIds.ToArray(), Activity, SnackbarLayout);

                // refresh the tree structure based on the new data.
                _itemInventoryAdapter.NotifyDataSetChanged();
                // The tree is rebuilt before the reload so the pasted items are part of the groups
                // being turned into sections; the action bar check is skipped.
                _itemsEntryGroupingModel.RebuildFullTree();
                RefreshItemsInventory(false);
            }
        }

        private void ToggleSearch()
        {
            if (_searchMenuItem != null && _searchMenuItem.IsActionViewExpanded)
            {
                _searchMenuItem.CollapseActionView();
            }
            else if (_searchMenuItem != null)
            {
                _searchMenuItem.ExpandActionView();
            }
        }

        #endregion

        #region Helper Methods

        /// <summary>
        /// Uses the LayoutParams constants: -1 is match-parent when there are items, and -2 is
        /// wrap-content when the list is empty so the empty-text view has room below it.
        /// </summary>
        private void UpdateListViewHeightIfEmpty()
        {
            if (_itemInventoryAdapter.HasItems())
            {
                _emptyView.Visibility = ViewStates.Gone;
                _itemsListRecyclerView.LayoutParameters.Height = -1;
            }
            else
            {
                _emptyView.Text = RS.LBL_ITEMS_LIST_EMPTY;
                _emptyView.Visibility = ViewStates.Visible;
                _itemsListRecyclerView.LayoutParameters.Height = -2;
            }
        }

        /// <summary>
        /// Cancels any earlier load and takes a new token. It then pushes the saved expansion map
        /// into the adapter and shows the progress bar. After that it builds sections off the UI
        /// thread and rechecks that the fragment is still added before touching the adapter.
        /// </summary>
        protected virtual async Task LoadSectionsAsync(bool checkActionBar, bool refreshSelections,
            InventoryAdapterBehavior behavior)
        {
            _tokenSource?.Cancel();
            _tokenSource = new CancellationTokenSource();
            var token = _tokenSource.Token;

            // Done before the build so the adapter starts from the snapshot, whatever state it
            // held before.
            _itemInventoryAdapter.ExpandedStates = _savedExpandedGroupsState;

            _progressBar.Visibility = ViewStates.Visible;
            try
            {
                if (!IsAdded)
                {
                    return;
                }

                // A load already cancelled by a newer call stops here, before any background work
                // starts.
                token.ThrowIfCancellationRequested();

                // slow part: builds the sections on a background thread while the progress bar is shown.
                var sections = await GetInventorySectionsAsync(token);

                if (!IsAdded || _itemInventoryAdapter == null)
                {
                    return;
                }

                // fast part: the UI thread hands the built sections to the adapter.
                var sketchesItem = BuildInventorySketchesItem();
                // True only if the first section whose group id is in _newSelections has a level
                // header. For example, with _newSelections = [4]: a non-level header for group 4,
                // or no section for group 4 at all, gives false and takes the ExpandSelections
                // branch; a level header gives true and takes the else branch.
                var newSelections = _newSelections?.Count > 0
                    ? sections.Where(x => _newSelections.Contains(x.GroupId)).ToList().FirstOrDefault()?.Header
                        .IsLevel ?? false
                    : false;
                var isListView = IsListView;
                if (_newSelections?.Count > 0 && !newSelections)
                {
                    // Expansion is requested both before and after Update, so the selected groups
                    // stay expanded across the rebuilt section list.
                    _itemInventoryAdapter.ExpandSelections(_newSelections);
                    _itemInventoryAdapter.Update(sketchesItem, sections, behavior, isListView);

                    _itemInventoryAdapter.ExpandSelections(_newSelections);
                    _itemInventoryAdapter.CurrentSelections = _newSelections;
                }
                else
                {
                    _itemInventoryAdapter.Update(sketchesItem, sections, behavior, isListView);

                    _itemInventoryAdapter.UpdateExpandedGroupIdsState();
                    // If any header is a level, the current selection is emptied; otherwise every
                    // section's group id becomes selected.
                    if (sections.Select(section => section.Header).Where(header => header.IsLevel).Any())
                    {
                        _itemInventoryAdapter.CurrentSelections.Clear();
                    }
                    else
                    {
                        _itemInventoryAdapter.CurrentSelections = sections.Select(section => section.Header.GroupId).ToList();
                    }
                }

                // Clearing the snapshot stops a later reload that skips preserveSelectedItems from
                // reapplying a stale selection.
                _savedSelectedRefIds = null;
                _savedExpandedGroupsState = _itemInventoryAdapter.ExpandedStates;

                if (checkActionBar)
                {
                    SetSelectionMode();
                }

                if (refreshSelections)
                {
                    OnItemSelectionStateChanged(_itemInventoryAdapter.IsAnyItemSelected(),
                        _itemInventoryAdapter.GetSelectedItems().Count);
                }
            }
            catch (OperationCanceledException)
            {
            }
            finally
            {
                // Runs on success, early return and cancellation alike. Views are touched only
                // while the fragment is still added.
                if (IsAdded)
                {
                    _progressBar.Visibility = ViewStates.Gone;
                    UpdateListViewHeightIfEmpty();
                }

                _firstTime = false;
            }
        }

        /// <summary>
        /// Runs on a thread-pool thread over copies of the groups, the saved selection and the
        /// expansion map taken on the calling thread. Cancellation is checked once per group.
        /// </summary>
        private Task<List<InventorySection>> GetInventorySectionsAsync(CancellationToken token)
        {
            var groups = _itemsEntryGroupingModel.Groups.ToList();
            var selectedRefIds = _savedSelectedRefIds?.ToList();
            var expandedStates = _savedExpandedGroupsState == null
                ? null
                : new Dictionary<int, bool>(_savedExpandedGroupsState);
            // If the token is cancelled, GetInventorySection throws OperationCanceledException
            // inside the task. The await in LoadSectionsAsync rethrows it, and its catch swallows
            // it.
            return Task.Run(() =>
            {
                var sections = new List<InventorySection>();
                for (int i = 0; i < groups.Count; i++)
                {
                    sections.Add(GetInventorySection(groups[i], token, selectedRefIds, expandedStates));
                }

                return sections;
            });
        }

        /// <summary>
        /// Builds the sub-folder row, header, subtotal and item rows for one group. Each row is
        /// marked selected when its RefItemID is in the snapshot; a null snapshot leaves every row
        /// unselected.
        /// </summary>
        private InventorySection GetInventorySection(ItemsGroup group, CancellationToken token,
            List<int> selectedRefIds, Dictionary<int, bool> expandedStates)
        {
            token.ThrowIfCancellationRequested();

            var subGroupHeader = BuildInventorySubGroup(group);
            var header = BuildInventoryGroupHeader(group, expandedStates);
            var subtotal = BuildInventorySubtotal(group);
            var inventoryChildren = group.ItemsList
                .Select(item => new TransferItemListItem(item as TransferItemDoc, false)).ToList();
            var subgroups = group.SubGroups.ToList();

            inventoryChildren.ForEach(item => item.Selected = selectedRefIds?.Contains(item.TransferItem.RefItemID) ?? false);
            return new InventorySection(header, inventoryChildren.ToList(), subgroups, subGroupHeader, subtotal);
        }

        /// <summary>
        /// When ShowSketchesSpinner is true, the label is the field-document caption and the value
        /// is the name of the sketch doc at the controller's current index. Otherwise no sketches
        /// row is built.
        /// </summary>
        private InventorySketchesItem BuildInventorySketchesItem()
        {
            if (ShowSketchesSpinner())
            {
                string spinnerLabel = $"{RS.LBL_FIELD_DOCUMENT}:{RS.SPACER}";
                var workspaceModel = ModelManager.CurrentProjectModel.WorkspaceModel;
                var controller = ModelManager.CurrentProjectModel.WorkspaceController;
                string spinnerValue = workspaceModel.SketchDocs[controller.CurrentSketchDocIndex].Name;
                return new InventorySketchesItem(spinnerLabel, spinnerValue);
            }

            return null;
        }

        /// <summary>
        /// The header is shown selectable only when the adapter has a GroupSelector. It shows the
        /// full path under the same rule as ShowFullGroupName.
        /// </summary>
        private InventoryGroupHeader BuildInventoryGroupHeader(ItemsGroup group, Dictionary<int, bool> expandedStates)
        {
            var showFullGroupName = ShowFullGroupName();
            var isGroupExpanded = GroupIsExpanded(expandedStates, group.GroupId);
            var isLeaf = _itemsEntryGroupingModel.IsGroupLeaf(group);

            return new InventoryGroupHeader(group, isGroupExpanded, 
                _itemInventoryAdapter.GroupSelector != null, showFullGroupName, isLeaf);
        }

        /// <summary>
        /// Only a leaf group that still has sub-groups gets a sub-folder row. Its price is the sum
        /// of the sub-groups' totals, so totals of 10 and 15 give 25. Any other group gets null.
        /// </summary>
        private InventorySubFolderItem BuildInventorySubGroup(ItemsGroup group)
        {
            InventorySubFolderItem subGroupFolderItem = null;
            if (_itemsEntryGroupingModel.IsGroupLeaf(group) && group.SubGroups.Count > 0)
            {
                var subFolderPrice = group.SubGroups.Sum(subgroup => subgroup.GetTotalPriceForGroup());
                subGroupFolderItem = new InventorySubFolderItem(group.GroupName, group.GroupId, group.Depth, subFolderPrice);
            }

            return subGroupFolderItem;
        }

        /// <summary>
        /// Names the subtotal with the group's path when there are several sketch docs, otherwise
        /// with its bare name.
        /// </summary>
        private InventorySubtotal BuildInventorySubtotal(ItemsGroup group)
        {
            var showFullGroupName = ShowFullGroupName();
            var groupName = showFullGroupName ? group.GroupNameWithPath : group.GroupName;

            return new InventorySubtotal(group.GroupId, groupName, group.GetGroupPrice());
        }

        /// <summary>
        /// Groups default to expanded. A null map gives true, as does a map without the id. With
        /// {3: false}, group 3 is collapsed and group 5 is expanded.
        /// </summary>
        protected virtual bool GroupIsExpanded(Dictionary<int, bool> expandedGroupIdsState, int headerGroupId)
        {
            return expandedGroupIdsState == null || !expandedGroupIdsState.ContainsKey(headerGroupId) ||
                   expandedGroupIdsState.ContainsKey(headerGroupId) && expandedGroupIdsState[headerGroupId];
        }

        /// <summary>
        /// Displays the group along with its parent group names when
        /// this displays results across multiple Sketch docs
        /// </summary>
        /// <returns></returns>
        protected virtual bool ShowFullGroupName()
        {
            return ModelManager.CurrentProjectModel.WorkspaceModel.SketchDocs.Count > 1;
        }

        /// <summary>
        /// Always false here, so the sketches row is only built where this is overridden.
        /// </summary>
        protected virtual bool ShowSketchesSpinner()
        {
            return false;
        }

        #endregion

        #region Speech To Text

        /// <summary>
        /// Lets a caller drop exactly one upcoming empty query, so it does not clear the filter.
        /// </summary>
        protected void SetIgnoreNextEmptyString()
        {
            _ignoreNextEmptyString = true;
        }

        /// <summary>
        /// Reached only after RecordAudio is granted (see OnReceive). The recognizer runs with
        /// partial results and the en-US language, and its matches come back through
        /// OnActivityResult under RecognizeSpeechRequestCode.
        /// </summary>
        private void LaunchSpeechRecognition()
        {
            if (SpeechRecognizer.IsRecognitionAvailable(Activity))
            {
                var intent = new Intent(RecognizerIntent.ActionRecognizeSpeech);
                intent.PutExtra(RecognizerIntent.ExtraPartialResults, true);

                intent.PutExtra(RecognizerIntent.ExtraLanguage, "en-US");
                StartActivityForResult(intent, RecognizeSpeechRequestCode);
            }
            else
            {
                var toast = UiDisplayUtil.MakeCenteredToast(Activity,
                    RS.SPEECH_RECOGNITION_NOT_AVAILABLE, ToastLength.Long);
                toast.Show();
            }
        }

        #endregion

        /// <summary>
        /// Expanding the item calls OnMenuItemActionExpand through the listener set first. The
        /// query text listener is attached only after SetQuery, so restoring a saved query does not
        /// go through OnQueryTextChange.
        /// </summary>
        private void SetupSearchView(IMenuItem item)
        {
            item.SetOnActionExpandListener(this);
            _searchView = item.ActionView.JavaCast<SearchView>();
            _searchView.QueryHint = RS.FILTER;
            if (!string.IsNullOrEmpty(_searchQuery))
            {
                item.ExpandActionView();
                _searchView.SetQuery(_searchQuery, false);
            }

            _searchView.SetOnQueryTextListener(this);
        }

        /// <summary>
        /// Clears the notifier's selected groups by passing null, then creates the list model, the
        /// list-view grouping model and a non-add-mode AddItemModel.
        /// </summary>
        private void SetupModels()
        {
            var itemModelFactory = ModelManager.CurrentProjectModel.ItemModelFactory;
            itemModelFactory.ItemsEntryNotifier.UpdateSelectedGroups(null);

            _itemsEntryListModel = CreateItemModel();
            _itemsEntryGroupingModel = LoadItemGroupingModel();
            _addItemModel = itemModelFactory.CreateAddItemModel(false);
        }

        /// <summary>
        /// Always creates a new adapter and swipe helper. Right swipe is enabled only outside
        /// overview. SwapAdapter with true recycles the rows left from the old adapter.
        /// </summary>
        protected void SetupAdapter()
        {
            _itemInventoryAdapter = CreateItemInventoryAdapter(ModelManager.CurrentProjectModel.Pricing
                .GetCurrentCurrencySymbol());
            _itemInventoryAdapter.SubFoldersClickListener = this;
            _itemInventoryAdapter.DemonstrateAction = () =>
            {
                // The hint is posted to the list's message queue rather than run inside the
                // adapter callback.
                _itemsListRecyclerView.Post(() =>
                    _itemsListRecyclerView.DemonstrateFiltered(VisitedKey.ItemInventoryList));
            };

            _swipeCallback = new SwipeItemCallback(this, null, _itemInventoryAdapter, !_inOverview, false, true);

            var itemTouchHelper = new ItemTouchHelper(_swipeCallback);
            itemTouchHelper.AttachToRecyclerView(_itemsListRecyclerView);

            _itemsListRecyclerView.SwapAdapter(_itemInventoryAdapter, true);
        }

        /// <summary>
        /// Detaches the text listener while clearing, so the empty text cannot trigger a refresh
        /// through OnQueryTextChange. The filter is reset on the model directly, and the listener
        /// is attached again at the end.
        /// </summary>
        private void QuietlyClearSearchView()
        {
            _searchView?.SetOnQueryTextListener(null);
            _searchQuery = string.Empty;
            _itemsEntryGroupingModel.FilterCurrent(string.Empty);
            _searchView?.SetQuery(string.Empty, false);
            _searchView?.ClearFocus();
            _searchView?.SetOnQueryTextListener(this);
        }

        /// <summary>
        /// The manager returns the transition delay, and null (or no provider) leaves everything
        /// unchanged. Menu state, search and swipe switch at once. The model swap and reload wait
        /// for the delay, and they are skipped if ExitOverview has reset _inOverview in the
        /// meantime.
        /// </summary>
        protected virtual void EnterOverview(bool preserveExpandedAdapterGroups = true,
            bool preserveSelectedItems = false)
        {
            var overviewTransitionTimeout = _provider?.ProvideManager()?.EnterOverview();
            if (!overviewTransitionTimeout.HasValue)
            {
                return;
            }

            _inOverview = true;
            _overviewEnterMenuItem?.SetVisible(false);
            _overviewExitMenuItem?.SetVisible(true);

            QuietlyClearSearchView();

            _swipeCallback.IsRightSwipeEnabled = false;

            View?.PostDelayed(() =>
            {
                // Async task continues to run past the lifecycle of the fragment if the state changes too quickly
                // stop running the task if we don't need it anymore
                if (!IsAdded)
                {
                    return;
                }

                if (_inOverview)
                {
                    _itemsEntryListModel = CreateItemModel();
                    var itemsGroupFlattener = ModelManager.CurrentProjectModel.ItemsGroupFlattenerFactory
                        .CreateOverviewFlattener();
                    _itemsEntryGroupingModel =
                        ModelManager.CurrentProjectModel.ItemModelFactory.CreateItemsEntryGroupingModel(
                            itemsGroupFlattener);
                    // Unlike LoadItemGroupingModel, overview keeps every leaf even when groups are
                    // selected.
                    _itemsEntryGroupingModel.ShowOnlySelectedLeavesIfSelected = false;

                    RefreshItemsInventory(true, preserveExpandedAdapterGroups, preserveSelectedItems,
                        behavior: new OverviewInventoryAdapterBehavior(_itemsEntryListModel, _itemsEntryGroupingModel,
                            Translator));
                }
            }, overviewTransitionTimeout.Value);
        }

        /// <summary>
        /// Mirrors EnterOverview. After the delay it restores list-view models, preserves expansion
        /// and selection, and refreshes the selection state in the action bar.
        /// </summary>
        protected virtual void ExitOverview()
        {
            var overviewTransitionTimeout = _provider?.ProvideManager().ExitOverview();
            if (!overviewTransitionTimeout.HasValue)
            {
                return;
            }

            _inOverview = false;
            _overviewEnterMenuItem?.SetVisible(true);
            _overviewExitMenuItem?.SetVisible(false);

            QuietlyClearSearchView();

            _swipeCallback.IsRightSwipeEnabled = true;

            View?.PostDelayed(() =>
            {
                // Async task continues to run past the lifecycle of the fragment if the state changes too quickly
                // stop running the task if we don't need it anymore
                if (!IsAdded)
                {
                    return;
                }

                if (!_inOverview)
                {
                    _itemsEntryListModel = CreateItemModel();
                    _itemsEntryGroupingModel = LoadItemGroupingModel();

                    RefreshItemsInventory(true, true, true, true,
                                new SimpleInventoryAdapterBehavior(_itemsEntryListModel, _itemsEntryGroupingModel,
                                    Translator));
                }
            }, overviewTransitionTimeout.Value);
        }

        /// <summary>
        /// Uses RunOnUiThread so the reload and NotifyDataSetChanged run on the UI thread whatever
        /// thread calls this.
        /// </summary>
        public void UndoPaste()
        {
            _itemsEntryListModel.PastedItems.Clear();

            Activity.RunOnUiThread(() =>
            {
                RefreshItemsInventory(false);
                _itemInventoryAdapter.NotifyDataSetChanged();
            });
        }

        /// <summary>
        /// Keeps existing models but always builds a fresh adapter. The normal path reloads without
        /// preserving, so the snapshots already in the fields (from OnPause or Retrieve) are used
        /// instead of being replaced by the new adapter's state.
        /// </summary>
        protected override void LoadData()
        {
            if (_itemsEntryGroupingModel == null)
            {
                SetupModels();
            }

            SetupAdapter();

            if (!string.IsNullOrEmpty(_searchQuery))
            {
                _itemsEntryGroupingModel.FilterCurrent(_searchQuery);
            }

            if (_inOverview)
            {
                // Re-entering overview here skips reading expansion from the newly created
                // adapter.
                EnterOverview(false);
            }
            else
            {
                RefreshItemsInventory(true, false, false);
            }
        }

        protected virtual ItemsEntryListModel CreateItemModel()
        {
            return ModelManager.CurrentProjectModel.ItemModelFactory.CreateItemsEntryListModel();
        }

        protected virtual ItemsEntryGroupingModel LoadItemGroupingModel()
        {
            var itemModelFactory = ModelManager.CurrentProjectModel.ItemModelFactory;
            var itemsGroupFlattener = ModelManager.CurrentProjectModel.ItemsGroupFlattenerFactory
                .CreateListViewFlattener();
            var itemsEntryGroupingModel = itemModelFactory.CreateItemsEntryGroupingModel(itemsGroupFlattener);

            // In list view, selecting groups limits the tree to the selected leaves; EnterOverview
            // turns this off.
            itemsEntryGroupingModel.ShowOnlySelectedLeavesIfSelected = true;

            return itemsEntryGroupingModel;
        }

        protected virtual ItemInventoryAdapter CreateItemInventoryAdapter(string currencySymbol)
        {
            return new ItemInventoryAdapter(
                new SimpleInventoryAdapterBehavior(_itemsEntryListModel, _itemsEntryGroupingModel, Translator),
                currencySymbol, this, this, this)
            {
                ShowCalc = Resources.GetBoolean(Resource.Boolean.isCalcAvailable),
                ShowCoverage = Resources.GetBoolean(Resource.Boolean.isCoverageAvailable)
            };
        }

        public override void SaveData()
        {
        }

        /// <summary>
        /// Stores the selection for LoadSectionsAsync's expansion branch, rebuilds the tree, passes
        /// the selection to the grouping model and reloads with all defaults.
        /// </summary>
        public override void OnSketchSelectionChanged(List<int> newSelections)
        {
            _newSelections = newSelections;
            _itemsEntryGroupingModel?.RebuildFullTree();
            _itemsEntryGroupingModel?.SelectedGroupsUpdated(newSelections);

            RefreshItemsInventory();
        }

        /// <summary>
        /// Configures each menu item as the menu is built and keeps references to the search,
        /// microphone and overview items for later visibility changes.
        /// </summary>
        protected override void InitMenuItem(IMenuItem item)
        {
            switch (item.ItemId)
            {
                case Resource.Id.action_select_all:
                    item.SetTitle(RS.SELECT_ALL);
                    item.SetVisible(!_itemInventoryAdapter.AreAllItemsSelected());
                    break;

                case Resource.Id.action_delete:
                    item.SetTitle(RS.DELETE);
                    // In list-view tablet mode, delete shows only when every selected item is a
                    // note. All returns true for an empty selection.
                    var areAllSelectedItemNotes = _itemInventoryAdapter.GetSelectedItems()
                        .All(lineItem => lineItem.Type == TransferItemType.Note);
                    item.SetVisible(!IsListViewTabletMode || areAllSelectedItemNotes);
                    break;

                case Resource.Id.action_copy:
                    item.SetTitle(RS.COPY);
                    break;

                case Resource.Id.action_edit:
                    item.SetVisible(!IsListViewTabletMode && _itemInventoryAdapter.ShouldShowEditTool());
                    item.SetTitle(RS.EDIT);
                    break;

                case Resource.Id.action_add_to_macro:
                    item.SetTitle(RS.ADD_TO_MACRO);
                    break;

                case Resource.Id.action_search:
                    _searchMenuItem = item;
                    SetupSearchView(item);
                    break;

                case Resource.Id.action_microphone:
                    _micMenuItem = item;
                    // The microphone shows only when voice is enabled and the search view is
                    // already expanded.
                    item.SetVisible(Preferences.Instance.VoiceEnabled && _searchMenuItem?.IsActionViewExpanded == true);
                    break;

                case Resource.Id.action_overview:
                    item.SetTitle(RS.OVERVIEW);
                    _overviewEnterMenuItem = item;
                    item.SetVisible(_isOverviewAvailable && !_inOverview);
                    break;

                case Resource.Id.action_exit_overview:
                    item.SetTitle(RS.OVERVIEW);
                    _overviewExitMenuItem = item;
                    item.SetVisible(_isOverviewAvailable && _inOverview);
                    break;

                case Resource.Id.action_paste:
                    item.SetTitle(RS.PASTE);
                    var hasPastableItems = _itemsEntryListModel.CopiedItems.Count > 0;
                    var hasSelectedItems = !_itemsEntryListModel.NothingIsSelected;
                    // Paste needs both a non-empty copy cache and a selection on the list model.
                    item.SetVisible(hasPastableItems && hasSelectedItems);
                    break;

                case Resource.Id.action_add_note:
                    item.SetTitle(RS.ADD_NOTE);
                    item.SetVisible(_itemsEntryListModel.SelectedGroups.Any());
                    break;
            }
        }

        /// <summary>
        /// Detaches the old search view's text listener before the base rebuilds the menu.
        /// SetupSearchView attaches it to the new view.
        /// </summary>
        public override void LoadActionBar()
        {
            RemoveSearchListener();
            base.LoadActionBar();
        }

        public override void LoadItemSelectedActionBar()
        {
            RemoveSearchListener();
            base.LoadItemSelectedActionBar();
        }

        protected void RemoveSearchListener()
        {
            if (_searchView != null)
            {
                _searchView.SetOnQueryTextListener(null);
                _searchView.ClearFocus();
            }
        }

        /// <summary>
        /// The base class gets the back press first; only if it declines does the fragment leave
        /// overview.
        /// </summary>
        public override bool OnBackButton()
        {
            var didHandle = base.OnBackButton();

            if (!didHandle && _inOverview)
            {
                ExitOverview();
                didHandle = true;
            }

            return didHandle;
        }
        
        /// <summary>
        /// Opens the note editor for the given ref id with the AddItemModel's selected groups; the
        /// add-note action passes -1.
        /// </summary>
        private void LaunchInventoryNoteFragment(int RefItemID)
        {
            _provider?.ProvideManager()
                ?.EnterInventoryNote(RefItemID, _addItemModel.CurrentlySelectedGroups);
        }

        /// <summary>
        /// Clears the model filter first. A single selected note opens the note editor, and any
        /// other selection goes to EditSelectedItems.
        /// </summary>
        private void PerformEdit()
        {
            _itemsEntryGroupingModel.FilterCurrent(string.Empty);
            if (ItemAdapter.GetSelectedItems().Count() == 1)
            {
                var item = ItemAdapter.GetSelectedItems()[0];
                if (item.Type == TransferItemType.Note)
                {
                    LaunchInventoryNoteFragment(item.RefItemID);
                    return;
                }
            }

            EditSelectedItems();
        }

        public override bool OnMenuItemClick(IMenuItem item)
        {
            switch (item.ItemId)
            {
                case Resource.Id.action_select_all:
                    SelectAll();
                    return true;

                case Resource.Id.action_delete:
                    ShowDeleteConfirmation();
                    return true;

                case Resource.Id.action_copy:
                    CopySelectedItems();
                    return true;

                case Resource.Id.action_paste:
                    PasteCopiedItems();
                    return true;

                case Resource.Id.action_edit:
                    PerformEdit();
                    return true;

                case Resource.Id.action_add_to_macro:
                    AddSelectedToMacro();
                    return true;

                case Resource.Id.action_search:
                    ToggleSearch();
                    return true;

                case Resource.Id.action_microphone:
                    // Only requests the permission. The result arrives as a local broadcast, and
                    // OnReceive starts recognition from it.
                    _permissionGranter?.RequestPermission(Android.Manifest.Permission.RecordAudio, RecordAudioRequestCode);
                    return true;

                case Resource.Id.action_overview:
                    EnterOverview();
                    return true;

                case Resource.Id.action_exit_overview:
                    ExitOverview();
                    return true;

                case Resource.Id.action_add_note:
                    LaunchInventoryNoteFragment(-1);
                    return true;
            }

            return base.OnMenuItemClick(item);
        }

        #region SearchView/Toggle

        /// <summary>
        /// Restores whichever overview item matches the current mode, if overview is available, and
        /// always hides the microphone.
        /// </summary>
        public bool OnMenuItemActionCollapse(IMenuItem item)
        {
            if (_isOverviewAvailable)
            {
                _overviewEnterMenuItem?.SetVisible(!_inOverview);
                _overviewExitMenuItem?.SetVisible(_inOverview);
            }

            _micMenuItem?.SetVisible(false);
            return true;
        }

        /// <summary>
        /// Hides both overview items while searching and shows the microphone when voice is
        /// enabled.
        /// </summary>
        public virtual bool OnMenuItemActionExpand(IMenuItem item)
        {
            _overviewEnterMenuItem?.SetVisible(false);
            _overviewExitMenuItem?.SetVisible(false);

            _searchView?.RequestFocus();

            _micMenuItem?.SetVisible(Preferences.Instance.VoiceEnabled);
            return true;
        }

        /// <summary>
        /// A null text is rejected. An empty text is dropped once after SetIgnoreNextEmptyString;
        /// otherwise the text becomes the filter and the list reloads without an action bar check.
        /// For example, after the flag is set, "" is ignored and the next "" clears the filter.
        /// </summary>
        public bool OnQueryTextChange(string newText)
        {
            if (newText == null)
            {
                return false;
            }

            if (_ignoreNextEmptyString && string.IsNullOrEmpty(newText))
            {
                _ignoreNextEmptyString = false;
                return false;
            }

            _searchQuery = newText;
            _itemsEntryGroupingModel.FilterCurrent(_searchQuery);
            RefreshItemsInventory(false);

            return true;
        }

        /// <summary>
        /// Only hides the keyboard, because OnQueryTextChange has already applied the filter.
        /// </summary>
        public bool OnQueryTextSubmit(string query)
        {
            if (Activity.GetSystemService(Context.InputMethodService) is InputMethodManager inputManager)
            {
                inputManager.HideSoftInputFromWindow(_searchView.WindowToken, HideSoftInputFlags.None);
            }

            return true;
        }

        #endregion

        /// <summary>
        /// Reads the parcelled results from the "PermissionResultAction" broadcast and acts only on
        /// RecordAudioRequestCode. Recognition starts once for each granted RecordAudio entry.
        /// </summary>
        public void OnReceive(Context context, Intent intent)
        {
            if (intent.Action == "PermissionResultAction")
            {
                var permissionResults = (XactPermissionResults)intent.GetParcelableExtra("PermissionResult");

                if (permissionResults.RequestCode == RecordAudioRequestCode)
                {
                    foreach (XactPermissionResult result in permissionResults)
                    {
                        if (result.Permission == Android.Manifest.Permission.RecordAudio && result.IsPermissionGranted)
                        {
                            LaunchSpeechRecognition();
                        }
                    }
                }
            }
        }

        #region ISubFoldersClickListener

        public virtual void OnSubFoldersClicked(int groupId, string groupName, int groupDepth)
        {
            _provider?.ProvideManager()?.Navigator?.LaunchSubFoldersScreen(groupId, groupName, groupDepth);
        }

        #endregion

        #region IDeletedItemsObserver

        /// <summary>
        /// Called by the notifier registered in OnStart once a deletion finishes. It leaves
        /// selection mode, rebuilds the tree and reloads with all defaults.
        /// </summary>
        public virtual void DeletedItems()
        {
            ExitSelectionMode();
            _itemsEntryGroupingModel.RebuildFullTree();
            RefreshItemsInventory();
        }

        #endregion

        #region IInventoryNoteClickListener

        public virtual void OnInventoryNoteClick(InventoryNoteViewHolder holder, int position)
        {
            LaunchInventoryNoteFragment(holder.ItemDoc.RefItemID);
        }

        public void OnInventoryNoteIconClick(InventoryNoteViewHolder holder, int position)
        {
            _itemInventoryAdapter.SelectNoteIcon(holder, position);
        }

        #endregion

        #region InventoryNoteFragment.IInventoryNoteFragmentListener

        /// <summary>
        /// Rebuilds the tree after the note editor closes and reloads, keeping expansion but not
        /// the previous selection.
        /// </summary>
        public void OnInventoryNoteFragmentFinish()
        {
            _itemsEntryGroupingModel.RebuildFullTree();
            RefreshItemsInventory(true, true, false);
        }

        #endregion
    }
}
