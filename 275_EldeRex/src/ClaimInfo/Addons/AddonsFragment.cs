/*
 * Hosts the add-ons screen as a recycler of states that come from the activity's
 * AddOnsViewManager, and serves as that manager's context provider. OnAttach fetches the manager
 * from the host. OnStart builds a new adapter, wires the manager's callbacks to this fragment and
 * then calls Init. OnStop unwires them again. The manager reaches back only through UpdateStates,
 * UpdateState and the IContextProvider methods, and those methods return null once the fragment is
 * detached.
 */
using System;
using System.Linq;
using Android.Content;
using Android.OS;
using Android.Support.V4.App;
using Android.Support.V7.Widget;
using Android.Views;
using Shared.Logging;
using Ixdalor.Helpers.States;
using Ixdalor.Helpers.States.Factories;
using EldeRex.AndroidShared.Adapters;
using EldeRex.AndroidShared.Project;
using EldeRex.AndroidShared.Utilities;
using EldeRex.AndroidShared.ViewHolders.Factories;
using EldeRex.AndroidShared.ViewManagers;
using EldeRex.AndroidShared.ViewManagers.Factories;

namespace EldeRex.ClaimInfo.Addons
{
    public class AddonsFragment : FlexibleUIFragment, IContextProvider
    {
        public const string FragmentTag = "EldeRex.insuredinfo.AddonsFragment";
        private RecyclerView _recyclerView;
        private StateAdapter _stateAdapter;
        
        private AddOnsViewManager _viewManager;
        
        public override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);
            // The fragment is recreated on configuration changes rather than retained, so its
            // fields are rebuilt with each new instance.
            RetainInstance = false;
        }

        public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
        {
            View view = inflater.Inflate(Resource.Layout.fragment_state_recycler, container, false);
            
            _recyclerView = view.FindViewById<RecyclerView>(Resource.Id.recycler_states);
            LinearLayoutManager layoutManager = new LinearLayoutManager(Activity);
            _recyclerView.SetLayoutManager(layoutManager);
            
            return view;
        }

        public override void OnAttach(Android.Content.Context context)
        {
            base.OnAttach(context);

            // Throws if the host does not supply view managers; an AddOns entry of another type
            // leaves _viewManager null because of the as cast.
            if (!(context is IStateViewManagerProvider viewManagerProvider))
            {
                throw new Exception("Host Activity must implement IStateViewManagerProvider");
            }
            
            _viewManager = viewManagerProvider.GetViewManager(ViewManagerType.AddOns) as AddOnsViewManager;
        }

        public override void OnStart()
        {
            base.OnStart();
            NavigationLogger.EnteredPage(NavigationPage.Addons);
            
            // A new adapter is created on every start; the view-holder factory receives the view
            // manager.
            _stateAdapter = new StateAdapter(new StateViewHolderFactory(_viewManager), new StateSaverFactory());

            _recyclerView.SetAdapter(_stateAdapter);

            _recyclerView.AddOnChildAttachStateChangeListener(new StateOnChildAttachStateChangeListener());

            // Setup runs before Init because Init ends by calling UpdateStates, which must already
            // point at this fragment's adapter for the states to appear.
            SetupViewManager();
            _viewManager.Init();
        }

        public override void OnStop()
        {
            base.OnStop();
            NavigationLogger.LeftPage(NavigationPage.Addons);

            // Clearing the provider also removes the manager's dialog observers, and nulling the
            // callbacks keeps the manager from touching this stopped fragment's adapter.
            CleanupViewManager();
        }

        #region FlexibleUIFragment Overrides
        public override string Tag
        {
            get => FragmentTag;
        }

        public override string Title
        {
            get => Shared.Res.RS.ADDONS;
        }

        public override int ContentDescriptionResId
        {
            get => Resource.String.page_desc_addons;
        }

        public override IStateViewManager ViewManager
        {
            get => _viewManager;
        }
        #endregion
        
        #region View Manager
        private void SetupViewManager()
        {
            _viewManager.SetContextProvider(this);
            _viewManager.UpdateStates = UpdateStates;
            _viewManager.UpdateState = UpdateState;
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
            // Looks up the state by Id among the adapter's states and refreshes only that row; an
            // Id that is not shown is ignored.
            IState state = _stateAdapter.States.SingleOrDefault(s => s.Id == id);
            if (state != null)
            {
                int index = _stateAdapter.States.IndexOf(state);
                _stateAdapter.NotifyItemChanged(index);
            }
        }

        public bool IsAddedToContext()
        {
            return IsAdded;
        }

        public FragmentManager GetFragmentManager()
        {
            // Returns null while the fragment is detached, so callers get no fragment manager
            // until the fragment is attached again.
            if (!IsAdded)
            {
                return null;
            }
            return FragmentManager;
        }

        public Context GetActivityContext()
        {
            if (!IsAdded)
            {
                return null;
            }
            return Activity;
        }

        /// <summary>
        /// Required by IContextProvider; this screen has no work to do here.
        /// </summary>
        public void RequestPermission(string permission, int requestCode)
        {
            // Do nothing, the insured activity has alread asked for permission if needed
        }

        public void LaunchActivityForResult(Intent intent, int requestCode)
        {
            // Do nothing, we don't use startactivityforresult
        }
        #endregion
    }
}
