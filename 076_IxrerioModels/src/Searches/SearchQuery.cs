namespace Ixrerio.Models.Searches
{
    /// <summary>
    /// Exposes a standard query for API searches, with support for a raw search string.
    /// Actual search syntax and support for standard operators is up to the underlying API.
    /// </summary>
    public class SearchQuery
    {
        #region Fields
        /// <summary>
        /// Dutch is the zero value of QueryLanguage, so without this initializer an unset language
        /// would be Dutch rather than English.
        /// </summary>
        private QueryLanguage _queryLanguage = QueryLanguage.English;
        #endregion

        #region Properties
        /// <summary>
        /// Gets or sets the query string to match against.
        /// </summary>
        public string Query
        {
            // Stored unparsed and unvalidated.
            get;
            set;
        }

        /// <summary>
        /// Gets or sets the language in which to tokenize the given text.
        /// </summary>
        public QueryLanguage QueryLanguage
        {
            get
            {
                return _queryLanguage;
            }

            set
            {
                _queryLanguage = value;
            }
        }
        #endregion
    }
}
