/*
 * Defines the supported language prefixes and culture names, builds one SktCultureItem per
 * culture, and indexes them at type initialization in a dictionary keyed by upper-cased name.
 * GetBaseCulture uses that dictionary to map a specific culture to its base culture. IsEnglishUS
 * compares a name directly against the en-US constant. A settable delegate lets outside code
 * supply replacement data for a culture; it starts out null.
 */
using System.Collections.Generic;

namespace Sketch.Data.Res.Extras
{
    public static class SktSysLang
    {
        public const string PREFIX_GERMAN = "de";
        public const string PREFIX_ENGLISH = "en";
        public const string PREFIX_FRENCH = "fr";
        public const string PREFIX_SPANISH = "es";
        public const string PREFIX_DUTCH = "nl";
        public const string PREFIX_PORTUGUESE = "pt";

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
        public const string CULTURE_DUTCH_BE = "nl-BE";
        public const string CULTURE_GERMAN_AT = "de-AT";
        public const string CULTURE_GERMAN_CH = "de-CH";
        public const string CULTURE_FRENCH_CH = "fr-CH";

		public const string CULTURE_ALL = "all";

        /// <summary>
        /// Holds a caller-supplied handler of the delegate type declared below. It stays null until
        /// some code assigns one.
        /// </summary>
        public static ReplaceDataSetLanguageDelegate ReplaceDataSetLanguage { get; set; } = null;

		/// <summary>
		/// Each item passes its own name as base culture except English Canada, which maps to
		/// en-US, so GetBaseCulture("en-CA") returns "en-US".
		/// </summary>
		public static SktCultureItem CULTURE_ITEM_ENGLISH_US = new SktCultureItem("en-US", "en-US");
		public static SktCultureItem CULTURE_ITEM_FRENCH_CA = new SktCultureItem("fr-CA", "fr-CA");
		public static SktCultureItem CULTURE_ITEM_SPANISH_MX = new SktCultureItem("es-MX", "es-MX");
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

        /// <summary>
        /// Static field initializers run in textual order, so this one must stay below the items it
        /// reads. Placed above them, the items would still be null and item.Key would throw during
        /// type initialization.
        /// </summary>
        static readonly Dictionary<string, SktCultureItem> _specificCultures = SetupSpecificCultures();

        
        /// <summary>
        /// Skips items whose key is already present. The first item added for a key wins, and a
        /// repeat never reaches Dictionary.Add, which would throw on a duplicate.
        /// </summary>
        private static void AddSpecificCultureItemToList(SktCultureItem item, Dictionary<string, SktCultureItem> list)
        {
            if (item.Key != null && !list.ContainsKey(item.Key))
            {
                list.Add(item.Key, item);
            }
        }

        /// <summary>
        /// Registers all 18 items declared above. The dictionary keeps the instances held at that
        /// moment, so later assigning another item to one of those public fields does not change
        /// the lookup.
        /// </summary>
        private static Dictionary<string, SktCultureItem> SetupSpecificCultures()
        {
            Dictionary<string, SktCultureItem> list = new Dictionary<string, SktCultureItem>();
            AddSpecificCultureItemToList(CULTURE_ITEM_ENGLISH_US, list);
            AddSpecificCultureItemToList(CULTURE_ITEM_ENGLISH_UK, list);
            AddSpecificCultureItemToList(CULTURE_ITEM_ENGLISH_IE, list);
            AddSpecificCultureItemToList(CULTURE_ITEM_FRENCH_CA, list);
            AddSpecificCultureItemToList(CULTURE_ITEM_FRENCH_FR, list);
            AddSpecificCultureItemToList(CULTURE_ITEM_SPANISH_MX, list);
            AddSpecificCultureItemToList(CULTURE_ITEM_DUTCH_NL, list);
            AddSpecificCultureItemToList(CULTURE_ITEM_GERMAN_DE, list);
            AddSpecificCultureItemToList(CULTURE_ITEM_DUTCH_BE, list);
            AddSpecificCultureItemToList(CULTURE_ITEM_FRENCH_BE, list);
            AddSpecificCultureItemToList(CULTURE_ITEM_FRENCH_CH, list);
            AddSpecificCultureItemToList(CULTURE_ITEM_GERMAN_AT, list);
            AddSpecificCultureItemToList(CULTURE_ITEM_GERMAN_CH, list);
            AddSpecificCultureItemToList(CULTURE_ITEM_ENGLISH_CA, list);
            AddSpecificCultureItemToList(CULTURE_ITEM_ENGLISH_AU, list);
            AddSpecificCultureItemToList(CULTURE_ITEM_ENGLISH_NZ, list);
            AddSpecificCultureItemToList(CULTURE_ITEM_SPANISH_ES, list);
            AddSpecificCultureItemToList(CULTURE_ITEM_PORTUGUESE_BR, list);
            return list;
        }

        /// <summary>
        /// Upper-cases the input to match Key, so "en-ca" and "EN-CA" both resolve to "en-US". An
        /// unknown name returns null, and a null argument throws on ToUpper.
        /// </summary>
        public static string GetBaseCulture(string specificCulture)
        {
            if (!_specificCultures.TryGetValue(specificCulture.ToUpper(), out SktCultureItem item)) return null;
			return item.BaseCulture;
        }

        /// <summary>
        /// Treats null or empty as English US and otherwise compares ordinally ignoring case, so
        /// "EN-us" matches but "en" does not.
        /// </summary>
        public static bool IsEnglishUS(string culture)
        {
            return (string.IsNullOrEmpty(culture) || string.Compare(culture, CULTURE_ENGLISH_US, System.StringComparison.OrdinalIgnoreCase) == 0);
        }

        /// <summary>
        /// Returns the CultureInfo created once for the en-US item, so every read yields the same
        /// instance.
        /// </summary>
        public static System.Globalization.CultureInfo CULTURE_INFO_ENGLISH_US => CULTURE_ITEM_ENGLISH_US.CultureInfo;

        /// <summary>
        /// Passed as the first argument of the delegate below to say which piece of data is being
        /// handed over.
        /// </summary>
        public enum CoreUIDataPiece { TokenList, CalcFromDisplay, CalcToDisplay }
        /// <summary>
        /// Receives the data piece kind, a culture name and the data itself, and returns an object.
        /// </summary>
        public delegate object ReplaceDataSetLanguageDelegate(CoreUIDataPiece dataPiece, string culture, object data);
    }
}
