/*
 * Shows a Street View panorama for a location and switches to a map with a marker when no linked
 * panorama is found there. Only one of the two views is visible and asked for its async handle at
 * a time. When a handle arrives, its ready callback stores it and reapplies the current location.
 * SetLocation can therefore be called before or after the views are ready. The fragment forwards
 * lifecycle events to the embedded views and saves the mode, the location and the active view's
 * camera, so a recreated fragment reopens in the same state.
 */
using Android.Gms.Maps;
using Android.Gms.Maps.Model;
using Android.OS;
using Android.Support.V4.App;
using Android.Views;
using Android.Widget;
using Shared.Logging;


namespace EldeRex.Maps
{
	public class MapWithStreetViewFragment : Fragment, IOnStreetViewPanoramaReadyCallback, StreetViewPanorama.IOnStreetViewPanoramaChangeListener, IOnMapReadyCallback
	{
		public const string FragmentTag = "EldeRex_maps_map_with_street_view_fragment";
		private const string LatLngKey = "lat_lng";
		private const string UsingMapViewKey = "using_map_view";
		private const string StreetViewLocationKey = "street_view_location";
		private const string StreetViewCameraPositionKey = "street_view_camera_position";
		private const string MapViewCameraPositionKey = "map_view_camera_position";
		/// <summary>
		/// Duration in milliseconds for AnimateTo on the panorama camera.
		/// </summary>
		private const int StreetViewAnimationLength = 250;
		private const float StreetViewCameraDefault = 0f;
		private const float DefaultZoomLevel = 16f;

		private StreetViewPanoramaView _streetView;
		private StreetViewPanorama _panorama;
		private StreetViewPanoramaLocation _streetViewLocation;
		private StreetViewPanoramaCamera _streetViewCameraPosition;
		private MapView _mapView;
		private GoogleMap _googleMap;
		private ImageView _waitingView;
		private CameraPosition _mapViewCameraPosition;
		private LatLng _latLng;
		private bool _usingMapView;

		public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
		{
			var rootView = inflater.Inflate(Resource.Layout.map_with_street_view, container, false);
			_streetView = rootView.FindViewById<StreetViewPanoramaView>(Resource.Id.fragment_map_with_street_view_streetview);
			_mapView = rootView.FindViewById<MapView>(Resource.Id.fragment_map_with_street_view_mapview);
			_waitingView = rootView.FindViewById<ImageView>(Resource.Id.fragment_map_with_street_view_waiting_view);
			// Drawable alpha runs 0 to 255, so 90 leaves the waiting image mostly transparent.
			_waitingView.Drawable.Alpha = 90;

			// The embedded views need OnCreate before use; a null bundle means they restore
			// nothing themselves.
			_streetView.OnCreate(null);
			_mapView.OnCreate(null);

			_usingMapView = false;

			// The restored location and cameras are applied once a ready callback calls
			// ShowStreetView or CenterMapOnLocation.
			if (savedInstanceState != null)
			{
				_usingMapView = savedInstanceState.GetBoolean(UsingMapViewKey, false);
				_latLng = savedInstanceState.GetParcelable(LatLngKey) as LatLng;
				_streetViewLocation = savedInstanceState.GetParcelable(StreetViewLocationKey) as StreetViewPanoramaLocation;
				_streetViewCameraPosition = savedInstanceState.GetParcelable(StreetViewCameraPositionKey) as StreetViewPanoramaCamera;
				_mapViewCameraPosition = savedInstanceState.GetParcelable(MapViewCameraPositionKey) as CameraPosition;
			}

			_streetView.Visibility = _usingMapView ? ViewStates.Gone : ViewStates.Visible;
			_mapView.Visibility = _usingMapView ? ViewStates.Visible : ViewStates.Gone;

			if (_usingMapView)
			{
				_mapView.GetMapAsync(this);
			}
			else
			{
				_streetView.GetStreetViewPanoramaAsync(this);
			}

			return rootView;
		}

		public override void OnStart()
		{
			base.OnStart();
			_mapView.OnStart();
		}

		public override void OnResume()
		{
			base.OnResume();
			_streetView.OnResume();
			_mapView.OnResume();
		}

		public override void OnPause()
		{
			base.OnPause();
			_streetView.OnPause();
			_mapView.OnPause();
		}

		public override void OnStop()
		{
			base.OnStop();
			_mapView.OnStop();
		}

		public override void OnDestroy()
		{
			base.OnDestroy();
			_streetView.OnDestroy();
			_mapView.OnDestroy();
		}

		public override void OnSaveInstanceState(Bundle outState)
		{
			base.OnSaveInstanceState(outState);

			outState.PutBoolean(UsingMapViewKey, _usingMapView);

			if (_latLng != null)
			{
				outState.PutParcelable(LatLngKey, _latLng);
			}

			var streetViewLocation = _panorama?.Location;
			var streetViewCameraPosition = _panorama?.PanoramaCamera;

			// State is read from the live panorama, not the fields, so saving a restored fragment
			// before its panorama is ready writes no Street View state.
			if (!_usingMapView && streetViewLocation != null && streetViewCameraPosition != null)
			{
				outState.PutParcelable(StreetViewLocationKey, streetViewLocation);
				outState.PutParcelable(StreetViewCameraPositionKey, streetViewCameraPosition);
			}
			else
			{
				// Reached in map mode, or when the panorama has no location or camera yet; a null
				// map saves nothing.
				var mapViewCameraPosition = _googleMap?.CameraPosition;
				if (mapViewCameraPosition != null)
				{
					outState.PutParcelable(MapViewCameraPositionKey, mapViewCameraPosition);
				}
			}
		}

		public void SetLocation(LatLng location)
		{
			// A new location drops the restored panorama and camera, so Street View opens at the
			// new point with a default camera. The same location keeps them.
			if (_latLng == null || !_latLng.Equals(location))
			{
				_streetViewLocation = null;
				_streetViewCameraPosition = null;
			}

			_latLng = location;

			// Each call does nothing until its view's handle exists; the ready callbacks call them
			// again.
			ShowStreetView();
			CenterMapOnLocation();
		}

		private void ShowStreetView()
		{
			if (_latLng != null && _panorama != null)
			{
				// Restored state moves to the saved panorama by its id, rather than the nearest
				// one to _latLng.
				if (_streetViewLocation != null && _streetViewCameraPosition != null)
				{
					_panorama.AnimateTo(_streetViewCameraPosition, StreetViewAnimationLength);
					_panorama.SetPosition(_streetViewLocation.PanoId);
				}
				else
				{
					// Copies the current camera, then sets tilt, zoom and bearing to 0 so the view
					// starts level and unzoomed.
					var cameraBuilder = new StreetViewPanoramaCamera.Builder(_panorama.PanoramaCamera);
					cameraBuilder.Tilt(StreetViewCameraDefault);
					cameraBuilder.Zoom(StreetViewCameraDefault);
					cameraBuilder.Bearing(StreetViewCameraDefault);
					_panorama.AnimateTo(cameraBuilder.Build(), StreetViewAnimationLength);
					_panorama.SetPosition(_latLng);
				}
			}
		}

		private void CenterMapOnLocation()
		{
			if (_latLng != null && _googleMap != null)
			{
				_googleMap.AddMarker(new MarkerOptions().SetPosition(_latLng));

				// A restored map camera wins over the default of zoom 16 centred on the location.
				var cameraUpdate = _mapViewCameraPosition == null
					? CameraUpdateFactory.NewLatLngZoom(_latLng, DefaultZoomLevel)
					: CameraUpdateFactory.NewCameraPosition(_mapViewCameraPosition);

				_googleMap.MoveCamera(cameraUpdate);
			}
		}

		private void HideMapWaitingView(bool animated = true)
		{
			if (animated)
			{
				// Fades over 600 ms, then sets Gone so the view takes no space once invisible.
				_waitingView.Animate().Alpha(0f).SetDuration(600).WithEndAction(new Java.Lang.Runnable(() =>
				{
					_waitingView.Visibility = ViewStates.Gone;
				}));
			}
			else
			{
				_waitingView.Visibility = ViewStates.Gone;
			}
		}

		public void OnStreetViewPanoramaReady(StreetViewPanorama panorama)
		{
			_panorama = panorama;
			_panorama.SetOnStreetViewPanoramaChangeListener(this);
			_panorama.StreetNamesEnabled = true;

			ShowStreetView();
		}

		public void OnStreetViewPanoramaChange(StreetViewPanoramaLocation location)
		{
			// A location with links means a usable panorama; null or no links switches to the map,
			// whose OnMapReady later hides the waiting view.
			if ((location != null) && location.Links != null)
			{
				_usingMapView = false;
				HideMapWaitingView(true);
			}
			else
			{
				_usingMapView = true;

				_streetView.Visibility = ViewStates.Gone;
				_mapView.Visibility = ViewStates.Visible;
				_mapView.GetMapAsync(this);
			}
		}

		public void OnMapReady(GoogleMap googleMap)
		{
			// Configures the map controls, removes the waiting image and shows the location once
			// the map handle exists.
			MapsLogger.MapLoaded();
			_googleMap = googleMap;
			_googleMap.UiSettings.CompassEnabled = true;
			_googleMap.SetIndoorEnabled(false);
			_googleMap.UiSettings.MapToolbarEnabled = false;
			_googleMap.UiSettings.MyLocationButtonEnabled = false;
			HideMapWaitingView();

			CenterMapOnLocation();
		}
	}
}
