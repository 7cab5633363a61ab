/*
 * Hosts the project estimate screen in either a list or a sketch layout and relays events to the
 * master and detail fragments its estimate manager's navigator currently shows. Creation waits
 * until shared statics are ready; until then the saved state is kept in the intent, and
 * FinishCreate runs later from LaunchFragmentFromDeath. A factory-built manager for the selected
 * view chooses the layout, toolbars and navigator, and a perspective model wraps that navigator.
 * Switching modes removes the old fragments and views, disconnects, and rebuilds everything
 * without saved state. Menus are built and prepared per toolbar by the fragment shown there, and
 * permission results are rebroadcast locally.
 */
using System;
using Android.App;
using Android.Content;
using Android.Content.PM;
using Android.OS;
using Android.Runtime;
using Android.Views;
using Android.Widget;
using System.Collections.Generic;
using System.Linq;
using EldeRex.AndroidShared;
using EldeRex.AndroidShared.Permissions;
using EldeRex.AndroidShared.Project;
using EldeRex.AndroidShared.Utilities;
using EldeRex.Estimate.Factories;
using EldeRex.Estimate.Interfaces;
using EldeRex.Items;
using EldeRex.Sketch.Fragments;
using EldeRex.Sketch.Interfaces;
using Fragment = Android.Support.V4.App.Fragment;
using FragmentTransaction = Android.Support.V4.App.FragmentTransaction;
using Android.Support.V4.Content;
using Android.Support.V7.App;
using ActionBar = Android.Support.V7.App.ActionBar;
using Toolbar = Android.Support.V7.Widget.Toolbar;
using EldeRex.AndroidShared.Extensions;
using Color = Android.Graphics.Color;
using Shared.Logging;
using EldeRex.Estimate;
using Ixrerio.Busi.Transfer;
using EldeRex.Items.ItemDetails.ViewModels;
using Shared;
using Shared.IoC;
using EldeRex.Sketch.SelectionMenus.Preferences;
using static EldeRex.Items.Inventory.InventoryNoteFragment;

namespace EldeRex.Sketch
{
    [Activity(
        WindowSoftInputMode = SoftInput.AdjustPan | SoftInput.StateAlwaysHidden
        )]
    public class SketchActivity : BaseEditProjectActivity, IOnSketchSelectionChangedListener, IPermissionHost, IEstimateProvider, IItemChangeListener, ISnackBarUndo, IActionBarHolder, View.IOnClickListener, IUndoItemAdd, IOnItemsAddedListener, IOnSketchDocumentChangedListener, ISketchViewPerspectiveModelProvider, IInventoryNoteFragmentListener
    {
        #region Constants And Variables
        public const string ActivityPackage = "com.fendanex.jalterel.SketchActivity";
        public const string StartFragment = "com.fendanex.jalterel.SketchActivityStartFragment";
        /// <summary>
        /// Bundle key for CurrentSelections, written in OnSaveInstanceState and read back in
        /// OnCreate.
        /// </summary>
        public const string CurrentSelectionsKey = "CURRENT_SELECTIONS";

        /// <summary>
        /// Request codes matched in OnActivityResult; any other code is ignored there.
        /// </summary>
        private const int SketchCamRequestCode = 10;
        private const int ManageProjectRequestCode = 1492;

        /// <summary>
        /// These three are replaced together by CreateEstimateManager, and most forwarding below
        /// goes through _manager.Navigator.
        /// </summary>
        private IEstimateManager _manager;
        private IEstimateView _estimateView;
        private SketchViewPerspectiveModel _sketchModel;
        #endregion

        #region Public Variables
        /// <summary>
        /// Group ids last reported to OnSketchSelectionChanged. They are kept across recreation as
        /// an int array and are null when nothing was saved.
        /// </summary>
        public List<int> CurrentSelections { get; set; }

        public Bundle FragmentUIState { get; set; } //this stores the fragment's UI state, So when the sketch
                                                    //becomes visible after closing sketchcam, it can return the previous sketch UI
        #endregion

        #region Override Methods
        protected override int LayoutResource => Resource.Layout.SketchActivity;
       

        protected override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);
            // The null-conditional chain leaves CurrentSelections null on a first launch or when
            // no array was stored.
            this.CurrentSelections = savedInstanceState?.GetIntArray(CurrentSelectionsKey)?.ToList();
            if (InitializationHelper.AreStaticsReady())
            {
                FinishCreate(savedInstanceState);
            }
            else
            {
                // Keep the saved state in the intent under the base class key while creation waits
                // for the statics.
                this.Intent.PutExtra(SavedStateKey, savedInstanceState);
            }
        }

        public IEstimateManager ProvideManager()
        {
            return _manager;
        }

        public SketchViewPerspectiveModel ProvidePerspectiveModel()
        {
            return _sketchModel;
        }

        /// <summary>
        /// Records the new mode and logs ListView for the list choice, Sketch for any other value.
        /// It then rebuilds the manager, which starts from SetupDefault because no saved state is
        /// passed.
        /// </summary>
        public void LoadNewManagerInstance(SelectedEstimateView managerToLoad)
        {
            _selectedEstimateView = managerToLoad;
            ProjectLogger.ChangedEstimationMode(managerToLoad == SelectedEstimateView.ListView
                ? EstimationMode.ListView
                : EstimationMode.Sketch);
            ReloadEstimateManager();
        }

        private void FinishCreate(Bundle savedInstanceState)
        {
            // The manager must exist before the drawer toggle reads its toolbar and before
            // ConnectEstimateView hands it the view.
            CreateEstimateManager(savedInstanceState);
            CreateDrawerToggle(_estimateView?.MasterToolbar, this);
            LoadData(savedInstanceState);
            var itemModel = this.GetViewModel<EditItemViewModel>();
            ConnectEstimateView(itemModel);

            // Both observers route to the OnItemChanged overloads: a batch sends group ids, and a
            // single item sends its RefItemID with the item.
            itemModel.OnItemsChanged.Observe(this, OnItemChanged);
            itemModel.OnItemChanged.Observe(this, (TransferItemDoc item) => OnItemChanged(item.RefItemID, item));
        }

        private void ReloadEstimateManager()
        {
            // RemoveContentView still needs the old manager's navigator and content holder, so it
            // runs first. The old manager is then disconnected before CreateEstimateManager
            // replaces it.
            RemoveContentView();
            DisconnectEstimateView();
            CreateEstimateManager(null);
            CreateDrawerToggle(_estimateView?.MasterToolbar, this);
            ConnectEstimateView(this.GetViewModel<EditItemViewModel>());
        }

        protected void CreateEstimateManager(Bundle savedInstanceState)
        {
            var logger = IoCContainer.Instance.Resolve<IMobileLogger>();
            var factory = new EstimateManagerFactory(ModelManager.CurrentProjectModel, logger);
            _manager =
                factory.CreateEstimateManager(_selectedEstimateView, Preferences.Instance, SupportFragmentManager,
                    savedInstanceState);
            // The manager picks both the container and the layout. Inflating with attachToRoot
            // false and then calling AddView attaches the view once.
            var holder = FindViewById<ViewGroup>(_manager.ContentHolderResId);
            View view = LayoutInflater.Inflate(_manager.LayoutResId, holder, false);
            holder.AddView(view);
            // The as cast yields null if the inflated root does not implement IEstimateView, which
            // is why later uses go through ?..
            _estimateView = view as IEstimateView;
            _sketchModel = new SketchViewPerspectiveModel(_manager.Navigator);
            // Restored from the same bundle as the manager, which is null on a fresh start or a
            // mode switch.
            _sketchModel.RestoreState(savedInstanceState);
            SetSupportActionBar(_estimateView?.MasterToolbar);
            SupportActionBar.SetDisplayHomeAsUpEnabled(true);
            SupportActionBar.SetHomeButtonEnabled(true);

            // Defaults are applied only when no state was passed, so a restored screen keeps what
            // the manager restored.
            if (savedInstanceState == null)
            {
                _manager.SetupDefault();
            }
        }

        protected override void OnDestroy()
        {
            base.OnDestroy();
            // Disconnects only under the same condition OnCreate uses before building and
            // connecting the manager.
            if (InitializationHelper.AreStaticsReady())
            {
                DisconnectEstimateView();
            }
        }

        //save the data on orientation change
        protected override void OnSaveInstanceState(Bundle outState)
        {
            // The manager, the perspective model and the selections each write their own entries
            // into the bundle before the base class saves.
            _manager?.SaveState(outState);
            _sketchModel?.SaveState(outState);
            outState.PutIntArray(CurrentSelectionsKey, this.CurrentSelections?.ToArray());
            base.OnSaveInstanceState(outState);
        }

        /// <summary>
        /// SketchCam returning Ok marks the intro video as shown and restarts SketchCam flagged as
        /// coming from the video. A return from project management refreshes the total whatever the
        /// result.
        /// </summary>
        protected override void OnActivityResult(int requestCode, [GeneratedEnum] Result resultCode, Intent data)
        {
            base.OnActivityResult(requestCode, resultCode, data);

            switch (requestCode)
            {
                case SketchCamRequestCode:
                    if (resultCode == Result.Ok)
                    {
                        Preferences.Instance.SketchCamVideoShown = true;
                        SketchEditView.StartSketchCam(this, fromVideo: true);
                    }
                    break;

                case ManageProjectRequestCode:
                    RefreshTotal();
                    break;
            }
        }

        public override void OnClick(View v)
        {
            string backcode = Resources.GetString(Resource.String.back);
            // A tap whose content description equals the localized back string goes to the
            // manager's secondary back handling; all other clicks go to the base handler.
            if (v.ContentDescription == backcode)
            {
                _manager?.OnSecondaryBackButton();
                return;
            }
            base.OnClick(v);
        }

        public override bool OnCreateOptionsMenu(IMenu menu)
        {
            Fragment masterfragment = _manager?.Navigator?.CurrentMasterFragment;
            Toolbar mastertoolbar = _estimateView?.MasterToolbar;
            Fragment detailfragment = _manager?.Navigator?.CurrentDetailsFragment;
            Toolbar detailtoolbar = _estimateView?.DetailToolbar;

            // The activity menu itself is cleared; the items live on the two toolbars, each filled
            // from the fragment it belongs to. True is returned even when toolbars or fragments
            // are missing.
            menu?.Clear();

            CreateToolbarOptionsFromFragment(mastertoolbar, masterfragment);
            CreateToolbarOptionsFromFragment(detailtoolbar, detailfragment);

            return true;
        }

        public override bool OnPrepareOptionsMenu(IMenu menu)
        {
            Fragment masterFragment = _manager?.Navigator?.CurrentMasterFragment;
            Toolbar masterToolbar = _estimateView?.MasterToolbar;
            Fragment detailFragment = _manager?.Navigator?.CurrentDetailsFragment;
            Toolbar detailToolbar = _estimateView?.DetailToolbar;

            PrepareToolbarOptions(masterToolbar?.Menu, masterFragment);
            PrepareToolbarOptions(detailToolbar?.Menu, detailFragment);

            return true;
        }

        /// <summary>
        /// Does nothing unless both the toolbar menu and the fragment exist. A fragment without an
        /// options menu still has its toolbar cleared, leaving it empty. Only fragments with a menu
        /// become the toolbar's item-click listener, and that cast gives null when the fragment
        /// does not implement it.
        /// </summary>
        private void CreateToolbarOptionsFromFragment(Toolbar toolbar, Fragment fragment)
        {
            var menu = toolbar?.Menu;
            if (menu != null && fragment != null)
            {
                //Clear existing SearchListener views from the menu so we dont have multiple.
                (fragment as ISearchView)?.RemoveSearchListener();
                menu?.Clear();

                if (fragment.HasOptionsMenu)
                {
                    fragment.OnCreateOptionsMenu(menu, MenuInflater);
                    toolbar.SetOnMenuItemClickListener(fragment as Toolbar.IOnMenuItemClickListener);
                }
            }
        }

        private void PrepareToolbarOptions(IMenu menu, Fragment fragment)
        {
            if (menu != null && fragment != null)
            {
                fragment.OnPrepareOptionsMenu(menu);
            }
        }

        /// <summary>
        /// All three panel hooks route into the options-menu overrides, so toolbars are rebuilt and
        /// prepared the same way whichever callback the framework uses.
        /// </summary>
        public override bool OnPreparePanel(int featureId, View view, IMenu menu)
        {
            return OnPrepareOptionsMenu(menu);
        }

        protected override bool OnPrepareOptionsPanel(View view, IMenu menu)
        {
            return OnPrepareOptionsMenu(menu);
        }

        public override bool OnCreatePanelMenu(int featureId, IMenu menu)
        {
            return OnCreateOptionsMenu(menu);
        }

        /// <summary>
        /// Completes the deferred creation after the base relaunch; no saved state is passed, so
        /// the manager starts from its defaults.
        /// </summary>
        public override void LaunchFragmentFromDeath()
        {
            base.LaunchFragmentFromDeath();
            FinishCreate(null);
        }

        public override void OnBackPressed()
        {
            // Back handling is left to the manager, and the base OnBackPressed is not called here.
            _manager?.OnBackButton();
        }

        public void ExecutePendingFragmentTransactions()
        {
            SupportFragmentManager?.ExecutePendingTransactions();
        }

        public SelectedEstimateView GetCurrentEstimateMode()
        {
            return _selectedEstimateView;
        }

        /// <summary>
        /// Wraps the results in an intent and sends it through LocalBroadcastManager, so receivers
        /// registered in this process get the outcome.
        /// </summary>
        private void BroadcastResults(int requestCode, string[] permissions, [GeneratedEnum] Permission[] grantResults)
        {
            var perm = new XactPermissionResults(requestCode, permissions, grantResults);
            LocalBroadcastManager.GetInstance(this).SendBroadcast(perm.ToIntent());
        }
        #endregion

        #region Private Methods
        //connect the manager to the view
        private void ConnectEstimateView(IRetainTransferItemStorage itemStorage)
        {
            _estimateView?.SetActionBarHolder(this);
            _manager?.OnConnect(_estimateView, itemStorage);
        }

        //disconnect the manager from the view
        private void DisconnectEstimateView()
        {
            _manager?.OnDisconnect();
            _estimateView?.SetActionBarHolder(null);
        }

        //remove content view
        private void RemoveContentView()
        {
            FragmentTransaction trans = this.SupportFragmentManager.BeginTransaction();
            // Null entries in CurrentFragments are skipped, and all removals are committed as one
            // transaction.
            foreach (Fragment frag in _manager?.Navigator?.CurrentFragments)
            {
                if (frag != null)
                {
                    trans.Remove(frag);
                }
            }
            trans.Commit();
            // The holder is emptied so the next inflate in CreateEstimateManager adds into a clean
            // container.
            var rootframe = FindViewById<ViewGroup>(_manager.ContentHolderResId);
            rootframe.RemoveAllViews();
        }
        #endregion

        /// <summary>
        /// Pushes the selection to the project's item notifier, stores it, then tells the details
        /// fragment before the master. A fragment lacking the listener interface is skipped.
        /// </summary>
        public void OnSketchSelectionChanged(List<int> newSelections)
        {
            ModelManager.CurrentProjectModel.ItemModelFactory.ItemsEntryNotifier.UpdateSelectedGroups(newSelections);
            this.CurrentSelections = newSelections;
            (_manager?.Navigator?.CurrentDetailsFragment as IOnSketchSelectionChangedListener)
                ?.OnSketchSelectionChanged(newSelections);
            (_manager?.Navigator?.CurrentMasterFragment as IOnSketchSelectionChangedListener)?
                .OnSketchSelectionChanged(newSelections);
        }

        /// <summary>
        /// The master fragment is told first, then the details fragment; either is skipped when it
        /// does not implement IItemChangeListener.
        /// </summary>
        public void OnItemChanged(int refId, TransferItemDoc newTransferItem)
        {
            (_manager?.Navigator?.CurrentMasterFragment as IItemChangeListener)?.OnItemChanged(refId, newTransferItem);
            (_manager?.Navigator?.CurrentDetailsFragment as IItemChangeListener)?
                .OnItemChanged(refId, newTransferItem);
        }

        public void OnItemChanged(List<int> groupIds)
        {
            (_manager?.Navigator?.CurrentMasterFragment as IItemChangeListener)?.OnItemChanged(groupIds);
            (_manager?.Navigator?.CurrentDetailsFragment as IItemChangeListener)?.OnItemChanged(groupIds);
        }

        public void OnItemAdded(List<int> groupIds)
        {
            (_manager?.Navigator?.CurrentMasterFragment as IItemChangeListener)?.OnItemAdded(groupIds);
            (_manager?.Navigator?.CurrentDetailsFragment as IItemChangeListener)?.OnItemAdded(groupIds);
        }

        /// <summary>
        /// These forwarders dereference _manager without ?., so they must only run once the manager
        /// has been created.
        /// </summary>
        public void UndoPaste()
        {
            (_manager.Navigator?.CurrentMasterFragment as ISnackBarUndo)?.UndoPaste();
            (_manager.Navigator?.CurrentDetailsFragment as ISnackBarUndo)?.UndoPaste();
        }

        public void UndoItemsAdded(List<TransferItemDoc> addedItems)
        {
            (_manager.Navigator?.CurrentMasterFragment as IUndoItemAdd)?.UndoItemsAdded(addedItems);
            (_manager.Navigator?.CurrentDetailsFragment as IUndoItemAdd)?.UndoItemsAdded(addedItems);
        }

        public void OnItemsAdded(List<string> itemCodes)
        {
            (_manager.Navigator?.CurrentMasterFragment as IOnItemsAddedListener)?.OnItemsAdded(itemCodes);
            (_manager.Navigator?.CurrentDetailsFragment as IOnItemsAddedListener)?.OnItemsAdded(itemCodes);
        }

        public void OnSketchDocumentChanged()
        {
            (_manager.Navigator?.CurrentMasterFragment as IOnSketchDocumentChangedListener)
                ?.OnSketchDocumentChanged();
            (_manager.Navigator?.CurrentDetailsFragment as IOnSketchDocumentChangedListener)
                ?.OnSketchDocumentChanged();
        }

        public AppCompatActivity GetHostActivity()
        {
            return this;
        }

        #region Permissions
        public void PermissionsResult(int requestCode, string[] permissions, Permission[] grantResults)
        {
            BroadcastResults(requestCode, permissions, grantResults);
        }

        public override void OnRequestPermissionsResult(int requestCode, string[] permissions, Permission[] grantResults)
        {
            BroadcastResults(requestCode, permissions, grantResults);
        }
        #endregion



        #region Interface Event Implementations

        /// <summary>
        /// Does nothing when there is no support action bar yet.
        /// </summary>
        public void SetActionbarTitle(string title)
        {
            ActionBar actionbar = SupportActionBar;

            if (actionbar != null) { actionbar.Title = title; }
        }
        /// <summary>
        /// The back arrow flag is changed only when a drawer toggle exists; otherwise the call is
        /// ignored.
        /// </summary>
        public void SetBackIndicator(bool backShowing)
        {
            if (DrawerToggle != null)
            {
                IsBackArrowUsed = backShowing;
            }
        }
        #endregion


        #region Interface Event Implementations
        /// <summary>
        /// Only the master fragment is notified here; the details fragment is not.
        /// </summary>
        public void OnInventoryNoteFragmentFinish()
        {
            (_manager.Navigator?.CurrentMasterFragment as IInventoryNoteFragmentListener)?.OnInventoryNoteFragmentFinish();
        }
        #endregion
    }
}
