/*
 * Translates between CountryType values and display names taken from the RS resource strings, and
 * turns loose user or file input into a CountryType. GetCountryFromArbitraryString is the general
 * entry point: it tries an exact enum name, then CountryCode.GetFromCode, then the localized names
 * matched by GetFromName, stopping at the first hit. GetName is the reverse of GetFromName, so a
 * country added to one switch needs a matching branch in the other and in CountryCode. The
 * remaining helpers classify a country as county-based or state-based and map a filter enum to a
 * three-letter code.
 */
namespace Jalterel.Core.Project.Busi
{
    using System;
    using Jalterel.Core.Pricelist.Busi;
    using Jalterel.Core.ResourceStrings.Data;

    public class Country
    {
        /// <summary>
        /// Returns the localized display name for a country; Unknown, All and any value not listed
        /// fall through to COUNTRY_UNKNOWN.
        /// </summary>
        public static string GetName(CountryType country)
        {
            switch (country)
            {
                case CountryType.USA:
                    return RS.COUNTRY_USA;
                case CountryType.Canada:
                    return RS.COUNTRY_CANADA;
                case CountryType.Ireland:
                    return RS.COUNTRY_IRELAND;
                case CountryType.UnitedKingdom:
                    return RS.COUNTRY_UK;
                case CountryType.France:
                    return RS.COUNTRY_FRANCE;
                case CountryType.Netherlands:
                    return RS.COUNTRY_NEDERLAND;
                case CountryType.Belgium:
                    return RS.COUNTRY_BELGIUM;
                case CountryType.Australia:
                    return RS.COUNTRY_AUSTRALIA;
                case CountryType.Brazil:
                    return RS.COUNTRY_BRAZIL;
                case CountryType.Germany:
                    return RS.COUNTRY_GERMANY;
                case CountryType.NewZealand:
                    return RS.COUNTRY_NEWZEALAND;
                case CountryType.Spain:
                    return RS.COUNTRY_SPAIN;
                default:
                    return RS.COUNTRY_UNKNOWN; 
            }
        }

        /// <summary>
        /// Accepts two- or three-letter codes, or "UK", in any case, because GetFromCode
        /// upper-cases its input; e.g. "gbr" yields the COUNTRY_UK string. An unrecognized code
        /// gives COUNTRY_UNKNOWN, and code must not be null since GetFromCode calls ToUpper on it.
        /// </summary>
        public static string GetNameFromCode(string code)
        {
            return GetName(CountryCode.GetFromCode(code));
        }

        public static CountryType GetCountryFromArbitraryString(string somethingRepresentingACountry)
        {
            // Null or empty input is handled here so that GetFromCode, which calls ToUpper, is
            // never reached with null.
            if (string.IsNullOrEmpty(somethingRepresentingACountry))
            {
                return CountryType.Unknown;
            }

            // do they have something that exactly matches the enum?
            CountryType ct;
            // Enum.TryParse without an ignoreCase argument is case-sensitive, so "Canada" matches
            // here while "canada" or "CAN" fall through to the code and name lookups.
            if (System.Enum.TryParse(somethingRepresentingACountry, out ct))
            {
                return ct;
            }

            // now look for codes, then names
            ct = CountryCode.GetFromCode(somethingRepresentingACountry);
            // Codes are tried before names; e.g. "uk" becomes "UK" inside GetFromCode and returns
            // UnitedKingdom without any name comparison.
            if (ct == CountryType.Unknown)
            {
                ct = Country.GetFromName(somethingRepresentingACountry);
            }

            return ct;
        }

        /// <summary>
        /// Get the CountryType from a country name
        /// </summary>
        /// <param name="name">the country name</param>
        /// <returns>CountryType; Unknown if no match found</returns>
        public static CountryType GetFromName(string name)
        {
            // Each comparison uses the current culture and ignores case, so a match depends on the
            // language of the loaded RS strings; a null name compares unequal to every string and
            // ends as Unknown.
            if (string.Compare(name, RS.COUNTRY_USA, StringComparison.CurrentCultureIgnoreCase) == 0)
            {
                return CountryType.USA;
            }

            if (string.Compare(name, RS.COUNTRY_CANADA, StringComparison.CurrentCultureIgnoreCase) == 0)
            {
                return CountryType.Canada;
            }

            if (string.Compare(name, RS.COUNTRY_IRELAND, StringComparison.CurrentCultureIgnoreCase) == 0)
            {
                return CountryType.Ireland;
            }

            if (string.Compare(name, RS.COUNTRY_UK, StringComparison.CurrentCultureIgnoreCase) == 0)
            {
                return CountryType.UnitedKingdom;
            }

            if (string.Compare(name, RS.COUNTRY_NEDERLAND, StringComparison.CurrentCultureIgnoreCase) == 0)
            {
                return CountryType.Netherlands;
            }

            if (string.Compare(name, RS.COUNTRY_NEWZEALAND, StringComparison.CurrentCultureIgnoreCase) == 0)
            {
                return CountryType.NewZealand;
            }

            if (string.Compare(name, RS.COUNTRY_FRANCE, StringComparison.CurrentCultureIgnoreCase) == 0)
            {
                return CountryType.France;
            }

            if (string.Compare(name, RS.COUNTRY_GERMANY, StringComparison.CurrentCultureIgnoreCase) == 0)
            {
                return CountryType.Germany;
            }

            if (string.Compare(name, RS.COUNTRY_SPAIN, StringComparison.CurrentCultureIgnoreCase) == 0)
            {
                return CountryType.Spain;
            }

            if (string.Compare(name, RS.COUNTRY_BELGIUM, StringComparison.CurrentCultureIgnoreCase) == 0)
            {
                return CountryType.Belgium;
            }

            if (string.Compare(name, RS.COUNTRY_BRAZIL, StringComparison.CurrentCultureIgnoreCase) == 0)
            {
                return CountryType.Brazil;
            }

            if (string.Compare(name, RS.COUNTRY_AUSTRALIA, StringComparison.CurrentCultureIgnoreCase) == 0)
            {
                return CountryType.Australia;
            }

            return CountryType.Unknown;
        }

        /// <summary>
        /// Check to see if the country is a country with counties
        /// (eg, it has County TLA level such that you select a countyname.adjcode.pricelistname.sfp file, and all TPs at that level are in that same state,
        /// which avoids having one post for each state that TLA level)
        /// as opposed to a country with states
        /// (eg, it has State TLA level such that you select a statename.adjcode.pricelistname.sfp file)
        /// </summary>
        /// <returns>true if the country uses counties; false otherwise (generally states)</returns>
        public static bool CountryUsesCountiesNotStates(CountryType country)
        {
            // Only Ireland and the United Kingdom count as county-based; every other value,
            // including Unknown, is treated as state-based.
            switch (country)
            {
                case CountryType.Ireland:
                case CountryType.UnitedKingdom:
                    return true;

                default:
                    return false;
            }
        }

        public static string GetCountryCodeFromFilter(CountryFilterTypeEnum type)
        {
            // Only the USA and Canada filters produce a code ("USA" or "CAN"); any other filter
            // value returns an empty string.
            switch (type)
            {
                case CountryFilterTypeEnum.USA:
                    return CountryCode.GetCode(CountryType.USA);
                case CountryFilterTypeEnum.Canada:
                    return CountryCode.GetCode(CountryType.Canada);
                default:
                    return string.Empty;
            }
        }
    }
}
