/*
 * Turns Google geocoding JSON into a GeocodeResult. It deserializes the reply, copies the status,
 * and stops early unless the status is Successful and at least one result exists. It then reads
 * only the first result: the geometry gives location and sensitivity, the types give accuracy, and
 * the address components fill a new GeoAddress. Country codes are rewritten through a fixed table
 * before they are stored on the address.
 */
using Newtonsoft.Json;
using System.Collections.Generic;

namespace Shared.Geocode
{
	public class GoogleResponseParser : IGeocodeResponseParser
	{
		public GeocodeResult ParseJsonResponse(string json)
		{
			GeocodeResult result = new GeocodeResult();
			GoogleResponse response = JsonConvert.DeserializeObject<GoogleResponse>(json);

			result.Status = response.Status;
			if (result.Status != GeocodeResultStatus.Successful)
			{
				return result;
			}

			var resultList = response.Results;
			// A Successful status with no results still returns, with Location and Address left
			// null.
			if (resultList == null || resultList.Count == 0)
			{
				return result;
			}

			GoogleGeometryComponent geo = resultList[0].geometry;
			ParseGoogleGeometryComponents(geo, ref result);

			result.Accuracy = resultList[0].Accuracy;

			List<GoogleAddressComponent> component = resultList[0].address_components;
			ParseGoogleAddressComponents(component, ref result);

			return result;
		}

		private void ParseGoogleGeometryComponents(GoogleGeometryComponent component, ref GeocodeResult result)
		{
			result.Sensitivity = component.Sensitivity;
			GoogleLocation loc = component.location;
			result.Location = new GeoLocation(loc.Latitude, loc.Longitude);
		}

		private void ParseGoogleAddressComponents(List<GoogleAddressComponent> components, ref GeocodeResult result)
		{
			GeoAddress address = new GeoAddress();
			// Components are applied in list order, so when two map to the same field, such as
			// sublocality and locality both becoming CityTown, the later one wins.
			foreach (var component in components)
			{
				ParseGoogleAddressComponent(component, ref address);
			}
			result.Address = address;
		}

		private void ParseGoogleAddressComponent(GoogleAddressComponent component, ref GeoAddress address)
		{
			string value = component.short_name;
			switch (component.ComponentType)
			{
				case GeocodeAccuracyLevel.Number:
					address.StreetNumber = value;
					break;
				case GeocodeAccuracyLevel.Address:
				// A whole street address and a route both fill Street1.
				case GeocodeAccuracyLevel.Street:
					address.Street1 = value;
					break;
				case GeocodeAccuracyLevel.City:
					address.CityTown = value;
					break;
				case GeocodeAccuracyLevel.PostalCode:
					address.PostalCode = value;
					break;
				case GeocodeAccuracyLevel.County:
					address.County = value;
					break;
				case GeocodeAccuracyLevel.State:
					address.StateProvince = value;
					break;
				case GeocodeAccuracyLevel.Country:
					address.Country = ConvertGeocodeCountry(value);
					break;
			}
		}

		private string ConvertGeocodeCountry(string geoCountryCode)
		{
			if (string.IsNullOrWhiteSpace(geoCountryCode))
			{
				return geoCountryCode;
			}
			string countryCode;
			// TryGetValue leaves countryCode null for a missing key, so a code outside the table
			// yields null, while blank input is returned unchanged. For example, "GB" becomes
			// "United Kingdom" and "US" becomes "USA".
			_countryCodeDictionary.TryGetValue(geoCountryCode, out countryCode);
			return countryCode;
		}

		private readonly IReadOnlyDictionary<string, string> _countryCodeDictionary = new Dictionary<string, string>()
		{
			{ "US" , "USA" },
			{ "AU" , "AUS" },
			{ "BE" , "BEL" },
			{ "BR" , "BRA" },
			{ "CA" , "CAN" },
			{ "FR" , "FRA" },
			{ "DE" , "DEU" },
			{ "IE" , "Republic of Ireland" },
			{ "NL" , "NLD" },
			{ "NZ" , "NZL" },
			{ "ES" , "ESP" },
			{ "GB" , "United Kingdom" }
		};
	}
}
