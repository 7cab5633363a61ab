/*
 * Shows the loss-info page as a vertical list of state rows whose content comes from a loss view
 * manager supplied by the host activity. OnAttach fetches the manager and OnCreateView sets up the
 * list. OnStart then builds the adapter, hooks the manager's callbacks to this fragment and calls
 * Init. OnStop unhooks them again. The manager pushes changes back through UpdateStates for the
 * whole list and UpdateState for one row by id, and both rely on the adapter created in OnStart.
 */
using Android.OS;
using Android.Runtime;
using Android.Support.V7.Widget;
using Android.Views;
using System;
using System.Linq;
using EldeRex.AndroidShared.Adapters;
using EldeRex.AndroidShared.Project;
using EldeRex.AndroidShared.Utilities;
using EldeRex.AndroidShared.ViewHolders.Factories;
using EldeRex.AndroidShared.ViewManagers;
using Shared.Logging;
using Shared.Res;
using Ixrerio.Busi;
using EldeRex.AndroidShared.ViewManagers.Factories;
using Resource = EldeRex.Resource;
using Android.Content;
using Android.Support.V4.App;

namespace EldeRex.ClaimInfo.Loss
{
	public class LossInfoFragment : FlexibleUIFragment, IContextProvider
	{
		public const string FragmentTag = "EldeRex.lossinfo.PersonnelFragment";
		
		private RecyclerView _recyclerView;
		private StateAdapter _stateAdapter;

		private LossViewManager _viewManager;
		
		public override void OnCreate(Bundle savedInstanceState)
		{
			base.OnCreate(savedInstanceState);
			// The fragment is not kept across configuration changes, so a recreated instance
			// fetches the view manager again in OnAttach.
			RetainInstance = false;
		}

		
		public override Android.Views.View OnCreateView(Android.Views.LayoutInflater inflater, Android.Views.ViewGroup container, Android.OS.Bundle savedInstanceState)
		{
			// Setup the view
			View view = inflater.Inflate(Resource.Layout.fragment_lossinfo, container, false);
			
			_recyclerView = view.FindViewById<RecyclerView>(Resource.Id.recyclerView_stateContainer);
			LinearLayoutManager layoutManager = new LinearLayoutManager(Activity, LinearLayoutManager.Vertical, false);
			_recyclerView.SetLayoutManager(layoutManager);
			
			return view;
		}

		#region Context Methods

		// This method is necessary to set the context provider between the fragment and activity
		public override void OnAttach(Context context)
		{
			// Call the base class
			base.OnAttach(context);
			
			if (!(context is IStateViewManagerProvider viewManagerProvider))
			{
				throw new Exception("Host Activity must implement IStateViewManagerProvider");
			}

			// The as cast gives null rather than throwing when the returned manager is not a
			// LossViewManager.
			_viewManager = viewManagerProvider.GetViewManager(ViewManagerType.Loss) as LossViewManager;
		}

		#endregion

		#region Lifecycle Methods

		public override void OnStart()
		{
			base.OnStart();
			NavigationLogger.EnteredPage(NavigationPage.Loss);

			// A fresh adapter is built on every start, so rows only appear once the manager pushes
			// states through UpdateStates.
			_stateAdapter = new StateAdapter(new StateViewHolderFactory(_viewManager), new StateSaverFactory());
			_recyclerView.SetAdapter(_stateAdapter);
			
			_recyclerView.AddOnChildAttachStateChangeListener(new StateOnChildAttachStateChangeListener());

			// Callbacks are wired before Init, so any state updates raised during Init already
			// reach the adapter.
			SetupViewManager();
			_viewManager.Init();
		}


		public override void OnStop()
		{
			base.OnStop();
			NavigationLogger.LeftPage(NavigationPage.Loss);

			// Detaching here stops the manager from calling into a stopped fragment's adapter or
			// context.
			CleanupViewManager();
		}
		
		#endregion
		
		#region Properties

		public override string Tag => FragmentTag;

		public override string Title => RS.LOSS;
	
		public override int ContentDescriptionResId => Resource.String.accessibility_content_description_lossinfo;
		
		public override IStateViewManager ViewManager => _viewManager;
		
		#endregion

		#region Private Helpers 

		private void SetupViewManager()
		{
			_viewManager.SetContextProvider(this);
			_viewManager.UpdateStates = UpdateStates;
			_viewManager.UpdateState = UpdateState;
			// Errors are cleared on every start, so a return to the page begins without earlier
			// error marks.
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


		/// <summary>
		/// SingleOrDefault throws if two adapter states share an id, and an unknown id is ignored;
		/// only the matching row is redrawn rather than the whole list.
		/// </summary>
		private void UpdateState(string id)
		{
			Ixdalor.Helpers.States.IState stateToUpdate = _stateAdapter.States.SingleOrDefault(s => s.Id == id);
			
			if (stateToUpdate != null)
			{
				int index = _stateAdapter.States.IndexOf(stateToUpdate);

				_stateAdapter.NotifyItemChanged(index);
			}
		}
		
		#endregion

		#region IContextProvider Methods

		public bool IsAddedToContext()
		{
			return IsAdded;
		}

		public FragmentManager GetFragmentManager()
		{
			// Returns null once the fragment is detached, so callers must check before using it.
			return IsAdded ? FragmentManager : null;
		}

		public new Context GetActivityContext()
		{
			return IsAdded ? Activity : null;
		}

		#endregion

		#region IContextProvider Methods

		/// <summary>
		/// These members have empty bodies here, so permission requests, activity launches and save
		/// requests have no effect.
		/// </summary>
		public void RequestPermission(string permission, int requestCode)
		{
		}

		public void LaunchActivityForResult(Intent intent, int requestCode)
		{
		}

		public void SaveViewManager()
		{
		}
		
		#endregion
	}
}
