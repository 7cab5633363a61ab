/*
 * Defines a fixed set of supported cultures, each pairing a specific culture name with a base
 * culture, a CultureInfo and a language prefix. The static items are built when SktSysLang is
 * first used, then collected into a dictionary keyed by the upper-cased name. GetBaseCulture
 * upper-cases its input the same way, so lookups ignore case. A delegate property typed to
 * transform a data piece for a culture is also exposed.
 */
using System;
using System.Collections.Generic;

namespace Sketch.Data.Res.Extras
{
    public class SktCultureItem
    {
        public readonly string Key;
        public readonly string SpecificCulture;
        public readonly string BaseCulture;
        public readonly global::System.Globalization.CultureInfo CultureInfo;
        public readonly string Prefix;

        /// <summary>
        /// Neither argument is checked. A null specificCulture fails at ToUpper, and a name the
        /// runtime doesn't recognise makes the CultureInfo constructor throw.
        /// </summary>
        public SktCultureItem(string specificCulture, string baseCulture)
        {
            SpecificCulture = specificCulture;
            BaseCulture = baseCulture;
            // Key is upper-cased here and GetBaseCulture upper-cases its argument, so "en-ca" and
            // "EN-CA" resolve to the same entry. Both sides must keep using the same casing rule.
            Key = specificCulture.ToUpper();
            CultureInfo = new System.Globalization.CultureInfo(specificCulture);
            Prefix = GetPrefix(specificCulture);
        }

        /// <summary>
        /// Returns the text before the first hyphen, so "fr-CA" gives "fr". A name with no hyphen
        /// comes back whole, and "" gives "". A null culture throws.
        /// </summary>
        public static string GetPrefix(string culture)
        {
            string[] c = culture.Split(new char[] { '-' });
            if (c.Length == 0)
            {
                return string.Empty;
            }

            return c[0];
        }
    }

    public static class SktSysLang
    {
        /// <summary>
        /// Only a getter is declared here, so from this file the property returns whatever this
        /// field holds.
        /// </summary>
        private static ReplaceDataSetLanguageDelegate _replaceDataSetLanguage;

        public static ReplaceDataSetLanguageDelegate ReplaceDataSetLanguage
        {
            get { return _replaceDataSetLanguage; }
        }

        /// <summary>
        /// The values are explicit ints, so they stay stable if members are reordered.
        /// </summary>
        public enum CoreUIDataPiece : int
        {
            TokenList = 0,
            CalcFromDisplay = 1,
            CalcToDisplay = 2
        }

        public delegate object ReplaceDataSetLanguageDelegate(CoreUIDataPiece dataPiece, string culture, object data);

        /// <summary>
        /// These items are created during type initialization. If any constructor throws, the error
        /// surfaces as a TypeInitializationException on first use of SktSysLang.
        /// </summary>
        public static SktCultureItem CULTURE_ITEM_ENGLISH_US = new SktCultureItem("en-US", "en-US");

        public static SktCultureItem CULTURE_ITEM_FRENCH_CA = new SktCultureItem("fr-CA", "fr-CA");

        public static SktCultureItem CULTURE_ITEM_SPANISH_MX = new SktCultureItem("es-MX", "es-MX");

        /// <summary>
        /// This is the only item whose base culture differs from its specific culture: en-CA falls
        /// back to en-US.
        /// </summary>
        public static SktCultureItem CULTURE_ITEM_ENGLISH_CA = new SktCultureItem("en-CA", "en-US");

        public static SktCultureItem CULTURE_ITEM_GERMAN_DE = new SktCultureItem("de-DE", "de-DE");
        public static SktCultureItem CULTURE_ITEM_GERMAN_AT = new SktCultureItem("de-AT", "de-AT");
        public static SktCultureItem CULTURE_ITEM_GERMAN_CH = new SktCultureItem("de-CH", "de-CH");
        public static SktCultureItem CULTURE_ITEM_ENGLISH_AU = new SktCultureItem("en-AU", "en-AU");
        public static SktCultureItem CULTURE_ITEM_ENGLISH_NZ = new SktCultureItem("en-NZ", "en-NZ");
        public static SktCultureItem CULTURE_ITEM_ENGLISH_UK = new SktCultureItem("en-GB", "en-GB");
        public static SktCultureItem CULTURE_ITEM_ENGLISH_IE = new SktCultureItem("en-IE", "en-IE");
        public static SktCultureItem CULTURE_ITEM_FRENCH_CH = new SktCultureItem("fr-CH", "fr-CH");
        public static SktCultureItem CULTURE_ITEM_FRENCH_FR = new SktCultureItem("fr-FR", "fr-FR");
        public static SktCultureItem CULTURE_ITEM_SPANISH_ES = new SktCultureItem("es-ES", "es-ES");
        public static SktCultureItem CULTURE_ITEM_DUTCH_NL = new SktCultureItem("nl-NL", "nl-NL");
        public static SktCultureItem CULTURE_ITEM_DUTCH_BE = new SktCultureItem("nl-BE", "nl-BE");
        public static SktCultureItem CULTURE_ITEM_FRENCH_BE = new SktCultureItem("fr-BE", "fr-BE");
        public static SktCultureItem CULTURE_ITEM_PORTUGUESE_BR = new SktCultureItem("pt-BR", "pt-BR");

        private static void AddSpecificCultureItemToList(SktCultureItem item, Dictionary<string, SktCultureItem> list)
        {
            if (item.Key != null)
            {
                // Duplicate keys are silently skipped, so the first item added for a key wins.
                if (!list.ContainsKey(item.Key))
                {
                    list.Add(item.Key, item);
                }
            }
        }

        /// <summary>
        /// Every item must be listed here to be found by GetBaseCulture. An item declared above but
        /// not added returns null from that lookup.
        /// </summary>
        private static Dictionary<string, SktCultureItem> SetupSpecificCultures()
        {
            Dictionary<string, SktCultureItem> d = new Dictionary<string, SktCultureItem>();
            AddSpecificCultureItemToList(CULTURE_ITEM_ENGLISH_US, d);
            AddSpecificCultureItemToList(CULTURE_ITEM_ENGLISH_UK, d);
            AddSpecificCultureItemToList(CULTURE_ITEM_ENGLISH_IE, d);
            AddSpecificCultureItemToList(CULTURE_ITEM_FRENCH_CA, d);
            AddSpecificCultureItemToList(CULTURE_ITEM_FRENCH_FR, d);
            AddSpecificCultureItemToList(CULTURE_ITEM_SPANISH_MX, d);
            AddSpecificCultureItemToList(CULTURE_ITEM_DUTCH_NL, d);
            AddSpecificCultureItemToList(CULTURE_ITEM_GERMAN_DE, d);
            AddSpecificCultureItemToList(CULTURE_ITEM_DUTCH_BE, d);
            AddSpecificCultureItemToList(CULTURE_ITEM_FRENCH_BE, d);
            AddSpecificCultureItemToList(CULTURE_ITEM_FRENCH_CH, d);
            AddSpecificCultureItemToList(CULTURE_ITEM_GERMAN_AT, d);
            AddSpecificCultureItemToList(CULTURE_ITEM_GERMAN_CH, d);
            AddSpecificCultureItemToList(CULTURE_ITEM_ENGLISH_CA, d);
            AddSpecificCultureItemToList(CULTURE_ITEM_ENGLISH_AU, d);
            AddSpecificCultureItemToList(CULTURE_ITEM_ENGLISH_NZ, d);
            AddSpecificCultureItemToList(CULTURE_ITEM_SPANISH_ES, d);
            AddSpecificCultureItemToList(CULTURE_ITEM_PORTUGUESE_BR, d);
            return d;
        }

        /// <summary>
        /// This initializer must stay textually below the CULTURE_ITEM fields. Static fields
        /// initialize in declaration order, and if it moved above them it would read nulls and fail
        /// at item.Key.
        /// </summary>
        private static readonly Dictionary<string, SktCultureItem> _specificCultures = SetupSpecificCultures();

        public static string GetBaseCulture(string specificCulture)
        {
            SktCultureItem item;
            // Unknown names return null instead of throwing. For example, "EN-CA" gives "en-US",
            // while "it-IT" gives null. A null argument throws at ToUpper.
            if (!_specificCultures.TryGetValue(specificCulture.ToUpper(), out item))
            {
                return null;
            }

            return item.BaseCulture;
        }

        public static bool IsEnglishUS(string culture)
        {
            // A null or empty culture counts as en-US. Any other value must equal "en-US" ignoring
            // case, so "EN-us" matches but "en" does not.
            return string.IsNullOrEmpty(culture) || string.Compare(culture, "en-US", StringComparison.OrdinalIgnoreCase) == 0;
        }

        public static global::System.Globalization.CultureInfo CULTURE_INFO_ENGLISH_US
        {
            get { return CULTURE_ITEM_ENGLISH_US.CultureInfo; }
        }
    }
}
