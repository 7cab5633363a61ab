/*
 * Provides the shared base for item editing screens. Subclasses supply loading, saving and change
 * detection through three abstract hooks, and this base drives them from the lifecycle, the
 * toolbar menu, sketch selection changes and the back button. The view model is fetched from the
 * activity in OnStart, and its add, delete and load-error events are observed until OnStop; title,
 * color and icon observers are registered in OnResume. A back press saves the edited data, then
 * either shows a confirmation dialog whose buttons lead to add, save or discard, or hands control
 * to the manager. The _backConfirmed flag records that leaving has been settled, so later back
 * presses skip the prompt and the stop-time quick save does nothing.
 */
using System;
using System.Collections.Generic;
using System.Linq;

using Android;
using Android.App;
using Android.Content;
using Android.Graphics;
using Android.Graphics.Drawables;
using Android.OS;
using Android.Support.V4.App;
using Android.Support.V4.Content;
using Android.Support.V7.Widget;
using Android.Support.V7.Widget.Helper;
using Android.Util;
using Android.Views;
using Android.Widget;

using Shared;
using Sketch.CoreInterface;
using Shared.Project.ItemEntry;

using EldeRex.AndroidShared;
using EldeRex.AndroidShared.Dialogs;
using EldeRex.AndroidShared.Extensions;
using EldeRex.AndroidShared.Interfaces;
using EldeRex.AndroidShared.Project;
using EldeRex.AndroidShared.Utilities;
using EldeRex.Estimate.Interfaces;
using EldeRex.Items.ItemDetails.ViewModels;
using EldeRex.Items.ItemDetails.ViewModels.Data;
using EldeRex.Sketch;
using Preferences = EldeRex.AndroidShared.Preferences;

namespace EldeRex.Items.ItemDetails
{
    public abstract class EditItemFragment : BaseEditProjectFragment, IBackButtonListener, Android.Support.V7.Widget.Toolbar.IOnMenuItemClickListener, IOnSketchSelectionChangedListener
    {
        private const string FragmentTag = "EditItemFragment";

        /// <summary>
        /// Dialogs are shown under these tags so they can be found again by FragmentManager after
        /// the fragment is recreated: OnResume rewires the delete and save confirmations, and
        /// OnItemAdded dismisses the progress dialog by its tag.
        /// </summary>
        public const string ConfirmDeleteItemDialogTag = "EditItemFragment.ConfirmDeleteItemDialog";
        public const string ConfirmItemChangesDialogTag = "EditItemFragment.ConfirmSaveItemDialog";
        public const string CalculatorErrorDialogTag = "EditItemFragment.CalculatorErrorDialog";
        public const string AddingItemsDialogTag = "EditItemFragment.AddingItemsDialog";


        /// <summary>
        /// Becomes true once leaving is settled by a save, discard, add or delete; while true,
        /// OnBackButton takes the no-prompt branch and QuickSaveItem does nothing. Nothing in this
        /// class sets it back to false.
        /// </summary>
        protected bool _backConfirmed;

        /// <summary>
        /// Set from the host context in OnAttach and cleared in OnDetach; every use goes through
        /// null-conditional calls, so calls made after detach do nothing.
        /// </summary>
        protected IEstimateProvider _provider;
        /// <summary>
        /// Assigned in OnStart from the activity, so it is shared with other fragments of the same
        /// activity that fetch EditItemViewModel the same way; members that read it assume OnStart
        /// has run.
        /// </summary>
        protected EditItemViewModel EditViewModel { get; set; }

        /// <summary>
        /// Sticky: once SaveData sets it to true it stays true for the life of the fragment.
        /// </summary>
        public bool ItemHasChanged { get; protected set; }

        /// <summary>
        /// Selection snapshot taken in OnStart and compared against in OnSketchSelectionChanged.
        /// </summary>
        private List<int> _previousSketchSelections;

        /// <summary>
        /// Called through LoadData; the hooks below are called through SaveData.
        /// </summary>
        protected abstract void LoadItemData();
        protected abstract void SaveItemData();
        protected abstract bool ItemHasChanges();

        public bool IsBackButtonConfirmed
        {
            get
            {
                return _backConfirmed;
            }
        }

        /// <summary>
        /// Sealed so subclasses customise loading and saving only through the abstract hooks.
        /// </summary>
        protected sealed override void LoadData()
        {
            LoadItemData();
        }

        public sealed override void SaveData()
        {
            SaveItemData();
            // Because of the OR short-circuit, once an earlier call found changes, ItemHasChanges
            // is not called again; a later revert of the edits still leaves the flag true.
            ItemHasChanged = ItemHasChanged || ItemHasChanges();
        }

        public override string Title
        {
            get
            {
                return Shared.Res.RS.ITEM;
            }
        }

        public override void OnCreateOptionsMenu(IMenu menu, MenuInflater inflater)
        {
            // A new item gets the add menu, an existing one the delete menu.
            int menuId = EditViewModel.IsAdding ? Resource.Menu.edititem_menu_item_add : Resource.Menu.edititem_menu_item_delete;
            inflater?.Inflate(menuId, menu);
            UpdateToolbar();
        }

        public override void OnAttach(Context context)
        {
            base.OnAttach(context);
            // The host must implement IEstimateProvider; otherwise attaching throws
            // InvalidCastException.
            _provider = context as IEstimateProvider;
            if (_provider == null)
            {
                throw new InvalidCastException("Failed to get the manager provider: " + context?.ToString());
            }
        }

        public override void OnDetach()
        {
            base.OnDetach();
            _provider = null;
        }

        public bool OnMenuItemClick(IMenuItem item)
        {
            switch (item.ItemId)
            {
                case Resource.Id.editItemController_menuItemAdd:
                    // The menu item stays disabled, so a second tap cannot start another add while
                    // the first is pending; the screen closes in OnItemAdded.
                    item.SetEnabled(false);
                    AddItem();
                    return true;
                case Resource.Id.editItemController_menuItemDelete:
                    DeleteItem();
                    return true;
                default:
                    break;
            }
            return false;
        }

        public override void OnResume()
        {
            base.OnResume();

            // If a confirmation dialog was displayed, we want to make sure the click events are correctly wired
            // after a configuration change
            XactMessageDialogFragment confirmSaveDialog = FragmentManager.FindFragmentByTag(ConfirmItemChangesDialogTag) as XactMessageDialogFragment;
            if (confirmSaveDialog != null)
            {
                // Positive adds or saves and then leaves; negative discards and leaves.
                confirmSaveDialog.OnPositiveButton = (Bundle bundle) => { OnConfirmSaveAndBackButton(); };
                confirmSaveDialog.OnNegativeButton = (Bundle bundle) => { OnConfirmBackButton(); };
            }

            XactMessageDialogFragment confirmDeleteDialog = FragmentManager.FindFragmentByTag(ConfirmDeleteItemDialogTag) as XactMessageDialogFragment;
            if (confirmDeleteDialog != null)
            {
                confirmDeleteDialog.OnPositiveButton = (Bundle bundle) => { OnConfirmDeleteItemClick(); };
            }

            // Each observer forwards its value to the manager's view; they are registered again on
            // every resume.
            EditViewModel.Title.Observe(this, title =>
            {
                _provider?.ProvideManager()?.View?.SetDetailsToolbarTitle(title);
            });
            EditViewModel.ItemColor.Observe(this, OnUpdateToolbarColor);
            EditViewModel.ItemColorResource.Observe(this, colorResource =>
            {
                // The resource id is resolved to a color through ContextCompat and then takes the
                // same path as ItemColor.
                Android.Graphics.Color color = new Android.Graphics.Color(ContextCompat.GetColor(Activity, colorResource));
                OnUpdateToolbarColor(color);
            });
            EditViewModel.ItemIcon.Observe(this, iconID =>
            {
                _provider?.ProvideManager()?.View?.SetFabIcon(iconID);
            });
        }

        public override void OnPause()
        {
            base.OnPause();
            // On small screens OnUpdateToolbarColor tints the window background; here that
            // background is replaced by a fixed drawable resource when pausing.
            if (Preferences.Instance.SmallScreen)
            {
                Activity?.Window?.SetBackgroundDrawableResource(2131034304);
            }
            EditViewModel.Title.RemoveObservers(Activity);
            EditViewModel.ItemColor.RemoveObservers(Activity);
            EditViewModel.ItemColorResource.RemoveObservers(Activity);
            EditViewModel.ItemIcon.RemoveObservers(Activity);
        }

        public override void OnStart()
        {
            base.OnStart();

            // The view model is fetched again on every start, so the menu and the observers below
            // always use the current instance.
            EditViewModel = Activity.GetViewModel<EditItemViewModel>();
            EditViewModel.ItemModel.Observe(this, itemModel =>
            {
                // The options menu is turned on only once an item model arrives, after
                // EditViewModel is set, so OnCreateOptionsMenu can read IsAdding.
                HasOptionsMenu = true;
            });

            EditViewModel.OnItemAdded.Observe(this, OnItemAdded);
            EditViewModel.OnItemDeleted.Observe(this, OnItemDeleted);
            EditViewModel.OnItemLoadError.Observe(this, OnItemLoadError);

            // The cast requires the host activity to be a SketchActivity.
            _previousSketchSelections = ((SketchActivity)Activity).CurrentSelections;
        }

        public override void OnStop()
        {
            base.OnStop();
            // Runs before the observers are removed, so the edits of an existing single item are
            // persisted when the screen stops, unless leaving was already settled.
            QuickSaveItem();
            EditViewModel.ItemModel.RemoveObservers(this);
            EditViewModel.OnItemAdded.RemoveObservers(this);
            EditViewModel.OnItemDeleted.RemoveObservers(this);
            EditViewModel.OnItemLoadError.RemoveObservers(this);
        }

        public void UpdateToolbar()
        {
        }

        public void OnUpdateToolbarColor(Android.Graphics.Color tabsColor)
        {
            // Only set the background when on a small screen, otherwise the toolbar will appear to "steal" the color from the tabs below it
            if (Preferences.Instance.SmallScreen)
            {
                Activity?.Window?.SetBackgroundDrawable(new ColorDrawable(tabsColor));
            }

            // The active tab and text colors are both the same fixed gray; only the tab color
            // comes from the item.
            var activeButtonColorResource = Resource.Color.gray_4A;
            var activeButtonColor = ContextCompat.GetColor(Activity, activeButtonColorResource);

            var activeTabColor = new Android.Graphics.Color(activeButtonColor);
            var textColor = new Android.Graphics.Color(activeButtonColor);

            _provider?.ProvideManager()?.View?.UpdateDetailsToolbarColor(activeTabColor, tabsColor, textColor);
        }

        public virtual void OnSketchSelectionChanged(List<int> newSelections)
        {
            // SequenceEqual is order-sensitive: a baseline of [3,5] with a new list of [3,5] gives
            // false, while a new list of [5,3] gives true.
            var selectionsChanged = _previousSketchSelections == null || newSelections == null || !_previousSketchSelections.SequenceEqual(newSelections);//this can occur if we make an invalid selection

            // If either list is null the method returns before storing anything, so the baseline
            // stays the same.
            if (_previousSketchSelections == null || newSelections == null)
                return;

            _previousSketchSelections = newSelections;

            // While editing an existing item, a changed selection closes the editor by pressing
            // back and flushing the fragment transactions at once; while adding, the view model's
            // calculation is updated instead.
            if (!EditViewModel.IsAdding && selectionsChanged)
            {
                ((SketchActivity)Activity).OnBackPressed();
                ((SketchActivity)Activity).ExecutePendingFragmentTransactions();
            }
            else if (selectionsChanged)
            {
                EditViewModel.UpdateCalc();
            }
        }

        public virtual bool OnBackButton()
        {
            // Saving first makes ItemHasChanged reflect the latest edits before the choice below.
            SaveData();

            // Bulk add, bulk edit and single add each ask for confirmation; editing a single item
            // saves without asking. In every branch the method returns true, so the caller treats
            // the back press as handled.
            if (!_backConfirmed && ItemHasChanged)
            {
                if (EditViewModel.IsAdding && EditViewModel.IsBulkItem)
                {
                    // The message is built from NumberOfItems so it states how many items will be
                    // added.
                    XactMessageDialogFragment confirmSaveDialog = XactMessageDialogFragment.CreateDismissing(null, Shared.Res.RS.CONFIRM_ADD_ITEMS(EditViewModel.NumberOfItems), Shared.Res.RS.ADD_ITEMS, Shared.Res.RS.DISCARD_CHANGES, null, null, true);
                    confirmSaveDialog.OnPositiveButton = (Bundle bundle) => { OnConfirmSaveAndBackButton(); };
                    confirmSaveDialog.OnNegativeButton = (Bundle bundle) => { OnConfirmBackButton(); };
                    confirmSaveDialog.Show(FragmentManager, ConfirmItemChangesDialogTag);
                }
                else if (EditViewModel.IsEditing && EditViewModel.IsBulkItem)
                {
                    XactMessageDialogFragment confirmSaveDialog = XactMessageDialogFragment.CreateDismissing(null, Shared.Res.RS.CONFIRM_SAVE_CHANGES, Shared.Res.RS.SAVE, Shared.Res.RS.DISCARD_CHANGES, null, null, true);
                    confirmSaveDialog.OnPositiveButton = (Bundle bundle) => { OnConfirmSaveAndBackButton(); };
                    confirmSaveDialog.OnNegativeButton = (Bundle bundle) => { OnConfirmBackButton(); };
                    confirmSaveDialog.Show(FragmentManager, ConfirmItemChangesDialogTag);
                }
                else if (EditViewModel.IsAdding && EditViewModel.IsSingleItem)
                {
                    XactMessageDialogFragment confirmSaveDialog = XactMessageDialogFragment.CreateDismissing(null, Shared.Res.RS.CONFIRM_ADD_ITEM, Shared.Res.RS.ADD_ITEM, Shared.Res.RS.DISCARD_CHANGES, null, null, true);
                    confirmSaveDialog.OnPositiveButton = (Bundle bundle) => { OnConfirmSaveAndBackButton(); };
                    confirmSaveDialog.OnNegativeButton = (Bundle bundle) => { OnConfirmBackButton(); };
                    confirmSaveDialog.Show(FragmentManager, ConfirmItemChangesDialogTag);
                }
                else
                {
                    // This is the path for editing a single item: it saves, marks leaving as
                    // settled and repeats the back press through the manager, which then reaches
                    // the else branch below.
                    EditViewModel.SaveItem();
                    _backConfirmed = true;
                    _provider?.ProvideManager()?.OnBackButton();
                }
                return true;
            }
            else
            {
                // With no changes, or once leaving is settled, the keyboard is closed, the manager
                // finishes editing, and false lets the caller carry on with its default back
                // handling.
                _backConfirmed = true;
                UiDisplayUtil.CloseSoftKeyboard(Context, View);
                _provider?.ProvideManager()?.FinishEditingItem();
                return false;
            }
        }

        private void OnConfirmSaveAndBackButton()
        {
            // When adding, the screen closes later in OnItemAdded after the add completes; when
            // editing, it saves and leaves at once.
            if (EditViewModel.IsAdding)
            {
                AddItem();
            }
            else
            {
                SaveItem();
                _backConfirmed = true;
                _provider?.ProvideManager()?.OnBackButton();
            }
        }

        private void OnConfirmBackButton()
        {
            // Discarding marks leaving as settled, so the back press repeated through the manager
            // does not prompt again and QuickSaveItem skips saving.
            _backConfirmed = true;
            _provider?.ProvideManager()?.OnBackButton();
        }

        public void QuickSaveItem()
        {
            // Runs only for an existing single item whose exit has not been settled.
            if (!EditViewModel.IsAdding && !EditViewModel.IsBulkItem && !_backConfirmed)
            {
                // We want to save regardless of the ItemHasChanges - because the item might not be marked as changed
                // but it won't actually be loaded in the sketch if it doesn't already exist
                SaveData();
                // SaveData lets the hooks write their fields before the view model persists the
                // item; SaveItem sets _backConfirmed, so later stops skip this block.
                SaveItem();
            }
        }

        public void SaveItem()
        {
            EditViewModel.SaveItem();
            // Marking leaving as settled stops a later back press from asking about the changes
            // that were just saved.
            _backConfirmed = true;
        }

        /**** Add Item ****/
        public void AddItem()
        {
            // The progress dialog cannot be cancelled; it stays up until OnItemAdded finds it by
            // tag and dismisses it.
            XactProgressDialogFragment progressDialog = XactProgressDialogFragment.Create(XactProgressDialogFragment.ProgressStyle.IndeterminateWheel, Shared.Res.RS.SAVING,
                0, false);
            progressDialog.Cancelable = false;
            progressDialog.Show(FragmentManager, AddingItemsDialogTag);
            // Hook data is saved first so the view model adds the item with the latest edits.
            SaveData();
            EditViewModel.AddItem();
        }

        private void OnItemAdded(IAddItemResult addItemResult)
        {
            var snackbar = _provider?.ProvideManager()?.View?.GetSnackbarRootView();

            // A transfer item takes a separate snackbar overload. Otherwise a snackbar appears
            // only when reference ids were added, and a failure also shows an error message with
            // the error count, so a partial add can show both.
            if (addItemResult.TransferItemToAdd != null)
                ItemUtil.ShowItemSnackbar(ItemUtil.SnackbarMessageType.ItemAdded, addItemResult.TransferItemToAdd, addItemResult.AddSuccess, addItemResult.AddedItems, addItemResult.AddedRefItemIds, Activity, snackbar);
            else
            {
                if (addItemResult.AddedRefItemIds?.Any() == true)
                    ItemUtil.ShowItemSnackbar(ItemUtil.SnackbarMessageType.ItemAdded, addItemResult.AddedItems, addItemResult.AddedRefItemIds, Activity, snackbar);
                
                if (!addItemResult.AddSuccess)
                    ItemUtil.ShowItemsErrorMessage(Activity, addItemResult.ErrorIds.Count);
            }

            (Activity as IItemChangeListener).OnItemAdded(addItemResult.AddedRefItemIds?.ToList() ?? new List<int>());

            // The screen is closed whether or not the add succeeded.
            _backConfirmed = true;
            _provider?.ProvideManager()?.OnBackButton();
            (FragmentManager.FindFragmentByTag(AddingItemsDialogTag) as XactProgressDialogFragment)?.Dismiss();
        }

        /**** Delete Item ****/

        public void DeleteItem()
        {
            // A single item and a bulk selection get different confirmation texts; the bulk text
            // includes the item count. If the item is neither, no dialog is shown.
            if (EditViewModel.IsSingleItem)
            {
                XactMessageDialogFragment confirmDeleteDialog = XactMessageDialogFragment.CreateDismissing(null, Shared.Res.RS.MSG_CONFIRM_REMOVE_ITEM, Shared.Res.RS.LBL_REMOVE, Shared.Res.RS.CANCEL, null, null, true);
                confirmDeleteDialog.OnPositiveButton = (Bundle bundle) => { OnConfirmDeleteItemClick(); };
                confirmDeleteDialog.Show(FragmentManager, ConfirmDeleteItemDialogTag);
            }
            else if (EditViewModel.IsBulkItem)
            {
                XactMessageDialogFragment confirmDeleteDialog = XactMessageDialogFragment.CreateDismissing(null, Shared.Res.RS.BULK_EDIT_TITLE(EditViewModel.NumberOfItems), Shared.Res.RS.LBL_REMOVE, Shared.Res.RS.CANCEL, null, null, true);
                confirmDeleteDialog.OnPositiveButton = (Bundle bundle) => { OnConfirmDeleteItemClick(); };
                confirmDeleteDialog.Show(FragmentManager, ConfirmDeleteItemDialogTag);
            }
        }

        private void OnConfirmDeleteItemClick()
        {
            EditViewModel.DeleteItem();
        }

        private void OnItemDeleted(IDeleteItemResult deleteItemResult)
        {
            // On success, flooring is checked and the screen closes. The error message is checked
            // separately, so a success that also carries a message shows the toast too.
            if (deleteItemResult.DeleteSuccess)
            {
                RemoveFlooringIfNecessary();

                _backConfirmed = true;
                _provider?.ProvideManager()?.OnBackButton();
            }
            if (deleteItemResult.ErrorMessage != null)
            {
                UiDisplayUtil.MakeCenteredToast(Activity, deleteItemResult.ErrorMessage, ToastLength.Long).Show();
            }
        }

        private void OnItemLoadError(string errorMessage)
        {
            UiDisplayUtil.MakeCenteredToast(Activity, errorMessage, ToastLength.Long).Show();
        }

        private void RemoveFlooringIfNecessary()
        {
            var workspaceController = ModelManager.CurrentProjectModel.WorkspaceController;
            // Skipped when there is no workspace controller; otherwise a failed CheckFlooring
            // sends a local "RemoveFlooring" broadcast within the app.
            if (workspaceController != null && !workspaceController.CheckFlooring())
            {
                LocalBroadcastManager.GetInstance(Activity).SendBroadcast(new Intent("RemoveFlooring"));
            }
        }
    }
}
