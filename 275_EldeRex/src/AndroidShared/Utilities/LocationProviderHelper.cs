/*
 * Obtains a high-accuracy location fix through the fused location client and reports it, or a
 * reason for failure, to a weakly held listener. StartListening replaces any earlier request,
 * registers this object as the callback on the main looper, and posts a repeating failure check on
 * a main-looper handler. Each check reports a failure if the LocationManager is gone or if both
 * the GPS and network providers are off. Otherwise it reposts itself until the timeout has
 * elapsed, then falls back to the last known location and stops listening.
 */
using System;
using System.Threading.Tasks;
using Android.Content;
using Android.Gms.Location;
using Android.Locations;
using Android.OS;
using Double = System.Double;

namespace EldeRex.AndroidShared.Utilities
{
    public class LocationProviderHelper : LocationCallback, ILocationProviderHelper
    {
        /// <summary>
        /// The listener and the LocationManager are held weakly so this helper does not keep them
        /// alive; each use fetches them again and tolerates null.
        /// </summary>
        private readonly WeakReference<ILocationUpdateListener> _listenerRef;
        private readonly WeakReference<LocationManager> _locationManagerRef;
        private readonly FusedLocationProviderClient _locationProviderClient;
        private readonly long _timeoutMilliseconds;

        private DateTime _listeningBeginTime;
        private Handler _failureCheckHandler;
        private int _failureCheckIntervalMilliseconds;

        public LocationProviderHelper(Context context, ILocationUpdateListener listener, long timeoutMilliseconds = 20000)
        {
            _locationProviderClient = LocationServices.GetFusedLocationProviderClient(context);
            _listenerRef = new WeakReference<ILocationUpdateListener>(listener);
            _locationManagerRef = new WeakReference<LocationManager>(context.GetSystemService(Context.LocationService) as LocationManager);
            _timeoutMilliseconds = timeoutMilliseconds;
        }

        public void StartListening(int checkIntervalMilliseconds = 2000,
            int fastestCheckIntervalMilliseconds = 500, int numUpdates = 1)
        {
            // Clears any earlier request and pending failure checks, so a repeated call does not
            // leave two sets of callbacks running.
            StopListening();

            LocationRequest locationRequest = LocationRequest.Create()
                // interval between standard update checks
                .SetInterval(checkIntervalMilliseconds)
                // fastest possible interval between standard update checks
                .SetFastestInterval(fastestCheckIntervalMilliseconds)
                // only get a single update
                .SetNumUpdates(numUpdates)
                // automatically kill the location provider after our timeout has expired
                .SetExpirationDuration(_timeoutMilliseconds)
                // because we need the exact location for project auto-naming, use high accuracy
                .SetPriority(LocationRequest.PriorityHighAccuracy);

            _locationProviderClient.RequestLocationUpdates(locationRequest, this, Looper.MainLooper);

            // Schedule a check for a possible failure
            _failureCheckIntervalMilliseconds = checkIntervalMilliseconds + 500;
            _failureCheckHandler = new Handler(Looper.MainLooper);
            // With the default 2000 ms update interval, a check runs every 2500 ms, which leaves
            // one update interval plus slack before the first check.
            _failureCheckHandler.PostDelayed(CheckForFailure, _failureCheckIntervalMilliseconds);

            // The timeout clock starts here, after the request and the first check are posted;
            // CheckForFailure measures elapsed time from this value.
            _listeningBeginTime = DateTime.Now;
        }

        public void StopListening()
        {
            // Passing null removes every pending CheckForFailure post on this handler.
            _failureCheckHandler?.RemoveCallbacksAndMessages(null);
            _locationProviderClient?.RemoveLocationUpdates(this);
            _locationProviderClient.FlushLocations();
        }

        public override void OnLocationResult(LocationResult result)
        {
            base.OnLocationResult(result);

            // Forwards the most recent location in the batch; a null result is passed on as null.
            GetLocationUpdateListener()?.OnLocationUpdate(result?.LastLocation);
        }

        private async Task GetLastLocationAsync()
        {
            // Called only on the timeout path: a null cached location is reported as a timed-out
            // request instead of an update.
            var lastLocation = await _locationProviderClient.GetLastLocationAsync();

            var listener = GetLocationUpdateListener();
            if (lastLocation == null)
            {
                listener?.OnLocationUpdateFailed(Shared.Res.RS.REQUEST_TIMED_OUT);
            }
            else
            {
                listener?.OnLocationUpdate(lastLocation);
            }
        }

        private void CheckForFailure()
        {
            var listener = GetLocationUpdateListener();
            if (listener == null)
            {
                // This object is no longer referenced and reported a location update, so there's no need to
                // listen anymore
                StopListening();
                return;
            }


            var locationManager = GetLocationManager();
            // A collected LocationManager ends checking with a generic failure and posts no
            // further check.
            if (locationManager == null)
            {
                listener.OnLocationUpdateFailed(Shared.Res.RS.UNABLE_TO_OBTAIN_CURRENT_LOCATION);
                return;
            }

            // With both the GPS and network providers disabled no fix can come, so the user is
            // asked to enable location services and checking stops.
            if (!locationManager.IsProviderEnabled(LocationManager.GpsProvider)
                && !locationManager.IsProviderEnabled(LocationManager.NetworkProvider))
            {
                listener.OnLocationUpdateFailed(Shared.Res.RS.ENABLE_LOCATION_SERVICES);
                return;
            }

            // A network error of some kind is assumed
            if (((DateTime.Now - _listeningBeginTime).TotalMilliseconds) >= _timeoutMilliseconds)
            {
                // We've timed out. Get the last known location. We'll stop listening once this is complete
                GetLastLocationAsync().ContinueWith(x =>
                {
                    // Runs after the last-location lookup finishes, whether or not it faulted, so
                    // the request and handler posts are cleared whenever the timeout path is
                    // taken.
                    StopListening();
                });
            }
            else
            {
                //keep checking indefinitely as long as we're waiting for the timeout
                _failureCheckHandler.PostDelayed(CheckForFailure, _failureCheckIntervalMilliseconds);
            }
        }

        private ILocationUpdateListener GetLocationUpdateListener()
        {
            // Returns null once the listener has been garbage-collected, which CheckForFailure
            // treats as a signal to stop.
            return _listenerRef.TryGetTarget(out var listener) ? listener : null;
        }

        private LocationManager GetLocationManager()
        {
            return _locationManagerRef.TryGetTarget(out var locationManager) ? locationManager : null;
        }
    }
}
