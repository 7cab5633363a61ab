/*
 * Holds one translation entry: an English description, plus all its translations packed into one
 * attribute string of language and translation pairs. CreateTranslationsString and
 * SplitTranslationsString convert between that string and two parallel lists, and
 * GetTranslationForLang uses the splitter to look up one culture.
 */
namespace Ixrerio.Data.SystemDoc
{
    using System.Collections.Generic;
    using System.Text;
    using Core.Sys;

    //=========================================
    /// <summary>
    /// Encapsulates a translation for an IH data block item
    /// </summary>
    [ClassCertified ( NoMonetaryCalculations = true )]
    public class IHDataBlockTranslationItemDoc : XactDoc
    {
        /// <summary>
        /// Same element name as IHDataDoc, so hierarchy navigation through CreateCorrectType yields
        /// IHDataDoc for these elements.
        /// </summary>
        internal static readonly XMLTag TAG_NAME = XMLTagStrings.GetTag("IHDATA");
        private static readonly XMLTag ATTR_ENGLISH_DESC = XMLTagStrings.GetTag("englishDescription");
        private static readonly XMLTag ATTR_TRANSLATIONS = XMLTagStrings.GetTag("translations");
        private const char MAJOR_SEPARATOR = '|';
        private const char MINOR_SEPARATOR = '_';

        //==============================
        public IHDataBlockTranslationItemDoc() : base(TAG_NAME) { }

        //==============================
        public IHDataBlockTranslationItemDoc(IHDataBlockTranslationItemDoc peer) : base(peer) { }

        //==============================
        public IHDataBlockTranslationItemDoc(XactDoc parent) : base(parent, TAG_NAME) { }
        #region ==================================== PUBLIC METHODS =============================

        //==============================
        public void Assign(IHDataBlockTranslationItemDoc peer)
        {
            base.Assign(peer);
        }

        //==============================
        public static string CreateTranslationsString(List<string> languages, List<string> translations)
        {
            // The lists are paired by index, and empty or mismatched lists give null. Example:
            // en-US and fr-FR with Roof and Toit give en-US_Roof|fr-FR_Toit.
            if (languages.Count == 0 || translations.Count != languages.Count)
            {
                return null;
            }

            var sb = new StringBuilder();
            for (var i = 0; i < languages.Count; ++i)
            {
                if (i > 0)
                {
                    sb.Append(MAJOR_SEPARATOR);
                }
                // Each pair is written as language, '_' and translation, with '|' only between
                // pairs.
                sb.AppendFormat("{0}{1}{2}", languages[i], MINOR_SEPARATOR, translations[i]);
            }

            return sb.ToString();
        }

        //==============================
        public static bool SplitTranslationsString(string translationString, out List<string> languages, out List<string> translations)
        {
            languages = new List<string>();
            translations = new List<string>();
            // Both separators split alike, so tokens alternate between language and translation. A
            // round trip therefore needs no language or translation to contain '|' or '_'.
            // Example: en-US_Roof|fr-FR_Toit yields en-US and fr-FR, with Roof and Toit.
            var tokens = translationString.Split(new[] { MAJOR_SEPARATOR, MINOR_SEPARATOR });
            var numTokens = tokens.Length;
            for (var i = 0; i < numTokens; ++i)
            {
                languages.Add(tokens[i]);
                // An odd token count leaves a language without its translation, so the method
                // fails and both out lists become null instead of partial lists.
                if (++i >= numTokens)
                {
                    languages = null;
                    translations = null;
                    return false;
                }
                translations.Add(tokens[i]);
            }
            return true;
        }

        //==============================
        public string GetTranslationForLang(string culture)
        {
            List<string> languages, translations;
            // Unparsable data and an absent culture both give null, and the first matching
            // language wins.
            if (SplitTranslationsString(Translations, out languages, out translations))
            {
                // go ordinal, case sensitive so that en-US does not match en-us
                for (var i = 0; i < languages.Count; ++i)
                {
                    if (languages[i] == culture)
                    {
                        return translations[i];
                    }
                }
            }
            return null;
        }

        #endregion // PUBLIC METHODS

        #region PROPERTIES

        //==============================
        public string EnglishDescription
        {
            get
            {
                return ReadString(ATTR_ENGLISH_DESC);
            }
            set
            {
                Write(ATTR_ENGLISH_DESC, value);
            }
        }
        //==============================
        public string Translations
        {
            get
            {
                // Holds the packed string that CreateTranslationsString builds.
                return ReadString(ATTR_TRANSLATIONS);
            }
            set
            {
                Write(ATTR_TRANSLATIONS, value);
            }
        }

        // ==================================== HELPERS ================================================
        #region ==================================== HELPERS ================================================

        protected override Core.Sys.XMLTag EleTag { get { return TAG_NAME; } }

        #endregion

        #endregion // PROPERTIES

    }
}
