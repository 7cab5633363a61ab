/*
 * Shows the CDM screen as a recycler of states owned by the activity's CDMViewManager, and serves
 * as that manager's context provider. OnAttach takes the manager from the host activity. OnStart
 * creates a new adapter, wires the callbacks and then calls Init. OnStop unwires the callbacks so
 * the manager holds no reference to a stopped fragment.
 */
using System;
using System.Linq;
using Android.OS;
using Android.Support.V7.Widget;
using Android.Views;
using Ixdalor.Helpers.States;
using Ixdalor.Helpers.States.Factories;
using EldeRex.AndroidShared.Adapters;
using EldeRex.AndroidShared.Project;
using EldeRex.AndroidShared.ViewHolders.Factories;
using EldeRex.AndroidShared.ViewManagers;
using EldeRex.AndroidShared.ViewManagers.Factories;
using EldeRex.ClaimInfo.Insured;

namespace EldeRex.ClaimInfo.CDM
{
    public class CDMFragment : FlexibleUIFragment, IContextProvider
    {
        public const string FragmentTag = "EldeRex.insuredinfo.CDMFragment";
        private RecyclerView _recyclerView;
        private StateAdapter _stateAdapter;
        
        private CDMViewManager _viewManager;
        
        public override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);
            // Not retained across configuration changes, so every field here is rebuilt with each
            // new fragment instance.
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
            
            // The host must implement the provider interface; the direct cast below throws
            // InvalidCastException if the CDM entry is another manager type, while a null entry
            // passes through as null.
            if (!(context is IStateViewManagerProvider viewManagerProvider))
            {
                throw new Exception("Host Activity must implement IStateViewManagerProvider");
            }
            
            _viewManager = (CDMViewManager)viewManagerProvider.GetViewManager(ViewManagerType.CDM);
        }

        public override void OnStart()
        {
            base.OnStart();
            
            // A new adapter is created on each start; the view-holder factory receives the view
            // manager.
            _stateAdapter = new StateAdapter(new StateViewHolderFactory(_viewManager), new StateSaverFactory());

            _recyclerView.SetAdapter(_stateAdapter);
            // The callbacks are wired before Init, because Init ends with the UpdateStates call
            // that fills this adapter.
            SetupViewManager();
            _viewManager.Init();
        }

        public override void OnStop()
        {
            base.OnStop();
            // CDMViewManager only stores the provider, so cleanup clears that reference along with
            // both callbacks.
            CleanupViewManager();
        }

        #region FlexibleUIFragment Overrides
        public override string Tag
        {
            get => FragmentTag;
        }

        public override string Title
        {
            get => Shared.Res.RS.CDM;
        }

        public override int ContentDescriptionResId
        {
            get => Resource.String.page_desc_cdm;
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
            // Refreshes only the row whose state has this Id, and ignores unknown Ids;
            // SingleOrDefault throws if two shown states share the Id.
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

        public Android.Support.V4.App.FragmentManager GetFragmentManager()
        {
            // Null while the fragment is not added to an activity.
            if (!IsAdded)
            {
                return null;
            }
            return FragmentManager;
        }

        public Android.Content.Context GetActivityContext()
        {
            if (!IsAdded)
            {
                return null;
            }
            return Activity;
        }

        public void RequestPermission(string permission, int requestCode)
        {
            // Do nothing, the insured activity has alread asked for permission if needed
        }

        public void LaunchActivityForResult(Android.Content.Intent intent, int requestCode)
        {
            // Do nothing, we don't use startactivityforresult
        }
        #endregion
    }
}
