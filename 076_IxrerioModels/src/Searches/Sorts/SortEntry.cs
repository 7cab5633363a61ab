namespace Ixrerio.Models.Searches.Sorts
{
    /// <summary>
    /// Every Ixrerio search supports sorting.  By default, searches will sort by relevance.  Otherwise,
    /// you can specify enums of the type you're searching for.
    /// </summary>
    /// <typeparam name="T">The type of sorting field to be used.</typeparam>
    public class SortEntry<T>
    {
        #region Properties
        /// <summary>
        /// Gets or sets the field to sort by.
        /// </summary>
        public T SortBy
        {
            // T is unconstrained. The searches here use CreatedUpdatedSortableField or
            // UserSortableField.
            get;
            set;
        }

        /// <summary>
        /// Gets or sets a value indicating whether or not the sort should be done ascending.
        /// </summary>
        public bool SortAscending
        {
            // Defaults to false, so an entry that sets only SortBy is not ascending.
            get;
            set;
        }
        #endregion
    }
}
