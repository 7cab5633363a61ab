/*
 * Shows the insured section as a RecyclerView of states that come from a view manager supplied by
 * the host activity. OnAttach takes that view manager and the name listener from the host, and
 * sets up a permission granter when the host can act as a permission host. OnStart builds a fresh
 * adapter, registers a local broadcast receiver and gives the view manager this fragment's update
 * callbacks and context. OnStop undoes each of those steps. The view manager reaches the fragment
 * manager, the activity, permissions and activity launches through the IContextProvider methods,
 * which return null or do nothing once the fragment is no longer added.
 */
using Android.Content;
using Android.OS;
using Android.Support.V4.App;
using Android.Support.V4.Content;
using Android.Support.V7.Widget;
using Android.Views;
using Android.Widget;
using Shared.Res;
using System;
using System.Linq;
using EldeRex.AndroidShared.Extensions;
using EldeRex.AndroidShared.Project;
using EldeRex.AndroidShared.Adapters;
using EldeRex.AndroidShared.Interfaces;
using EldeRex.AndroidShared.Services;
using EldeRex.AndroidShared.Utilities;
using EldeRex.AndroidShared.Permissions;
using EldeRex.AndroidShared.ViewHolders;
using EldeRex.AndroidShared.ViewHolders.Factories;
using EldeRex.AndroidShared.ViewManagers;
using EldeRex.AndroidShared.ViewManagers.Factories;
using EldeRex.ClaimInfo.Pricing;


namespace EldeRex.ClaimInfo.Insured
{
	public class InsuredFragment : FlexibleUIFragment, VelroFenBroadcastReceiverListener, IContextProvider
	{
		/// <summary>
		/// Action name for local broadcasts that send a postal code change to the price list helper
		/// rather than to the view manager.
		/// </summary>
		public const string PostalCodeChangedAction = "postal_code_changed";

		#region Fields

		internal const string FragmentTag = "EldeRex.insuredinfo.InsuredFragment";

		/// <summary>
		/// Created once in OnCreate, but it has a listener and a registration only between OnStart
		/// and OnStop.
		/// </summary>
		private XactBroadcastReceiver _receiver;
		/// <summary>
		/// Stays null when the host does not implement IPermissionHost, and is detached and cleared
		/// in OnDetach.
		/// </summary>
		private IPermissionGranter _permissionGranter;
		private IProjectNameListener _nameListener;

		private RecyclerView _recyclerView;
		private StateAdapter _stateAdapter;

		private InsuredViewManager _viewManager;
		private PriceListHelper _priceListHelper;

		#endregion

		#region Implementation of BaseEditProjectFragment

		public override void OnAttach(Context context)
		{
			base.OnAttach(context);

			RegisterPermissions(context as IPermissionHost);

			_nameListener = context as IProjectNameListener;
			// The host must implement this interface, or attaching fails with an exception.
			if (_nameListener == null)
			{
				throw new Exception("Host Activity must implement IProjectNameListener");
			}

			if (!(context is IStateViewManagerProvider viewManagerProvider))
			{
				throw new Exception("Host Activity must implement IStateViewManagerProvider");
			}

			// The host owns the view manager. This fragment never creates one; it only attaches
			// callbacks to it and removes them again.
			_viewManager = viewManagerProvider.GetViewManager(ViewManagerType.Insured) as InsuredViewManager;
		}

		#endregion

		#region Override functions

		public override void OnCreate(Bundle savedInstanceState)
		{
			base.OnCreate(savedInstanceState);

			// Without a retained instance the fragment is rebuilt with its activity, so OnAttach
			// fetches the view manager again each time.
			RetainInstance = false;

			_receiver = new XactBroadcastReceiver();
		}

		public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
		{
			var view = inflater.Inflate(Resource.Layout.fragment_insured, container, false);

			_recyclerView = view.FindViewById<RecyclerView>(Resource.Id.f_insured_recycler_view);
			var layoutManager = new LinearLayoutManager(Activity);
			_recyclerView.SetLayoutManager(layoutManager);

			return view;
		}

		public override void OnStart()
		{
			base.OnStart();

			// The listener is set before registration so that a broadcast delivered straight after
			// registering finds this fragment.
			_receiver.SetListener(this);

			var priceListViewModel = Activity.GetViewModel<PriceListViewModel>();
			// A new helper is made on every start and disposed in OnStop.
			_priceListHelper = new PriceListHelper(this, Activity.SupportFragmentManager, Activity, priceListViewModel);

			IntentFilter filter = new IntentFilter();
			filter.AddAction("PermissionResultAction");
			filter.AddAction(PostalCodeChangedAction);
			LocalBroadcastManager.GetInstance(Activity).RegisterReceiver(_receiver, filter);

			// A new adapter is made on every start. It stays empty until the view manager calls
			// UpdateStates.
			_stateAdapter = new StateAdapter(new StateViewHolderFactory(_viewManager), new StateSaverFactory());
			_recyclerView.SetAdapter(_stateAdapter);

			_recyclerView.AddOnChildAttachStateChangeListener(new StateOnChildAttachStateChangeListener());

			// Callbacks and the context provider are wired before Init, so they are already in
			// place if Init reports states.
			SetupViewManager();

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

			// The receiver is unregistered before its listener is cleared, the reverse of the
			// order used in OnStart.
			LocalBroadcastManager.GetInstance(Activity).UnregisterReceiver(_receiver);
			_receiver.SetListener(null);
			_priceListHelper.Dispose();

			// Clears the callbacks so the view manager keeps no reference to this fragment while
			// it is stopped.
			CleanupViewManager();
		}

		public override void OnDestroyView()
		{
			// Runs before base.OnDestroyView while View is still available to hide the keyboard
			// from.
			UiDisplayUtil.CloseSoftKeyboard(Activity.ApplicationContext, View);

			base.OnDestroyView();
		}

		public override void OnDetach()
		{
			base.OnDetach();

			_permissionGranter?.AttachPermissionHost(null);
			_permissionGranter = null;
		}

		#endregion

		#region Public properties

		public override string Title => RS.INSURED;
		public override int ContentDescriptionResId => Resource.String.title_insured;
		public override string Tag => FragmentTag;
		public override IStateViewManager ViewManager => _viewManager;

		#endregion

		#region Private Helper Functions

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

		private void RegisterPermissions(IPermissionHost permissionHost)
		{
			if (permissionHost != null)
			{
				_permissionGranter = new XactPermissionGranter();
				_permissionGranter.AttachPermissionHost(permissionHost);
			}
		}

		private void UpdateStates()
		{
			_stateAdapter.SetStates(_viewManager.States);
		}

		private void UpdateState(string id)
		{
			// SingleOrDefault throws if two states share an id. If no state matches, nothing is
			// refreshed. Example: a state "zip" at index 3 leads to NotifyItemChanged(3).
			var state = _stateAdapter.States.SingleOrDefault(s => s.Id == id);
			if (state != null)
			{
				var indexOfState = _stateAdapter.States.IndexOf(state);
				_stateAdapter.NotifyItemChanged(indexOfState);
			}
		}
		#endregion

		#region Implementation of VelroFenBroadcastReceiverListener

		public void OnReceive(Context context, Intent intent)
		{
			// Postal code broadcasts go only to the price list helper. The other registered
			// action, the permission result, goes to the view manager.
			if (intent.Action == PostalCodeChangedAction)
			{
				_priceListHelper.PostalCodeChangeAsync(intent);
			}
			else
			{
				_viewManager?.HandleBroadcastReceived(intent);
			}
		}

		#endregion

		#region Implementation of IContextProvider

		public bool IsAddedToContext()
		{
			return IsAdded;
		}

		public FragmentManager GetFragmentManager()
		{
			// Returns null when the fragment is not added, so callers must be ready for null.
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
			_permissionGranter.RequestPermission(permission, requestCode);
		}

		public void LaunchActivityForResult(Intent intent, int requestCode)
		{
			// When the fragment is not added the launch is silently skipped.
			if (IsAdded)
			{
				StartActivityForResult(intent, requestCode);
			}
		}

		#endregion
	}
}
