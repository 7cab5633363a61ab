/*
 * Converts between CountryType values, the localized display names in the RS resources, and
 * country codes through CountryCode. GetName and GetFromName are inverse lookups over the same
 * twelve countries, so a round trip only works while both stay in step.
 * GetCountryFromArbitraryString tries enum parsing, then code lookup, then name lookup, and falls
 * back to UNKNOWN. Two small queries report whether a country uses counties and which code a
 * filter value maps to.
 */
using System;
using Core.Data.Res;
using Core.Sys;

namespace Core.Data
{
    public class Country
    {
        [NotNull]
        public static string GetName(CountryType country)
        {
            // Any value outside the twelve listed, including UNKNOWN or a numeric cast with no
            // matching member, falls to the default and yields the unknown-country resource
            // string.
            switch (country)
            {
                case CountryType.USA:
                    return RS.COUNTRY_USA;
                case CountryType.CANADA:
                    return RS.COUNTRY_CANADA;
                case CountryType.IRELAND:
                    return RS.COUNTRY_IRELAND;
                case CountryType.UK:
                    return RS.COUNTRY_UK;
                case CountryType.FRANCE:
                    return RS.COUNTRY_FRANCE;
                case CountryType.NETHERLANDS:
                    return RS.COUNTRY_NEDERLAND;
                case CountryType.BELGIUM:
                    return RS.COUNTRY_BELGIUM;
                case CountryType.AUSTRALIA:
                    return RS.COUNTRY_AUSTRALIA;
                case CountryType.BRAZIL:
                    return RS.COUNTRY_BRAZIL;
                case CountryType.GERMANY:
                    return RS.COUNTRY_GERMANY;
                case CountryType.NEW_ZEALAND:
                    return RS.COUNTRY_NEWZEALAND;
                case CountryType.SPAIN:
                    return RS.COUNTRY_SPAIN;
                default:
                    return RS.COUNTRY_UNKNOWN;
            }
        }

        /// <summary>
        /// An unrecognized code reaches GetName as whatever CountryCode.GetFromCode returns; when
        /// that is UNKNOWN, the result is the unknown-country name rather than an exception.
        /// </summary>
        public static string GetNameFromCode([NotNull] string code)
        {
            return Country.GetName(Core.Sys.CountryCode.GetFromCode(code));
        }

        /// <summary>
        /// Determines the country from either a country code or country name.
        /// </summary>
        /// <param name="somethingRepresentingACountry"></param>
        /// <returns></returns>
        public static CountryType GetCountryFromArbitraryString(string somethingRepresentingACountry)
        {
            if (string.IsNullOrEmpty(somethingRepresentingACountry))
            {
                return CountryType.UNKNOWN;
            }

            CountryType found;
            // Enum.TryParse here is case-sensitive and matches member names such as "UK" or
            // "NEW_ZEALAND". It also accepts a numeric string such as "3", returning that cast
            // value even when no member has that number.
            if (Enum.TryParse(somethingRepresentingACountry, out found))
            {
                return found;
            }

            // enums need to be parsed before codes
            // in a case where some countries have the same code (UK/Ireland)
            found = Core.Sys.CountryCode.GetFromCode(somethingRepresentingACountry);
            // Names are tried only after code lookup fails, so a string that is both a valid code
            // and a display name resolves as the code.
            if (found == CountryType.UNKNOWN)
            {
                found = GetFromName(somethingRepresentingACountry);
            }
            return found;
        }

        public static CountryType GetFromName(string name)
        {
            // Each comparison uses the current culture and ignores case, so "france" matches
            // whatever the resource text for France currently is. A null name compares equal to
            // none of the non-null names and falls through to UNKNOWN.
            if (string.Compare(name, RS.COUNTRY_USA, System.StringComparison.CurrentCultureIgnoreCase)==0)
            {
                return CountryType.USA;
            }
            if (string.Compare(name, RS.COUNTRY_CANADA, System.StringComparison.CurrentCultureIgnoreCase)==0)
            {
                return CountryType.CANADA;
            }
            if (string.Compare(name, RS.COUNTRY_IRELAND, System.StringComparison.CurrentCultureIgnoreCase)==0)
            {
                return CountryType.IRELAND;
            }
            if (string.Compare(name, RS.COUNTRY_UK, System.StringComparison.CurrentCultureIgnoreCase) == 0)
            {
                return CountryType.UK;
            }
            if (string.Compare(name, RS.COUNTRY_NEDERLAND, System.StringComparison.CurrentCultureIgnoreCase)==0)
            {
                return CountryType.NETHERLANDS;
            }
            if (string.Compare(name, RS.COUNTRY_NEWZEALAND, System.StringComparison.CurrentCultureIgnoreCase)==0)
            {
                return CountryType.NEW_ZEALAND;
            }
            if (string.Compare(name, RS.COUNTRY_FRANCE, System.StringComparison.CurrentCultureIgnoreCase)==0)
            {
                return CountryType.FRANCE;
            }
            if (string.Compare(name, RS.COUNTRY_GERMANY, System.StringComparison.CurrentCultureIgnoreCase)==0)
            {
                return CountryType.GERMANY;
            }
            if (string.Compare(name, RS.COUNTRY_SPAIN, System.StringComparison.CurrentCultureIgnoreCase)==0)
            {
                return CountryType.SPAIN;
            }
            if (string.Compare(name, RS.COUNTRY_BELGIUM, System.StringComparison.CurrentCultureIgnoreCase)==0)
            {
                return CountryType.BELGIUM;
            }
            if (string.Compare(name, RS.COUNTRY_BRAZIL, System.StringComparison.CurrentCultureIgnoreCase)==0)
            {
                return CountryType.BRAZIL;
            }
            if (string.Compare(name, RS.COUNTRY_AUSTRALIA, System.StringComparison.CurrentCultureIgnoreCase)==0)
            {
                return CountryType.AUSTRALIA;
            }
            return CountryType.UNKNOWN;
        }

        public static bool CountryUsesCountiesNotStates(CountryType country)
        {
            // Only UK and Ireland return true; every other value, UNKNOWN included, leaves the
            // switch and returns false.
            switch (country)
            {
                case CountryType.UK:
                case CountryType.IRELAND:
                    return true;
            }
            return false;
        }

        public static string GetCountryCodeFromFilter(CountryFilterTypeEnum type)
        {
            // Every filter value other than US and Canada returns an empty string rather than
            // null.
            switch (type)
            {                                    
                case CountryFilterTypeEnum.US:
                    return Core.Sys.CountryCode.GetCode(CountryType.USA);
                case CountryFilterTypeEnum.Canada:
                    return Core.Sys.CountryCode.GetCode(CountryType.CANADA);
            }
            return string.Empty;
        }
    }
}
