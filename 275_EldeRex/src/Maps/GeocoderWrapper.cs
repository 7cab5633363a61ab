/*
 * Turns an address into a map position with the Android Geocoder, and maps project statuses to
 * marker hues. GetLatLng returns null when the network is unavailable, no match is found or the
 * geocoder throws. Exceptions are logged as sensitive and not rethrown, so callers only need to
 * check for null.
 */
using Android.App;
using Android.Gms.Maps.Model;
using Android.Locations;
using Shared.IoC;
using Shared.Logging;
using System;
using Jalterel.Core.Project;
using ProjectStatus = Ixrerio.Data.ProjDoc.ProjectStatus;
using EldeRex.AndroidShared.Networking;

namespace EldeRex.Maps
{
    public static class GeocoderWrapper
    {
        public static LatLng GetLatLng(string address)
        {
            LatLng latLng = null;
            try
            {
                if (NetworkConnectionState.Instance.IsNetworkAvailable)
                {
                    var geocoder = new Geocoder(Application.Context);
                    // Asks for at most one match; the first result is the one used.
                    var addresses = geocoder.GetFromLocationName(address, 1);
                    if (addresses.Count > 0)
                    {
                        latLng = new LatLng(addresses[0].Latitude, addresses[0].Longitude);
                    }
                }
            }
            catch (Exception e)
            {
                var logger = IoCContainer.Instance.Resolve<IMobileLogger>();
                logger.Log(MessageLevel.Error, MessageSensitivity.Sensitive, $"Attempted to geocode Address: {address} got error {e}");
            }

            return latLng;
        }

        /// <summary>
        /// Closed gives green, New gives red, and every other status gives yellow.
        /// </summary>
        public static float ProjectStatusToColorFloat(ProjectStatus status)
        {
            switch (status)
            {
                case ProjectStatus.Closed:
                    return BitmapDescriptorFactory.HueGreen;
                case ProjectStatus.New:
                    return BitmapDescriptorFactory.HueRed;
                default:
                    return BitmapDescriptorFactory.HueYellow;
            }
        }
    }
}
