/*
 * Receives the lat and lng values into private string fields through JsonProperty and exposes them
 * as doubles parsed with the invariant culture.
 */
using Newtonsoft.Json;
using System.Globalization;

namespace Shared.Geocode
{
	public class GoogleLocation
	{
		[JsonProperty]
		string lat;
		[JsonProperty]
		string lng;

		[JsonIgnore]
		public double Latitude
		{
			get
			{
				double latitude;
				if (double.TryParse(lat, NumberStyles.Float, CultureInfo.InvariantCulture, out latitude))
				{
					return latitude;
				}
				// A missing or unparseable value reads as 0, which looks the same as a real zero
				// coordinate.
				return 0d;
			}
		}

		[JsonIgnore]
		public double Longitude
		{
			get
			{
				double longitude;
				if (double.TryParse(lng, NumberStyles.Float, CultureInfo.InvariantCulture, out longitude))
				{
					return longitude;
				}
				return 0d;
			}
		}
	}
}
