/*
 * Resolves product, region, culture and country values from the current build product and from
 * language, country and culture codes. IsGlobal reads BuildType.Product on every access and drives
 * most of the other properties, so the region setup methods, which override both the application
 * region and the build product, change what those properties return afterwards. Culture lookups
 * fall back from the exact culture, to the default culture for its language prefix, to the default
 * English culture. Country lookups try the two-letter country code first and fall back to a guess
 * from the culture code.
 */
using Core.Data;
using System.Linq;
using Jalterel.Core.Pricelist;
using Jalterel.Core.Pricelist.Busi;
using Jalterel.Core.Project;

namespace Shared.Util
{
    public static class RegionUtil
    {
        /// <summary>
        /// Used by DefaultCountry: the global product defaults to the United Kingdom, any other
        /// product to the USA.
        /// </summary>
        private const string DefaultCountryUs = "USA";
        private const string DefaultCountryGlobal = "United Kingdom";

        /// <summary>
        /// These codes are compared case-sensitively in GetCountryTypeFromCountryCode; MX has no
        /// case there, so it yields Unknown.
        /// </summary>
        private const string CountryCodeUS = "US";
        private const string CountryCodeCanada = "CA";
        private const string CountryCodeMexico = "MX";
        private const string CountryCodeBrazil = "BR";
        private const string CountryCodeUK = "GB";
        private const string CountryCodeIreland = "IE";
        private const string CountryCodeNetherlands = "NL";
        private const string CountryCodeFrance = "FR";
        private const string CountryCodeBelgium = "BE";
        private const string CountryCodeGermany = "DE";
        private const string CountryCodeSpain = "ES";
        private const string CountryCodeAustralia = "AU";
        private const string CountryCodeNewZealand = "NZ";

        public static bool IsGlobal
        {
            get { return BuildType.Product == BuildProductEnum.GLOBAL; }
        }
        
        /// <summary>
        /// Any product other than GLOBAL maps to the US type here and to USA in BuildProduct below.
        /// </summary>
        public static CountryProductType CountryProductType
        {
            get { return IsGlobal ? CountryProductType.GLOBAL : CountryProductType.US; }
        }

        public static BuildProductEnum BuildProduct
        {
            get { return IsGlobal ? BuildProductEnum.GLOBAL : BuildProductEnum.USA; }
        }

        public static ApplicationRegionEnum AppRegion
        {
            // Read from ApplicationRegion on each access rather than cached.
            get { return ApplicationRegion.GetApplicationRegion(); }
        }

        // Default country if cookie does not exist
        public static string DefaultCountry
        {
            get { return IsGlobal ? DefaultCountryGlobal : DefaultCountryUs; }
        }
        
        public static string GetClosestSupportedCulture(string languageCode, string countryCode)
        {
            // Joins the codes as "language-country" and resolves that culture.
            return GetClosestSupportedCulture(GetCultureCode(languageCode,countryCode));
        }

        /// <summary>
        /// The allowed-culture keys are matched against the upper-cased code, but a match returns
        /// the code in its original casing; otherwise only the text before the first hyphen is
        /// used, e.g. "xx-YY" falls back to the default culture for "xx". A null code throws on
        /// ToUpper.
        /// </summary>
        public static string GetClosestSupportedCulture(string cultureCode)
        {
            // check to see if the culture is supported (comes out uppercase)
            
            if (Language.GetSpecificCulturesAllowedInProduct(BuildType.Product)
                .ContainsKey(cultureCode.ToUpper()))
            {
                return cultureCode;
            }

            return GetClosestMatchFromLangaugeCode(cultureCode.Split('-').First());
        }

        /// <summary>
        /// Unlike the method above, this checks every resource culture rather than only those
        /// allowed in the product, comparing both names upper-cased, and falls back on the
        /// languageCode argument directly.
        /// </summary>
        public static string GetClosestSupportedLoginCulture(string languageCode, string countryCode)
        {
            var cultureCode = GetCultureCode(languageCode, countryCode);

            // check to see if the culture is supported
            if (Language.GetAllResourceCultures().Any(arg => arg.Name.ToUpper() == cultureCode.ToUpper()))
            {
                return cultureCode;
            }

            return GetClosestMatchFromLangaugeCode(languageCode);
        }

        public static void SetupRegionFromCultureCountry(string countryCode)
        {
            SetupRegionFromApplicationRegionEnum(Language.GetAppRegionFromCultureCountry(countryCode));
        }

        /// <summary>
        /// UNKNOWN is treated as GLOBAL; the region is overridden before the product, and only the
        /// US region selects the USA product while every other region selects GLOBAL.
        /// </summary>
        public static void SetupRegionFromApplicationRegionEnum(ApplicationRegionEnum region)
        {
            if (region == ApplicationRegionEnum.UNKNOWN)
            {
                region = ApplicationRegionEnum.GLOBAL;
            }

            ApplicationRegion.OverrideApplicationRegion(region);
            BuildType.UtilityApplicationOverrideProduct(region == ApplicationRegionEnum.US ? BuildProductEnum.USA : BuildProductEnum.GLOBAL);
        }

        /// <summary>
        /// No validation is done: a null or empty part stays empty, e.g. ("en", null) gives "en-".
        /// </summary>
        public static string GetCultureCode(string languageCode, string countryCode)
        {
            return $"{languageCode}-{countryCode}";
        }

        // Go from two character langauge code to the appropriate culture
        private static string GetClosestMatchFromLangaugeCode(string languageCode)
        {
            // When the prefix has no default culture for the product, the default English culture
            // is used.
            return Language.GetDefaultCultureForPrefix(languageCode,
                       BuildType.Product) ??
                   Language.GetDefaultEnglishCulture();
        }

        /// <summary>
        /// Returns true and the matching type for a listed code; any other code, including null,
        /// sets Unknown and returns false.
        /// </summary>
        public static bool GetCountryTypeFromCountryCode(string countryCode, out CountryType countryType)
        {
            switch (countryCode)
            {
                case CountryCodeUS:
                    countryType = CountryType.United_States;
                    break;
                case CountryCodeCanada:
                    countryType = CountryType.Canada;
                    break;
                case CountryCodeBrazil:
                    countryType = CountryType.Brazil;
                    break;
                case CountryCodeUK:
                    countryType = CountryType.United_Kingdom;
                    break;
                case CountryCodeFrance:
                    countryType = CountryType.France;
                    break;
                case CountryCodeGermany:
                    countryType = CountryType.Germany;
                    break;
                case CountryCodeIreland:
                    countryType = CountryType.Ireland;
                    break;
                case CountryCodeNetherlands:
                    countryType = CountryType.Netherlands;
                    break;
                case CountryCodeSpain:
                    countryType = CountryType.Spain;
                    break;
                case CountryCodeBelgium:
                    countryType = CountryType.Belgium;
                    break;
                case CountryCodeAustralia:
                    countryType = CountryType.Australia;
                    break;
                case CountryCodeNewZealand:
                    countryType = CountryType.New_Zealand;
                    break;
                default:
                    countryType = CountryType.Unknown;
                    return false;
            }

            return true;
        }

        public static CountryType GetClosestCountryTypeFromCultureCode(string cultureCode)
        {
            if (IsGlobal)
            {
                // Global builds map the listed cultures exactly and case-sensitively; any other
                // culture, e.g. "it-IT", defaults to the United Kingdom.
                switch (cultureCode)
                {
                    case "en-IE":
                        return CountryType.Ireland;
                    case "nl-NL":
                        return CountryType.Netherlands;
                    case "fr-FR":
                        return CountryType.France;
                    case "de-DE":
                        return CountryType.Germany;
                    case "es-ES":
                        return CountryType.Spain;
                    case "fr-BE":
                    case "nl-BE":
                        return CountryType.Belgium;
                    case "en-AU":
                        return CountryType.Australia;
                    case "en-NZ":
                        return CountryType.New_Zealand;
                    case "pt-BR":
                        return CountryType.Brazil;
                    case "en-GB":
                        return CountryType.United_Kingdom;
                    default:
                        return CountryType.United_Kingdom;
                }
            }
            else
            {
                // Non-global builds recognise only the two Canadian cultures; every other culture
                // falls through to United States.
                if (cultureCode == "fr-CA" || cultureCode == "en-CA")
                {
                    return CountryType.Canada;
                }
            }

            return CountryType.United_States;
        }

        public static CountryType GetBestMatchCountryType(string countryCode, string cultureCode)
        {
            var countryType = CountryType.Unknown;
            // The country code wins when it is known; a null, empty or unlisted code uses the
            // culture instead, e.g. ("MX", "en-US") in a non-global build gives United_States.
            if (string.IsNullOrEmpty(countryCode) ||
                !GetCountryTypeFromCountryCode(countryCode, out countryType))
            {
                countryType = GetClosestCountryTypeFromCultureCode(cultureCode);
            }

            return countryType;
        }
    }
}
