using System.Collections.Generic;

namespace Ixrerio.Models.Searches
{
    /// <summary>
    /// Exclusively serves as a proxy for API results, so that total
    /// result counts can be filled out simultaneously.
    /// </summary>
    /// <typeparam name="T">The type of the documents returned.</typeparam>
    public class SearchResults<T>
    {
        #region Properties
        /// <summary>
        /// Gets or sets the documents returned by the search.
        /// </summary>
        public IEnumerable<T> Documents
        {
            get;
            set;
        }

        /// <summary>
        /// Gets or sets the total number of available documents.
        /// </summary>
        public int Total
        {
            // Counts every match, so it can exceed the number in Documents, for example 250
            // matches with 25 returned.
            get;
            set;
        }
        #endregion
    }
}
