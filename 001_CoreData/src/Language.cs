/*
 * Decides which cultures each product build may offer and maps between cultures, regions and
 * profile names. Three fixed region culture lists feed an allowed-culture set, which is rebuilt
 * under a lock whenever a different base instance is asked for. That set filters
 * SysLang.SpecificCultures into a dictionary cached per base instance. The BuildProductEnum and
 * bool overloads reduce to a BaseInstanceEnum and end in that cached lookup, which
 * GetDefaultCultureForPrefix then searches. Region lookups reuse the two-letter country suffix of
 * the same lists, and GetAllResourceCultures separately scans every .NET culture for resource
 * sets.
 */
using System;
using Core.Data.Res;
using Core.Sys;
using Core.Sys.NoRes;
using System.Collections.Generic;
using System.Collections.Concurrent;
using Jalterel.Core.ResourceStrings;
using Jalterel.Core.Pricelist;
using Jalterel.Core.Project;
using System.Globalization;
using System.Linq;
using System.Resources;

namespace Core.Data
{
    public static class Language
    {
        #region static fields

        /// <summary>
        /// Each entry is language-country; RegionContainsCountryCode takes the last two characters
        /// as the country, so every entry must end in a two-letter country code.
        /// </summary>
        private static readonly string[] NorthAmericaLanguages = new string[] { "en-US", "en-CA", "fr-CA", "es-MX" };
        private static readonly string[] EuropeLanguages = new string[] { "nl-BE", "nl-NL", "en-IE", "en-GB", "fr-BE", "fr-FR", "de-DE", "es-ES", "pt-BR" };
        private static readonly string[] AustraliaLanguages = new string[] { "en-AU", "en-NZ" };
        /// <summary>
        /// Results of GetSpecificCulturesAllowedInProduct per base instance; entries are added but
        /// never removed here.
        /// </summary>
        private static ConcurrentDictionary<BaseInstanceEnum, Dictionary<string, CultureItem>> _productSpecificCultures = new ConcurrentDictionary<BaseInstanceEnum, Dictionary<string, CultureItem>>();
        /// <summary>
        /// Upper-cased cultures allowed for _allowedCulturesInstance only; just one instance's set
        /// is held at a time.
        /// </summary>
        private static SysDictionary<string> _allowedCultures;
        private static BaseInstanceEnum _allowedCulturesInstance;
        /// <summary>
        /// Guards _allowedCultures and _allowedCulturesInstance, which are read and replaced
        /// together.
        /// </summary>
        private static readonly object _allowedCulturesLock = new object();

        #endregion

        #region methods

        /// <summary>
        /// Case-insensitive, since stored entries and the query are both upper-cased: "fr-ca"
        /// matches "fr-CA". Asking for another instance than last time discards and rebuilds the
        /// set, so alternating calls for two instances rebuild on every call.
        /// </summary>
        public static bool IsBaseCultureAllowedInProduct([NotNull]string culture, BaseInstanceEnum baseInstance)
        {
            lock (_allowedCulturesLock)
            {
            // Rebuilds when nothing is cached yet or the cached set belongs to another instance.
            if (_allowedCultures == null || _allowedCulturesInstance != baseInstance)
            {
                _allowedCultures = new SysDictionary<string>();
                _allowedCulturesInstance = baseInstance;

                // An instance with no case here leaves the set empty, so it rejects every culture.
                switch (baseInstance)
                {
                    case BaseInstanceEnum.X200:
                    case BaseInstanceEnum.Jalterel:
                    case BaseInstanceEnum.Remodelers:
                    case BaseInstanceEnum.SolveLio:

                        AddAllToAllowedCultures(NorthAmericaLanguages);
                        break;

                    // Global depends on the running region; in any region other than Europe or
                    // AsiaPacific no inner case matches and the set stays empty.
                    case BaseInstanceEnum.Global:
                        switch (ApplicationRegion.GetApplicationRegion())
                        {
                            case ApplicationRegionEnum.Europe:
                                AddAllToAllowedCultures(EuropeLanguages);
                                break;
                            case ApplicationRegionEnum.AsiaPacific:
                                AddAllToAllowedCultures(AustraliaLanguages);
                                break;
                        }

                        break;
                }
            }
            return _allowedCultures.Contains(culture.ToUpper());
            }
        }

        /// <summary>
        /// Only called inside the lock after _allowedCultures has been replaced; entries are
        /// upper-cased to match the upper-cased lookup.
        /// </summary>
        private static void AddAllToAllowedCultures(string[] cultures)
        {
            cultures.ForEach(culture =>
            {
                _allowedCultures.AddIfNotExists(culture.ToUpper());
            });
        }

        /// <summary>
        /// Returns Unknown if can't convert culture to an ApplicationRegion.
        /// </summary>
        public static ApplicationRegionEnum GetAppRegionFromCultureCountry(string countryCode)
        {
            // Lists are tried in North America, Europe, Asia-Pacific order; their country suffixes
            // do not overlap, so the order does not change the answer. E.g. "CA" matches "en-CA"
            // and gives NorthAmerica.
            if (RegionContainsCountryCode(NorthAmericaLanguages, countryCode))
            {
                return ApplicationRegionEnum.NorthAmerica;
            }
            else if (RegionContainsCountryCode(EuropeLanguages, countryCode))
            {
                return ApplicationRegionEnum.Europe;
            }
            else if (RegionContainsCountryCode(AustraliaLanguages, countryCode))
            {
                return ApplicationRegionEnum.AsiaPacific;
            }
            return ApplicationRegionEnum.Unknown;
        }

        /// <summary>
        /// Compares with ==, which is ordinal and case-sensitive: "GB" matches "en-GB" but "gb"
        /// does not, and a null countryCode matches nothing.
        /// </summary>
        private static bool RegionContainsCountryCode(string[] regionCultures, string countryCode)
        {
            return regionCultures.Any(culture => culture.Substring(culture.Length - 2) == countryCode);
        }

        /// <summary>
        /// Returns List of cultures allowed in specified product and base language
        /// </summary>
        public static Dictionary<string, CultureItem> GetSpecificCulturesAllowedInProduct(BaseInstanceEnum baseInstance)
        {
            Dictionary<string, CultureItem> cultureList;
            // Two threads missing at once both build a list; the indexer assignment lets the last
            // one stored win, and both hold the same cultures.
            if (!_productSpecificCultures.TryGetValue(baseInstance, out cultureList))
            {
                cultureList = new Dictionary<string, CultureItem>();
                foreach (CultureItem culture in SysLang.SpecificCultures.Values)
                {
                    // Goes through the shared allowed set, which is rebuilt if another instance
                    // was cached last.
                    if (IsBaseCultureAllowedInProduct(culture.BaseCulture, baseInstance))
                    {
                        cultureList.Add(culture.Key, culture);
                    }
                }
                // The same dictionary object is cached and returned, so a caller that changes the
                // result changes what later callers get.
                _productSpecificCultures[baseInstance] = cultureList;
            }
            return cultureList;
        }

        /// <summary>
        /// Returns List of cultures allowed in specified product and base language
        /// </summary>
        public static Dictionary<string, CultureItem> GetSpecificCulturesAllowedInProduct(bool isGlobal)
        {
            // Anything other than Global falls back to the Jalterel set, which is the North
            // America cultures.
            return GetSpecificCulturesAllowedInProduct(isGlobal ? BaseInstanceEnum.Global : BaseInstanceEnum.Jalterel);
        }

        /// <summary>
        /// Returns List of cultures allowed in specified product and base language
        /// </summary>
        public static Dictionary<string, CultureItem> GetSpecificCulturesAllowedInProduct(BuildProductEnum buildProduct)
        {
            // BaseInstanceEnum values represent required pricelist flavors, but BuildProductEnum only covers old Xact codebase and not X2+ codebases (except Global)
            // Product Requirements (P.R.):
            // - X-series: Gets Jalterel or Global pricelists
            // - X2+: Dependent on product
            BaseInstanceEnum baseInstance = BaseInstanceEnum.Jalterel;
            switch (buildProduct)
            {
                case BuildProductEnum.Remod:
                    baseInstance = BaseInstanceEnum.Remodelers;
                    break;
                case BuildProductEnum.Blackbird:
                case BuildProductEnum.Jalterel:
                    baseInstance = BaseInstanceEnum.Jalterel;
                    break;
                case BuildProductEnum.Global:
                    baseInstance = BaseInstanceEnum.Global;
                    break;
                case BuildProductEnum.SolveLio:
                    baseInstance = BaseInstanceEnum.SolveLio;
                    break;
                // Merges into a copy so the cached Jalterel dictionary stays unchanged. Add throws
                // if a key appears in both sets.
                case BuildProductEnum.Xact2:
                    // Build Product Xact2 includes all language cultures (including Jalterel pricelist and Global pricelist) - Per X2 P.R.
                    Dictionary<string, CultureItem> cultures = new Dictionary<string, CultureItem>(GetSpecificCulturesAllowedInProduct(BaseInstanceEnum.Jalterel));
                    foreach (KeyValuePair<string, CultureItem> cultureItem in GetSpecificCulturesAllowedInProduct(BaseInstanceEnum.Global))
                    {
                        cultures.Add(cultureItem.Key, cultureItem.Value);
                    }
                    return cultures;
            }
            // Values with no case of their own keep the Jalterel default set above.
            return GetSpecificCulturesAllowedInProduct(baseInstance);
        }

        public static string GetDefaultEnglishCulture()
        {
            switch (ApplicationRegion.GetApplicationRegion())
            {
                case ApplicationRegionEnum.AsiaPacific:
                    return "en-AU";

                case ApplicationRegionEnum.Europe:
                    return "en-GB";

                case ApplicationRegionEnum.NorthAmerica:
                    return "en-US";

                // Unknown and any other region fall back to en-US, the same as NorthAmerica.
                default:
                    return "en-US";
            }
        }

        /// <summary>
        /// For "en" the region default wins: in Europe it looks up "EN-GB" and returns that entry's
        /// BaseCulture if present. Otherwise it returns the BaseCulture of the first culture whose
        /// Prefix matches ignoring case, in dictionary enumeration order, or null if none does.
        /// </summary>
        public static string GetDefaultCultureForPrefix(string culturePrefix, BuildProductEnum buildProduct)
        {
            Dictionary<string, CultureItem> cultures = GetSpecificCulturesAllowedInProduct(buildProduct);
            if (cultures != null)
            {
                if (String.Compare(culturePrefix, "en", StringComparison.OrdinalIgnoreCase) == 0)
                {
                    CultureItem defaultCulture;
                    // The key is upper-cased, so this lookup hits only if the dictionary's keys
                    // are stored upper-cased too.
                    if (cultures.TryGetValue(GetDefaultEnglishCulture().ToUpper(), out defaultCulture))
                    {
                        return defaultCulture.BaseCulture;
                    }
                }

                foreach (CultureItem culture in cultures.Values)
                {
                    if (String.Compare(culture.Prefix, culturePrefix, StringComparison.OrdinalIgnoreCase) == 0)
                    {
                        return culture.BaseCulture;
                    }
                }
            }

            return null;
        }

        /// <summary>
        /// Maps the two stored profile names to localized display text; any other name passes
        /// through unchanged. ProfileNameFromDisplay reverses this.
        /// </summary>
        [NotNull]
        public static string GetTranslatedProfileName([NotNull] string profName)
        {
            switch (profName)
            {
                case "Carrier":
                    return RS.PROFILE_CARRIER;
                case "Contractor":
                    return RS.PROFILE_CONTRACTOR;
            }
            return profName;
        }

        public static string ProfileNameFromDisplay(string displayProfName)
        {
            // Compares with the current localized strings using ordinal, case-sensitive ==, so a
            // display name that matches neither is returned unchanged.
            if (displayProfName == RS.PROFILE_CARRIER)
            {
                return "Carrier";
            }
            else if (displayProfName == RS.PROFILE_CONTRACTOR)
            {
                return "Contractor";
            }
            return displayProfName;
        }

        /// <summary>
        /// Returns the cultures that have a resource set of their own that differs from the one
        /// found for en-US, plus en-US itself, sorted by native name.
        /// </summary>
        public static IEnumerable<CultureInfo> GetAllResourceCultures()
        {
            var resourceManager = new ResourceManager("Core.Data.Res.Strings", typeof(RC).Assembly);

            // Add en-US to native list since all our resource strings are in en-US
            var enUS = new CultureInfo("en-US");
            // createIfNotExists is true and tryParents is false, so only a culture's own resources
            // count, with no fallback to a parent culture.
            var enUSResourceSet = resourceManager.GetResourceSet(enUS, true, false);

            var cultureInfos = new List<CultureInfo>();
            foreach (var cult in CultureInfo.GetCultures(CultureTypes.AllCultures))
            {
                // An exception for one culture is swallowed so the scan continues with the rest.
                try
                {
                    if (cult.Equals(CultureInfo.InvariantCulture))
                        continue; //do not use "==", won't work

                    var rs = resourceManager.GetResourceSet(cult, true, false);

                    // A null set means the culture has no resources; one equal to the en-US set
                    // adds nothing new.
                    if (rs != null && !rs.Equals(enUSResourceSet))
                    {
                        cultureInfos.Add(cult);

                    }
                }
                catch (Exception )
                {
                    // ignored
                }
            }

            // Adds en-US unless some collected culture name already contains "en-US".
            if (cultureInfos.All(cult => !cult.Name.Contains("en-US")))
            {
                cultureInfos.Add(enUS);
            }

            // OrderBy is deferred: the sort runs each time the caller enumerates the result.
            var result = cultureInfos.OrderBy(x => x.NativeName);

            return result;
        }

        #endregion
    }
}
