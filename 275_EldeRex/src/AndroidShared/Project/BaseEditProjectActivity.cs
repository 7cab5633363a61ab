/*
 * Hosts the project-editing screens. It provides a navigation drawer filled by a loader, a
 * project-name header and a grand-total footer, while subclasses supply the layout and call
 * CreateDrawerToggle, LoadData and LoadFragment. When static state is not ready, OnCreate hands
 * off to an initialization activity and finishes its own setup later, through OnActivityResult and
 * LaunchFragmentFromDeath. Before any fragment switch, total refresh or exit, a background task
 * saves the outgoing fragment's view manager and the current project model. Navigating to a
 * fragment hosted by another activity starts that activity with extras for section expansion, the
 * estimate key and the selected estimate view, then finishes this one.
 */
using System;
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;
using Android.App;
using Android.Arch.Lifecycle;
using Android.Content;
using Android.Content.Res;
using Android.OS;
using Android.Runtime;
using Android.Support.V4.App;
using Android.Support.V4.Content;
using Android.Support.V4.Widget;
using Android.Support.V7.Widget;
using Android.Views;
using Android.Views.InputMethods;
using Android.Widget;
using Newtonsoft.Json;
using Shared;
using Shared.IoC;
using Shared.Logging;
using Shared.Project;
using Shared.Res;
using Shared.SyncQueue.Interfaces;
using Shared.SyncQueue.Interfaces.CRUD;
using Shared.SyncQueue.Interfaces.Estimate;
using Shared.SyncQueue.Interfaces.Shared;
using Shared.Util;

using Ixrerio.Busi;
using Ixrerio.Busi.EstimateData;
using Ixrerio.Data;
using Ixrerio.Data.ProjDoc;
using Ixrerio.Interface.ITables;

using EldeRex.AndroidShared.Activities;
using EldeRex.AndroidShared.Controls;
using EldeRex.AndroidShared.Dialogs;
using EldeRex.AndroidShared.Extensions;
using EldeRex.AndroidShared.Interfaces;
using EldeRex.AndroidShared.Networking;
using EldeRex.AndroidShared.Project;
using EldeRex.AndroidShared.Services;
using EldeRex.AndroidShared.Utilities;
using EldeRex.AndroidShared.Utilities.ProjectClosed;
using EldeRex.Estimate;
using EldeRex.Feedback;
using EldeRex.GrandTotal;
using EldeRex.Login;
using EldeRex.ClaimInfo.Pricing;
using EldeRex.Navigation;
using EldeRex.ProjectLists;
using EldeRex.Sketch.DistoUtils;
using LoaderManager = Android.Support.V4.App.LoaderManager;
using FragmentTransaction = Android.Support.V4.App.FragmentTransaction;

namespace EldeRex.AndroidShared.Project
{
    /// <summary>
    /// The class is its own listener for clicks, loader callbacks, navigation-item clicks,
    /// broadcasts, estimate-view choices and drawer state, so every one of those events comes back
    /// into the methods below.
    /// </summary>
    [Activity(Label = "BaseNavDrawerActivity")]
    public abstract class BaseEditProjectActivity : XactActivity, View.IOnClickListener,
        LoaderManager.ILoaderCallbacks, IProjectNameListener, IExpandableNavClickListener,
        VelroFenBroadcastReceiverListener, IEstimateViewSelectionListener, ABDrawerToggle.IOnDrawerStateChanged
    {
        /// <summary>
        /// Prefix for the bundle and intent keys derived below. The same keys are written by
        /// OnSaveInstanceState and LaunchNewActivity and read back in OnCreate, so both paths must
        /// keep using these names.
        /// </summary>
        private const string ActivityPackage = "com.fendanex.jalterel.BaseEditProjectActivity";
        private const string IsAdvancedListExpandedKey = ActivityPackage + ".IsAdvancedListExpanded";
        private const string IsFormsListExpandedKey = ActivityPackage + ".IsFormsListExpanded";
        private const string ShouldBackArrowBeEnabledKey = ActivityPackage + ".ShouldBackArrowBeEnabledKey";
        private const string EasterEggCrashDialogTag = ActivityPackage + ".EasterEggCrashDialog";
        private const string CurrentFragmentKey = ActivityPackage + ".CurrentFragment";
        private const string ReturnToProjectListLoadingDialogTag = ActivityPackage + ".ReturnToProjectListLoadingDialog";
        /// <summary>
        /// Local broadcast action registered in OnStart; OnReceive answers it by refreshing the
        /// project name.
        /// </summary>
        internal const string ProjectRenameSucceededAction = "project_rename_succeeded";
        /// <summary>
        /// Key for the selected estimate view, shared by saved state, the intents built in
        /// LaunchNewActivity and the intent sent to InitializationActivity.
        /// </summary>
        public const string SelectedEstimateViewKey = "SelectedEstimateView";
        /// <summary>
        /// Request code for GrandTotalAdjustmentActivity; when that activity returns,
        /// OnActivityResult recalculates the total whatever its result.
        /// </summary>
        public const int GrandTotalRequestCode = 160;

        /// <summary>
        /// Identifies the navigation-drawer loader; OnLoadFinished destroys it by this id after one
        /// load.
        /// </summary>
        private const int NavDrawerLoaderId = 25;
        /// <summary>
        /// Number of taps on the project name that shows the crash dialog. Each tap restarts a
        /// reset timer of EasterEggDelay milliseconds, so the taps must come less than 2000 ms
        /// apart.
        /// </summary>
        private const int EasterEggClickLimit = 7;
        private const int EasterEggDelay = 2000;

        /// <summary>
        /// The layout must contain every view id looked up in OnCreate and FinishCreate, since
        /// FindViewById results there are used without null checks.
        /// </summary>
        protected abstract int LayoutResource { get; }
        /// <summary>
        /// Expansion flags for the Advanced Options and Documents sections. They are updated from
        /// drawer clicks, kept in saved state, passed to the next activity and given to the loader
        /// as arguments.
        /// </summary>
        private bool _isAdvancedListExpanded;
        private bool _isFormsListExpanded;
        private int _easterEggClick;
        private string _currentFragmentTag;
        public EldeRex.AndroidShared.Controls.ProgressDrawerLayout Drawer { get; private set; }
        protected ABDrawerToggle DrawerToggle { get; set; }
        private LinearLayout _drawerContents;
        private RecyclerView _navList;
        private TextView _totalAmountView;
        private TextView _projectNameView;
        private ExpandableSectionRecyclerAdapter<ProjectListNavigationItem> _adapter;
        /// <summary>
        /// Chosen estimate view, or None when nothing is chosen yet; it decides which fragment tag
        /// the estimate navigation item points to.
        /// </summary>
        protected SelectedEstimateView _selectedEstimateView;
        /// <summary>
        /// When true, OnPause does not save the current fragment; OnResume sets it back to false.
        /// </summary>
        public bool IsEstimateBeingDeleted { get; set; }
        private LinearLayout _returnToProjectListNav;
        private EventMsgEditProject _eventMsg;
        private BroadcastReceiverDelegator _authenticationErrorReceiver;
        private XactBroadcastReceiver _receiver;
        private Handler _easterEggHandler;
        private bool _shouldBackArrowBeEnabled;
        private IMobileLogger _logger;
        /// <summary>
        /// Belongs to the latest RefreshTotal chain. Replacing or cancelling it abandons the
        /// pending steps of that chain, which LoadFragment and FinishReturningToProjectsList also
        /// do.
        /// </summary>
        private CancellationTokenSource _refreshTotalCancellationToken;
        /// <summary>
        /// Created in OnStart and disposed in OnStop, so it is only usable while the activity is
        /// started.
        /// </summary>
        private PriceListHelper _priceListHelper;

        /// <summary>
        /// True shows a back arrow instead of the drawer indicator and locks the drawer closed. The
        /// value is stored even before the toggle or drawer exists, and CreateDrawerToggle applies
        /// it again later.
        /// </summary>
        public bool IsBackArrowUsed
        {
            get => _shouldBackArrowBeEnabled;
            set
            {
                _shouldBackArrowBeEnabled = value;
                if (DrawerToggle != null)
                {
                    DrawerToggle.DrawerIndicatorEnabled = !_shouldBackArrowBeEnabled;
                }

                Drawer?.SetDrawerLockMode(_shouldBackArrowBeEnabled ? DrawerLayout.LockModeLockedClosed : DrawerLayout.LockModeUnlocked);
            }
        }
        /// <summary>
        /// Each assignment moves the old value into PreviousFragmentTag; for example, going from
        /// "A" to "B" leaves Previous "A" and Current "B", and LoadFragment then saves "A" before
        /// showing "B".
        /// </summary>
        public string CurrentFragmentTag
        {
            get => _currentFragmentTag;
            set
            {
                PreviousFragmentTag = _currentFragmentTag;
                _currentFragmentTag = value;
            }
        }
        internal string PreviousFragmentTag { get; set; }

        protected override void OnCreate(Bundle savedInstanceState)
        {
            // if we're in the middle of initialization and died, we don't want the savedInstanceState.
            base.OnCreate(InitializationHelper.AreStaticsReady() ? savedInstanceState : null);

            SetContentView(LayoutResource);

            _eventMsg = new EventMsgEditProject();
            _receiver = new XactBroadcastReceiver();

            _totalAmountView = FindViewById<TextView>(Resource.Id.totalAmount);

            _projectNameView = FindViewById<TextView>(Resource.Id.projectName);
            // Taps on the project name reach OnClick, which counts them in HandleEasterEgg.
            _projectNameView.SetOnClickListener(this);

            _easterEggClick = 0;

            Drawer = FindViewById<EldeRex.AndroidShared.Controls.ProgressDrawerLayout>(Resource.Id.drawer_layout);
            _drawerContents = FindViewById<LinearLayout>(Resource.Id.drawer_contents);
            _navList = FindViewById<RecyclerView>(Resource.Id.nav_list);

            _adapter = new ExpandableSectionRecyclerAdapter<ProjectListNavigationItem>(this);

            var layoutManager = new LinearLayoutManager(this, LinearLayoutManager.Vertical, false);
            _navList.SetLayoutManager(layoutManager);
            _navList.SetItemAnimator(new DefaultItemAnimator());
            _navList.SetAdapter(_adapter);

            _returnToProjectListNav = FindViewById<LinearLayout>(Resource.Id.return_to_project_nav);
            FindViewById<TextView>(Resource.Id.return_to_project_text).Text = RS.EXIT_PROJECT;
            _returnToProjectListNav.Clickable = true;
            _returnToProjectListNav.Click += HandleReturnToProjectList;

            // Sets the bottom padding from a 0 dp value and keeps the other three sides unchanged.
            var bottomTotalPadding = UiDisplayUtil.DpToPx(0);
            _totalAmountView.SetPadding(_totalAmountView.PaddingLeft, _totalAmountView.PaddingTop, _totalAmountView.PaddingRight, (int)bottomTotalPadding);

            // Restored state takes priority over intent extras. Making both fragment tags equal
            // after a restore means the first LoadFragment dismisses any leftover loading dialog.
            if (savedInstanceState != null)
            {
                _isAdvancedListExpanded = savedInstanceState.GetBoolean(IsAdvancedListExpandedKey);
                _isFormsListExpanded = savedInstanceState.GetBoolean(IsFormsListExpandedKey);
                CurrentFragmentTag = savedInstanceState.GetString(CurrentFragmentKey);
                PreviousFragmentTag = CurrentFragmentTag;

                // Falls back to None when the key is absent.
                _selectedEstimateView = (SelectedEstimateView)savedInstanceState.GetInt(SelectedEstimateViewKey, (int)SelectedEstimateView.None);

                // Writes the field rather than IsBackArrowUsed because no toggle exists yet;
                // CreateDrawerToggle applies the value later.
                _shouldBackArrowBeEnabled = savedInstanceState.GetBoolean(ShouldBackArrowBeEnabledKey);
            }
            else
            {
                // On a fresh start, the expansion flags come from the activity that launched this
                // one through LaunchNewActivity, and the back arrow stays off.
                _isAdvancedListExpanded = Intent.GetBooleanExtra(IsAdvancedListExpandedKey, false);
                _isFormsListExpanded = Intent.GetBooleanExtra(IsFormsListExpandedKey, false);

                SetInitialSelectedEstimateView();
            }

            // When initialization is needed, the estimate key and view choice are forwarded, and
            // FinishCreate waits until InitializationRequestCode returns and
            // LaunchFragmentFromDeath runs it.
            if (InitializationHelper.ShouldStartInitialization())
            {
                var intent = new Intent(this, typeof(InitializationActivity));
                EstimateKeyUtil.CopyEstimateKey(Intent, intent);
                intent.PutExtra(SelectedEstimateViewKey, (int)_selectedEstimateView);
                StartActivityForResult(intent, InitializationRequestCode);
            }
            else
            {
                FinishCreate();
            }
        }

        /// <summary>
        /// Finishes setup that needs initialized statics: it registers the project-closed observer,
        /// resolves the logger and configures the grand-total link and its tappable container.
        /// </summary>
        private void FinishCreate()
        {
            Lifecycle.AddObserver(new CurrentProjectClosedHandler(this));

            _logger = IoCContainer.Instance.Resolve<IMobileLogger>();

            TextView grandTotalLink = FindViewById<TextView>(Resource.Id.link_gta);
            // Users who may adjust the grand total see the adjustment label; all others see the
            // summary label, but both open the same activity.
            grandTotalLink.Text = UserRightsUtil.CanAdjustGrandTotal ? RS.GTA : RS.VIEW_SUMMARY;
            grandTotalLink.Visibility = ViewStates.Visible;

            var grandTotalContainer = FindViewById(Resource.Id.totalAmount_container);
            grandTotalContainer.Clickable = true;
            grandTotalContainer.SetOnClickListener(this);

            // Limited users lose the link and the divider, and the container is disabled, so they
            // cannot open the grand-total screen.
            if (UserRightsUtil.IsLimitedUser)
            {
                FindViewById(Resource.Id.divider).Visibility = grandTotalLink.Visibility = ViewStates.Gone;
                grandTotalContainer.Enabled = false;
            }
        }

        /// <summary>
        /// The intent extra wins. The stored sketch or list preference is used only when the extra
        /// gives None, and without a preference the value stays None.
        /// </summary>
        private void SetInitialSelectedEstimateView()
        {
            _selectedEstimateView = (SelectedEstimateView)Intent.GetIntExtra(SelectedEstimateViewKey, (int)SelectedEstimateView.None);
            if (_selectedEstimateView == SelectedEstimateView.None && Preferences.Instance.HasDefaultSketchViewPreference)
            {
                _selectedEstimateView = Preferences.Instance.DefaultChosenSketchViewIsListView ? SelectedEstimateView.ListView : SelectedEstimateView.Sketch;
            }
        }

        /// <summary>
        /// DrawerToggle is only created through CreateDrawerToggle, so it is touched only once
        /// statics are ready, the same as in OnPostCreate and OnConfigurationChanged.
        /// </summary>
        protected override void OnDestroy()
        {
            if (InitializationHelper.AreStaticsReady())
            {
                DrawerToggle.OnDestroy();
            }

            base.OnDestroy();
        }

        /// <summary>
        /// The initialization result leads to LaunchFragmentFromDeath and the grand-total result
        /// leads to RefreshTotal; resultCode is not examined in either case.
        /// </summary>
        protected override void OnActivityResult(int requestCode, Result resultCode, Intent data)
        {
            base.OnActivityResult(requestCode, resultCode, data);
            if (requestCode == InitializationRequestCode)
            {
                LaunchFragmentFromDeath();
            }
            else if (requestCode == GrandTotalRequestCode)
            {
                RefreshTotal();
            }
        }

        /// <summary>
        /// Persists exactly the values that OnCreate reads back from savedInstanceState.
        /// </summary>
        protected override void OnSaveInstanceState(Bundle outState)
        {
            base.OnSaveInstanceState(outState);

            outState.PutBoolean(IsAdvancedListExpandedKey, _isAdvancedListExpanded);
            outState.PutBoolean(IsFormsListExpandedKey, _isFormsListExpanded);
            outState.PutString(CurrentFragmentKey, CurrentFragmentTag);
            outState.PutInt(SelectedEstimateViewKey, (int)_selectedEstimateView);
            outState.PutBoolean(ShouldBackArrowBeEnabledKey, IsBackArrowUsed);
        }

        protected override void OnPostCreate(Bundle savedInstanceState)
        {
            base.OnPostCreate(savedInstanceState);

            if (InitializationHelper.AreStaticsReady())
            {
                DrawerToggle.SyncState();
            }
        }

        public override void OnConfigurationChanged(Configuration newConfig)
        {
            base.OnConfigurationChanged(newConfig);

            if (InitializationHelper.AreStaticsReady())
            {
                DrawerToggle.OnConfigurationChanged(newConfig);
            }
        }

        /// <summary>
        /// Pairs with OnStop: the price-list helper is rebuilt and the rename receiver is
        /// registered with the local broadcast manager every time the activity starts.
        /// </summary>
        protected override void OnStart()
        {
            base.OnStart();
            PriceListViewModel model = this.GetViewModel<PriceListViewModel>();
            _priceListHelper = new PriceListHelper(this, SupportFragmentManager, this, model);
            _receiver.SetListener(this);
            LocalBroadcastManager.GetInstance(this).RegisterReceiver(_receiver, new IntentFilter(ProjectRenameSucceededAction));
        }

        protected override void OnStop()
        {
            base.OnStop();
            LocalBroadcastManager.GetInstance(this).UnregisterReceiver(_receiver);
            _receiver.SetListener(null);
            // Disposes the helper created in OnStart; a new one is made on the next start.
            _priceListHelper.Dispose();
        }

        protected override void OnResume()
        {
            base.OnResume();

            // Until initialization finishes, no receivers are registered and no dialogs or helpers
            // are touched.
            if (!InitializationHelper.AreStaticsReady())
            {
                return;
            }

            IsEstimateBeingDeleted = false;
            // Registered system-wide rather than through LocalBroadcastManager; OnPause releases
            // it again with ClearReceiver.
            _authenticationErrorReceiver = new BroadcastReceiverDelegator(OnAuthenticationError, true);
            RegisterReceiver(_authenticationErrorReceiver, new IntentFilter("com.fendanex.jalterelaction.AUTHENTICATION_ERROR"));
            //This is to catch the easter egg crash dialog events
            if (SupportFragmentManager.FindFragmentByTag(EasterEggCrashDialogTag) is XactMessageDialogFragment fragment)
            {
                // Puts back the crash handler on a dialog the fragment manager has recreated,
                // because OnPause clears it.
                fragment.OnPositiveButton = bundle => CrashApp();
            }

            _priceListHelper.FixPriceListMissingDialogIfNeeded();

            // The same fade pair is set on pause, so transitions into and out of these screens
            // fade.
            OverridePendingTransition(Android.Resource.Animation.FadeIn, Android.Resource.Animation.FadeOut);
        }

        protected override void OnPause()
        {
            base.OnPause();

            if (!InitializationHelper.AreStaticsReady())
            {
                return;
            }

            // The current fragment is saved when the user leaves, but not on a configuration
            // change or while IsEstimateBeingDeleted is set.
            if (!IsChangingConfigurations && !IsEstimateBeingDeleted)
            {
                SaveFragment(CurrentFragmentTag);
            }

            //This is to clear the listener from the restored fragment
            if (SupportFragmentManager.FindFragmentByTag(EasterEggCrashDialogTag) is XactMessageDialogFragment fragment)
            {
                fragment.OnPositiveButton = null;
            }

            this.ClearReceiver(ref _authenticationErrorReceiver);
            OverridePendingTransition(Android.Resource.Animation.FadeIn, Android.Resource.Animation.FadeOut);
        }

        /// <summary>
        /// Saves the current fragment and model and marks the estimate for update. It then removes
        /// the project from LockedProjects, starts the CRUD queue and enqueues sync and save.
        /// FinishReturningToProjectsList calls it on a background task.
        /// </summary>
        public void SaveAndSyncProjectToServer(bool bypassWifiOnly = false)
        {
            SaveFragment(CurrentFragmentTag);
            EstData estData = ModelManager.CurrentProjectModel.EstimateData;
            estData.EstimateDoc.Info.MobileUpdateAction = MobileUpdateAction.Update;

            IoCContainer.Instance.Resolve<LockedProjects>().Remove(ModelManager.CurrentProjectModel.EstKey.ProjectID);
            IoCContainer.Instance.Resolve<IQueueManager<ICRUDQueueTask>>().StartQueueIfNeeded();
            EnqueueProjSyncProjSave(estData.ToKeyPlus(), bypassWifiOnly);
        }

        public override bool OnOptionsItemSelected(IMenuItem item)
        {
            // The drawer toggle gets the first chance at the item, such as the home button;
            // otherwise the base class handles it.
            return DrawerToggle.OnOptionsItemSelected(item) || base.OnOptionsItemSelected(item);
        }

        /// <summary>
        /// Does not call base, so back never finishes the activity directly; subscribers to the
        /// published event decide what happens, and an open drawer is closed.
        /// </summary>
        public override void OnBackPressed()
        {
            _eventMsg.State = EventMsgEditProject.EditOperation.BackButtonPressed;
            EventBus.Publish(_eventMsg);
            Drawer?.RemoveScrim(animate: true); // close drawer if its open
        }

        /// <summary>
        /// Runs after initialization completes; overrides that load content should still call this
        /// so FinishCreate runs.
        /// </summary>
        public virtual void LaunchFragmentFromDeath()
        {
            FinishCreate();
        }

        /// <summary>
        /// Each call cancels the previous chain. The chain saves the current fragment, recalculates
        /// the grand totals and updates the total and name views, and every step is skipped once a
        /// newer call or a fragment switch cancels the token.
        /// </summary>
        public void RefreshTotal()
        {
            _refreshTotalCancellationToken?.Cancel();
            _refreshTotalCancellationToken = new CancellationTokenSource();
            var cancellationToken = _refreshTotalCancellationToken.Token;

            Task.Run(() => SaveFragment(CurrentFragmentTag), cancellationToken) // Save before calculating totals
                .SafeContinueWith(() => ProjectUtils.CalculateAndSetGrandTotalAmounts(ModelManager.CurrentProjectModel.EstimateData), TaskContinuationOptions.NotOnCanceled, cancellationToken, false)
                .SafeContinueWith(() =>
                {
                    // The chain can finish after the activity is gone, so the views are updated
                    // only while it is not destroyed.
                    if (!IsDestroyed) // check if screen is still in foreground in case user pressed back early
                    {
                        UpdateTotalView();
                        RefreshProjectName();
                    }
                }, TaskContinuationOptions.NotOnCanceled, cancellationToken);
        }

        /// <summary>
        /// Shows the last calculated grand total with two decimal places and the project's currency
        /// symbol; it does not recalculate, so RefreshTotal must run first to pick up edits.
        /// </summary>
        protected void UpdateTotalView()
        {
            ProjectModel model = ModelManager.CurrentProjectModel;
            string currencySymbol = model.Pricing.GetCurrentCurrencySymbol();
            string total = CurrencyUtil.GetFormattedCurrency(model.EstimateData.EstimateDoc.LastCalculatedGrandTotal, currencySymbol, 2);
            _totalAmountView.Text = RS.LBL_TOTAL + " " + total;
        }

        /// <summary>
        /// Closes the drawer layout.
        /// </summary>
        /// <param name="changingFragments">if set to <c>true</c> [changing fragments].</param>
        private void CloseDrawer(bool changingFragments)
        {
            // Post runs the close on the drawer's queue. When fragments change,
            // FragmentChangeStarted is signalled before the drawer starts closing.
            Drawer.Post(() =>
            {
                if (changingFragments)
                {
                    Drawer.FragmentChangeStarted();
                }
                Drawer.CloseDrawer(_drawerContents);
            });
        }

        /// <summary>
        /// Called when authentication exceptions are found.
        /// </summary>
        private void OnAuthenticationError(Intent result)
        {
            // Shows the login-required toast and opens the login wizard on top, without finishing
            // this activity.
            UiDisplayUtil.MakeCenteredToast(this, RS.LOGIN_REQUIRED, ToastLength.Long).Show();
            StartActivity(new Intent(this, typeof(LoginWizardActivity)));
        }

        /// <summary>
        /// Notifies the activity that a view has changed.
        /// </summary>
        /// <param name="newTag">The new tag.</param>
        public void NotifyViewChange(string newTag)
        {
            // Asking for the tag already shown does nothing.
            if (CurrentFragmentTag == newTag)
            {
                return;
            }

            // Tags hosted by EditProjectActivity are switched in place when this is that activity;
            // otherwise a new EditProjectActivity replaces this one.
            if (EditProjectActivity.OwnsFragment(newTag))
            {
                if (this is EditProjectActivity epa)
                {
                    epa.NotifyFragmentChange(newTag);
                }
                else
                {
                    DistoManager.Release();

                    var intent = new Intent(this, typeof(EditProjectActivity));
                    LaunchNewActivity(intent, "com.fendanex.jalterel.EditProjectActivity.StartFragment", newTag);
                }
            }
            else if (!(this is Sketch.SketchActivity))
            {
                // A first visit to the sketch or list fragment records that choice, so the new
                // activity receives it through SelectedEstimateViewKey.
                if (_selectedEstimateView == SelectedEstimateView.None)
                {
                    if (newTag == "SketchFragment" || newTag == "ListViewItemsInventoryFragment")
                    {
                        _selectedEstimateView = newTag == "SketchFragment" ? SelectedEstimateView.Sketch : SelectedEstimateView.ListView;
                    }
                }
                var intent = new Intent(this, typeof(Sketch.SketchActivity));
                LaunchNewActivity(intent, "com.fendanex.jalterel.SketchActivityStartFragment", newTag);
            }
        }

        private void EnqueueProjSyncProjSave(EstimateKeyPlus estKey, bool bypassWifiOnly = false)
        {
            var queue = IoCContainer.Instance.Resolve<IQueueManager<IEstimateQueueItem>>();
            var builder = IoCContainer.Instance.Resolve<IEstimateQueueTaskBuilder>();

            // The built queue (181's) keys items by the project GUID.
            builder.ProjectGUID = estKey.ProjectID;
            // Task order matters: the sync task is added before the save task, and both share the same Wi-Fi
            // bypass choice.
            builder.AddTask(EstimateQueueTaskType.SyncProjectQueueTask, bypassWifiOnly);
            builder.AddTask(EstimateQueueTaskType.SaveProjectQueueTask, bypassWifiOnly);

            // Sync and save go into the estimate queue as one built item.
            queue.Enqueue(builder.Build());
        }

        /// <summary>
        /// Passes the target fragment, the expansion state, the estimate key and the view choice,
        /// then finishes this activity so the new one takes its place. The Advanced section arrives
        /// expanded if it already was or if ShouldAdvancedBeExpanded accepts the target tag.
        /// </summary>
        private void LaunchNewActivity(Intent intent, string startFragmentKey, string newTag)
        {
            intent.PutExtra(startFragmentKey, newTag);
            intent.PutExtra(IsAdvancedListExpandedKey, _isAdvancedListExpanded || ShouldAdvancedBeExpanded(newTag));
            intent.PutExtra(IsFormsListExpandedKey, _isFormsListExpanded);
            EstimateKeyUtil.CopyEstimateKey(Intent, intent);
            intent.PutExtra(SelectedEstimateViewKey, (int)_selectedEstimateView);

            //passing the FLAG_ACTIVITY_NO_ANIMATION as an intent extra doesn't seem to work so the flag is added here and then used in ActivityExtensions.cs
            intent.AddFlags(ActivityFlags.NoAnimation);
            StartActivityForResult(intent, 0);
            Finish();
        }

        /// <summary>
        /// Lists the fragment tags shown under Advanced Options; for example "PricingFragment"
        /// gives true, so that section opens in the next activity. A new fragment placed in that
        /// section needs its tag added here.
        /// </summary>
        private bool ShouldAdvancedBeExpanded(string fragmentTag)
        {
            switch (fragmentTag)
            {
                case "EldeRex.insuredinfo.InsuredFragment":
                case "EldeRex.insuredinfo.DatesFragment":
                case "EldeRex.insuredinfo.PersonnelFragment":
                case "EldeRex.insuredinfo.CDMFragment":
                case "EldeRex.insuredinfo.NotesFragment":
                case "EldeRex.insuredinfo.TypeOfEstimateFragment":
                case "EldeRex.lossinfo.PersonnelFragment":
                case "EldeRex.insuredinfo.CoverageFragment":
                case "PricingFragment":
                case "EldeRex.fragments.LaborMinFragment":
                case "EldeRex.insuredinfo.AddonsFragment":
                case "EldeRex.insuredinfo.ReportTextFragment":
                    return true;

                default:
                    return false;
            }
        }

        /// <summary>
        /// Without saved state, an argument bundle is built from the current expansion flags so
        /// OnCreateLoader still sees them. The total view is filled right away from the last
        /// calculated total.
        /// </summary>
        protected void LoadData(Bundle savedInstanceState)
        {
            if (savedInstanceState == null)
            {
                savedInstanceState = new Bundle();
                savedInstanceState.PutBoolean(IsFormsListExpandedKey, _isFormsListExpanded);
                savedInstanceState.PutBoolean(IsAdvancedListExpandedKey, _isAdvancedListExpanded);
            }

            // Initialize the loader
            LoaderManager.GetInstance(this).InitLoader(NavDrawerLoaderId, savedInstanceState, this);
            UpdateTotalView();
        }

        protected void LoadFragment(Android.Support.V4.App.Fragment fragment, int contentContainerId,
            string fragmentTag, int enterAnim = 0, int exitAnim = 0, bool isFirstTime = false)
        {
            //This method loads the fragment after the current fragment has been saved
            if (isFirstTime)
            {
                //This is done so that the transition map and the inner fragments load after the current fragment has loaded
                new Handler(Looper.MainLooper).PostDelayed(
                    () =>
                       {
                           // After the 250 ms delay, the load is dropped if CurrentFragmentTag has
                           // changed, so callers must set the tag before calling. This first-time
                           // path does not save a previous fragment.
                           if (fragmentTag == CurrentFragmentTag)
                           {
                               FinishLoadingFragment(fragment, contentContainerId, fragmentTag, enterAnim, exitAnim);
                           }
                       }, 250);
                return;
            }

            // Any pending RefreshTotal chain is abandoned and its token source dropped; the next
            // RefreshTotal creates a new one.
            _refreshTotalCancellationToken?.Cancel();
            _refreshTotalCancellationToken = null;

            // ensure loading dialog is dismissed
            if (CurrentFragmentTag == PreviousFragmentTag)
            {
                // The tags are equal when the same fragment is reloaded or right after a restore.
                DialogFragmentPresenter.DismissAllowingStateLoss(SupportFragmentManager, BaseEditProjectFragment.LoadingDialogFragmentTag);
            }

            // PreviousFragmentTag is the outgoing fragment, because the CurrentFragmentTag setter
            // already moved it there; its save completes before the replacement.
            Task.Run(() => SaveFragment(PreviousFragmentTag))
                .SafeContinueWith(() =>
                {
                    // Check activity not null in case user pressed back early.
                    // This has happened when user selects to delete the current estimate version.
                    if (!IsDestroyed && SupportFragmentManager != null)
                    {
                        FinishLoadingFragment(fragment, contentContainerId, fragmentTag, enterAnim, exitAnim);
                    }
                });
        }

        /// <summary>
        /// An animation argument of 0 selects the platform fade, so LoadFragment(f, id, tag) fades
        /// in and out. CommitAllowingStateLoss lets the commit happen after state has been saved
        /// instead of throwing.
        /// </summary>
        private void FinishLoadingFragment(Android.Support.V4.App.Fragment fragment, int contentContainerId, string fragmentTag, int enterAnim, int exitAnim)
        {
            FragmentTransaction transaction = SupportFragmentManager.BeginTransaction();
            var enterAnimRes = enterAnim == 0 ? Android.Resource.Animation.FadeIn : enterAnim;
            var exitAnimRes = exitAnim == 0 ? Android.Resource.Animation.FadeOut : exitAnim;
            transaction.SetCustomAnimations(enterAnimRes, exitAnimRes);
            transaction.Replace(contentContainerId, fragment, fragmentTag);
            transaction.CommitAllowingStateLoss();
        }

        /// <summary>
        /// When a Wi-Fi bypass is needed, the user is prompted and FinishReturningToProjectsList
        /// becomes the callback, receiving the choice and an optional bundle; otherwise it
        /// continues at once with false.
        /// </summary>
        private void HandleReturnToProjectList(object sender, EventArgs e)
        {
            bool bypassWifiOnly = NetworkConnectionState.Instance.WifiBypassNeeded();
            if (bypassWifiOnly)
            {
                NetworkConnectionState.Instance.PromptForWifiBypass(SupportFragmentManager, FinishReturningToProjectsList);
                return;
            }

            FinishReturningToProjectsList(bypassWifiOnly);
        }

        /// <summary>
        /// Shows a saving dialog, cancels any total refresh, then saves and queues the sync off the
        /// UI thread. Afterwards it publishes ReturnToProjectList, bumps the rating counter, hides
        /// the keyboard and brings the project list forward before finishing.
        /// </summary>
        private void FinishReturningToProjectsList(bool bypassWifiOnly, Bundle callbackData = null)
        {
            XactProgressDialogFragment loadingDialog = XactProgressDialogFragment.Create(XactProgressDialogFragment.ProgressStyle.IndeterminateWheel, RS.SAVING);
            DialogFragmentPresenter.ShowAllowingStateLoss(SupportFragmentManager, ReturnToProjectListLoadingDialogTag, loadingDialog);

            // cancel refresh total task and save current fragment
            _refreshTotalCancellationToken?.Cancel();
            _refreshTotalCancellationToken = null;
            Task.Run(() => SaveAndSyncProjectToServer(bypassWifiOnly))
                .SafeContinueWith(() =>
                {
                    _eventMsg.State = EventMsgEditProject.EditOperation.ReturnToProjectList;
                    EventBus.Publish(_eventMsg);
                    AppRater.IncrementProjViewCounter();

                    HideKeyboard();

                    Intent intent = new Intent(this, typeof(ProjectListActivity));
                    // ReorderToFront brings an existing ProjectListActivity instance forward
                    // instead of stacking a new one.
                    intent.AddFlags(ActivityFlags.ReorderToFront);
                    StartActivity(intent);
                    Finish();
                });
        }

        private void HandleGrandTotalLinkClick()
        {
            var i = new Intent(this, typeof(GrandTotalAdjustmentActivity));
            EstimateKeyUtil.CopyEstimateKey(Intent, i);
            // OnActivityResult recognizes GrandTotalRequestCode and refreshes the total when this
            // returns.
            StartActivityForResult(i, GrandTotalRequestCode);
        }

        /// <summary>
        /// Counts taps and restarts the reset timer on each one. The dialog appears only on exactly
        /// the seventh tap; an eighth tap before the reset does not show it again, and a 2000 ms
        /// pause sets the count back to 0.
        /// </summary>
        private void HandleEasterEgg()
        {
            _easterEggClick++;

            if (_easterEggClick == EasterEggClickLimit)
            {
                ShowCrashAppDialog();
            }

            _easterEggHandler?.RemoveCallbacks(ResetEasterEggClick);
            // The new Handler is bound to the looper of the calling thread, which is the UI thread
            // for click events.
            _easterEggHandler = new Handler();
            _easterEggHandler.PostDelayed(ResetEasterEggClick, EasterEggDelay);
        }

        private void ResetEasterEggClick()
        {
            _easterEggClick = 0;
        }

        private void ShowCrashAppDialog()
        {
            var dialog = XactMessageDialogFragment.CreateDismissing(null, "Do you want to crash the app?", RS.YES, RS.NO, null);
            dialog.OnPositiveButton = bundle => CrashApp();
            // The tag lets OnResume and OnPause find this dialog after recreation.
            dialog.Show(SupportFragmentManager, EasterEggCrashDialogTag);
        }

        private void CrashApp()
        {
            // Raised from the dialog's positive-button handler and not caught here.
            throw new Exception("Easter egg click handler has crashed the app");
        }

        private void HideKeyboard()
        {
            // Without a focused view there is no window token, so nothing is hidden.
            var view = CurrentFocus;
            if (view != null)
            {
                InputMethodManager inputMethodManager = (InputMethodManager)GetSystemService(InputMethodService);
                inputMethodManager.HideSoftInputFromWindow(view.WindowToken, 0);
            }
        }

        private bool ShouldPreventNavigationChange(string fragmentTag)
        {
            // Only the list-view inventory tag is checked; for it, the price-list helper may
            // handle the selection itself, and a true result blocks the navigation. Other tags
            // never reach the helper because && short-circuits.
            return fragmentTag == "ListViewItemsInventoryFragment" && _priceListHelper.HandlePriceListSelectionIfNeeded();
        }

        public void RefreshProjectName()
        {
            if (_projectNameView != null)
            {
                _projectNameView.Text = ModelManager.CurrentProjectModel.DisplayName;
            }
        }

        /// <summary>
        /// Expands a collapsed expandable section by simulating a click on its header; an already
        /// expanded section, or a name that is not an expandable item, is left alone.
        /// </summary>
        public void SelectExpandableSection(string sectionName)
        {
            ProjectListNavigationItem item = _adapter.GetItem(sectionName);
            if (item is ExpandableProjectNavItem)
            {
                var section = _adapter.IndexOfSection(item.ListName);
                if (section != -1 && !_adapter.IsExpanded(section))
                {
                    OnNavItemClicked(_adapter.IndexOf(sectionName), section, 0);
                }
            }
        }

        /// <summary>
        /// If the fragment's item is not visible because its section is collapsed, the section is
        /// expanded and the lookup repeated. The method gives up when there is no section, when it
        /// stays collapsed or when the item is still not found.
        /// </summary>
        public void SelectFragmentNavItem(string fragmentTag)
        {
            var position = _adapter.IndexOfFragmentItem(fragmentTag);

            if (position == -1)
            {
                Section<ProjectListNavigationItem> section = _adapter.SectionOfFragmentItem(fragmentTag);
                if (section != null && !section.IsExpanded)
                {
                    // The section's first entry gives the ListName used to find its header.
                    SelectExpandableSection(section.SectionData[0].ListName);
                    if (!section.IsExpanded)
                    {
                        return;
                    }
                }
                else
                {
                    return;
                }

                position = _adapter.IndexOfFragmentItem(fragmentTag);
                if (position == -1)
                {
                    return;
                }
            }
            // Whether the drawer was closed before the simulated click; only in that case is the
            // toggle's OnDrawerClosed called here.
            var wasDrawerClosed = !Drawer.IsDrawerOpen(_drawerContents);
            OnNavItemClicked(position, 0, 0);
            if (wasDrawerClosed)
            {
                DrawerToggle.OnDrawerClosed(_drawerContents);
            }
            _navList.ScrollToPosition(position);
        }

        /// <summary>
        /// Clicks that are neither the total container nor the project name are treated as back,
        /// such as a toolbar navigation click when this activity is the listener.
        /// </summary>
        public virtual void OnClick(View v)
        {
            if (v.Id == Resource.Id.totalAmount_container)
            {
                HandleGrandTotalLinkClick();
            }
            else if (v == _projectNameView)
            {
                HandleEasterEgg();
            }
            else
            {
                //Back button is clicked
                OnBackPressed();
            }
        }

        /// <summary>
        /// Requires Drawer, so it must be called after OnCreate. Assigning IsBackArrowUsed through
        /// its setter applies the restored back-arrow state to the new toggle.
        /// </summary>
        protected ABDrawerToggle CreateDrawerToggle(Android.Support.V7.Widget.Toolbar toolbar, View.IOnClickListener clickListener)
        {
            DrawerToggle = new ABDrawerToggle(this, Drawer, toolbar,
                Resource.String.navigation_drawer_open, Resource.String.navigation_drawer_close);
            DrawerToggle.SetOnDrawerStateChangedListener(this);
            Drawer.AddDrawerListener(DrawerToggle);
            DrawerToggle.ToolbarNavigationClickListener = clickListener;
            DrawerToggle.SyncState();
            IsBackArrowUsed = _shouldBackArrowBeEnabled;

            return DrawerToggle;
        }

        /// <summary>
        /// A tag that is null or not a FlexibleUIFragment skips the view save, but the project
        /// estimate is saved in every case. It runs on background tasks from RefreshTotal,
        /// LoadFragment and SaveAndSyncProjectToServer.
        /// </summary>
        private void SaveFragment(string fragmentTag)
        {
            (SupportFragmentManager.FindFragmentByTag(fragmentTag) as FlexibleUIFragment)?.ViewManager?.Save();
            ModelManager.CurrentProjectModel.SaveEstimate();
        }

        public Android.Support.V4.Content.Loader OnCreateLoader(int id, Bundle args)
        {
            // Null arguments mean both sections start collapsed; the loader is also told whether
            // this is a SketchActivity and which estimate view is chosen.
            return args != null ?
                new NavDrawerLoader(this, args.GetBoolean(IsFormsListExpandedKey), args.GetBoolean(IsAdvancedListExpandedKey), CurrentFragmentTag, this is Sketch.SketchActivity, _selectedEstimateView) :
                new NavDrawerLoader(this, false, false, CurrentFragmentTag, this is Sketch.SketchActivity, _selectedEstimateView);
        }

        public void OnLoaderReset(Android.Support.V4.Content.Loader loader)
        {
            // not implemented
        }

        public void OnLoadFinished(Android.Support.V4.Content.Loader loader, Java.Lang.Object data)
        {
            // destroy loader to ensure expensive loadInBackground() is only run once
            LoaderManager.GetInstance(this).DestroyLoader(loader.Id);

            // populate data
            ProjectModel model = ModelManager.CurrentProjectModel;
            _projectNameView.Text = model.DisplayName;

            // Data that is not a section list leaves the adapter contents as they were.
            var sections = data as JavaList<Section<ProjectListNavigationItem>>;
            if (sections != null)
            {
                _adapter.Clear();
                _adapter.AddAllSections((JavaList<Section<ProjectListNavigationItem>>)data);
            }

            // Scrolls to the current fragment's item only when it is listed.
            int fragmentPosition = _adapter.IndexOfFragmentItem(_currentFragmentTag);
            if (fragmentPosition != -1)
                _navList.ScrollToPosition(fragmentPosition);
        }

        /// <summary>
        /// Expandable headers toggle their section, and only Documents and Advanced Options record
        /// the new state. Fragment items close the drawer: an already selected item closes it only,
        /// while a new one is selected, stores its tag on the drawer contents view and starts a
        /// fragment change. The keyboard closes unless a fragment item returns early.
        /// </summary>
        public void OnNavItemClicked(int itemPosition, int section, int sectionPosition)
        {
            ProjectListNavigationItem item = _adapter.GetItem(itemPosition);

            if (item is ExpandableProjectNavItem expandableItem && _adapter.IsExpandable(section))
            {
                _adapter.ToggleSection(section, out var isExpanded);
                switch (expandableItem.Section)
                {
                    case EditProjectExpandableSections.Documents:
                        _isFormsListExpanded = isExpanded;
                        break;
                    case EditProjectExpandableSections.AdvancedOptions:
                        _isAdvancedListExpanded = isExpanded;
                        break;
                }
            }
            else if (item is FragmentNavigationItem fragmentItem)
            {
                if (fragmentItem.Selected)
                {
                    CloseDrawer(changingFragments: false);
                    return;
                }

                if (ShouldPreventNavigationChange(fragmentItem.FragmentTag))
                {
                    return;
                }

                _adapter.Selected = itemPosition;

                // Only the target tag is recorded here; no fragment is loaded in this method.
                _drawerContents.Tag = fragmentItem.FragmentTag;
                CloseDrawer(changingFragments: true);
            }

            UiDisplayUtil.CloseSoftKeyboard(this, Drawer);
        }

        public void OnReceive(Context context, Intent intent)
        {
            // Only the rename action is handled; other actions are ignored.
            switch (intent.Action)
            {
                case ProjectRenameSucceededAction:
                    RefreshProjectName();
                    break;
            }
        }

        /// <summary>
        /// Maps the chosen view to its fragment tag: Sketch gives "SketchFragment", ListView gives
        /// "ListViewItemsInventoryFragment", and anything else gives the landing page without a
        /// mode log. The estimate navigation item is retargeted, and the view opens only when
        /// launchEstimateView is true.
        /// </summary>
        public void EstimateViewSelected(SelectedEstimateView selectedEstimateView, bool launchEstimateView)
        {
            _selectedEstimateView = selectedEstimateView;

            string fragmentTag;
            switch (_selectedEstimateView)
            {
                case SelectedEstimateView.Sketch:
                    fragmentTag = "SketchFragment";
                    ProjectLogger.ChangedEstimationMode(EstimationMode.Sketch);
                    break;

                case SelectedEstimateView.ListView:
                    fragmentTag = "ListViewItemsInventoryFragment";
                    ProjectLogger.ChangedEstimationMode(EstimationMode.ListView);
                    break;

                default:
                    fragmentTag = "EstimateLandingPageFragment";
                    break;
            }

            if (_adapter.GetItem(RS.ESTIMATE) is FragmentNavigationItem navItem)
            {
                navItem.FragmentTag = fragmentTag;
            }

            if (launchEstimateView)
            {
                NotifyViewChange(fragmentTag);
            }
        }

        /// <summary>
        /// Drawer events are forwarded only when the current fragment implements the drawer-state
        /// interface.
        /// </summary>
        public void OnDrawerOpened()
        {
            (SupportFragmentManager.FindFragmentByTag(CurrentFragmentTag) as ABDrawerToggle.IOnDrawerStateChanged)?.OnDrawerOpened();
        }

        /// <summary>
        /// Mirrors OnDrawerOpened for the close event.
        /// </summary>
        public void OnDrawerClosed()
        {
            (SupportFragmentManager.FindFragmentByTag(CurrentFragmentTag) as ABDrawerToggle.IOnDrawerStateChanged)?.OnDrawerClosed();
        }
    }
}
