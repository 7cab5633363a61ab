/*
 * Models one element of the results array in a Google geocoding reply: its address components,
 * geometry and type list. Accuracy is derived from the first type, and the parser copies it into
 * GeocodeResult.
 */
using Newtonsoft.Json;
using System.Collections.Generic;

namespace Shared.Geocode
{
	public class GoogleResponseResult
	{
		public List<GoogleAddressComponent> address_components
		{
			get;
			set;
		}

		public GoogleGeometryComponent geometry
		{
			get;
			set;
		}

		public List<string> types
		{
			get;
			set;
		}

		[JsonIgnore]
		public GeocodeAccuracyLevel Accuracy
		{
			get
			{
				// An empty type list or an empty first entry gives None, and only the first type
				// is ever examined.
				if (types.Count == 0 || string.IsNullOrEmpty(types[0]))
				{
					return GeocodeAccuracyLevel.None;
				}
				var type = types[0];

				switch (type)
				{
					case "street_address":
						return GeocodeAccuracyLevel.Address;
					case "route":
						return GeocodeAccuracyLevel.Street;
					// Unlike the mapping in GoogleAddressComponent, this one knows intersection
					// but not street_number, so a result typed street_number gets None.
					case "intersection":
						return GeocodeAccuracyLevel.Intersection;
					case "sublocality":
					case "locality":
						return GeocodeAccuracyLevel.City;
					case "administrative_area_level_1":
						return GeocodeAccuracyLevel.State;
					case "administrative_area_level_2":
					case "administrative_area_level_3":
						return GeocodeAccuracyLevel.County;
					case "postal_code":
					case "postal_code_prefix":
						return GeocodeAccuracyLevel.PostalCode;
					case "country":
						return GeocodeAccuracyLevel.Country;
					default:
						return GeocodeAccuracyLevel.None;
				}
			}
		}
	}
}
