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
            switch (country)
            {
                case CountryType.US:
                    return RS.COUNTRY_USA;
                case CountryType.Canada:
                    return RS.COUNTRY_CANADA;
                case CountryType.Ireland:
                    return RS.COUNTRY_IRELAND;
                case CountryType.UK:
                    return RS.COUNTRY_UK;
                case CountryType.France:
                    return RS.COUNTRY_FRANCE;
                case CountryType.Nederland:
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
        /// Unknown codes give the COUNTRY_UNKNOWN name.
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
            // Enum names are tried first, then codes, then localized names; None means nothing
            // matched.
            if (string.IsNullOrEmpty(somethingRepresentingACountry))
            {
                return CountryType.None;
            }

            CountryType found;
            // Enum.TryParse also accepts numeric strings, such as "3", and is case-sensitive here.
            if (Enum.TryParse(somethingRepresentingACountry, out found))
            {
                return found;
            }

            // enums need to be parsed before codes
            // in a case where some countries have the same code (UK/Ireland)
            found = Core.Sys.CountryCode.GetFromCode(somethingRepresentingACountry);
            if (found == CountryType.None)
            {
                found = GetFromName(somethingRepresentingACountry);
            }
            return found;
        }

        public static CountryType GetFromName(string name)
        {
            // Names are compared with the current culture, ignoring case, against the localized
            // resource strings, so the matches depend on the UI language.
            if (string.Compare(name, RS.COUNTRY_USA, System.StringComparison.CurrentCultureIgnoreCase)==0)
            {
                return CountryType.US;
            }
            if (string.Compare(name, RS.COUNTRY_CANADA, System.StringComparison.CurrentCultureIgnoreCase)==0)
            {
                return CountryType.Canada;
            }
            if (string.Compare(name, RS.COUNTRY_IRELAND, System.StringComparison.CurrentCultureIgnoreCase)==0)
            {
                return CountryType.Ireland;
            }
            if (string.Compare(name, RS.COUNTRY_UK, System.StringComparison.CurrentCultureIgnoreCase) == 0)
            {
                return CountryType.UK;
            }
            if (string.Compare(name, RS.COUNTRY_NEDERLAND, System.StringComparison.CurrentCultureIgnoreCase)==0)
            {
                return CountryType.Nederland;
            }
            if (string.Compare(name, RS.COUNTRY_NEWZEALAND, System.StringComparison.CurrentCultureIgnoreCase)==0)
            {
                return CountryType.NewZealand;
            }
            if (string.Compare(name, RS.COUNTRY_FRANCE, System.StringComparison.CurrentCultureIgnoreCase)==0)
            {
                return CountryType.France;
            }
            if (string.Compare(name, RS.COUNTRY_GERMANY, System.StringComparison.CurrentCultureIgnoreCase)==0)
            {
                return CountryType.Germany;
            }
            if (string.Compare(name, RS.COUNTRY_SPAIN, System.StringComparison.CurrentCultureIgnoreCase)==0)
            {
                return CountryType.Spain;
            }
            if (string.Compare(name, RS.COUNTRY_BELGIUM, System.StringComparison.CurrentCultureIgnoreCase)==0)
            {
                return CountryType.Belgium;
            }
            if (string.Compare(name, RS.COUNTRY_BRAZIL, System.StringComparison.CurrentCultureIgnoreCase)==0)
            {
                return CountryType.Brazil;
            }
            if (string.Compare(name, RS.COUNTRY_AUSTRALIA, System.StringComparison.CurrentCultureIgnoreCase)==0)
            {
                return CountryType.Australia;
            }
            return CountryType.None;
        }

        public static bool CountryUsesCountiesNotStates(CountryType country)
        {
            switch (country)
            {
                case CountryType.UK:
                case CountryType.Ireland:
                    return true;
            }
            return false;
        }

        public static string GetCountryCodeFromFilter(CountryFilterTypeEnum type)
        {
            switch (type)
            {                                    
                case CountryFilterTypeEnum.US:
                    return Core.Sys.CountryCode.GetCode(CountryType.US);
                case CountryFilterTypeEnum.Canada:
                    return Core.Sys.CountryCode.GetCode(CountryType.Canada);
            }
            // Filters other than US and Canada give an empty string.
            return string.Empty;
        }
    }
}
