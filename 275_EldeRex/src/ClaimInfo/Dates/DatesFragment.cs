/*
 * Shows the claim's date fields as a RecyclerView list driven by a DatesViewManager that the host
 * activity supplies. OnAttach fetches the manager, and OnCreateView sets up the list. OnStart
 * builds a fresh adapter, then hooks the manager's refresh callbacks and context provider to this
 * fragment before calling Init; OnStop unhooks them again. The manager later calls UpdateStates to
 * reload the whole list or UpdateState to redraw one row. It calls the context methods to reach
 * the fragment manager or activity, which return null once the fragment is no longer added.
 */
using Android.Content;
using Android.OS;
using Android.Support.V7.Widget;
using Android.Views;
using Ixdalor.Helpers.States;
using EldeRex.AndroidShared;
using EldeRex.AndroidShared.Adapters;
using EldeRex.AndroidShared.Project;
using EldeRex.AndroidShared.Utilities;
using EldeRex.AndroidShared.ViewHolders.Factories;
using EldeRex.AndroidShared.ViewManagers;
using EldeRex.AndroidShared.ViewManagers.Factories;
using System;
using System.Linq;
using Shared.Logging;
using Shared.Res;

namespace EldeRex.ClaimInfo.Dates
{
    public class DatesFragment : FlexibleUIFragment, IContextProvider
    {
        public const string FragmentTag = "EldeRex.insuredinfo.DatesFragment";

        RecyclerView _recyclerView;
        StateAdapter _stateAdapter;
        DatesViewManager _viewManager;
        
        public override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);
            
            // Not retained across configuration changes, so the list, adapter and manager wiring
            // are built again for each new instance.
            RetainInstance = false;
        }

        public override View OnCreateView(
            Android.Views.LayoutInflater inflater, Android.Views.ViewGroup container, Android.OS.Bundle savedInstanceState)
        {
            View fragmentView = inflater.Inflate(
                Resource.Layout.insured_info_dates,
                container, 
                false);

            _recyclerView = fragmentView.FindViewById<RecyclerView>(Resource.Id.dates_recycler);
            RecyclerView.LayoutManager layoutManager =
                new LinearLayoutManager(Activity);
            _recyclerView.SetLayoutManager(layoutManager);

            return fragmentView;
        }

        public override void OnAttach(Context context)
        {
            base.OnAttach(context);

            // The cast yields null for hosts that lack the interface, which is turned into an
            // exception; the later as-cast leaves _viewManager null if the provider returns some
            // other manager type.
            var stateViewProvider = context as
                                        IStateViewManagerProvider;

            if (stateViewProvider == null)
                throw new Exception("Host Activity must implement "
                                    + "IStateViewManagerProvider");

            // pull what we are going to need off the viewprovider
            _viewManager = stateViewProvider.GetViewManager(ViewManagerType.Dates)
                as DatesViewManager;
        }

        public override void OnStart()
        {
            base.OnStart();
            NavigationLogger.EnteredPage(NavigationPage.Dates);
            // A new adapter is made on every start, so states from a previous start are not kept;
            // they come back through UpdateStates.
            _stateAdapter = new StateAdapter(
                new StateViewHolderFactory(_viewManager),
                new StateSaverFactory()
            );

            _recyclerView.SetAdapter(_stateAdapter);

            _recyclerView.AddOnChildAttachStateChangeListener(new StateOnChildAttachStateChangeListener());

            // Wired before Init, so any UpdateStates or UpdateState call raised during Init
            // reaches this start's adapter.
            SetupViewManager();
            _viewManager.Init();
        }

        public override void OnStop()
        {
            base.OnStop();
            NavigationLogger.LeftPage(NavigationPage.Dates);
            // Clearing the callbacks and provider stops the manager from reaching into this
            // fragment while it is stopped.
            CleanupViewManager();
        }

        public override string Tag
        {
            get { return FragmentTag; }
        }

        public override string Title
        {
            get { return RS.LBL_DATES_TITLE; }
        }

        public override int ContentDescriptionResId
        {
            get { return Resource.String.TabDates; }
        }

        public override IStateViewManager ViewManager => _viewManager;
        
        private void SetupViewManager()
        {
            _viewManager.SetContextProvider(this);
            _viewManager.UpdateStates = UpdateStates;
            _viewManager.UpdateState = UpdateState;

            // Errors are cleared on every start, so errors from an earlier visit are not shown.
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
            // SingleOrDefault throws if two states share an id; an id with no match leaves the
            // list untouched.
            var state = _stateAdapter.States.SingleOrDefault(s => s.Id == id);
            if (state != null)
            {
                var positionToUpdate = _stateAdapter.States.IndexOf(state);
                // Redraws only the row at that index instead of rebinding the whole list.
                _stateAdapter.NotifyItemChanged(positionToUpdate);
            }
        }

        #region Context

        public bool IsAddedToContext()
        {
            return IsAdded;
        }

        public Android.Support.V4.App.FragmentManager GetFragmentManager()
        {
            // Callers must handle null here, as they must in GetActivityContext, when the fragment
            // is detached.
            if (IsAdded == false)
                return null;

            return FragmentManager;
        }

        public Context GetActivityContext()
        {
            if (IsAdded == false)
                return null;

            return Activity;
        }
        
        public void RequestPermission(string permission, int requestCode)
        {
        }

        public void LaunchActivityForResult(Intent intent, int requestCode)
        {
        }
        #endregion Context
    }
}
