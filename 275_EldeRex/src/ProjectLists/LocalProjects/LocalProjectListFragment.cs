/*
 * Shows the locally stored projects in a RecyclerView, bound through a ProjectListAdapter to the
 * shared ModelManager.LocalProjectListModel, and turns row taps, long presses, row buttons and the
 * sync menu into project actions. Network actions (upload, delete, assignment rejection, sync, map
 * refresh) all pass through CheckNetworkWiFi, which stores the pending action in _handler and
 * _estKey, may prompt for a Wi‑Fi bypass, and then lets RunHandler dispatch it. Uploads and syncs
 * become estimate queue items, built with IEstimateQueueTaskBuilder and handed to IQueueManager.
 * OnCreate, OnResume, OnPause, OnStart, OnStop and OnDestroy subscribe and unsubscribe, in
 * matching pairs, to model events, broadcasts and messenger messages. Dialog button delegates are
 * lost when dialogs are recreated, so OnResume finds each dialog again by its tag and reattaches
 * them.
 */
using Android.App;
using Android.Content;
using Android.OS;
using Android.Views;
using Android.Widget;
using Android.Support.V4.App;
using Android.Support.Design.Widget;
using Android.Support.V7.Widget;
using Android.Support.V7.Widget.Helper;
using Android.Arch.Lifecycle;
using Core.Interface.ITables;
using Core.Sys;
using Core.Sys.XactDocs;
using Java.IO;
using Java.Util.Zip;
using Newtonsoft.Json.Linq;
using Sketch.CoreInterface;
using Shared;
using Shared.Abstracts;
using Shared.Data;
using Shared.Logging;
using Shared.Messages;
using Shared.Models;
using Shared.Models.Filter;
using Shared.Networking;
using Shared.Networking.Errors;
using Shared.Project;
using Shared.Res;
using Shared.SyncData;
using Shared.SyncQueue.Interfaces.CRUD;
using Shared.SyncQueue.Interfaces.Estimate;
using Shared.SyncQueue.Interfaces.Global;
using Shared.SyncQueue.Interfaces.Shared;
using Shared.Util;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Threading.Tasks;
using Ixrerio.Busi;
using Ixrerio.Busi.EstimateData;
using Ixrerio.Data;
using Ixrerio.Data.ProjDoc;
using Ixrerio.Interface.ITables;
using EldeRex.AndroidShared;
using EldeRex.AndroidShared.Dialogs;
using EldeRex.AndroidShared.Extensions;
using EldeRex.AndroidShared.Interfaces;
using EldeRex.AndroidShared.Networking;
using EldeRex.AndroidShared.Project;
using EldeRex.AndroidShared.Sync;
using EldeRex.AndroidShared.Utilities;

using EldeRex.Help.ViewModels;
using EldeRex.Login;
using EldeRex.Feedback;
using EldeRex.ProjectLists.ViewModels;
using EldeRex.Maps;
using static EldeRex.AndroidShared.Dialogs.XactMessageDialogFragment;
using EldeRex.AndroidShared.Utilities.ProjectClosed;
using Preferences = EldeRex.AndroidShared.Preferences;
using DividerItemDecoration = Android.Support.V7.Widget.DividerItemDecoration;

namespace EldeRex.ProjectLists.LocalProjects
{
	/// <summary>
	/// Gives a project list screen its active filter rules, its filter model and its list model,
	/// plus one call to persist and apply the filter. The fragment below implements the
	/// IFilterRuleStorage declared in EldeRex.ProjectLists, which is named in full there.
	/// </summary>
	public interface IFilterRuleStorage
	{
		List<FilterRule> GetActiveFilterRules ();

		ProjectFilterModel GetFilterModel ();

		/// <summary>
		/// In the fragment's version this saves the filter model to a ProjFilterDoc, applies that
		/// document to the list model and then redraws the list.
		/// </summary>
		void SaveApplyAndRefreshList ();

		BaseProjectListModel GetProjectListModel ();
	}

	/// <summary>
	/// One instance lives across configuration changes (RetainInstance is set in OnCreate), so
	/// fields such as the pending Wi‑Fi action or the map edit loader persist while the view and
	/// dialogs are rebuilt.
	/// </summary>
	public class LocalProjectListFragment : XactProjectLoaderFragment, EldeRex.ProjectLists.IFilterRuleStorage,
	IActionBarTitle,
	EldeRex.AndroidShared.Dialogs.IPayPerEstimateDialogListener, ILocalProjectServiceHandler,
	IProjectInfoListener, IOnInitializeListener, View.IOnClickListener, View.IOnLongClickListener
	{
		#region Constants
		public const string FragmentKey = "LocalProjectListFragment";
		/// <summary>
		/// Every dialog tag below is also the key used to find that dialog again in
		/// RestoreDialogEventHandlers and in the duplicate-show guards, so changing one value means
		/// changing both the Show call and its lookup.
		/// </summary>
		const string ConfirmDeleteFragmentKey = FragmentKey + ".ConfirmDeleteFragment";
		const string ConfirmUploadFragmentKey = FragmentKey + ".ConfirmUploadFragment";
		const string SelectProfileDialogTag = FragmentKey + ".SelectProfileDialogKey";
		const string AccountConfirmationDialogTag = FragmentKey + ".AccountConfirmationDialogTag";
		const string LoadingScopeDialogTag = FragmentKey + ".LoadingScopeDialogKey";
		const string SavingScopeDialogTag = FragmentKey + ".SavingScopeDialogKey";
		const string CompleteProjectMessageDlgTag = FragmentKey + ".CompleteProjectMessageDlgTag";
		const string NoConnectionMessageDlgTag = FragmentKey + ".NoConnectionMessageDlgTag";
		const string OwnershipChangedDialogTag = FragmentKey + ".OwnershipChangedDialog";
		const string HelpFragmentTag = FragmentKey + ".HelpFragmentTag";
		const string UploadFailedDialogTag = FragmentKey + ".UploadFailedDialogTag";
		const string ProjectEditNameDialogTag = FragmentKey + ".ProjectEditNameDialogTag";
		const string DuplicationProgressDialogTag = FragmentKey + ".DuplicationProgress";
		/// <summary>
		/// Unlike the tags above, this one is not prefixed with FragmentKey; it is used both when
		/// showing the closed-project dialog and when looking it up again.
		/// </summary>
		const string ProjectClosedDialogTag = "ProjectClosedDialog";
		const int NewProjectMenuItemId = 1968;
		const string ProjectGUIDKey = "LocalProjectListFragmentProjectGUID";
		const string RatingLikeabilityFragmentTag = "RatingLikeabilityFragmentTag";
		const string RatingPromotionalFragmentTag = "RatingPromotionalFragmentTag";
		const string RatingRequestFragmentTag = "RatingRequestFragmentTag";
		public const int EditScopeRequest = 1960;
		#endregion Constants

		#region Members
		/// <summary>
		/// Created in OnCreateView, so it is null until the view exists; RefreshList reaches it
		/// through ?. for that reason.
		/// </summary>
		ProjectListAdapter<LocalProjectItemView> _projListAdapter;
		private SlowConnectionBehavior _slowConnectionBehavior;
		BroadcastReceiverDelegator _scopeDownloadReceiver;
		BroadcastReceiverDelegator _assignmentRejectionReceiver;
		BroadcastReceiverDelegator _authenticationErrorReceiver;
		/// <summary>
		/// Set in OnCreateView when a saved-state bundle was passed and cleared again in OnResume.
		/// </summary>
		bool _isRestoreState;
		/// <summary>
		/// Only ever OR-ed with the DataRefreshOnAppLaunch preference, so once true it stays true
		/// for the life of this instance.
		/// </summary>
		bool _fromOnCreate;
		/// <summary>
		/// Together with _estKey, records which action waits on the Wi‑Fi bypass prompt;
		/// OnCheckBypassWifiHandler reads both when the prompt is answered, so they must be set
		/// before the prompt is shown.
		/// </summary>
		WifiBypassHandler _handler;
		IOnWifiBypassActive _OnWifiBypassActive;
		/// <summary>
		/// Filled from the rejection dialog's text in HandleDeleteAssignmentConfirmed and read
		/// later by PerformAssignmentDelete, after any Wi‑Fi prompt in between.
		/// </summary>
		string _rejectionReason;
		/// <summary>
		/// Both tokens are created in OnStart and disposed in OnStop, so messenger callbacks only
		/// arrive while the fragment is started.
		/// </summary>
		private TinyMessenger.TinyMessageSubscriptionToken _checkoutCompleteToken;
		private TinyMessenger.TinyMessageSubscriptionToken _projectClosedToken;
		/// <summary>
		/// Null until OnCreateOptionsMenu runs; ChangeRefreshActionViewOn and
		/// ChangeRefreshActionViewOff both accept null.
		/// </summary>
		IMenuItem _syncProjMenuItem;
		IActionBarTitleUpdater _ActionBarTitleUpdater;
		IProjectMapDisplayListener _projectMapDisplayListener;
		IProjectFilterer _projectFilterer;
		ProgressBar _loadingProgressBar;
		RecyclerView _recyclerView;
		private IMobileLogger _logger;
		private ProjectEditLoader _projEditLoader;
		/// <summary>
		/// Keeps OnResume from opening a second likeability dialog while the rating chain
		/// (likeability, promotional, rating request) is still in progress.
		/// </summary>
		bool _isShowingRatingDlg;
		ProjectFilterModel _filterModel;
		/// <summary>
		/// Created lazily by GetActiveFilterRules, so callers always get the same list instance.
		/// </summary>
		List<FilterRule> _activeFilterRules;
		private HelpCenterViewModel _helpCenterViewModel;
		private GeocoderViewModel _geocoderViewModel;
		private SyncViewModel _syncViewModel;
		/// <summary>
		/// The project key paired with _handler for the pending Wi‑Fi action; it is null for
		/// SyncProjects.
		/// </summary>
		EstimateKeyPlus _estKey;
		/// <summary>
		/// Looked up by tag on every access, so it returns null whenever no loading dialog is
		/// showing; SavingProjectDialog below works the same way.
		/// </summary>
		private XactProgressDialogFragment LoadingProjectDialog { get { return FragmentManager.FindFragmentByTag(LoadingScopeDialogTag) as XactProgressDialogFragment; } }
		private XactProgressDialogFragment SavingProjectDialog { get { return FragmentManager.FindFragmentByTag(SavingScopeDialogTag) as XactProgressDialogFragment; } }
		#endregion Members

		#region Properties
		/// <summary>
		/// Builds a new list on every call from the model's filtered items, keeping only
		/// EstimateProjectListDisplayItem entries.
		/// </summary>
		private static List<EstimateProjectListDisplayItem> ListItems {
			get {
				return ModelManager.LocalProjectListModel.FilteredItems.OfType<EstimateProjectListDisplayItem>().ToList();
			}
		}

		/// <summary>
		/// Set only by the map-launch constructor; OnResume runs the edit loader while this is
		/// true.
		/// </summary>
		public bool IsMapLaunchedEdit { get; set; }
		#endregion Properties

		#region Converted Properties
		public enum LaunchType
		{
			EditProjectOnMap
		}

		/// <summary>
		/// The network actions that CheckNetworkWiFi can defer; RunHandler and RunCancelHandler
		/// switch on these values.
		/// </summary>
		enum WifiBypassHandler
		{
			ProjectDelete,
			ProjectUpload,
			SyncProjects,
			MapRefresh,
			AssignmentDelete
		}
		#endregion

		#region Lifecycle
		/// <summary>
		/// The platform recreates fragments through a public parameterless constructor, so this
		/// must stay even though it does nothing.
		/// </summary>
		public LocalProjectListFragment ()
		{
		}

		/// <summary>
		/// Only the EditProjectOnMap launch type creates the edit loader; it is executed later in
		/// OnResume, once an Activity is available.
		/// </summary>
		public LocalProjectListFragment (EstimateKeyPlus estKey, LaunchType lt)
		{
			if (lt == LaunchType.EditProjectOnMap) {
				IsMapLaunchedEdit = true;
				_projEditLoader = new ProjectEditLoader (this, estKey);
			}
		}

		/// <summary>
		/// The host activity is expected to implement four callback interfaces; the casts run in
		/// order, so if one fails that field and every field after it stay null.
		/// </summary>
		public override void OnAttach (Context context)
		{
			base.OnAttach (context);

			// The view model is scoped to the activity, so geocode failures reported by other
			// screens of the same activity also reach GeoCodeFailed.
			_geocoderViewModel = ViewModelExtensions.GetViewModel<GeocoderViewModel> (this.Activity);

			_geocoderViewModel.ProjectGeocodeFailed.Observe (this, GeoCodeFailed);

			try {
				_OnWifiBypassActive = (IOnWifiBypassActive) context;
				_ActionBarTitleUpdater = (IActionBarTitleUpdater) context;
				_projectMapDisplayListener = (IProjectMapDisplayListener) context;
				_projectFilterer = (IProjectFilterer) context;
			} catch (Exception ex) {
				_logger.Log (Shared.Logging.MessageLevel.Error, Shared.Logging.MessageSensitivity.None, ex.Message);
				_logger.LogException (Shared.Logging.ExceptionLevel.NonFatal, ex, null);
			}
		}

		public override void OnCreate (Bundle savedInstanceState)
		{
			base.OnCreate (savedInstanceState);
			_logger = Shared.IoC.IoCContainer.Instance.Resolve<IMobileLogger> ();
			_helpCenterViewModel = new HelpCenterViewModel ();
			// Keeps this instance across rotation; the view, dialogs and menu are still recreated,
			// which is why dialog callbacks are rebound in OnResume.
			RetainInstance = true;

			// Removed again in OnDestroy; any collection change on the model redraws the list and,
			// for removals, clears the removed project's processing flag.
			ModelManager.LocalProjectListModel.ListChanged += HandleListItemsCollectionChanged;
			// Queues a save and a sync for every local project that was never synced or was
			// modified after its last sync.
			SyncProjectsIfNeeded();

			SyncViewModel.EnqueueSuperItemsSyncTask();

			// SyncResult is observed with the fragment as lifecycle owner, so OnSyncResult only
			// runs while the fragment is active.
			_syncViewModel = ViewModelExtensions.GetViewModel<SyncViewModel> (this.Activity);
			_syncViewModel.SyncResult.Observe (this, OnSyncResult);

			HasOptionsMenu = true;

			_fromOnCreate |= Preferences.Instance.DataRefreshOnAppLaunch;
			// Receivers are registered on the application context and stay registered until
			// OnDestroy calls DeregisterBroadcastReceivers.
			RegisterBroadcastReceivers ();
		}

		public override View OnCreateView (LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
		{
			// Inflated without a parent; the fragment manager attaches the returned view to its
			// container.
			var view = inflater.Inflate(Resource.Layout.ProjectRecyclerFragmentLayout, null);
			_recyclerView = view.FindViewById<RecyclerView>(Resource.Id.ProjectRecyclerView);
			_loadingProgressBar = view.FindViewById<ProgressBar>(Resource.Id.LocalLoadingIndicatorProgressBar);
            _slowConnectionBehavior = new SlowConnectionBehavior(view, this.Activity);
            _slowConnectionBehavior.OnCreateView();

            var layoutManager = new LinearLayoutManager(Activity, LinearLayoutManager.Vertical, false);
			var dividerItemDecoration = new DividerItemDecoration(Activity, layoutManager.Orientation);

			_recyclerView.SetLayoutManager(layoutManager);
			_recyclerView.AddItemDecoration(dividerItemDecoration);
            // This fragment acts as click, long-click and initialize listener for every row;
            // OnInitialize then wires each row's own button delegates.
            _projListAdapter = new ProjectListAdapter<LocalProjectItemView>
			{
				ProjectClickListener = this,
				ProjectLongClickListener = this,
				ProjectInitializeListener = this
			};
			_recyclerView.SetAdapter(_projListAdapter);
			// Fills the adapter from the model right away instead of waiting for the next list
			// event.
			RefreshList();

			_isRestoreState = savedInstanceState != null;

			// The floating add button stays hidden for users who cannot create projects; its click
			// goes to OnClick and then to the pay-per-estimate check.
			if (Shared.Util.UserRightsUtil.CanCreateProjectsUser) {
				var fab = view.FindViewById<FloatingActionButton>(Resource.Id.FAB);
				fab.Visibility = ViewStates.Visible;
				fab.SetOnClickListener(this);
				// Posted so it runs after layout, once the list and the button have measured
				// sizes.
				_recyclerView.Post(() => fab.DontCoverBottomOfView(_recyclerView));
			}

			return view;
		}

		public override void OnViewCreated (View view, Bundle savedInstanceState)
		{
			base.OnViewCreated (view, savedInstanceState);
			
			// Observe duplicate project viewModel here
			var duplicateProject = ViewModelExtensions.GetViewModel<DuplicateProjectViewModel> (this.Activity);
			// Observers use ViewLifecycleOwner so they are dropped when the view is destroyed;
			// with a retained instance this stops a rebuilt view from gaining a second set of
			// observers.
			duplicateProject.DuplicationStarted.Observe (this.ViewLifecycleOwner, OnDuplicationStarted);
			duplicateProject.ErrorMessage.Observe (this.ViewLifecycleOwner, OnDuplicationError);
			duplicateProject.DuplicatedProjectData.Observe (this.ViewLifecycleOwner, OnDuplicationSuccess);
		}

		public override void OnActivityCreated (Bundle savedInstanceState)
		{
			base.OnActivityCreated (savedInstanceState);

			if (_ActionBarTitleUpdater != null)
				_ActionBarTitleUpdater.UpdateActionBarTitle ();

		}

		/// <summary>
		/// The order matters: model events are registered before the model refresh so its
		/// completion reaches RefreshList, and dialog callbacks are rebound before a new rating
		/// dialog may be shown.
		/// </summary>
		public override void OnResume ()
		{
			base.OnResume ();

			RegisterEvents ();
			// A new filter model is made on every resume, so GetFilterModel returns null before
			// the first resume and a fresh model afterwards.
			_filterModel = new ProjectFilterModel (ProjectFilterType.Local);
			Activity.InvalidateOptionsMenu ();
			ModelManager.LocalProjectListModel.RefreshList ();
			// Shows the next pending closed-project dialog, if there is one and none is already
			// open.
			HandleProjectThatWasClosedOrCanceled ();

			if (_isRestoreState)
				_isRestoreState = false;

			// Restores the sync spinner and progress bar to match a sync that may have started or
			// ended while the fragment was paused.
			if (_syncViewModel.SyncInProgress) {
				Activity.RunOnUiThread (() => {
					ChangeRefreshActionViewOn (_syncProjMenuItem);
					ChangeLoadingProgressBarOn ();
				});
			} else {
				Activity.RunOnUiThread (() => {
					ChangeRefreshActionViewOff (_syncProjMenuItem);
					ChangeLoadingProgressBarOff ();
				});
			}

			// The map-launched edit runs on every resume while IsMapLaunchedEdit stays true; the
			// loader gets the Activity only if it has none yet.
			if (_projEditLoader != null && IsMapLaunchedEdit) {
				if (_projEditLoader.FragActivity == null)
					_projEditLoader.FragActivity = Activity;

				_projEditLoader.Execute ();
			}

			RestoreDialogEventHandlers();

			// Starts the rating chain: a yes leads to OnAppLike and the promotional question, a no
			// leads to OnAppDislike and the feedback screen.
			if (AppRater.ShouldRequestRating () && !_isShowingRatingDlg) {
				_isShowingRatingDlg = true;

				var dlg = XactMessageDialogFragment.CreateDismissing (null, RS.LIKEABILITY_ALERT_MESSAGE, RS.YES, RS.NO, null, null, true);
				dlg.OnPositiveButton = (bundle) => OnAppLike ();
				dlg.OnNegativeButton = (bundle) => OnAppDislike ();
				dlg.Show (FragmentManager, RatingLikeabilityFragmentTag);
			}
		}

		/// <summary>
		/// Events are removed and the project info dialog is dismissed before base.OnPause, so no
		/// list refresh lands on a paused fragment.
		/// </summary>
		public override void OnPause ()
		{
			UnregisterEvents();
			DismissProjectInfoDialog ();
			base.OnPause ();
		}

		/// <summary>
		/// Undoes OnCreate's receiver and list-event registrations and drops the references to host
		/// callbacks, so the shared model no longer points at this fragment.
		/// </summary>
		public override void OnDestroy ()
		{
			base.OnDestroy ();

			DeregisterBroadcastReceivers ();
			// Clears the model's NotificationHandler; the model is shared through ModelManager and
			// would otherwise keep a reference into this fragment.
			ModelManager.LocalProjectListModel.NotificationHandler = null;
			ModelManager.LocalProjectListModel.ListChanged -= HandleListItemsCollectionChanged;
			_OnWifiBypassActive = null;
			_projEditLoader = null;

			_projectMapDisplayListener = null;
		}

        public override void OnDestroyView()
        {
            base.OnDestroyView();

            // Paired with OnCreateView, OnStart and OnStop on the same SlowConnectionBehavior
            // instance.
            _slowConnectionBehavior.OnDestroyView();
        }


		public override void OnStart ()
		{
			base.OnStart();
			NavigationLogger.EnteredPage( NavigationPage.LocalProjectList );

			var messager = Shared.IoC.IoCContainer.Instance.Resolve<TinyMessenger.ITinyMessengerHub>();
			_checkoutCompleteToken = messager.Subscribe<Shared.Project.Checkout.CheckoutCompleteMessage>( OnCheckoutComplete );
			// Messenger messages can arrive off the UI thread, so the closed-project check is
			// posted to it.
			_projectClosedToken = messager.Subscribe<AssignmentClosedMessage>(msg => Activity.RunOnUiThread(() => HandleProjectThatWasClosedOrCanceled()));
            _slowConnectionBehavior.OnStart();
        }


		public override void OnStop ()
		{
			base.OnStop ();
			NavigationLogger.LeftPage( NavigationPage.LocalProjectList );
			// Disposing the tokens ends both subscriptions, matching the ones made in OnStart.
			_checkoutCompleteToken.Dispose();
			_projectClosedToken.Dispose();

			_slowConnectionBehavior.OnStop();

		}

		public override void OnCreateOptionsMenu (IMenu menu, MenuInflater inflater)
		{
			// The sync item is hidden while the user is filtering, since SyncProjects then works
			// from the filtered items only.
			var syncMenuItem = menu.FindItem (Resource.Id.menu_sync_profile);
			syncMenuItem.SetVisible (!_projectFilterer.IsUserFiltering);
			_syncProjMenuItem = syncMenuItem;

			if (_syncViewModel.SyncInProgress)
				ChangeRefreshActionViewOn (syncMenuItem);

			// Each time the menu is built the preference is set to true, which feeds _fromOnCreate
			// on the next OnCreate.
			Preferences.Instance.DataRefreshOnAppLaunch = true;
			base.OnCreateOptionsMenu (menu, inflater);
		}

		public override bool OnOptionsItemSelected (IMenuItem item)
		{
			// The private overload handles the sync item; every other item goes to the base
			// fragment.
			return OnOptionsItemSelected (item, item.ItemId) || base.OnOptionsItemSelected (item);
		}
		#endregion Lifecycle
		#region FragmentProjectLoading
		/// <summary>
		/// Left empty: nothing on this screen changes after a project is edited.
		/// </summary>
		protected override void OnProjectEdited ()
		{
		}

		/// <summary>
		/// Runs the FIF import on a pool thread; ImportThirdPartyFIF posts each of its error toasts
		/// back to the UI thread.
		/// </summary>
		protected async override Task LoadAdditionalEstimateDataAsync ()
		{
			await Task.Run(() => ImportThirdPartyFIF() );
		}
		#endregion FragmentProjectLoading

		#region Callback
		/// <summary>
		/// After the pay-per-estimate flow finishes, a new project is started through the base
		/// fragment.
		/// </summary>
		protected override void PayPerEstimateFinishedHandler ()
		{
			AddNewProject ();
		}
		/// <summary>
		/// Only a true value opens the progress dialog; a false value leaves any open dialog for
		/// the success or error callbacks to close.
		/// </summary>
		private void OnDuplicationStarted(bool started)
		{
			if (!started)
				return;

			var duplicateDialog = XactProgressDialogFragment.Create(XactProgressDialogFragment.ProgressStyle.IndeterminateWheel, RS.DUPLICATING_PROJECT, progress: 0);
			duplicateDialog.Show(FragmentManager, DuplicationProgressDialogTag);
		}

		/// <summary>
		/// The progress dialog may already be gone after recreation, so dismissal goes through ?.
		/// before the error toast is shown.
		/// </summary>
		private void OnDuplicationError(string errorMessage)
		{
			
			var dialog = FragmentManager.FindFragmentByTag(DuplicationProgressDialogTag) as Android.Support.V4.App.DialogFragment;
			dialog?.Dismiss();

			UiDisplayUtil.MakeCenteredToast(Activity, errorMessage, ToastLength.Long).Show();
		}

		/// <summary>
		/// After a successful duplicate, the model refresh fires LoadListItemsCompleted and the new
		/// project appears through RefreshList.
		/// </summary>
		private void OnDuplicationSuccess(Shared.ProjectDuplicator.DuplicateProjectData data)
		{
			var dialog = FragmentManager.FindFragmentByTag(DuplicationProgressDialogTag) as Android.Support.V4.App.DialogFragment;
			dialog?.Dismiss();

			ModelManager.LocalProjectListModel.RefreshList();
		}
		#endregion Callback
		#region Misc Methods
		/// <summary>
		/// Posted to the UI thread because model events can be raised from background threads.
		/// </summary>
		public void RefreshList ()
		{
			Activity.RunOnUiThread (() => _projListAdapter?.RefreshFromModel (ModelManager.LocalProjectListModel));
		}

		/// <summary>
		/// Checks in this order: the row still exists, there is an internet connection, a Wi‑Fi
		/// bypass is needed; only after all of these does it show the confirm dialog.
		/// </summary>
		protected void UploadProject (EstimateKeyPlus estKey)
		{

			if (Activity == null)
				return;

			Activity.RunOnUiThread(() =>
			{
				// The row may have been removed between the tap and this posted callback; in that
				// case nothing is shown.
				if(_projListAdapter.GetItem(estKey) == null)
				{
					return;
				}

				if (NetworkConnectionState.Instance.HasDataConnection == NetworkConnectionStateBase.ConnectionFailure.NoInternet)
				{
                    var noConnectionDialog = XactMessageDialogFragment.CreateDismissing(
                        RS.WARNING,
                        RS.ERROR_NO_NETWORK,
                        RS.OK);

					noConnectionDialog.Show(FragmentManager, NoConnectionMessageDlgTag);
					return;
				}
				if (NetworkConnectionState.Instance.WifiBypassNeeded())
				{
					// This prompt is answered through the stored _handler and _estKey, which are
					// set here before prompting.
					_handler = WifiBypassHandler.ProjectUpload;
					_estKey = estKey;
					NetworkConnectionState.Instance.PromptForWifiBypass(FragmentManager, OnCheckBypassWifiHandler);
				}
				else
				{
					// The key is stored in the dialog's argument bundle so it survives recreation;
					// OnUploadConfirmed reads it back from the callback data.
					var args = new Android.OS.Bundle();
					EstimateKeyUtil.SetEstimateKey(args, estKey, EstimateKeyUtil.EstimateKeyUtilKey);
					var dialog = XactMessageDialogFragment.CreateDismissing(
                        estKey.ProjectName + " (" + estKey.ProfileCode + ")",
                        RS.MSG_CONFIRM_UPLOAD_PROJECT,
						RS.YES,
						RS.NO,
						args,
						Resources.GetString(Resource.String.MISC_ConfirmClearData)
					);
					dialog.OnPositiveButton = OnUploadConfirmed;
					dialog.Show(FragmentManager, ConfirmUploadFragmentKey);
				}
			});
		}

		/// <summary>
		/// Runs the upload through CheckNetworkWiFi again, so the Wi‑Fi state is checked a second
		/// time after the user confirms.
		/// </summary>
		void OnUploadConfirmed (Android.OS.Bundle callbackData)
		{
			var dialogArgsEstimateKey = EstimateKeyUtil.GetEstimateKey(callbackData, EstimateKeyUtil.EstimateKeyUtilKey);
			CheckNetworkWiFi(WifiBypassHandler.ProjectUpload, dialogArgsEstimateKey);
		}

		/// <summary>
		/// Taps are ignored while the project is being processed locally or is the queue's current
		/// item, so an edit cannot start during a save, sync or delete.
		/// </summary>
		void OnListItemClick (LocalProjectItemView v)
		{
			var projectItem = v.ScopeInfoItem;
			var project = projectItem.ToKey();

			var queueManager = Shared.IoC.IoCContainer.Instance.Resolve<IQueueManager<IEstimateQueueItem>>();
			if (ProjectProperties.GetIsLocalProcessing (project) || queueManager.CurrentItem?.Identifier == project.ProjectID)
				return;

			// There is no return here, so after the upload error dialog opens the ownership check
			// and EditProject still run for the same tap.
			if (projectItem.CurrentUploadFailed) {
				ShowUploadErrorDialog (projectItem.ToKeyPlus ());
			}
				
			// A changed owner that the user may still open leads to the save, delete or cancel
			// dialog instead of the editor.
			if (ProjectStatusModel.HasOwnershipChanged (projectItem.ProjectStatus)
			    && UserRightsUtil.CanOpenOrRequestProject (projectItem.EstimateItem)) {
				ShowOwnershipChangedDialog (projectItem.ToKeyPlus ());
				return;
			}
			EditProject (projectItem);
		}

		/// <summary>
		/// Restore the dialog event handlers that will be lost after a rotation.
		/// </summary>
		void RestoreDialogEventHandlers ()
		{

			// Each dialog found by tag gets the same delegates it was created with; a dialog that
			// is not showing is skipped.
			var ratingLikeabilityDialogFragment = FragmentManager.FindFragmentByTag (RatingLikeabilityFragmentTag) as XactMessageDialogFragment;
			if (ratingLikeabilityDialogFragment != null) {
				ratingLikeabilityDialogFragment.OnPositiveButton = (bundle) => OnAppLike ();
				ratingLikeabilityDialogFragment.OnNegativeButton = (bundle) => OnAppDislike ();
			}

			var dialog = FragmentManager.FindFragmentByTag (ConfirmUploadFragmentKey) as XactMessageDialogFragment;
			if (dialog != null) {
				dialog.OnPositiveButton = OnUploadConfirmed;
			}

			// The plain delete confirmation shares this tag with the assignment reject dialog;
			// only a result that casts to XactMessageDialogFragment gets HandleDeleteConfirmed.
			dialog = FragmentManager.FindFragmentByTag (ConfirmDeleteFragmentKey) as XactMessageDialogFragment;
			if (dialog != null) {
				dialog.OnPositiveButton = HandleDeleteConfirmed;
			}

			ratingLikeabilityDialogFragment = FragmentManager.FindFragmentByTag (RatingPromotionalFragmentTag) as XactMessageDialogFragment;
			if (ratingLikeabilityDialogFragment != null) {
				ratingLikeabilityDialogFragment.OnPositiveButton = (bundle) => HandlePromotionalResponse (allowPromotionalContact: true);
				ratingLikeabilityDialogFragment.OnNegativeButton = (bundle) => HandlePromotionalResponse (allowPromotionalContact: false);
			}

			ratingLikeabilityDialogFragment = FragmentManager.FindFragmentByTag (RatingRequestFragmentTag) as XactMessageDialogFragment;
			if (ratingLikeabilityDialogFragment != null) {
				ratingLikeabilityDialogFragment.OnPositiveButton = (bundle) => OnRequestRatingPostive ();
				ratingLikeabilityDialogFragment.OnNegativeButton = (bundle) => OnRequestRatingNegative ();
			}
            
            var thankUDlgFrag = FragmentManager.FindFragmentByTag(ThankYouDialogTag) as XactMessageDialogFragment;
            if (thankUDlgFrag != null)
            {
                // The thank-you dialog's positive button starts a new project, as it did before
                // recreation.
                thankUDlgFrag.OnPositiveButton = (bundle) => AddNewProject();
            }

            // The closed-project dialog needs both handlers, since its yes and no answers each
            // change the project and then show the next one.
            var projectClosedMessageDialog = FragmentManager?.FindFragmentByTag(ProjectClosedDialogTag) as XactMessageDialogFragment;
            if (projectClosedMessageDialog != null)
            {
                projectClosedMessageDialog.OnPositiveButton = HandleProjectClosedDialogYesTapped;
                projectClosedMessageDialog.OnNegativeButton = HandleProjectClosedDialogNoTapped;
            }

		}

		/// <summary>
		/// Paired with UnregisterEvents in OnPause; the RefreshList overload with sender and
		/// arguments matches the event's signature.
		/// </summary>
		void RegisterEvents ()
		{
			ModelManager.LocalProjectListModel.LoadListItemsCompleted += RefreshList;
		}

		void RegisterBroadcastReceivers ()
		{
			// Each receiver is created only when its field is null, so calling this again does not
			// register a second copy.
			if (_scopeDownloadReceiver == null)
			{
				// Scope download completions refresh the shared model; the handler is static and
				// touches no fragment state.
				_scopeDownloadReceiver = new BroadcastReceiverDelegator(HandleScopeDownloaded, true);
				var builder = BroadcastUtil.CreateServiceUriBuilder("EldeRex.abstracts.XactService.ServiceCompletionUri");
				Activity.ApplicationContext.RegisterReceiver(_scopeDownloadReceiver, BroadcastUtil.CreateServiceLiteralFilter(builder.Build()));
			}
			if (_assignmentRejectionReceiver == null)
			{
				// Assignment rejection results come back as broadcasts and are handled in
				// OnAssignmentRejectionComplete.
				_assignmentRejectionReceiver = new BroadcastReceiverDelegator(this.OnAssignmentRejectionComplete, true);
				Activity.ApplicationContext.RegisterReceiver(_assignmentRejectionReceiver, BroadcastUtil.CreateIntentFilter("SingleServerScopeService"));
            }

			if(_authenticationErrorReceiver == null)
			{
				// Authentication errors from background syncs log the user out through the host
				// activity.
				_authenticationErrorReceiver = new BroadcastReceiverDelegator(this.OnAuthenticationError, true);
				Activity.ApplicationContext.RegisterReceiver(_authenticationErrorReceiver, new IntentFilter("com.fendanex.jalterelaction.AUTHENTICATION_ERROR"));
			}
		}

		/// <summary>
		/// Each field is passed by ref so the helper can both unregister the receiver and reset the
		/// field; a second call then finds null and does nothing.
		/// </summary>
		void DeregisterBroadcastReceivers ()
		{
			if (_scopeDownloadReceiver != null)
				BroadcastUtil.ClearReceiver(Activity.ApplicationContext, ref _scopeDownloadReceiver);

			if (_assignmentRejectionReceiver != null)
				BroadcastUtil.ClearReceiver(Activity.ApplicationContext, ref _assignmentRejectionReceiver);

			if (_authenticationErrorReceiver != null)
				BroadcastUtil.ClearReceiver(Activity.ApplicationContext, ref _authenticationErrorReceiver);
		}

		void UnregisterEvents ()
		{
			ModelManager.LocalProjectListModel.LoadListItemsCompleted -= RefreshList;
		}

		void DismissProjectInfoDialog ()
		{
			var fragment = FragmentManager.FindFragmentByTag("ProjectInfoDialogFragment") as ProjectInfoDialog;
			fragment?.Dismiss ();
		}

		/// <summary>
		/// Adapts the event-handler signature used by LoadListItemsCompleted and ListChanged to the
		/// parameterless RefreshList.
		/// </summary>
		void RefreshList(object sender, System.EventArgs e)
		{
			RefreshList();
		}

		/// <summary>
		/// Replaces the old entry in place: with the old key at index 3, item 3 is removed and the
		/// entry rebuilt from the database under the new key is inserted at 3; index -1 appends it
		/// instead.
		/// </summary>
		void HandleRenameNotification (UpdateEventArgs args)
		{
			var oldKey = args.EstKey;
			var newKey = args.RenamedEstKey;

			if (ModelManager.LocalProjectListModel.DoesProjectExistInList (oldKey) 
				&& args.IsLocal) {
				var index = ModelManager.LocalProjectListModel.GetIndexOfProject (oldKey);
				if (index != -1)
					ModelManager.LocalProjectListModel.ListItems.RemoveAt (index);
				var estimate = LocalProjectListModel.CreateListDisplayItemFromDatabase (newKey);
				if (index == -1) {
					ModelManager.LocalProjectListModel.Add (estimate);
					RefreshList ();
				} else {
					ModelManager.LocalProjectListModel.ListItems.Insert (index, estimate);
					RefreshList ();
				}
			}
		}

		/// <summary>
		/// Static because only the shared model is touched; a broadcast after the view is gone just
		/// refreshes the model.
		/// </summary>
		static void HandleScopeDownloaded (Intent result)
		{
            ModelManager.LocalProjectListModel.RefreshList ();
		}

		static void HandleAssignmentAccepted (Intent result)
		{
			ModelManager.LocalProjectListModel.RefreshList ();
		}

		/// <summary>
		/// The receiver's filter can deliver other method types from the same service, so anything
		/// other than RejectAssignment is ignored.
		/// </summary>
		void OnAssignmentRejectionComplete(Intent result)
		{
			Activity.RunOnUiThread (() =>
			{
				var methodType = DeleteCloudProjectService.GetMethodType(result);
				if (methodType != DeleteCloudProjectService.MethodType.RejectAssignment)
				{
					return;
				}

				var modelInfo = ModelManager.LocalProjectListModel;
				var key = EstimateKeyUtil.GetEstimateKey(result, EstimateKeyUtil.EstimateKeyUtilKey);
				var isSuccess = result.GetBooleanExtra("Success", false);
				// On success the project leaves the list model; on failure the server's message is
				// shown, or a message built from the project name when none was sent.
				if (isSuccess)
				{
					var item = modelInfo.GetProject(key) as EstimateProjectListDisplayItem;
					if (item != null)
					{
						modelInfo.Delete(item);
					}
				}
				else
				{
					var message = result.GetStringExtra("ErrorMessage");
					if(String.IsNullOrEmpty(message))
					{
						// Fallback to the legacy message if the server response
						// is empty for whatever reason.
						message = RS.ERROR_UNABLE_TO_DELETE_ITEM(result.GetStringExtra("ProjectNameKey"));
					}

					UiDisplayUtil.MakeCenteredToast(Context, message, ToastLength.Long).Show();
				}

				// Runs on both paths, so the row's processing and deleting flags are cleared
				// whether or not the rejection succeeded.
				CancelProgressIndicator(ModelManager.LocalProjectListModel, key);
			});
		}

		/// <summary>
		/// Handles when an attempt to sync something fails due to an expired
		/// authentication token.
		/// </summary>
		/// <param name="result">Result.</param>
		void OnAuthenticationError(Intent result)
		{
			HandleAuthenticationError();
		}

		/// <summary>
		/// Assuming the current Activity implements the <see cref="ILogoutHandler"/> interface
		/// then this will kick the device out into a state where it has to login again.
		/// </summary>
		void HandleAuthenticationError()
		{
			// Only activities that implement ILogoutHandler can log out; with any other host
			// nothing happens.
			if (Activity is ILogoutHandler logoutHandler)
			{
				logoutHandler.Logout();
			}
		}

		void ShowUploadErrorDialog (EstimateKeyPlus estKey)
		{
			// The tag lookup keeps repeated taps from stacking upload-failed dialogs; its open
			// button edits the project through HandleUploadFailedOpen.
			if (FragmentManager.FindFragmentByTag (UploadFailedDialogTag) == null) {
				var args = new Bundle();
				EstimateKeyUtil.SetEstimateKey(args, estKey, EstimateKeyUtil.EstimateKeyUtilKey);

				var dialog = XactMessageDialogFragment.CreateDismissing(RS.UPLOAD_FAILED, 
                                                                        RS.CONTACT_SUPPORT, 
                                                                        RS.OPEN,
                                                                        RS.CANCEL, 
                                                                        args);
				
				dialog.OnPositiveButton = HandleUploadFailedOpen;
				dialog.Show (FragmentManager, UploadFailedDialogTag);
			}
		}

		void ShowOwnershipChangedDialog (EstimateKeyPlus estKey)
		{
			// At most one ownership dialog at a time; nothing is shown if the project is no longer
			// in the model.
			if (FragmentManager.FindFragmentByTag (OwnershipChangedDialogTag) == null) {
			
				var project = ModelManager.LocalProjectListModel.GetProject(estKey) as EstimateProjectListDisplayItem;
				if (project != null) 
				{
					var message = ProjectStatusModel.GetOwnershipChangedMessage(project.ProjectStatus);

					var dialog = MessageIconDialog.Create (string.Empty,
						message, 
						Resource.Drawable.ic_question_dialog_blue, 
						HelpIconClicked,
						RS.SAVE,
						RS.DELETE,
						RS.CANCEL);
					// The handler is attached with += and detached again in
					// OnDuplicateDeleteDialogClick on the first button event.
					dialog.OnXactDialogButton += OnDuplicateDeleteDialogClick;
					// The key is stored in the dialog's arguments so the click handler can read
					// which project it concerns.
					EstimateKeyUtil.SetEstimateKey (dialog.Arguments, estKey, EstimateKeyUtil.EstimateKeyUtilKey);
					dialog.Show (FragmentManager, OwnershipChangedDialogTag);
				}
			}
		}

		/// <summary>
		/// Detaches itself first, so each dialog handles at most one button event. Event 10003 only
		/// dismisses; 10001 copies the project to the current account when online; 10002 removes it
		/// from the map and the list.
		/// </summary>
		void OnDuplicateDeleteDialogClick(XactDialogFragment sender, int eventId)
		{
			sender.OnXactDialogButton -= OnDuplicateDeleteDialogClick;
			if (eventId == 10003)
			{
				sender.Dismiss();
				return;
			}

			var estKey = EstimateKeyUtil.GetEstimateKey(sender.Arguments, EstimateKeyUtil.EstimateKeyUtilKey);
			// Looked up before the branch but used only by the 10002 path, which deletes by index.
			var itemIndex = _projListAdapter.GetItemIndex(estKey);

			if (eventId == 10001)
			{
				if (!NetworkConnectionState.Instance.HasInternetConnection) {
					ShowNoInternetDialog ();
				} else {
					// An existing saving dialog is reused and only its status text is updated, so
					// a second tap does not stack dialogs.
					var progDialog = SavingProjectDialog;
					if (progDialog == null) {
						var savingDialog = XactProgressDialogFragment.Create (XactProgressDialogFragment.ProgressStyle.IndeterminateWheel,
							RS.SAVING,
							progress: 0);
						savingDialog.Show (FragmentManager, SavingScopeDialogTag);
					} else
						progDialog.UpdateStatus (RS.SAVING);

					//perform the project migration to the new account...
					PerformMapDelete (estKey);  // Remove old received project from the map
					SaveAsNewEstimate (estKey);
				}
			}
			else if (eventId == 10002)
			{
				//perform the project deletion...
				PerformMapDelete(estKey);  // Remove old received project from the map
                // Deletes by index; the model refresh and RefreshList then redraw the list without
                // the row.
                ModelManager.LocalProjectListModel.Delete(itemIndex);
				ModelManager.LocalProjectListModel.RefreshList();
				RefreshList ();
			}
			sender.Dismiss();
		}

		/// <summary>
		/// Runs without a caller awaiting it. On success it loads the returned project data, queues
		/// a save for the new project GUID and deletes the old local estimate; every path ends in
		/// the UI-thread block that clears the busy state.
		/// </summary>
		async void SaveAsNewEstimate (EstimateKeyPlus estKey)
		{

			// Stays null if SaveAsNewProject throws, which the final block checks before reading
			// ErrorMessage.
			Ixrerio.Data.NetworkingModels.ProjectResponse projectResponse = null;
			try {

				var saveAsNewModel =
					new Shared.Models.SaveAsNewModel { UpdateQueuedImagesHandler = UpdateQueuedImagesIfNeeded };
				projectResponse = await saveAsNewModel.SaveAsNewProject (estKey);
				if (string.IsNullOrEmpty (projectResponse.ErrorMessage)) {
					// Successfully moved the project to the new account
					// re-queue it for upload. The user can hit sync now if they want.
					// After the upload is complete (this kicks off queued attachment sync)
					// it will begin syncing the images and attachments as well.
					var estData = new EstData( GlobalXm8StateWrapper.Xm8State );
					// The returned data is loaded into a fresh EstData so its key supplies the new
					// project GUID for the save task.
					estData.EstimateDoc.Load( projectResponse.ProjectEstData, true );

					var projectBuilder = Shared.IoC.IoCContainer.Instance.Resolve<IEstimateQueueTaskBuilder>();
					projectBuilder.ProjectGUID = estData.ToKeyPlus().ProjectID;
					projectBuilder.AddTask( EstimateQueueTaskType.SaveProjectQueueTask );
					var projectQueueItem = projectBuilder.Build();

					var queueManager = Shared.IoC.IoCContainer.Instance.Resolve<IQueueManager<IEstimateQueueItem>>();
					queueManager.Enqueue( projectQueueItem );

					LocalProjectListener.DeleteEstimate( estKey );
				} else if ( projectResponse.ErrorMessage == NetworkTaskException.GetMessageForNetworkError(NetworkTaskException.ErrorType.NotAuthorized, -1) &&
					this.Activity is ILogoutHandler logoutHandler)
				{
					logoutHandler.Logout();
				}

			} catch (NetworkTaskException e) {
				Activity.RunOnUiThread (() =>
					{
						UiDisplayUtil.MakeCenteredToast (Activity, e.Message, ToastLength.Long).Show ();
					});
			} catch (Exception) {
				Activity.RunOnUiThread (() =>
					{
						UiDisplayUtil.MakeCenteredToast (Activity, RS.SERVER_COMMUNICATION_ERROR_UNKNOWN_ERROR, ToastLength.Long).Show ();
					});
			}
			// Runs after either success or failure: the saving dialog closes and the processing
			// and in-progress delete markers are cleared for the old key.
			Activity.RunOnUiThread(()=>
			{
				SavingProjectDialog?.Dismiss();

				ProjectProperties.SetIsLocalProcessing (estKey, false);
				ProjectsInProgress.Remove (SelectedListTypeIndex.LocalList, estKey, ProjectsInProgress.ProjectActionTypeEnum.ProjectDelete);

				// A server error message is shown here and the refresh is skipped, leaving the
				// list as it was.
				if (projectResponse != null && !string.IsNullOrEmpty(projectResponse.ErrorMessage))
				{
					UiDisplayUtil.MakeCenteredToast(Activity, projectResponse.ErrorMessage, ToastLength.Long).Show();
					return;
				}

				ModelManager.LocalProjectListModel.RefreshList();
				RefreshList();
			});
		}


		/// <summary>
		/// Passed as SaveAsNewModel's UpdateQueuedImagesHandler. It removes the old project's whole
		/// queue item, moves the old images to the new data, and re-queues the old tasks under the
		/// new GUID only when image attachments were still waiting to upload.
		/// </summary>
		public static async void UpdateQueuedImagesIfNeeded(
			EstimatePrimaryKey estKey, 
			ProjImagesDoc oldImages,
			EstData estData)
		{
			// Nothing to move when there is no new data, no old image document or no images in it.
			if (estData == null || oldImages == null || oldImages.Items.Count <= 0)
				return;

			var queueManager = Shared.IoC.IoCContainer.Instance.Resolve<IQueueManager<IEstimateQueueItem>>();
			// When the old project had no queue item the result is null; the helper below then
			// returns an empty list and nothing is re-queued.
			var queueItem = await queueManager.Remove(estKey.ToQueueIdentifier());

			// Grab attachment GUIDs for images in the attachment sync task that haven't uploaded.
			// We'll want to upload those for the new GUID and make sure the image attachments exist.
			var attachmentGUIDsInQueue = GetAttachmentInQueueForGUID(queueItem);

			SaveAsNewModel.MoveAndAttachEstDataImages(attachmentGUIDsInQueue, estKey, oldImages, estData);

			// With tasks Save, AddAttachment(g1) and AddAttachment(g2) queued, the list is [g1,
			// g2], so a new item is built for the new GUID carrying all three tasks; an empty list
			// re-queues nothing.
			if (attachmentGUIDsInQueue != null && attachmentGUIDsInQueue.Count > 0)
			{
				var projectBuilder = Shared.IoC.IoCContainer.Instance.Resolve<IEstimateQueueTaskBuilder>();
				projectBuilder.ProjectGUID = estData.ToKeyPlus().ProjectID;
				foreach (var task in queueItem.Tasks)
				{
					// Will not add a duplicate AttachmentSync queue task in the EstimateExportTask
					// Method because it will find the image GUIDs in the attachment queue already
					// and remove them there.
					projectBuilder.AddExistingTask(task);
				}
				queueManager.Enqueue(projectBuilder.Build());
			}
		}

		/// <summary>
		/// Overload for raw project bytes: null bytes, or bytes that fail to load, leave the queue
		/// untouched.
		/// </summary>
		static void UpdateQueuedImagesIfNeeded(
			EstimatePrimaryKey estKey,
			ProjImagesDoc oldImages,
			byte[] estimateBytes)
		{
			if (estimateBytes == null)
				return;

			var estData = new EstData(GlobalXm8StateWrapper.Xm8State);
			if (estData.EstimateDoc.Load(estimateBytes, true))
				UpdateQueuedImagesIfNeeded(estKey, oldImages, estData);
		}

		/// <summary>
		/// Imports a FIF file passed through the activity's intent data. The text is read line by
		/// line, parsed once as XML to check it, then passed again as UTF-8 bytes to the workspace
		/// document's Import; each failure shows a toast on the UI thread.
		/// </summary>
		void ImportThirdPartyFIF()
		{
			var uri = Activity.Intent.Data;

			// Without intent data nothing is read or shown.
			if (uri != null)
			{
				try
				{
					BufferedReader br = new BufferedReader(new Java.IO.FileReader(Activity.ContentResolver.OpenFileDescriptor(uri, "r").FileDescriptor));
					StringBuilder fileString = new StringBuilder();
					string line = null;

					// AppendLine ends every line with Environment.NewLine, so the text passed on
					// has uniform line endings whatever the file used.
					while ((line = br.ReadLine()) != null)
					{
						fileString.AppendLine(line);
					}

					var models = EldeRex.AndroidShared.ModelManager.CurrentProjectModel.WorkspaceModel;

                    var xmlDoc = new Core.Sys.ScaledXML.Document();

                    // Text that does not parse as XML stops here, before the import is tried.
                    if (!xmlDoc.ReadFromString(fileString.ToString(), false))
                    {
                        Activity.RunOnUiThread(() =>
                        {
                            UiDisplayUtil.MakeCenteredToast(Activity, "Error reading FIF from string.", ToastLength.Long).Show();
                        });
                        return;
                    }

					var changedImageIDToCRC = new Dictionary<string, long>();
					var changedSketchIDs = new List<string>();
					var changeAttachmentNames = new List<string>();
					// The built sketch engine imports a Sketch.Interface SketchXMLDocument; it is read from the same text.
					var sketchWrapper = new global::Sketch.Interface.SketchXMLDocument(System.Text.Encoding.UTF8.GetBytes(fileString.ToString()));

					// The changed image, sketch and attachment lists filled by Import are not used
					// further here.
					if (!models.AppDoc.Import(sketchWrapper, false, out changedImageIDToCRC, out changedSketchIDs, out changeAttachmentNames))
					{
                        Activity.RunOnUiThread(() =>
                        {
                            UiDisplayUtil.MakeCenteredToast(Activity, "Error importing FIF from xmlDoc.", ToastLength.Long).Show();
                        });
					}
				}
				catch (Java.IO.FileNotFoundException)
				{
					Activity.RunOnUiThread(() =>
					{
						UiDisplayUtil.MakeCenteredToast(Activity, "The FIF file could not be found. Please try again.", ToastLength.Long).Show();
					});
				}
				catch (Java.IO.IOException)
				{
					Activity.RunOnUiThread(() =>
					{
						UiDisplayUtil.MakeCenteredToast(Activity, "There was a problem loading the FIF file. Please try again.", ToastLength.Long).Show();
					});
				}
				catch (Exception)
				{
					Activity.RunOnUiThread(() =>
					{
						UiDisplayUtil.MakeCenteredToast(Activity, "There was a problem importing the FIF file. Please try again.", ToastLength.Long).Show();
					});
				}
			}
		}
        
        /// <summary>
        /// Wrapper that runs the same FIF import as LoadAdditionalEstimateDataAsync, but on the
        /// calling thread.
        /// </summary>
        void ProcessIntentData()
        {
            ImportThirdPartyFIF();

        }

		void EditProject (EstimateProjectListDisplayItem info)
		{
			// Only users with update priv and up can edit the project
			if (UserRightsUtil.CanOpenOrRequestProject(info.EstimateItem))
			{
				// Users who may not open or request the project get a privilege toast instead of
				// the editor.
				EditProject(info.ToKeyPlus());
			} else {
				Activity.RunOnUiThread(() => {
					UiDisplayUtil.MakeCenteredToast(Activity, RS.MOBILE_INSUF_PRIV, ToastLength.Long).Show();
				});
			}
		}

		void EditProject (EstimateKeyPlus estKey)
		{
            // The edit starts without being awaited and its empty continuation ignores the
            // outcome; ShowMap(false) runs at once, before the edit has finished.
            EditProjectAsync(estKey).ContinueWith(task => { });
            _projectMapDisplayListener?.ShowMap (false); //invoke ProjectMapFragment slider open/close...	
		}
        
		/// <summary>
		/// Projects without an assignment name get a plain delete confirmation; assigned projects
		/// get the reject dialog, which asks for a reason. Both dialogs use the same tag.
		/// </summary>
		void RemoveScope (EstimateKeyPlus estKey)
		{

			if (Activity != null) {
				Activity.RunOnUiThread (() => {
					var project = _projListAdapter.GetItem(estKey) as EstimateProjectListDisplayItem;

					if (project == null)
						return;

					if (string.IsNullOrEmpty(project.AssignmentName))
					{
						var args = new Android.OS.Bundle();
						EstimateKeyUtil.SetEstimateKey(args, estKey, EstimateKeyUtil.EstimateKeyUtilKey);
						// The key travels in the dialog's arguments so HandleDeleteConfirmed can
						// read it after recreation.
						var dialog = XactMessageDialogFragment.CreateDismissing(estKey.ProjectName + " (" + estKey.ProfileCode + ")", 
							RS.MSG_CONFIRM_REMOVE_PROJECT, 
							RS.YES,
							RS.NO,
							args);
						dialog.OnPositiveButton = HandleDeleteConfirmed;
						dialog.Show(FragmentManager, ConfirmDeleteFragmentKey);
					}
					else
					{

						var rejectDialog = RejectProjectReasonDialog.Create(estKey.ProjectName, estKey);
						rejectDialog.OnXactDialogButton += HandleDeleteAssignmentConfirmed;
						rejectDialog.Show(FragmentManager, ConfirmDeleteFragmentKey);
					}
				});
			}
		}

		/// <summary>
		/// A key no longer present in the adapter shows nothing.
		/// </summary>
		void DisplayInfo (EstimatePrimaryKey estKey)
		{
			var item = _projListAdapter.GetItem(estKey) as EstimateProjectListDisplayItem;
			if (item == null)
				return;

			var profileName = GlobalXm8StateWrapper.Xm8State.CoreTables.ProfileMethods.GetProfileName (item.ProfileCode);
			// A missing creation or modification date is shown as an empty value rather than a
			// formatted date.
			var creationDate = item.CreationDate == null ? "" : DatesModel.GetDateTextForDisplay (item.CreationDate);
			var lastModifed = item.ProjectLastModified == null ? "" : DatesModel.GetDateTextForDisplay (item.ProjectLastModified);
			// Builds three lines: the profile label and translated profile name, the created label
			// and date, and the last-modified label and date.
			var msg = string.Format ("{0}\n{1}\n{2}",
				RS.PROFILE + ": " + Core.Data.Language.GetTranslatedProfileName (profileName),
				RS.LBL_CREATED + ": " + creationDate,
				RS.LBL_SORT_BY_LAST_MODIFIED + ": " + lastModifed);
			var dialogFragment = XactMessageDialogFragment.CreateDismissing (
				RS.INFO, 
				msg, 
				RS.OK,
				null, 
				null, 
				Resources.GetString (Resource.String.dlg_project_info));
			dialogFragment.Show (FragmentManager, "ProjectInformationKey");
		}

		/// <summary>
		/// Only event 10001 goes on to reject the assignment; every event dismisses the dialog and
		/// detaches this handler.
		/// </summary>
		void HandleDeleteAssignmentConfirmed(XactDialogFragment sender, int eventId)
		{
			if (eventId == 10001)
			{
				var projInfo = EstimateKeyUtil.GetEstimateKey(sender.Arguments, EstimateKeyUtil.EstimateKeyUtilKey);

				// Null when the sender is not a TextInputDialog; PerformAssignmentDelete then
				// sends a null reason.
				_rejectionReason = (sender as TextInputDialog)?.TextValue;

				CheckNetworkWiFi(WifiBypassHandler.AssignmentDelete, projInfo);
			}
			sender.Dismiss();
			sender.OnXactDialogButton -= HandleDeleteAssignmentConfirmed;
		}

		/// <summary>
		/// Runs the delete through CheckNetworkWiFi so a Wi‑Fi bypass prompt can come first.
		/// </summary>
		void HandleDeleteConfirmed (Android.OS.Bundle callbackData)
		{
			var projInfo = EstimateKeyUtil.GetEstimateKey(callbackData, EstimateKeyUtil.EstimateKeyUtilKey);
			CheckNetworkWiFi(WifiBypassHandler.ProjectDelete, projInfo);
		}

		/// <summary>
		/// For a removal, the first removed item's processing flag is cleared so that a row
		/// re-added later does not look busy; every change then redraws the list.
		/// </summary>
		void HandleListItemsCollectionChanged (object sender, System.Collections.Specialized.NotifyCollectionChangedEventArgs eventArgs)
		{
			if (eventArgs.Action == System.Collections.Specialized.NotifyCollectionChangedAction.Remove) {
				ProjectProperties.SetIsLocalProcessing (((ProjectListDisplayItem)eventArgs.OldItems [0]).ToKey (), false);
			}
			RefreshList (sender, eventArgs);
		}

		/// <summary>
		/// The key comes from the upload-failed dialog's arguments and is looked up again in the
		/// current model before editing.
		/// </summary>
		void HandleUploadFailedOpen(Bundle callbackData)
		{
			var estKey = EstimateKeyUtil.GetEstimateKey(callbackData, EstimateKeyUtil.EstimateKeyUtilKey);
			var project = ModelManager.LocalProjectListModel.GetProject(estKey) as EstimateProjectListDisplayItem;

			EditProject (project);
		}

		void ShowNoInternetDialog ()
		{
			// The message is registered with DialogGate before asking whether it may show, so
			// repeated no-network errors can be held back by the gate.
			DialogGate.Instance.RegisterDialogMessage (RS.ERROR_NO_NETWORK);
			if (DialogGate.Instance.OKToDisplay(RS.ERROR_NO_NETWORK)) {
				var dlg = XactMessageDialogFragment.CreateDismissing (RS.WARNING, RS.ERROR_NO_NETWORK, RS.OK);
				dlg.Show (FragmentManager, NoConnectionMessageDlgTag);
			}
		}

		/// <summary>
		/// The action and key are stored before prompting because the prompt answers through
		/// OnCheckBypassWifiHandler, which has no other way to know what to run. Without a prompt
		/// the action runs at once with bypassWifiOnly false.
		/// </summary>
		void CheckNetworkWiFi(WifiBypassHandler handlerName, EstimateKeyPlus estKey)
		{
			_handler = handlerName;
			_estKey = estKey;

			if (NetworkConnectionState.Instance.WifiBypassNeeded())
			{
				NetworkConnectionState.Instance.PromptForWifiBypass(FragmentManager, OnCheckBypassWifiHandler);
			}
			else
			{
				RunHandler(handlerName, estKey);
			}
		}

		/// <summary>
		/// When the bypass is declined the upload is still queued, with bypassWifiOnly false; a
		/// declined sync only turns its indicators off; the other actions are dropped.
		/// </summary>
		void RunCancelHandler(WifiBypassHandler handlerName, EstimateKeyPlus estKey)
		{
			switch (handlerName)
			{
				case WifiBypassHandler.ProjectUpload:
					PerformProjectUpload(estKey, false);
					break;
				case WifiBypassHandler.SyncProjects:
					ChangeRefreshActionViewOff(_syncProjMenuItem);
					ChangeLoadingProgressBarOff();
					break;
				case WifiBypassHandler.MapRefresh:
				case WifiBypassHandler.ProjectDelete:
				default:
					break;
			}
		}

		/// <summary>
		/// Accepting the bypass tells the host to reset it when the app stops, then reruns the
		/// stored action with bypassWifiOnly true.
		/// </summary>
		public void OnCheckBypassWifiHandler(bool okToContinue, Bundle callbackData = null)
		{
			if (okToContinue)
			{
				_OnWifiBypassActive?.ResetWifiBypassOnStop();
				RunHandler(_handler, _estKey, true);
			}
			else
			{
				RunCancelHandler (_handler, _estKey);
			}
		}

		/// <summary>
		/// bypassWifiOnly affects only the upload; the other actions ignore it.
		/// </summary>
		void RunHandler(WifiBypassHandler handlerName, EstimateKeyPlus estKey, bool bypassWifiOnly = false)
		{
			switch (handlerName)
			{
				case WifiBypassHandler.ProjectDelete:
					// A delete needs the server, so without internet only the no-network dialog
					// appears and the project stays.
					if (!NetworkConnectionState.Instance.HasInternetConnection)
						ShowNoInternetDialog ();
					else {
						// The map entry is removed first, while the project is still in the
						// adapter that PerformMapDelete checks.
						PerformMapDelete(estKey);  // Remove deleted project from the map
						PerformProjectDelete(estKey);
					}
					break;
				case WifiBypassHandler.AssignmentDelete:
					PerformAssignmentDelete (estKey);
					break;
				case WifiBypassHandler.ProjectUpload:
					PerformProjectUpload(estKey, bypassWifiOnly);
					break;
				case WifiBypassHandler.SyncProjects:
					PerformSyncProjects();
					break;
				case WifiBypassHandler.MapRefresh:
					_projectMapDisplayListener?.OnMapProjectDisplayChanged(estKey);
					break;
			}
		}
    
		/// <summary>
		/// Acts only when the project is shown on the map and still in the adapter; the listener is
		/// then told so the map drops its marker.
		/// </summary>
		void PerformMapDelete(EstimateKeyPlus estKey)
		{
			if (ProjectProperties.GetIsShowingOnMap(estKey) && _projListAdapter.GetItemIndex(estKey) != -1) {
				ProjectProperties.SetIsShowingOnMap(estKey, false);
				_projectMapDisplayListener?.OnMapProjectDisplayChanged(estKey);
			}
		}
        
		/// <summary>
		/// Deletes without contacting the server; used when the user declines to copy a closed
		/// project.
		/// </summary>
		void PerformProjectDeleteLocally (EstimateKeyPlus estKey)
		{
			// The row is marked busy and redrawn before the model deletion, then
			// CancelProgressIndicator clears the flags again.
			ProjectProperties.SetIsLocalProcessing(estKey, true);
			_projListAdapter.NotifyDataSetChanged();

            PerformMapDelete(estKey);

            var model = ModelManager.LocalProjectListModel;
            var item = model.GetProject(estKey);

            model.Delete(item);

            CancelProgressIndicator(model, estKey);
        }

		/// <summary>
		/// Marks the row busy, asks the server to delete, and on success removes the project from
		/// both the list model and the estimate queue; the busy markers are then cleared.
		/// </summary>
		async void PerformProjectDelete(EstimateKeyPlus estKey)
		{
			ProjectProperties.SetIsLocalProcessing(estKey, true);
			_projListAdapter.NotifyItemChanged(estKey);

			var projectListModel = ModelManager.LocalProjectListModel;
			var project = projectListModel.GetProject(estKey) as EstimateProjectListDisplayItem;

			if (project != null)
			{
			    try
			    {
			        ProjectLogger.StartedDeleteProject(Preferences.Instance.InstanceName, project.ProfileCode);
			        // The boolean argument is passed through to the model's server delete as it
			        // stands.
			        var result = await projectListModel.ConnectToDeleteProject(project, true);
					ProjectLogger.EndedDeleteProject (result.Successful);
			        if (result.Successful)
			        {
			            projectListModel.Delete(project);

			           await Shared.IoC.IoCContainer.Instance.Resolve<IQueueManager<IEstimateQueueItem>>()
			                .Remove(project.ProjectGUID);
			        }
			        else if (result.ErrorMessage != null)
			        {
			            Activity.RunOnUiThread(() =>
			            {
			                UiDisplayUtil.MakeCenteredToast(Activity, result.ErrorMessage, ToastLength.Long).Show();
			            });
			        }

			        CancelProgressIndicator(projectListModel, estKey);
                
                } catch (AggregateException agg)
			    {
			        string errorMessage = agg.InnerException.Message;
                    Activity.RunOnUiThread(() =>
					{
                        if (errorMessage != null)
                            UiDisplayUtil.MakeCenteredToast(Activity, errorMessage, ToastLength.Long).Show();

                        CancelProgressIndicator(projectListModel, estKey);
					});
			        RefreshList();
			    }
            }
		}

		/// <summary>
		/// Starts the rejection service and returns; the result arrives as a broadcast handled in
		/// OnAssignmentRejectionComplete, which deletes the project and clears the busy state.
		/// </summary>
		void PerformAssignmentDelete (EstimateKeyPlus estKey)
		{
			if (!NetworkConnectionState.Instance.HasInternetConnection) {
				ShowNoInternetDialog ();
			} else {
				ProjectProperties.SetIsLocalProcessing (estKey, true);
				_projListAdapter.NotifyItemChanged (estKey);
				var project = ModelManager.LocalProjectListModel.GetProject(estKey) as EstimateProjectListDisplayItem;

				// The reason is stored on the display item as well as sent to the service.
				project.RejectionExplanation = _rejectionReason;

				PerformMapDelete (estKey);
				DeleteCloudProjectService.Factory.CreateForRejectAssignment(estKey, _rejectionReason).StartService();
			}
		}
        
		/// <summary>
		/// Static so the broadcast handlers and async paths can call it without a view. It
		/// refreshes the model, then clears the server-deleting and local-processing flags and the
		/// ProjectDelete in-progress entry for the key.
		/// </summary>
		static void CancelProgressIndicator(LocalProjectListModel projectListModel, EstimatePrimaryKey estKey)
		{
			projectListModel.RefreshList();

			ProjectProperties.SetIsServerDeleting(estKey, false);
			ProjectProperties.SetIsLocalProcessing(estKey, false);
			ProjectsInProgress.Remove(SelectedListTypeIndex.LocalList, estKey, ProjectsInProgress.ProjectActionTypeEnum.ProjectDelete);
		}

		void HandleProjectListMessage(string message)
		{
			Activity.RunOnUiThread(() =>
				{
					UiDisplayUtil.MakeCenteredToast(Activity, message, ToastLength.Long).Show();
				});
		}

		/// <summary>
		/// Offline, the project's last-sync time is set to now instead of marking the row busy; in
		/// both cases the project leaves the map and a save task is queued.
		/// </summary>
		void PerformProjectUpload(EstimateKeyPlus estKey, bool bypassWifiOnly = false)
		{
			bool hasInternetConnection = NetworkConnectionState.Instance.HasInternetConnection;
			if (!hasInternetConnection)
			{
				UpdateLastTimeSynced(estKey);
			} else
			{
				ProjectProperties.SetIsLocalProcessing (estKey, true);
                _projListAdapter.NotifyItemChanged(estKey);
			}

			// Same check as PerformMapDelete: only a project shown on the map and still listed is
			// removed from it.
			if (ProjectProperties.GetIsShowingOnMap(estKey) && _projListAdapter.GetItemIndex(estKey) != -1) {
				ProjectProperties.SetIsShowingOnMap(estKey, false);
				_projectMapDisplayListener?.OnMapProjectDisplayChanged(estKey);
			}

			var builder = Shared.IoC.IoCContainer.Instance.Resolve<IEstimateQueueTaskBuilder>();
			// The built queue (181's) keys items by the project GUID and uploads a project with its save task.
			builder.ProjectGUID = estKey.ProjectID;
			// bypassWifiOnly is passed on with the save task, so an accepted bypass travels with
			// the queued upload.
			builder.AddTask(EstimateQueueTaskType.SaveProjectQueueTask, bypassWifiOnly);

			var item = builder.Build();

			var queueManager = Shared.IoC.IoCContainer.Instance.Resolve<IQueueManager<IEstimateQueueItem>>();
			queueManager.Enqueue(item);
		}

		/// <summary>
		/// A sync already running is not started again, and its indicators are left as they are.
		/// </summary>
		void PerformSyncProjects()
		{
			if (!_syncViewModel.SyncInProgress)
			{
				Activity.RunOnUiThread(() =>
				{
					ChangeRefreshActionViewOn(_syncProjMenuItem);
					ChangeLoadingProgressBarOn();
				});
				SyncTables();
			}
		}

		/// <summary>
		/// The dialog is closed before the help file download starts.
		/// </summary>
		public void HelpIconClicked(Android.Support.V4.App.DialogFragment fragment)
		{
			fragment.Dismiss();

			_helpCenterViewModel.DownloadHelpFileAsync(Ixrerio.Data.NetworkingModels.HelpFileDocs.BreakStatus);
		}

		void ShowErrorMessage(string message)
		{
			Activity.RunOnUiThread(() =>
			{
				var dialogFragment = XactMessageDialogFragment.CreateDismissing(null, message, RS.OK);
				dialogFragment.Show(FragmentManager, "LocalScopeListFragmentErrorMessageDialog");
			});
		}

		void OnAppLike()
		{
			// A fresh PositiveRatingData is created here; HandlePromotionalResponse and the rating
			// answers fill in its fields later.
			AppRater.positiveRatingData = new Ixrerio.Data.NetworkingModels.PositiveRatingData();

			var dlg = XactMessageDialogFragment.CreateDismissing (null, RS.PROMOTIONAL_ALERT_MESSAGE, RS.YES, RS.NO, null, null, true);
			dlg.OnPositiveButton = (bundle) => {
				HandlePromotionalResponse (allowPromotionalContact: true);
			};
			dlg.OnNegativeButton = (bundle) => {
				HandlePromotionalResponse (allowPromotionalContact: false);
			};
			dlg.Show (FragmentManager, RatingPromotionalFragmentTag);
		}

		void OnAppDislike()
		{
			// Ends the rating chain on the negative branch: the feedback screen opens and the flag
			// is cleared so a later resume may ask again.
			AppRater.negativeRatingData = new Ixrerio.Data.NetworkingModels.NegativeRatingData();

			var feedbackIntent = new Intent(Activity, typeof(EldeRex.Feedback.FeedbackActivity));
			StartActivity(feedbackIntent);
			_isShowingRatingDlg = false;
		}

		/// <summary>
		/// Records the promotional answer, then asks for a store rating under
		/// RatingRequestFragmentTag, which RestoreDialogEventHandlers rebinds after rotation.
		/// </summary>
		void HandlePromotionalResponse(bool allowPromotionalContact)
		{
			AppRater.positiveRatingData.AllowPromotionalContact = allowPromotionalContact;

			var dlg = XactMessageDialogFragment.CreateDismissing (null, RS.RATING_ALERT_MESSAGE_ANDROID, RS.YES, RS.NO, null, null, true);
			dlg.OnPositiveButton = (bundle) => {
				OnRequestRatingPostive ();
			};
			dlg.OnNegativeButton = (bundle) => {
				OnRequestRatingNegative ();
			};
			dlg.Show (FragmentManager, RatingRequestFragmentTag);
		}
        
		/// <summary>
		/// Opens the store app's details page for this package; when no activity can handle that
		/// intent the web store page is opened instead.
		/// </summary>
		void OnRequestRatingPostive()
		{
			_isShowingRatingDlg = false;
			AppRater.positiveRatingData.StoreRating = true;

			var uri = Android.Net.Uri.Parse("market://details?id=" + Context.PackageName);
			var launchRateIntent = new Intent(Intent.ActionView, uri);
			try
			{
				StartActivity(launchRateIntent);
			}
			catch (ActivityNotFoundException)
			{
				StartActivity ( new Intent ( Intent.ActionView, Android.Net.Uri.Parse ("http://play.google.com/store/apps/details?id=" + Context.PackageName)));
			}
			// Both rating answers send the positive rating data, with StoreRating true or false;
			// the task is not awaited.
			SendPositiveRating ();
		}
        
		void OnRequestRatingNegative()
		{
			AppRater.positiveRatingData.StoreRating = false;
			_isShowingRatingDlg = false;
			DialogFragmentPresenter.Dismiss (FragmentManager, RatingRequestFragmentTag);
			SendPositiveRating ();
		}

		/// <summary>
		/// NotAuthorized from the server marks the user logged out and opens the login wizard, but
		/// only while an Activity is attached; other errors are only written to the console.
		/// </summary>
		async Task SendPositiveRating ()
		{
			try {
				await AppRater.SendPositiveRating();
			} catch (NetworkTaskException e) {
				if (e.Error == NetworkTaskException.ErrorType.NotAuthorized && Activity != null) {
					Preferences.Instance.IsLoggedIn = false;
                    UiDisplayUtil.MakeCenteredToast(Activity, RS.LOGIN_REQUIRED, ToastLength.Short).Show();
					this.StartActivity (new Intent(this.Activity, typeof(LoginWizardActivity)));
				}
			}catch (Exception ex) {
				System.Console.WriteLine(ex.Message);
			}

		}
        
		static void ChangeRefreshActionViewOff(IMenuItem item)
		{
			// Only clears an action view that is set, and tolerates a null item from before the
			// menu exists.
			if(item?.ActionView != null)
				item.SetActionView (null);
		}

		static void ChangeRefreshActionViewOn(IMenuItem item)
		{
			// Replaces the sync item's icon with the sync_indicator layout while a sync runs.
			item?.SetActionView(Resource.Layout.sync_indicator);
		}

		void ChangeLoadingProgressBarOn()
		{
			_loadingProgressBar.Visibility = ViewStates.Visible;
		}

		void ChangeLoadingProgressBarOff()
		{
			_loadingProgressBar.Visibility = ViewStates.Gone;
		}
        
		/// <summary>
		/// The tapped item is stored so the indicator can be changed on it; the sync itself waits
		/// for any Wi‑Fi bypass prompt.
		/// </summary>
		bool OnOptionsItemSelected(IMenuItem item, int menuItemId)
		{
			if(menuItemId == Resource.Id.menu_sync_profile)
			{
				_syncProjMenuItem = item;
				CheckNetworkWiFi(WifiBypassHandler.SyncProjects, null);
				return true;
			}

			return false;
		}

		/// <summary>
		/// The profile sync starts only when none is running, but the estimate, CRUD and global
		/// queues are started each time.
		/// </summary>
		void SyncTables()
		{
			if(!_syncViewModel.SyncInProgress)
			{
				_syncViewModel.SyncAllChanges();
			}

			Shared.IoC.IoCContainer.Instance.Resolve<IQueueManager<IEstimateQueueItem>>().StartQueueIfNeeded();
			Shared.IoC.IoCContainer.Instance.Resolve<IQueueManager<ICRUDQueueTask>>().StartQueueIfNeeded();
			Shared.IoC.IoCContainer.Instance.Resolve<IQueueManager<IGlobalQueueTask>>().StartQueueIfNeeded();
		}

		/// <summary>
		/// Goes over every local list item, not just the filtered ones. Never synced, or modified
		/// at 10:05 after a sync at 10:00, queues the project; modified at 9:55 does not.
		/// </summary>
		void SyncProjectsIfNeeded()
		{
			SyncProjects(ModelManager.LocalProjectListModel.ListItems, item => item.LastTimeSynced.IsEmpty || item.ProjectLastModified > item.LastTimeSynced);
		}

		/// <summary>
		/// Used after a successful sync of all changes; it covers only the filtered items and lets
		/// the model decide per project.
		/// </summary>
		static void SyncProjects()
		{
			SyncProjects(ModelManager.LocalProjectListModel.FilteredItems, item => LocalProjectListModel.ShouldSyncProject(item.EstimateItem));
		}

		delegate bool EvaluateDisplayItem(EstimateProjectListDisplayItem item);
		/// <summary>
		/// Every item must be an EstimateProjectListDisplayItem, since the cast is direct. Items
		/// are collected first and queued after the loop, so the queue is not changed while the
		/// list is still being read.
		/// </summary>
		static void SyncProjects(IEnumerable<ListDisplayItem> projects, EvaluateDisplayItem shouldSyncProject)
		{
			var queueManager = Shared.IoC.IoCContainer.Instance.Resolve<IQueueManager<IEstimateQueueItem>>();
			var builder = Shared.IoC.IoCContainer.Instance.Resolve<IEstimateQueueTaskBuilder>();

			var syncQueueItems = new List<IEstimateQueueItem>();
			foreach (var item in projects)
			{
				var itemClass = (EstimateProjectListDisplayItem)item;
				if (!QueueContainsCompletionTaskForProject(itemClass, queueManager) && shouldSyncProject(itemClass))
				{
					var syncItem = BuildSaveAndSyncQueueItem(itemClass, builder);
					syncQueueItems.Add(syncItem);
				}
			}

			// The built queue manager takes one item at a time.
			syncQueueItems.ForEach(queueManager.Enqueue);
		}

		/// <summary>
		/// A project whose queue item already holds a CompleteProjectQueueTask gets no new save and
		/// sync item.
		/// </summary>
		static bool QueueContainsCompletionTaskForProject(EstimateProjectListDisplayItem item, IQueueManager<IEstimateQueueItem> queueManager)
		{
			return queueManager.QueuedItemsSnapshot.Where(queueItem => queueItem.Identifier == item.ProjectGUID)
					.SelectMany(queueItem => queueItem.Tasks).Any(task => task.Type == EstimateQueueTaskType.CompleteProjectQueueTask);
		}

		/// <summary>
		/// The builder is shared across calls; each call sets the GUID and adds the save task
		/// before the sync task.
		/// </summary>
		static IEstimateQueueItem BuildSaveAndSyncQueueItem(EstimateProjectListDisplayItem projectDisplayItem, IEstimateQueueTaskBuilder builder)
		{
			builder.ProjectGUID = projectDisplayItem.ProjectGUID;
			builder.AddTask(EstimateQueueTaskType.SaveProjectQueueTask);
			builder.AddTask(EstimateQueueTaskType.SyncProjectQueueTask);
			return builder.Build();
		}

		/// <summary>
		/// The map toggle goes through CheckNetworkWiFi so a Wi‑Fi bypass prompt can come before
		/// the map listener is told.
		/// </summary>
		void MapButtonToggled(EstimateProjectListDisplayItem project)
		{
			CheckNetworkWiFi(WifiBypassHandler.MapRefresh, project.ToKeyPlus());
		}

		/// <summary>
		/// A retry resumes the project's paused queue item and shows the row as pending; a view of
		/// another type is ignored.
		/// </summary>
		void OnRetry(View view)
		{
			var projectItemView = view as BaseProjectListItemView;

			if (projectItemView != null)
			{
				var queueManager = Shared.IoC.IoCContainer.Instance.Resolve<IQueueManager<IEstimateQueueItem>>();
				queueManager.UnpauseQueueItem(projectItemView.ScopeInfoItem.ToKey().ToQueueIdentifier());
				projectItemView.SetStatusPending();
			}
		}

		/// <summary>
		/// Offline uploads still count as synced now. The semaphore is held only while the estimate
		/// table reference is read; the record is read and updated after release.
		/// </summary>
		static void UpdateLastTimeSynced(EstimatePrimaryKey estKey)
		{
            LocalProjectListModel.Xm8StateSemaphore.Wait();
			var est = GlobalXm8StateWrapper.Xm8State.Xm8Tables.Estimate;
            LocalProjectListModel.Xm8StateSemaphore.Release();

            EstimateRecord estRec;
			if (est.Get(estKey, out estRec))
			{
				// The time is stored in UTC.
				estRec.LastTimeSynced = new Core.Sys.XWDateTime(DateTime.UtcNow);
				est.UpdateRec(estKey, estRec);
			}

			ModelManager.LocalProjectListModel.RefreshList();
		}

		/// <summary>
		/// Returns the attachment GUIDs of the item's AddAttachment tasks, or an empty list when
		/// the item or its task list is null.
		/// </summary>
		static List<string> GetAttachmentInQueueForGUID(IEstimateQueueItem item)
		{
			if (item != null && item.Tasks != null)
			{
				return item.Tasks.Where(task => task.Type == EstimateQueueTaskType.AddAttachmentQueueTask)
					.Select(task => task as IEstimateQueueTaskAttachmentData)
					.Select(task => task.AttachmentGUID).ToList();
			}
			return new List<string>();
		}
		#endregion Misc Methods

		#region ProjectClosed

		/// <summary>
		/// We display a dialog the first time a project is closed, but we want to know if they still haven't
		/// saved it yet, and if they've 'seen' it.
		/// </summary>
		void HandleProjectThatWasClosedOrCanceled(bool closeDialogIfShowing = false)
		{
			// First, see if the dialog is already showing. This is important because OnResume is called
			// everynight when the device chargers so the user would be seeing the dialog multiple times
			// for no reason.

	        var fragment = FragmentManager.FindFragmentByTag(ProjectClosedDialogTag) as XactMessageDialogFragment;
			// When asked to close an open dialog, pending transactions are run so its dismissal
			// finishes before a new one is shown; otherwise an open dialog stops the check.
			if (fragment != null)
			{
				if (closeDialogIfShowing)
				{
					fragment.Dismiss();
					// There isn't an easy way to make sure it was dismissed before we load the
					// dialog again, so execute pending transactions. This will cause the OnDismiss to happen
					// and remove the key so we can show it again.
					FragmentManager.ExecutePendingTransactions();
				}
				else
				{
					// If it's already showing we don't want up open it multiple times.
					return;
				}
			}

			// Shows a dialog for the first closed project that is still in the list and stops
			// there; entries for projects that are no longer listed are removed from the
			// preference as they are found.
			var dict = Preferences.Instance.ProjectsThatWereClosedExternally;
			foreach (var kvp in dict)
			{
				var key = kvp.Key;
				var closedReason = kvp.Value;
				
				var project = ModelManager.LocalProjectListModel.GetProject(key);
				if (project != null)
				{
					// Only display messages for ones we still have. You can get into a situation where
					// the user created the project the first time it was locked (as a DB change) and the
					// server sents the push (that says it's closed) and then they go to the map and create
					// a new one, which deletes the old one.
					ShowProjectClosedDialog(project, closedReason);
					return;//display them one at a time.
				}
				else
				{
					// If the project doesn't exist anymore we must not care about notifying
					// the user that it was closed anymore since they probably did something
					// with it, and we don't want to keep trying to display the dialog.
					Preferences.Instance.RemoveProjectThatWasClosedExternally(key);
				}
			}
		}

		void ShowProjectClosedDialog(ProjectListDisplayItem project, ProjectClosedReason closedReason)
		{
            // A cancelled project gets the cancelled wording, every other reason the closed
            // wording.
            var body = closedReason == ProjectClosedReason.ProjectCanceled
                ? RS.X_IS_NOW_CANCELLED(project.InsuredNameOrProjectCode)
                : RS.X_IS_NOW_CLOSED(project.InsuredNameOrProjectCode);

			var args = new Bundle();
			// The key is kept in the dialog's arguments so the yes and no handlers can find the
			// project, even after recreation.
			EstimateKeyUtil.SetEstimateKey(args, project.ToKeyPlus(), EstimateKeyUtil.EstimateKeyUtilKey);

			var dialog = XactMessageDialogFragment.CreateDismissing(
				body,
				RS.WOULD_YOU_LIKE_TO_MAKE_A_COPY_BEFORE_DELETED,
				RS.YES,
				RS.NO,
				args,
				null,
				false);

            dialog.OnPositiveButton = HandleProjectClosedDialogYesTapped;
            dialog.OnNegativeButton = HandleProjectClosedDialogNoTapped;
            dialog.Show(FragmentManager, ProjectClosedDialogTag);
		}

        void HandleProjectClosedDialogYesTapped(Bundle bundle)
		{
            HandleProjectClosedDialogButtonTapped(bundle, true);
        }

        void HandleProjectClosedDialogNoTapped(Bundle bundle)
        {
	        HandleProjectClosedDialogButtonTapped(bundle, false);
		}

		/// <summary>
		/// Yes saves a copy of the project under the current account, no deletes it locally; either
		/// way the entry leaves the preference and the check runs again, closing this dialog so the
		/// next project's dialog can be shown.
		/// </summary>
		void HandleProjectClosedDialogButtonTapped(Bundle bundle, bool yesButtonTapped)
		{
			var key = EstimateKeyUtil.GetEstimateKey(bundle, EstimateKeyUtil.EstimateKeyUtilKey);

			if (yesButtonTapped)
			{
                SaveAsNewEstimate(key);
            }
			else
			{
                PerformProjectDeleteLocally(key);
            }

            Preferences.Instance.RemoveProjectThatWasClosedExternally(key);
			HandleProjectThatWasClosedOrCanceled(true);

		}
		#endregion ProjectClosed


		/// <summary>
		/// Redraws every row so the failed geocode state is visible.
		/// </summary>
		void GeoCodeFailed(EstimatePrimaryKey estimateKey)
		{
			_projListAdapter.NotifyDataSetChanged();
		}
		#region IActionBarTitle Members

		public string Title
		{
			get { return RS.LOCAL_PROJ_LIST; }
		}

		public string ContentDescription
		{
			// Before the fragment is attached to an Activity, the resource name itself is returned
			// as the description.
			get { return Activity?.Resources.GetString(Resource.String.cd_local_projects) ?? "cd_local_projects"; }
		}

		#endregion
		#region SynchAll

		/// <summary>
		/// Only the result of a full sync of all changes is handled. Success then queues the
		/// filtered projects, an invalid credential logs out, and any other result shows its
		/// failure message or a general server error.
		/// </summary>
		void OnSyncResult(SyncResult syncResult)
		{
			if (syncResult.Operation == SyncOperation.SyncAllChanges)
			{
				if (syncResult.Result == ProfileSyncTask.ProfileSyncResult.Success)
				{
					SyncProjects();
				}
				else if (syncResult.Result == ProfileSyncTask.ProfileSyncResult.InvalidCredential)
				{
					HandleAuthenticationError();
				}
				else
				{
					var message = SyncDataModel.GetMessageForFailureResult(syncResult.Result);
					if (message.IsNullOrEmpty())
					{
						message = RS.SERVER_COMMUNICATION_ERROR_UNKNOWN_ERROR;
					}

					Activity.RunOnUiThread(() =>
					{
						UiDisplayUtil.MakeCenteredToast(Activity, message, ToastLength.Long).Show();
					});
				}

				// The sync indicators are turned off after every outcome, provided the fragment is
				// still attached.
				if (Activity != null)
				{
					Activity.RunOnUiThread(() =>
					{
						ChangeRefreshActionViewOff(_syncProjMenuItem);
						ChangeLoadingProgressBarOff();
					});
				}
			}
		}
		#endregion SynchAll

		#region ILocalProjectServiceHandler

		/// <summary>
		/// The queue service calls these methods while it processes estimates; each one redraws the
		/// affected row.
		/// </summary>
		void ILocalProjectServiceHandler.ProjectStarted(EstimatePrimaryKey estKey)
		{
			_projListAdapter.NotifyItemChanged(estKey);
		}

		void ILocalProjectServiceHandler.ProjectEnded(EstimatePrimaryKey estKey)
		{
            _projListAdapter.UpdateItemProgressAndStatus(estKey);
		}

		/// <summary>
		/// Left empty, so per-item progress updates do not redraw rows.
		/// </summary>
		void ILocalProjectServiceHandler.EstimateInQueueProgress(EstimatePrimaryKey estKey, float progress)
		{
		}

		void ILocalProjectServiceHandler.SucceededProcessingEstimate (EstimatePrimaryKey estKey)
		{
			_projListAdapter.NotifyItemChanged (estKey);
		}

		void ILocalProjectServiceHandler.QueueItemProcessingStarted(EstimatePrimaryKey estKey)
		{
			_projListAdapter.UpdateItemProgressAndStatus(estKey);
		}

		/// <summary>
		/// After the row is updated, a non-empty message is shown in a completion dialog; an empty
		/// one shows nothing.
		/// </summary>
		void ILocalProjectServiceHandler.QueueItemProcessed(EstimatePrimaryKey estKey, string dialogMessage)
		{
			_projListAdapter.UpdateItemProgressAndStatus(estKey);

			if (!string.IsNullOrEmpty(dialogMessage))
			{
				var dlg = XactMessageDialogFragment.CreateDismissing(RS.COMPLETE_SEND,
					dialogMessage,
					RS.OK, 
					null, 
					null, 
					Resources.GetString(Resource.String.dlg_upload_complete));
				dlg.Show(FragmentManager, CompleteProjectMessageDlgTag);
			}
		}

        /// <summary>
        /// A failed project that is on the map also has its map display updated.
        /// </summary>
        void ILocalProjectServiceHandler.ProjectError(EstimateKeyPlus estKey)
        {
            if(ProjectProperties.GetIsShowingOnMap(estKey))
            {
                _projectMapDisplayListener?.OnMapProjectDisplayChanged(estKey);
            }
            _projListAdapter.UpdateItemProgressAndStatus(estKey);
        }

		public void ProjectUpdatedWithNewCode(EstimatePrimaryKey estKey)
		{
			_projListAdapter.UpdateItemProgressAndStatus(estKey);
		}
		#endregion ILocalProjectServiceHandler
		#region IOnClickListener

		/// <summary>
		/// The floating button starts the pay-per-estimate check; any other click reaching here
		/// opens the tapped project row.
		/// </summary>
		public void OnClick (View v)
        {
            if (v.Id == Resource.Id.FAB)
            {
                CheckForPayPerEstimate();
                return;
            }

            if (v is LocalProjectItemView projectItemView)
                 OnListItemClick (projectItemView);
		}
		#endregion IOnClickListener

		#region IOnPillLocationChanged
		/// <summary>
		/// Provides a spot for the ProjectInfoDialog to anchor itself.
		/// </summary>
		public View BindAnchorView(int position)
		{
			// Row positions are turned into child indexes by subtracting the first visible
			// position: with item 5 at the top, position 8 is child 3.
			if (!(_recyclerView.GetLayoutManager() is LinearLayoutManager layoutManager))
			{
				// This screen requires a linear layout to work. Don't do anything.
				return null;
			}

    		var attachIndex = position - layoutManager.FindFirstVisibleItemPosition();
			// When the index is past the last visible position, the list scrolls the row to the
			// top so the info dialog has room to anchor.
			if (attachIndex > layoutManager.FindLastVisibleItemPosition())
			{
				// If the item is cut off at the bottom, scroll up a bit so we can show the arrow,
				// but add a bit of porting, so we reduce the posibility of scrolling again for longer
				// items.
				layoutManager.ScrollToPositionWithOffset(position, 0);
			}

			// The row is marked selected and redrawn; null is returned when no matching child view
			// exists.
			var itemView = _recyclerView.GetChildAt(attachIndex) as LocalProjectItemView;
			if (itemView != null)
			{
				itemView.Selected = true;
				itemView.UpdateDisplay();
			}
			return itemView?.AnchorView;
		}

		public void DismissProjectInfo(int position)
		{
			// Uses the same index arithmetic as BindAnchorView, then deselects the row and
			// refreshes only that project in the model.
			if (!(_recyclerView.GetLayoutManager() is LinearLayoutManager layoutManager))
			{
				// This screen requires a linear layout to work. Don't do anything.
				return;
			}

			var attachIndex = position - layoutManager.FindFirstVisibleItemPosition();
			var itemView = _recyclerView.GetChildAt(attachIndex) as LocalProjectItemView;
			if( itemView != null )
			{
				itemView.Selected = false;
				itemView.UpdateDisplay();
				var item = itemView.ScopeInfoItem;
                if (item != null)
                {
					ModelManager.LocalProjectListModel.RefreshListItem(item.ProfileCode, item.ProjectCode);
                }
			}
		}
		#endregion
		#region IOnLongClickListener
		/// <summary>
		/// Long presses open the project info dialog; views that are not project rows are not
		/// consumed.
		/// </summary>
		public bool OnLongClick(View v)
		{
			var itemView = v as LocalProjectItemView;
            if (itemView == null)
                return false;
            
            var project = itemView.ScopeInfoItem;

			var currency = CurrencyUtil.GetCurrencySymbolFromCurrencyId(Shared.Data.GlobalXm8StateWrapper.Xm8State, project.EstimateItem.CurrencyID);

			var projectInfoItem = new ProjectInfoDisplayItem
			{
                EstKey = project.ToKeyPlus(),
				InsuredNameOrProjectCode = project.InsuredNameOrProjectCode,
                InsuredName = project.InsuredName,
				Email = project.Email,
				Phone = project.PrimaryPhoneNumber,
				Address = project.PrimaryAddress,
				TypeOfLoss = project.TypeOfLoss,
				JobType = project.JobType,
				Notes = project.Notes,
				ClaimNumber = project.ClaimNumber,
				GrandTotal = project.GrandTotal >= 0.01M ? CurrencyUtil.GetFormattedCurrency(decimal.ToDouble(project.GrandTotal), currency, 2) : "",
    			Latitude = project.PrimaryAddressLatitude,
    			Longitude = project.PrimaryAddressLongitude
			};

			Shared.Logging.ProjectLogger.ProjectInfoDisplayed (Shared.Logging.ProjectList.LocalList);
			// The row index and this fragment are passed to the dialog, which is dismissed by the
			// same tag in DismissProjectInfoDialog.
			ProjectInfoDialog.NewInstance(projectInfoItem, _projListAdapter.IndexOf(project), this, false)
				.Show(FragmentManager, "ProjectInfoDialogFragment");
			
			return true;
		}
		#endregion IOnLongClickListener
		#region IOnInitializeListener

		/// <summary>
		/// Called once per row view by the adapter; it wires the row's upload, remove, info, map
		/// toggle and retry actions to this fragment.
		/// </summary>
		public void OnInitialize(View view)
		{
			var itemView = view as LocalProjectItemView;
			if (itemView != null)
			{
				itemView.SetDelegates(UploadProject, RemoveScope, DisplayInfo);
				itemView.OnMapButtonToggled = MapButtonToggled;
				itemView.RetryAction = OnRetry;
			}
		}
		#endregion IOnInitializeListener
		#region IFilterRuleStorage Methods

		/// <summary>
		/// Created on first use and kept, so later calls return the same list.
		/// </summary>
		public List<FilterRule> GetActiveFilterRules ()
		{
			if (_activeFilterRules == null) {
				_activeFilterRules = new List<FilterRule> ();
			}

			return _activeFilterRules;
		}


		/// <summary>
		/// Null until the first OnResume creates it.
		/// </summary>
		public ProjectFilterModel GetFilterModel ()
		{
			return _filterModel;
		}

		/// <summary>
		/// Saves the current filter model to a document, applies it to the shared list model, then
		/// redraws.
		/// </summary>
		public void SaveApplyAndRefreshList()
		{
			ProjFilterDoc filterDoc;
			_filterModel.SaveFilterDoc(out filterDoc);
			ModelManager.LocalProjectListModel.ApplyFilter(filterDoc);
			RefreshList();
		}

		public BaseProjectListModel GetProjectListModel ()
		{
			return ModelManager.LocalProjectListModel;
		}
		
		/// <summary>
		/// Checkout messages may arrive off the UI thread, so the model refresh is posted to it.
		/// </summary>
		private void OnCheckoutComplete( Shared.Project.Checkout.CheckoutCompleteMessage message )
		{
			this.Activity.RunOnUiThread(ModelManager.LocalProjectListModel.RefreshList);
		}
		#endregion
	}
}
