/*
 * A map fragment that places project pins on a map and fits the camera around them and the device
 * location. Three asynchronous inputs are coordinated: the map, which is requested only after the
 * Google API client connects; pin data from a support loader; and the fine-location permission
 * result, which arrives as a local broadcast. Pins that arrive before both the map and the
 * permission flow are ready are held in _pinData and drawn later. The progress flags are saved and
 * restored across recreation so a restored fragment skips the permission request and finishes any
 * interrupted camera fit.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Android;
using Android.App;
using Android.Content;
using Android.Gms.Common;
using Android.Gms.Common.Apis;
using Android.Gms.Location;
using Android.Gms.Maps;
using Android.Gms.Maps.Model;
using Android.Locations;
using Android.OS;
using Android.Support.V4.App;
using Android.Support.V4.Content;
using Android.Views;
using Shared.Logging;
using EldeRex.AndroidShared;
using EldeRex.AndroidShared.Dialogs;
using EldeRex.AndroidShared.Extensions;
using EldeRex.AndroidShared.Interfaces;
using EldeRex.AndroidShared.Permissions;
using EldeRex.AndroidShared.Services;
using EldeRex.AndroidShared.Utilities;
using EldeRex.ProjectLists;
using Ixrerio.Interface.ITables;
using Ixdalor.Helpers;
using static Android.Resource;
using static Android.Util.Log;
using static Android.Widget.Toast;
using Math = System.Math;
using LoaderManager = Android.Support.V4.App.LoaderManager;
using Shared.Res;

namespace EldeRex.Maps
{
	/// <summary>
	/// The host activity must implement IActionBarTitleUpdater and IProjectMapDisplayListener, or
	/// OnAttach throws; IPermissionHost is optional.
	/// </summary>
	public class MapWithProjectPinsFragment : Android.Gms.Maps.SupportMapFragment,
		IOnMapReadyCallback,
		VelroFenBroadcastReceiverListener,
		IActionBarTitle,
		LoaderManager.ILoaderCallbacks,
		GoogleApiClient.IConnectionCallbacks,
		GoogleApiClient.IOnConnectionFailedListener,
		IPermissionRationalResultListener,
		GoogleMap.ICancelableCallback,
		IDialogInterfaceOnCancelListener
	{
		internal const string FragmentKey = "EldeRex_maps_map_with_project_pins_fragment";
		internal const int GoogleApiClientResolveErrorRequestCode = 2543;
		/// <summary>
		/// Passed as the padding argument of CameraUpdateFactory.NewLatLngBounds, so fitted pins
		/// keep this margin from the map edge.
		/// </summary>
		const int DefaultBoundsLevel = 50;
		const int PermissionRequestCode = 109;
		const int LoaderId = 137;
		const string MapLayerDialogTag = FragmentKey + ".MapLayerDialogTag";
		/// <summary>
		/// Keys for state written in OnSaveInstanceState and read back in OnCreate;
		/// CenterPinsInOnResumeKey carries _centerPinsInOnMapReady.
		/// </summary>
		const string LoaderFinishedKey = FragmentKey + ".LoaderFinished";
		const string PermissionRequestedKey = FragmentKey + ".PermissionRequested";
		const string PermissionGrantedKey = FragmentKey + ".PermissionGranted";
		const string CurrentLocationKey = FragmentKey + ".CurrentLocation";
		const string CenterPinsInOnResumeKey = FragmentKey + ".CenterPins";

		XactBroadcastReceiver _receiver;
		GeocoderViewModel _geocoderViewModel;
		IPermissionGranter _permissionGranter;
		IActionBarTitleUpdater _actionBarTitleUpdater;
		IProjectMapDisplayListener _projectPinTapListener;
		GoogleMap _googleMap;
		GoogleApiClient _googleApiClient;
		Location _currentLocation;
		/// <summary>
		/// Pins delivered before they could be drawn; set back to null once they are added.
		/// </summary>
		List<MapPinData> _pinData;
		/// <summary>
		/// True once a loaded pin set has been placed; while false, the next drawn load also fits
		/// the camera.
		/// </summary>
		bool _loaderFinished;
		/// <summary>
		/// Whether the location permission flow has completed; until it has, OnMapReady asks for
		/// permission instead of drawing pins.
		/// </summary>
		bool _permissionRequestFinished;
		bool _permissionGranted;
		/// <summary>
		/// Set when a camera fit starts and cleared in OnFinish, so a fit cut short by recreation
		/// is repeated in OnMapReady.
		/// </summary>
		bool _centerPinsInOnMapReady;
		/// <summary>
		/// Stops OnConnectionFailed from starting another resolution or error dialog once one has
		/// been shown.
		/// </summary>
		bool _resolvingError;
		/// <summary>
		/// Mirrors the markers on the map; cleared whenever _googleMap.Clear() removes them.
		/// </summary>
		readonly List<Marker> _markers = new List<Marker>();

		public override void OnAttach(Context context)
		{
			base.OnAttach(context);
			// Without an IPermissionHost no granter is created, and the permission request in
			// OnMapReady is skipped through the null-conditional call.
			RegisterPermissions(context as IPermissionHost);
			_actionBarTitleUpdater = context as IActionBarTitleUpdater;
			if (_actionBarTitleUpdater == null)
			{
				throw new Exception("Host Activity must implement IActionBarTitleUpdater");
			}
			_projectPinTapListener = context as IProjectMapDisplayListener;
			if (_projectPinTapListener == null)
			{
				throw new Exception("Host Activity must implement IProjectMapDisplayListener");
			}
			// Taken from the activity, so the fragment sees pin colour changes made elsewhere in
			// that activity.
			_geocoderViewModel = Activity.GetViewModel<GeocoderViewModel>();
		}

		public override void OnCreate(Bundle savedInstanceState)
		{
			base.OnCreate(savedInstanceState);
			// Built once per fragment, connected in OnStart and disconnected in OnStop;
			// OnConnected is what starts loading the map.
			_googleApiClient = new GoogleApiClient.Builder(Application.Context).AddApi(LocationServices.API).AddConnectionCallbacks(this).AddOnConnectionFailedListener(this).Build();
			_receiver = new XactBroadcastReceiver();
			HasOptionsMenu = true;

			// OnAttach has already run, so the title updater is set here.
			if (Preferences.Instance.SmallScreen)
			{
				_actionBarTitleUpdater?.UpdateActionBarTitle();
			}
			// Restoring these flags lets OnMapReady draw and recenter straight away instead of
			// asking for permission again.
			if (savedInstanceState != null)
			{
				_loaderFinished = savedInstanceState.GetBoolean(LoaderFinishedKey, false);
				_permissionRequestFinished = savedInstanceState.GetBoolean(PermissionRequestedKey, false);
				_permissionGranted = savedInstanceState.GetBoolean(PermissionGrantedKey, false);
				_currentLocation = savedInstanceState.GetParcelable(CurrentLocationKey) as Location;
				_centerPinsInOnMapReady = savedInstanceState.GetBoolean(CenterPinsInOnResumeKey, false);
			}
		}

		public override void OnStart()
		{
			base.OnStart();
			NavigationLogger.EnteredPage(NavigationPage.Maps);
			// Connection leads to OnConnected, then GetMapAsync, then OnMapReady.
			_googleApiClient.Connect();
			_receiver.SetListener(this);
			// Permission results are broadcast locally; the receiver forwards them to OnReceive.
			LocalBroadcastManager.GetInstance(Activity).RegisterReceiver(_receiver, new IntentFilter("PermissionResultAction"));
			_geocoderViewModel.ProjectPinColorChanged.Observe(this, OnProjectPinColorChanged);
			// Reattaches the layer handler to a choice dialog the FragmentManager restored;
			// RemoveDialogEvent in OnStop undoes it.
			RegisterDialogEvent();
		}

		public override void OnResume()
		{
			base.OnResume();
			if (GoogleApiAvailability.Instance.IsGooglePlayServicesAvailable(Activity) == Android.Gms.Common.ConnectionResult.Success)
			{
				// InitLoader reuses an existing loader and its last result, so resuming does not
				// force a reload.
				LoaderManager.GetInstance(this).InitLoader(LoaderId, null, this);
			}
		}

		public override void OnActivityResult(int requestCode, int resultCode, Intent data)
		{
			// Reconnects after the Play services resolution screen returns, whatever its result
			// code.
			if (requestCode == GoogleApiClientResolveErrorRequestCode)
			{
				_googleApiClient?.Connect();
			}
		}

		public override void OnStop()
		{
			base.OnStop();
			NavigationLogger.LeftPage(NavigationPage.Maps);
			_googleApiClient.Disconnect();
			LocalBroadcastManager.GetInstance(Activity).UnregisterReceiver(_receiver);
			_geocoderViewModel.ProjectPinColorChanged.RemoveObservers(this);
			RemoveDialogEvent();
		}

		public override void OnSaveInstanceState(Bundle outState)
		{
			base.OnSaveInstanceState(outState);
			outState.PutParcelable(CurrentLocationKey, _currentLocation);
			outState.PutBoolean(LoaderFinishedKey, _loaderFinished);
			outState.PutBoolean(PermissionRequestedKey, _permissionRequestFinished);
			outState.PutBoolean(PermissionGrantedKey, _permissionGranted);
			outState.PutBoolean(CenterPinsInOnResumeKey, _centerPinsInOnMapReady);
		}

		public override void OnDestroyView()
		{
			base.OnDestroyView();
			// OnMapReady removes the handler before adding it, so the subscription never doubles.
			if (_googleMap != null)
			{
				_googleMap.InfoWindowClick -= OnInfoWindowClickedHandler;
			}
		}

		public override void OnDetach()
		{
			base.OnDetach();
			_permissionGranter = null;
			_actionBarTitleUpdater = null;
			_projectPinTapListener = null;
		}

		public override void OnCreateOptionsMenu(IMenu menu, MenuInflater inflater)
		{
			inflater.Inflate(Resource.Menu.map_marker_menu, menu);
			if (Preferences.Instance.SmallScreen)
			{
				menu.FindItem(Resource.Id.menu_add_viewing_location).SetVisible(false);
				menu.FindItem(Resource.Id.menu_map_marker_search).SetVisible(false);
				menu.FindItem(Resource.Id.menu_search_location).SetVisible(false);
			}
			// These items need the map; OnMapReady calls InvalidateOptionsMenu after setting
			// _googleMap so they become visible.
			menu.FindItem(Resource.Id.menu_map_traffic)?.SetTitle(RS.TRAFFIC).SetVisible(_googleMap != null);
			menu.FindItem(Resource.Id.menu_map_center_markers)?.SetTitle(RS.ZOOM_TO_FIT_PINS).SetVisible(_googleMap != null);
			menu.FindItem(Resource.Id.menu_map_types)?.SetVisible(_googleMap != null);
			base.OnCreateOptionsMenu(menu, inflater);
		}

		public override bool OnOptionsItemSelected(IMenuItem item)
		{
			switch (item.ItemId)
			{
				case Resource.Id.menu_map_traffic:
					_googleMap.TrafficEnabled = !_googleMap.TrafficEnabled;
					return true;
				case Resource.Id.menu_map_center_markers:
					CenterMapOnAllMarkers();
					return true;
				case Resource.Id.menu_map_types:
					ShowSelectLayerDialog();
					return true;
				default:
					return base.OnOptionsItemSelected(item);
			}
		}

		#region IOnMapReadyCallback impl

		/// <summary>
		/// If the permission flow already finished, pending pins are drawn now; otherwise drawing
		/// waits for HandlePermissionResponseAsync.
		/// </summary>
		public void OnMapReady(GoogleMap googleMap)
		{
			MapsLogger.MapLoaded();
			_googleMap = googleMap;
			_googleMap.MapType = Preferences.Instance.MapType;
			_googleMap.InfoWindowClick -= OnInfoWindowClickedHandler;
			_googleMap.InfoWindowClick += OnInfoWindowClickedHandler;
			_googleMap.UiSettings.CompassEnabled = true;
			_googleMap.SetIndoorEnabled(false);
			Activity?.InvalidateOptionsMenu();
			if (_permissionRequestFinished)
			{
				UpdateLocationUi(_permissionGranted);
				AddMarkers(_pinData);

				// Non-null pending pins mean the loader finished first, so marking it done keeps a
				// later OnLoadFinished from refitting the camera.
				if (_pinData != null)
				{
					_loaderFinished = true;
				}
				_pinData = null;
				// Repeats a camera fit that began but never reached OnFinish.
				if (_centerPinsInOnMapReady)
				{
					CenterMapOnAllMarkers();
				}
			}
			else
			{
				_permissionGranter?.RequestPermission(Manifest.Permission.AccessFineLocation, PermissionRequestCode);
			}
		}

		#endregion

		#region VelroFenBroadcastReceiverListener impl

		public void OnReceive(Context context, Intent intent)
		{
			if (intent.Action == "PermissionResultAction")
			{
				HandlePermissionBroadcast(intent);
			}
		}

		#endregion

		#region IActionBarTitle impl

		public string Title => RS.MAP;
		public string ContentDescription => Resources.GetString(Resource.String.map_action_bar_title_description);

		#endregion

		#region LoaderManager.ILoaderCallbacks impl

		public Android.Support.V4.Content.Loader OnCreateLoader(int id, Bundle args)
		{
			// Reset so the coming result fits the camera once it is drawn.
			_loaderFinished = false;
			return new MapPinLoader(Activity);
		}

		public void OnLoaderReset(Android.Support.V4.Content.Loader loader)
		{
		}

		/// <summary>
		/// Loader data arrives wrapped in JavaObject. When the map and the permission flow are
		/// ready, every marker is replaced; otherwise the list is held for OnMapReady or
		/// HandlePermissionResponseAsync.
		/// </summary>
		public void OnLoadFinished(Android.Support.V4.Content.Loader loader, Java.Lang.Object data)
		{
			var pinData = (data as JavaObject<List<MapPinData>>)?.Value;
			if (_googleMap != null && _permissionRequestFinished)
			{
				_pinData = null;
				_googleMap.Clear();
				_markers.Clear();
				AddMarkers(pinData);
				// Fits only the first load after OnCreateLoader or a restart, not repeated
				// deliveries.
				if (!_loaderFinished)
				{
					CenterMapOnAllMarkers();
				}
				_loaderFinished = true;
			}
			else
			{
				_pinData = pinData;
			}
		}

		#endregion

		#region IPermissionRationalResultListener impl

		public void PermissionRationaleResult(string permission, bool positiveButtonClicked)
		{
			// Declining the rationale is handled as a denial, so pins are still drawn without a
			// location.
			if (permission == Manifest.Permission.AccessFineLocation && !positiveButtonClicked)
			{
				HandlePermissionResponseAsync(false);
			}
		}

		#endregion

		#region GoogleApiClient.IConnectionCallbacks impl

		public void OnConnected(Bundle connectionHint)
		{
			GetMapAsync(this);
		}

		public void OnConnectionSuspended(int cause)
		{
		}

		#endregion

		#region GoogleApiClient.IOnConnectionFailedListener impl

		public void OnConnectionFailed(Android.Gms.Common.ConnectionResult result)
		{
			// No new handling while a resolution is pending or the fragment is detached.
			if (_resolvingError || IsDetached)
				return;

			if (result.HasResolution)
			{
				try
				{
					_resolvingError = true;
					// The resolution result comes back to OnActivityResult with
					// GoogleApiClientResolveErrorRequestCode, which reconnects.
					result.StartResolutionForResult(Activity, GoogleApiClientResolveErrorRequestCode);
				}
				catch (global::Android.Content.IntentSender.SendIntentException)
				{
					_googleApiClient.Connect();
				}
			}
			else
			{
				// With no resolution, an error dialog is shown; cancelling it reaches
				// OnCancel(IDialogInterface), which reconnects.
				GoogleApiAvailability.Instance.GetErrorDialog(Activity, result.ErrorCode, 0, this)?.Show();
				_resolvingError = true;
			}
		}

		#endregion

		#region Android.Content.IDialogInterfaceOnCancelListener impl

		public void OnCancel(IDialogInterface dialog)
		{
			_resolvingError = true;
			_googleApiClient?.Connect();
		}

		#endregion

		#region GoogleMap.ICancelableCallback impl

		public void OnCancel()
		{
		}

		public void OnFinish()
		{
			// Called when the camera animation completes; the no-argument OnCancel leaves the flag
			// set, so OnMapReady refits later.
			_centerPinsInOnMapReady = false;
		}

		#endregion

		void RegisterPermissions(IPermissionHost permissionHost)
		{
			if (permissionHost != null)
			{
				_permissionGranter = new XactPermissionGranter();
				_permissionGranter.AttachPermissionHost(permissionHost);
				_permissionGranter.AttachPermissionRationalResultListener(this);
			}
		}

		void OnProjectPinColorChanged(ProjectPinData projectPinData)
		{
			// Ignored until the map exists and Play services are available.
			if (_googleMap == null || GoogleApiAvailability.Instance.IsGooglePlayServicesAvailable(Activity) != Android.Gms.Common.ConnectionResult.Success)
			{
				return;
			}
			var estKey = projectPinData.EstKey;
			var pinColor = projectPinData.PinColor;
			// Looks for a marker whose tag matches both the key and the colour. If one matches,
			// only its visibility changes; if none does, such as after a colour change, all
			// markers are cleared and the loader restarted, with _loaderFinished false so the
			// reload refits the camera.
			var marker = _markers.FirstOrDefault(m =>
			{
				var pinData = m.Tag as JavaObject<ProjectPinData>;
				return pinData?.Value.EstKey.CompareEstKeys(estKey) == 0 && pinData.Value.PinColor == pinColor;
			});
			if (marker != null)
			{
				IMapHelper mapHelper = new MapHelper(null);
				marker.Visible = mapHelper.ShouldShowProjectOnMap(estKey);
				CenterMapOnAllMarkers();
			}
			else
			{
				_googleMap.Clear();
				_markers.Clear();
				_loaderFinished = false;
				LoaderManager.GetInstance(this).RestartLoader(LoaderId, null, this);
			}
		}

		void OnInfoWindowClickedHandler(object sender, GoogleMap.InfoWindowClickEventArgs e)
		{
			// The tag set in AddMarkers supplies the key; it is null if the marker has no such
			// tag.
			var habitatRepo = (e.Marker.Tag as JavaObject<ProjectPinData>)?.Value.EstKey;
			_projectPinTapListener.OnProjectClicked(habitatRepo);
		}

		void HandlePermissionBroadcast(Intent intent)
		{
			// Only results for PermissionRequestCode are handled; other requests share the same
			// broadcast.
			var permissionResults = (XactPermissionResults)intent.GetParcelableExtra("PermissionResult");
			if (permissionResults.RequestCode == PermissionRequestCode)
			{
				// Granted only if the fine-location entry itself was granted.
				var permissionGranted = permissionResults.Any(result => result.Permission == Manifest.Permission.AccessFineLocation && result.IsPermissionGranted);
				// A changed grant marks the flow unfinished so HandlePermissionResponseAsync fits
				// the camera again. For example, going from denied to granted refits around the
				// newly fetched location.
				if (_permissionGranted != permissionGranted)
				{
					_permissionRequestFinished = false;
				}
				_permissionGranted = permissionGranted;
				HandlePermissionResponseAsync(_permissionGranted);
			}
		}

		/// <summary>
		/// Runs as async void from broadcasts and rationale results. _permissionRequestFinished is
		/// set last, so pins loaded during the await are held in _pinData and drawn after it.
		/// </summary>
		async void HandlePermissionResponseAsync(bool permissionGranted)
		{
			UpdateLocationUi(permissionGranted);
			if (permissionGranted)
			{
				_currentLocation = await GetLastLocationFromDeviceAsync();
			}
			AddMarkers(_pinData);
			if (_pinData != null)
			{
				_loaderFinished = true;
			}
			_pinData = null;
			// Fits the camera only on the first completion, and only once pins have been drawn.
			if (_loaderFinished && !_permissionRequestFinished)
			{
				CenterMapOnAllMarkers();
			}
			_permissionRequestFinished = true;
		}

		async System.Threading.Tasks.Task<Location> GetLastLocationFromDeviceAsync()
		{
			// The last location may be null when the device has no cached fix;
			// CenterMapOnAllMarkers copes with null.
			using (var fusedLocationProviderClient = LocationServices.GetFusedLocationProviderClient(Context))
			{
				return await fusedLocationProviderClient.GetLastLocationAsync();
			}
		}

		void UpdateLocationUi(bool locationPermissionGranted)
		{
			if (_googleMap != null)
			{
				// Tied to the permission result, since enabling the my-location layer needs
				// location permission.
				_googleMap.MyLocationEnabled = locationPermissionGranted;
				_googleMap.UiSettings.MyLocationButtonEnabled = locationPermissionGranted;
			}
		}

		void ShowSelectLayerDialog()
		{
			if (_googleMap == null)
			{
				return;
			}
			IMapHelper mapHelper = new MapHelper(null);
			string[] mapLayerStrings = mapHelper.GetMapLayerStrings();
			// Preselects the layer matching the current map type.
			int selectedItemIndex = mapHelper.GetMapLayerStringsIndexFromMapTypeConstant(_googleMap.MapType);
			var dialogFrag = XactChoiceDialogFragment.Create(null, mapLayerStrings, selectedItemIndex);
			dialogFrag.OnXactChoiceSelected += HandleLayerSelected;
			dialogFrag.Show(FragmentManager, MapLayerDialogTag);
		}

		void RegisterDialogEvent()
		{
			if (FragmentManager.FindFragmentByTag(MapLayerDialogTag) is XactChoiceDialogFragment xactChoiceDialogFragment)
			{
				xactChoiceDialogFragment.OnXactChoiceSelected += HandleLayerSelected;
			}
		}

		void RemoveDialogEvent()
		{
			if (FragmentManager.FindFragmentByTag(MapLayerDialogTag) is XactChoiceDialogFragment xactChoiceDialogFragment)
			{
				xactChoiceDialogFragment.OnXactChoiceSelected -= HandleLayerSelected;
			}
		}

		void HandleLayerSelected(XactChoiceDialogFragment sender, int selectedIndex, string profileLabel)
		{
			// One-shot: the handler removes itself after the first choice.
			sender.OnXactChoiceSelected -= HandleLayerSelected;
			if (_googleMap != null)
			{
				IMapHelper mapHelper = new MapHelper(null);
				int mapType = mapHelper.GetMapTypeConstantFromMapLayerString(profileLabel);
				_googleMap.MapType = mapType;
				// Saved so OnMapReady applies it the next time the map loads.
				Preferences.Instance.MapType = mapType;
			}
		}

		void AddMarkers(List<MapPinData> pins)
		{
			if (_googleMap == null || pins == null)
			{
				return;
			}
			IMapHelper mapHelper = new MapHelper(null);
			foreach (MapPinData pinData in pins)
			{
				var markerOptions = new MarkerOptions();
				markerOptions.SetPosition(new LatLng(pinData.Latitude, pinData.Longitude));
				markerOptions.SetTitle(pinData.DisplayName);
				markerOptions.SetSnippet(pinData.Address);
				// Hidden projects still get markers, so visibility can be toggled later without a
				// reload.
				markerOptions.Visible(mapHelper.ShouldShowProjectOnMap(pinData.EstKey));
				markerOptions.SetIcon(BitmapDescriptorFactory.DefaultMarker(pinData.MarkerColor));
				var marker = _googleMap.AddMarker(markerOptions);
				// The tag stores the key and colour used by the colour-change lookup, the click
				// handler and ShouldMarkerBeVisible.
				marker.Tag =
					new JavaObject<ProjectPinData>(
						new ProjectPinData { EstKey = pinData.EstKey, PinColor = pinData.MarkerColor });
				_markers.Add(marker);
			}
		}

		void CenterMapOnAllMarkers()
		{
			// LatLngBounds.Builder.Build throws with no points, so nothing happens when there is
			// no location and every marker is hidden.
			if (_currentLocation != null || _markers.Any(ShouldMarkerBeVisible))
			{
				var builder = new LatLngBounds.Builder();
				if (_currentLocation != null)
				{
					builder.Include(new LatLng(_currentLocation.Latitude, _currentLocation.Longitude));
				}
				foreach (var marker in _markers)
				{
					if (ShouldMarkerBeVisible(marker))
					{
						builder.Include(marker.Position);
					}
				}
				var cameraUpdate = CameraUpdateFactory.NewLatLngBounds(builder.Build(), DefaultBoundsLevel);
				// Set before animating so an interrupted animation leaves it true.
				_centerPinsInOnMapReady = true;
				_googleMap?.AnimateCamera(cameraUpdate, this);
			}
		}

		bool ShouldMarkerBeVisible(Marker marker)
		{
			// Visibility comes from MapHelper by key, not from the marker's current Visible value.
			IMapHelper mapHelper = new MapHelper(null);
			var estKey = (marker.Tag as JavaObject<ProjectPinData>)?.Value.EstKey;
			return mapHelper.ShouldShowProjectOnMap(estKey);
		}
	}

	/// <summary>
	/// Stored in marker tags and sent by ProjectPinColorChanged; PinColor is the hue given to
	/// BitmapDescriptorFactory.DefaultMarker.
	/// </summary>
	public class ProjectPinData
	{
		public EstimateKeyPlus EstKey { get; set; }
		public float PinColor { get; set; }
	}
}
