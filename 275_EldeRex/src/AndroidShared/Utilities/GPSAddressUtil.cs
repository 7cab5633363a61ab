/*
 * Converts between device locations and address models using a geocoding client.
 * GetCurrentAddressAsync reverse-geocodes a Location on a worker thread and returns a new model,
 * or null. GetLongitudeLatitude forward-geocodes a model synchronously and writes the coordinates
 * back into it as strings.
 */
using System.Threading.Tasks;
using Android.Locations;
using Shared.Geocode;
using Shared.Models;

namespace EldeRex.AndroidShared.Utilities
{
    public static class GPSAddressUtil
    {
        public static async Task<AddressModel> GetCurrentAddressAsync(Location location)
        {
            if (location == null)
            {
                return null;
            }

            // Obtains address via numeric latitude and longitude of device
            var curLoc = new GeoLocation(location.Latitude, location.Longitude);
            var geoClient = new GeocodeClient(new GoogleGeocodeUrl(), new GoogleResponseParser());
            // Task.Run moves the blocking lookup off the calling thread.
            var response = await Task.Run(() => geoClient.GetAddressForGeoLocation(curLoc));
            if (response.Status == GeocodeResultStatus.Successful)
            {
                // The constructor takes longitude before latitude. Both values come from
                // double.ToString, so they are formatted with the current culture.
                return new AddressModel(response.Address, location.Longitude.ToString(), location.Latitude.ToString());
            }

            // No results. Stick with previously defined address
            return null;
        }


        /// <summary>
        /// Blocks the calling thread during the lookup; on any unsuccessful status, the model's
        /// coordinates are left unchanged.
        /// </summary>
        public static void GetLongitudeLatitude(AddressModel addrModel)
        {
            var client = new GeocodeClient(new GoogleGeocodeUrl(), new GoogleResponseParser());
            var geoAddr = MakeGeoAddr(addrModel);
            var result = client.GetGeoLocationForAddress(geoAddr);
            if (result.Status == GeocodeResultStatus.Successful)
            {
                addrModel.Latitude = result.Location.Latitude.ToString();
                addrModel.Longitude = result.Location.Longitude.ToString();
            }
        }

        private static GeoAddress MakeGeoAddr(AddressModel addrModel)
        {
            // StateCounty fills both County and StateProvince; Country is the ToString text of
            // CountryType.
            return new GeoAddress
            {
                Country = addrModel.CountryType.ToString(),
                Street1 = addrModel.Street,
                Street2 = addrModel.Street2,
                CityTown = addrModel.City,
                County = addrModel.StateCounty,
                StateProvince = addrModel.StateCounty,
                PostalCode = addrModel.Postal
            };
        }
        
    }
}
