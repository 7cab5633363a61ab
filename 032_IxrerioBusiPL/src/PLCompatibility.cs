/*
 * Decides whether price lists, estimates and cultures can be combined, by comparing country
 * regions, two-letter language codes, the NonEnglishBased flags and whether categories carry IDs.
 * ArePriceListsCompatible builds on AreLanguagesEqual and AreCulturesCompatible. The two
 * best-match lookups read the state's price-list table and share one matcher, which prefers an
 * exact culture and then a language prefix. Every method is static and keeps no state.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Core.Interface.ITables;
using Core.Sys;
using Jalterel.Core.ResourceStrings;
using Ixrerio.Data.PLDoc;
using Ixrerio.Interface.ITables;
using SysLang = Jalterel.Core.ResourceStrings.SysLang;

namespace Ixrerio.Busi.PL
{
    public static class PLCompatibility
    {
        /// <summary>
        /// Compares only the two-letter country region, so "fr-CA" and "en-CA" are compatible while
        /// "fr-CA" and "fr-FR" are not.
        /// </summary>
        public static bool AreCulturesCompatible(string estimateCulture, string plCulture)
        {
            // A blank culture on either side imposes no restriction.
            if (string.IsNullOrWhiteSpace(estimateCulture) || string.IsNullOrWhiteSpace(plCulture))
            {
                return true;
            }

            // The second argument must resolve to a region, but an unresolvable first argument is
            // still accepted.
            var plRegion = SysLang.GetRegionInfo(plCulture);
            if (plRegion == null)
            {
                return false;
            }

            var estRegion = SysLang.GetRegionInfo(estimateCulture);
            return estRegion == null || plRegion.TwoLetterISORegionName == estRegion.TwoLetterISORegionName;
        }

        public static bool ArePriceListsCompatible(PLDoc priceList, PLDoc comparisonPriceList, string estimateCulture, bool hasItems)
        {
            if (priceList == null)
            {
                return true;
            }

            var plCulture = priceList.PLInfo.Culture;
            if (comparisonPriceList == null)
            {
                // With no list to compare against, region only matters once the estimate holds
                // items.
                return !hasItems || AreCulturesCompatible(estimateCulture, plCulture);
            }

            var isNonEnglishPrevious = priceList.NonEnglishBased;
            var isNonEnglishNew = comparisonPriceList.NonEnglishBased;
            var newCulture = comparisonPriceList.PLInfo.Culture;
            // Each side counts as English when it is not NonEnglishBased or its culture is en-US;
            // if both sides are English, they are compatible.
            if ((!isNonEnglishPrevious || SysLang.IsEnglishUS(plCulture)) && (!isNonEnglishNew || SysLang.IsEnglishUS(newCulture)))
            {
                return true;
            }

            var previousStructurallyIdentified = priceList.CategoriesHaveIDs();
            var newStructurallyIdentified = comparisonPriceList.CategoriesHaveIDs();
            // Two non-English lists with category IDs and the same id, name and profile code are
            // the same list in another language.
            if (isNonEnglishPrevious && isNonEnglishNew && previousStructurallyIdentified &&
                newStructurallyIdentified && priceList.PLInfo.PLId == comparisonPriceList.PLInfo.PLId &&
                priceList.PLInfo.Name == comparisonPriceList.PLInfo.Name &&
                priceList.PLInfo.ProfileCode == comparisonPriceList.PLInfo.ProfileCode)
            {
                return true;
            }

            var previousNewIsSameLanguage = AreLanguagesEqual(plCulture, newCulture);
            if (hasItems)
            {
                // Without category IDs on both sides, items can only carry over between lists of
                // the same language.
                if (!previousStructurallyIdentified || !newStructurallyIdentified)
                {
                    if (!previousNewIsSameLanguage)
                    {
                        return false;
                    }
                }
            }

            // Because && binds tighter than ||, this reads as (no items, or matching flags, or
            // neither side has IDs, or same language with IDs on the new list) AND the new
            // culture's region matches the old one's. AreCulturesCompatible receives the new
            // culture as its strict second argument.
            return (!hasItems || isNonEnglishPrevious == isNonEnglishNew && previousStructurallyIdentified == newStructurallyIdentified || (!previousStructurallyIdentified && !newStructurallyIdentified || (previousNewIsSameLanguage && newStructurallyIdentified))) && AreCulturesCompatible(plCulture, newCulture);
        }

        public static bool AreNamesCompatible(PLDoc priceList, string estimateCulture, bool estIsNonEnglish)
        {
            if (priceList == null)
            {
                return true;
            }

            // An English estimate and an English-based list need no culture check.
            if (!estIsNonEnglish && !priceList.NonEnglishBased)
            {
                return true;
            }

            var plCulture = priceList.PLInfo.Culture;
            if (estimateCulture.IsNullOrEmpty())
            {
                // With no estimate culture, English lists and en-CA or en-US cultures are still
                // accepted.
                if (!priceList.NonEnglishBased || SysLang.IsEnglishCA(plCulture) || SysLang.IsEnglishUS(plCulture))
                {
                    return true;
                }
            }

            // Otherwise the cultures must match exactly, ignoring case.
            return string.Compare(estimateCulture, plCulture, true) == 0;
        }

        public static bool AreLanguagesEqual(string culture1, string culture2)
        {
            // This also returns true when both are null.
            if (culture1 == culture2)
            {
                return true;
            }

            if (culture1.IsNullOrEmpty() || culture2.IsNullOrEmpty())
            {
                return false;
            }

            try
            {
                var cultureInfo = System.Globalization.CultureInfo.GetCultureInfo(culture1);
                var comparisonCultureInfo = System.Globalization.CultureInfo.GetCultureInfo(culture2);
                // Compares language only, so "fr-BE" and "fr-CA" give "fr" == "fr" and return
                // true.
                return cultureInfo?.TwoLetterISOLanguageName == comparisonCultureInfo?.TwoLetterISOLanguageName;
            }
            catch (System.Globalization.CultureNotFoundException)
            {
                // An unknown culture name counts as a different language instead of throwing.
                return false;
            }
        }

        public static bool ShouldUpdatePLDataInEstimate(bool isEstNonEnglishBased, string estimateCulture,
            bool isPLNonEnglishBased, string plCulture)
        {
            var plLanguageTwoLetter = SysLang.GetCultureInfo(plCulture)?.TwoLetterISOLanguageName;
            if (string.IsNullOrEmpty(plLanguageTwoLetter))
            {
                // If the list's culture yields no language, nothing is updated.
                return false;
            }

            if (!isPLNonEnglishBased)
            {
                // An English-based list updates the estimate only when the estimate is
                // non-English.
                return isEstNonEnglishBased;
            }

            if (string.IsNullOrWhiteSpace(estimateCulture))
            {
                return true;
            }

            var estimateLanguageTwoLetter = SysLang.GetCultureInfo(estimateCulture)?.TwoLetterISOLanguageName;
            // A non-English list updates the estimate when its language differs, e.g. list "de-DE"
            // with estimate "fr-FR" gives true.
            return plLanguageTwoLetter != estimateLanguageTwoLetter;
        }

        public static string GetBestMatchPLCulture(string plName, string culture, IXm8State xm8State)
        {
            if (culture.IsNullOrEmpty() || plName.IsNullOrEmpty() || xm8State == null)
            {
                return string.Empty;
            }

            // this function assumes culture is a full-format culture
            // ex: en-AU and not en
            // Xm8Tables.PriceList is the state's instance table; it gives null when no list matches.
            var fileMatches = xm8State.Xm8Tables.PriceList.GetSelectionItems(null, plName, PLSelectionRestriction.None) ?? new List<PriceListSelectionItem>();
            var matchingFile = GetBestMatchPlForCultureFromList(culture, fileMatches);
            // Returns an empty string when no list with that name matches the culture or its
            // language.
            return matchingFile?.Culture ?? string.Empty;
        }

        public static List<PriceListSelectionItem> GetBestMatchPLs(string culture, IXm8State xm8State)
        {
            if (culture.IsNullOrEmpty() || xm8State == null)
            {
                return new List<PriceListSelectionItem>();
            }

            // Groups every price list by name so that one culture variant can be picked per name.
            var pricelistResults = (xm8State.Xm8Tables.PriceList.GetSelectionItems(null, null, PLSelectionRestriction.None) ?? new List<PriceListSelectionItem>())
                .GroupBy(priceList => priceList.Name).ToList();
            var resultsList = new List<PriceListSelectionItem>();

            foreach (var group in pricelistResults)
            {
                var results = group.ToList();
                var bestMatchPl = GetBestMatchPlForCultureFromList(culture, results);

                // A name with no variant matching the culture keeps all of its entries. For
                // culture "fr-BE", a group holding only "de-DE" is returned whole.
                if (bestMatchPl == null)
                {
                    resultsList.AddRange(results);
                }
                else
                {
                    resultsList.Add(bestMatchPl);
                }
            }

            return resultsList;
        }

        /* Logic is as follows:
         *     - look for an exact match of culture (ex. fr-BE) in the list of pricelists
         *         - if found, return - done
         *     - look for a 2 letter language code match (ex. fr) in the list of pricelists
         *         - if found, return - done
         *     - if not found, return null
         */
        private static PriceListSelectionItem GetBestMatchPlForCultureFromList(string culture, List<PriceListSelectionItem> priceLists)
        {
            // Lower-casing makes both the exact and the prefix comparison ignore case.
            culture = culture.ToLower();
            // The language code is the first two characters, not a parsed culture. A culture
            // shorter than two characters gives an empty code, which no two-character prefix can
            // equal, so only an exact match is possible.
            var cultureTwoLetterCode = culture.Length >= 2 ? culture.Substring(0, 2) : string.Empty;
            var exactMatch = priceLists.FirstOrDefault(item => item.Culture.ToLower() == culture);

            if (exactMatch != null)
            {
                return exactMatch;
            }

            // List order decides ties. Given "fr-CA" then "fr-FR" for "fr-BE", "fr-CA" is
            // returned.
            foreach (var pl in priceLists)
            {
                if (pl.Culture.Length >= 2 && pl.Culture.Substring(0, 2).ToLower() == cultureTwoLetterCode)
                {
                    return pl;
                }
            }

            return null;
        }
    }
}
