namespace Shared.Geocode
{
    /// <summary>
    /// Looks up geographic locations for addresses and addresses for locations.
    /// </summary>
    public interface IGeocodeClient
    {
        /// <summary>
        /// Both lookups are synchronous and report failure through the result's status.
        /// </summary>
        GeocodeResult GetGeoLocationForAddress(GeoAddress address);

        GeocodeResult GetAddressForGeoLocation(GeoLocation location);
    }
}
