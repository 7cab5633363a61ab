namespace Jalterel.Core.Project.Extensions.Contact
{
    using System;
    using AddressParser;
    using Jalterel.Core.Project.Busi;
    using Jalterel.Core.Project.Calculations;
    using Jalterel.Core.Project.Contact;

    /// <summary>
    /// Address Document Extensions
    /// </summary>
    public static class AddressDocExtensions
    {
        /// <summary>
        /// This placeholder street line is added before a bare city/state/zip so that the
        /// full-address parser can recognise the line that follows it. The street it produces is
        /// then thrown away.
        /// </summary>
        private const string GENERIC_STREET = "500 N MAIN ST";

        /// <summary>
        /// Seperates full address lines into parts
        /// </summary>
        /// <param name="streetCityStateZip">string containing an address in the form {Street,City,State,Zip} OR {Street\nCity, State Zip}</param>
        /// <param name="street">holds the street result</param>
        /// <param name="city">holds the city result</param>
        /// <param name="state">holds the state result</param>
        /// <param name="zip">holds the zip result</param>
        /// <returns>true if the parse is successful</returns>
        public static bool ParseStreetCityStateZip(string streetCityStateZip, out string street, out string city, out string state, out string zip)
        {
            // A null parse result gives empty strings in every output and a return value of false.
            // A successful parse can still leave some parts empty.
            AddressParseResult result = new global::AddressParser.AddressParser().ParseAddress(streetCityStateZip);
            street = result?.StreetLine ?? string.Empty;
            city = result?.City ?? string.Empty;
            state = result?.State ?? string.Empty;
            zip = result?.Zip ?? string.Empty;

            return result != null;
        }

        /// <summary>
        /// Seperates City/State/Zip lines into parts
        /// </summary>
        /// <param name="cityStateZip">string containing an address in the form { City, State Zip}</param>
        /// <param name="city">holds the city result</param>
        /// <param name="state">holds the state result</param>
        /// <param name="zip">holds the zip result</param>
        /// <returns>true if the parse is successful</returns>
        public static bool ParseCityStateZip(string cityStateZip, out string city, out string state, out string zip)
        {
            string street;
            // The placeholder street and the caller's city/state/zip are joined with CRLF to match
            // the two-line {Street\nCity, State Zip} form the parser accepts.
            return ParseStreetCityStateZip(GENERIC_STREET + "\r\n" + cityStateZip, out street, out city, out state, out zip);
        }

        /// <summary>
        /// Returns a string in format of Formatted Street, Formatted CityStrateZip
        /// </summary>
        /// <param name="doc">IAddressDoc</param>
        /// <param name="delimiter">delimiter to use between lines</param>
        /// <returns>string in format of Formatted Street, Formatted CityStrateZip</returns>
        public static string StreetCityStatePostal(this IAddressDoc doc, string delimiter)
        {
            string streetCityStatePostal = string.Empty;
            bool streetsFound = false;

            // Street lines are always joined with ", " here, whatever delimiter is passed. The
            // delimiter is used only between the streets and the city/state/postal part.
            string strStreets = AddressDocExtensions.AllStreets(doc, ", ");
            if (strStreets.Length > 0)
            {
                streetCityStatePostal = strStreets;
                streetsFound = true;
            }

            // The delimiter is added only when there is street text, so an address with no street
            // starts directly with the city.
            if (streetsFound)
            {
                streetCityStatePostal += delimiter;
            }

            streetCityStatePostal += AddressDocExtensions.CityStatePostal(doc);

            return streetCityStatePostal;
        }

        /// <summary>
        /// Returns a string in format of Formatted Street, Formatted CityStrateZip
        /// </summary>
        /// <param name="doc">IAddressDoc</param>
        /// <param name="streetsDelimiter">delimiter to use between street lines</param>
        /// <param name="cityDelimiter">delimiter to use between with Formatted CityStrateZip</param>
        /// <returns>string in format of Formatted Street, Formatted CityStrateZip</returns>
        public static string StreetCityStatePostal(this IAddressDoc doc, string streetsDelimiter, string cityDelimiter)
        {
            string streetCityStatePostal = string.Empty;
            bool streetsFound = false;

            string strStreets = AddressDocExtensions.AllStreets(doc, streetsDelimiter);
            if (strStreets.Length > 0)
            {
                streetCityStatePostal = strStreets;
                streetsFound = true;
            }

            if (streetsFound)
            {
                streetCityStatePostal += cityDelimiter;
            }

            streetCityStatePostal += AddressDocExtensions.CityStatePostal(doc);
            return streetCityStatePostal;
        }

        /// <summary>
        /// Returns a concatenated string of Street, Street2, Street3, and compines them with 
        /// the delimiter
        /// </summary>
        /// <param name="doc">IAddressDoc</param>
        /// <param name="delimiter">string delimiter</param>
        /// <returns>string with all street fields, seperated by delimiter</returns>
        public static string AllStreets(this IAddressDoc doc, string delimiter)
        {
            return AddressDocExtensions.AllStreets(doc, delimiter, delimiter);
        }

        /// <summary>
        /// Returns a concatenated string of Street, Street2, and Street3 seperated with newline delimiters
        /// </summary>
        /// <param name="doc">IAddressDoc</param>
        /// <returns>A string of the address lines delimited by \n.</returns>
        public static string Streets(this IAddressDoc doc)
        {
            return doc.AllStreets("\n");
        }

        /// <summary>
        /// Returns a concatenated string of Street, Street2, and Street3 seperated by the given delimiters
        /// </summary>
        /// <param name="doc">IAddressDoc</param>
        /// <param name="delimiter1">The delimiter between the first and second element</param>
        /// <param name="delimiter2">The delimiter between the remaining elements</param>
        /// <returns>A string of the address lines delimited by the parameters</returns>
        public static string AllStreets(this IAddressDoc doc, string delimiter1, string delimiter2)
        {
            // Street2 and Street3 must not be null, because Trim is called on them. Street itself
            // is always included, even if it is empty.
            string streets = doc.Street2;
            string street3 = doc.Street3;

            string str = doc.Street;
            string delimiter = delimiter1;
            // Street2 and Street3 are added only when they contain more than whitespace.
            // delimiter2 is used only after Street2 has been added. For example, with ", " and " /
            // ", streets S, S2 and S3 give "S, S2 / S3", and S with S3 only gives "S, S3".
            if (streets.Trim().Length > 0)
            {
                str += delimiter + streets;
                delimiter = delimiter2;
            }
            if (street3.Trim().Length > 0)
            {
                str += delimiter + street3;
            }

            return str;
        }

        /// <summary>
        /// Returns whether the address document is empty
        /// </summary>
        /// <param name="doc">IAddressDoc</param>
        /// <returns>True if the address doc is empty, false otherwise</returns>
        public static bool IsAddressEmpty(this IAddressDoc doc)
        {
            var hasCoords = false;
            double coordVal;
            // Coordinates count only if they parse to a non-zero number. "0", "0.0" and text that
            // cannot be parsed are all treated as having no coordinates.
            if (double.TryParse(doc.Latitude ?? string.Empty, out coordVal))
            {
                hasCoords = !coordVal.Equals(0);
            }
            if (!hasCoords && double.TryParse(doc.Longitude ?? string.Empty, out coordVal))
            {
                hasCoords = !coordVal.Equals(0);
            }           

            // The address is empty when the street lines, city, postal code and county are all
            // blank, and the coordinates are either both blank or have no non-zero value. State is
            // not checked here, so an address with only a state is still empty.
            return ((doc.Street.Trim().Length == 0)
                && (doc.Street2.Trim().Length == 0)
                && (doc.Street3.Trim().Length == 0)
                && (doc.City.Trim().Length == 0)
                && (doc.PostalUnformatted().Trim().Length == 0)) &&
                ((doc.Latitude.Trim().Length == 0
                && doc.Longitude.Trim().Length == 0) 
                || !hasCoords)
                && (doc.County.Trim().Length == 0);
        }

        /// <summary>
        /// Returns whether the state is empty
        /// </summary>
        /// <param name="doc">IAddressDoc</param>
        /// <returns>True if the state is empty, false otherwise</returns>
        public static bool IsStateEmpty(this IAddressDoc doc)
        {
            return doc.State.Trim().Length == 0;
        }

        /// <summary>
        /// Returns a string with the City, State, and Formatted Postal code
        /// </summary>
        /// <param name="doc">IAddressDoc</param>
        /// <returns>City, State, and Formatted Postal code</returns>
        public static string CityStatePostal(this IAddressDoc doc)
        {
            string countyName = AddressDocExtensions.GetCountyDisplayName(doc);

            return AddressDocExtensions.FormatCityStatePostal(
                doc.City,
                doc.State,
                doc.Postal,
                countyName,
                doc.Format,
                doc.Country);
        }

        /// <summary>
        /// Returns a string with the State and Formatted Postal code
        /// </summary>
        /// <param name="doc">IAddressDoc</param>
        /// <returns>State and Formatted Postal code seperated by a comma</returns>
        public static string StatePostal(this IAddressDoc doc)
        {
            string result = string.Empty;
            bool foundStreetsOrCity = false;

            // Unlike other methods here, State and Postal are not trimmed, so a value of only
            // spaces still counts as present.
            if (doc.State.Length > 0)
            {
                result += doc.State;
                foundStreetsOrCity = true;
            }
            if (doc.Postal.Length > 0)
            {
                if (foundStreetsOrCity)
                {
                    result += ", ";
                }

                // The postal code is reformatted from its unformatted form, so the output follows
                // the current Format rather than whatever form the stored value is in.
                result += ZipCodeFormatting.FormatPostal(doc.Format, doc.PostalUnformatted());
            }

            return result;
        }

        /// <summary>
        /// Sets the postal code by formatting the passed unformatted postal code
        /// </summary>
        /// <param name="doc">IAddressDoc</param>
        /// <param name="unformatted">value to set as the postal code</param>
        public static void SetPostalUnformatted(this IAddressDoc doc, string unformatted)
        {
            // The value is stored formatted, so the current Format must be set before this call.
            // Changing Format afterwards does not reformat Postal.
            doc.Postal = ZipCodeFormatting.FormatPostal(doc.Format, unformatted);
        }

        /// <summary>
        /// Removes the formatting from the postal code
        /// </summary>
        /// <param name="doc">IAddressDoc</param>
        /// <returns>The unformatted postal code</returns>
        public static string PostalUnformatted(this IAddressDoc doc)
        {
            return ZipCodeFormatting.Unformatted(doc.Postal);
        }

        /// <summary>
        /// Returns whether the address is valid for a build type
        /// </summary>
        /// <param name="doc">IAddressDoc</param>
        /// <param name="buildType">the build type</param>
        /// <returns>true if the address is valid for the build type, false otherwise</returns>
        public static bool IsValidForXV(this IAddressDoc doc, int buildType)
        {
            // Build type 3 does not require a street or a city. Every build type still requires a
            // state and a valid postal code.
            if (buildType != 3)
            {
                if ((doc.Street.Length == 0) || (doc.City.Length == 0))
                {
                    return false;
                }
            }

            var strState = doc.State.Trim();
            var stateLength = strState.Length;
            // The state must have at least two characters after trimming.
            if ((strState.Length == 0) || (stateLength < 2))
            {
                return false;
            }

            if (AddressDocExtensions.IsPostalCodeValidForXV(doc.Postal, doc.Country) == false)
            {
                return false;
            }

            return true;
        }

        /// <summary>
        /// Checks if a Postal Code is valid for XactVoice Address
        /// </summary>
        /// <param name="postalCode">the Postal Code to check.</param>
        /// <param name="countryType">The country type</param>
        /// <returns></returns>
        public static bool IsPostalCodeValidForXV(string postalCode, CountryType countryType)
        {
            bool ret = true;
            if (countryType == CountryType.USA)
            {
                // For a US code with a '-', the part before the dash must have at least five
                // non-space characters, and the part after it must be either empty or at least
                // four characters. For example, "12345-" passes and "12345-12" fails. Only minimum
                // lengths are checked, not digits or maximum lengths.
                int SeperatorIndex = postalCode.IndexOf('-');
                if (SeperatorIndex > -1)
                {
                    if (postalCode.Substring(0, SeperatorIndex).Replace(" ", "").Length < 5)
                    {
                        ret = false;
                    }

                    if (ret == true)
                    {
                        var strZipFour = postalCode.Substring(SeperatorIndex);
                        strZipFour = strZipFour.Replace("-", "");
                        strZipFour = strZipFour.Replace(" ", "");

                        if ((strZipFour.Length != 0) && (strZipFour.Length < 4))
                        {
                            ret = false;
                        }
                    }
                }
                else 
                {
                    postalCode = postalCode.Replace(" ", "");
                    if (postalCode.Length < 5)
                    {
                        ret = false;
                    }
                }
            }
            else if (countryType == CountryType.Canada)
            {
                // A Canadian code needs at least six characters once spaces are removed, so "A1A
                // 1A1" passes.
                postalCode = postalCode.Replace(" ", "");
                if (postalCode.Length < 6)
                {
                    ret = false;
                }
            }
            else
            {
                // Any country other than the USA or Canada is always rejected.
                ret = false;
            }
            return ret;
        }

        /// <summary>
        /// Returns a string of street city state Formatted zip seperated by commas
        /// </summary>
        /// <param name="doc">IAddressDoc</param>
        /// <param name="includeCountry">whether to include country</param>
        /// <param name="translatedCountryName">string of the country name</param>
        /// <returns>string of street city state Formatted zip seperated by commas</returns>
        public static string FullyFormatted(this IAddressDoc doc, bool includeCountry, string translatedCountryName)
        {
            string result = string.Empty;
            bool foundStreetsOrCity = false;

            string streets = doc.AllStreets(", ");
            if (streets.Length > 0)
            {
                result += streets;
                foundStreetsOrCity = true;
            }

            // CityStatePostal may return an empty string, in which case no separator is added.
            string strCity = doc.CityStatePostal();
            if (strCity.Length > 0)
            {
                if (foundStreetsOrCity == true)
                {
                    result += ", ";
                }
                
                result += strCity;
                foundStreetsOrCity = true;
            }

            // translatedCountryName is added only when the country is known. The caller supplies
            // this text; it is not derived from Country.
            if (includeCountry && doc.Country != CountryType.Unknown)
            {
                if (foundStreetsOrCity == true)
                {
                    result += ", ";
                }

                result += translatedCountryName;
            }

            return result;
        }

        /// <summary>
        /// Gets a value indicating whether the address is valid for a roofing request.
        /// </summary>
        /// <param name="doc">The doc.</param>
        /// <returns></returns>
        public static bool IsValidForRoofingRequest(this IAddressDoc doc)
        {
            // At least one of the three street lines must be non-blank. Unlike IsValidForXV, this
            // method also requires city, state and postal, and it does not check the format of the
            // postal code.
            if (doc.Street.Trim().Length == 0 &&
                doc.Street2.Trim().Length == 0 &&
                doc.Street3.Trim().Length == 0)
            {
                return false;
            }

            if (doc.City.Trim().Length == 0 || doc.State.Trim().Length == 0 || doc.Postal.Trim().Length == 0)
            {
                return false;
            }

            return true;
        }

        /// <summary>
        /// Formats the city state postal.
        /// </summary>
        /// <param name="city">The city.</param>
        /// <param name="state">The state.</param>
        /// <param name="formattedPostal">The formatted postal code.</param>
        /// <param name="county">The county.</param>
        /// <param name="format">The format.</param>
        /// <param name="countryType">The country type.</param>
        /// <returns></returns>
        public static string FormatCityStatePostal(string city, string state, string formattedPostal, string county, AddressFormats format, CountryType countryType)
        {
            string result = string.Empty;
            string separator = ", ";

            // For countries that put the postcode first, the order is postal code, county, city,
            // joined with single spaces. For example, "1234 AB Holland Amsterdam". The postal code
            // is used exactly as given.
            if (AddressDocExtensions.PostCodeBeforeCity(countryType))
            {
                separator = " ";

                result = formattedPostal;
                result = AddressDocExtensions.AppendWithSeparator(result, county, separator);
                result = AddressDocExtensions.AppendWithSeparator(result, city, separator);
            }
            else
            {
                result = AddressDocExtensions.AppendWithSeparator(result, city, separator);
                // The NorthAmerica format shows the state, and other formats show the county instead. The
                // postal code is unformatted, reformatted and then joined with a space. For
                // example, "Provo, UT 84601".
                result = AddressDocExtensions.AppendWithSeparator(result, format == AddressFormats.NorthAmerica ? state : county, separator);
                result = AddressDocExtensions.AppendWithSeparator(result, ZipCodeFormatting.FormatPostal(format, ZipCodeFormatting.Unformatted(formattedPostal)), " ");
            }

            return result;
        }

        /// <summary>
        /// Appends to the current value, with the provided seperator
        /// </summary>
        /// <param name="current">current string</param>
        /// <param name="addition">appendation</param>
        /// <param name="seperator">the seperator between the string</param>
        /// <returns>a string of the two values, with separator</returns>
        internal static string AppendWithSeparator(string current, string addition, string seperator)
        {
            // Neither argument may be null. An empty argument is skipped without adding a
            // separator, so ("", "x", ", ") gives "x".
            if (current.Length > 0 && addition.Length > 0)
            {
                return current + seperator + addition;
            }

            return (current.Length <= 0) ? addition : current;
        }

        /// <summary>
        /// Returns whether the country uses post code before city code
        /// </summary>
        /// <param name="countryType">the country type to evaluate</param>
        /// <returns>true if the country uses post code before city, false otherwise</returns>
        public static bool PostCodeBeforeCity(CountryType countryType)
        {
            return (CountryType.Netherlands == countryType);
        }

        /// <summary>
        /// Returns whether the simple address fields are empty
        /// </summary>
        /// <param name="source">the address doc</param>
        /// <returns>true if the street, city, state and postal code are empty, false otherwise</returns>
        public static bool IsSimpleAddressEmpty(this IAddressDoc source)
        {
            return ((source.Street.Trim().Length == 0) &&
                    (source.City.Trim().Length == 0) &&
                    (source.State.Trim().Length == 0) &&
                    (source.PostalUnformatted().Trim().Length == 0));
        }

        /// <summary>
        /// Copies the passed in address to destination address doc
        /// </summary>
        /// <param name="source">The source address doc to copy</param>
        /// <param name="dest">the destination address doc to copy to</param>
        public static void CopyTo(this IAddressDoc source, IAddressDoc dest)
        {
            // Every field is copied, including the flags for coordinates and requested
            // coordinates. Copying Primary can leave more than one primary address in the
            // destination collection.
            dest.Type = source.Type;
            dest.SameAsType = source.SameAsType;
            dest.Format = source.Format;
            dest.Street = source.Street;
            dest.Street2 = source.Street2;
            dest.Street3 = source.Street3;
            dest.City = source.City;
            dest.County = source.County;
            dest.State = source.State;
            dest.Postal = source.Postal;
            dest.Country = source.Country;
            dest.Primary = source.Primary;
            dest.Latitude = source.Latitude;
            dest.Longitude = source.Longitude;
            dest.CoordinateChanged = source.CoordinateChanged;
            dest.MsrRequestedLat = source.MsrRequestedLat;
            dest.MsrRequestedLon = source.MsrRequestedLon;
            dest.HasMsrRequestedCoords = source.HasMsrRequestedCoords;
        }

        /// <summary>
        /// Checks if the address is missing any required items
        /// </summary>
        /// <param name="source">The address object.</param>
        /// <returns></returns>
        public static bool IsComplete(this IAddressDoc source)
        {
            // AllStreets with an empty delimiter joins the street lines directly. Only null or
            // empty values fail, so fields that contain only whitespace count as present.
            if (string.IsNullOrEmpty(source.AllStreets(string.Empty)) ||
                string.IsNullOrEmpty(source.City) ||
                string.IsNullOrEmpty(source.State) ||
                string.IsNullOrEmpty(source.Postal))
            {
                return false;
            }

            return true;
        }

        /// <summary>
        /// Compares the specified peer.
        /// </summary>
        /// <param name="source">The source.</param>
        /// <param name="peer">The peer.</param>
        /// <param name="compareType">if the Type should be compared</param>
        /// <param name="comparePrimary">if the Primary should be compared</param>
        /// <returns>0 if the addresses match, otherwise a non-zero value</returns>
        public static int Compare(this IAddressDoc source, IAddressDoc peer, bool compareType, bool comparePrimary)
        {
            if (compareType)
            {
                // Type is compared without regard to case. The result is the ordinal difference,
                // which can be used for ordering, but a Primary mismatch or any field mismatch
                // returns 1 in either direction.
                var typeSource = source.Type.ToUpper();
                var typePeer = peer.Type.ToUpper();
                var typeCompare = String.CompareOrdinal(typeSource, typePeer);
                if (typeCompare != 0)
                {
                    return typeCompare;
                }
            }

            if (comparePrimary)
            {
                if (source.Primary != peer.Primary)
                {
                    return 1;
                }
            }

            // Fields are compared exactly, including case and whitespace. Postal is compared in
            // its stored, formatted form. Format, the coordinates and the requested-coordinate
            // fields are ignored.
            if (
                (source.Street == peer.Street)
                && (source.Street2 == peer.Street2)
                && (source.Street3 == peer.Street3)
                && (source.City == peer.City)
                && (source.State == peer.State)
                && (source.Postal == peer.Postal)
                && (source.Country == peer.Country)
                && (source.County == peer.County))
            {
                return 0;
            }

            return 1;
        }

        /// <summary>
        /// Gets the display county name based on the abbreviation.
        /// </summary>
        /// <returns>The county name display string</returns>
        public static string GetCountyDisplayName(this IAddressDoc doc)
        {
            // If the county is a recognised abbreviation for the country, its full name is shown.
            // Otherwise the stored county text is shown unchanged.
            return State.GetStateNameFromAbbrev(doc.Country, doc.County) ?? doc.County;
        }

        /// <summary>
        /// Determines if the unformatted postal code passed in differs from
        /// the current (unformatted) postal code in the address.
        /// </summary>
        /// <param name="doc">The address.</param>
        /// <param name="unformattedPostal">The unformatted inbound postal code.</param>
        /// <returns></returns>
        public static bool IsUnformattedPostalCodeDifferent(this IAddressDoc doc, string unformattedPostal)
        {
            // The incoming value is formatted and then unformatted, so it is normalised the same
            // way as the stored postal code before the two are compared.
            return (ZipCodeFormatting.Unformatted(ZipCodeFormatting.FormatPostal(doc.Format, unformattedPostal)) != ZipCodeFormatting.Unformatted(doc.Postal));
        }
    }
}
