/*
 * Resolves a project's map position and reports the outcome to observers through LiveData. Each
 * public entry point first loads the project's display item from the local database on a worker
 * thread. It then either uses the stored latitude and longitude or geocodes the primary address
 * through GeocoderWrapper. A geocoded position is saved back to the estimate table; a missing
 * address or a failed lookup raises ProjectGeocodeFailed and, when asked, posts an error message.
 * ProjectPinTapped also derives a pin hue from the project status once a position is known, and
 * every value is posted with PostValue so it can come from background threads.
 */
using System;
using Android.Gms.Maps.Model;
using Android.Arch.Lifecycle;
using System.Threading.Tasks;
using Ixrerio.Interface.ITables;
using Shared.Models;
using Shared.Res;
using Ixdalor.Helpers;
using EldeRex.AndroidShared.Utilities;
using EldeRex.AndroidShared.LiveData;
using EldeRex.AndroidShared.Networking;
using Shared.Data;

namespace EldeRex.Maps
{
    public class GeocoderViewModel : ViewModel
    {
        /// <summary>
        /// One-shot event carrying the key and hue of a pin whose colour should change after its
        /// project was placed.
        /// </summary>
        private SingleLiveEvent<ProjectPinData> _projectPinColorChanged = new SingleLiveEvent<ProjectPinData>();
        public ILiveData<ProjectPinData> ProjectPinColorChanged => _projectPinColorChanged;

        private SingleLiveEvent<EstimatePrimaryKey> _projectGeocodeFailed = new SingleLiveEvent<EstimatePrimaryKey>();
        public ILiveData<EstimatePrimaryKey> ProjectGeocodeFailed => _projectGeocodeFailed;

        /// <summary>
        /// A MutableLiveData rather than a SingleLiveEvent, holding the latest resolved position
        /// paired with its project key.
        /// </summary>
        private MutableLiveData<ProjectLatLng> _projectLatLng = new MutableLiveData<ProjectLatLng>();
        public ILiveData<ProjectLatLng> ProjectLatLng => _projectLatLng;

        /// <summary>
        /// Carries the resource string chosen by SetProjectLatLng when no position could be found.
        /// </summary>
        private SingleLiveEvent<string> _geocodeErrorMessage = new SingleLiveEvent<string>();
        public ILiveData<string> GeocodeErrorMessage => _geocodeErrorMessage;

        /// <summary>
        /// Returns at once; the outcome reaches callers only through the LiveData fields.
        /// </summary>
        public void ProjectPinTapped(EstimateKeyPlus estimateKey)
        {
            Task.Run(async () =>
            {
                var estimateDisplayItem = await GetEstimateDiplayItem(estimateKey);
                var latLng = await SetProjectLatLng(estimateKey, estimateDisplayItem);
                // Neither stored nor geocoded coordinates exist, so the project is flagged as not
                // shown on the map and no colour event is posted.
                if (latLng == null)
                {
                    ProjectProperties.SetIsShowingOnMap(estimateKey, false);
                    return;
                }

                // A Closed project gets a green hue, New red, and any other status yellow.
                var color = GeocoderWrapper.ProjectStatusToColorFloat(estimateDisplayItem.ProjectStatus);
                _projectPinColorChanged.PostValue(new ProjectPinData { EstKey = estimateKey, PinColor = color});
            });
        }

        /// <summary>
        /// Wraps the database read in Task.Run so it stays off the calling thread.
        /// </summary>
        private async Task<EstimateProjectListDisplayItem> GetEstimateDiplayItem(EstimatePrimaryKey estimateKey)
        {
            return await Task.Run(() =>
            {
                return LocalProjectListModel.CreateListDisplayItemFromDatabase(estimateKey);
            });
        }

        /// <summary>
        /// Same lookup as ProjectPinTapped, but with no pin colouring and with the error message
        /// suppressed.
        /// </summary>
        public void SetProjectLatLng(EstimatePrimaryKey estimateKey)
        {
            Task.Run(async () =>
            {
                var estimateDisplayItem = await GetEstimateDiplayItem(estimateKey);
                await SetProjectLatLng(estimateKey, estimateDisplayItem, displayErrorMessages: false);
            });
        }

        /// <summary>
        /// Returns the position, or null when none was found.
        /// </summary>
        public async Task<LatLng> SetProjectLatLng(EstimatePrimaryKey estimateKey, EstimateProjectListDisplayItem estimateDisplayItem, bool displayErrorMessages = true)
        {
            LatLng latLng = null;
            // An empty address posts the failure event but does not return, so the checks below
            // still run.
            if (string.IsNullOrEmpty(estimateDisplayItem.PrimaryAddress))
            {
                _projectGeocodeFailed.PostValue(estimateKey);
            }

            // Stored coordinates take priority, so already-located projects cause no geocoder
            // call.
            if (estimateDisplayItem.HasLatLong)
            {
                latLng = new LatLng(estimateDisplayItem.PrimaryAddressLatitude, estimateDisplayItem.PrimaryAddressLongitude);
                _projectLatLng.PostValue(new ProjectLatLng(estimateKey, latLng));
            }
            else
            {
                latLng = await GetProjectLatLng(estimateKey, estimateDisplayItem.PrimaryAddress);
                if (latLng != null)
                {
                    // Only SaveLatLonToTable is used on this MapHelper instance.
                    var mapHelper = new MapHelper(null);
                    var estimate = GlobalXm8StateWrapper.Xm8State.Xm8Tables.Estimate;
                    // Uses the same save call and InvariantCulture argument as MapPinLoader.
                    mapHelper.SaveLatLonToTable(latLng.Latitude, latLng.Longitude, estimateKey, estimate, System.Globalization.CultureInfo.InvariantCulture);
                }
                else
                {
                    if (displayErrorMessages)
                    {
                        // With a network connection the map service is blamed; without one the
                        // no-network message is used.
                        var negativeResponseMessage = NetworkConnectionState.Instance.IsNetworkAvailable ? RS.MAP_SERVICE_FAILED_TO_RETURN_ADDRESS : RS.ERROR_NO_NETWORK;
                        _geocodeErrorMessage.PostValue(negativeResponseMessage);
                    }
                }
            }

            return latLng;
        }

        /// <summary>
        /// Geocodes on a worker thread, then posts either the position or a failure event for the
        /// key; returns null on failure.
        /// </summary>
        public async Task<LatLng> GetProjectLatLng(EstimatePrimaryKey estimateKey, string address)
        {
            var latLng = await Task.Run(() =>
            {
                return GeocoderWrapper.GetLatLng(address);
            });

            if (latLng != null)
            {
                _projectLatLng.PostValue(new ProjectLatLng(estimateKey, latLng));
            }
            else
            {
                _projectGeocodeFailed.PostValue(estimateKey);
            }

            return latLng;
        }
    }

    public class ProjectLatLng
    {
        public EstimatePrimaryKey EstimateKey { get; }
        public LatLng LatLng { get; }

        public ProjectLatLng(EstimatePrimaryKey estimateKey, LatLng latLng)
        {
            EstimateKey = estimateKey;
            LatLng = latLng;
        }
    }
}
