/*
 * Runs the main project list screen. A navigation drawer swaps one fragment at a time into the
 * content container: the local list, the cloud list, the map, help, settings or account. A side
 * map container can show beside the list, and the toolbar's search item expands into a chip-based
 * filter bar. Setup happens in two steps: OnCreate builds the views, then FinishCreate builds the
 * drawer and loads the first fragment, either at once or after InitializationActivity returns
 * through OnActivityResult. One broadcast receiver, registered in OnStart and removed in OnStop,
 * passes project, notification and permission events to the active fragment when that fragment
 * implements the matching interface. Search text, chips and suggestions live here but are applied
 * to the active fragment's filter model, and each fragment's state is kept in one shared bundle
 * across switches and recreation.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using Android.App;
using Android.Content;
using Android.Content.PM;
using Android.Graphics;
using Android.OS;
using Android.Provider;
using Android.Runtime;
using Android.Speech;
using Android.Support.Design.Widget;
using Android.Support.V4.App;
using Android.Support.V4.Content;
using Android.Support.V4.View;
using Android.Support.V4.Widget;
using Android.Support.V7.App;
using Android.Support.V7.Widget;
using Android.Util;
using Android.Views;
using Android.Views.InputMethods;
using Android.Widget;
using Java.Lang;
using Shared;
using Shared.Abstracts;
using Shared.Data;
using Shared.Interfaces;
using Shared.IoC;
using Shared.Logging;
using Shared.Managers;
using Shared.Models;
using Shared.Models.Filter;
using Shared.Res;
using Shared.SyncQueue.Interfaces.Estimate;
using Shared.SyncQueue.Interfaces.Shared;
using Shared.Util;
using Ixrerio.Data;
using Ixrerio.Data.NetworkingModels;
using Ixrerio.Interface.ITables;
using EldeRex.AndroidShared;
using EldeRex.AndroidShared.Activities;
using EldeRex.AndroidShared.Adapters;
using EldeRex.AndroidShared.Controls;
using EldeRex.AndroidShared.Dialogs;
using EldeRex.AndroidShared.Extensions;
using EldeRex.AndroidShared.Interfaces;
using EldeRex.AndroidShared.Networking;
using EldeRex.AndroidShared.Permissions;
using EldeRex.AndroidShared.Project;
using EldeRex.AndroidShared.Services;
using EldeRex.AndroidShared.Utilities;
using EldeRex.ClaimInfo.Pricing;
using EldeRex.Help;
using EldeRex.Help.ViewModels;
using EldeRex.Login;
using EldeRex.Maps;
using EldeRex.Navigation;
using EldeRex.Notifications;
using EldeRex.ProjectLists.CloudProjects;
using EldeRex.ProjectLists.FilterAndSort;
using EldeRex.ProjectLists.LocalProjects;
using EldeRex.ProjectLists.ViewModels;
using EldeRex.UserSettings;
using EldeRex.UserSettings.LicenseRegistration;

namespace EldeRex.ProjectLists
{
	/// <summary>
	/// SingleTop sends a relaunch to the existing instance while it is on top, StateAlwaysHidden
	/// keeps the keyboard closed on entry, and AdjustResize shrinks the layout when the keyboard
	/// opens.
	/// </summary>
	[Activity(Label = "Project List",
			  Theme = "@style/ProjectListTheme",
			  LaunchMode = LaunchMode.SingleTop,
			  WindowSoftInputMode = SoftInput.AdjustResize | SoftInput.StateAlwaysHidden)]
	public class ProjectListActivity : XactActivity, IDialogInterfaceOnClickListener, IProjectMapDisplayListener, IOnAssignedWifiBypassActive,
		IOnCloudScopeWifiBypassActive, IOnWifiBypassActive, INavItemClickListener, IHelpFileDownloader, ILogoutHandler,
		IActionBarTitleUpdater, VelroFenBroadcastReceiverListener, IPermissionHost,
		Android.Support.V4.App.LoaderManager.ILoaderCallbacks, IDialogInterfaceOnDismissListener, IOnNotificationActionListener, IMenuItemOnActionExpandListener, IChipInputViewListener, Android.Views.View.IOnClickListener, IProjectFilterer
	{
		/// <summary>
		/// Picks which help document to download once the network and wifi checks pass; it is
		/// stored in _handler because the wifi-bypass prompt answers later through a callback.
		/// </summary>
		enum WifiBypassHandler { LockBreakHelpDoc = 0, LicenseAgreementHelpDoc };
		/// <summary>
		/// Prefix for every saved-state key below; it is also the namespace that fragments use when
		/// they store and retrieve state in the shared storage bundle.
		/// </summary>
		const string Activity_Package = "com.fendanex.jalterel.ProjectListActivity";

		const string MapsVisibilityKey = Activity_Package + ".MapsVisible";
		const string CurrentFragment = Activity_Package + ".LastPagerItem";
		const string HelpFragmentTag = Activity_Package + ".HelpFragment";
		const string GlobalDataSyncFragmentTag = Activity_Package + ".GlobalDataSync";
		const string SearchQueryKey = Activity_Package + ".SearchQuery";
		const string IsChipInputViewExpandedKey = Activity_Package + ".IsChipInputViewExpanded";
		/// <summary>
		/// The bundle under this key holds each fragment's stored state, so the state survives both
		/// fragment switches and activity recreation.
		/// </summary>
		const string BundleStorageKey = Activity_Package + ".BundleStorage";

		/// <summary>
		/// Tag of the no-network warning dialog, shown by both CheckNetworkWiFi and
		/// CheckNetworkConnection.
		/// </summary>
		const string NoConnectionMessageDlgTag = "NoConnectionMessageDlgTag";
		/// <summary>
		/// Tag under which ShowHideOpenProjectDialg adds the loading dialog and later finds it
		/// again to dismiss it.
		/// </summary>
		const string OpeningProjectDlgTag = "OpeningProjectDlgTag";

		/// <summary>
		/// Request code for NotificationsActivity; an Ok result carries an estimate key that
		/// OnActivityResult opens as a project.
		/// </summary>
		public const int NotificationActionResult = 11;
		/// <summary>
		/// The same id is used by OnStart and OnDismiss, so RestartLoader always replaces the one
		/// notifications loader instead of adding another.
		/// </summary>
		const int NotificationLoaderId = 30;

		/// <summary>
		/// Request code for the speech recognizer; OnActivityResult uses it to turn the spoken text
		/// into a chip or a search.
		/// </summary>
		public const int VoiceResult = 8564;

		/// <summary>
		/// Request code for the record-audio permission; permission results come back as
		/// broadcasts, and OnReceive acts only on those carrying this code.
		/// </summary>
		const int PermissionRequestCode = 111;

		Android.Support.V7.Widget.Toolbar _toolBar;
		DrawerLayout _drawerLayout;
		Android.Support.V7.App.ActionBarDrawerToggle _drawerToggle;
		RecyclerView _navList;
		View _drawerContent;
		ProjectListNavigationAdapter<ProjectListNavigationItem> _navListAdapter;
		/// <summary>
		/// Set by any of the wifi-bypass callbacks; OnStop then turns CanBypassWifiOnly off again.
		/// </summary>
		bool _resetWifiBypass;
		/// <summary>
		/// The help document waiting behind the wifi-bypass prompt, read again in
		/// OnCheckBypassWifiHandler.
		/// </summary>
		WifiBypassHandler _handler;
		/// <summary>
		/// The fragment in the content container, which receives filter, broadcast and
		/// bundle-storage calls; it is null until FinishCreate runs or a fragment is loaded.
		/// </summary>
		Android.Support.V4.App.Fragment _activeFragment;
		View _mapContainer;
		/// <summary>
		/// Each read builds a new list, so lookups against it go by fragment tag and not by item
		/// identity.
		/// </summary>
		List<ProjectListNavigationItem> NavListItems => CreateNavigationItems();
		XactBroadcastReceiver _receiver;
		/// <summary>
		/// Set by RefreshLocalProjectList and cleared at the end of OnResume, so the refresh done
		/// during FinishCreate is not repeated by the OnResume that follows; later resumes refresh
		/// again.
		/// </summary>
		bool _hasRefreshedProjectListModel;
		EditProjectViewModel _editProjectViewModel;
		/// <summary>
		/// Chooses the notification icon each time the menu is rebuilt; set by the notifications
		/// loader and by push-notification broadcasts.
		/// </summary>
		bool _unreadNotifications;
		/// <summary>
		/// The text now in the chip input. It starts empty and is saved with the instance state.
		/// The delayed cloud query compares against it so that stale requests are dropped.
		/// </summary>
		string _searchText;
		IMenuItem _notificationItem;
		IMenuItem _mapButtonItem;
		IMenuItem _sortButton;
		IMenuItem _refreshButtonItem;
		View _searchView;
		ChipInputView _chipInputView;
		ImageView _clearSearchText, _filterMenu, _microphoneMenu;
		XactPermissionGranter _permissionGranter;
		bool _isChipInputViewExpanded;
		/// <summary>
		/// Suggestions for the current text. The list is reset to null before each rebuild and is
		/// checked when a chip is added, so an existing rule is reused rather than a new text rule.
		/// </summary>
		List<FilterRule> _autocompleteSuggestions;
		/// <summary>
		/// Controls the cloud autocomplete request in flight; it is cancelled when the text is
		/// cleared, when a new cloud query is scheduled, or when a new request starts.
		/// </summary>
		CancellationTokenSource _cancellationTokenSource;
		/// <summary>
		/// Shared storage that fragments write into with Store and read from with Retrieve, keyed
		/// under Activity_Package.
		/// </summary>
		Bundle _bundleStorage;
		LocalProjectListener _localProjectListener;
		TextView _appVersionTextView;
		HelpCenterViewModel _helpCenterViewModel;
		GeocoderViewModel _geocoderViewModel;

		/// <summary>
		/// False when the layout has no map container, so single-pane layouts always report the map
		/// as hidden.
		/// </summary>
		public bool IsMapVisible => _mapContainer?.Visibility == ViewStates.Visible;
		/// <summary>
		/// Only the cloud list tag gives CloudProjectList; every other fragment, including help and
		/// settings, counts as the local list.
		/// </summary>
		public SelectedListTypeIndex CurrentListType
		{
			get
			{
				var type = SelectedListTypeIndex.LocalList;

				if (CurrentFragmentTag == "CloudProjectListFragment")
					type = SelectedListTypeIndex.CloudProjectList;

				return type;
			}
		}
		/// <summary>
		/// Reads true only while a progress dialog fragment with the sync tag is attached. Setting
		/// true shows that fragment, reusing an existing one or creating an indeterminate bar.
		/// Setting false dismisses it if one is found.
		/// </summary>
		public bool IsGlobalDataSyncDialogShowing
		{
			get
			{
				return SupportFragmentManager.FindFragmentByTag(GlobalDataSyncFragmentTag)
					is XactProgressDialogFragment;
			}
			set
			{
				var progressFragment = SupportFragmentManager.FindFragmentByTag(GlobalDataSyncFragmentTag)
					as XactProgressDialogFragment;

				// show dialog
				if (value)
				{
					if (progressFragment == null)
					{

						progressFragment = XactProgressDialogFragment.Create(
							XactProgressDialogFragment.ProgressStyle.IndeterminateBar,
							RS.SYNCING_DATA, RS.SYNCING_AVAILABLE_PROFILES, 0, false);
					}
					progressFragment.Show(SupportFragmentManager, GlobalDataSyncFragmentTag);
				}
				else // hide dialog
				{
					if (progressFragment != null)
						progressFragment.Dismiss();
				}

			}
		}
		/// <summary>
		/// Tag of the fragment in the content container. It is saved and restored with the instance
		/// state and is used to find the fragment for the title and the list type. It is null until
		/// FinishCreate or a restore sets it.
		/// </summary>
		string CurrentFragmentTag { get; set; }

		/// <summary>
		/// The base class gets the saved state only when the statics are ready; otherwise it gets
		/// null, so fragments are not recreated from saved state before initialization has run.
		/// </summary>
		protected override void OnCreate(Bundle savedInstanceState)
		{
			// Do not try to recover state from saved instance state.
			base.OnCreate(InitializationHelper.AreStaticsReady() ? savedInstanceState : null);
			SetContentView(Resource.Layout.activity_project_list);

			_resetWifiBypass = false;
			_receiver = new XactBroadcastReceiver();

			// Restored from the saved state so that fragments can retrieve their earlier state
			// when they are loaded again after recreation.
			_bundleStorage = savedInstanceState?.GetBundle(BundleStorageKey) ?? new Bundle();

			_localProjectListener = new LocalProjectListener();

			_helpCenterViewModel = this.GetViewModel<HelpCenterViewModel>();
			_geocoderViewModel = this.GetViewModel<GeocoderViewModel>();
			_editProjectViewModel = this.GetViewModel<EditProjectViewModel>();
			// Opening a project is driven by the view model: these observers show or hide the
			// loading dialog and react to the outcome.
			_editProjectViewModel.ProjectLoadingDialogShowing.Observe(this, ShowHideOpenProjectDialg);
			_editProjectViewModel.ProjectLoadedSuccessfully.Observe(this, OnProjectOpeningResult);

			_toolBar = FindViewById<Android.Support.V7.Widget.Toolbar>(Resource.Id.project_list_toolbar);

			_toolBar.SetTitleTextAppearance(this, Resource.Style.Headline3_TextView_ActionBar_Text);
			SetSupportActionBar(_toolBar);
			SupportActionBar.SetHomeButtonEnabled(true);
			SupportActionBar.SetDisplayHomeAsUpEnabled(true);

			_drawerLayout = FindViewById<DrawerLayout>(Resource.Id.drawer_layout);
			// Links the toolbar's home icon to the drawer; OnPostCreate and OnConfigurationChanged
			// keep the icon in step.
			_drawerToggle = new Android.Support.V7.App.ActionBarDrawerToggle(this,
													  _drawerLayout,
													  _toolBar,
													  Resource.String.drawer_open,
													  Resource.String.drawer_close);

			_drawerLayout.AddDrawerListener(_drawerToggle);
			_drawerContent = FindViewById(Resource.Id.navigation_drawer_fragment);

			_appVersionTextView = (TextView)FindViewById(Resource.Id.appVersion);
			_appVersionTextView.Text = RS.LBL_VERSION + " " + Preferences.Instance.AppVersion;

			_navList = FindViewById<RecyclerView>(Resource.Id.navList);
			var layoutManager = new LinearLayoutManager(this, LinearLayoutManager.Vertical, false);
			_navList.SetLayoutManager(layoutManager);

			int logoResourceId = Resource.Drawable.lordevex_logo;

			// Instances flagged as contents instances show a different drawer logo.
			if (Preferences.Instance.IsXactContentsInstance)
			{
				logoResourceId = Resource.Drawable.sketchmagic;
			}

			var logo = ContextCompat.GetDrawable(this, logoResourceId);
			FindViewById<ImageView>(Resource.Id.nav_logo).SetImageDrawable(logo);

			// When initialization is needed, InitializationActivity runs, and its result under
			// InitializationRequestCode calls FinishCreate from OnActivityResult.
			if (InitializationHelper.ShouldStartInitialization())
			{
				StartActivityForResult(
					new Intent(this, typeof(InitializationActivity)), InitializationRequestCode);
			}

			if (InitializationHelper.AreStaticsReady())
			{
				// When the statics are already ready, setup finishes now; otherwise the saved
				// state is kept in the intent extras under SavedStateKey for OnActivityResult to
				// pass on later.
				FinishCreate(savedInstanceState);
			}
			else
			{
				Intent.PutExtra(SavedStateKey, savedInstanceState);
			}

			_searchText = string.Empty;
			// Both the search text and the expanded state are restored here, before the menu
			// exists; OnCreateOptionsMenu later re-expands the search item if needed.
			if (savedInstanceState != null && savedInstanceState.ContainsKey(SearchQueryKey))
			{
				_searchText = savedInstanceState.GetString(SearchQueryKey);
			}

			_isChipInputViewExpanded = false;
			if (savedInstanceState != null && savedInstanceState.ContainsKey(IsChipInputViewExpandedKey))
			{
				_isChipInputViewExpanded = savedInstanceState.GetBoolean(IsChipInputViewExpandedKey);
			}
			// Permission requests go through the granter with this activity as host; results come
			// back through PermissionsResult or OnRequestPermissionsResult and are rebroadcast.
			_permissionGranter = new XactPermissionGranter();
			_permissionGranter.AttachPermissionHost(this);
		}

		/// <summary>
		/// Second half of setup, run once the statics are ready. It builds the drawer adapter,
		/// restores the map's visibility, chooses the fragment tag (the saved one, or the local
		/// list by default), selects the matching drawer item, refreshes the local model and loads
		/// the fragment. The previous tag passed is null, so nothing is stored before the load.
		/// </summary>
		void FinishCreate(Bundle savedInstanceState)
		{
			// create the navigation adapter and assign it to the listview
			_navListAdapter = new ProjectListNavigationAdapter<ProjectListNavigationItem>(this)
			{
				Data = NavListItems
			};
			_navList.SetAdapter(_navListAdapter);

			_mapContainer = FindViewById(Resource.Id.content_container_map);
			// The map is restored only in layouts that have a map container and only when there is
			// saved state to read.
			if (_mapContainer != null && savedInstanceState != null)
			{
				bool mapVisibility = savedInstanceState.GetBoolean(MapsVisibilityKey, false);
				ShowMap(mapVisibility);
			}

			string currentFragmentTag;
			if (savedInstanceState != null)
			{
				currentFragmentTag = savedInstanceState.GetString(CurrentFragment);
				// The fragment manager has already recreated the fragment, so it is found by tag
				// and not created again.
				_activeFragment = SupportFragmentManager.FindFragmentByTag(currentFragmentTag);
			}
			else
			{
				currentFragmentTag = "LocalProjectListFragment";
			}

			// FindIndex gives -1 when no fragment item has this tag.
			_navListAdapter.Selected = _navListAdapter.Data.FindIndex(item =>
					(item as FragmentNavigationItem)?.FragmentTag == currentFragmentTag);

			RefreshLocalProjectList();
			LoadCurrentFragment(null, currentFragmentTag);
		}

		/// <summary>
		/// Does nothing until initialization has finished. After that it refreshes the local model
		/// unless FinishCreate has just done so, then rebuilds the menu and the title.
		/// </summary>
		protected override void OnResume()
		{
			base.OnResume();

			if (!InitializationHelper.AreStaticsReady())
			{
				// Initialization is still running; FinishCreate has not happened yet.
				return;
			}

			if (!_hasRefreshedProjectListModel)
				RefreshLocalProjectList();

			_hasRefreshedProjectListModel = false;

			InvalidateOptionsMenu();
			UpdateSupportActionBarTitle();
		}

		/// <summary>
		/// Apart from the base call, does nothing in either state.
		/// </summary>
		protected override void OnPause()
		{
			base.OnPause();

			if (!InitializationHelper.AreStaticsReady())
			{
				return;
			}
		}

		/// <summary>
		/// Registers one receiver for ten actions, all handled in OnReceive, and restarts the
		/// notifications loader so the unread state is fresh on each start. It is skipped until the
		/// statics are ready.
		/// </summary>
		protected override void OnStart()
		{
			base.OnStart();

			if (InitializationHelper.AreStaticsReady() == false)
				return;

			var processProjectIntentFilter = new IntentFilter(LocalProjectListener.ProjectStarted);
			var projectEndedIntentFilter = new IntentFilter(LocalProjectListener.ProjectEnded);
			var projectInQueueIntentFilter = new IntentFilter(LocalProjectListener.EstimateInQueueProgress);
			var queueItemSucceededIntentFilter = new IntentFilter(LocalProjectListener.QueueItemProcessed);
			var processEstimateSucceededIntentFilter = new IntentFilter(LocalProjectListener.SucceededProcessingEstimate);
			var authErrorIntentFilter = new IntentFilter(LocalProjectListener.ProjectAuthError);
			var messageErrorIntentFilter = new IntentFilter(LocalProjectListener.ProjectMessageError);
			var onProjectUpdatedWithNewCodeFilter = new IntentFilter(LocalProjectListener.ProjUpdatedWithNewCode);
			var pushNotifyFilter = new IntentFilter(NotificationsFragment.PushNotificationArrival);
			var permissionResultsFilter = new IntentFilter(XactPermissionResults.PermissionResultAction);

			// The listener is attached before registering, so any broadcast delivered finds a
			// listener in place.
			_receiver.SetListener(this);
			LocalBroadcastManager.GetInstance(this).RegisterReceiver(_receiver, processProjectIntentFilter);
			LocalBroadcastManager.GetInstance(this).RegisterReceiver(_receiver, projectEndedIntentFilter);
			LocalBroadcastManager.GetInstance(this).RegisterReceiver(_receiver, projectInQueueIntentFilter);
			LocalBroadcastManager.GetInstance(this).RegisterReceiver(_receiver, queueItemSucceededIntentFilter);
			LocalBroadcastManager.GetInstance(this).RegisterReceiver(_receiver, processEstimateSucceededIntentFilter);
			LocalBroadcastManager.GetInstance(this).RegisterReceiver(_receiver, authErrorIntentFilter);
			LocalBroadcastManager.GetInstance(this).RegisterReceiver(_receiver, messageErrorIntentFilter);
			LocalBroadcastManager.GetInstance(this).RegisterReceiver(_receiver, onProjectUpdatedWithNewCodeFilter);
			LocalBroadcastManager.GetInstance(this).RegisterReceiver(_receiver, pushNotifyFilter);
			LocalBroadcastManager.GetInstance(this).RegisterReceiver(_receiver, permissionResultsFilter);

			Android.Support.V4.App.LoaderManager.GetInstance(this).RestartLoader(NotificationLoaderId, null, this);
		}

		/// <summary>
		/// Turns the wifi bypass off if one was granted while this screen was in use, then removes
		/// the receiver from every filter with one call and detaches the listener.
		/// </summary>
		protected override void OnStop()
		{
			base.OnStop();

			// turn the wifi bypass off again once the user leaves this screen
			if (_resetWifiBypass)
			{
				var connectionStateManager = FactoryManager.NetworkConnectionStateFactory.Create();
				connectionStateManager.CanBypassWifiOnly = false;
			}

			LocalBroadcastManager.GetInstance(this).UnregisterReceiver(_receiver);
			_receiver.SetListener(null);
		}

		protected override void OnDestroy()
		{
			// Removes the drawer listener and disposes of the project listener; clearing the help
			// view model makes RunHandler's null-conditional calls do nothing afterwards.
			_drawerLayout.RemoveDrawerListener(_drawerToggle);
			_localProjectListener.Dispose();

			_helpCenterViewModel = null;
			base.OnDestroy();
		}

		/// <summary>
		/// Restores the current fragment tag, which title lookup and list-type checks depend on.
		/// </summary>
		protected override void OnRestoreInstanceState(Bundle savedInstanceState)
		{
			base.OnRestoreInstanceState(savedInstanceState);

			CurrentFragmentTag = savedInstanceState.GetString(CurrentFragment);
		}

		/// <summary>
		/// Saves the map, fragment, search and expanded-state values. It then removes the chips
		/// from the view, since ApplyFilterChips rebuilds them from the filter model on expand. The
		/// active fragment stores its state in the shared bundle before that bundle is saved.
		/// </summary>
		protected override void OnSaveInstanceState(Bundle outState)
		{
			base.OnSaveInstanceState(outState);

			outState.PutBoolean(MapsVisibilityKey, IsMapVisible);
			outState.PutString(CurrentFragment, CurrentFragmentTag);
			outState.PutString(SearchQueryKey, _searchText);
			outState.PutBoolean(IsChipInputViewExpandedKey, _isChipInputViewExpanded);

			RemoveFilterChips();

			(_activeFragment as IBundleStorage)?.Store(_bundleStorage, Activity_Package);

			outState.PutBundle(BundleStorageKey, _bundleStorage);
		}

		/// <summary>
		/// Sends each result by request code: initialization completion, map results, notification
		/// selections and voice input.
		/// </summary>
		protected override void OnActivityResult(int requestCode, Result resultCode, Intent data)
		{
			base.OnActivityResult(requestCode, resultCode, data);

			if (requestCode == InitializationRequestCode)
			{
				// Completes the delayed setup with the state stashed during OnCreate, then starts
				// the estimate queue's initial sync.
				FinishCreate(Intent.GetBundleExtra(SavedStateKey));

				// Start initial data sync
				IoCContainer.Instance.Resolve<IQueueManager<IEstimateQueueItem>>().StartQueueIfNeeded();

				return;
			}

			// Results with this code are passed on to the map pin fragment, found by tag, with the
			// result code cast to int.
			if (requestCode == 2543)
			{
				var fragment = SupportFragmentManager.FindFragmentByTag("EldeRex_maps_map_with_project_pins_fragment");
				fragment?.OnActivityResult(requestCode, (int)resultCode, data);

				return;
			}

			if (requestCode == NotificationActionResult && resultCode == Result.Ok)
			{
				var estKey = EstimateKeyUtil.GetEstimateKey(data, EstimateKeyUtil.EstimateKeyUtilKey);

				OnProjectMessageAction(estKey);
				return;
			}
			if (requestCode == VoiceResult && resultCode == Result.Ok)
			{
				// The first recognition result is trimmed and used. Suggestions are built from
				// local data only. An exact case-insensitive match adds that rule as a chip. If no
				// match but a suggestion contains the text, the text goes into the input for the
				// user to pick. Otherwise a text rule chip is added. For example, "smith" with the
				// suggestion "Smith Residence" only fills the input. With no filterable fragment
				// the suggestions are null, so a text chip is added.
				var voiceText = data.GetStringArrayListExtra(RecognizerIntent.ExtraResults);
				if (voiceText.Count != 0)
				{
					var searchText = voiceText[0].Trim();

					GenerateAutocompleteSuggestions(searchText, false, false);

					var autoCompleteRule = _autocompleteSuggestions?.Find(item => item.DisplayName.ToLower().Equals(searchText.ToLower()));
					if (autoCompleteRule == null)
					{
						var project = _autocompleteSuggestions?.Find(item => item.DisplayName.ToLower().Contains(searchText.ToLower()));
						if (project == null)
							// nothing similar to choose from, so filter by the spoken text
							AddChipAndUpdateList(new TextFilterRule(searchText));
						else
						{
							// let the user pick from the suggestions for the spoken text
							_chipInputView.Text = searchText;
						}
					}
					else
					{
						AddChipAndUpdateList(autoCompleteRule);
					}
				}
			}
		}

		/// <summary>
		/// Adds the chip to the view and to the fragment's active rules, then adds the rule to the
		/// filter model and reapplies it. With no filterable fragment, only the chip is shown.
		/// </summary>
		void AddChipAndUpdateList(FilterRule rule)
		{
			// Add chip in the UI
			AddChip(rule);

			var filterableList = _activeFragment as IFilterRuleStorage;
			if (filterableList != null)
			{
				// Add chip in the filtermodel
				rule.AddToModel(filterableList.GetFilterModel());

				// Apply
				filterableList.SaveApplyAndRefreshList();

			}
		}

		/// <summary>
		/// SyncState runs after restore so the toggle icon matches whether the drawer is open.
		/// </summary>
		protected override void OnPostCreate(Bundle savedInstanceState)
		{
			base.OnPostCreate(savedInstanceState);

			_drawerToggle.SyncState();
		}

		public override void OnConfigurationChanged(Android.Content.Res.Configuration newConfig)
		{
			base.OnConfigurationChanged(newConfig);

			_drawerToggle.OnConfigurationChanged(newConfig);
		}

		/// <summary>
		/// Finishes the activity only when the back stack is empty; the base method is not called,
		/// so with entries present the press is taken without any action.
		/// </summary>
		public override void OnBackPressed()
		{
			if (SupportFragmentManager.BackStackEntryCount == 0)
			{
				Finish();
			}
		}

		/// <summary>
		/// Runs again after each InvalidateOptionsMenu, so the item fields are reassigned every
		/// time. The icon reflects _unreadNotifications. The search action view holds the chip
		/// input and the clear, filter and microphone buttons, whose clicks all go to
		/// OnClick(View). If search was expanded, it is expanded again, which calls
		/// OnMenuItemActionExpand.
		/// </summary>
		public override bool OnCreateOptionsMenu(IMenu menu)
		{
			MenuInflater.Inflate(Resource.Menu.action_toolbar, menu);

			menu.FindItem(Resource.Id.search)
				.SetTitle(RS.HINT_SEARCH_PROJECTS);

			_notificationItem = menu.FindItem(Resource.Id.view_notifications);
			_notificationItem.SetTitle(RS.LBL_NOTIFICATIONS);
			int unreadNotificationIconResouceId = _unreadNotifications ? Resource.Drawable.ic_notif_new : Resource.Drawable.ic_notifications_white_24dp;
			_notificationItem.SetIcon(ContextCompat.GetDrawable(this, unreadNotificationIconResouceId));

			_mapButtonItem = menu.FindItem(Resource.Id.menu_showMap);
			_mapButtonItem.SetTitle(RS.LBL_MAP);

			_sortButton = menu.FindItem(Resource.Id.menu_sorting);
			_sortButton.SetTitle(RS.SORT_AND_VIEW);

			_refreshButtonItem = menu.FindItem(Resource.Id.menu_refresh);
			_refreshButtonItem.SetTitle(RS.LBL_REFRESH);

			var searchMenuItem = menu.FindItem(Resource.Id.search);
			searchMenuItem.SetOnActionExpandListener(this);

			_searchView = searchMenuItem.ActionView;
			if (_searchView != null)
			{
				_chipInputView = _searchView.FindViewById<ChipInputView>(Resource.Id.chipInputView);
				_chipInputView.HintText = RS.MOBILE_SEARCH;
				_chipInputView.Listener = this;

				_clearSearchText = _searchView.FindViewById<ImageView>(Resource.Id.clearSearchText);
				_clearSearchText.SetOnClickListener(this);

				_filterMenu = _searchView.FindViewById<ImageView>(Resource.Id.showFilterMenu);
				_filterMenu.SetOnClickListener(this);

				_microphoneMenu = _searchView.FindViewById<ImageView>(Resource.Id.showMicrophone);
				_microphoneMenu.SetOnClickListener(this);

				if (_isChipInputViewExpanded)
				{
					searchMenuItem.ExpandActionView();
				}
			}

			// Small screens reach the map through the drawer instead, so the toolbar map button is
			// hidden.
			if (Preferences.Instance.SmallScreen)
			{
				_mapButtonItem.SetVisible(false);
			}

			return base.OnCreateOptionsMenu(menu);
		}

		/// <summary>
		/// The drawer toggle handles the home icon first. Any other item closes an open drawer
		/// before the item is handled.
		/// </summary>
		public override bool OnOptionsItemSelected(IMenuItem item)
		{
			// Opening and closing the Navigation drawer when the icon is clicked
			if (_drawerToggle.OnOptionsItemSelected(item))
			{
				return true;
			}

			// Close the drawer before handling any other menu item
			if (_drawerLayout.IsDrawerOpen(_drawerContent))
				_drawerLayout.CloseDrawer(_drawerContent);

			int id = item.ItemId;
			switch (id)
			{
				case Resource.Id.view_notifications:
					LaunchNotifications();
					return true;
				case Resource.Id.menu_showMap:
					ToggleMapVisibility();
					return true;
				case Resource.Id.menu_sorting:
					var sortIntent = new Intent(this, typeof(ProjectSortActivity));
					// The sort screen receives the current list type as an int, so it sorts the
					// list now shown.
					sortIntent.PutExtra("com.fendanex.jalterel.ProjectSortActivity.ListType", (int)CurrentListType);
					StartActivity(sortIntent);
					return true;
			}

			return base.OnOptionsItemSelected(item);
		}

		#region IOnAssignedWifiBypassActive
		/// <summary>
		/// All three wifi-bypass callbacks set the same flag, which OnStop reads.
		/// </summary>
		public void AssignedScopeResetWifiBypassOnStop()
		{
			_resetWifiBypass = true;
		}
		#endregion

		#region IOnCloudScopeWifiBypassActive
		public void CloudResetWifiBypassOnStop()
		{
			_resetWifiBypass = true;
		}
		#endregion

		#region IOnWifiBypassActive
		public void ResetWifiBypassOnStop()
		{
			_resetWifiBypass = true;
		}
		#endregion

		#region IHelpFile
		/// <summary>
		/// Starts the lock-break help download through the same network checks as DownloadHelpFile.
		/// </summary>
		public void HelpClicked()
		{
			DownloadHelpFile(HelpFileDocs.LockBreakHelpDoc);
		}
		#endregion

		/// <summary>
		/// Maps the selection index to the logging enum; anything other than the cloud list is
		/// logged as local.
		/// </summary>
		public static ProjectList GetListTypeForLogging(SelectedListTypeIndex listType)
		{
			if (listType == SelectedListTypeIndex.CloudProjectList)
			{
				return ProjectList.CloudList;
			}

			return ProjectList.LocalList;
		}

		/// <summary>
		/// Callback from the wifi-bypass prompt. When the user accepts, the pending _handler runs
		/// and the bypass is marked for reset in OnStop; when the user declines, the cancel handler
		/// runs.
		/// </summary>
		void OnCheckBypassWifiHandler(bool okToContinue, Bundle callbackData = null)
		{
			if (okToContinue)
			{
				// if wifi bypass is in play, this flag will allow it to be turned off once the user has left this screen.
				// this activity's onstop will handle turning off the bypass.
				_resetWifiBypass = true;

				RunHandler(_handler);
			}
			else
			{
				RunCancelHandler(_handler);
			}
		}

		/// <summary>
		/// Stores the handler first, because the prompt answers later. With no internet it shows a
		/// warning and stops. If a wifi bypass is needed it prompts. Otherwise it runs the handler
		/// at once.
		/// </summary>
		void CheckNetworkWiFi(WifiBypassHandler handlerName)
		{
			_handler = handlerName;

			if (NetworkConnectionState.Instance.HasDataConnection == NetworkConnectionStateBase.ConnectionFailure.NoInternet)
			{
				// Display the message saying there are no network connections
				var messageDlg = XactMessageDialogFragment.CreateDismissing(
					RS.WARNING, RS.ERROR_NO_NETWORK, RS.OK,
					null, null, null, true);
				messageDlg.Show(SupportFragmentManager, NoConnectionMessageDlgTag);

				return;
			}

			if (NetworkConnectionState.Instance.WifiBypassNeeded())
			{
				NetworkConnectionState.Instance.PromptForWifiBypass(SupportFragmentManager, OnCheckBypassWifiHandler);
			}
			else
			{
				RunHandler(handlerName);
			}
		}

		/// <summary>
		/// Does nothing for any handler value.
		/// </summary>
		static void RunCancelHandler(WifiBypassHandler handlerName)
		{
			// nothing needs to be done when the bypass is declined.
		}

		/// <summary>
		/// The null-conditional calls skip the download once OnDestroy has cleared the view model.
		/// </summary>
		void RunHandler(WifiBypassHandler handlerName)
		{
			switch (handlerName)
			{
				case WifiBypassHandler.LockBreakHelpDoc:
					_helpCenterViewModel?.DownloadHelpFileAsync(HelpFileDocs.LockBreakHelpDoc);
					break;
				case WifiBypassHandler.LicenseAgreementHelpDoc:
					_helpCenterViewModel?.DownloadHelpFileAsync(HelpFileDocs.LicenseAgreement);
					break;
			}
		}

		/// <summary>
		/// Falls back to the fragment found by CurrentFragmentTag. Only fragments implementing
		/// IActionBarTitle change the title, which is prefixed with RS.SPACER, and the toolbar's
		/// content description.
		/// </summary>
		void UpdateSupportActionBarTitle(Android.Support.V4.App.Fragment fragment = null)
		{
			if (fragment == null)
			{
				fragment = SupportFragmentManager.FindFragmentByTag(CurrentFragmentTag);
			}

			if (fragment is IActionBarTitle fragmentWithTitle)
			{
				SupportActionBar.Title = RS.SPACER + fragmentWithTitle.Title;
				_toolBar.ContentDescription = fragmentWithTitle.ContentDescription;
			}
		}

		#region INavItemClickListener

		/// <summary>
		/// Fragment items move the selection and load through LoadCurrentFragment with the current
		/// tag, so the outgoing fragment stores its state. Activity items start their activity
		/// without changing the selection.
		/// </summary>
		public void OnNavItemClicked(int itemPosition)
		{
			var navListItem = _navListAdapter.Data[itemPosition];

			if (navListItem is FragmentNavigationItem fragmentItem)
			{
				OnClickNavItem(itemPosition, true, () =>
					LoadCurrentFragment(CurrentFragmentTag, fragmentItem.FragmentTag));
			}

			navListItem = _navListAdapter.Data[itemPosition];

			if (navListItem is ActivityNavigationItem activityItem)
			{
				OnClickNavItem(itemPosition, false, () =>
				{
					var activityIntent = new Intent(this, activityItem.ActivityClassName);
					StartActivity(activityIntent);
				});
			}
		}

		/// <summary>
		/// With the list built by CreateNavigationItems, index 2 is the map on small screens and
		/// Help otherwise; that entry triggers a network check before the screen launches. The
		/// drawer closes afterwards.
		/// </summary>
		void OnClickNavItem(int position, bool updateSelection, Action launchScreen)
		{
			if (updateSelection)
			{
				UpdateNavListSelection(position);
			}

			if (position == 2)
			{
				CheckNetworkConnection();
			}

			launchScreen.Invoke();
			_drawerLayout.CloseDrawer(_drawerContent);
		}

		void UpdateNavListSelection(int currentIndex)
		{
			_navListAdapter.Selected = currentIndex;
		}

		#endregion

		/// <summary>
		/// Rebuilding the model replaces its sort criteria, so they are saved first and set back.
		/// The list is refreshed only when criteria existed, so filtering runs after sorting is in
		/// place.
		/// </summary>
		void RefreshLocalProjectList()
		{
			var sortCriteria = ModelManager.LocalProjectListModel.SortCriteria;
			ModelManager.RefreshLocalProjectListModel(GlobalXm8StateWrapper.Xm8State);
			ModelManager.LocalProjectListModel.SortCriteria = sortCriteria;

			if (sortCriteria != null)
			{
				// Apply filtering after sortCriteria has been applied
				ModelManager.LocalProjectListModel.RefreshList();
			}
			_hasRefreshedProjectListModel = true;
		}

		/// <summary>
		/// Stores the outgoing fragment's state, then reuses the desired fragment by tag or creates
		/// one, and replaces the container with it. After the commit it records the fragment as
		/// active, hides the map when leaving the local list, retrieves the fragment's stored state
		/// and updates the tag. If the fragment is already visible, it returns before the commit,
		/// leaving the tag and the active fragment unchanged.
		/// </summary>
		void LoadCurrentFragment(string previousFragmentTag, string desiredFragmentTag)
		{
			// store current fragment's state in bundle
			if (SupportFragmentManager.FindFragmentByTag(previousFragmentTag) is IBundleStorage currentFragment)
			{
				currentFragment.Store(_bundleStorage, Activity_Package);
			}

			var fragment = SupportFragmentManager.FindFragmentByTag(desiredFragmentTag);
			var transaction = SupportFragmentManager.BeginTransaction();

			if (fragment == null)
			{
				// Fragment doesn't exist. Create it.
				fragment = GetFragment(desiredFragmentTag);
				transaction.Replace(Resource.Id.content_container, fragment, desiredFragmentTag);
			}
			else
			{
				if (fragment.IsVisible)
					return; //if we are already in the specified fragment, just return. Especially important in cases where we can go to the same fragment via several paths in the app

				// Fragment exists, either hidden, detached or in the backstack.
				if (fragment.IsAdded)
				{
					transaction.Attach(fragment)
						.Replace(Resource.Id.content_container, fragment, desiredFragmentTag);
				}
				else
				{
					transaction.Replace(Resource.Id.content_container, fragment, desiredFragmentTag);
				}
			}

			transaction.Commit();
			_activeFragment = fragment;

			// The side map pins projects from the local list, so it is hidden when any other
			// fragment becomes active.
			if (desiredFragmentTag != "LocalProjectListFragment" && IsMapVisible)
			{
				ToggleMapVisibility();
			}

			// retrieve desired fragment's state from bundle
			(_activeFragment as IBundleStorage)?.Retrieve(_bundleStorage, Activity_Package);

			CurrentFragmentTag = desiredFragmentTag;
		}

		/// <summary>
		/// Unknown tags, including "LocalProjectListFragment", fall through to a new local list
		/// fragment.
		/// </summary>
		Android.Support.V4.App.Fragment GetFragment(string fragmentTag)
		{
			switch (fragmentTag)
			{
				case "CloudProjectListFragment":
					return new CloudProjectListFragment();
				case "EldeRex_maps_map_with_project_pins_fragment":
					return new MapWithProjectPinsFragment();
				case "Jalterel.UserSettings.MyAccountFragmentTag":
					return new MyAccountFragment();
				case "EldeRex.Help.HelpFragment":
					return new HelpFragment();
				case "Jalterel.UserSettings.SettingsFragmentTag":
					return new SettingsFragment();
				default:
					return new LocalProjectListFragment();
			}
		}

		void ToggleMapVisibility()
		{
			ShowMap(!IsMapVisible);
		}

		#region keyboard controls
		/// <summary>
		/// Does nothing when no view has focus.
		/// </summary>
		void HideKeyboard()
		{
			var view = CurrentFocus;
			if (view != null)
			{
				var imm = (InputMethodManager)GetSystemService(InputMethodService);
				imm.HideSoftInputFromWindow(view.WindowToken, 0);
			}
		}

		/// <summary>
		/// Shows the keyboard only if the view actually took focus.
		/// </summary>
		void ShowKeyboard(View inputView)
		{
			if (inputView.RequestFocus())
			{
				var imm = (InputMethodManager)GetSystemService(InputMethodService);
				imm.ShowSoftInput(inputView, Android.Views.InputMethods.ShowFlags.Implicit);
			}
		}
		#endregion

		/// <summary>
		/// Closes the sync progress dialog before the license dialog is shown.
		/// </summary>
		void ShowPreLicenseDialog()
		{
			IsGlobalDataSyncDialogShowing = false;
			new LordeVexPreLicenseDialog()
				.Show(SupportFragmentManager, "LordeVexLicenseDialog");
		}

		/// <summary>
		/// This handler and the project handlers below do nothing for the fragment unless the
		/// active fragment implements ILocalProjectServiceHandler; the estimate key is read from
		/// the intent extras.
		/// </summary>
		void HandleLocalProjectStarted(Intent intent)
		{
			if (_activeFragment is ILocalProjectServiceHandler localFrag)
			{
				var estKey = EstimateKeyUtil.GetEstimateKey(intent, EstimateKeyUtil.EstimateKeyUtilKey);
				localFrag.ProjectStarted(estKey);
			}
		}

		void HandleLocalProjectEnded(Intent intent)
		{
			if (_activeFragment is ILocalProjectServiceHandler localFrag)
			{
				var estKey = EstimateKeyUtil.GetEstimateKey(intent, EstimateKeyUtil.EstimateKeyUtilKey);
				localFrag.ProjectEnded(estKey);
			}
		}

		/// <summary>
		/// The local model is refreshed even when the active fragment does not handle the event.
		/// </summary>
		void HandleLocalSucceededProcessingEstimate(Intent intent)
		{
			ModelManager.LocalProjectListModel.RefreshList();

			if (_activeFragment is ILocalProjectServiceHandler localFrag)
			{
				var estKey = EstimateKeyUtil.GetEstimateKey(intent, EstimateKeyUtil.EstimateKeyUtilKey);
				localFrag.SucceededProcessingEstimate(estKey);
			}
		}

		void HandleQueueItemProcessed(Intent intent)
		{
			if (_activeFragment is ILocalProjectServiceHandler localFrag)
			{
				var estKey = EstimateKeyUtil.GetEstimateKey(intent, EstimateKeyUtil.EstimateKeyUtilKey);
				var successMessage = LocalProjectListener.GetProjectSuccessMessage(intent);
				localFrag.QueueItemProcessed(estKey, successMessage);
			}
		}

		/// <summary>
		/// The fragment is told about the error, then the user is logged out in every case.
		/// </summary>
		void HandleAuthError(Intent intent)
		{
			if (_activeFragment is ILocalProjectServiceHandler localFrag)
			{
				var estKey = EstimateKeyUtil.GetEstimateKey(intent, EstimateKeyUtil.EstimateKeyUtilKey);
				localFrag.ProjectError(estKey);
			}

			Logout();
		}

		/// <summary>
		/// Shows a long toast only when the intent carries a non-empty message; the list is
		/// refreshed and the fragment notified either way.
		/// </summary>
		void HandleErrorMessage(Intent intent)
		{
			var errorMessage = LocalProjectListener.GetProjectErrorMessage(intent);
			if (!string.IsNullOrEmpty(errorMessage))
			{
				UiDisplayUtil.MakeCenteredToast(this, errorMessage, ToastLength.Long).Show();
			}

			ModelManager.LocalProjectListModel.RefreshList();

			if (_activeFragment is ILocalProjectServiceHandler localFrag)
			{
				var estKey = EstimateKeyUtil.GetEstimateKey(intent, EstimateKeyUtil.EstimateKeyUtilKey);
				localFrag.ProjectError(estKey);
			}
		}


		/// <summary>
		/// Uses the loaded item's name when the key is in the local model. Otherwise it searches
		/// the unfiltered selection items, building each key from estKey's instance and the item's
		/// name, profile and project id, and prefers the description over the name. It returns an
		/// empty string when nothing is found.
		/// </summary>
		string GetProjectNameForError(EstimatePrimaryKey estKey)
		{
			var projName = string.Empty;

			var localProjectItem = ModelManager.LocalProjectListModel.GetProject(estKey);

			if (localProjectItem != null)
			{
				projName = localProjectItem.ProjectName;
			}
			else
			{
				var newProject = LocalProjectListModel.UnfilteredEstimateSelectionItems?.FirstOrDefault(item => EstimateKeyExtensions.ToKey(estKey.Instance, item.Name, item.Profile, item.ProjectID).CompareEstKeys(estKey) == 0);
				// The description when it has one, else the project name.
				var descriptionOrName = string.IsNullOrEmpty(newProject?.Description) ? newProject?.Name : newProject.Description;
				if (newProject != null && !string.IsNullOrEmpty(descriptionOrName))
				{
					projName = descriptionOrName;
				}
			}

			return projName;
		}

		void HandleProjectUpdatedWithNewCode(Intent intent)
		{
			if (_activeFragment is ILocalProjectServiceHandler localFrag)
			{
				var estKey = EstimateKeyUtil.GetEstimateKey(intent, EstimateKeyUtil.EstimateKeyUtilKey);
				localFrag.ProjectUpdatedWithNewCode(estKey);
			}
		}

		/// <summary>
		/// The model's index is -1 when the key is not in the list; in that case nothing is
		/// deleted.
		/// </summary>
		void DeleteEstimate(EstimatePrimaryKey estKey)
		{
			var projectListModel = ModelManager.LocalProjectListModel;
			var selectedPosition = projectListModel.GetIndexOfProject(estKey);
			if (selectedPosition != -1)
			{
				projectListModel.DeleteItemFromDB(selectedPosition);
			}
		}

		/// <summary>
		/// Small screens open an activity for a result, so a chosen message returns through
		/// NotificationActionResult; larger screens show the notifications as a dialog fragment.
		/// </summary>
		void LaunchNotifications()
		{
			// On a small screen, show the notifications activity
			if (Preferences.Instance.SmallScreen)
			{
				var notificationsIntent = new Intent(this, typeof(NotificationsActivity));
				StartActivityForResult(notificationsIntent, NotificationActionResult);
			}
			else // We are not a small screen so show the notifications fragment
			{
				new NotificationsFragment().Show(SupportFragmentManager, "elderex.notifications.NotificationsFragment");
			}
		}

		#region IPermissionHost

		/// <summary>
		/// Wraps the result in a parcelable and broadcasts it locally, so OnReceive and any other
		/// registered listener receive it; this activity acts only on its own request code.
		/// </summary>
		void BroadcastResults(int requestCode, string[] permissions, Permission[] grantResults)
		{
			var results = new XactPermissionResults(requestCode, permissions, grantResults);
			LocalBroadcastManager.GetInstance(this).SendBroadcast(results.ToIntent());
		}

		#endregion

		#region EditProjectViewModel

		/// <summary>
		/// The view model does the loading and reports back through the two observers set up in
		/// OnCreate.
		/// </summary>
		void OpenProject(EstimateKeyPlus estKey)
		{
			_editProjectViewModel.OpenProject(estKey, this.GetViewModel<PriceListViewModel>());
		}

		/// <summary>
		/// ExecutePendingTransactions adds the dialog at once, so a later hide can find it by tag.
		/// DismissAllowingStateLoss lets the hide succeed even after the state has been saved.
		/// </summary>
		void ShowHideOpenProjectDialg(bool show)
		{
			if (show)
			{
				XactProgressDialogFragment.Create(XactProgressDialogFragment.ProgressStyle.IndeterminateWheel,
					RS.MOBILE_LOADING, 0, false)
				.Show(SupportFragmentManager, OpeningProjectDlgTag);
				SupportFragmentManager.ExecutePendingTransactions();
			}
			else
			{
				(SupportFragmentManager.FindFragmentByTag(OpeningProjectDlgTag) as XactProgressDialogFragment)
					.DismissAllowingStateLoss();
			}
		}

		/// <summary>
		/// On success it opens the editor with the loaded key and a slide animation; on failure it
		/// shows a toast suggesting a download.
		/// </summary>
		void OnProjectOpeningResult(EditProjectViewModel.OpenProjectResult result)
		{
			if (result.Success)
			{
				var intent = new Intent(this, typeof(EditProjectActivity));
				EstimateKeyUtil.SetEstimateKey(intent, result.EstimateKey, EstimateKeyUtil.EstimateKeyUtilKey);
				StartActivity(intent);
				this.OverridePendingTransition(Resource.Animation.slide_in_right, Resource.Animation.slide_out_left);
			}
			else
			{
				UiDisplayUtil.MakeCenteredToast(this, RS.PROJECT_LOAD_FAILED_TRY_DOWNLOAD, ToastLength.Short).Show();
			}
		}

		#endregion

		#region Project List

		/// <summary>
		/// Order matters to OnClickNavItem's index check: local, cloud, the map on small screens
		/// only, help with a divider above it, settings, then account. On a small screen help is at
		/// index 3; otherwise it is at index 2.
		/// </summary>
		List<ProjectListNavigationItem> CreateNavigationItems()
		{
			var items = new List<ProjectListNavigationItem>
			{
				CreateFragmentNavigationItem(RS.LOCAL_PROJ_LIST, Resource.Drawable.layers, "LocalProjectListFragment"),
				CreateFragmentNavigationItem(RS.SERVER_PROJ_LIST, Resource.Drawable.icon_cloud, "CloudProjectListFragment")
			};

			// Small screens only show the map as its own nav item
			if (Preferences.Instance.SmallScreen)
			{
				items.Add(CreateFragmentNavigationItem(RS.LBL_MAP, Resource.Drawable.icon_map, "EldeRex_maps_map_with_project_pins_fragment"));
			}

			items.Add(CreateFragmentNavigationItem(RS.HELP, Resource.Drawable.helpicon, "EldeRex.Help.HelpFragment", true));
			items.Add(CreateFragmentNavigationItem(RS.LBL_SETTINGS, Resource.Drawable.icon_settings_gear, "Jalterel.UserSettings.SettingsFragmentTag"));
			items.Add(CreateFragmentNavigationItem(RS.MY_ACCOUNT, Resource.Drawable.icon_account, "Jalterel.UserSettings.MyAccountFragmentTag"));

			return items;
		}

		FragmentNavigationItem CreateFragmentNavigationItem(string name, int icon, string fragmentTag,
			bool dividerAbove = false)
		{
			return new FragmentNavigationItem
			{
				ListName = name,
				IconId = icon,
				FragmentTag = fragmentTag,
				DividerAbove = dividerAbove
			};
		}

		ActivityNavigationItem CreateActivityNavigationItem(string name, int icon, Type activity,
			bool dividerAbove = false)
		{
			return new ActivityNavigationItem
			{
				ListName = name,
				IconId = icon,
				ActivityClassName = activity,
				DividerAbove = dividerAbove
			};
		}

		#endregion

		#region ChipInput
		/// <summary>
		/// Does nothing before the search view exists. The rule goes into the fragment's active
		/// rules as well as the view, and the chip colour depends on the rule type, with every
		/// status type sharing one colour. clearText is false when chips are redrawn from the
		/// model, so typed text stays.
		/// </summary>
		void AddChip(FilterRule rule, bool clearText = true)
		{
			if (_chipInputView != null)
			{
				if (clearText)
					_chipInputView.Text = string.Empty;

				(_activeFragment as IFilterRuleStorage)?.GetActiveFilterRules()?.Add(rule);

				int backgroundColorId;
				switch (rule.Type)
				{
					case FilterRule.RuleType.Text:
						backgroundColorId = Resource.Color.chip_text;
						break;
					case FilterRule.RuleType.Profile:
						backgroundColorId = Resource.Color.chip_profile;
						break;
					case FilterRule.RuleType.Active:
					case FilterRule.RuleType.Pending:
					case FilterRule.RuleType.Completed:
					case FilterRule.RuleType.Closed:
					case FilterRule.RuleType.NoStatus:
						backgroundColorId = Resource.Color.chip_status;
						break;
					case FilterRule.RuleType.Date:
						backgroundColorId = Resource.Color.chip_date;
						break;
					case FilterRule.RuleType.ProjectType:
						backgroundColorId = Resource.Color.chip_project_type;
						break;
					case FilterRule.RuleType.Office:
						backgroundColorId = Resource.Color.chip_office;
						break;
					default:
						backgroundColorId = Resource.Color.chip_default;
						break;
				}

				var chipDescription = new ChipDescription()
				{
					Text = rule.DisplayName,
					BackgroundColor = new Color(ContextCompat.GetColor(this, backgroundColorId)),
					CloseColor = new Color(ContextCompat.GetColor(this, Resource.Color.chip_input_close)),
					TextColor = new Color(ContextCompat.GetColor(this, Resource.Color.chip_input_text_color)),
				};

				_chipInputView.AddChip(chipDescription);
			}
		}

		#endregion

		#region Voice to text
		/// <summary>
		/// Asks for partial results in US English; the result arrives under VoiceResult. A toast is
		/// shown if the device has no recognizer.
		/// </summary>
		void LaunchSpeechRecognition()
		{
			if (SpeechRecognizer.IsRecognitionAvailable(this))
			{
				var speechIntent = new Intent(RecognizerIntent.ActionRecognizeSpeech);
				speechIntent.PutExtra(RecognizerIntent.ExtraPartialResults, true);
				speechIntent.PutExtra(RecognizerIntent.ExtraLanguage, "en-US");
				StartActivityForResult(speechIntent, VoiceResult);
			}
			else
			{
				UiDisplayUtil.MakeCenteredToast(this, RS.SPEECH_RECOGNITION_NOT_AVAILABLE, ToastLength.Long).Show();
			}
		}
		#endregion

		#region Filter Chips
		/// <summary>
		/// Regenerates rules from the active fragment's filter model and draws each one as a chip
		/// without clearing the typed text; AddChip also adds them to the fragment's active rules.
		/// </summary>
		void ApplyFilterChips()
		{
			var profileHelper = new ProfileHelper(Preferences.Instance, Shared.Data.GlobalXm8StateWrapper.Xm8State);

			if (_activeFragment is IFilterRuleStorage fragmentWithModel)
			{
				var selectedRules = fragmentWithModel.GetFilterModel().GenerateRules(profileHelper);
				foreach (var rule in selectedRules)
				{
					AddChip(rule, false);
				}
			}
		}

		void RemoveFilterChips()
		{
			_chipInputView?.ClearChips();
		}
		#endregion

		#region Search and Filter Bar
		/// <summary>
		/// May run off the UI thread, so the work is posted to it. Names arriving after the popup
		/// has closed are dropped; otherwise they are merged into the suggestions and the dropdown
		/// is refreshed.
		/// </summary>
		void AutocompleteNamesAsyncCallback(List<string> names)
		{
			RunOnUiThread(() =>
			{
				if (_chipInputView.IsPopupShowing)
				{
					AddRulesToAutocomplete(names.Select(name => new TextFilterRule(name)).ToList<FilterRule>(), true);
				}
			});
		}

		/// <summary>
		/// Cancels the previous request before starting a new one, so only the latest text gets
		/// results. Any exception, cancellation included, is swallowed, since this async void
		/// method has no caller to report to.
		/// </summary>
		private async void RequestAutocompleteNamesAsync(string text)
		{
			try
			{
				_cancellationTokenSource?.Cancel();
				_cancellationTokenSource = new CancellationTokenSource();

				await CloudProjectsListModel.GetAutocompleteNamesAsync(text, _cancellationTokenSource.Token, AutocompleteNamesAsyncCallback);
			}
			catch
			{
				//Request was cancelled
			}
		}

		/// <summary>
		/// Builds local suggestions from the selected profile codes, the statuses (cloud list
		/// only), and the distinct insured names and project codes of the loaded items. It clears
		/// the old list and merges the new one through AddRulesToAutocomplete. Cloud names are
		/// requested after 1000 ms, and only if the text has not changed; typing "ab" then "abc"
		/// within a second skips the "ab" request.
		/// </summary>
		void GenerateAutocompleteSuggestions(string text, bool queryAutocompleteSuggestionsFromCloud, bool updateAndShowDropDown)
		{
			if (_activeFragment is IFilterRuleStorage fragment)
			{
				var autoCompleteSuggestions = new List<FilterRule>();
				// Profiles have their codes added to the autocomplete list
				var profileHelper = new ProfileHelper(Preferences.Instance, Shared.Data.GlobalXm8StateWrapper.Xm8State);
				var selectedProfiles = profileHelper.GetSelProfiles(fragment.GetFilterModel());
				autoCompleteSuggestions.AddRange(selectedProfiles.Select(profile => new ProfileFilterRule(profile.ProfileCode, profileHelper)));

				//Statuses have their text added to the autocomplete list
				if (_activeFragment is CloudProjectListFragment)
				{
					autoCompleteSuggestions.AddRange(ProjectFilterModel.DefaultStatuses.Select(status => new StatusFilterRule(status)));
				}

				// Get the Project Insured Names and Project Codes from the currently Loaded Items
				var listModel = fragment.GetProjectListModel();
				var selectedProjects = listModel.ListItems.OfType<EstimateProjectListDisplayItem>();
				var insuredItems = selectedProjects
														.Where(item => !string.IsNullOrEmpty(item.InsuredName))
														.Select(item => item.InsuredName)
														.Distinct();
				var claimItems = selectedProjects
														.Where(item => !string.IsNullOrEmpty(item.ProjectCode))
														.Select(item => item.ProjectCode)
														.Distinct();
				autoCompleteSuggestions.AddRange(insuredItems.Select(name => new TextFilterRule(name)));
				autoCompleteSuggestions.AddRange(claimItems.Select(name => new TextFilterRule(name)));

				_autocompleteSuggestions = null;
				AddRulesToAutocomplete(autoCompleteSuggestions, updateAndShowDropDown);

				if (queryAutocompleteSuggestionsFromCloud)
				{
					_cancellationTokenSource?.Cancel();

					var handler = new Android.OS.Handler(Android.OS.Looper.MainLooper);
					handler.PostDelayed(() =>
					{
						if (_searchText == text)
						{
							RequestAutocompleteNamesAsync(text);
						}
					}, 1000);
				}
			}
		}

		/// <summary>
		/// Merges the new rules, skipping any already present, then keeps only the rules that are
		/// not active filters and whose names contain the text, ignoring case. The result is
		/// sorted, and the dropdown lists the typed text first. For example, text "sm" with "Smith"
		/// and "Jones" gives "sm", "Smith". It does nothing without a filterable fragment.
		/// </summary>
		void AddRulesToAutocomplete(List<FilterRule> rules, bool updateAndShowDropDown)
		{
			if (_activeFragment is IFilterRuleStorage fragment && _searchText != null)
			{
				// autocomplete
				_autocompleteSuggestions = _autocompleteSuggestions ?? new List<FilterRule>();

				// Add all items to the autocomplete suggestions except for items already present
				_autocompleteSuggestions.AddRange(rules.Where(rule => !_autocompleteSuggestions.Contains(rule)));

				// remove any item that is already a filter or does not contain the entered text
				_autocompleteSuggestions = _autocompleteSuggestions.Where(rule =>
						fragment.GetActiveFilterRules().Find(rule.Equals) == null &&
						rule.DisplayName.ToLower().Contains(_searchText.ToLower())).ToList();

				_autocompleteSuggestions.Sort();

				if (updateAndShowDropDown)
				{
					// the entered text comes first, followed by the matching suggestions
					var suggestions = _autocompleteSuggestions.Select(item => item.DisplayName).ToList();
					suggestions.Insert(0, _searchText);
					_chipInputView?.SetDropDownItems(_searchText, suggestions);
				}
			}
		}

		/// <summary>
		/// Ignores empty text. A suggestion whose name matches ignoring case is reused and added to
		/// the model. Otherwise a text rule is made and the text is added as a search string. The
		/// chip is logged, drawn and applied, then the keyboard is hidden.
		/// </summary>
		void AddSearchTextChip(string text)
		{
			if (string.IsNullOrEmpty(text))
				return;

			var chip = _activeFragment as IFilterRuleStorage;

			var selectedRule = _autocompleteSuggestions?.Find(obj => obj.DisplayName.ToLower() == text.ToLower());
			if (selectedRule == null) // add a text rule to search the items in the list
			{
				selectedRule = new TextFilterRule(text);
				chip?.GetFilterModel()?.AddSearchString(text);
			}
			else
			{
				// Add the selected item to the model
				selectedRule.AddToModel(chip?.GetFilterModel());
			}

			ProjectLogger.CustomFilterChipAdded(GetListTypeForLogging(CurrentListType), selectedRule.Type.ToString(), text);

			//display chip
			AddChip(selectedRule);

			chip?.SaveApplyAndRefreshList();

			HideKeyboard();
		}

		#endregion

		#region Map Interface Handling
		/// <summary>
		/// Passes the tapped pin's key to the geocoder view model.
		/// </summary>
		public void OnMapProjectDisplayChanged(EstimateKeyPlus estKey)
		{
			_geocoderViewModel.ProjectPinTapped(estKey);
		}

		/// <summary>
		/// When the local list is showing, it edits the project directly and discards the task's
		/// outcome. Otherwise it selects the local list item and replaces the content with a new
		/// local list fragment launched in edit-on-map mode for this key.
		/// </summary>
		public void OnProjectClicked(EstimateKeyPlus estKey)
		{
			// cast directly to the list fragment in order to call its edit method
			var localProjectList = SupportFragmentManager.FindFragmentByTag(CurrentFragmentTag) as LocalProjectListFragment;
			if (localProjectList != null)
			{
				localProjectList.EditProjectAsync(estKey).ContinueWith(_ => { /* do nothing */ });
			}
			else
			{
				// force the use of the project list
				var projectListIndex = NavListItems.FindIndex(
					item => (item as FragmentNavigationItem)?.FragmentTag == "LocalProjectListFragment");

				UpdateNavListSelection(projectListIndex);
				CurrentFragmentTag = "LocalProjectListFragment";
				var transaction = SupportFragmentManager.BeginTransaction();
				var fragment = new LocalProjectListFragment(estKey, LocalProjectListFragment.LaunchType.EditProjectOnMap);
				transaction.Replace(Resource.Id.content_container, fragment, CurrentFragmentTag);
				transaction.Commit();

				_activeFragment = fragment;
			}
		}

		/// <summary>
		/// Marks the project as not shown on the map, so a failed lookup is not retried as a pin.
		/// </summary>
		public void OnAddressLookupFailed(EstimatePrimaryKey estKey)
		{
			ProjectProperties.SetIsShowingOnMap(estKey, false);
		}

		/// <summary>
		/// Does nothing in layouts without a map container. Showing runs the network check, which
		/// only warns or prompts, and adds the map fragment only if none exists. Hiding removes the
		/// fragment. Visibility is set after the commit.
		/// </summary>
		public void ShowMap(bool show)
		{
			// Return if there is no container to place the map/project pins
			if (_mapContainer == null)
			{
				return;
			}

			var transaction = SupportFragmentManager.BeginTransaction();

			if (show)
			{
				CheckNetworkConnection();
				if (SupportFragmentManager.FindFragmentByTag("EldeRex_maps_map_with_project_pins_fragment") == null)
				{
					transaction.Add(Resource.Id.content_container_map, new MapWithProjectPinsFragment(), "EldeRex_maps_map_with_project_pins_fragment");
				}
			}
			else
			{
				var mapFragment = SupportFragmentManager.FindFragmentByTag("EldeRex_maps_map_with_project_pins_fragment");
				if (mapFragment != null)
				{
					transaction.Remove(mapFragment);
				}
			}

			transaction.Commit();
			_mapContainer.Visibility = show ? ViewStates.Visible : ViewStates.Gone;
		}

		#endregion

		#region IActionBarTitleUpdater
		/// <summary>
		/// Refreshes the title from the active fragment instead of looking it up by tag.
		/// </summary>
		void IActionBarTitleUpdater.UpdateActionBarTitle()
		{
			UpdateSupportActionBarTitle(_activeFragment);
		}
		#endregion

		#region IDialogInterfaceOnClickListener

		/// <summary>
		/// Any button on a dialog that uses this listener simply closes it.
		/// </summary>
		public void OnClick(IDialogInterface dialog, int position)
		{
			dialog.Dismiss();
		}

		#endregion

		#region ILogoutHandler

		/// <summary>
		/// Posted to the UI thread because it can be reached from broadcast handling. It stops the
		/// estimate queue, marks the user as logged out and opens the login wizard; this activity
		/// is not finished here.
		/// </summary>
		public void Logout()
		{
			RunOnUiThread(() =>
			{
				IoCContainer.Instance.Resolve<IQueueManager<IEstimateQueueItem>>().StopQueue();

				// Go to the login activity
				Preferences.Instance.IsLoggedIn = false;
				Preferences.Instance.UserLoggedOut = true;
				StartActivity(new Intent(this, typeof(LoginWizardActivity)));
			});
		}

		#endregion

		#region ILoaderCallbacks
		/// <summary>
		/// The id is not checked, because only one loader, the notifications loader, is ever
		/// started.
		/// </summary>
		public Android.Support.V4.Content.Loader OnCreateLoader(int id, Bundle args)
		{
			return new NotificationsLoader(this);
		}

		/// <summary>
		/// Called when a previously created loader is being reset, and thus
		/// making its data unavailable.  The application should at this point
		/// remove any references it has to the Loader's data.
		/// </summary>
		/// <param name="loader">The Loader that is being reset.</param>
		public void OnLoaderReset(Android.Support.V4.Content.Loader loader)
		{
		}

		/// <summary>
		/// Called when a previously created loader has finished its load.
		/// </summary>
		/// <param name="loader">The Loader that has finished.</param>
		/// <param name="data">The data generated by the Loader.</param>
		public void OnLoadFinished(Android.Support.V4.Content.Loader loader, Java.Lang.Object data)
		{
			// The loader delivers a boxed bool; rebuilding the menu updates the notification icon.
			_unreadNotifications = (bool)data;
			InvalidateOptionsMenu();
		}
		#endregion

		#region VelroFenBroadcastReceiverListener

		/// <summary>
		/// Sends each broadcast to its handler by action. A push arrival sets the unread flag only
		/// when it carries an id and the flag is not already set, which avoids needless menu
		/// rebuilds. Permission results act only on this activity's request code, and speech
		/// recognition starts once record audio is granted.
		/// </summary>
		void VelroFenBroadcastReceiverListener.OnReceive(Context context, Intent intent)
		{
			if (intent.Action == LocalProjectListener.ProjectStarted)
			{
				HandleLocalProjectStarted(intent);
			}
			else if (intent.Action == LocalProjectListener.ProjectEnded)
			{
				HandleLocalProjectEnded(intent);
			}
			else if (intent.Action == LocalProjectListener.EstimateInQueueProgress)
			{
				/* progress of estimates in the queue is not shown on this list */
			}
			else if (intent.Action == LocalProjectListener.SucceededProcessingEstimate)
			{
				HandleLocalSucceededProcessingEstimate(intent);
			}
			else if (intent.Action == LocalProjectListener.QueueItemProcessed)
			{
				HandleQueueItemProcessed(intent);
			}
			else if (intent.Action == LocalProjectListener.ProjectAuthError)
			{
				HandleAuthError(intent);
			}
			else if (intent.Action == LocalProjectListener.ProjectMessageError)
			{
				HandleErrorMessage(intent);
			}
			else if (intent.Action == LocalProjectListener.ProjUpdatedWithNewCode)
			{
				HandleProjectUpdatedWithNewCode(intent);
			}
			else if (intent.Action == NotificationsFragment.PushNotificationArrival)
			{
				if (!string.IsNullOrEmpty(intent.GetStringExtra(NotificationsFragment.PushNotificationIdKey)) && (_unreadNotifications == false))
				{
					_unreadNotifications = true;
					InvalidateOptionsMenu();
				}
			}
			else if (intent.Action == XactPermissionResults.PermissionResultAction)
			{
				var results = (XactPermissionResults)intent.GetParcelableExtra("PermissionResult");
				if (results.RequestCode == PermissionRequestCode)
				{
					foreach (var result in results)
					{
						if (result.Permission == Android.Manifest.Permission.RecordAudio && result.IsPermissionGranted)
						{
							LaunchSpeechRecognition();
						}
					}
				}
			}
		}
		#endregion

		#region IPermissionHost

		/// <summary>
		/// The permission granter uses this activity to make its requests.
		/// </summary>
		public AppCompatActivity GetHostActivity()
		{
			return this;
		}

		/// <summary>
		/// Both permission callbacks rebroadcast, so results reach the receiver the same way
		/// whichever path delivers them.
		/// </summary>
		public void PermissionsResult(int requestCode, string[] permissions, Permission[] grantResults)
		{
			BroadcastResults(requestCode, permissions, grantResults);
		}

		#endregion

		#region ActivityCompat.IOnRequestPermissionsResultCallback

		public override void OnRequestPermissionsResult(int requestCode, string[] permissions,
			[GeneratedEnum] Permission[] grantResults)
		{
			BroadcastResults(requestCode, permissions, grantResults);
		}
		#endregion

		#region IDialogInterfaceOnDismissListener

		/// <summary>
		/// Restarting the loader reloads the unread state, so the notification icon is correct
		/// after the dialog closes.
		/// </summary>
		public void OnDismiss(IDialogInterface dialog)
		{
			//Once the dialog is closed, there  is information about unacked messages reset
			//so we need to update the  state of the notification icon
			Android.Support.V4.App.LoaderManager.GetInstance(this).RestartLoader(NotificationLoaderId, null, this);
		}

		#endregion

		#region IOnNotificationActionListener
		/// <summary>
		/// Opening goes through the edit view model, whose observers show the loading dialog and
		/// then the editor.
		/// </summary>
		public void OnProjectMessageAction(EstimateKeyPlus estKey)
		{
			OpenProject(estKey);
		}
		#endregion

		#region IMenuItemOnActionExpandListener
		/// <summary>
		/// Clears the text and removes the chips from the view; the filter model keeps the rules.
		/// It restores the themed toolbar colour, hides the keyboard and rebuilds the menu so the
		/// hidden items reappear.
		/// </summary>
		public bool OnMenuItemActionCollapse(IMenuItem item)
		{
			// Collapsing search
			// Clear All Text
			_chipInputView.Text = string.Empty;
			_isChipInputViewExpanded = false;
			RemoveFilterChips();

			var typedValue = new TypedValue();
			Theme.ResolveAttribute(Resource.Attribute.actionBarColor, typedValue, true);
			int color = typedValue.Data;
			_toolBar.SetBackgroundColor(new Color(color));

			HideKeyboard();
			InvalidateOptionsMenu();
			return true;
		}

		/// <summary>
		/// Redraws the chips from the filter model, restores the text and hides the other toolbar
		/// items. The keyboard is shown in a posted action so the expanded input can take focus.
		/// </summary>
		public bool OnMenuItemActionExpand(IMenuItem item)
		{
			// Expanding the Search
			_isChipInputViewExpanded = true;
			ApplyFilterChips();
			_chipInputView.Text = _searchText;
			_notificationItem?.SetVisible(false);
			_mapButtonItem?.SetVisible(false);
			_sortButton?.SetVisible(false);
			_refreshButtonItem?.SetVisible(false);

			_toolBar.SetBackgroundColor(Color.White);

			//Show keyboard after SearchView is fully expanded
			_chipInputView.Post(() =>
			{
				ShowKeyboard(_chipInputView.AutoComplete);

				_toolBar.SetCollapseButtonViewDrawable(this,
					Resource.Drawable.ic_arrow_back_24dp,
					Resource.Color.chip_default);
			});

			return true;
		}
		#endregion

		#region IChipInputViewListener
		/// <summary>
		/// Chips are matched by display name. All active rules with that name are removed, the
		/// matching generated rule is removed from the model, and the list is reapplied.
		/// </summary>
		public void OnChipClosed(string text)
		{
			if (_activeFragment is IFilterRuleStorage rulesStore)
			{
				var activeRules = rulesStore.GetActiveFilterRules();
				activeRules.RemoveAll(rule => rule.DisplayName.Equals(text));

				var profileHelper = new ProfileHelper(Preferences.Instance, Shared.Data.GlobalXm8StateWrapper.Xm8State);
				rulesStore.GetFilterModel().GenerateRules(profileHelper)
					.Find(rule => rule.DisplayName.Equals(text))?
					.RemoveFromModel(rulesStore.GetFilterModel());
				rulesStore.SaveApplyAndRefreshList();
			}
		}

		/// <summary>
		/// Empty text hides the clear button and cancels any cloud request. Otherwise suggestions
		/// are rebuilt and shown, with cloud names queried only while the cloud list is active.
		/// </summary>
		public void OnTextChanged(string text)
		{
			_searchText = text;

			if (string.IsNullOrEmpty(text))
			{
				_clearSearchText.Visibility = ViewStates.Gone;

				_cancellationTokenSource?.Cancel();
			}
			else
			{
				_clearSearchText.Visibility = ViewStates.Visible;

				GenerateAutocompleteSuggestions(_searchText, CurrentListType == SelectedListTypeIndex.CloudProjectList, true);
			}
		}

		public void OnActionKeyClicked(string text) => AddSearchTextChip(text);

		public void OnItemSelected(string text) => AddSearchTextChip(text);
		#endregion

		#region Android.Views.View.IOnClickListener
		/// <summary>
		/// The filter button opens the filter screen for the current list type. The microphone only
		/// requests permission; recognition starts when the granted result arrives in OnReceive.
		/// </summary>
		public void OnClick(View v)
		{
			if (v == _filterMenu)
			{
				var filterIntent = new Intent(this, typeof(ProjectFilterActivity));
				filterIntent.PutExtra("com.fendanex.jalterel.ProjectFilterActivity.ListType", (int)CurrentListType);
				StartActivity(filterIntent);
			}
			else if (v == _microphoneMenu)
			{
				_permissionGranter?.RequestPermission(Android.Manifest.Permission.RecordAudio, PermissionRequestCode);
			}
			else if (v == _clearSearchText)
			{
				_chipInputView.Text = string.Empty;
			}
		}
		#endregion

		/// <summary>
		/// Warns when there is no internet or prompts for a wifi bypass; either way the caller goes
		/// on without waiting.
		/// </summary>
		void CheckNetworkConnection()
		{
			if (NetworkConnectionState.Instance.HasDataConnection == NetworkConnectionStateBase.ConnectionFailure.NoInternet)
			{
				// Display the message saying there are no network connections
				var messageDlg = XactMessageDialogFragment.CreateDismissing(
					RS.WARNING, RS.ERROR_NO_NETWORK, RS.OK,
					null, null, null, true);
				messageDlg.Show(SupportFragmentManager, NoConnectionMessageDlgTag);
			}
			else if (NetworkConnectionState.Instance.WifiBypassNeeded())
			{
				NetworkConnectionState.Instance.PromptForWifiBypass(SupportFragmentManager, OnCheckBypassWifiHandler);
			}
		}

		#region IProjectFilterList implementation
		/// <summary>
		/// True while the search bar is expanded.
		/// </summary>
		public bool IsUserFiltering => _isChipInputViewExpanded;
		#endregion

		#region Help File downloader
		/// <summary>
		/// Maps each document to its handler and runs the network checks first; any other value is
		/// ignored.
		/// </summary>
		public void DownloadHelpFile(HelpFileDocs helpFile)
		{
			switch (helpFile)
			{
				case HelpFileDocs.LockBreakHelpDoc:
					CheckNetworkWiFi(WifiBypassHandler.LockBreakHelpDoc);
					break;
				case HelpFileDocs.LicenseAgreement:
					CheckNetworkWiFi(WifiBypassHandler.LicenseAgreementHelpDoc);
					break;
			}
		}
		#endregion
	}
}
