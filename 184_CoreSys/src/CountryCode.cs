/*
 * Converts CountryType values to and from three-letter codes, two-letter codes and culture names,
 * and builds short postal-code lookup keys. GetCode and GetCode2 go from the enum to text.
 * GetFromCode, GetFromCode2 and GetCountryTypeFromCultureCode go back; these three return UNKNOWN
 * for text they do not recognise. GetZipLookupKey(string, string) resolves the code with
 * GetFromCode, then uses GetCode for the key prefix, so two- and three-letter input give the same
 * key. IsUkFormat splits the known countries into two groups.
 */
using System;

namespace Core.Sys
{
    public static class CountryCode
    {
        /// <summary>
        /// Accepted only as extra input for UK by GetFromCode; no method returns it.
        /// </summary>
        public const string COUNTRY_UK_4 = "UK";

        /// <summary>
        /// Three-letter codes that GetCode returns and GetFromCode accepts; they also form the
        /// prefix of zip lookup keys.
        /// </summary>
        private const string COUNTRY_USA_3 = "USA", COUNTRY_CANADA_3 = "CAN", COUNTRY_IRELAND_3 = "IRL", COUNTRY_UK_3 = "GBR",
            COUNTRY_BELGIUM_3 = "BEL", COUNTRY_NETHERLANDS_3 = "NLD", COUNTRY_FRANCE_3 = "FRA", COUNTRY_GERMANY_3 = "DEU", 
            COUNTRY_SPAIN_3 = "ESP", COUNTRY_BRAZIL_3 = "BRA", COUNTRY_AUSTRALIA_3 = "AUS", COUNTRY_NEW_ZEALAND_3 = "NZL";
        /// <summary>
        /// Two-letter codes are used by GetCode2 and GetFromCode2 and are also accepted by
        /// GetFromCode; only the US, GB, AU and NZ constants are public.
        /// </summary>
        public const string COUNTRY_USA_2 = "US";

        private const string
            COUNTRY_CANADA_2 = "CA",
            COUNTRY_IRELAND_2 = "IE";

        public const string COUNTRY_UK_2 = "GB";

        private const string 
            COUNTRY_NETHERLANDS_2 = "NL", 
            COUNTRY_FRANCE_2 = "FR",
            COUNTRY_BELGIUM_2 = "BE",
            COUNTRY_GERMANY_2 = "DE",
            COUNTRY_SPAIN_2 = "ES",
            COUNTRY_BRAZIL_2 = "BR";
        public const string COUNTRY_AUSTRALIA_2 = "AU", COUNTRY_NEW_ZEALAND_2 = "NZ";

        /// <summary>
        /// UNKNOWN, or any value not listed, yields an empty string rather than null.
        /// </summary>
        [NotNull]
        public static string GetCode(CountryType country)
        {
            switch (country)
            {
                case CountryType.USA:
                    return COUNTRY_USA_3;

                case CountryType.CANADA:
                    return COUNTRY_CANADA_3;

                case CountryType.IRELAND:
                    return COUNTRY_IRELAND_3;

                case CountryType.UK:
                    return COUNTRY_UK_3;

                case CountryType.NETHERLANDS:
                    return COUNTRY_NETHERLANDS_3;

                case CountryType.FRANCE:
                    return COUNTRY_FRANCE_3;

                case CountryType.BELGIUM:
                    return COUNTRY_BELGIUM_3;

                case CountryType.GERMANY:
                    return COUNTRY_GERMANY_3;

                case CountryType.SPAIN:
                    return COUNTRY_SPAIN_3;

                case CountryType.BRAZIL:
                    return COUNTRY_BRAZIL_3;

                case CountryType.AUSTRALIA:
                    return COUNTRY_AUSTRALIA_3;

                case CountryType.NEW_ZEALAND:
                    return COUNTRY_NEW_ZEALAND_3;

                // Should never hit this case
                default:
                    return string.Empty;
            }
        }

        /// <summary>
        /// Upper-cases the input first, so "gb", "Gbr" and "uk" all give UK and "nzl" gives
        /// NEW_ZEALAND. A null code throws NullReferenceException from ToUpper.
        /// </summary>
        public static CountryType GetFromCode([NotNull] string code)
        {
            switch (code.ToUpper())
            {
                case COUNTRY_USA_2:
                case COUNTRY_USA_3:
                    return CountryType.USA;

                case COUNTRY_CANADA_2:
                case COUNTRY_CANADA_3:
                    return CountryType.CANADA;

                case COUNTRY_IRELAND_2:
                case COUNTRY_IRELAND_3:
                    return CountryType.IRELAND;

                case COUNTRY_UK_2:
                case COUNTRY_UK_3:
                case COUNTRY_UK_4:
                    return CountryType.UK;

                case COUNTRY_NETHERLANDS_2:
                case COUNTRY_NETHERLANDS_3:
                    return CountryType.NETHERLANDS;

                case COUNTRY_FRANCE_2:
                case COUNTRY_FRANCE_3:
                    return CountryType.FRANCE;

                case COUNTRY_BELGIUM_2:
                case COUNTRY_BELGIUM_3:
                    return CountryType.BELGIUM;

                case COUNTRY_AUSTRALIA_2:
                case COUNTRY_AUSTRALIA_3:
                    return CountryType.AUSTRALIA;

                case COUNTRY_BRAZIL_2:
                case COUNTRY_BRAZIL_3:
                    return CountryType.BRAZIL;

                case COUNTRY_GERMANY_2:
                case COUNTRY_GERMANY_3:
                    return CountryType.GERMANY;

                case COUNTRY_NEW_ZEALAND_2:
                case COUNTRY_NEW_ZEALAND_3:
                    return CountryType.NEW_ZEALAND;

                case COUNTRY_SPAIN_2:
                case COUNTRY_SPAIN_3:
                    return CountryType.SPAIN;

                // Should never hit this case
                default:
                    return CountryType.UNKNOWN;
            }
        }

        /// <summary>
        /// Exact match on two-letter codes only: "gb" and "GBR" both give UNKNOWN. A null code
        /// falls to the default branch instead of throwing.
        /// </summary>
        public static CountryType GetFromCode2(string code)
        {
            switch (code)
            {
                case COUNTRY_USA_2:
                    return CountryType.USA;

                case COUNTRY_CANADA_2:
                    return CountryType.CANADA;
                
                case COUNTRY_IRELAND_2:
                    return CountryType.IRELAND;

                case COUNTRY_UK_2:
                    return CountryType.UK;

                case COUNTRY_NETHERLANDS_2:
                    return CountryType.NETHERLANDS;

                case COUNTRY_FRANCE_2:
                    return CountryType.FRANCE;

                case COUNTRY_BELGIUM_2:
                    return CountryType.BELGIUM;

                case COUNTRY_AUSTRALIA_2:
                    return CountryType.AUSTRALIA;

                case COUNTRY_BRAZIL_2:
                    return CountryType.BRAZIL;

                case COUNTRY_GERMANY_2:
                    return CountryType.GERMANY;

                case COUNTRY_NEW_ZEALAND_2:
                    return CountryType.NEW_ZEALAND;

                case COUNTRY_SPAIN_2:
                    return CountryType.SPAIN;

                // Should never hit this case
                default:
                    return CountryType.UNKNOWN;
            }
        }

        /// <summary>
        /// Reverse of GetFromCode2; UNKNOWN gives an empty string.
        /// </summary>
        [NotNull]
        public static string GetCode2(CountryType country)
        {
            switch (country)
            {
                case CountryType.USA:
                    return COUNTRY_USA_2;

                case CountryType.CANADA:
                    return COUNTRY_CANADA_2;

                case CountryType.IRELAND:
                    return COUNTRY_IRELAND_2;

                case CountryType.UK:
                    return COUNTRY_UK_2;

                case CountryType.NETHERLANDS:
                    return COUNTRY_NETHERLANDS_2;

                case CountryType.FRANCE:
                    return COUNTRY_FRANCE_2;

                case CountryType.BELGIUM:
                    return COUNTRY_BELGIUM_2;

                case CountryType.GERMANY:
                    return COUNTRY_GERMANY_2;

                case CountryType.SPAIN:
                    return COUNTRY_SPAIN_2;

                case CountryType.BRAZIL:
                    return COUNTRY_BRAZIL_2;

                case CountryType.AUSTRALIA:
                    return COUNTRY_AUSTRALIA_2;

                case CountryType.NEW_ZEALAND:
                    return COUNTRY_NEW_ZEALAND_2;
                
                // Should never hit this case
                default:
                    return string.Empty;
            }
        }

        /// <summary>
        /// Matches exact, case-sensitive culture names. "es-MX" counts as USA, and both French and
        /// Dutch Belgium count as BELGIUM. Neutral names such as "en", or a different case such as
        /// "en-us", give UNKNOWN.
        /// </summary>
        public static CountryType GetCountryTypeFromCultureCode([NotNull] string code)
        {
            switch (code)
            {
                case "es-MX":
                case "en-US":
                    return CountryType.USA;
                case "fr-CA":
                case "en-CA":
                    return CountryType.CANADA;

                case @"en-IE":
                    return CountryType.IRELAND;

                case "en-GB":
                    return CountryType.UK;

                case "nl-NL":
                    return CountryType.NETHERLANDS;

                case "fr-FR":
                    return CountryType.FRANCE;

                case "nl-BE":
                case "fr-BE":
                    return CountryType.BELGIUM;

                case "en-AU":
                    return CountryType.AUSTRALIA;

                case @"pt-BR":
                    return CountryType.BRAZIL;

                case @"de-DE":
                    return CountryType.GERMANY;

                case "en-NZ":
                    return CountryType.NEW_ZEALAND;

                case @"es-ES":
                    return CountryType.SPAIN;
                
                // Should never hit this case
                default:
                    return CountryType.UNKNOWN;
            }
        }

        /// <summary>
        /// Returns true for every listed country except USA and Canada; UNKNOWN and unlisted values
        /// return false.
        /// </summary>
        public static bool IsUkFormat(CountryType countryType)
        {
            switch (countryType)
            {
                case CountryType.USA:
                    return false;

                case CountryType.CANADA:
                    return false;

                case CountryType.UNKNOWN:
                    return false;

                case CountryType.UK:
                case CountryType.IRELAND:
                case CountryType.NETHERLANDS:
                case CountryType.FRANCE:
                case CountryType.BELGIUM:
                case CountryType.GERMANY:
                case CountryType.SPAIN:
                case CountryType.BRAZIL:
                case CountryType.AUSTRALIA:
                case CountryType.NEW_ZEALAND:
                    return true;

                default:
                    return false;
            }

        }

        /// <summary>
        /// Example: USA with "90210" gives "USA|90", and UK with "SW1A" gives "GBR|S". With no zip
        /// code only the prefix is returned, and UNKNOWN gives an empty prefix, so "123" becomes
        /// "|1".
        /// </summary>
        public static string GetZipLookupKey(CountryType countryType, string zipCode)
        {
            var countryPrefix = CountryCode.GetCode(countryType);

            if (string.IsNullOrEmpty(zipCode))
                return countryPrefix;

            return string.Format("{0}|{1}", countryPrefix, GetZipLookupKeyZipcodeOnly(countryType, zipCode));
        }

        /// <summary>
        /// For USA the zip code is padded with "0" before taking two characters, so a one-character
        /// zip such as "9" gives "90" instead of throwing. Other countries use only the first
        /// character. The input is neither trimmed nor upper-cased.
        /// </summary>
        public static string GetZipLookupKeyZipcodeOnly(CountryType countryType, string zipCode)
        {
            if (string.IsNullOrEmpty(zipCode))
                return "";

            switch (countryType)
            {
                case CountryType.USA:
                    return (zipCode + "0").Substring(0, 2);

                default:
                    return zipCode.ToCharArray()[0].ToString();
            }
        }

        /// <summary>
        /// "US", "usa" and "USA" all build the same key. An unrecognised code becomes UNKNOWN and
        /// an empty prefix, and a null code throws inside GetFromCode.
        /// </summary>
        public static string GetZipLookupKey(string countryCode, string zipCode)
        {
            var country = CountryCode.GetFromCode(countryCode);
            return GetZipLookupKey(country, zipCode);
        }
    }
}
