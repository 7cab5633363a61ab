namespace Ixrerio.Models.Searches
{
    /// <summary>
    /// Exposes a search query that has advanced filtering for projects well as the
    /// ability to filter by a project name.  All multi-value filters are considered
    /// OR'ed together, while the name is considered AND'd with all other filters.
    /// </summary>
    public class NamedProjectFilteredSearch : ProjectFilteredSearch
    {
        #region Properties
        /// <summary>
        /// Gets or sets the project name to filter results by.
        /// </summary>
        public string Name
        {
            // A single name rather than a set, so it has no OR within itself and narrows every
            // other filter.
            get;
            set;
        }
        #endregion
    }
}
