namespace Ixrerio.Models.Searches
{
    /// <summary>
    /// Handles/exposes conversions for anything to do with query languages in IXRERIO, since
    /// they're internally coded.
    /// </summary>
    public static class QueryLanguageExtensions
    {
        #region Methods
        /// <summary>
        /// Converts a language code into its matching language, defaulting to English (US).
        /// </summary>
        /// <param name="code">The code to convert.</param>
        /// <returns>The matching query language.</returns>
        public static QueryLanguage CodeToLanguage(string code)
        {
            // Null gives English, the same as any unmatched code.
            if (code == null)
            {
                return QueryLanguage.English;
            }

            // Matching is exact and case-sensitive, so "EN", "en-US" or "pt-BR" fall through to
            // English.
            switch (code)
            {
                case "nl": return QueryLanguage.Dutch;
                case "en": return QueryLanguage.English;
                case "fr": return QueryLanguage.French;
                case "de": return QueryLanguage.German;
                case "pt": return QueryLanguage.Portuguese;
                case "es": return QueryLanguage.Spanish;
            }

            // Never fails, so callers cannot tell an unknown code from "en".
            return QueryLanguage.English;
        }
        #endregion
    }
}
