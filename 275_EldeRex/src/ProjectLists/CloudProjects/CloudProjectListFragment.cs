/*
 * Shows the server's project list in a RecyclerView and drives the network work behind it:
 * refreshing and paging the list, deleting projects, rejecting assignments, breaking locks and
 * queuing downloads. Nearly every network action goes through CheckNetworkWiFi. It stores the
 * requested action as an int in a Bundle, then either shows a no-network warning, asks for a Wi-Fi
 * bypass and resumes in OnCheckBypassWifiHandler, or dispatches at once through RunHandler.
 * Results come back through broadcast receivers registered in OnResume and cleared in OnPause, and
 * through messenger subscriptions taken in OnStart and disposed in OnStop. One more subscription
 * lives from OnCreate to OnDestroy. Cached rows come from the shared CloudProjectsListModel, and
 * the adapter is rebuilt from it whenever a download finishes.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Android.App;
using Android.Content;
using Android.Graphics;
using Android.Gms.Maps;
using Android.OS;
using Android.Runtime;
using Android.Support.V4.Content;
using Android.Support.V4.Widget;
using Android.Support.V7.Widget;
using Android.Support.V4.App;
using Android.Views;
using Android.Widget;

using Shared;
using Shared.Data;
using Shared.Models;
using Shared.Models.Filter;
using Shared.Project;
using Shared.Project.Checkout;
using Shared.Util;
using Shared.IoC;
using Shared.SyncQueue.Interfaces.Global;
using Shared.SyncQueue.Interfaces.Shared;
using Shared.SyncQueue.Interfaces.Messages;
using Shared.Messages;
using Shared.Networking;
using Shared.Networking.Api;
using Shared.Networking.Errors;
using Shared.ProjectDuplicator;
using Shared.Logging;
using Shared.Caching;
using Ixrerio.Interface.ITables;
using Ixrerio.Data;
using Ixrerio.Data.ProjDoc;

using EldeRex.AndroidShared;
using EldeRex.AndroidShared.Utilities;
using EldeRex.AndroidShared.Dialogs;
using EldeRex.AndroidShared.Interfaces;
using EldeRex.AndroidShared.Networking;
using EldeRex.AndroidShared.Extensions;
using EldeRex.ProjectLists.SupplementCorrection;
using EldeRex.ProjectLists.ViewModels;
using Fragment = Android.Support.V4.App.Fragment;
using DialogFragment = Android.Support.V4.App.DialogFragment;
using Toolbar = Android.Support.V7.Widget.Toolbar;
using SearchView = Android.Support.V7.Widget.SearchView;
using PopupMenu = Android.Widget.PopupMenu;
using SR_RS = Shared.Res.RS;
using Ixrerio.Data.NetworkingModels;
using DividerItemDecoration = Android.Support.V7.Widget.DividerItemDecoration;

namespace EldeRex.ProjectLists.CloudProjects
{
    public class CloudProjectListFragment : Fragment, SearchView.IOnQueryTextListener, IActionBarTitle, IFilterRuleStorage, IBundleStorage, IProjectInfoListener,
                                            View.IOnLongClickListener, View.IOnClickListener, PopupMenu.IOnMenuItemClickListener, IOnInitializeListener, 
                                            PaginationScrollListener.IOnNextPageThresholdHitListener, SwipeRefreshLayout.IOnRefreshListener
    {
        /// <summary>
        /// Each value is stored as an int under WifiBypassHandlerKey, so the requested action
        /// survives the round trip through the Wi-Fi bypass prompt and is picked again by
        /// RunHandler or RunCancelHandler.
        /// </summary>
        private enum WifiBypassHandler { RefreshCloudList, GetNextCloudListPage, ProjectDeletion, BreakLock, DownloadProject }
        
        public const string FragmentKey = "CloudProjectListFragment";
        
        private const string BundleLoginHelper = "CloudProjectListFragment.LoginHelper";
        private const string ConfirmDeleteProjectDialogTag = "CloudProjectListFragment.ConfirmDeleteProjectDialogTag";
        private const string ConfirmDeleteAssignmentDialogTag = "CloudProjectListFragment.ConfirmDeleteAssignmentDialogTag";
        private const string ArgEstKey = "CloudProjectListFragment.EstKey";
        private const string ServerProjectListErrorDlgTag = "ServerProjectListErrorDlgTag";
        private const string DuplicationProgressDialogTag = "CloudProjectListFragment.DuplicationProgress";
        /// <summary>
        /// Set on ProjectDeletion requests so that RunHandler can choose between a plain delete and
        /// rejecting an assignment with the reason stored under RejectReasonKey.
        /// </summary>
        private const string ProjectIsAssignmentKey = "CloudProjectListFragment.ProjectIsAssignment";
        private const string RejectReasonKey = "CloudProjectListFragment.RejectReason";
        private const string NoConnectionMessageDlgTag = "CloudProjectListFragment.NoConnectionMessageDlgTag";
        private const string GenericErrorMessageDialogTag = "CloudProjectListFragment.GenericErrorMessageDialogTag";
        private const string SearchQueryKey = "CloudProjectListFragmentSearchQuery";
        private const string ScrollPositionKey = "CloudProjectListFragment.ScrollPosition";
        private const string WifiBypassHandlerKey = "CloudProjectListFragment.WifiBypassHandler";
        private const string RefreshEntireCloudListKey = "CloudProjectListFragment.RefreshEntireCloudList";
        /// <summary>
        /// HideNetworkErrorMessagesKey suppresses the no-network dialog and the bypass prompt in
        /// CheckNetworkWiFi, and is passed on to the list service. LimitConnectionErrorsKey puts
        /// the no-network dialog under the 15-second throttle in ConnectionErrorLimitReached.
        /// </summary>
        private const string HideNetworkErrorMessagesKey = "CloudProjectListFragment.HideNetworkErrorMessages";
        private const string LimitConnectionErrorsKey = "CloudProjectListFragment.ShouldLimitConnectionError";
        /// <summary>
        /// Written in OnSaveInstanceState and read in OnCreate, so the error throttle window
        /// carries over when the fragment is recreated.
        /// </summary>
        private const string TimeLastConnectionErrorWasShownKey = "CloudProjectListFragment.TimeLastConnectionErrorWasShown";
        
        /// <summary>
        /// Passed to StartActivityForResult for SupplementCorrectionActivity and matched again in
        /// OnActivityResult.
        /// </summary>
        private const int SupplementCorrectionRequestCode = 123;

        private ProjectListAdapter<CloudProjectItemView> _projListAdapter;
        private RecyclerView _recyclerView;
        /// <summary>
        /// Built in OnCreateView. Its OnCreateView, OnStart, OnStop and OnDestroyView calls are
        /// forwarded from the matching fragment callbacks.
        /// </summary>
        private SlowConnectionBehavior _slowConnectionBehavior;
        /// <summary>
        /// Each receiver is created and registered in OnResume and cleared in OnPause, so
        /// broadcasts are only handled while the fragment is resumed.
        /// </summary>
        private BroadcastReceiverDelegator _deleteProjectReceiver;
        private BroadcastReceiverDelegator _projectListDownloadedReceiver;
        private BroadcastReceiverDelegator _projectListDownloadStartedReceiver;
        private BroadcastReceiverDelegator _authenticationErrorReceiver;
        /// <summary>
        /// Subscribed in OnCreate and disposed in OnDestroy. The five tokens after it are
        /// subscribed in OnStart and disposed in OnStop.
        /// </summary>
        private TinyMessenger.TinyMessageSubscriptionToken _projectErrorToken;
        private TinyMessenger.TinyMessageSubscriptionToken _checkoutCompleteToken;
        private TinyMessenger.TinyMessageSubscriptionToken _checkoutErrorToken;
        private TinyMessenger.TinyMessageSubscriptionToken _checkoutProgressToken;
        private TinyMessenger.TinyMessageSubscriptionToken _queueItemSucceededProcessingToken;
        private TinyMessenger.TinyMessageSubscriptionToken _queueItemErrorProcessingToken;

        /// <summary>
        /// Shared models taken from ModelManager. The adapter is filled from the list model's
        /// filtered items, so cached rows can be shown before any server call.
        /// </summary>
        private CloudProjectsListModel _cloudProjectListModel;
        private ProjectStatusModel _projectStatusModel;
        /// <summary>
        /// DateTime.MaxValue means no connection error has been shown yet. Otherwise it holds the
        /// local time of the last no-network dialog counted by the throttle.
        /// </summary>
        private DateTime _timeLastConnectionErrorWasShown;

        private IOnCloudScopeWifiBypassActive _onWifiBypassActive;
        private IActionBarTitleUpdater _actionBarTitleUpdater;
        private IProjectFilterer _projectFilterer;
        private IMobileLogger _logger;
        private Toolbar _toolbar;
        private ImageView _titleImageView;
        /// <summary>
        /// Created empty on first use by GetActiveFilterRules.
        /// </summary>
        private List<FilterRule> _activeFilterRules;
        /// <summary>
        /// Vertical scroll offset in pixels, read from a Bundle in Retrieve. It is set to -1 once
        /// RestoreRecyclerViewPosition has applied it, so it is applied only once.
        /// </summary>
        private int _savedScrollPosition;
        /// <summary>
        /// True when OnCreate got no saved state. It switches on the silent refresh and the scroll
        /// restore.
        /// </summary>
        private bool _isFirstTime;

        private SwipeRefreshLayout _swipeRefreshLayout;
        /// <summary>
        /// Runs the delayed queue-status updates on the main thread. OnDestroy removes anything
        /// still pending.
        /// </summary>
        private Handler _queueItemMessageHandler;
        public override void OnAttach(Context context)
        {
            base.OnAttach(context);

            // All three casts throw InvalidCastException unless the hosting activity implements
            // these interfaces.
            _onWifiBypassActive = (IOnCloudScopeWifiBypassActive)context;
            _actionBarTitleUpdater = (IActionBarTitleUpdater)context;
            _projectFilterer = (IProjectFilterer)context;
        }

        public override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);

            _queueItemMessageHandler = new Handler(Looper.MainLooper);
            _logger = IoCContainer.Instance.Resolve<IMobileLogger>();

            /*
             * Receive events when server project errors occur.
             */
            var messenger = IoCContainer.Instance.Resolve<TinyMessenger.ITinyMessengerHub>();
            // Subscribed without the UI proxy used in OnStart, so the handler can run on the
            // publishing thread. HandleAuthenticationError posts its adapter refresh with
            // RunOnUiThread.
            _projectErrorToken = messenger.Subscribe<ProjectErrorMessage>(HandleProjectErrorMessage);

            // Needed for OnCreateOptionsMenu to be called for this fragment.
            HasOptionsMenu = true;

            _cloudProjectListModel = ModelManager.CloudProjectsListModel;
            _projectStatusModel = ModelManager.ProjectStatusModel;

            // When the status model raises ResetItemStatusHandler, the cloud list model resets its
            // server project status.
            _projectStatusModel.ResetItemStatusHandler += _cloudProjectListModel.ResetServerProjectStatus;

            _actionBarTitleUpdater?.UpdateActionBarTitle();

            _isFirstTime = savedInstanceState == null;

            // A fresh start uses MaxValue, meaning no error shown yet. After recreation the stored
            // binary value is restored, falling back to MaxValue if the key is missing.
            _timeLastConnectionErrorWasShown = _isFirstTime ? DateTime.MaxValue : DateTime.FromBinary(savedInstanceState.GetLong(TimeLastConnectionErrorWasShownKey, DateTime.MaxValue.ToBinary()));
        }

        public override void OnDestroy()
        {
            base.OnDestroy();
            _projectErrorToken.Dispose();
            _onWifiBypassActive = null;

            // Passing null removes every pending callback and message, so the delayed adapter
            // updates from the queue handlers cannot run after the fragment is destroyed.
            _queueItemMessageHandler.RemoveCallbacksAndMessages(null);
        }

        public override void OnDestroyView()
        {
            base.OnDestroyView();

            _slowConnectionBehavior.OnDestroyView();
        }

        public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
        {
            var view = inflater.Inflate(Resource.Layout.generic_projectlist_layout, null);

            // Created before the list views are looked up. Its lifecycle calls depend on this
            // instance existing from here to OnDestroyView.
            _slowConnectionBehavior = new SlowConnectionBehavior(view, Activity);
            _slowConnectionBehavior.OnCreateView();

            _recyclerView = view.FindViewById<RecyclerView>(Resource.Id.rv_listitems);

            var llm = new LinearLayoutManager(Activity, LinearLayoutManager.Vertical, false);
            var dividerItemDecoration = new DividerItemDecoration(Activity, llm.Orientation);

            _recyclerView.SetLayoutManager(llm);
            _recyclerView.AddItemDecoration(dividerItemDecoration);
            // The fragment receives item clicks, long clicks and item initialization. OnInitialize
            // uses the last of these to attach the delete, download, break-lock and retry
            // callbacks to each row.
            _projListAdapter = new ProjectListAdapter<CloudProjectItemView>()
            {
                ProjectClickListener = this,
                ProjectLongClickListener = this,
                ProjectInitializeListener = this,
            };
            _recyclerView.SetAdapter(_projListAdapter);

            // Tint for the caret shown next to the toolbar title.
            var primaryColor = new Color(ContextCompat.GetColor(Context, Resource.Color.primary_700));

            // The int cast truncates, so adding 0.5 rounds the 1dp margin to the nearest pixel.
            // For example, a DpToPx result of 2.6 becomes 3.1 and is cast to 3 rather than 2.
            var layoutParams = new LinearLayout.LayoutParams(ViewGroup.LayoutParams.MatchParent, ViewGroup.LayoutParams.WrapContent)
            {
                TopMargin = (int)(UiDisplayUtil.DpToPx(1f) + 0.5),
                Gravity = GravityFlags.CenterVertical
            };
            // This caret is added to the toolbar in ToolbarFilterSetup. Its clicks reach OnClick,
            // which opens the my/all projects popup.
            _titleImageView = new ImageView(Activity)
            {
                LayoutParameters = layoutParams,
            };
            _titleImageView.SetImageResource(Resource.Drawable.icon_caret);
            _titleImageView.SetColorFilter(primaryColor, PorterDuff.Mode.SrcIn);
            _titleImageView.SetOnClickListener(this);

            _swipeRefreshLayout = view.FindViewById<SwipeRefreshLayout>(Resource.Id.home_screen_swipe_container);
            _swipeRefreshLayout.SetOnRefreshListener(this);
            // The same accent color is given for every step of the spinner animation.
            _swipeRefreshLayout.SetColorSchemeResources(Resource.Color.accentColor, Resource.Color.accentColor, Resource.Color.accentColor, Resource.Color.accentColor);

            return view;
        }

        public override void OnPause()
        {
            base.OnPause();
            // An open project info dialog is closed whenever the fragment pauses.
            DismissProjectInfoDialog();

            // Broadcasts sent while paused are not received. OnResume rebuilds the rows from the
            // model through RefreshCloudListFromCacheAndServer instead.
            EldeRex.AndroidShared.Utilities.BroadcastUtil.ClearReceiver(Activity, ref _projectListDownloadedReceiver);
            EldeRex.AndroidShared.Utilities.BroadcastUtil.ClearReceiver(Activity, ref _projectListDownloadStartedReceiver);
            EldeRex.AndroidShared.Utilities.BroadcastUtil.ClearReceiver(Activity, ref _deleteProjectReceiver);
            EldeRex.AndroidShared.Utilities.BroadcastUtil.ClearReceiver(Activity, ref _authenticationErrorReceiver);
            // OnResume adds a new PaginationScrollListener each time, so the old ones must be
            // removed here to avoid duplicate page requests.
            _recyclerView.ClearOnScrollListeners();
        }

        #pragma warning disable CS0618
        public override void OnResume()
        {
            base.OnResume();
            _projListAdapter.ProjectLongClickListener = this;
            _projListAdapter.ProjectClickListener = this;

            _projectListDownloadedReceiver = new BroadcastReceiverDelegator(OnProjectListDownloaded, true);
            // Receives the list service's results, which OnProjectListDownloaded handles.
            Activity.RegisterReceiver(_projectListDownloadedReceiver, BroadcastUtil.CreateIntentFilter("CloudProjectListService"));

            _projectListDownloadStartedReceiver = new BroadcastReceiverDelegator(OnProjectListDownloadStarted, false);
            Activity.RegisterReceiver(_projectListDownloadStartedReceiver, new IntentFilter("CloudProjectListService.DownloadStartedAction"));

            _deleteProjectReceiver = new BroadcastReceiverDelegator(OnCloudProjectDeleted, true);
            // Receives delete and reject results, which OnCloudProjectDeleted handles.
            Activity.RegisterReceiver(_deleteProjectReceiver, BroadcastUtil.CreateIntentFilter("SingleServerScopeService"));

            _authenticationErrorReceiver = new BroadcastReceiverDelegator(OnAuthenticationError, true);
            // Any authentication error broadcast leads to HandleAuthenticationError, which
            // refreshes the rows and logs out.
            Activity.RegisterReceiver(_authenticationErrorReceiver, new IntentFilter("com.fendanex.jalterelaction.AUTHENTICATION_ERROR"));

            // Dialog fragments recreated by the FragmentManager come back without the C# callbacks
            // assigned when they were first shown, so the callbacks are reattached here.
            RestoreDialogListeners();
            RefreshCloudListFromCacheAndServer();

            // The listener is given IsServiceRunning and calls OnNextPageThresholdHit, which
            // requests the next page through the network check.
            _recyclerView.AddOnScrollListener(new PaginationScrollListener(this, IsServiceRunning, 5));
        }
        #pragma warning restore CS0618

        public override void OnStart()
        {
            base.OnStart();
            NavigationLogger.EnteredPage(NavigationPage.CloudList);
            // The caret and title click listener are added here and taken off again in
            // ResetToolbar from OnStop.
            ToolbarFilterSetup();

            DuplicateProjectViewModel duplicateProject = Activity.GetViewModel<DuplicateProjectViewModel>();
            // Each observer has this fragment as its owner. OnStop removes all three.
            duplicateProject.DuplicationStarted.Observe(this, OnDuplicationStarted);
            duplicateProject.ErrorMessage.Observe(this, OnDuplicationError);
            duplicateProject.DuplicatedProjectData.Observe(this, OnDuplicationSuccess);

            /*
             * Receive events on the UI thread
             */
            var proxyHandler = new AndroidUiTinyMessageProxy(Activity);
            var messenger = IoCContainer.Instance.Resolve<TinyMessenger.ITinyMessengerHub>();
            // All five handlers are delivered through proxyHandler on the UI thread, and the
            // tokens are disposed in OnStop.
            _checkoutCompleteToken = messenger.Subscribe<CheckoutCompleteMessage>(HandleCheckoutCompleteMessage, proxyHandler);
            _checkoutErrorToken = messenger.Subscribe<ErrorCheckingProjectOutMessage>(HandleCheckoutErrorMessage, proxyHandler);
            _checkoutProgressToken = messenger.Subscribe<CheckoutProgressMessage>(HandleCheckoutProgressMessage, proxyHandler);
            _queueItemSucceededProcessingToken = messenger.Subscribe<SucceededProcessingQueueItemMessage<IGlobalQueueTask>>(HandleQueueItemSucceededProcessing, proxyHandler);
            _queueItemErrorProcessingToken = messenger.Subscribe<ErrorProcessingQueueItemMessage<IGlobalQueueTask>>(HandleQueueItemErrorProcessing, proxyHandler);

            _slowConnectionBehavior.OnStart();
        }

        public override void OnStop()
        {
            base.OnStop();
            NavigationLogger.LeftPage(NavigationPage.CloudList);
            ResetToolbar();

            DuplicateProjectViewModel duplicateProject = Activity.GetViewModel<DuplicateProjectViewModel>();
            duplicateProject.ErrorMessage.RemoveObservers(this);
            duplicateProject.DuplicatedProjectData.RemoveObservers(this);
            duplicateProject.DuplicationStarted.RemoveObservers(this);

            _checkoutCompleteToken.Dispose();
            _checkoutErrorToken.Dispose();
            _checkoutProgressToken.Dispose();
            _queueItemSucceededProcessingToken.Dispose();
            _queueItemErrorProcessingToken.Dispose();

            _slowConnectionBehavior.OnStop();
        }

        public override void OnActivityResult(int requestCode, int resultCode, Intent data)
        {
            base.OnActivityResult(requestCode, resultCode, data);

            // A supplement correction result downloads the project with the corrected info only on
            // OK. The correction model is removed on any result, including cancel.
            if (requestCode == SupplementCorrectionRequestCode)
            {
                if (resultCode == (int)Result.Ok)
                {
                    var estKey = data.GetEstimateKey("com.fendanex.jalterel.EstimateKeyUtil.EstimateKey");
                    PerformProjectDownload(estKey, ModelManager.SupplementCorrectionModel.GetSupplementInfo());
                }

                ModelManager.RemoveSupplementCorrectionModel();
            }
        }
        public override void OnSaveInstanceState(Bundle outState)
        {
            base.OnSaveInstanceState(outState);
            // ToBinary keeps the DateTime kind, and FromBinary in OnCreate reverses it.
            outState.PutLong(TimeLastConnectionErrorWasShownKey, _timeLastConnectionErrorWasShown.ToBinary());
        }

        /// <summary>
        /// Shows cached rows first, then decides whether to ask the server. Cached rows with a
        /// dirty filter or changed sort lead to a visible refresh. Cached rows on a fresh creation
        /// lead to a silent full refresh. Cached rows after recreation with nothing changed stay as
        /// they are. With no cached rows, a visible refresh starts unless the service is already
        /// running.
        /// </summary>
        private void RefreshCloudListFromCacheAndServer()
        {
            if (_cloudProjectListModel.FilteredItems.Any())
            {
                // Update the list with cached projects
                DismissSwipeRefreshLayoutProgress();
                _projListAdapter.RefreshFromModel(_cloudProjectListModel);
                // Only takes effect on a fresh creation with a positive saved offset.
                RestoreRecyclerViewPosition();

                // If we have a filter that has changed or a sort rule has changed then refresh the list
                // Use the service unless one is already running
                if (!CloudProjectListService.Running &&
                    (ModelManager.CloudProjectFilterModel.IsDirty || _cloudProjectListModel.HasSortCriteriaChanged))
                {
                    CheckNetworkWiFi(WifiBypassHandler.RefreshCloudList);

                    // The sort flag is cleared as soon as the request is made, whether or not the
                    // network check lets the refresh run.
                    ModelManager.CloudProjectsListModel.HasSortCriteriaChanged = false;
                    return;
                }

                // Else, are we a returning user? If so, then refresh silently
                if (_isFirstTime && !CloudProjectListService.Running)
                {
                    // A silent refresh hides network messages, which also skips the Wi-Fi bypass
                    // prompt. It throttles connection errors and reloads all pages rather than
                    // only the first.
                    var bundle = new Bundle();
                    bundle.PutBoolean(HideNetworkErrorMessagesKey, true);
                    bundle.PutBoolean(LimitConnectionErrorsKey, true);
                    bundle.PutBoolean(RefreshEntireCloudListKey, true);
                    CheckNetworkWiFi(WifiBypassHandler.RefreshCloudList, bundle);
                }
            }
            else
            {
                // Nothing cached to show, so load the list from the server
                if (!CloudProjectListService.Running)
                {
                    CheckNetworkWiFi(WifiBypassHandler.RefreshCloudList);
                }
            }
        }

        /// <summary>
        /// Post defers the scroll until the RecyclerView has laid out the restored rows. For
        /// example, a saved offset of 480 becomes ScrollBy(0, 480) once and then -1.
        /// </summary>
        private void RestoreRecyclerViewPosition()
        {
            if (_savedScrollPosition > 0 && _isFirstTime)
            {
                var scrollY = _savedScrollPosition;
                _savedScrollPosition = -1;
                _recyclerView.Post(() => _recyclerView.ScrollBy(0, scrollY));
            }
        }

        /// <summary>
        /// Only users with CanViewProjectsAll get the caret and a clickable title for switching
        /// between their own projects and all projects.
        /// </summary>
        private void ToolbarFilterSetup()
        {
            if (UserRightsUtil.CanViewProjectsAll)
            {
                _toolbar = Activity?.FindViewById<Toolbar>(Resource.Id.top_toolbar);
                _toolbar?.GetToolbarItemContainer()?.AddView(_titleImageView);
                _toolbar?.SetTitleClickListener(this);
            }
        }

        private void ResetToolbar()
        {
            _toolbar?.SetTitleClickListener(null);
            // Every view in the toolbar item container is removed, not only the caret added in
            // ToolbarFilterSetup.
            _toolbar?.GetToolbarItemContainer()?.RemoveAllViews();
        }

        /// <summary>
        /// Builds the Bundle that carries a project key through CheckNetworkWiFi and the bypass
        /// prompt to RunHandler. Callers add their own keys to it.
        /// </summary>
        private Bundle GetBundleForProjectInfo(EstimateKeyPlus estKey)
        {
            var bundle = new Bundle();
            bundle.SetEstimateKey(estKey, "com.fendanex.jalterel.EstimateKeyUtil.EstimateKey");
            return bundle;
        }

        /// <summary>
        /// The action is stored in the bundle before any check, because the same bundle is later
        /// read either by RunHandler or by the bypass callback. A missing bundle is replaced by an
        /// empty one.
        /// </summary>
        private void CheckNetworkWiFi(WifiBypassHandler handler, Bundle bundle = null)
        {
            bundle = bundle ?? new Bundle();
            bundle.PutInt(WifiBypassHandlerKey, (int)handler);

            bool hideNetworkMsg = bundle.GetBoolean(HideNetworkErrorMessagesKey, false);

            var connectionState = NetworkConnectionState.Instance;
            // When HasDataConnection returns ConnectionFailure.None, the action is dropped and
            // only the no-network warning path runs.
            if (connectionState.HasDataConnection == NetworkConnectionState.ConnectionFailure.None)
            {
                DismissSwipeRefreshLayoutProgress();

                // The && short-circuits, so ConnectionErrorLimitReached is called, and its
                // timestamp updated, only when LimitConnectionErrorsKey is set.
                bool connectionErrorLimitReached = bundle.GetBoolean(LimitConnectionErrorsKey, false) && ConnectionErrorLimitReached();

                if (!hideNetworkMsg && !connectionErrorLimitReached)
                {
                    // The message is registered with DialogGate first, and the dialog is shown
                    // only when the gate allows it.
                    DialogGate.Instance.RegisterDialogMessage(SR_RS.ERROR_NO_NETWORK);
                    if (DialogGate.Instance.OKToDisplay(SR_RS.ERROR_NO_NETWORK))
                    {
                        XactMessageDialogFragment.CreateDismissing(SR_RS.WARNING, SR_RS.ERROR_NO_NETWORK, SR_RS.OK)
                            .Show(FragmentManager, NoConnectionMessageDlgTag);
                    }
                }
            }
            else if (connectionState.WifiBypassNeeded())
            {
                // With hidden messages and a bypass needed, neither the prompt nor the action
                // runs.
                if (!hideNetworkMsg)
                {
                    // The bundle is handed back as callbackData in OnCheckBypassWifiHandler, which
                    // is how the chosen action resumes.
                    connectionState.PromptForWifiBypass(FragmentManager, OnCheckBypassWifiHandler, bundle);
                }
            }
            else
            {
                RunHandler(bundle);
            }
        }

        /// <summary>
        /// Public so it can be passed as the bypass prompt's callback. A null callbackData means
        /// the prompt was not started with a request from this fragment, so nothing runs.
        /// </summary>
        public void OnCheckBypassWifiHandler(bool okToContinue, Bundle callbackData = null)
        {
            if (callbackData == null)
            {
                // This fragment instantiated it so if it's null, we're doing housekeeping
                return;
            }

            if (okToContinue)
            {
                // The host activity is told before the action runs.
                _onWifiBypassActive?.CloudResetWifiBypassOnStop();
                RunHandler(callbackData);
            }
            else
            {
                // Declining the bypass runs only the cancel step. Only RefreshCloudList has one,
                // which stops the refresh spinner.
                RunCancelHandler((WifiBypassHandler)callbackData.GetInt(WifiBypassHandlerKey));
            }
        }

        private void RunCancelHandler(WifiBypassHandler handlerName)
        {
            switch (handlerName)
            {
                case WifiBypassHandler.RefreshCloudList:
                    DismissSwipeRefreshLayoutProgress();
                    break;
            }
        }

        private void RunHandler(Bundle bundle)
        {
            // Reads the action and the project key from the same bundle that CheckNetworkWiFi
            // filled, then dispatches. The actions that need no project still read the key here.
            var handlerName = (WifiBypassHandler)bundle.GetInt(WifiBypassHandlerKey);
            var estKey = bundle.GetEstimateKey("com.fendanex.jalterel.EstimateKeyUtil.EstimateKey");

            switch (handlerName)
            {
                case WifiBypassHandler.ProjectDeletion:
                    // A missing reason becomes an empty string.
                    var rejectReason = bundle.GetString(RejectReasonKey, string.Empty);
                    var isAssignment = bundle.GetBoolean(ProjectIsAssignmentKey);
                    PerformProjectDeletion(estKey, isAssignment, rejectReason);
                    break;
                case WifiBypassHandler.RefreshCloudList:
                    var hideNetworkErrorMessages = bundle.GetBoolean(HideNetworkErrorMessagesKey, false);
                    var refreshEntireCloudList = bundle.GetBoolean(RefreshEntireCloudListKey, false);
                    // The refresh is started without waiting for it. Its results arrive later
                    // through the list download broadcasts.
                    PerformProjectListRefreshAsync(refreshEntireCloudList, hideNetworkErrorMessages);
                    break;
                case WifiBypassHandler.BreakLock:
                    PerformBreakLockAsync(estKey);
                    break;
                case WifiBypassHandler.DownloadProject:
                    TryDownloadingProject(estKey);
                    break;
                case WifiBypassHandler.GetNextCloudListPage:
                    PerformGetNextCloudListPageAsync();
                    break;
            }
        }

        /// <summary>
        /// Checks run in this order: project limit, which shows a toast; a download already in
        /// progress, which returns silently; the server's supplement correction check; and
        /// detachment after the await. Then either the correction activity opens or the download is
        /// queued.
        /// </summary>
        private async void TryDownloadingProject(EstimateKeyPlus estKey)
        {
            var profileCode = estKey.ProfileCode;
            if (ProjectLimitExceeded(profileCode))
            {
                return;
            }

            if (ProjectDownloadHelper.IsProjectDownloading(estKey))
            {
                return;
            }

            SupplementCorrectionNeededResult response = await SupplementCorrectionModel.IsSupplementCorrectionNeededAsync(estKey);
            // The fragment may have been detached during the await. Without a FragmentManager the
            // dialogs below cannot be shown.
            if (!IsAdded)
            {
                return;
            }

            // A server error message takes priority over the correction flag.
            if (!string.IsNullOrEmpty(response.ErrorMessage))
            {
                ShowGenericErrorMessageDialog(response.ErrorMessage);
                return;
            }

            if (response.IsSupplementCorrectionNeeded)
            {
                ShowSupplementCorrectionActivity(estKey);
            }
            else
            {
                PerformProjectDownload(estKey , supplementCorrectionInfo: null);
            }
        }
        
        private void ShowSupplementCorrectionActivity(EstimateKeyPlus estKey)
        {
            // The result comes back to OnActivityResult under SupplementCorrectionRequestCode,
            // carrying the same project key.
            var intent = new Intent(Context, typeof(SupplementCorrectionActivity));
            intent.SetEstimateKey(estKey, "com.fendanex.jalterel.EstimateKeyUtil.EstimateKey");
            intent.PutExtra("ProjectName", _cloudProjectListModel.GetProject(estKey)?.InsuredNameOrProjectCode);
            StartActivityForResult(intent, SupplementCorrectionRequestCode);
        }

        private void PerformProjectDownload(EstimateKeyPlus estKey, SupplementCorrectionInfo supplementCorrectionInfo = null)
        {
            // Adds the project's profile to a local filter if needed.
            ProjectDownloadHelper.AddProfileToFilterIfNecessary(estKey.ProfileCode, new ProjectFilterModel(ProjectFilterType.Local));
            ProjectDownloadHelper.EnqueueProjectDownload(estKey, supplementCorrectionInfo);
            // Refreshes the row for this project ID so its queued state is shown.
            _projListAdapter.NotifyItemChanged(estKey.ProjectID);
        }

        /// <summary>
        /// Shows the row's spinner, checks locally whether the lock can be broken, then asks the
        /// server. An empty message at the end means success and goes on to TryDownloadingProject.
        /// Any message hides the spinner and is shown in the error dialog.
        /// </summary>
        private async void PerformBreakLockAsync(EstimateKeyPlus estKey)
        {
            if (ProjectLimitExceeded(estKey.ProfileCode))
            {
                return;
            }

            ToggleProgress(estKey, true);

            EstimateProjectListDisplayItem projectListEstimateItem = _cloudProjectListModel.GetProject(estKey) as EstimateProjectListDisplayItem;

            string message;
            // When the check fails, message holds its reason and the server is not called.
            if (ModelManager.ProjectStatusModel.CanBreakProjectStatus(projectListEstimateItem, out message))
            {
                var projApi = NetworkApi.Resolve<IProjectApi>();

                try
                {
                    var breakResponse = await projApi.Execute(api => api.BreakCheckedOutStatus(estKey.ProjectID));
                    // A null or empty server error message counts as success.
                    message = breakResponse.ErrorMessage;
                }
                catch (NetworkTaskException nte)
                {
                    // An authorization failure returns at once. HandleAuthenticationError
                    // refreshes the rows and logs out.
                    if (nte.Error == NetworkTaskException.ErrorType.NotAuthorized)
                    {
                        HandleAuthenticationError();
                        return;
                    }

                    message = NetworkTaskException.GetMessageForNetworkError(nte.Error);
                }
                catch
                {
                    // Any other exception becomes the generic unknown-error message.
                    message = SR_RS.SERVER_COMMUNICATION_ERROR_UNKNOWN_ERROR;
                }
            }

            // The fragment may have been detached during the await, so nothing more is done.
            if (!IsAdded)
            {
                return;
            }

            if (string.IsNullOrEmpty(message))
            {
                TryDownloadingProject(estKey);
            }
            else
            {
                ToggleProgress(estKey, false);
                ShowGenericErrorMessageDialog(message);
            }
        }

        /// <summary>
        /// Only NotAuthorized network failures are handled. Other project errors are ignored by
        /// this fragment.
        /// </summary>
        private void HandleProjectErrorMessage(ProjectErrorMessage message)
        {
            if (message.ProcessException != null)
            {
                var networkException = message.ProcessException as NetworkTaskException;
                if (networkException != null && networkException.Error == NetworkTaskException.ErrorType.NotAuthorized)
                {
                    // If the project is in the cloud list, its processing and server-deleting
                    // flags are cleared so the row does not stay in a busy state after logout.
                    ProjectListDisplayItem localProject = ModelManager.CloudProjectsListModel.GetProject(message.EstKey);
                    if (localProject != null)
                    {
                        var localId = localProject.ToKey();
                        ProjectProperties.SetIsLocalProcessing(localId, false);
                        ProjectProperties.SetIsServerDeleting(localId, false);
                    }

                    HandleAuthenticationError();
                }
            }
        }
        /// <summary>
        /// Projects missing from the cloud list are ignored. Otherwise the project is marked
        /// checked out and its row is refreshed by GUID.
        /// </summary>
        private void HandleCheckoutCompleteMessage(CheckoutCompleteMessage message)
        {
            // The built message (145's) carries the project GUID.
            ProjectListDisplayItem displayItem = _cloudProjectListModel.GetProjectForGUID(message.Content);
            if (displayItem == null)
            {
                return;
            }

            ProjectStatusModel.SetCheckedOutProjectStatus(displayItem as EstimateProjectListDisplayItem);
            _projListAdapter.UpdateItemProgressAndStatus(displayItem.ProjectGUID);
        }

        private void HandleCheckoutErrorMessage(TinyMessenger.GenericTinyMessage<Exception> message)
        {
            // The message content must be a ProjectException, or the cast throws.
            var ex = (ProjectException)message.Content;
            // The built exception (145's) names the project by its GUID.
            ProjectListDisplayItem localProject = _cloudProjectListModel.GetProjectForGUID(ex.ProjectGUID);
            if (localProject == null)
            {
                return;
            }
            // The cases, in order: NotAuthorized refreshes the row and logs out. A lost connection
            // with CONNECTION_ERROR only resets the row. An empty message gets a default built
            // from project and profile code. Project-not-found removes the project from the model
            // and the list. Anything else resets the row. The last two cases also show the error
            // dialog.
            EstimateKeyPlus estKey = localProject.ToKeyPlus();

            string messageContent = ex.Message;
            string projectCode = localProject.ProjectCode;
            string profileCode = localProject.ProfileCode;

            var networkException = ex.InnerException as NetworkTaskException;
            if (networkException != null)
            {
                if (networkException.Error == NetworkTaskException.ErrorType.NotAuthorized)
                {
                    _projListAdapter.NotifyItemChanged(estKey.ProjectID);
                    HandleAuthenticationError();
                    ToggleProgress(estKey, false);
                    return;
                }

                if (networkException.Error == NetworkTaskException.ErrorType.LostInternet && ex.Message == SR_RS.CONNECTION_ERROR)
                {
                    _projListAdapter.NotifyItemChanged(estKey.ProjectID);
                    ToggleProgress(estKey, false);
                    return;
                }
            }

            if (string.IsNullOrEmpty(messageContent))
            {
                // For example, project code A1 with profile P gives the text "A1 (P)" inside
                // PROJECT_WAS_NOT_CHECKED_OUT.
                messageContent = SR_RS.PROJECT_WAS_NOT_CHECKED_OUT(projectCode + " (" + profileCode + ")");
            }

            // Recognizes project-not-found by comparing against the formatted resource text for
            // this project's name.
            if (messageContent == SR_RS.PROJECT_NOT_FOUND(localProject.ProjectName))
            {
                ModelManager.CloudProjectsListModel.Delete(localProject);

                ProjectListDisplayItem itemToRemove = _projListAdapter.GetItem(estKey);
                if (itemToRemove != null)
                {
                    _projListAdapter.RemoveItem(itemToRemove);
                }
            }
            else
            {
                _projListAdapter.NotifyItemChanged(estKey.ProjectID);
                ToggleProgress(estKey, false);
            }

            DisplayServerCloudListError(messageContent);
        }

        /// <summary>
        /// The GUID is mapped to a key through the list model. Rows that are off screen, or whose
        /// spinner is already showing, are not updated.
        /// </summary>
        private void HandleCheckoutProgressMessage(CheckoutProgressMessage message)
        {
            // The built report (145's) names the project by its GUID.
            var estKey = _cloudProjectListModel.GetProjectForGUID(message.Content.ProjectID)?.ToKey();
            var itemView = estKey == null ? null : GetItemView(estKey);
            if (itemView != null && !itemView.ProgressShowing)
            {
                _projListAdapter.UpdateItemProgressAndStatus(estKey);
            }
        }

        /// <summary>
        /// The update runs one second later on the main-looper handler. OnDestroy removes it if it
        /// has not run yet.
        /// </summary>
        private void HandleQueueItemSucceededProcessing(SucceededProcessingQueueItemMessage<IGlobalQueueTask> message)
        {
            _queueItemMessageHandler.PostDelayed(() => { _projListAdapter.UpdateItemProgressAndStatus(message.ProjectGuid); }, 1000);
        }

        private void HandleQueueItemErrorProcessing(ErrorProcessingQueueItemMessage<IGlobalQueueTask> message)
        {
            _queueItemMessageHandler.PostDelayed(() => { _projListAdapter.UpdateItemProgressAndStatus(message.Id); }, 1000);
        }

        /// <summary>
        /// Has no effect when the row is not currently bound to a view.
        /// </summary>
        private void ToggleProgress(EstimatePrimaryKey estKey, bool showProgress)
        {
            var itemView = GetItemView(estKey);

            if (itemView != null)
            {
                itemView.ProgressShowing = showProgress;
            }
        }

        /// <summary>
        /// Finds the on-screen row for a project. Returns null when the adapter does not hold the
        /// project, or when no view holder is laid out for that position, which is the case for
        /// rows scrolled out of view.
        /// </summary>
        private CloudProjectItemView GetItemView(EstimatePrimaryKey estKey)
        {
            var index = _projListAdapter.IndexOf(estKey.ProjectID);
            if (index == -1)
            {
                return null;
            }

            var viewHolder = _recyclerView.FindViewHolderForAdapterPosition(index) as ProjectViewHolder;
            return viewHolder?.ItemView as CloudProjectItemView;
        }

        private void RestoreDialogListeners()
        {
            var confirmDeleteFragment = FragmentManager.FindFragmentByTag(ConfirmDeleteProjectDialogTag) as XactMessageDialogFragment;
            if (confirmDeleteFragment != null)
            {
                confirmDeleteFragment.OnPositiveButton = HandleDeleteConfirmed;
            }

            var confirmDeleteAssignmentFragment = FragmentManager.FindFragmentByTag(ConfirmDeleteAssignmentDialogTag) as RejectProjectReasonDialog;
            if (confirmDeleteAssignmentFragment != null)
            {
                // Removing before adding keeps one subscription even when OnResume runs again
                // while the dialog is open.
                confirmDeleteAssignmentFragment.OnXactDialogButton -= HandleDeleteAssignmentConfirmed;
                confirmDeleteAssignmentFragment.OnXactDialogButton += HandleDeleteAssignmentConfirmed;
            }
        }

        private void ShowSwipeRefreshLayoutProgress()
        {
            _swipeRefreshLayout.Refreshing = true;
        }

        private void DismissSwipeRefreshLayoutProgress()
        {
            _swipeRefreshLayout.Refreshing = false;
        }

        /// <summary>
        /// Handed to PaginationScrollListener. It also reports true while a next-page request has
        /// set DownloadInProgress. A null model counts as not downloading.
        /// </summary>
        private bool IsServiceRunning()
        {
            return CloudProjectListService.Running || (_cloudProjectListModel?.DownloadInProgress ?? false);
        }

        #region Downloading, Limit

        /// <summary>
        /// Returns true and shows a long centered toast when the profile is already at its project
        /// count limit.
        /// </summary>
        private bool ProjectLimitExceeded(string profileCode)
        {
            if (ProjectLimitUtil.ExceedsProjectCount(profileCode))
            {
                string message = ProjectLimitUtil.GetExceededProjectCountMessage(profileCode);
                UiDisplayUtil.MakeCenteredToast(Activity, message, ToastLength.Long).Show();
                return true;
            }

            return false;
        }

        /// <summary>
        /// Only one generic error dialog is kept: an existing one is dismissed first, using the
        /// variant that does not throw after state has been saved.
        /// </summary>
        private void ShowGenericErrorMessageDialog(string errorMessage)
        {
            var existing = FragmentManager.FindFragmentByTag(GenericErrorMessageDialogTag) as XactMessageDialogFragment;
            existing?.DismissAllowingStateLoss();

            XactMessageDialogFragment.CreateDismissing(null, errorMessage, SR_RS.OK)
                .Show(FragmentManager, GenericErrorMessageDialogTag);
        }

        #endregion

        #region Duplication

        /// <summary>
        /// Only true opens the progress dialog. The error and success handlers close it again by
        /// its tag.
        /// </summary>
        private void OnDuplicationStarted(bool started)
        {
            if (started)
            {
                XactProgressDialogFragment
                    .Create(XactProgressDialogFragment.ProgressStyle.IndeterminateWheel, SR_RS.DUPLICATING_PROJECT, 0, false)
                    .Show(FragmentManager, DuplicationProgressDialogTag);
            }
        }

        private void OnDuplicationError(string errorMessage)
        {
            (FragmentManager.FindFragmentByTag(DuplicationProgressDialogTag) as DialogFragment)?.Dismiss();
            UiDisplayUtil.MakeCenteredToast(Activity, errorMessage, ToastLength.Long).Show();
        }

        /// <summary>
        /// The new project is not yet in the cached list, so a silent full refresh runs alongside
        /// queuing the download of the duplicate.
        /// </summary>
        private void OnDuplicationSuccess(DuplicateProjectData data)
        {
            (FragmentManager.FindFragmentByTag(DuplicationProgressDialogTag) as DialogFragment)?.Dismiss();

            // We want to force a full refresh here due to the new project that had been added
            PerformProjectListRefreshAsync(true, true);
            TryDownloadingProject(data.EstKey);
        }

        #endregion

        #region Search
        /// <summary>
        /// Text changes are consumed without action. Only a submit starts a refresh, through the
        /// network check.
        /// </summary>
        public bool OnQueryTextChange(string newText)
        {
            return true;
        }

        public bool OnQueryTextSubmit(string query)
        {
            CheckNetworkWiFi(WifiBypassHandler.RefreshCloudList);
            return true;
        }
        #endregion

        #region Filter

        /// <summary>
        /// The filter item is hidden. Refresh is offered only while the user is not filtering, and
        /// always in the overflow menu.
        /// </summary>
        public override void OnCreateOptionsMenu(IMenu menu, MenuInflater inflater)
        {
            menu.FindItem(Resource.Id.filter).SetVisible(false);
            var refresh = menu.FindItem(Resource.Id.refresh);
            refresh.SetVisible(!_projectFilterer.IsUserFiltering);
            refresh.SetShowAsAction(ShowAsAction.Never);
            
            base.OnCreateOptionsMenu(menu, inflater);
        }

        public override bool OnOptionsItemSelected(IMenuItem item)
        {
            var itemId = item.ItemId;

            if (itemId == Resource.Id.refresh)
            {
                CheckNetworkWiFi(WifiBypassHandler.RefreshCloudList);

                return true;
            }
            else
            {
                return base.OnOptionsItemSelected(item);
            }
        }

        #endregion

        #region ProjectListModel events

        /// <summary>
        /// Throttles the no-network dialog. Example with the last dialog at t = 0 s: a call at t =
        /// 10 s returns true and leaves the timestamp alone. A call at t = 20 s returns false and
        /// records t = 20 s. With MaxValue, meaning never shown, it returns false and records now.
        /// </summary>
        private bool ConnectionErrorLimitReached()
        {
            if (_timeLastConnectionErrorWasShown != DateTime.MaxValue)
            {
                if ((DateTime.Now - _timeLastConnectionErrorWasShown).TotalSeconds < 15)
                {
                    return true;
                }
            }

            _timeLastConnectionErrorWasShown = DateTime.Now;
            return false;
        }

        /// <summary>
        /// Shows the spinner, pushes the current filter to the server, and only then starts the
        /// list service. The service reloads all pages or only the first, depending on
        /// refreshEntireCloudList.
        /// </summary>
        private void PerformProjectListRefreshAsync(bool refreshEntireCloudList, bool hideNetworkErrorMessages)
        {
            ShowSwipeRefreshLayoutProgress();

            UpdateProjectFilterOnServerAsync()
                .SafeContinueWith((errorMessage) =>
                                  {
                                      if (string.IsNullOrEmpty(errorMessage))
                                      {
                                          var getPageService = refreshEntireCloudList ?
                                                  CloudProjectListService.Factory.CreateRefreshAllPages(hideNetworkErrorMessages) :
                                                  CloudProjectListService.Factory.CreateRefresh(hideNetworkErrorMessages);
                                          getPageService.StartService();
                                      }
                                      else
                                      {
                                          // With hidden messages a filter error is neither shown
                                          // nor does it stop the spinner.
                                          if (!hideNetworkErrorMessages)
                                          {
                                              UiDisplayUtil.MakeCenteredToast(Activity, errorMessage, ToastLength.Long).Show();
                                              DismissSwipeRefreshLayoutProgress();
                                          }
                                      }
                                  });
        }

        /// <summary>
        /// DownloadInProgress is set before the service starts, so IsServiceRunning reports true
        /// and the scroll listener does not request the same page again. OnProjectListDownloaded
        /// removes the footer indicator on failure.
        /// </summary>
        private void PerformGetNextCloudListPageAsync()
        {
            _cloudProjectListModel.DownloadInProgress = true;
            _projListAdapter.AddProgressIndicator();

            CloudProjectListService.Factory.CreateGetNextPage().StartService();
        }
        #pragma warning restore CS0618

        #pragma warning disable CS0618
        /// <summary>
        /// Returns null on success and a user-facing message for network failures. An
        /// AggregateException whose inner exception is not a network error also returns null, so
        /// the refresh goes ahead. Other exceptions surface through the returned task.
        /// </summary>
        private async Task<string> UpdateProjectFilterOnServerAsync()
        {
            var projFilterModel = ModelManager.CloudProjectFilterModel;
            string errorMessage = null;

            try
            {
                await projFilterModel.UpdateProjectFilterDoc();
            }
            catch (AggregateException ex)
            {
                var networkEx = ex.InnerException as NetworkTaskException;
                if (networkEx != null)
                {
                    errorMessage = NetworkTaskException.GetMessageForNetworkError(networkEx.Error);
                }
            }
            catch (NetworkTaskException nte)
            {
                errorMessage = NetworkTaskException.GetMessageForNetworkError(nte.Error);
            }

            return errorMessage;
        }
        #pragma warning restore CS0618

        #endregion

        #region Navigation

        /// <summary>
        /// Called by a row when its download button needs the network check. The project key
        /// travels in the bundle to RunHandler.
        /// </summary>
        private void HandleProjectDownloadWifiBypass(EstimateKeyPlus estKey)
        {
            CheckNetworkWiFi(WifiBypassHandler.DownloadProject, GetBundleForProjectInfo(estKey));
        }

        /// <summary>
        /// Called by a row for breaking a lock. Like downloads, it goes through CheckNetworkWiFi
        /// with the key in the bundle.
        /// </summary>
        private void HandleBreakLockWifiBypass(EstimateKeyPlus estKey)
        {
            CheckNetworkWiFi(WifiBypassHandler.BreakLock, GetBundleForProjectInfo(estKey));
        }

        #region Broadcast intents
        /// <summary>
        /// Retry for a paused queue item: the item is unpaused in the global queue and the row is
        /// shown as pending.
        /// </summary>
        private void OnRetry(View view)
        {
            BaseProjectListItemView projectListView = view as BaseProjectListItemView;
            if (projectListView != null)
            {

                EstimateKeyPlus estKey = projectListView.ScopeInfoItem.ToKeyPlus();
                IQueueManager<IGlobalQueueTask> queueManager = IoCContainer.Instance.Resolve<IQueueManager<IGlobalQueueTask>>();
                queueManager.UnpauseQueueItem(estKey.ToQueueIdentifier());
                projectListView.SetStatusPending();
            }
        }

        /// <summary>
        /// Rows that are not estimate items are ignored. Projects without an assignment name get a
        /// yes/no confirmation. Assignments get a dialog asking for a rejection reason.
        /// </summary>
        private void HandleDeleteProjectClicked(EstimatePrimaryKey estKey)
        {
            ProjectListDisplayItem checkedView = _projListAdapter.GetItem(estKey);

            EstimateProjectListDisplayItem estItem = checkedView as EstimateProjectListDisplayItem;
            if (estItem == null)
            {
                return;
            }

            var projectName = ModelManager.CloudProjectsListModel.GetProject(estKey).ProjectName;
            if (string.IsNullOrEmpty(estItem.AssignmentName))
            {
                var bundle = GetBundleForProjectInfo(estItem.ToKeyPlus());
                // This bundle is given to the dialog and returned to HandleDeleteConfirmed on the
                // positive button.
                bundle.PutBoolean(ProjectIsAssignmentKey, false);

                var confirmDeleteProject = XactMessageDialogFragment.CreateDismissing(projectName, SR_RS.MSG_CONFIRM_REMOVE_PROJECT, SR_RS.YES, SR_RS.NO, bundle);
                confirmDeleteProject.OnPositiveButton = HandleDeleteConfirmed;
                confirmDeleteProject.Show(FragmentManager, ConfirmDeleteProjectDialogTag);
            }
            else
            {
                RejectProjectReasonDialog dialog = RejectProjectReasonDialog.Create(projectName, estItem.ToKeyPlus());
                dialog.OnXactDialogButton += HandleDeleteAssignmentConfirmed;
                dialog.Show(FragmentManager, ConfirmDeleteAssignmentDialogTag);
            }
        }

        private void HandleDeleteAssignmentConfirmed(XactDialogFragment sender, int eventId)
        {
            // Only PROJECT_DELETE_EVENT_ID confirms. For every event the dialog is dismissed and
            // this handler is unsubscribed.
            const int PROJECT_DELETE_EVENT_ID = 10001;

            if (eventId == PROJECT_DELETE_EVENT_ID)
            {
                var textInputDialog = sender as TextInputDialog;
                // A non-text dialog gives a null reason.
                var rejectReason = textInputDialog?.TextValue;
                var estKey = sender.Arguments.GetEstimateKey("com.fendanex.jalterel.EstimateKeyUtil.EstimateKey");
                var bundle = GetBundleForProjectInfo(estKey);
                bundle.PutString(RejectReasonKey, rejectReason);
                bundle.PutBoolean(ProjectIsAssignmentKey, true);
                HandleDeleteConfirmed(bundle);
            }

            sender.Dismiss();
            sender.OnXactDialogButton -= HandleDeleteAssignmentConfirmed;
        }

        private void HandleDeleteConfirmed(Bundle bundle)
        {
            // Deletion, like the other actions, is decided by the network check, with the key,
            // assignment flag and reason in the bundle.
            CheckNetworkWiFi(WifiBypassHandler.ProjectDeletion, bundle);
        }

        private void PerformProjectDeletion(EstimateKeyPlus estKey, bool isAssignment, string rejectReason)
        {
            // The server-deleting flag is set before the service starts so that the refreshed row
            // shows the deletion. RemoveProjectDisplayItemFromModel clears it on success.
            ProjectProperties.SetIsServerDeleting(estKey, true);
            _projListAdapter.NotifyItemChanged(estKey.ProjectID);

            var deleteService = isAssignment ?
                                DeleteCloudProjectService.Factory.CreateForRejectAssignment(estKey, rejectReason) :
                                DeleteCloudProjectService.Factory.CreateForDelete(estKey);

            // Run the service for the project deletion
            deleteService.StartService();
        }

        /// <summary>
        /// The service's "Success" extra chooses the path. A missing extra counts as failure.
        /// </summary>
        private void OnCloudProjectDeleted(Intent result)
        {
            if (result.GetBooleanExtra("Success", false))
            {
                OnProjectDeletionSuccessful(result);
            }
            else
            {
                OnProjectDeletionFailed(result);
            }
        }

        /// <summary>
        /// Only Delete and RejectAssignment results remove the row. If the adapter no longer holds
        /// the project, the model is left untouched.
        /// </summary>
        private void OnProjectDeletionSuccessful(Intent result)
        {
            result.GetIntExtra("RequesterKey", -1);
            var method = DeleteCloudProjectService.GetMethodType(result);

            if (method == DeleteCloudProjectService.MethodType.Delete || method == DeleteCloudProjectService.MethodType.RejectAssignment)
            {
                var estKey = result.GetEstimateKey("com.fendanex.jalterel.EstimateKeyUtil.EstimateKey");

                ProjectListDisplayItem projToRemove = _projListAdapter.GetItem(estKey);
                if (projToRemove != null)
                {
                    RemoveProjectDisplayItemFromModel(estKey);
                    _projListAdapter.RemoveItem(projToRemove);
                }
            }
        }

        /// <summary>
        /// The service's message is used when present. Otherwise one is built from the project name
        /// and profile code. The rows are then rebuilt from the model.
        /// </summary>
        private void OnProjectDeletionFailed(Intent result)
        {
            var errorResult = result.GetStringExtra("ErrorMessage");
            if (string.IsNullOrEmpty(errorResult))
            {
                var method = DeleteCloudProjectService.GetMethodType(result);
                if (method == DeleteCloudProjectService.MethodType.Delete || method == DeleteCloudProjectService.MethodType.RejectAssignment)
                {
                    var estKey = result.GetEstimateKey("com.fendanex.jalterel.EstimateKeyUtil.EstimateKey");
                    errorResult = SR_RS.ERROR_UNABLE_TO_DELETE_ITEM(estKey.ProjectName + " (" + estKey.ProfileCode + ")");
                }
            }

            DisplayServerCloudListError(errorResult);
            _projListAdapter.RefreshFromModel(_cloudProjectListModel);
        }

        /// <summary>
        /// Removes the project from the model, clears its deleting flag, and drops it from the
        /// in-progress list for cloud deletions.
        /// </summary>
        private void RemoveProjectDisplayItemFromModel(EstimateKeyPlus estKey)
        {
            _cloudProjectListModel.Delete(estKey);
            ProjectProperties.SetIsServerDeleting(estKey, false);
            ProjectsInProgress.Remove(SelectedListTypeIndex.CloudProjectList, estKey, ProjectsInProgress.ProjectActionTypeEnum.ProjectDelete);
        }

        private void OnAuthenticationError(Intent result)
        {
            HandleAuthenticationError();
        }

        /// <summary>
        /// The adapter refresh is posted to the UI thread because callers include messenger
        /// handlers that may run elsewhere. Logout happens only when the activity implements
        /// ILogoutHandler.
        /// </summary>
        private void HandleAuthenticationError()
        {
            Activity.RunOnUiThread(() => { _projListAdapter.RefreshFromModel(_cloudProjectListModel); });

            (Activity as ILogoutHandler)?.Logout();
        }
        #endregion

        /// <summary>
        /// Only a reset to the first page or a reload of all pages shows the top spinner. Next-page
        /// loads use the footer indicator instead. A missing extra counts as ResetToFirstPage.
        /// </summary>
        private void OnProjectListDownloadStarted(Intent intent)
        {
            var querySetup = (PagedQueryParamsSetup)intent.GetIntExtra("CloudProjectListService.QueryParamsSetup", (int)(PagedQueryParamsSetup.ResetToFirstPage));
            if (querySetup == PagedQueryParamsSetup.ResetToFirstPage || querySetup == PagedQueryParamsSetup.RefreshAllPages)
            {
                ShowSwipeRefreshLayoutProgress();
            }
        }

        /// <summary>
        /// The spinner is stopped on every result. Success rebuilds the rows from the model.
        /// Failure removes the footer indicators and, unless messages are hidden, shows the
        /// service's message or a default one.
        /// </summary>
        private void OnProjectListDownloaded(Intent result)
        {
            var hideErrorMessage = result.GetBooleanExtra("CloudProjectListService.HideNetworkErrorMessages", false);

            DismissSwipeRefreshLayoutProgress();

            bool listRetrieved = result.GetBooleanExtra("CloudProjectListService.ListRetrieved", false);
            if (listRetrieved)
            {
                _projListAdapter.RefreshFromModel(_cloudProjectListModel);
            }
            else
            {
                _projListAdapter.RemoveAllProgressIndicators();

                if (!hideErrorMessage)
                {
                    var message = result.GetStringExtra("CloudProjectListService.ErrorMessage");
                    if (message == null)
                    {
                        message = SR_RS.UNABLE_CONNECT_INTERNET;
                    }
                    DisplayServerCloudListError(message);
                }
            }
        }

        /// <summary>
        /// Nothing is shown while detached (no FragmentManager) or while a server error dialog is
        /// already open. Otherwise DialogGate decides.
        /// </summary>
        private void DisplayServerCloudListError(string message)
        {
            if (FragmentManager != null)
            {
                if (!(FragmentManager.FindFragmentByTag(ServerProjectListErrorDlgTag) is XactMessageDialogFragment))
                {
                    DialogGate.Instance.RegisterDialogMessage(message);
                    if (DialogGate.Instance.OKToDisplay(message))
                    {
                        XactMessageDialogFragment.CreateDismissing(SR_RS.WARNING, message, SR_RS.OK)
                                                 .Show(FragmentManager, ServerProjectListErrorDlgTag);
                    }
                }
            }
        }
        #endregion

        #region Filtering
        /// <summary>
        /// Does nothing when the choice matches the current filter. A change updates the title,
        /// saves and applies the filter, and logs the change.
        /// </summary>
        private void ApplyUserFilterIfChanged(bool showAllUsers)
        {
            ProjectFilterModel filterModel = ModelManager.CloudProjectFilterModel;
            if (showAllUsers != filterModel.ShowAllUsers)
            {
                filterModel.ShowAllUsers = showAllUsers;
                _actionBarTitleUpdater?.UpdateActionBarTitle();
                ApplyFilter();

                ProjectLogger.AppliedProjectListFilter(ProjectList.CloudList, showAllUsers);
            }
        }

        /// <summary>
        /// A copy of the filter document is saved and then set both as the filter model's document
        /// and as the list model's filter. IsDirty is what RefreshCloudListFromCacheAndServer
        /// checks on resume.
        /// </summary>
        private void ApplyFilter()
        {
            ProjectFilterModel filterModel = ModelManager.CloudProjectFilterModel;
            ProjFilterDoc projFilterCopy;
            filterModel.SaveFilterDoc(out projFilterCopy);

            filterModel.FilterDoc = projFilterCopy;
            filterModel.IsDirty = true;

            ModelManager.CloudProjectsListModel.ProjFilter = projFilterCopy;

            CheckNetworkWiFi(WifiBypassHandler.RefreshCloudList);
        }
        #endregion

        /// <summary>
        /// The toolbar title and the caret open the my/all projects popup. Project rows act on
        /// their project. Any other view is ignored.
        /// </summary>
        public void OnClick(View v)
        {
            var titleView = _toolbar?.GetTitleView();
            if (v == titleView || v == _titleImageView)
            {
                OnClickUserFilter(titleView);
            }
            else if (v is CloudProjectItemView)
            {
                OnClickProjectItem(v as CloudProjectItemView);
            }
        }

        private void OnClickUserFilter(View v)
        {
            var popupMenu = new PopupMenu(Activity, v);
            popupMenu.MenuInflater.Inflate(Resource.Menu.filter_toggle, popupMenu.Menu);
            popupMenu.Menu.FindItem(Resource.Id.my_projects).SetTitle(SR_RS.MY_PROJECTS);
            popupMenu.Menu.FindItem(Resource.Id.all_projects).SetTitle(SR_RS.ALL_PROJECTS);
            popupMenu.SetOnMenuItemClickListener(this);
            popupMenu.Show();
        }

        /// <summary>
        /// Locked projects go to the ownership flow, and the rest go to download. Both are handled
        /// by the row view.
        /// </summary>
        private void OnClickProjectItem(CloudProjectItemView cloudView)
        {
            var item = cloudView.ScopeInfoItem;
            if (item.IsLocked)
            {
                cloudView.OwnershipButtonClicked(item);
            }
            else
            {
                cloudView.DownloadButtonClicked(item);
            }
        }

        #pragma warning disable CS0619
        /// <summary>
        /// Any id other than all_projects falls back to showing only the user's own projects.
        /// </summary>
        public bool OnMenuItemClick(IMenuItem item)
        {
            var showAllUsers = false;
            var id = item.ItemId;

            switch (id)
            {
                case Resource.Id.all_projects:
                    showAllUsers = true;
                    break;
                case Resource.Id.my_projects:
                    showAllUsers = false;
                    break;
            }

            ApplyUserFilterIfChanged(showAllUsers);
            return true;
        }
        #pragma warning restore CS0619

        /// <summary>
        /// Uses the same tag that OnLongClick shows the dialog under.
        /// </summary>
        private void DismissProjectInfoDialog()
        {
            (FragmentManager.FindFragmentByTag("ProjectInfoDialogFragment") as ProjectInfoDialog)?.Dismiss();
        }

        /// <summary>
        /// Long-pressing a row opens the project info dialog. Its adapter position is passed so the
        /// dialog can call BindAnchorView and DismissProjectInfo back.
        /// </summary>
        public bool OnLongClick(View v)
        {
            var projectListItemView = v as CloudProjectItemView;
            if (projectListItemView == null)
            {
                return false;
            }

            EstimateProjectListDisplayItem scopeInfo = projectListItemView.ScopeInfoItem;
            var currencySymbol = CurrencyUtil.GetCurrencySymbolFromCurrencyId(GlobalXm8StateWrapper.Xm8State, scopeInfo.EstimateItem.CurrencyID);

            var projInfo = new ProjectInfoDisplayItem
            {
                EstKey = scopeInfo.ToKeyPlus(),
                InsuredNameOrProjectCode = scopeInfo.InsuredNameOrProjectCode,
                InsuredName = scopeInfo.InsuredName,
                Email = scopeInfo.Email,
                Phone = scopeInfo.PrimaryPhoneNumber,
                Address = scopeInfo.PrimaryAddress,
                TypeOfLoss = scopeInfo.TypeOfLoss,
                JobType = scopeInfo.JobType,
                Notes = scopeInfo.Notes,
                ClaimNumber = scopeInfo.ClaimNumber,
                GrandTotal = (scopeInfo.GrandTotal >= 0.01m) ? CurrencyUtil.GetFormattedCurrency((double)scopeInfo.GrandTotal, currencySymbol, 2) : "",
                Latitude = scopeInfo.PrimaryAddressLatitude,
                Longitude = scopeInfo.PrimaryAddressLongitude,
            };

            ProjectLogger.ProjectInfoDisplayed(ProjectList.CloudList);

            var dialog = ProjectInfoDialog.NewInstance(projInfo, _projListAdapter.IndexOf(scopeInfo), this, true);
            dialog.Show(FragmentManager, "ProjectInfoDialogFragment");

            return true;
        }

        /// <summary>
        /// Converts an adapter position to a child index relative to the first visible row. For
        /// example, with first visible 8, position 11 gives child 3. The row is selected and its
        /// anchor returned. Returns null if no cloud row is at that index.
        /// </summary>
        public View BindAnchorView(int position)
        {
            var layoutManager = _recyclerView.GetLayoutManager() as LinearLayoutManager;
            if (layoutManager == null)
                return null;

            var range = position - layoutManager.FindFirstVisibleItemPosition();
            if (range > layoutManager.FindLastVisibleItemPosition())
            {
                layoutManager.ScrollToPositionWithOffset(position, 0);
            }

            var cloudItemView = _recyclerView.GetChildAt(range) as CloudProjectItemView;
            if (cloudItemView != null)
            {
                cloudItemView.Selected = true;
                cloudItemView.UpdateDisplay();
            }
            return cloudItemView?.AnchorView;
        }

        /// <summary>
        /// Uses the same index math as BindAnchorView, and deselects the row when the info dialog
        /// closes.
        /// </summary>
        public void DismissProjectInfo(int position)
        {
            var layoutManager = _recyclerView.GetLayoutManager() as LinearLayoutManager;
            if (layoutManager == null)
                return;

            var range = position - layoutManager.FindFirstVisibleItemPosition();

            var cloudItemView = _recyclerView.GetChildAt(range) as CloudProjectItemView;
            if (cloudItemView != null)
            {
                cloudItemView.Selected = false;
                cloudItemView.UpdateDisplay();
            }
        }

        /// <summary>
        /// Users without CanViewProjectsAll see only the list name. Others also see whether they
        /// are viewing their own projects or all projects.
        /// </summary>
        public string Title
        {
            get
            {
                var userFilter = ModelManager.CloudProjectFilterModel.ShowAllUsers ? SR_RS.ALL_PROJECTS : SR_RS.MY_PROJECTS;
                if (!UserRightsUtil.CanViewProjectsAll)
                {
                    return SR_RS.SERVER_PROJ_LIST;
                }
                return SR_RS.SERVER_PROJ_LIST + " - " + userFilter;
            }
        }

        public string ContentDescription => Resources.GetString(Resource.String.accessibility_label_screen_cloudprojects);

        /// <summary>
        /// Called for each row view the adapter creates. It wires the row's delete, download,
        /// break-lock and retry actions back to this fragment.
        /// </summary>
        public void OnInitialize(View view)
        {
            var projectListView = view as CloudProjectItemView;
            if (projectListView != null)
            {
                projectListView.OnDeleteClicked = HandleDeleteProjectClicked;
                projectListView.OnCheckWifiForDownloadBypass = HandleProjectDownloadWifiBypass;
                projectListView.OnCheckWifiForBreaklockBypass = HandleBreakLockWifiBypass;
                projectListView.RetryAction = OnRetry;
            }
        }

        public List<FilterRule> GetActiveFilterRules()
        {
            if (_activeFilterRules == null)
            {
                _activeFilterRules = new List<FilterRule>();
            }

            return _activeFilterRules;
        }

        public ProjectFilterModel GetFilterModel()
        {
            return ModelManager.CloudProjectFilterModel;
        }

        /// <summary>
        /// Saves and applies the filter, which also requests a refresh.
        /// </summary>
        public void SaveApplyAndRefreshList()
        {
            ApplyFilter();
        }

        public BaseProjectListModel GetProjectListModel()
        {
            return ModelManager.CloudProjectsListModel;
        }

        /// <summary>
        /// The offset is stored under a key prefixed with uniqueKey, so several lists can share one
        /// Bundle.
        /// </summary>
        public void Store(Bundle bundle, string uniqueKey)
        {
            var offset = _recyclerView.ComputeVerticalScrollOffset();
            bundle.PutInt(uniqueKey + ScrollPositionKey, offset);
        }

        public void Retrieve(Bundle bundle, string uniqueKey)
        {
            // A missing key gives 0, which RestoreRecyclerViewPosition ignores because it needs a
            // positive offset.
            _savedScrollPosition = bundle.GetInt(uniqueKey + ScrollPositionKey);
        }

        /// <summary>
        /// Next-page requests throttle their no-network dialogs, since scrolling can trigger them
        /// repeatedly.
        /// </summary>
        public void OnNextPageThresholdHit()
        {
            var bundle = new Bundle();
            bundle.PutBoolean(LimitConnectionErrorsKey, true);

            CheckNetworkWiFi(WifiBypassHandler.GetNextCloudListPage, bundle);
        }

        /// <summary>
        /// A pull to refresh goes through the same network check as the menu refresh, with messages
        /// shown.
        /// </summary>
        public void OnRefresh()
        {
            CheckNetworkWiFi(WifiBypassHandler.RefreshCloudList);
        }
    }
}
