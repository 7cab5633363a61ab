/*
 * Runs a geocode lookup in two steps: the injected IGeocodeUrl builds the request URL for an
 * address or a location, and GetGeocodeResult fetches the JSON and hands it to the injected
 * response parser. Forward and reverse lookups differ only in how the URL is built.
 */
namespace Shared.Geocode
{
	public class GeocodeClient : IGeocodeClient
	{
		private IGeocodeResponseParser _responseParser;
		private IGeocodeUrl _geocodeUrl;

		public GeocodeClient(IGeocodeUrl url, IGeocodeResponseParser parser)
		{
			_responseParser = parser;
			_geocodeUrl = url;
		}

		public GeocodeResult GetGeoLocationForAddress(GeoAddress address)
		{
			string url = _geocodeUrl.GetUrlForAddress(address);

			return GetGeocodeResult(url);
		}

		public GeocodeResult GetAddressForGeoLocation(GeoLocation location)
		{
			string url = _geocodeUrl.GetUrlForLocation(location);

			return GetGeocodeResult(url);
		}

		private GeocodeResult GetGeocodeResult(string url)
		{
			string errorMessage = string.Empty;
			string json = GeocodeUtil.HttpGetJson(url, ref errorMessage);
			// A transport failure or a blank body becomes a SystemError result that carries the
			// error text, and the parser is not called. The error text is empty when the body was
			// only blank.
			if (string.IsNullOrWhiteSpace(json) || !string.IsNullOrEmpty(errorMessage))
			{
				return new GeocodeResult()
				{
					Status = GeocodeResultStatus.SystemError,
					ErrorMessage = errorMessage
				};
			}
			return _responseParser.ParseJsonResponse(json);
		}
	}
}
