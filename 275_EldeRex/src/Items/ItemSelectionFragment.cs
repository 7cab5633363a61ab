using System;
using System.Linq;
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;

using Android.App;
using Android.Content;
using Android.OS;
using Android.Graphics;
using Android.Views;

using Android.Support.V7.Widget;
using Android.Support.V4.Content;

using Java.IO;

using Shared;
using Shared.ItemSearch.SuperItems;
using Shared.Logging;
using Shared.Project.ItemEntry;
using Shared.Res;

using Jalterel.Core.Project;
using Jalterel.Core.Project.Busi.Transfer;

using Ixrerio.Data;
using Ixrerio.Busi.EstimateData;
using Ixrerio.Busi.Transfer;

using EldeRex.AndroidShared;
using EldeRex.AndroidShared.Dialogs;
using EldeRex.AndroidShared.Extensions;
using EldeRex.AndroidShared.Project;
using EldeRex.AndroidShared.Utilities;
using EldeRex.Estimate;
using EldeRex.Estimate.Interfaces;
using EldeRex.Items.ItemDetails;
using EldeRex.Items.ItemDetails.ViewModels;
using EldeRex.Sketch;

using Android.Support.V7.Widget.Helper;
using Alrinor.Disto;
using Boolean = System.Boolean;
using Console = System.Console;
using Math = System.Math;
using Object = System.Object;
using OperationCanceledException = System.OperationCanceledException;

using EldeRex.AndroidShared.Interfaces;
using Jalterel.Core.Pricelist;

namespace EldeRex.Items
{
    /// <summary>
    /// This abstract fragment is used to represent different list of items in the project EldeRex section
    /// </summary>
    public abstract class ItemSelectionFragment : BaseEditProjectFragment, Android.Support.V7.Widget.Toolbar.IOnMenuItemClickListener, IBackButtonListener,
        IActionBarLoader, IUndoItemAdd, IOnItemsAddedListener, IOnSketchSelectionChangedListener, IItemSwipeListener, ItemViewHolder.IOnItemClickListener, IItemSelectionListener,
        IItemAddedLogger
    {
        private const string AbstractFragmentTag = "ItemSelectionFragment";
        private const string AddingItemsDialogTag = "ItemSelectionFragment.AddingItemsDialog";

        protected IEstimateProvider _provider;

        private CancellationTokenSource _itemDetailToken;

        /// <summary>
        /// Determines if this item fragment is for Contents only
        /// </summary>
        public bool IsContentsOnly { get; set; } = Preferences.Instance.IsXactContentsInstance;

        /// <summary>
        /// Property to help toggle context menu states
        /// </summary>
        public List<int> SelectedIndexes { get; set; } = new List<int>();

        /// <summary>
        /// Indices of sketch regions, selected the last time we received a sketch selection change event
        /// </summary>
        protected List<int> _previousSketchSelections;

        /// <summary>
        /// Item adapter shared by all item lists.
        /// </summary>
        protected abstract IItemSelectionAdapter ItemAdapter { get; }

        protected abstract bool AddMode { get; }

        /// <summary>
        /// Resource id of the action bar
        /// </summary>
        protected abstract int? ActionBarResourceId { get; }

        /// <summary>
        /// Resource id of the action bar after an item is selected
        /// </summary>
        protected abstract int? SelectedActionBarResourceId { get; }

        /// <summary>
        /// Model containing the data used to add an item to the estimate.
        /// </summary>
        protected abstract AddItemModel AddItemModel { get; }

        /// <summary>
        /// Determines if this item list shows suggested items
        /// </summary>
        protected virtual bool IsSuggestedItems => false;

        #region ### Life Cycle Methods ###

        /// <summary>
        /// Executes when the owning Activity is created
        /// </summary>
        public override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);

            HasOptionsMenu = true;
            //Populate with previous sketch selection
            _previousSketchSelections = ModelManager.CurrentProjectModel.SketchOperations.GetSelectedGroups();
        }

        /// <summary>
        /// Saves a reference of the Activity to an interface when fragment is attached to Activity.
        /// </summary>
        public override void OnAttach(Context context)
        {
            base.OnAttach(context);

            // The hosting activity must supply the estimate provider; any other context fails at
            // attach time instead of later on a null provider.
            _provider = context as IEstimateProvider;
            if (_provider == null)
                throw new System.InvalidCastException("Failed to get the manager provider: " + context);
        }

        /// <summary>
        /// Clears reference of the Activity when the fragment has been detached from the Activity.
        /// </summary>
        public override void OnDetach()
        {
            base.OnDetach();

            // Dropped on detach so nothing reaches the activity through a stale reference; every
            // later use goes through null checks.
            _provider = null;
        }

        public override void OnResume()
        {
            base.OnResume();

			// Restores toolbar colours to match whatever selection the adapter still holds after
			// returning to the screen.
			SetSelectionMode();
            _provider?.ProvideManager()?.View?.SetDetailsToolbarTitle(Title);
        }

        public override void OnPause()
        {
            base.OnPause();
            // Snapshot of the adapter's selection, kept so IsItemSelected can report it when the
            // list is rebuilt; becomes null if there is no adapter.
            SelectedIndexes = ItemAdapter?.GetSelectedItemsIndexes();
            // Cancels any pending item-detail load so it cannot open the editor after the fragment
            // is paused.
            _itemDetailToken?.Cancel();
        }

        /// <summary>
        /// Inflates the options menu with a menu resource which defines what actions are displayed on the actionbar. 
        /// </summary>
        /// <param name="menu">Menu being inflated.</param>
        /// <param name="inflater">Menu inflater.</param>
        public override void OnCreateOptionsMenu(IMenu menu, MenuInflater inflater)
        {
            // Picks the menu from the live adapter selection; with no adapter the comparison is
            // false, so the default action bar is used.
            var menuRes = ItemAdapter?.IsAnyItemSelected() == true ? SelectedActionBarResourceId : ActionBarResourceId;

            if (menuRes.HasValue && menu != null && inflater != null)
                inflater.Inflate(menuRes.Value, menu);
        }

        /// <summary>
        /// Sets the correct menu tint depending on whether an item is selected then loading the menu items
        /// </summary>
        /// <param name="menu">The referenced menu for the fragment</param>
        public override void OnPrepareOptionsMenu(IMenu menu)
        {
            base.OnPrepareOptionsMenu(menu);
            OnPrepareOptionsMenu(Context, menu);
        }

        /// <summary>
        /// Sets the correct menu tint depending on whether an item is selected then loading the menu items
        /// </summary>
        /// <param name="context">A context</param>
        /// <param name="menu">The referenced menu for the fragment</param>
        public void OnPrepareOptionsMenu(Context context, IMenu menu)
        {
            var color = ItemAdapter?.IsAnyItemSelected() == true ? Resource.Color.actionbar_selected_text : Resource.Color.actionbar_text;
            var menuColor = new Color(ContextCompat.GetColor(context, color));
            for (var i = 0; i < menu.Size(); i++)
            {
                var item = menu.GetItem(i);
                // The macro action is hidden for Contents-only instances and skips recolouring and
                // title setup.
                if ((item.ItemId == Resource.Id.menuActionbarItemAddMacro) && IsContentsOnly)
                {
                    item.SetVisible(false);
                    continue;
                }

                item.ChangeColor(menuColor);
                // Every other item gets the selection-dependent tint first, then the subclass sets
                // its title.
                InitMenuItem(menu.GetItem(i));
            }
        }

        /// <summary>
        /// Changes the colors of the toolbar
        /// </summary>
        protected void SetSelectionMode()
        {
            if (ItemAdapter?.IsAnyItemSelected() == true)
            {
                EnterSelectionMode();
            }
            else
            {
                ExitSelectionMode();
            }
        }

        /// <summary>
        /// Initializes the action menu vectors if the resource ids are not null
        /// </summary>
        /// <param name="item">The MenuItem to initializae</param>
        protected abstract void InitMenuItem(IMenuItem item);

        #endregion

        #region ### Private Methods ###

        protected void CreateCustomItem(string description)
        {

            // Builds a miscellaneous item from the typed description and opens it in the editor as
            // a custom item.
            var selectedItemDoc = AddItemModel.GetMiscTransferItemDoc(description,true);

            var addItemView = ViewModelExtensions.GetViewModel<EditItemViewModel>(Activity);

            addItemView.LoadCustomItemDetailModel(selectedItemDoc, true, description);

            ItemsLogger.CreateCustomItemSelected();

            _provider?.ProvideManager()?.EditItem(addItemView);
        }

        protected void EditSelectedItems()
        {
            EditItems(ItemAdapter.GetSelectedItems(), AddMode);
        }

        protected void EditItems(List<TransferItemDoc> selectedItems, bool addMode, bool isRecommendedItem = false)
        {
            try
            {
                // Only one item-detail request is active at a time; starting a new one cancels the
                // previous.
                _itemDetailToken?.Cancel();
                _itemDetailToken = new CancellationTokenSource();
                // A cancelled request throws before the editor opens and is swallowed here, so
                // cancellation is silent.
                EditItems(selectedItems, addMode, isRecommendedItem, _itemDetailToken.Token);
            }
            catch (OperationCanceledException)
            {
            }
        }

        protected void EditItems(List<TransferItemDoc> selectedItems, bool addMode, bool isRecommendedItem,  CancellationToken token)
        {
            var addItemView = ViewModelExtensions.GetViewModel<EditItemViewModel>(Activity);

            addItemView.LoadItemDetailModel(selectedItems, addMode, IsSuggestedItems, isRecommendedItem);
            // Checked after loading the model so a request cancelled meanwhile never opens the
            // editor.
            token.ThrowIfCancellationRequested();

            _provider?.ProvideManager()?.EditItem(addItemView);
        }

        protected virtual void AddSelectedToMacro()
        {
            // Leaves selection mode before reading the selection; the adapter selection itself is
            // not cleared here.
            ExitSelectionMode();
            _provider?.ProvideManager()?.EnterSelectMacro(ItemAdapter.GetSelectedItems(), true);
        }

        protected virtual void SelectAll()
        {
            if (ItemAdapter != null)
            {
                ItemAdapter.SelectAllItems();
                ItemAdapter.NotifyItemsChanged();
                EnterSelectionMode();
            }
        }

        protected virtual void DeselectAll()
        {
            if (ItemAdapter != null)
            {
                ItemAdapter.DeselectAllItems();
                ItemAdapter.NotifyItemsChanged();
                ExitSelectionMode();
            }
        }

        /// <summary>
        /// async void so it can be a menu handler; exceptions from adding items are not observed by
        /// the caller.
        /// </summary>
        protected virtual async void AddSelectedItemsAsync()
        {
            var rootView = _provider?.ProvideManager()?.View?.GetSnackbarRootView();
            if (rootView != null && ItemAdapter != null)
            {
                var selectedItems = ItemAdapter.GetSelectedItems();
                var progress = XactProgressDialogFragment.Create(XactProgressDialogFragment.ProgressStyle.IndeterminateWheel, RS.SAVING);
                // The dialog cannot be dismissed by the user, which blocks other input while items
                // are saved.
                progress.Cancelable = false;
                progress.Show(FragmentManager, AddingItemsDialogTag);
                await ItemUtil.AddItemsAsync(selectedItems, AddItemModel, Activity, rootView, this);
                progress.Dismiss();
                // Clears selection only after the add completes, which also returns the toolbar to
                // normal mode.
                DeselectAll();
            }
        }

        private async Task<AbstractItemDetailModel> GetItemDetailModel(List<TransferItemDoc> items, bool addMode)
        {
            // One item gets a single-item detail model; zero or several items go to the bulk
            // editor.
            if (items.Count == 1)
            {
                var selectedItem = items[0];
                return await Task.Run(() => CreateItemDetailModel(selectedItem, addMode));
            }
            var addItemModel = ModelManager.CurrentProjectModel.ItemModelFactory.CreateAddItemModel();
            return await Task.Run(() => ModelManager.CurrentProjectModel.ItemModelFactory.CreateBulkEditItemDetailModel(addItemModel, items, addMode));
        }

        private ItemDetailModel CreateItemDetailModel(TransferItemDoc item, bool addMode)
        {
            var addItemModel = ModelManager.CurrentProjectModel.ItemModelFactory.CreateAddItemModel();

            // In add mode the editor works on a copy so edits don't change the list's own item.
            if (addMode)
            {
                var copyItem = TransferItemDoc.Create();
                copyItem.Assign(item);
                item = copyItem;
            }

            var editItemModel = ModelManager.CurrentProjectModel.ItemModelFactory.CreateItemDetailModel(addItemModel, item, addMode);
            return editItemModel;
        }

        #region ### Toolbar Methods ###

        protected virtual void EnterSelectionMode()
        {
            _provider?.ProvideManager()?.EnterItemSelectionMode();
        }

        protected virtual void ExitSelectionMode()
        {
            _provider?.ProvideManager()?.ExitItemSelectionMode();
        }

        /// <summary>
        /// (Re-)loads the action bar the the default, non-selection-mode colors and menu
        /// </summary>
        public virtual void LoadActionBar()
        {
            _provider?.ProvideManager()?.View?.UpdateDetailsToolbarColor(Resource.Color.actionbar_text, Resource.Color.actionbar_selected_text, Android.Resource.Color.White);
        }

        public virtual void LoadItemSelectedActionBar()
        {
            _provider?.ProvideManager()?.View?.UpdateDetailsToolbarColor(Resource.Color.actionbar_selected_text, Resource.Color.cool_steel, Resource.Color.actionbar_selected_text);
        }

        #endregion
        #endregion

        #region ### Implemented Methods ###

        public virtual bool OnMenuItemClick(IMenuItem item)
        {
            //To be overridden in inherited classes
            return false;
        }

        /// <summary>
        /// Inflates the actionbar menu
        /// </summary>
        /// <param name="menu">The referenced menu for the fragment</param>
        /// <param name="inflater">The inflater vector for the firagment</param>
        /// <param name="menuRes">The menu resourceid for the inflater to inflate onto the menu</param>
        private void InflateActionBar(IMenu menu, MenuInflater inflater, int? menuRes)
        {
            if (menu != null && menuRes.HasValue && inflater != null)
            {
                inflater.Inflate(menuRes.Value, menu);
            }
        }

        public virtual bool OnBackButton()
        {
            // Back first clears an active selection and consumes the press; only with nothing
            // selected does it pass through.
            if (ItemAdapter != null && ItemAdapter.IsAnyItemSelected())
            {
                DeselectAll();
                return true;
            }
            return false;
        }

        public void UndoItemsAdded(List<TransferItemDoc> addedItems)
        {
            ItemAdapter.ClearAddedItems(addedItems);
        }

        public virtual void OnItemsAdded(List<string> itemCodes)
        {
            ItemAdapter.NotifyItemsChangedByCodes(itemCodes);
        }

        public virtual void OnSketchSelectionChanged(List<int> newSelections)
        {
            // Stored selection indexes are cleared whenever the sketch selection differs or either
            // list is null, since they belong to the previous regions.
            if (_previousSketchSelections == null || newSelections == null || !_previousSketchSelections.SequenceEqual(newSelections))
            {
                SelectedIndexes?.Clear();
            }

            ItemAdapter?.NotifyItemsChanged();
            // Kept for comparison with the next change event.
            _previousSketchSelections = newSelections;
        }

        public virtual void AddItem(TransferItemDoc item)
        {
            ItemUtil.AddItem(item, AddItemModel, Context, _provider?.ProvideManager()?.View?.GetSnackbarRootView());
        }

        public virtual void FindRelatedItem(TransferItemDoc item)
        {
            ExitSelectionMode();
            var section = item.Cat;

            _provider?.ProvideManager()?.FindRelatedItems(item.GetCode(), section);
        }

        public void DeleteItem(TransferItemDoc item)
        {
            var addItemModel = ModelManager.CurrentProjectModel.ItemModelFactory.CreateAddItemModel();
            var itemModel = ModelManager.CurrentProjectModel.ItemModelFactory.CreateItemDetailModel(addItemModel, item, false);
            itemModel.DeleteItem();
        }

        public virtual void OnViewSwiped(View view) { }

        public virtual void OnItemClicked(int position, TransferItemDoc item, bool addMode, bool isRecommendedItem = false)
        {
            EditItems(new List<TransferItemDoc> { item }, addMode,isRecommendedItem);
        }

        public void OnItemSelectionStateChanged(Boolean selected, int totalSelected)
        {
            // The first item selected enters selection mode; later changes either exit when
            // nothing is left or just refresh the toolbars.
            if (selected && totalSelected == 1)
            {
                EnterSelectionMode();
            }
            else
            {
                // A null adapter yields null, not false, so neither exit nor refresh happens on
                // this branch.
                if (ItemAdapter?.IsAnyItemSelected() == false)
                    ExitSelectionMode();
                else
                    _provider?.ProvideManager()?.InvalidateToolbars();
            }
        }

        public virtual void OnItemSelectionStateChanged(TransferItemListItem item, int totalSelected)
        {
            //This is normally passing to onItemSelectionStateChanged above. Need to override if handling otherwise
            OnItemSelectionStateChanged(item.Selected, totalSelected);
        }

        public virtual bool IsItemSelected(TransferItemDoc transferItem, int itemIndex)
        {
            // Answers from the saved index snapshot, not from the item itself; a null snapshot
            // means not selected.
            return SelectedIndexes?.Contains(itemIndex) ?? false;
        }

        public void LogItemAdded(LineItemInputMethod inputMethod, TransferItemDoc transferItem, bool isCustomItem = false)
        {
            var preferences = Preferences.Instance;

            // True when the repository returns any recommendation entries for this item's price
            // list in the current culture.
            var isOnRecommendationTab = Shared.IoC.IoCContainer.Instance.Resolve<ISuperItemRepository>().GetSuperItemSelectionItems(Preferences.Instance.CultureCode, new List<String> { transferItem.PricelistEvolutionItemId }, searchTermFilter: null)
                .ToList().Any();

            ItemsLogger.AddedLineItem(inputMethod: inputMethod
                                     ,item: transferItem?.GetCode() ?? string.Empty
                                     ,instanceId: preferences.InstanceId
                                     ,instanceName: preferences.InstanceName
                                     ,isCustomItem: isCustomItem
                                     , isSuperItem: isOnRecommendationTab
                                     , source: LineItemSource.FromSuggested(IsSuggestedItems)
                                     , suggestedItemState:null);
        }

        #endregion
    }
}
