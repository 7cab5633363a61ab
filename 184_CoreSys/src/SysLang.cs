/*
 * Holds the fixed table of supported specific cultures and answers lookups over it. The static
 * CultureItem fields are created first, then SetupSpecificCultures gathers them into a dictionary
 * keyed by the upper-cased culture name. AllBaseCultures, AllSpecificCultures,
 * GetCulturesWithPrefix, GetSpecificCultures and GetBaseCulture all read that dictionary, and the
 * first four build lazy caches from it on first use. GetSupportedDefaultLanguage and
 * GetSubstitutionCulture work only from the name constants through hard-coded branches, so a new
 * culture has to be added there as well as to the dictionary. A settable delegate lets callers
 * hook language substitution of UI data.
 */
using System;
using System.Collections.Generic;
using System.Globalization;

namespace Core.Sys
{
    /// <summary>
    /// All state lives in static fields whose initializers run in declaration order, and the
    /// culture table below depends on that order.
    /// </summary>
    public static class SysLang
    {
        #region Culture Definitions

        // As a project rule, culture specifically dependent on a language should use that language's prefix - for example, en-NZ; this helps to make the system
        // more robust, and provide a better fallback mechanism than assuming a blank language...

        #region Language Prefixes

        public const string PREFIX_GERMAN = "de";
        /// <summary>
        /// GetSupportedDefaultLanguage matches these prefixes with StartsWith to pick a default
        /// region when no exact culture name matches.
        /// </summary>
        public const string PREFIX_ENGLISH = "en";
        public const string PREFIX_FRENCH = "fr";
        public const string PREFIX_SPANISH = "es";
        public const string PREFIX_DUTCH = "nl";
        public const string PREFIX_PORTUGUESE = "pt";

        #endregion Language Prefixes

        #region Specific Culture Names

        /// <summary>
        /// CultureItem keys these names by their upper-cased text, so dictionary lookups ignore
        /// case, but the Equals checks and the switch further down compare them exactly.
        /// </summary>
        public const string CULTURE_GERMAN_DE = "de-DE";
        public const string CULTURE_ENGLISH_AU = "en-AU";
        public const string CULTURE_ENGLISH_NZ = "en-NZ";
        public const string CULTURE_ENGLISH_US = "en-US";
        public const string CULTURE_ENGLISH_UK = "en-GB";
        public const string CULTURE_ENGLISH_IE = "en-IE";
        public const string CULTURE_ENGLISH_CA = "en-CA";
        public const string CULTURE_FRENCH_CA = "fr-CA";
        public const string CULTURE_FRENCH_FR = "fr-FR";
        public const string CULTURE_SPANISH_ES = "es-ES";
        public const string CULTURE_SPANISH_MX = "es-MX";
        public const string CULTURE_DUTCH_NL = "nl-NL";
        public const string CULTURE_PORTUGUESE_BR = "pt-BR";
        public const string CULTURE_FRENCH_BE = "fr-BE";

        /// <summary>
        /// GetSubstitutionCulture maps each of these four to a culture of the same language: nl-BE
        /// to nl-NL, de-AT and de-CH to de-DE, and fr-CH to fr-FR.
        /// </summary>
        public const string CULTURE_DUTCH_BE = "nl-BE";
        public const string CULTURE_GERMAN_AT = "de-AT";
        public const string CULTURE_GERMAN_CH = "de-CH";
        public const string CULTURE_FRENCH_CH = "fr-CH";

        #endregion Specific Culture Names

        #region General Culture Constants

        public const string CULTURE_ALL = "all";

        #endregion General Culture Constants

        #endregion Culture Definitions

        #region Static Culture/Language Data

        /// <summary>
        /// Each CultureItem constructor builds a CultureInfo, so a name the runtime rejects may
        /// throw here during type initialization. These fields must stay above _specificCultures,
        /// because static initializers run in textual order and SetupSpecificCultures would hit a
        /// null item and throw on item.Key.
        /// </summary>
        [NotNull]
        public static CultureItem CULTURE_ITEM_ENGLISH_US = new CultureItem(CULTURE_ENGLISH_US, CULTURE_ENGLISH_US);
        [NotNull]
        public static CultureItem CULTURE_ITEM_FRENCH_CA = new CultureItem(CULTURE_FRENCH_CA, CULTURE_FRENCH_CA);
        [NotNull]
        public static CultureItem CULTURE_ITEM_SPANISH_MX = new CultureItem(CULTURE_SPANISH_MX, CULTURE_SPANISH_MX);
        /// <summary>
        /// This is the only item whose base differs from its own name. Because en-CA uses en-US as
        /// its base, AllBaseCultures has one entry fewer than AllSpecificCultures, and
        /// GetSpecificCultures("en-US") returns two items.
        /// </summary>
        [NotNull]
        public static CultureItem CULTURE_ITEM_ENGLISH_CA = new CultureItem(CULTURE_ENGLISH_CA, CULTURE_ENGLISH_US);
        [NotNull]
        public static CultureItem CULTURE_ITEM_GERMAN_DE = new CultureItem(CULTURE_GERMAN_DE, CULTURE_GERMAN_DE);

        [NotNull]
        public static CultureItem CULTURE_ITEM_GERMAN_AT = new CultureItem(CULTURE_GERMAN_AT, CULTURE_GERMAN_AT);
        [NotNull]
        public static CultureItem CULTURE_ITEM_GERMAN_CH = new CultureItem(CULTURE_GERMAN_CH, CULTURE_GERMAN_CH);

        [NotNull]
        public static CultureItem CULTURE_ITEM_ENGLISH_AU = new CultureItem(CULTURE_ENGLISH_AU, CULTURE_ENGLISH_AU);
        [NotNull]
        public static CultureItem CULTURE_ITEM_ENGLISH_NZ = new CultureItem(CULTURE_ENGLISH_NZ, CULTURE_ENGLISH_NZ);
        [NotNull]
        public static CultureItem CULTURE_ITEM_ENGLISH_UK = new CultureItem(CULTURE_ENGLISH_UK, CULTURE_ENGLISH_UK);
        [NotNull]
        public static CultureItem CULTURE_ITEM_ENGLISH_IE = new CultureItem(CULTURE_ENGLISH_IE, CULTURE_ENGLISH_IE);
        [NotNull]
        public static CultureItem CULTURE_ITEM_FRENCH_CH = new CultureItem(CULTURE_FRENCH_CH, CULTURE_FRENCH_CH);

        [NotNull]
        public static CultureItem CULTURE_ITEM_FRENCH_FR = new CultureItem(CULTURE_FRENCH_FR, CULTURE_FRENCH_FR);
        [NotNull]
        public static CultureItem CULTURE_ITEM_SPANISH_ES = new CultureItem(CULTURE_SPANISH_ES, CULTURE_SPANISH_ES);
        [NotNull]
        public static CultureItem CULTURE_ITEM_DUTCH_NL = new CultureItem(CULTURE_DUTCH_NL, CULTURE_DUTCH_NL);
        [NotNull]
        public static CultureItem CULTURE_ITEM_DUTCH_BE = new CultureItem(CULTURE_DUTCH_BE, CULTURE_DUTCH_BE);
        [NotNull]
        public static CultureItem CULTURE_ITEM_FRENCH_BE = new CultureItem(CULTURE_FRENCH_BE, CULTURE_FRENCH_BE);
        [NotNull]
        public static CultureItem CULTURE_ITEM_PORTUGUESE_BR = new CultureItem(CULTURE_PORTUGUESE_BR, CULTURE_PORTUGUESE_BR);

        /// <summary>
        /// This definitive list of specific cultures. All other lists are derived from it. Modification 
        /// to this array will propagate to all consumers. I.e. Adding a specie culture as a new language 
        /// is the foundation to adding the language
        /// </summary>
        private static readonly Dictionary<string, CultureItem> _specificCultures = SetupSpecificCultures();

        #endregion Static Culture/Language Data

        #region Substition Delegates and Callbacks

        // NOTE: Intentionally normalized delegate parameter name and parameter naming

        public enum CoreUIDataPiece
        {
            // Data that is effectively the same across reports, e.g. "ROOF"
            TokenList,
            // Calculation data coming from the display
            CalcFromDisplay,
            // Calculation data going to the display
            CalcToDisplay
        }

        #endregion

        #region Substition Routines/Properties

        /// <summary>
        /// This method/delegate/pattern allows you to intercept data coming OUT of the UI (have it pre-substituted when localized), and/or data going INTO the UI (postsubstitution)
        /// - An empty string will indicate that no substition is envisioned. The UI Layers will then attempt to perform the substitution. For now we handle both sides of the ledger
        /// </summary>
        public static ReplaceDataSetLanguageDelegate ReplaceDataSetLanguage { get; set; }

        /// <summary>
        /// The handler receives the kind of data, the culture name and the data itself, and returns
        /// the data to use instead; the property above holds one handler and is null until a caller
        /// assigns it.
        /// </summary>
        public delegate object ReplaceDataSetLanguageDelegate(CoreUIDataPiece dataPiece, string culture, object data);

        #endregion Substition Routines/Properties

        #region Culture Access Properties

        /// <summary>
        /// These return the CultureInfo built once in each CultureItem constructor, so repeated
        /// reads give the same instance.
        /// </summary>
        [NotNull]
        public static CultureInfo CULTURE_INFO_ENGLISH_US { get { return CULTURE_ITEM_ENGLISH_US.CultureInfo; } }
        [NotNull]
        public static CultureInfo CULTURE_INFO_ENGLISH_CA { get { return CULTURE_ITEM_ENGLISH_CA.CultureInfo; } }

        #endregion Culture Access Properties

        #region Initiazation Methods

        /// <summary>
        /// Helper to filter missing/null cultures
        /// </summary>
        /// <param name="item"></param>
        /// <param name="list"></param>
        private static void AddSpecificCultureItemToList(
            [NotNull] CultureItem item,
            [NotNull] Dictionary<string, CultureItem> list)
        {
            // Duplicate keys are skipped instead of throwing, so if two items share a name, the
            // first one added is the one kept.
            if (item.Key != null && !list.ContainsKey(item.Key))
            {
                list.Add(item.Key, item);
            }
        }

        /// <summary>
        /// Builds the master lookup list (_specificCultures) which is instanced immediately on class construction
        /// - To support a new culture, add it to this list
        /// </summary>
        /// <returns></returns>
        private static Dictionary<string, CultureItem> SetupSpecificCultures()
        {
            // The Add calls below fill this dictionary, and the derived lists and caches are later
            // built by enumerating its Values.
            Dictionary<string, CultureItem> specificCultures = new Dictionary<string, CultureItem>();

            AddSpecificCultureItemToList(CULTURE_ITEM_ENGLISH_US, specificCultures);
            AddSpecificCultureItemToList(CULTURE_ITEM_ENGLISH_UK, specificCultures);
            AddSpecificCultureItemToList(CULTURE_ITEM_ENGLISH_IE, specificCultures);
            AddSpecificCultureItemToList(CULTURE_ITEM_FRENCH_CA, specificCultures);
            AddSpecificCultureItemToList(CULTURE_ITEM_FRENCH_FR, specificCultures);
            AddSpecificCultureItemToList(CULTURE_ITEM_SPANISH_MX, specificCultures);
            AddSpecificCultureItemToList(CULTURE_ITEM_DUTCH_NL, specificCultures);
            AddSpecificCultureItemToList(CULTURE_ITEM_GERMAN_DE, specificCultures);
            AddSpecificCultureItemToList(CULTURE_ITEM_DUTCH_BE, specificCultures);
            AddSpecificCultureItemToList(CULTURE_ITEM_FRENCH_BE, specificCultures);
            AddSpecificCultureItemToList(CULTURE_ITEM_FRENCH_CH, specificCultures);
            AddSpecificCultureItemToList(CULTURE_ITEM_GERMAN_AT, specificCultures);
            AddSpecificCultureItemToList(CULTURE_ITEM_GERMAN_CH, specificCultures);
            AddSpecificCultureItemToList(CULTURE_ITEM_ENGLISH_CA, specificCultures);
            AddSpecificCultureItemToList(CULTURE_ITEM_ENGLISH_AU, specificCultures);
            AddSpecificCultureItemToList(CULTURE_ITEM_ENGLISH_NZ, specificCultures);
            AddSpecificCultureItemToList(CULTURE_ITEM_SPANISH_ES, specificCultures);
            AddSpecificCultureItemToList(CULTURE_ITEM_PORTUGUESE_BR, specificCultures);
          
            return specificCultures;
        }

        #endregion Initiazation Methods

        #region Culture List Building and Access Methods

        /// <summary>
        /// Get specific cultures
        /// </summary>
        public static Dictionary<string, CultureItem> SpecificCultures
        {
            get
            {
                // The live dictionary is returned, not a copy. The lazily built lists and the
                // prefix and base caches are not rebuilt once filled, so later changes to it do
                // not reach them.
                return _specificCultures;
            }
        }

        /// <summary>
        /// Workhorse cache
        /// </summary>
        private static List<string> _allBaseCultures;
        /// <summary>
        /// Workhorse cache
        /// </summary>
        private static List<string> _allSpecificCultures;

        /// <summary>
        /// This is a bottom-up list of base cultures derived from the specific cultures
        /// </summary>
        public static List<string> AllBaseCultures
        {
            get
            {
                // Use cached results for speed
                if (_allBaseCultures == null)
                {
                    // Built on the first read and kept. With the items above it holds 17 names,
                    // because en-CA's base en-US is already present.
                    _allBaseCultures = new List<string>();

                    // Add each base culture only once
                    foreach (CultureItem item in SpecificCultures.Values)
                    {
                        // List.Contains uses ordinal equality, so two base names that differ only
                        // in case would both be kept.
                        if (!_allBaseCultures.Contains(item.BaseCulture))
                        {
                            _allBaseCultures.Add(item.BaseCulture);
                        }
                    }
                }
                return _allBaseCultures;
            }
        }
        /// <summary>
        /// List of all specific culture names
        /// </summary>
        public static List<string> AllSpecificCultures
        {
            get
            {
                // Same lazy pattern as AllBaseCultures but without a duplicate check, since the
                // dictionary keys are already distinct.
                if (_allSpecificCultures == null)
                {
                    // Holds each item's SpecificCulture in its original casing, unlike the
                    // upper-cased dictionary keys; with the items above that makes 18 entries.
                    _allSpecificCultures = new List<string>();
                    foreach (CultureItem item in SpecificCultures.Values)
                    {
                        _allSpecificCultures.Add(item.SpecificCulture);
                    }
                }

                return _allSpecificCultures;
            }
        }
        #endregion Culture List Building and Access Methods

        #region Public Language/Culture Methods

        /// <summary>
        /// Get the supported culture to use for a user language
        /// </summary>
        /// <param name="userLanguage"></param>
        /// <param name="defaultLanguage"></param>
        /// <returns></returns>
        public static bool GetSupportedDefaultLanguage(
            [NotNull] string userLanguage,
            out string defaultLanguage)
        {
            // Exact matches are tried first with case-sensitive ordinal Equals, and each returns
            // the input unchanged. So "en-US" yields "en-US", but "EN-US" misses every branch
            // here.
            if (userLanguage.Equals(CULTURE_ENGLISH_US))
            {
                defaultLanguage = CULTURE_ENGLISH_US;
            }
            else if (userLanguage.Equals(CULTURE_DUTCH_NL))
            {
                defaultLanguage = CULTURE_DUTCH_NL;
            }
            else if (userLanguage.Equals(CULTURE_DUTCH_BE))
            {
                defaultLanguage = CULTURE_DUTCH_BE;
            }
            else if (userLanguage.Equals(CULTURE_ENGLISH_CA))
            {
                defaultLanguage = CULTURE_ENGLISH_CA;
            }
            else if (userLanguage.Equals(CULTURE_ENGLISH_UK))
            {
                defaultLanguage = CULTURE_ENGLISH_UK;
            }
            else if (userLanguage.Equals(CULTURE_ENGLISH_IE))
            {
                defaultLanguage = CULTURE_ENGLISH_IE;
            }
            else if (userLanguage.Equals(CULTURE_ENGLISH_AU))
            {
                defaultLanguage = CULTURE_ENGLISH_AU;
            }
            else if (userLanguage.Equals(CULTURE_ENGLISH_NZ))
            {
                defaultLanguage = CULTURE_ENGLISH_NZ;
            }
            else if (userLanguage.Equals(CULTURE_FRENCH_CA))
            {
                defaultLanguage = CULTURE_FRENCH_CA;
            }
            else if (userLanguage.Equals(CULTURE_FRENCH_FR))
            {
                defaultLanguage = CULTURE_FRENCH_FR;
            }
            else if (userLanguage.Equals(CULTURE_FRENCH_BE))
            {
                defaultLanguage = CULTURE_FRENCH_BE;
            }
            else if (userLanguage.Equals(CULTURE_FRENCH_CH))
            {
                defaultLanguage = CULTURE_FRENCH_CH;
            }
            else if (userLanguage.Equals(CULTURE_GERMAN_DE))
            {
                defaultLanguage = CULTURE_GERMAN_DE;
            }
            else if (userLanguage.Equals(CULTURE_GERMAN_CH))
            {
                defaultLanguage = CULTURE_GERMAN_CH;
            }
            else if (userLanguage.Equals(CULTURE_GERMAN_AT))
            {
                defaultLanguage = CULTURE_GERMAN_AT;
            }
            else if (userLanguage.Equals(CULTURE_PORTUGUESE_BR))
            {
                defaultLanguage = CULTURE_PORTUGUESE_BR;
            }
            else if (userLanguage.Equals(CULTURE_SPANISH_MX))
            {
                defaultLanguage = CULTURE_SPANISH_MX;
            }
            else if (userLanguage.Equals(CULTURE_SPANISH_ES))
            {
                defaultLanguage = CULTURE_SPANISH_ES;
            }
            //Language Base, if regional version is not available
            else if (userLanguage.StartsWith(PREFIX_ENGLISH))
            {
                // A prefix match only supplies a default region for the language, so "en-ZA"
                // becomes en-US and the method returns true. StartsWith is case-sensitive, so
                // "EN-ZA" falls through to the final branch.
                defaultLanguage = CULTURE_ENGLISH_US;
            }
            else if (userLanguage.StartsWith(PREFIX_SPANISH))
            {
                // Spanish and French fall back to es-MX and fr-CA rather than to es-ES or fr-FR.
                defaultLanguage = CULTURE_SPANISH_MX;
            }
            else if (userLanguage.StartsWith(PREFIX_FRENCH))
            {
                defaultLanguage = CULTURE_FRENCH_CA;
            }
            else if (userLanguage.StartsWith(PREFIX_GERMAN))
            {
                defaultLanguage = CULTURE_GERMAN_DE;
            }
            else if (userLanguage.StartsWith(PREFIX_DUTCH))
            {
                defaultLanguage = CULTURE_DUTCH_NL;
            }
            else if (userLanguage.StartsWith(PREFIX_PORTUGUESE))
            {
                defaultLanguage = CULTURE_PORTUGUESE_BR;
            }
            else
            {
                // Unsupported languages still get en-US in the out value, so callers have a usable
                // culture even when false comes back; for example, "it-IT" gives en-US and false.
                defaultLanguage = CULTURE_ENGLISH_US;
                return false;
            }
            return true;
        }
        #endregion Languages Support  Methods

        #region Static Culture Data, Culture Tests

        /// <summary>
        /// Check if a supplied culture indicates American English
        /// </summary>
        /// <param name="culture"></param>
        /// <returns></returns>
        public static bool IsEnglishUS(string culture)
        {
            // Null or empty counts as American English, and the comparison ignores case, so
            // "EN-us" also matches.
            return String.IsNullOrEmpty(culture) || String.Compare(culture, CULTURE_ENGLISH_US, StringComparison.OrdinalIgnoreCase) == 0;
        }

        /// <summary>
        /// Check if a supplied culture indicates Canadian English
        /// </summary>
        /// <param name="culture"></param>
        /// <returns></returns>
        public static bool IsEnglishCA(string culture)
        {
            // As in IsEnglishUS, null or empty returns true here, so both tests are true for a
            // missing culture.
            return String.IsNullOrEmpty(culture) || String.Compare(culture, CULTURE_ENGLISH_CA, StringComparison.OrdinalIgnoreCase) == 0;
        }

        #endregion Static Culture Data, Culture Tests

        #region Culture Query and Convenience Gets

        /// <summary>
        /// Cache to minimize lookups
        /// </summary>
        private static Dictionary<string, List<CultureItem>> _culturesByPrefix = null;
        /// <summary>
        /// Get specific cultures that share a prefix
        /// </summary>
        /// <param name="prefix"></param>
        /// <returns></returns>
        public static List<CultureItem> GetCulturesWithPrefix(
            [NotNull] string prefix)
        {
            List<CultureItem> cultureItems;

            // The prefix cache is filled from SpecificCultures on the first call and then reused
            // for every prefix asked afterwards.
            if (_culturesByPrefix == null)
            {
                _culturesByPrefix = new Dictionary<string, List<CultureItem>>();

                foreach (CultureItem item in SpecificCultures.Values)
                {
                    List<CultureItem> list;
                    // The cache keys and the lookup below are both upper-cased, so "DE" and "de"
                    // find the same list; for "de" it holds the de-DE, de-AT and de-CH items.
                    if (!_culturesByPrefix.TryGetValue(item.Prefix.ToUpper(), out list))
                    {
                        list = new List<CultureItem>();
                        _culturesByPrefix.Add(item.Prefix.ToUpper(), list);
                    }
                    list.Add(item);
                }
            }

            if (!_culturesByPrefix.TryGetValue(prefix.ToUpper(), out cultureItems))
            {
                // An unknown prefix gives null, not an empty list. A found list is the cached
                // instance itself, shared by all callers.
                return null;
            }
            else
            {
                return cultureItems;
            }
        }

        /// <summary>
        /// Cache to minimize lookups
        /// </summary>
        private static Dictionary<string, List<CultureItem>> _culturesByBase = null;
        /// <summary>
        /// Get specific cultures that share a base
        /// </summary>
        /// <param name="baseCulture"></param>
        /// <returns></returns>
        public static List<CultureItem> GetSpecificCultures(
            [NotNull] string baseCulture)
        {
            List<CultureItem> cultureItems;

            if (_culturesByBase == null)
            {
                _culturesByBase = new Dictionary<string, List<CultureItem>>();

                foreach (CultureItem item in SpecificCultures.Values)
                {
                    List<CultureItem> list;
                    // Items are grouped by base culture, so only bases that some item maps to
                    // become keys. For example, "en-US" returns en-US and en-CA, "en-GB" returns
                    // only en-GB, and "en-CA" returns null because no item uses it as a base.
                    if (!_culturesByBase.TryGetValue(item.BaseCulture.ToUpper(), out list))
                    {
                        list = new List<CultureItem>();
                        _culturesByBase.Add(item.BaseCulture.ToUpper(), list);
                    }
                    list.Add(item);
                }
            }

            if (!_culturesByBase.TryGetValue(baseCulture.ToUpper(), out cultureItems))
            {
                return null;
            }
            else
            {
                return cultureItems;
            }
        }

        /// <summary>
        /// Get base culture for specific culture
        /// </summary>
        /// <param name="specificCulture"></param>
        /// <returns></returns>
        public static string GetBaseCulture([NotNull] string specificCulture)
        {
            CultureItem item;
            // The lookup goes through the upper-cased dictionary key, so "en-ca" finds the en-CA
            // item and returns "en-US"; an unsupported name returns null.
            if (!SpecificCultures.TryGetValue(specificCulture.ToUpper(), out item))
            {
                return null;
            }
            return item.BaseCulture;
        }

        /// <summary>
        /// Get the culture to substitute for a regional culture
        /// </summary>
        /// <param name="cultureCode"></param>
        /// <returns></returns>
        public static string GetSubstitutionCulture(string cultureCode)
        {
            // This is a case-sensitive switch on the exact constants; any other value, including
            // null or a lower-case variant, comes back unchanged.
            switch (cultureCode)
            {
                // This mapping is separate from CultureItem.BaseCulture. en-AU, en-NZ and en-IE
                // keep themselves as base there but are replaced by en-GB here, while en-CA maps
                // to en-US in both.
                case CULTURE_ENGLISH_IE:
                case CULTURE_ENGLISH_NZ:
                case CULTURE_ENGLISH_AU:
                    return CULTURE_ENGLISH_UK;
                case CULTURE_DUTCH_BE:
                    return CULTURE_DUTCH_NL;
                case CULTURE_FRENCH_BE:
                case CULTURE_FRENCH_CH:
                    return CULTURE_FRENCH_FR;
                case CULTURE_ENGLISH_CA:
                    return CULTURE_ENGLISH_US;
                case CULTURE_GERMAN_AT:
                case CULTURE_GERMAN_CH:
                    return CULTURE_GERMAN_DE;
                default:
                    return cultureCode;
            }
        }

        #endregion Culture Query and Convenience Gets
    }
}
