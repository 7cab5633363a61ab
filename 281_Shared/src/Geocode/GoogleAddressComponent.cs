/*
 * Models one entry of the address_components array in a Google geocoding JSON reply, with
 * lowercase property names that Json.NET binds to the JSON keys. The derived ComponentType
 * classifies the entry so the response parser can decide which GeoAddress field receives
 * short_name.
 */
using Newtonsoft.Json;
using System.Collections.Generic;

namespace Shared.Geocode
{
	public class GoogleAddressComponent
	{
		public List<string> types
		{
			get;
			set;
		}

		public string short_name
		{
			get;
			set;
		}

		[JsonIgnore]
		public GeocodeAccuracyLevel ComponentType
		{
			get
			{
				if (types.Count == 0)
				{
					return GeocodeAccuracyLevel.None;
				}

				// Only the first listed type decides the level. Sublocality and locality both
				// count as City, and unknown types give None.
				switch(types[0])
				{
					case "street_number":
						return GeocodeAccuracyLevel.Number;
					case "street_address":
						return GeocodeAccuracyLevel.Address;
					case "route":
						return GeocodeAccuracyLevel.Street;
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
				}

				return GeocodeAccuracyLevel.None;
			}
		}
	}
}
