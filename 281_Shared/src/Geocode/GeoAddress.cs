/*
 * Holds a postal address as separate string parts and converts it in both directions. Outward, it
 * builds a comma-joined line, a spaced copy of that line, or a URL-encoded query value. Inward, it
 * parses free text by trying the AddressParser library first and, when that returns null,
 * splitting the text on commas. Both parsing routes end in FromStringArray, which assigns street,
 * city, state and postal code by position. Every field starts as an empty string, and the string
 * builders rely on this when they call Trim.
 */
using System;
using System.Text;
using System.Web;
using AddressParser;

namespace Shared.Geocode
{
	public class GeoAddress
	{
		public string StreetNumber
		{
			get
			{
				return _streetNumber;
			}
			set
			{
				_streetNumber = value;
			}
		}

		public string Street1
		{
			get
			{
				return _street1;
			}
			set
			{
				_street1 = value;
			}
		}

		public string Street2
		{
			get
			{
				return _street2;
			}
			set
			{
				_street2 = value;
			}
		}

		public string Street3
		{
			get
			{
				return _street3;
			}
			set
			{
				_street3 = value;
			}
		}

		public string CityTown
		{
			get
			{
				return _cityTown;
			}
			set
			{
				_cityTown = value;
			}
		}

		public string County
		{
			get
			{
				return _county;
			}
			set
			{
				_county = value;
			}
		}

		public string IsoCountryCode
		{
			get
			{
				return _isoCountryCode;
			}
			set
			{
				_isoCountryCode = value;
			}
		}

		public string StateProvince
		{
			get
			{
				return _stateProvice;
			}
			set
			{
				_stateProvice = value;
			}
		}

		public string Country
		{
			get
			{
				return _country;
			}
			set
			{
				// Comparisons are exact and case-sensitive. "The Netherlands" and "Netherlands"
				// become "Nederland", "Ireland" becomes "Republic of Ireland", and any other value
				// is stored unchanged.
				if (value == Netherlands || value == TheNetherlands)
				{
					_country = Nederland;
				}
				else if (value == Ireland)
				{
					_country = RepublicOfIreland;
				}
				else
				{
					_country = value;
				}
			}
		}

		public string PostalCode
		{
			get
			{
				return _postalCode;
			}
			set
			{
				_postalCode = value;
			}
		}

		public string GetAddressString()
		{
			return GetAddressString(false);
		}

		/// <summary>
		/// Joins the non-empty parts with bare commas, and a street number, when present, is put
		/// before Street1 with a space. For example, number "12", street "Main St", city
		/// "Springfield", state "IL" and postal "62701" give "12 Main St,Springfield,IL,62701".
		/// County and IsoCountryCode are never included, and Country only when includeCountry is
		/// true.
		/// </summary>
		public string GetAddressString(bool includeCountry)
		{
			StringBuilder builder = new StringBuilder();
			if (string.IsNullOrEmpty(_streetNumber))
			{
				builder.Append(_street1.Trim());
			}
			else
			{
				builder.Append(_streetNumber.Trim() + " " + _street1.Trim());
			}
			builder.Append(string.IsNullOrEmpty(_street2.Trim()) ? string.Empty : "," + _street2.Trim());
			builder.Append(string.IsNullOrEmpty(_street3.Trim()) ? string.Empty : "," + _street3.Trim());
			builder.Append(string.IsNullOrEmpty(_cityTown.Trim()) ? string.Empty : "," + _cityTown.Trim());
			builder.Append(string.IsNullOrEmpty(_stateProvice.Trim()) ? string.Empty : "," + _stateProvice.Trim());
			builder.Append(string.IsNullOrEmpty(_postalCode.Trim()) ? string.Empty : "," + _postalCode.Trim());
			if(includeCountry)
			{
				builder.Append(string.IsNullOrEmpty(_country.Trim()) ? string.Empty : "," + _country.Trim());
			}
			return builder.ToString().Trim();
		}

		public string GetAddressStringSpaced(bool includeCountry = false)
		{
			// Adds a space after every comma, including any comma inside a field, so the example
			// above becomes "12 Main St, Springfield, IL, 62701".
			return GetAddressString(includeCountry).Replace(",", "," + " ");
		}

		public string GetUrlEncodedAddress()
		{
			return GetUrlEncodedAddress(false);
		}

		public string GetUrlEncodedAddress(bool includeCountry)
		{
			string address = GetAddressString(includeCountry);
			// Encodes the whole comma-joined line as one query value, so commas and spaces are
			// escaped for a URL.
			return HttpUtility.UrlEncode(address);
		}

		/// <summary>
		/// Once the parser returns a non-null result, that result is used and the comma split is
		/// not tried.
		/// </summary>
		public static GeoAddress FromString(string addressString)
		{
			var parser = new global::AddressParser.AddressParser();
			AddressParseResult result = parser.ParseAddress(addressString);
			if (result != null)
			{
				return FromAddressParserResult(result);
			}
			string[] items = addressString.Split(',');
            try
            {
                return FromStringArray(items);
            }
            catch (Exception)
            {
            }
            // Reached only when FromStringArray threw. The exception is discarded, only the input
            // text goes to the console, and the method returns null.
            System.Console.WriteLine(string.Format("Could not parse address from string: {0}", addressString));
			return null;
		}

		private static GeoAddress FromAddressParserResult(AddressParseResult result)
		{
			// A two-character state is passed as its own third item, so FromStringArray stores it
			// as StateProvince and takes the zip from the fourth item. Otherwise only street, city
			// and zip are passed, and the three-item rule below stores the zip as PostalCode.
			if (result.State != null && result.State.Trim().Length == 2)
			{
				return FromStringArray(result.StreetLine,
					result.City,
					result.State,
					result.Zip);
			}
			// The 3rd parameter is StateProvince and has been omitted for
			// ease of reading.
			return FromStringArray(result.StreetLine,
				result.City,
				result.Zip);
		}

		/// <summary>
		/// Assigns items by position: item 0 is Street1, item 1 is CityTown, item 2 holds a state
		/// and/or postal code, and item 3 is a postal code used only when item 2 set none. Null or
		/// empty items are skipped, so the matching properties keep their empty defaults.
		/// StreetNumber is never set here, so a leading house number stays inside Street1.
		/// </summary>
		private static GeoAddress FromStringArray(params string[] array)
		{
			GeoAddress address = new GeoAddress();
			if (array.Length > 0 && !string.IsNullOrEmpty(array[0]))
			{
				address.Street1 = array[0].Trim();
			}
			if (array.Length > 1 && !string.IsNullOrEmpty(array[1]))
			{
				address.CityTown = array[1].Trim();
			}
			if (array.Length > 2 && !string.IsNullOrEmpty(array[2]))
			{
				// Splitting on spaces lets a combined item such as "CA 91024" be sorted. A
				// two-character first token is taken as the state; otherwise the order is read as
				// postal code, then state.
				string[] partString = array[2].Split(new char[] { ' ' }, StringSplitOptions.RemoveEmptyEntries);
				// Example 1: "CA 91024"
				if (partString.Length >= 2)
				{
					if (partString[0].Length == 2)
					{
						address.StateProvince = partString[0];
						address.PostalCode = partString[1];
					}
					else
					{
						address.PostalCode = partString[0];
						address.StateProvince = partString[1];
					}
				}
				// Example 2: "91024"
				// Example 3: "CA"
				else if (array.Length != 3 && array[2].Trim().Length == 2)
				{
					address.StateProvince = array[2].Trim();
				}
				else
				{
					address.PostalCode = array[2].Trim();
				}
			}
			// A postal code already found in item 2 wins over item 3. So items "CA" then "91024"
			// yield state CA and postal code 91024.
			if (string.IsNullOrEmpty(address.PostalCode) && array.Length > 3 && !string.IsNullOrEmpty(array[3]))
			{
				address.PostalCode = array[3].Trim();
			}

			return address;
		}

		/// <summary>
		/// Fields default to empty rather than null, so GetAddressString can call Trim on any part
		/// a caller never set.
		/// </summary>
		private string _streetNumber = string.Empty;
		private string _street1 = string.Empty;
		private string _street2 = string.Empty;
		private string _street3 = string.Empty;
		private string _cityTown = string.Empty;
		private string _county = string.Empty;
		private string _isoCountryCode = string.Empty;
		private string _stateProvice = string.Empty;
		private string _country = string.Empty;
		private string _postalCode = string.Empty;
		
		// AddressParse results in different values than what is preferred when querying the website.
		// Avoid the mismatch by forcing the values to be the same.
		private const string Netherlands = "Netherlands";
		private const string Nederland = "Nederland";
		private const string Ireland = "Ireland";
		private const string RepublicOfIreland = "Republic of Ireland";
		private const string TheNetherlands = "The Netherlands";

		public GeoAddress() { }
	}
}
