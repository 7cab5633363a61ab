/*
 * A mutable latitude/longitude pair, passed into reverse lookups and returned by forward ones.
 */
namespace Shared.Geocode
{
	public class GeoLocation
	{
		public double Latitude { get; set; }
		public double Longitude { get; set; }

		public GeoLocation(double latitude, double longitude)
		{
			this.Latitude = latitude;
			this.Longitude = longitude;
		}
	}
}
