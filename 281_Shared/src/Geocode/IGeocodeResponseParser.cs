namespace Shared.Geocode
{
    /// <summary>
    /// Parses a geocode service response.
    /// </summary>
    public interface IGeocodeResponseParser
    {
        /// <summary>
        /// Turns a geocode service's JSON reply into a result.
        /// </summary>
        GeocodeResult ParseJsonResponse(string json);
    }
}
