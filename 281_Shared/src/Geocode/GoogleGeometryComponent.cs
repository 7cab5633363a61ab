/*
 * Holds the geometry part of a Google geocoding result and translates its location_type text into
 * a GeocodeSensitivity.
 */
using Newtonsoft.Json;

namespace Shared.Geocode
{
	public class GoogleGeometryComponent
	{
		public string location_type
		{
			get;
			set;
		}

		public GoogleLocation location
		{
			get;
			set;
		}

		[JsonIgnore]
		public GeocodeSensitivity Sensitivity
		{
			get
			{
				if (!string.IsNullOrEmpty(location_type))
				{
					switch (location_type)
					{
						case "ROOFTOP":
							return GeocodeSensitivity.Exact;
						case "RANGE_INTERPOLATED":
							return GeocodeSensitivity.Interpolated;
						case "GEOMETRIC_CENTER":
							return GeocodeSensitivity.GeometricCenter;
						case "APPROXIMATE":
							return GeocodeSensitivity.Approximate;
					}
					// A location_type outside the four known values reports None, the same as a
					// missing one.
					return GeocodeSensitivity.None;
				}
				return GeocodeSensitivity.None;
			}
		}
	}
}
