/*
 * Shows the required-information screen as a vertical RecyclerView of states supplied by a
 * RequiredViewManager, which the host activity must provide through IStateViewManagerProvider.
 * OnAttach gets the view manager and optional host interfaces. OnStart registers a local broadcast
 * receiver, sets up price-list helpers and observers, and hands the fragment's callbacks to the
 * view manager before calling Init. OnStop undoes these steps. The Complete menu item saves and
 * inspects the estimate; if the inspection succeeds while that press is pending, the view manager
 * starts complete-and-send, which ends in FinishCompleteAndSend closing the activity. Three flags
 * persist across recreation through the saved-instance bundle.
 */
using Android.App;
using Android.Content;
using Android.OS;
using Android.Views;
using System;
using System.Linq;
using Android.Support.V4.Content;
using Android.Support.V7.Widget;
using Shared.IoC;
using Shared.Logging;
using Shared.Res;
using Shared.Util;
using Ixrerio.Interface.ITables;
using EldeRex.AndroidShared.Project;
using EldeRex.AndroidShared.Permissions;
using EldeRex.AndroidShared.Services;
using EldeRex.AndroidShared.Interfaces;
using EldeRex.AndroidShared.ViewManagers;
using EldeRex.AndroidShared.ViewManagers.Factories;
using EldeRex.AndroidShared.Extensions;
using EldeRex.AndroidShared.Adapters;
using EldeRex.AndroidShared.ViewHolders.Factories;
using EldeRex.AndroidShared.Utilities;
using EldeRex.ClaimInfo.Pricing;

namespace EldeRex.Required
{
    public class RequiredInfoFragment : FlexibleUIFragment,
        IPermissionRationalResultListener,
        VelroFenBroadcastReceiverListener,
        IPriceListLoadListener
        , ClaimInfo.Pricing.TaxJurisdiction.TaxJurisdictionFragment.IOnTaxJurisdictionChangedListener
        , IContextProvider
    {
        public const string FragmentTag = "EldeRex.insuredinfo.RequiredInfoFragment";
        /// <summary>
        /// Looked up in FragmentManager by IsDownloadDialogShowing.
        /// </summary>
        const string PriceListDownloadDialogTag = "PriceListDownloadDialog";
        /// <summary>
        /// Bundle keys; OnSaveInstanceState writes them and OnCreate reads them back.
        /// </summary>
        const string BundleCompleteAndSendValue = "CompleteAndSendValue";
        const string BundleShowInspectionValue = "ShowInspectionValue";
        const string GpsLocationPermissionRequestedKey = "GpsLocationPermissionRequested";

        /// <summary>
        /// Stays null when the host activity does not implement IOnWifiBypassActive; it is passed
        /// to the view manager as is.
        /// </summary>
        IOnWifiBypassActive _OnWifiBypassActive;
        TextEditorActionHelper _actionHelper;
        bool _showInspectionResults = false;
        /// <summary>
        /// Set by the Complete menu item and cleared in InspectionCompleted, so further taps are
        /// ignored while an inspection is pending.
        /// </summary>
        bool _completeAndSendButtonPressed = false;
        bool _gpsPermissionRequested = false;
        /// <summary>
        /// Vertical scroll offset at the moment Complete was pressed; 0 means the list was at the
        /// top.
        /// </summary>
        private int _scrollPositionWhenCompleteClicked = 0;
        public IPriceListLoadListener PriceListLoadListener { private get; set; }
        private IMobileLogger _logger;
        IPermissionGranter _permissionGranter;
        XactBroadcastReceiver _receiver;
        PriceListHelper _priceListHelper;
        PriceListViewModel _priceListViewModel;
        RequiredViewManager _viewManager;
        StateAdapter _stateAdapter;
        RecyclerView _recyclerView;
        /// <summary>
        /// True while a fragment with the download-dialog tag is in this fragment's
        /// FragmentManager.
        /// </summary>
        public bool IsDownloadDialogShowing => FragmentManager.FindFragmentByTag(PriceListDownloadDialogTag) != null;

        public override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);

            // With RetainInstance false the fragment is rebuilt on configuration changes, so the
            // flags below must come from the bundle.
            RetainInstance = false;
            HasOptionsMenu = true;

            _logger = IoCContainer.Instance.Resolve<IMobileLogger>();

            if (savedInstanceState != null)
            {
                _showInspectionResults = savedInstanceState.GetBoolean(BundleShowInspectionValue, false);
                _completeAndSendButtonPressed = savedInstanceState.GetBoolean(BundleCompleteAndSendValue, false);
                _gpsPermissionRequested = savedInstanceState.GetBoolean(GpsLocationPermissionRequestedKey, false);
            }
            else
            {
                _showInspectionResults = false;
                _completeAndSendButtonPressed = false;
                _gpsPermissionRequested = false;
            }

            // Created once per fragment instance; its listener is attached in OnStart and cleared
            // in OnStop.
            _receiver = new XactBroadcastReceiver();
        }

        public override void OnAttach(Context context)
        {
            base.OnAttach(context);

            // The permission granter is created only when the activity is an IPermissionHost;
            // otherwise it stays null.
            RegisterPermissions(context as Activity);

            // The as cast leaves the listener null when the host does not implement
            // IPriceListLoadListener.
            PriceListLoadListener = context as IPriceListLoadListener;
            try
            {
                // A direct cast throws InvalidCastException when the host lacks the interface; the
                // catch logs it and attach continues without Wi-Fi bypass.
                _OnWifiBypassActive = (IOnWifiBypassActive)context;
            }
            catch (Exception ex)
            {
                // OnAttach runs before OnCreate, so the logger may not be resolved yet.
                _logger = _logger ?? IoCContainer.Instance.Resolve<IMobileLogger>();
                _logger.Log(MessageLevel.Warning, MessageSensitivity.None, "Activity doesn't implement IOnWifiBypassActive interface. WifiBypass won't work");
                _logger.Log(MessageLevel.Warning, MessageSensitivity.None, ex.Message);
                _logger.Log(MessageLevel.Warning, MessageSensitivity.None, ex.StackTrace);
                _logger.LogException(ExceptionLevel.Unhandled, ex, null);
            }

            // The as cast yields null if the returned manager is not a RequiredViewManager; a host
            // without the provider interface aborts attachment.
            if (context is IStateViewManagerProvider stateViewManagerProvider)
            {
                _viewManager = stateViewManagerProvider.GetViewManager(ViewManagerType.Required) as RequiredViewManager;
            }
            else
            {
                throw new Exception("Host Activity must implement IStateViewManagerProvider");
            }
        }

        public override void OnDetach()
        {
            base.OnDetach();

            // Drops references to the host so nothing calls back into a detached activity.
            PriceListLoadListener = null;

            if (_permissionGranter != null)
            {
                _permissionGranter.DetachPermissionRationalResultListener();
                _permissionGranter = null;
            }
        }

        public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
        {
            View view = inflater.Inflate(Resource.Layout.RequiredInfo, container, false);

            _recyclerView = view.FindViewById<RecyclerView>(Resource.Id.RequiredInfoRecyclerView);
            var layoutManager = new LinearLayoutManager(Activity, LinearLayoutManager.Vertical, false);
            _recyclerView.SetLayoutManager(layoutManager);

            // View holders are built from the view manager; the adapter gets its states later
            // through UpdateStates.
            _stateAdapter = new StateAdapter(new StateViewHolderFactory(_viewManager), new StateSaverFactory());
            _recyclerView.SetAdapter(_stateAdapter);

            _recyclerView.AddOnChildAttachStateChangeListener(new StateOnChildAttachStateChangeListener());

            _actionHelper = new TextEditorActionHelper(_recyclerView, null);

            return view;
        }

        public override void OnStart()
        {
            base.OnStart();

            NavigationLogger.EnteredPage(NavigationPage.RequiredInfo);

            // The listener is set before registering, so every broadcast delivered through this
            // registration reaches OnReceive.
            _receiver.SetListener(this);
            var filter = new IntentFilter();
            // "select_price_list" is handled in OnReceive; every other action is forwarded to the
            // view manager.
            filter.AddAction("PermissionResultAction");
            filter.AddAction("select_price_list");
            LocalBroadcastManager.GetInstance(Activity).RegisterReceiver(_receiver, filter);

            _priceListViewModel = Activity.GetViewModel<PriceListViewModel>();
            // A new helper is built on each start and disposed in OnStop.
            _priceListHelper = new PriceListHelper(this, Activity.SupportFragmentManager, Activity, _priceListViewModel);
            _priceListHelper.SetupObserversAndListeners();

            // Observing with this fragment as owner ties delivery to its lifecycle; OnStop also
            // removes the observer.
            _priceListViewModel.PriceListLoaded.Observe(this, HandlePriceListLoaded);

            // Callbacks are connected before the view model is assigned and Init is called;
            // CleanupViewManager clears the same set in OnStop.
            SetupViewManager();
            _viewManager.ViewModel = _priceListViewModel;
            _viewManager.ShowInspectionResults = _showInspectionResults;
            _viewManager.Init();
        }

        public override void OnActivityResult(int requestCode, int resultCode, Intent data)
        {
            base.OnActivityResult(requestCode, resultCode, data);

            _viewManager?.HandleActivityResult(requestCode, resultCode, data);
        }

        public override void OnStop()
        {
            base.OnStop();

            NavigationLogger.LeftPage(NavigationPage.RequiredInfo);

            // Teardown mirrors OnStart: observer, helper, receiver, then view manager callbacks.
            _priceListViewModel.PriceListLoaded.RemoveObservers(this);
            _priceListHelper.Dispose();

            LocalBroadcastManager.GetInstance(Activity).UnregisterReceiver(_receiver);
            _receiver.SetListener(null);

            CleanupViewManager();
        }

        public override void OnPrepareOptionsMenu(IMenu menu)
        {
            base.OnPrepareOptionsMenu(menu);
            var menuItem = menu.FindItem(Resource.Id.menu_required_complete_and_send);
            // Limited users do not see the Complete action.
            menuItem.SetVisible(!UserRightsUtil.IsLimitedUser);
            menuItem.SetTitle(RS.MOBILE_COMPLETE);
        }

        public override bool OnOptionsItemSelected(IMenuItem item)
        {
            // Only the first tap acts until InspectionCompleted clears the flag.
            if (item.ItemId == Resource.Id.menu_required_complete_and_send && !_completeAndSendButtonPressed)
            {
                _completeAndSendButtonPressed = true;
                _scrollPositionWhenCompleteClicked = _recyclerView.ComputeVerticalScrollOffset();

                // The inspection result comes back later through the InspectionCompleted callback.
                _viewManager.Save();
                InspectEstimate();

                return true;
            }

            return base.OnOptionsItemSelected(item);
        }

        public override void OnDestroy()
        {
            base.OnDestroy();
            _actionHelper?.Dispose();
        }

        public override void OnSaveInstanceState(Bundle outState)
        {
            base.OnSaveInstanceState(outState);

            outState.PutBoolean(BundleCompleteAndSendValue, _completeAndSendButtonPressed);
            outState.PutBoolean(BundleShowInspectionValue, _showInspectionResults);
            outState.PutBoolean(GpsLocationPermissionRequestedKey, _gpsPermissionRequested);
        }

        /// <summary>
        /// Reached through the view manager's FinishCompleteAndSend callback. It marks the estimate
        /// as being deleted on both the activity and this fragment, queues navigation back to the
        /// project list, and finishes the activity.
        /// </summary>
        private void FinishCompleteAndSend(EstimateKeyPlus estKey)
        {
            ProjectLogger.CompleteAndSend();

            if(Activity is EldeRex.AndroidShared.Project.EditProjectActivity xa)
            {
                xa.IsEstimateBeingDeleted = true;
            }

            // RunOnUiThread runs the action at once when already on the UI thread and posts it
            // otherwise.
            Activity?.RunOnUiThread(() =>
            {
                ReturnToLocalProjectList(estKey);
            });

            IsDeletingEstimate = true;

            Activity?.Finish();
        }

        private void ReturnToLocalProjectList(EstimateKeyPlus estKey)
        {
            var intent = new Intent(Activity, typeof(EldeRex.ProjectLists.ProjectListActivity));
            // ReorderToFront brings an existing project-list activity to the front instead of
            // stacking a new one.
            intent.AddFlags(ActivityFlags.ReorderToFront);
            StartActivity(intent);
        }

        private void RegisterPermissions(Activity activity)
        {
            if (activity is IPermissionHost permissionHost)
            {
                _permissionGranter = new XactPermissionGranter();
                _permissionGranter.AttachPermissionHost(permissionHost);
                _permissionGranter.AttachPermissionRationalResultListener(this);
            }
        }

        /// <summary>
        /// The string key is parsed, the view manager is told the list is not a checkpoint load,
        /// and then the helper checks whether a reprice is needed.
        /// </summary>
        private void HandlePriceListLoaded(string plKeyString)
        {
            var plKey = PriceListKey.CreateFromString(plKeyString);
            _viewManager?.PriceListLoaded(plKey, false);

            _priceListHelper.CheckForReprice();
        }

        public override string Title => RS.REQUIRED;
        public override int ContentDescriptionResId => Resource.String.required_title;
        public override IStateViewManager ViewManager => _viewManager;
        public override string Tag => FragmentTag;

        #region IPriceListLoadListener

        public void InspectEstimate()
        {
            // Persisted in the bundle, so inspection results are shown again after recreation.
            _showInspectionResults = true;
            _viewManager.InspectEstimate();
        }

        /// <summary>
        /// Unlike HandlePriceListLoaded, this passes the caller's checkpoint flag through
        /// unchanged.
        /// </summary>
        void IPriceListLoadListener.PriceListLoaded(PriceListKey plKey, bool isCheckPoint)
        {
            _viewManager?.PriceListLoaded(plKey, isCheckPoint);
        }

        #endregion

        #region IPermissionRationalResultListener

        /// <summary>
        /// Any other permission, or a positive answer, leaves the preference unchanged.
        /// </summary>
        public void PermissionRationaleResult(string permission, bool positiveButtonClicked)
        {
            //If they pressed cancel, just turn off the gps check box.
            if (permission == global::Android.Manifest.Permission.AccessFineLocation && !positiveButtonClicked)
            {
                AndroidShared.Preferences.Instance.UseGPSPriceList = false;
            }
        }

        #endregion

        public void OnReceive(Context context, Intent intent)
        {
            // Returns early, so price-list selection broadcasts never reach the view manager;
            // CheckPoint defaults to false.
            if (intent.Action == "select_price_list")
            {
                var isCheckPoint = intent.GetBooleanExtra("CheckPoint", false);
                _priceListHelper.SelectPriceList(isCheckPoint);

                return;
            }

            _viewManager?.HandleBroadcastReceived(intent);
        }

        public void OnTaxJurisdictionChanged(string taxJurisdiction)
        {
            _viewManager?.OnTaxJurisdictionChanged(taxJurisdiction);
        }

        #region IContextProvider
        public bool IsAddedToContext()
        {
            return IsAdded;
        }

        public global::Android.Support.V4.App.FragmentManager GetFragmentManager()
        {
            // Returns null while the fragment is not added, so callers must handle a missing
            // manager.
            return IsAdded ? FragmentManager : null;
        }

        public Context GetActivityContext()
        {
            // Null while not added, as with GetFragmentManager.
            return IsAdded ? Activity : null;
        }

        public void RequestPermission(string permission, int requestCode)
        {
            // Relies on the granter created in RegisterPermissions during attach.
            _permissionGranter.RequestPermission(permission, requestCode);
        }

        public void LaunchActivityForResult(Intent intent, int requestCode)
        {
            // The request is silently dropped when the fragment is not added.
            if (IsAdded)
                StartActivityForResult(intent, requestCode);
        }
        #endregion

        private void SetupViewManager()
        {
            _viewManager.SetContextProvider(this);
            _viewManager.SetIOnWifiBypassActive(_OnWifiBypassActive);
            _viewManager.UpdateStates = UpdateStates;
            _viewManager.UpdateState = UpdateState;
            _viewManager.UpdateError = UpdateError;
            _viewManager.FinishCompleteAndSend = FinishCompleteAndSend;
            _viewManager.InspectionCompleted = InspectionCompleted;
        }

        private void CleanupViewManager()
        {
            // Dialogs are disconnected before the context provider is removed; every callback set
            // in SetupViewManager is then nulled.
            _viewManager.DisconnectFromDialogs();
            _viewManager.SetContextProvider(null);
            _viewManager.SetIOnWifiBypassActive(null);
            _viewManager.UpdateStates = null;
            _viewManager.UpdateState = null;
            _viewManager.UpdateError = null;
            _viewManager.FinishCompleteAndSend = null;
            _viewManager.InspectionCompleted = null;
        }

        private void UpdateStates()
        {
            // Replaces the adapter's whole list with the view manager's current states.
            _stateAdapter.SetStates(_viewManager.States);
        }

        private void UpdateState(string id)
        {
            // SingleOrDefault throws if two states share an id; an unknown id matches nothing and
            // the method does nothing.
            var state = _stateAdapter.States.SingleOrDefault(s => s.Id == id);

            if (state != null)
            {
                var indexOf = _stateAdapter.States.IndexOf(state);
                _stateAdapter.NotifyItemChanged(indexOf);
            }
        }

        private void UpdateError(string id)
        {
            var state = _stateAdapter.States.SingleOrDefault(s => s.Id == id);

            if (state != null)
            {
                var indexOf = _stateAdapter.States.IndexOf(state);
                // The "ErrorUpdated" payload is passed to the adapter, so binding can tell an
                // error refresh from a full change.
                _stateAdapter.NotifyItemChanged(indexOf, "ErrorUpdated");
            }
        }

        /// <summary>
        /// On success with Complete pending, complete-and-send starts. On failure, the list scrolls
        /// to the top only when it was at the top at the click: an offset of 0 scrolls, an offset
        /// of 250 does not. The pending flag is cleared in every case.
        /// </summary>
        private void InspectionCompleted(bool success)
        {
            if (success && _completeAndSendButtonPressed)
            {
                _viewManager.StartCompleteAndSend();
            }
            else if(!success && IsAdded && _scrollPositionWhenCompleteClicked == 0)
            {
                _recyclerView.SmoothScrollToPosition(0);
            }

            _completeAndSendButtonPressed = false;
        }

        /// <summary>
        /// Implemented by the host activity and only forwarded to the view manager here.
        /// </summary>
        public interface IOnWifiBypassActive
        {
            void ResetWifiBypassOnStop();
        }
    }
}
