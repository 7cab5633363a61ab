/*
 * Holds the estimate screen's navigation state (item perspective, selected navigation tag, edit
 * sub-screen tag and overview flag) and routes user actions to the navigator and the connected
 * view. The constructor reads this state from a bundle, and SaveState writes it back under the
 * same keys, so a recreated manager resumes where it stopped. View is null until OnConnect and
 * again after OnDisconnect; view calls here use null-conditional access, so they do nothing while
 * no view is attached. Most actions come in pairs: an Enter or Edit method switches the
 * perspective and launches a screen through the navigator, and a Finish method returns to the
 * EditItem or Main perspective.
 */
using System.Collections.Generic;
using Android.OS;
using Shared.Project;
using EldeRex.AndroidShared.Interfaces;
using EldeRex.Estimate.Interfaces;
using Ixrerio.Busi.Transfer;

namespace EldeRex.Estimate.Managers
{
    /// <summary>
    /// Subclasses supply the layout and container ids, back-button handling, the default screen and
    /// the list of edit sub-screens.
    /// </summary>
    public abstract class BaseEstimateManager : IEstimateManager, IViewChangeListener
    {
        /// <summary>
        /// Last perspective passed to SetPerspective. Subclasses re-apply it on connect, and
        /// ExitItemSelectionMode re-applies it after the view was temporarily blanked.
        /// </summary>
        protected   ItemPerspective     _perspective;
        /// <summary>
        /// Tag of the selected navigation item. OnNavigationItemSelected compares against it so
        /// that reselecting the same item does not relaunch the screen.
        /// </summary>
        protected   string              _navTag;
        /// <summary>
        /// Tag of the current edit sub-screen, used the same way by OnSubViewChanged.
        /// FinishEditingItem empties it so the next sub-view change always launches.
        /// </summary>
        protected   string              _editTag;
        /// <summary>
        /// Set by EnterOverview and cleared by ExitOverview. It is saved in the bundle, and
        /// subclasses read it to decide whether to animate through the overview.
        /// </summary>
        protected   bool                _inOverview;

        /// <summary>
        /// Bundle keys shared by the constructor and SaveState. Renaming one makes a previously
        /// saved bundle restore the default for that field.
        /// </summary>
        private const string ItemPerspectiveKey = "BaseEsimateManager.ItemPerspective";
        private const string ItemNavTagKey      = "BaseEstimateManager.ItemNavTagKey";
        private const string ItemEditTagKey     = "BaseEstimateManager.ItemEditTagKey";
        private const string InOverviewKey      = "BaseEstimateManager.InOverview";
        /// <summary>
        /// Item being edited. It is set on connect and by EditItem, and it is dropped by
        /// ClearState.
        /// </summary>
        private IRetainTransferItemStorage _itemStorage;

        public IEstimateView                        View { get; private set; }
        public IEstimateNavigator                   Navigator { get; }
        public abstract int                         ContentHolderResId { get; }
        public abstract int                         LayoutResId { get; }
        protected IProjectModel                     CurrentProjectModel { get; private set; }
        protected abstract bool                     HasInventoryViewAvailable { get; }

        public BaseEstimateManager(IEstimateNavigator navigator, Bundle bundle, IProjectModel projectModel)
        {
            // ContainsKey is checked because GetInt returns 0 for a missing key, and casting that
            // 0 would not give Main.
            _perspective    = (bundle != null && bundle.ContainsKey(ItemPerspectiveKey)) ? (ItemPerspective)bundle.GetInt(ItemPerspectiveKey) : ItemPerspective.Main;
            // A null bundle and a missing key both end up as an empty string.
            _navTag         = bundle?.GetString(ItemNavTagKey, string.Empty) ?? string.Empty;
            _editTag        = bundle?.GetString(ItemEditTagKey, string.Empty) ?? string.Empty;
            _inOverview     = bundle?.GetBoolean(InOverviewKey) ?? false;
            Navigator       = navigator;
            CurrentProjectModel = projectModel;
        }

        public virtual void OnConnect(IEstimateView view, IRetainTransferItemStorage itemStorage)
        {
            View                = view;
            _itemStorage        = itemStorage;
            // Runs after View is assigned, because it pushes the restored navigation tag and the
            // listener into that view.
            RestoreViewState();
        }

        public virtual void OnDisconnect()
        {
            // The listener is removed before the view is dropped, so the detached view stops
            // calling back into this manager.
            View?.SetViewChangeListener(null);
            View = null;
        }

        public virtual void SaveState(Bundle outState)
        {
            // Navigator state goes into the same bundle first. outState is dereferenced directly,
            // so it must not be null.
            Navigator?.OnSaveState(outState);
            outState.PutInt(ItemPerspectiveKey, (int)_perspective);
            outState.PutString(ItemNavTagKey, _navTag);
            outState.PutString(ItemEditTagKey, _editTag);
            outState.PutBoolean(InOverviewKey, _inOverview);
        }

        public void EnterItemSelectionMode()
        {
            var currentFrag = Navigator?.CurrentDetailsFragment;
            // Blanks the view directly instead of calling SetPerspective, which leaves
            // _perspective intact so ExitItemSelectionMode can restore it.
            View?.SetNonePerspective();
            (currentFrag as IActionBarLoader)?.LoadItemSelectedActionBar();
            // Invalidated last, so the toolbars redraw with the action bar the fragment just
            // loaded.
            View?.InvalidateToolbars();
        }

        public void ExitItemSelectionMode()
        {
            var currentFrag = Navigator?.CurrentDetailsFragment;
            SetPerspective(_perspective);
            (currentFrag as IActionBarLoader)?.LoadActionBar();
            View?.InvalidateToolbars();
        }

        /// <summary>
        /// itemStorage must not be null because IsBulkItem is read without a check. A bulk item
        /// gets the EditBulkItems perspective, and the second argument to LaunchItemOverviewScreen
        /// is true.
        /// </summary>
        public virtual void EditItem(IRetainTransferItemStorage itemStorage)
        {
            _itemStorage = itemStorage;
            if (itemStorage.IsBulkItem)
            {
                SetPerspective(ItemPerspective.EditBulkItems);
                Navigator?.LaunchItemOverviewScreen(itemStorage.IsAdding, true);
            }
            else
            {
                SetPerspective(ItemPerspective.EditItem);
                Navigator?.LaunchItemOverviewScreen(itemStorage.IsAdding);
            }
        }

        public void FinishEditingItem()
        {
            // Finishes the stored item before switching back to Main, then resets the details
            // toolbar so the next edit starts without the old icon, image or colour.
            _itemStorage?.FinishEditingItem();
            SetPerspective(ItemPerspective.Main);

            // reset the view for next time
            View?.SetDetailsToolbarIcon(null);
            View?.SetDetailsToolbarImage(null);
            View?.UpdateDetailsToolbarColor(Resource.Color.toolbar_background);
            // An empty tag means the next OnSubViewChanged call with any real tag is treated as a
            // change.
            _editTag = string.Empty;
        }

        public void EditItemPrice(string activity)
        {
            // Price editing, similar-item search, voice notes and text notes all hide navigation
            // with NavigationNone. Their Finish methods return to EditItem, not to the perspective
            // that was active before.
            SetPerspective(ItemPerspective.NavigationNone);
            Navigator?.LaunchPriceEditScreen(activity);
        }

        public void FinishEditingPrice()
        {
            SetPerspective(ItemPerspective.EditItem);
        }

        public void SearchSimilarItems(string searchTerm)
        {
            SetPerspective(ItemPerspective.NavigationNone);
            View?.SetDetailsToolbarIcon(null);
            Navigator?.LaunchSimilarItems(searchTerm);
        }

        public void FinishSearchingSimilarItems()
        {
            SetPerspective(ItemPerspective.EditItem);
        }

        public void EnterVoiceNotes(TransferItemDoc itemDoc = null)
        {
            SetPerspective(ItemPerspective.NavigationNone);

            // A null document means a new voice note is created instead of an existing one being
            // opened.
            if (itemDoc == null)
                Navigator?.LaunchCreateItemVoiceNote();
            else
                Navigator?.LaunchItemVoiceNote(itemDoc);
        }

        public void FinishVoiceNotes()
        {
            SetPerspective(ItemPerspective.EditItem);
        }

        public void EnterItemTextNote(TransferItemDoc itemDoc = null)
        {
            SetPerspective(ItemPerspective.NavigationNone);
            Navigator?.LaunchTextNote(itemDoc);
        }

        public void FinishItemTextNote()
        {
            SetPerspective(ItemPerspective.EditItem);
        }

        public virtual void FindRelatedItems(string catSel, string catDocCode)
        {
            SetPerspective(ItemPerspective.Main);
            View?.OnOpenRelatedItems();
            // The third argument is fixed at true here; the drawer subclass passes its own
            // details-showing flag.
            Navigator?.LaunchRelatedItem(catSel, catDocCode, true);
        }
        
        public virtual void EnterInventoryNote(int RefItemID, IEnumerable<int> currentlySelectedGroups)
        {
            SetPerspective(ItemPerspective.Main);
            View?.OnOpenInventoryNote();
            Navigator?.LaunchInventoryNote(RefItemID, currentlySelectedGroups);
        }

        /// <summary>
        /// Resets both tags to null (not to the constructor's empty string) and clears the
        /// navigator's back history and the item history. Subclasses extend it and return its
        /// result, which is always true here.
        /// </summary>
        public virtual bool ClearState()
        {
            _editTag = null;
            _navTag = null;
            View?.SetNavItemByTag(_navTag);
            Navigator?.ClearOnBack();
            _itemStorage?.ClearItemHistory();
            _itemStorage = null;
            return true;
        }

        public virtual int? EnterOverview()
        {
            // Without a navigator nothing changes and null is returned. With a navigator the flag
            // is set even when no view is attached, and the result is then null.
            if (Navigator != null)
            {
                _inOverview = true;
                return View?.EnterOverview(Navigator.OverviewId);
            }
            return null;
        }

        public virtual int? ExitOverview()
        {
            if (Navigator != null)
            {
                _inOverview = false;
                return View?.ExitOverview(Navigator.OverviewId);
            }
            return null;
        }      
        
        public virtual void EnterSelectMacro(List<TransferItemDoc> selectedItems, bool addCurrentToStack = true)
        {
            Navigator?.LaunchSelectMacro(selectedItems, addCurrentToStack);
        }

        public void InvalidateToolbars()
        {
            View?.InvalidateToolbars();
        }

        /// <summary>
        /// Stores the perspective, then drives the view. Perspectives without a case fall to
        /// default and only update the field. The Main case reads CurrentProjectModel without a
        /// null check.
        /// </summary>
        protected void SetPerspective(ItemPerspective perspective)
        {
            _perspective = perspective;
            switch (perspective)
            {
                default:
                    break;
                case ItemPerspective.NavigationNone:
                    View?.SetNonePerspective();
                    break;
                case ItemPerspective.Main:
                    // For an IsXactContentsInstance project, Main shows the same blank perspective
                    // as NavigationNone instead of the main details.
                    if (CurrentProjectModel.IsXactContentsInstance)
                        View?.SetNonePerspective();
                    else
                        View?.SetMainDetailsPerspective();
                    break;
                case ItemPerspective.EditItem:
                    View?.SetEditItemPerspective();
                    break;
                case ItemPerspective.EditBulkItems:
                    View?.SetEditBulkItemsPerspective();
                    break;
                case ItemPerspective.Empty:
                    View?.SetEmptyViewPerspective();
                    break;
            }
        }

        private void RestoreViewState()
        {
            // Inventory availability comes from the subclass and the second flag from user rights.
            // The listener is attached only after the restored navigation item is set, the same
            // order SketchManager.ToggleDetails keeps when it resets the tag.
            View?.SetupItemPerspective(HasInventoryViewAvailable, Shared.Util.UserRightsUtil.HasPurchasedXactContents);
            View?.SetNavItemByTag(_navTag);
            View?.SetViewChangeListener(this);
        }

        /// <summary>
        /// The generic details tag is swapped for the bulk-details tag when the stored item is
        /// bulk; a null storage counts as not bulk. For example, "ItemDetailsFragment" with bulk
        /// storage launches the bulk fragment once, and a second identical call does nothing
        /// because _editTag already matches.
        /// </summary>
        public void OnSubViewChanged(string tag)
        {
            switch(tag)
            {
                case "ItemDetailsFragment":
                    if(_itemStorage?.IsBulkItem??false)
                    {
                        tag = "com.fendanex.jalterel.fragments.BulkItemDetailsFragment";
                    }
                    break;
            }
            if(_editTag != tag)
            {
                _editTag = tag;
                Navigator?.ChangeSubScreen(tag);
            }
        }

        /// <summary>
        /// Same duplicate check as OnSubViewChanged, but against the navigation tag.
        /// </summary>
        public void OnNavigationItemSelected(string tag)
        {
            if (_navTag != tag)
            {
                _navTag = tag;
                Navigator?.ChangeSubScreen(tag);
            }
        }        

        public abstract void ToggleDetails();
        public abstract void SetupDefault();

        public abstract void OnBackButton();
        public abstract void OnSecondaryBackButton();
        /// <summary>
        /// Returns one (title, tag, id) tuple per edit sub-screen. The "ItemDetailsFragment" tag is
        /// the one OnSubViewChanged maps for bulk items.
        /// </summary>
        protected abstract List<(string title, string tag, int id)> GetEditItemPerspective();
    }
}
