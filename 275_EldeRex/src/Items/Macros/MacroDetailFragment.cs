/*
 * Shows the items of one macro in a single-section RecyclerView, with the items loaded by
 * MacroItemsLoader. From it the user can add selected items to the estimate, delete items or the
 * whole macro with a snackbar undo, duplicate the macro, or rename it. OnCreateView starts the
 * loader with the fragment's Arguments. OnLoadFinished stores the MacroDetailModel and builds the
 * apply, add-item and macro-list models and the adapter, so most actions depend on a finished
 * load. Each change to a macro is also pushed onto the shared CRUD sync queue through
 * EnqueueMacroItem. Arguments hold the macro code, description and user flag, and they are the
 * state that Store and Retrieve move in and out.
 */
using System;
using System.Collections.Generic;
using Android.Content;
using Android.OS;
using Android.Support.V4.Content;
using Android.Text;
using Android.Views;
using Android.Widget;
using Ixrerio.Data;
using Shared.Logging;
using Shared.Project.ItemEntry;
using Shared.Project.Macros;
using Shared.SyncQueue.Interfaces.CRUD;
using EldeRex.AndroidShared.Dialogs;
using EldeRex.AndroidShared.Interfaces;
using EldeRex.AndroidShared.Utilities;
using EldeRex.Estimate.Interfaces;
using Android.Support.V7.Widget;
using Android.Support.V7.Widget.Helper;
using Android.Support.V4.App;
using System.Linq;
using EldeRex.Onboarding;
using Shared.IoC;
using Shared.Data;
using Ixrerio.Interface.ITables;
using Ixrerio.Data.ProjDoc;
using Android.Text.Method;
using Ixrerio.Busi.Transfer;
using Jalterel.Core.Project;

namespace EldeRex.Items.Macros
{
    /// <summary>
    /// Fragment to display a Macro, and allow users to add items to the Macro or add the Macro to the estimate
    /// </summary>
    public class MacroDetailFragment : ItemSelectionFragment, LoaderManager.ILoaderCallbacks, IBundleStorage
    {
        #region Public Constants
        public const string FragmentTag = "EldeRex.fragments.MacroDetailFragment";
        public const string MacroCodeKey = "MacroCodeBundleKey";
        public const string MacroDescKey = "MacroDescBundleKey";
        public const string IsUserMacroKey = "IsUserMacroBundleKey";
        public const string PositionKey = "PositionBundleKey";
        /// <summary>
        /// Broadcast action sent after a deleted macro is restored from the snackbar undo.
        /// </summary>
        public static readonly string DeleteMacroUndo = "MacroDetailFragment.MacroDeleteUndo";
        #endregion

        #region Private Constants
        /// <summary>
        /// Loader id passed to InitLoader; OnCreateLoader does not look at it, because this
        /// fragment runs a single loader.
        /// </summary>
        private const int MacroLoaderId = 22;
        private const string DuplicateMacroDialogIdTag = "EldeRex.fragments.MacroDetailFragment.DuplicateMacroDialogFragmentId";
        private const string DuplicateMacroDialogFragmentTag = "EldeRex.fragments.MacroDetailFragment.DuplicateMacroDialogFragment";
        private const string RenameMacroDialogIdTag = "EldeRex.fragments.MacroDetailFragment.RenameMacroDialogIdTag";
        private const string RenameMacroDialogFragmentTag = "EldeRex.fragments.MacroDetailFragment.RenameMacroDialogFragmentTag";
        /// <summary>
        /// Put into the dialog's arguments and checked in the handler, so a button event is acted
        /// on only when it came from the matching dialog.
        /// </summary>
        private const int DuplicateMacroDialogId = 33;
        private const int RenameMacroDialogId = 44;
        /// <summary>
        /// Id of the one adapter section that holds all macro items; removals and undo reinsertions
        /// target it.
        /// </summary>
        private const int ItemListSectionId = 0;
        #endregion

        #region Private Data Members
        private MacroDetailModel _model;
        private ApplyMacroModel _applyModel;
        private MacroListModel _macroListModel;
        private RecyclerView _itemList;
        private ItemListAdapter _itemsAdapter;
        private AddItemModel _addItemModel;
        /// <summary>
        /// True until the first load finishes after a fresh start; it makes that load select every
        /// item.
        /// </summary>
        private bool _selectAllItems;
        #endregion

        #region Override Methods
        /// <summary>
        /// Reads the description from Arguments, so a rename that rewrites Arguments also changes
        /// the title.
        /// </summary>
        public override string Title => MacroDesc;

        public override int ContentDescriptionResId => Resource.String.MacroDetailContentDescription;

        public override string Tag => FragmentTag;

        protected override IItemSelectionAdapter ItemAdapter => _itemsAdapter;

        protected override bool AddMode => true;

        protected override int? ActionBarResourceId => Resource.Menu.MacroActionSheetMenu;

        protected override int? SelectedActionBarResourceId => Resource.Menu.MacroSelectionActionSheetMenu;

        private string MacroDesc => Arguments.GetString(MacroDescKey);

        private string MacroCode => Arguments.GetString(MacroCodeKey);

        protected override AddItemModel AddItemModel => _addItemModel;
        #endregion

        #region Constructors
        /// <summary>
        /// Packs the macro identity into Arguments. They must be set before the view is created,
        /// because MacroDesc, MacroCode, InitLoader and Store all read them.
        /// </summary>
        public static MacroDetailFragment NewInstance(string macroCode, string macroDesc, bool isUserMacro)
        {
            var fragment = new MacroDetailFragment();
            var args = new Bundle();
            args.PutString(MacroCodeKey, macroCode);
            args.PutString(MacroDescKey, macroDesc);
            args.PutBoolean(IsUserMacroKey, isUserMacro);
            fragment.Arguments = args;

            return fragment;
        }

        public MacroDetailFragment()
            : base()
        {
            IsSubFragment = true;
        }
        #endregion

        #region Public Methods

        public override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);
            // if the app was backgrounded and restored, restore the selections too
            _selectAllItems = savedInstanceState == null;
        }

        public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
        {
            View view = inflater.Inflate(Resource.Layout.MacroDetailLayout, container, false);
            HasOptionsMenu = true;
            _itemList = view.FindViewById<RecyclerView>(Resource.Id.macroDetailItemList);
            _itemList.SetLayoutManager(new LinearLayoutManager(Activity));
            _itemList.AddItemDecoration(new TransferItemListDivider(Activity));

            // Starts or reconnects the macro loader with Arguments as its bundle; the result
            // arrives in OnLoadFinished.
            LoaderManager.GetInstance(this).InitLoader(MacroLoaderId, Arguments, this);
            return view;
        }

        public override void OnStart()
        {
            base.OnStart();
            NavigationLogger.EnteredPage(NavigationPage.MacroDetail);
        }

        public override void OnStop()
        {
            base.OnStop();
            NavigationLogger.LeftPage(NavigationPage.MacroDetail);
        }

        protected override void LoadData()
        {

        }

        public override void SaveData()
        {
        }

        /// <summary>
        /// Sets localized titles. Delete, delete-macro and rename stay hidden for non-user macros
        /// and also before the model has loaded, since a null model counts as false. OnLoadFinished
        /// invalidates the menu so this runs again once IsUserMacro is known.
        /// </summary>
        protected override void InitMenuItem(IMenuItem item)
        {
            switch (item.ItemId)
            {
                case Resource.Id.add_action_item:
                    item.SetTitle(Shared.Res.RS.ADD);
                    break;
                case Resource.Id.delete_macro_action_item:
                    item.SetTitle(Shared.Res.RS.DELETE_MACRO);
                    item.SetVisible(_model?.IsUserMacro ?? false);
                    break;
                case Resource.Id.macro_add_to_project_api:
                    item.SetTitle(Shared.Res.RS.ADD_TO_MACRO);
                    break;
                case Resource.Id.delete_action_item:
                    item.SetTitle(Shared.Res.RS.DELETE);
                    item.SetVisible(_model?.IsUserMacro ?? false);
                    break;
                case Resource.Id.duplicate_macro_action_item:
                    item.SetTitle(Shared.Res.RS.DUPLICATE_MACRO);
                    break;
                case Resource.Id.rename_macro_action_item:
                    item.SetTitle(Shared.Res.RS.RENAME_MACRO);
                    item.SetVisible(_model?.IsUserMacro ?? false);
                    break;
                case Resource.Id.menu_select_all:
                    item.SetTitle(Shared.Res.RS.SELECT_ALL);
                    break;
            }
        }

        /// <summary>
        /// Handles the options menu item selected.
        /// </summary>
        /// <param name="item">Item.</param>
        public override bool OnMenuItemClick(IMenuItem item)
        {
            // Each handled id returns true to consume the click; unknown ids return false.
            switch (item.ItemId)
            {
                case Resource.Id.menu_select_all:
                    SelectAll();
                    return true;
                case Resource.Id.add_action_item:
                    AddSelectedItemsAsync();
                    return true;
                case Resource.Id.delete_macro_action_item:
                    DeleteMacro();
                    return true;
                case Resource.Id.macro_add_to_project_api:
                    AddSelectedToMacro();
                    return true;
                case Resource.Id.delete_action_item:
                    DeleteSelectedItemsFromMacro();
                    return true;
                case Resource.Id.duplicate_macro_action_item:
                    DuplicateMacro();
                    return true;
                case Resource.Id.rename_macro_action_item:
                    RenameMacro();
                    return true;
                default:
                    return false;
            }
        }

        public Android.Support.V4.Content.Loader OnCreateLoader(int id, Bundle args)
        {
            // args is the bundle given to InitLoader, so the code and user flag come from
            // NewInstance or Retrieve.
            var macroCode = args.GetString(MacroCodeKey);
            var isUserMacro = args.GetBoolean(IsUserMacroKey);
            return new MacroItemsLoader(Activity, macroCode, isUserMacro);
        }

        public void OnLoadFinished(Android.Support.V4.Content.Loader loader, Java.Lang.Object data)
        {
            // A null result from the loader closes the fragment instead of showing an empty list.
            if (data == null)
            {
                OnBackButton();
                return;
            }

            // The loader wraps the model in a JavaObject so it can pass through the Java loader
            // API.
            _model = ((EldeRex.AndroidShared.Utilities.JavaObject<MacroDetailModel>)data).Value;
            _applyModel = EldeRex.AndroidShared.ModelManager.CurrentProjectModel.ItemModelFactory.CreateApplyMacroModel();
            _addItemModel = EldeRex.AndroidShared.ModelManager.CurrentProjectModel.ItemModelFactory.CreateAddItemModel(false);
            _macroListModel = EldeRex.AndroidShared.ModelManager.CurrentProjectModel.ItemModelFactory.CreateMacroListModel();

            _itemsAdapter = new ItemListAdapter(AddItemModel, null, this);

            // Only the ItemDoc of each macro detail item is listed; notes are attached again later
            // through GetTransferItemDocsWithNotes.
            var macroItems = _model.MacroDetailItems.Select(macroItem => macroItem.ItemDoc).ToList();
            if (_selectAllItems)
            {
                // Selects indexes 0 to Count-1; for three items that is 0, 1, 2.
                SelectedIndexes = Enumerable.Range(0, macroItems.Count).ToList();
            }

            var macroSection = new ItemListSection();
            macroSection.Id = ItemListSectionId;
            macroSection.Items = macroItems;

            _itemsAdapter.AddOrUpdateSection(macroSection);
            // Cleared so a later reload keeps the user's current selection instead of selecting
            // all again.
            _selectAllItems = false;
            _itemList.SetAdapter(_itemsAdapter);

            var callback = new SwipeItemCallback(this, this, _itemsAdapter, true, true);

            new ItemTouchHelper(callback).AttachToRecyclerView(_itemList);

            // Rebuilds the menu so InitMenuItem sees the loaded IsUserMacro.
            Activity?.InvalidateOptionsMenu();

            // Posted so Demonstrate runs on a later UI-thread pass, after the adapter has been
            // attached.
            _itemList.Post(() =>
            {
                _itemList.Demonstrate(VisitedKey.MacroDetailList);
            });
        }

        public void OnLoaderReset(Android.Support.V4.Content.Loader loader)
        {
        }

        #endregion

        #region Private Methods
        /// <summary>
        /// Adds the selected items, with their macro notes, to the estimate and clears the
        /// selection once adding has finished.
        /// </summary>
        protected override async void AddSelectedItemsAsync()
        {
            var selectedItems = _itemsAdapter.GetSelectedItems();

            await AddMacroItemsAsync(_model.GetTransferItemDocsWithNotes(selectedItems));

            DeselectAll();
        }

        /// <summary>
        /// ApplyPartialMacro runs on a worker thread and writes its out values into the locals
        /// below. They are read after the await to notify the activity, refresh the list and show a
        /// snackbar with the added count.
        /// </summary>
        protected async System.Threading.Tasks.Task AddMacroItemsAsync(IEnumerable<Ixrerio.Busi.Transfer.TransferItemDoc> transferItems)
        {
            int numberOfAddedItems = 0;
            int[] addedItemIds = null;
            int[] failedToAddItems = null;

            await System.Threading.Tasks.Task.Run(() =>
            {
                // Apply the given macro items to the estimate
                _applyModel?.ApplyPartialMacro(_model.MacroDoc, transferItems, out numberOfAddedItems, out addedItemIds, out failedToAddItems);
            });
            (Activity as IItemChangeListener)?.OnItemAdded(_applyModel.SelectedGroups);
            _itemsAdapter.NotifyDataSetChanged();

            var snackbarRoot = _provider?.ProvideManager()?.View?.GetSnackbarRootView();
            ItemUtil.ShowItemSnackbar(ItemUtil.SnackbarMessageType.ItemAdded, numberOfAddedItems, addedItemIds, Context, snackbarRoot);
        }

        /// <summary>
        /// Deletes the selected items from this macro.
        /// </summary>
        private void DeleteSelectedItemsFromMacro()
        {
            // Nothing happens without a provider or a selection.
            if (_provider != null && _itemsAdapter.IsAnyItemSelected())
            {
                // Selecting every item deletes the whole macro rather than leaving it empty; the
                // selection is cleared first.
                if (_model.MacroDetailItems.Count == _itemsAdapter.GetSelectedItems().Count)
                {
                    DeselectAll();
                    DeleteMacro();
                    return;
                }

                int firstRemovedPosition;
                var itemsToDelete = _itemsAdapter.GetSelectedItems();
                // Positions are taken before removal so that undo can put each item back where it
                // was.
                var itemRemovePositions = GetRemovePositions(itemsToDelete, out firstRemovedPosition);
                foreach (var item in itemsToDelete)
                {
                    // Remove the item and update the view
                    _itemsAdapter.RemoveTransferItemFromSection(ItemListSectionId, item);
                    // Adapter and model are updated item by item so the list and the macro stay in
                    // step.
                    _model.DeleteItem(item);
                }

                // One Update task covers all removed items.
                EnqueueMacroItem(CRUDQueueOperation.Update, _model.MacroCode);
                ShowDeleteSnackbarWithUndo(itemsToDelete, itemRemovePositions, firstRemovedPosition);
            }
        }

        private void ShowDeleteSnackbarWithUndo(IEnumerable<TransferItemDoc> itemRemoveList, Dictionary<int, TransferItemDoc> itemRemovePositions, int firstRemovedPosition)
        {
            bool undoPressed = false;
            var macroCode = _model.MacroCode;

            // Local function used as the snackbar action; undoPressed makes repeated taps restore
            // the items only once. It re-adds the items to the user macro on a worker thread,
            // queues an Update and reinserts the items into the list.
            async void undo(View undoView)
            {
                if (undoPressed)
                {
                    return;
                }

                undoPressed = true;
                var errMsg = string.Empty;
                List<string> itemsNotAdded = null;

                var createEditModel = EldeRex.AndroidShared.ModelManager.CurrentProjectModel.ItemModelFactory.CreateCreateEditMacroModel();

                var successfullyAdded = await System.Threading.Tasks.Task.Run(() =>
                {
                    return createEditModel.AddItemsToExistingUserMacro(itemRemoveList.ToList(), macroCode, ref errMsg, out itemsNotAdded);
                });

                EnqueueMacroItem(CRUDQueueOperation.Update, _model.MacroCode);
                InsertRemovedItemsAtPosition(firstRemovedPosition, itemRemovePositions);
            }

            // Selection and selection mode are cleared before the snackbar shows, since the
            // selected items are already gone.
            _itemsAdapter.DeselectAllItems();

            IEstimateManager manager = _provider?.ProvideManager();

            manager?.ExitItemSelectionMode();

            UiDisplayUtil.ShowSnackBar(Activity, manager?.View?.GetSnackbarRootView(), Shared.Res.RS.UNDO, undo, Shared.Res.RS.DELETED_ITEMS_MSG(itemRemoveList.Count()));
        }

        /// <summary>
        /// Walks the adapter's items in display order and records the index of each one found in
        /// itemRemoveList, plus the first such index, or -1 if none match. For A, B, C, D with B
        /// and D removed, it returns {1: B, 3: D} and firstRemovedPosition 1.
        /// </summary>
        private Dictionary<int, TransferItemDoc> GetRemovePositions(IEnumerable<TransferItemDoc> itemRemoveList, out int firstRemovedPosition)
        {
            var removedItemPositions = new Dictionary<int, TransferItemDoc>();
            firstRemovedPosition = -1;
            var itemTransferItems = _itemsAdapter.GetTransferItems();
            for (int index = 0; index < itemTransferItems.Count; index++)
            {
                var item = itemTransferItems[index];
                if (itemRemoveList.Contains(item))
                {
                    if (firstRemovedPosition == -1)
                    {
                        firstRemovedPosition = index;
                    }

                    // Indexes are added in ascending order, and InsertRemovedItemsAtPosition
                    // relies on that order.
                    removedItemPositions.Add(index, item);
                }
            }

            return removedItemPositions;
        }

        /// <summary>
        /// Reinserts in ascending index order so each earlier insert restores the indexes of the
        /// later ones. From A, C, inserting B at 1 gives A, B, C, and then D at 3 gives A, B, C, D.
        /// Skipped once the adapter is gone or the fragment is detached, since undo can fire after
        /// the user has left.
        /// </summary>
        private void InsertRemovedItemsAtPosition(int firstRemovedPosition, Dictionary<int, TransferItemDoc> itemRemovePositions)
        {
            if (_itemsAdapter != null && !this.IsDetached)
            {
                foreach (var itemPositionPair in itemRemovePositions)
                {
                    _itemsAdapter.InsertTransferItemIntoSection(ItemListSectionId, itemPositionPair.Value, itemPositionPair.Key);
                }

                // -1 means nothing was recorded, so there is no position to scroll to.
                if (firstRemovedPosition != -1)
                {
                    _itemList.ScrollToPosition(firstRemovedPosition);
                }
            }
        }

        /// <summary>
        /// Only user macros can be deleted. A null lookup or a failed delete returns with no
        /// snackbar and no navigation.
        /// </summary>
        private void DeleteMacro()
        {
            var macroDoc = _macroListModel.GetUserMacro(_model.MacroCode);

            if (macroDoc == null)
            {
                return;
            }

            var success = _macroListModel.DeleteUserMacro(_model.MacroCode);
            if (!success)
            {
                return;
            }

            // The kept document gets a fresh unique code; undo re-adds the macro under that code
            // and queues a Create for it.
            macroDoc.Code = _macroListModel.Xm8ItemEntryOps.GenerateUniqueMacroCode();

            // The Delete task uses the original code.
            EnqueueMacroItem(CRUDQueueOperation.Delete, _model.MacroCode);

            // Captured now because the fragment is closed at the end of this method, while the
            // undo action can still run later.
            var appContext = Activity.ApplicationContext;
            var snackBarUndoAction = new Action<Android.Views.View>((Android.Views.View view) =>
            {
                var addSuccess = _macroListModel?.AddUserMacro(macroDoc, out var errMessage) ?? false;

                if (addSuccess)
                {
                    EnqueueMacroItem(CRUDQueueOperation.Create, macroDoc.Code);

                    var undoBroadCast = new Intent(DeleteMacroUndo);

                    // Lets listeners know that a deleted macro was restored.
                    LocalBroadcastManager.GetInstance(appContext).SendBroadcast(undoBroadCast);
                }
            });

            var snackbarRoot = _provider?.ProvideManager()?.View?.GetSnackbarRootView();
            UiDisplayUtil.ShowSnackBar(Activity, snackbarRoot, Shared.Res.RS.UNDO, snackBarUndoAction, Shared.Res.RS.DELETED_MSG(MacroDesc));
            // Leaves the detail page; the snackbar stays on the manager's root view.
            _provider?.ProvideManager()?.OnBackButton();
        }

        /// <summary>
        /// Finds the macro's selection item and returns its index in the user macro list, or -1
        /// when it is not there.
        /// </summary>
        private int GetMacroIndexFromCode(string macroCode)
        {
            var macroItem = _macroListModel.GetMacroSelectionItemFromCode(macroCode, true);

            return _macroListModel.GetUserMacros().ToList().IndexOf(macroItem);
        }

        /// <summary>
        /// Opens a name dialog prefilled with the current description, limited to 60 characters,
        /// with OK disabled on empty text; HandleDuplicateMacroDialog receives the result.
        /// </summary>
        private void DuplicateMacro()
        {
            var box = TextInputDialog.Create(Shared.Res.RS.DUPLICATE, Ixrerio.Data.Res.RS.IXRERIO_MACRO_NAME, MacroDesc, Shared.Res.RS.OK, Shared.Res.RS.CANCEL, true);
            box.Arguments.PutInt(DuplicateMacroDialogIdTag, DuplicateMacroDialogId);
            box.SelectAllOnFocus = true;
            box.InputFilter = new InputFilterLengthFilter(60);
            box.OnXactDialogButton += HandleDuplicateMacroDialog;
            box.DisablePositiveButtonIfEmptyText = true;
            box.Show(FragmentManager, DuplicateMacroDialogFragmentTag);
        }

        private void HandleDuplicateMacroDialog(XactDialogFragment sender, int eventId)
        {
            // Unsubscribes first so the handler runs once per dialog.
            sender.OnXactDialogButton -= HandleDuplicateMacroDialog;

            // Acts only on event id 10001 from the dialog tagged as the duplicate dialog; any
            // other event ends here.
            if (eventId == 10001 && sender.Arguments.GetInt(DuplicateMacroDialogIdTag, -1) == DuplicateMacroDialogId)
            {
                var inputTextField = (TextInputDialog)sender;
                var duplicateName = inputTextField.TextValue;
                // Whitespace-only input falls back to the current name.
                if (string.IsNullOrWhiteSpace(duplicateName))
                {
                    duplicateName = MacroDesc;
                }

                // The first argument is true for a built-in macro. A null or empty returned code
                // means no copy was made, so nothing is queued or shown.
                var newMacroCode = _macroListModel.DuplicateMacro(!_model.IsUserMacro, _model.MacroCode, duplicateName, out var msg);
                if (!string.IsNullOrEmpty(newMacroCode))
                {
                    EnqueueMacroItem(CRUDQueueOperation.Create, newMacroCode);

                    msg = msg ?? Shared.Res.RS.CREATED_MSG(duplicateName);
                    UiDisplayUtil.MakeCenteredToast(Activity, msg, ToastLength.Short).Show();
                }
                // The page closes after a confirmed duplicate whether or not a copy was made.
                OnBackButton();
            }
        }

        private void RenameMacro()
        {
            var box = TextInputDialog.Create(Ixrerio.Data.Res.RS.RENAME, Shared.Res.RS.MACRO_NAME, MacroDesc, Shared.Res.RS.OK, Shared.Res.RS.CANCEL, true);
            box.Arguments.PutInt(RenameMacroDialogIdTag, RenameMacroDialogId);
            box.SelectAllOnFocus = true;
            box.InputFilter = new InputFilterLengthFilter(60);
            box.OnXactDialogButton += HandleRenameMacroDialog;
            box.DisablePositiveButtonIfEmptyText = true;
            box.Show(FragmentManager, RenameMacroDialogFragmentTag);
        }

        private void HandleRenameMacroDialog(XactDialogFragment sender, int eventId)
        {
            sender.OnXactDialogButton -= HandleRenameMacroDialog;

            // The rename runs only for a non-blank name that differs from the current one.
            if (eventId == 10001 && sender.Arguments.GetInt(RenameMacroDialogIdTag, -1) == RenameMacroDialogId)
            {
                var inputTextField = (TextInputDialog)sender;
                var newMacroName = inputTextField.TextValue;
                if (!string.IsNullOrWhiteSpace(newMacroName) && newMacroName != MacroDesc)
                {
                    _model.RenameMacro(MacroCode, newMacroName);
                    EnqueueMacroItem(CRUDQueueOperation.Update, MacroCode);

                    // Written back to Arguments so that Title, later dialogs and Store use the new
                    // name.
                    Arguments.PutString(MacroDescKey, newMacroName);

                    _provider?.ProvideManager()?.View?.SetDetailsToolbarTitle(Shared.Res.RS.SPACER + newMacroName);

                    var msg = Shared.Res.RS.RENAMED_MSG(newMacroName);
                    UiDisplayUtil.MakeCenteredToast(Activity, msg, ToastLength.Short).Show();
                }
            }
        }

        /// <summary>
        /// Builds a Macro task for the given code and operation from the IoC container. It is
        /// enqueued only when no queued task already has the same operation, type and identifier,
        /// so deleting two batches of items from one macro before a sync leaves a single Update.
        /// </summary>
        private void EnqueueMacroItem(CRUDQueueOperation operation, string macroIdentifier)
        {
            var macroQueueManager = IoCContainer.Instance.Resolve<Shared.SyncQueue.Interfaces.Shared.IQueueManager<ICRUDQueueTask>>();
            var macroQueueTask = IoCContainer.Instance.Resolve<ICRUDQueueAbstractFactory>().GetFactory(CRUDQueueTaskType.Macro).Make(macroIdentifier, operation, GlobalXm8StateWrapper.Xm8State);

            var itemFound = macroQueueManager.QueuedItemsSnapshot.Any(item => (item.Op == operation) && (item.Type == CRUDQueueTaskType.Macro) && (item.Identifier == macroIdentifier));

            if (!itemFound)
            {
                macroQueueManager.Enqueue(macroQueueTask);
            }
        }
        #endregion

        public override void AddItem(TransferItemDoc item)
        {
            // Adds one item, with its notes, to the estimate through the same path as the
            // selection.
            AddMacroItemsAsync(_model.GetTransferItemDocsWithNotes(new List<TransferItemDoc>() { item }));
        }

        public void Store(Bundle bundle, string uniqueKey)
        {
            // Copies all Arguments into the given bundle.
            bundle.PutAll(Arguments);
        }

        public void Retrieve(Bundle bundle, string uniqueKey)
        {
            // Rebuilds Arguments from only the four known keys; missing keys give null strings,
            // false and 0.
            var args = new Bundle();
            args.PutString(MacroCodeKey, bundle.GetString(MacroCodeKey));
            args.PutString(MacroDescKey, bundle.GetString(MacroDescKey));
            args.PutBoolean(IsUserMacroKey, bundle.GetBoolean(IsUserMacroKey));
            args.PutInt(PositionKey, bundle.GetInt(PositionKey));
            Arguments = args;
        }
    }
}
