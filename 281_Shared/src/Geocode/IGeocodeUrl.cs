namespace Shared.Geocode
{
    /// <summary>
    /// Builds geocode request URLs.
    /// </summary>
    public interface IGeocodeUrl
    {
        /// <summary>
        /// Builds the request URL for a lookup by address or by location.
        /// </summary>
        string GetUrlForAddress(GeoAddress address);

        string GetUrlForLocation(GeoLocation location);
    }
}
