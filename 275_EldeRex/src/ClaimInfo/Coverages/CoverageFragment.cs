/*
 * List screen for the project's coverages. The host must supply the coverage view manager and the
 * navigator. OnStart builds a fresh adapter and hooks this fragment's update callbacks and context
 * into the view manager, and OnStop unhooks them so the view manager no longer reaches a stopped
 * fragment. UpdateStates feeds the view manager's states into the adapter and enables
 * swipe-to-delete only when more than one coverage is listed. For a read-only or FEMA loss, the
 * add button and swiping are both disabled.
 */
using System.Linq;
using Android.Content;
using Android.OS;
using Android.Support.V4.App;
using Android.Support.Design.Widget;
using Android.Support.V7.Widget;
using Android.Support.V7.Widget.Helper;
using Android.Views;
using EldeRex.AndroidShared;
using EldeRex.AndroidShared.Adapters;
using EldeRex.AndroidShared.Extensions;
using ViewExtensions = EldeRex.AndroidShared.Extensions.ViewExtensions;
using EldeRex.AndroidShared.Utilities;
using EldeRex.AndroidShared.ViewHolders;
using EldeRex.AndroidShared.ViewHolders.Factories;
using EldeRex.AndroidShared.ViewManagers;
using EldeRex.AndroidShared.ViewManagers.Factories;

using Shared;
using Shared.Logging;
using Shared.Extensions;
using TinyIoC;
using Shared.Project;
using EldeRex.AndroidShared.Project;
using Ixdalor.Helpers.States;

namespace EldeRex.ClaimInfo.Coverages
{
	public class CoverageFragment : FlexibleUIFragment, View.IOnClickListener, IContextProvider
	{
		public const string FragmentTag = "EldeRex.insuredinfo.CoverageFragment";
		public const int CurrencyMaxLeftLength = 8;

		RecyclerView _recyclerView;
		StateAdapter _stateAdapter;

		CoverageViewManager _viewManager;

		CoverageNavigator _coverageNavigator;

		ItemTouchHelper _itemTouchHelper;

		public override void OnCreate( Bundle savedInstanceState )
		{
			base.OnCreate( savedInstanceState );
			RetainInstance = false;
		}

		public override View OnCreateView( LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState )
		{
			View view = inflater.Inflate( Resource.Layout.CoverageFragment, container, false );

			_recyclerView = view.FindViewById<RecyclerView>( Resource.Id.recyclerView );
			var linearLayoutManager = new LinearLayoutManager( Activity );
			_recyclerView.SetLayoutManager( linearLayoutManager );

			var fab = view.FindViewById<FloatingActionButton>( Resource.Id.fab );
			fab.SetOnClickListener( this );

			var lossModel = ModelManager.CurrentProjectModel.Coverage;
			var isReadOnly = lossModel.IsReadOnly;
			fab.SetVisibility( !isReadOnly && !lossModel.IsFema );

			// Post defers this to the UI thread's queue, after inflation has returned.
			_recyclerView.Post( () => { fab.DontCoverBottomOfView( _recyclerView ); } );

			if ( !isReadOnly && !lossModel.IsFema )
			{
				// The helper is created but not attached here; UpdateStates attaches it. When it
				// is left null, the later ?. call is skipped.
				var swipeRightToLeftCallback = new SwipeRightToLeftCallback() { OnSwipe = OnSwipe };
				_itemTouchHelper = new ItemTouchHelper( swipeRightToLeftCallback );
			}

			return view;
		}

		public override void OnAttach( Context context )
		{
			base.OnAttach( context );

			if ( !( context is IStateViewManagerProvider provider ) )
				throw new System.Exception( "Host Activity must implement IStateViewManagerProvider" );

			// The as cast leaves _viewManager null when the returned manager is not a
			// CoverageViewManager.
			_viewManager = provider.GetViewManager( ViewManagerType.Coverage ) as CoverageViewManager;

			if ( context is ICoverageNavigatorProvider coverageNavigatorProvider )
				_coverageNavigator = coverageNavigatorProvider.CoverageNavigator;
			else
				throw new System.Exception( "Host activity must implement ICoverageNavigatorProvider" );
		}

		public override void OnStart()
		{
			base.OnStart();

			NavigationLogger.EnteredPage( NavigationPage.Coverages );

			// A new adapter is created on each start, so states from before OnStop are not reused.
			_stateAdapter = new StateAdapter( new StateViewHolderFactory(_viewManager), new StateSaverFactory() );
			_recyclerView.SetAdapter( _stateAdapter );
			_recyclerView.AddOnChildAttachStateChangeListener( new StateOnChildAttachStateChangeListener() );

			// The callbacks are hooked before Init, so any state updates raised during Init reach
			// this fragment.
			SetupViewManager();
			_viewManager.Init();
		}

		public override void OnStop()
		{
			base.OnStop();
			
			NavigationLogger.LeftPage( NavigationPage.Coverages );
			CleanupViewManager();
		}

		public override void OnActivityResult( int requestCode, int resultCode, Intent data )
		{
			base.OnActivityResult( requestCode, resultCode, data );
			// The null-conditional covers a result arriving when no view manager was obtained.
			_viewManager?.HandleActivityResult( requestCode, resultCode, data );
		}

		public override string Tag
		{
			get
			{
				return FragmentTag;
			}
		}

		public override string Title
		{
			get
			{
				return Shared.Res.RS.LBL_COVERAGE_TITLE;
			}
		}

		public override int ContentDescriptionResId
		{
			get
			{
				return Resource.String.this_is_the_coverage_screen;
			}
		}

		public override IStateViewManager ViewManager
		{
			get
			{
				return _viewManager;
			}
		}

		void SetupViewManager()
		{
			_viewManager.SetContextProvider( this );
			_viewManager.UpdateStates = UpdateStates;
			_viewManager.UpdateState = UpdateState;
			_viewManager.ClearErrors();
		}

		void CleanupViewManager()
		{
			_viewManager.SetContextProvider( null );
			_viewManager.UpdateStates = null;
			_viewManager.UpdateState = null;
		}

		void UpdateStates()
		{
			// Focus is cleared before the states are replaced, so no focused editor or keyboard is
			// left behind.
			CloseKeyboardIfNeeded( _recyclerView.FocusedChild );
			_stateAdapter.SetStates( _viewManager.States );

			// With one coverage state, the result is false and the helper is detached with null,
			// so the last coverage cannot be swiped away; with two or more, swiping is enabled.
			var visibleStates = _viewManager.States.Where( s => CoverageStateIdHelper.IsCoverageStateId( s.Id ) ).Count() > 1;

			var recyclerView = visibleStates ? _recyclerView : null;
			_itemTouchHelper?.AttachToRecyclerView( recyclerView );
		}

		void UpdateState( string id )
		{
			// SingleOrDefault throws if two states share the id.
			var state = _stateAdapter.States.SingleOrDefault( s => s.Id == id );
			if ( state != null )
			{
				var index = _stateAdapter.States.IndexOf( state );
				_stateAdapter.NotifyItemChanged( index );
			}
		}

		void CloseKeyboardIfNeeded( View view )
		{
			if ( view != null && view.HasFocus )
			{
				view.ClearFocus();
				UiDisplayUtil.CloseSoftKeyboard( _recyclerView.Context, _recyclerView );
			}
		}

		void OnSwipe( ISwipeableViewHolder viewHolder )
		{
			// Swipes on holders that are not coverage holders are ignored.
			if ( viewHolder is CoverageViewHolder holder )
			{
				_viewManager.DeleteCoverage( holder.State );
			}
		}

		public void OnClick( View view )
		{
			// Id -1 with isNewCoverage true and isCombinedCoverage false opens a single-coverage
			// editor for a new coverage.
			if ( view.Id == Resource.Id.fab )
				_coverageNavigator?.ShowEditCoverage( -1, true, false );
		}

		public bool IsAddedToContext() => IsAdded;
		/// <summary>
		/// These accessors return null once the fragment is no longer added, so the view manager
		/// can tell the context is gone.
		/// </summary>
		public FragmentManager GetFragmentManager() => IsAdded ? FragmentManager : null;
		public Context GetActivityContext() => IsAdded ? Activity : null;
		public void RequestPermission( string permission, int requestCode )
		{ /*Not used in Coverages*/ }
		public void LaunchActivityForResult( Intent intent, int requestCode ) => StartActivityForResult( intent, requestCode );
	}
}
