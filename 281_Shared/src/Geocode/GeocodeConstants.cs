/*
 * Holds constants for building Google geocoding request URLs and handling address text.
 */
namespace Shared.Geocode
{
    /// <summary>
    /// Reusable constants for geocode URL parsing.
    /// </summary>
    public static class GeocodeConstants
    {
        /// <summary>
        /// {0} takes the address text. The template on the next line takes latitude in {0} and
        /// longitude in {1}.
        /// </summary>
        public const string GOOGLE_LATLNG_REQUEST_TEMPLATE = "https://maps.googleapis.com/maps/api/geocode/json?sensor=false&client=CLIENT_ID_PLACEHOLDER&address={0}";
        public const string GOOGLE_ADDRESS_REQUEST_TEMPLATE = "https://maps.googleapis.com/maps/api/geocode/json?sensor=false&client=CLIENT_ID_PLACEHOLDER&latlng={0},{1}";

        /// <summary>
        /// This template has five format slots and appends the signature as the final query
        /// parameter.
        /// </summary>
        public const string GOOGLE_ENCODED_URL_TEMPLATE = "{0}://{1}{2}{3}&signature={4}";
        public const string GOOGLE_HOST = "maps.googleapis.com";

        public const string SPACE = " ";
        public const string PLUS = "+";
        public const string COMMA = ",";
        
        public const string GOOGLE_VALBENIX_SIGNING_KEY = "SIGNING_KEY_PLACEHOLDER";
        public const string GOOGLE_VALBENIX_CLIENT_ID = "CLIENT_ID_PLACEHOLDER";
    }
}
