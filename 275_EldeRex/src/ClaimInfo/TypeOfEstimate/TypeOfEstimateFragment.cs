/*
 * Shows the type-of-estimate fields as a vertical RecyclerView list whose rows come from a
 * TypeOfEstimateViewManager supplied by the host activity. OnAttach fetches the manager and
 * OnCreateView builds the list. Each OnStart makes a fresh StateAdapter, gives the manager this
 * fragment as its context provider and two refresh callbacks, then calls Init. OnStop takes those
 * links back. The manager owns the field states, and the fragment only redraws rows when the
 * manager calls back.
 */
using System;
using Android.OS;
using Android.Support.V7.Widget;
using Android.Views;
using System.Linq;
using EldeRex.AndroidShared.Adapters;
using EldeRex.AndroidShared.Project;
using EldeRex.AndroidShared.ViewHolders.Factories;
using EldeRex.AndroidShared.ViewManagers;
using EldeRex.AndroidShared.ViewManagers.Factories;
using Ixdalor.Helpers.States;
using Android.Content;
using Android.Support.V4.App;
using Shared.Res;

namespace EldeRex.ClaimInfo.TypeOfEstimate
{
    public class TypeOfEstimateFragment : FlexibleUIFragment, IContextProvider
    {
        public const string FragmentTag = "EldeRex.insuredinfo.TypeOfEstimateFragment";

        private RecyclerView _recyclerView;
        private StateAdapter _stateAdapter;
        private TypeOfEstimateViewManager _viewManager;

        public TypeOfEstimateFragment()
        {
        }
        public override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);
            RetainInstance = false;
        }
        public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
        {
            var view = inflater.Inflate(Resource.Layout.ui_list, container, false);
            _recyclerView = view.FindViewById<RecyclerView>(Resource.Id.recyclerview);
            var linearLayoutManager = new LinearLayoutManager(Activity, LinearLayoutManager.Vertical, false);
            _recyclerView.SetLayoutManager(linearLayoutManager);
            return view;
        }

        public override void OnAttach(Context context)
        {
            base.OnAttach(context);
            // The host must implement IStateViewManagerProvider, and the cast to
            // TypeOfEstimateViewManager also throws if the provider returns another manager type
            // for this key.
            var viewManagerProvider = context as IStateViewManagerProvider;
            if (viewManagerProvider == null)
                throw new Exception("Host Activity must implement IStateViewManagerProvider");
            _viewManager = (TypeOfEstimateViewManager)viewManagerProvider.GetViewManager(ViewManagerType.TypeOfEstimate);
        }
        public override void OnStart()
        {
            base.OnStart();
            // A new adapter is made on each start. The callbacks are wired before Init because
            // Init ends by calling UpdateStates; if they were wired later, that first refresh
            // would not reach the adapter.
            _stateAdapter = new StateAdapter(new StateViewHolderFactory(_viewManager), new StateSaverFactory());
            _recyclerView.SetAdapter(_stateAdapter);
            SetupViewManager();

            _viewManager.Init();
        }
        public override void OnStop()
        {
            base.OnStop();
            // With the context provider and callbacks dropped, state changes the manager reports
            // while the fragment is stopped reach no adapter. The next OnStart wires them up
            // again.
            CleanupViewManager();
        }
        public override string Tag => FragmentTag;
        public override string Title => RS.TYPE_OF_ESTIMATE;
        public override int ContentDescriptionResId => Resource.String.cd_HintHidesControls;
        public override IStateViewManager ViewManager => _viewManager;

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
            // Finds the row by id. SingleOrDefault throws if two states share the id, and an
            // unknown id refreshes nothing.
            var state = _stateAdapter.States.SingleOrDefault(s => s.Id == id);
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
            // Returns null before attach or after detach, so callers using this context provider
            // must check the result.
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
        public void RequestPermission(string permission, int requestCode)
        {

        }
        public void LaunchActivityForResult(Intent intent, int requestCode)
        {

        }
    }
}
