/*
 * Starts a location helper and, on its first update or failure, stops it and posts either the
 * address looked up for that location (as the address model's JSON) or an error message through
 * one-shot live events. StartListeningForLocationUpdate needs a context and must run before any
 * result can arrive. Each start drops the previous helper, so only one listens at a time.
 */
using Android.Arch.Lifecycle;
using Android.Content;
using Android.Locations;
using EldeRex.AndroidShared.LiveData;
using EldeRex.AndroidShared.Utilities;
using Shared.Res;

namespace EldeRex.Contacts
{
    /// <summary>
    /// Finds the address at the device's current location for the address editor: a located address
    /// is posted as the address model's JSON, a failure as its message.
    /// </summary>
    public class AddressEditorViewModel : ViewModel, ILocationUpdateListener
    {
        private readonly SingleLiveEvent<string> _locationUpdateSuccessful = new SingleLiveEvent<string>();
        private readonly SingleLiveEvent<string> _locationUpdateFailed = new SingleLiveEvent<string>();
        private ILocationProviderHelper _locationProviderHelper;

        public ILiveData<string> LocationUpdateSuccessful => _locationUpdateSuccessful;
        public ILiveData<string> LocationUpdateFailed => _locationUpdateFailed;

        public void StartListeningForLocationUpdate(Context context)
        {
            // Stopping first keeps a repeated start from leaving an earlier helper still
            // listening.
            StopListeningForLocationUpdate();
            _locationProviderHelper = new LocationProviderHelper(context, this);
            _locationProviderHelper.StartListening();
        }

        public async void OnLocationUpdate(Location location)
        {
            // Listening ends at the first fix, so only this location is looked up while the await
            // runs.
            StopListeningForLocationUpdate();
            var address = await GPSAddressUtil.GetCurrentAddressAsync(location);
            // When no address comes back, the generic message is posted on the same failure event
            // that carries the helper's errors.
            if (address != null)
                _locationUpdateSuccessful.PostValue(address.ToJsonString());
            else
                _locationUpdateFailed.PostValue(RS.UNABLE_TO_OBTAIN_CURRENT_LOCATION);
        }

        public void OnLocationUpdateFailed(string errorMessage)
        {
            StopListeningForLocationUpdate();
            _locationUpdateFailed.PostValue(errorMessage);
        }

        private void StopListeningForLocationUpdate()
        {
            _locationProviderHelper?.StopListening();
            _locationProviderHelper = null;
        }
    }
}
