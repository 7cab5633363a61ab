/*
 * Hosts the personnel list screen: a RecyclerView whose rows come from a PersonnelViewManager that
 * the host activity supplies on attach. OnStart builds a fresh StateAdapter, hands this fragment
 * to the manager as its context provider along with the UpdateStates and UpdateState callbacks,
 * starts the manager with Init, and registers a local receiver for "PermissionResultAction"
 * broadcasts. OnStop undoes each of these steps after asking the manager to Save. While attached,
 * the fragment gives the manager the activity, the fragment manager and permission requests, and
 * it forwards every received broadcast to the manager.
 */
using System;
using System.Linq;
using Android.Content;
using Android.OS;
using Android.Support.V4.App;
using Android.Support.V4.Content;
using Android.Support.V7.Widget;
using Android.Views;
using Shared.Logging;
using Shared.Res;
using EldeRex.AndroidShared.Adapters;
using EldeRex.AndroidShared.Permissions;
using EldeRex.AndroidShared.Project;
using EldeRex.AndroidShared.Services;
using EldeRex.AndroidShared.ViewHolders;
using EldeRex.AndroidShared.ViewHolders.Factories;
using EldeRex.AndroidShared.ViewManagers;
using EldeRex.AndroidShared.ViewManagers.Factories;

namespace EldeRex.ClaimInfo.Personnel
{
    public class PersonnelFragment : BaseEditProjectFragment, IContextProvider, VelroFenBroadcastReceiverListener
    {
        public const string FragmentTag = "EldeRex.insuredinfo.PersonnelFragment";
        public const int PermissionRequestCode = 107;

        /// <summary>
        /// Stays null when the host context does not implement IPermissionHost; RequestPermission
        /// depends on it having been created.
        /// </summary>
        private XactPermissionGranter _permissionGranter;

        private XactBroadcastReceiver _receiver;
        private RecyclerView _recyclerView;
        private StateAdapter _stateAdapter;
        private PersonnelViewManager _viewManager;

        public override void OnAttach(Context context)
        {
            base.OnAttach(context);
            // The "as" cast gives null for a context that is not an IPermissionHost, and
            // RegisterPermissions then creates no granter.
            RegisterPermissions(context as IPermissionHost);
            var viewManagerProvider = context as IStateViewManagerProvider;
            if (viewManagerProvider == null)
            {
                // Failing during attach surfaces a wrong host at once, instead of later when
                // OnStart first uses _viewManager.
                throw new Exception("Host Activity must implement IStateViewManagerProvider");
            }
            // The provider must return a PersonnelViewManager for ViewManagerType.Personnel; any
            // other type makes this cast throw InvalidCastException.
            _viewManager = (PersonnelViewManager)viewManagerProvider.GetViewManager(ViewManagerType.Personnel);
        }

        public override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);
            // Without instance retention a configuration change recreates the fragment, so
            // OnAttach and OnCreate rebuild _viewManager and _receiver.
            RetainInstance = false;
            // Created once per fragment instance, then registered in each OnStart and unregistered
            // in the matching OnStop.
            _receiver = new XactBroadcastReceiver();
        }

        public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
        {
            // attachToRoot is false because the fragment machinery adds the returned view to the
            // container itself.
            View layout = inflater.Inflate(Resource.Layout.fragment_personnel_list, container, false);
            _recyclerView = layout.FindViewById<RecyclerView>(Resource.Id.recyclerview);
            var layoutManager = new LinearLayoutManager(Activity);
            _recyclerView.SetLayoutManager(layoutManager);
            _recyclerView.AddItemDecoration(new DividerDecoration(Activity));

            return layout;
        }

        protected override void LoadData()
        {
        }

        public override void SaveData()
        {
        }

        public override string Tag
        {
            get { return FragmentTag; }
        }

        public override string Title
        {
            get { return RS.LBL_PERSONNEL_TITLE; }
        }

        public override int ContentDescriptionResId
        {
            get { return Resource.String.lbl_personnel; }
        }

        public override void OnStart()
        {
            base.OnStart();
            NavigationLogger.EnteredPage(NavigationPage.Personnel);
            // A new adapter on every start holds no rows until the manager pushes its list through
            // UpdateStates.
            _stateAdapter = new StateAdapter(new StateViewHolderFactory(_viewManager), new StateSaverFactory());
            _recyclerView.SetAdapter(_stateAdapter);

            // The callbacks must be in place before Init, because Init ends by invoking
            // UpdateStates to fill the adapter.
            SetupViewManager();
            _viewManager.Init();

            // The listener is set before registration so the first broadcast already reaches
            // OnReceive.
            _receiver.SetListener(this);
            LocalBroadcastManager.GetInstance(Activity).RegisterReceiver(_receiver,
                                                                         new IntentFilter("PermissionResultAction"));
        }

        public override void OnStop()
        {
            base.OnStop();
            NavigationLogger.LeftPage(NavigationPage.Personnel);
            // This pairs with the registration in OnStart, so each start and stop cycle leaves
            // exactly one registration active at most.
            LocalBroadcastManager.GetInstance(Activity).UnregisterReceiver(_receiver);
            _viewManager.Save();
            // Clearing the provider and the callbacks keeps the manager, which comes from the
            // host, from calling into this stopped fragment or its adapter.
            CleanupViewManager();
        }

        private void SetupViewManager()
        {
            _viewManager.SetContextProvider(this);
            _viewManager.UpdateStates = UpdateStates;
            _viewManager.UpdateState = UpdateState;
            // Clears error messages left on existing field states; before the states are built
            // this does nothing.
            _viewManager.ClearErrors();            
        }

        private void CleanupViewManager()
        {
            _viewManager.SetContextProvider(null);
            _viewManager.UpdateStates = null;
            _viewManager.UpdateState = null;
        }

        private void UpdateStates()
        {
            _stateAdapter.SetStates(_viewManager.States);
        }

        private void UpdateState(string id)
        {
            // SingleOrDefault throws if two states share an id; an id that is not listed yields
            // null, and no row is refreshed.
            var state = _stateAdapter.States.SingleOrDefault(s => s.Id == id);
            if (state != null)
            {
                // Only that row is redrawn; for example, a state at index 3 leads to
                // NotifyItemChanged(3).
                var position = _stateAdapter.States.IndexOf(state);
                _stateAdapter.NotifyItemChanged(position);
            }
        }

        #region Permissions

        private void RegisterPermissions(IPermissionHost permissionHost)
        {
            if (permissionHost != null)
            {
                _permissionGranter = new XactPermissionGranter();
                _permissionGranter.AttachPermissionHost(permissionHost);
            }
        }

        #endregion

        #region IContextProvider & VelroFenBroadcastReceiverListener

        public void OnReceive(Context context, Intent intent)
        {
            // The null-conditional call skips broadcasts that arrive before OnAttach has set the
            // manager.
            _viewManager?.HandleBroadcastReceived(intent);
        }

        public bool IsAddedToContext()
        {
            return IsAdded;
        }

        public FragmentManager GetFragmentManager()
        {
            // Returns null once the fragment is detached, so callers have to check for null before
            // they use it.
            return IsAdded ? FragmentManager : null;
        }

        public Context GetActivityContext()
        {
            // Callers such as HandleBroadcastReceived check for null and skip the call while the
            // fragment is not added.
            return IsAdded ? Activity : null;
        }

        public void RequestPermission(string permission, int requestCode)
        {
            // This only works when RegisterPermissions created a granter during OnAttach.
            _permissionGranter.RequestPermission(permission, requestCode);
        }

        public void LaunchActivityForResult(Intent intent, int requestCode)
        {
        }

        #endregion
    }
}
