/*
 * Converts CountryType values to and from ISO-style country codes and builds keys for ZIP-code
 * lookups. GetCode and GetFromCode work with three-letter codes, GetCode2 and GetFromCode2 with
 * two-letter codes, and all four map CountryType.All to "00". GetFromCode is the lenient reader,
 * accepting either length, the extra alias "UK" and any letter case, while GetFromCode2 needs an
 * exact upper-case two-letter code. IsUkFormat groups countries by format, and GetZipLookupKey
 * joins the three-letter code with a short ZIP prefix from GetZipLookupKeyZipcodeOnly.
 */
namespace Jalterel.Core.Project.Busi
{
    using Jalterel.Core.Pricelist.Busi;

    public class CountryCode
    {
        public static string GetCode(CountryType country)
        {
            // Three-letter form; Unknown and any unlisted value return an empty string, which
            // GetFromCode reads back as Unknown, so GetCode followed by GetFromCode gives back
            // every listed value.
            switch (country)
            {
                case CountryType.USA:
                    return "USA";
                case CountryType.Canada:
                    return "CAN";
                case CountryType.Ireland:
                    return "IRL";
                case CountryType.UnitedKingdom:
                    return "GBR";
                case CountryType.Netherlands:
                    return "NLD";
                case CountryType.France:
                    return "FRA";
                case CountryType.Belgium:
                    return "BEL";
                case CountryType.Germany:
                    return "DEU";
                case CountryType.Spain:
                    return "ESP";
                case CountryType.Brazil:
                    return "BRA";
                case CountryType.Australia:
                    return "AUS";
                case CountryType.NewZealand:
                    return "NZL";
                case CountryType.All:
                    return "00";
                default:
                    return string.Empty;
            }
        }
        
        public static CountryType GetFromCode(string code)
        {
            // ToUpper uses the current culture and throws on a null code; the two- and
            // three-letter forms share each case, and "UK" is accepted as a third spelling of the
            // United Kingdom.
            switch (code.ToUpper())
            {
                case "US":
                case "USA":
                    return CountryType.USA;
                case "CA":
                case "CAN":
                    return CountryType.Canada;
                case "IE":
                case "IRL":
                    return CountryType.Ireland;
                case "GB":
                case "GBR":
                case "UK":
                    return CountryType.UnitedKingdom;
                case "NL":
                case "NLD":
                    return CountryType.Netherlands; 
                case "FR":
                case "FRA":
                    return CountryType.France;
                case "BE":
                case "BEL":
                    return CountryType.Belgium;
                case "AU":
                case "AUS":
                    return CountryType.Australia;
                case "BR":
                case "BRA":
                    return CountryType.Brazil;
                case "DE":
                case "DEU":
                    return CountryType.Germany;
                case "NZ":
                case "NZL":
                    return CountryType.NewZealand;
                case "ES":
                case "ESP":
                    return CountryType.Spain;
                // "00" stands for all countries and is the value GetCode and GetCode2 write for
                // CountryType.All.
                case "00":
                    return CountryType.All;
                default: 
                    return CountryType.Unknown;
            }
        }

        public static CountryType GetFromCode2(string code)
        {
            // No upper-casing here, unlike GetFromCode: "us" or a three-letter code such as "USA"
            // gives Unknown, and a null code lands in the default branch.
            switch (code)
            {
                case "US":
                    return CountryType.USA;
                case "CA":
                    return CountryType.Canada;
                case "IE":
                    return CountryType.Ireland;
                case "GB":
                    return CountryType.UnitedKingdom;
                case "NL":
                    return CountryType.Netherlands;
                case "FR":
                    return CountryType.France;
                case "BE":
                    return CountryType.Belgium;
                case "AU":
                    return CountryType.Australia;
                case "BR":
                    return CountryType.Brazil;
                case "DE":
                    return CountryType.Germany;
                case "NZ":
                    return CountryType.NewZealand;
                case "ES":
                    return CountryType.Spain;
                case "00":
                    return CountryType.All;
                default:
                    return CountryType.Unknown;
            }
        }

        public static string GetCode2(CountryType country)
        {
            // Two-letter counterpart of GetCode, read back by GetFromCode2 or GetFromCode; Unknown
            // and unlisted values give an empty string.
            switch (country)
            {
                case CountryType.USA:
                    return "US";
                case CountryType.Canada:
                    return "CA";
                case CountryType.Ireland:
                    return "IE";
                case CountryType.UnitedKingdom:
                    return "GB";
                case CountryType.Netherlands:
                    return "NL";
                case CountryType.France:
                    return "FR";
                case CountryType.Belgium:
                    return "BE";
                case CountryType.Germany:
                    return "DE";
                case CountryType.Spain:
                    return "ES";
                case CountryType.Brazil:
                    return "BR";
                case CountryType.Australia:
                    return "AU";
                case CountryType.NewZealand:
                    return "NZ";
                case CountryType.All:
                    return "00";
                default:
                    return string.Empty;
            }
        }

        /// <summary>
        /// check to see if the country uses the UK-style format
        /// </summary>
        /// <param name="countryType">the country type to check</param>
        /// <returns>true if it is a UK-type country; false otherwise</returns>
        public static bool IsUkFormat(CountryType countryType)
        {    
            // Ten countries report true; USA, Canada, Unknown, All and any other value report
            // false.
            switch (countryType)
            {
                case CountryType.UnitedKingdom:
                case CountryType.Ireland:
                case CountryType.Netherlands:
                case CountryType.France:
                case CountryType.Belgium:
                case CountryType.Australia:
                case CountryType.Brazil:
                case CountryType.Germany:
                case CountryType.NewZealand:
                case CountryType.Spain:
                    return true;

                default:
                    return false;
            }
        }

        /// <summary>
        /// get the ZIP lookup key
        /// </summary>
        /// <param name="countryType">the country type of the zip code</param>
        /// <param name="zipCode">the zip code to look up</param>
        /// <returns>The 'key' version of the ZIP code</returns>
        public static string GetZipLookupKey(CountryType countryType, string zipCode)
        {
            // The country part is the three-letter code, or an empty string for Unknown, which
            // still leads the key when a ZIP code is given, e.g. "|1".
            string countryKey = GetCode(countryType);

            // With no ZIP code the key is just the country code, e.g. "CAN"; otherwise it is the
            // code, a pipe and the ZIP prefix, e.g. USA with "90210" gives "USA|90".
            if (string.IsNullOrEmpty(zipCode))
            {
                return countryKey;
            }
            else
            {
                return $"{countryKey}|{GetZipLookupKeyZipcodeOnly(countryType, zipCode)}";
            }
        }

        /// <summary>
        /// get the zipcode only part of the ZIP lookup key
        /// </summary>
        /// <param name="countryType">the country type of the zip code</param>
        /// <param name="zipCode">the zip code to look up</param>
        /// <returns>the zipcode only aspect of the 'key' version of the ZIP code </returns>
        public static string GetZipLookupKeyZipcodeOnly(CountryType countryType, string zipCode)
        {
            // A null or empty ZIP gives an empty prefix, which also keeps the indexing below from
            // failing.
            if (string.IsNullOrEmpty(zipCode))
            {
                return "";
            }

            // US keys use the first two characters; appending "0" first keeps Substring within
            // range for a one-character ZIP, e.g. "9" becomes "90", while "90210" gives "90".
            if (countryType == CountryType.USA)
            {
                return (zipCode + "0").Substring(0, 2);
            }
            else
            {
                // Every other country keys on the first character only, e.g. "SW1A 1AA" gives "S";
                // leading spaces are not trimmed.
                return zipCode[0].ToString();
            }
        }
    }
}
