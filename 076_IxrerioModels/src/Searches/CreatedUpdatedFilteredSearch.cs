using System;

namespace Ixrerio.Models.Searches
{
    /// <summary>
    /// Exposes a search query that exposes search filters for created and updated
    /// dates.
    /// </summary>
    public abstract class CreatedUpdatedFilteredSearch : SearchQuery
    {
        #region Properties
        /// <summary>
        /// Gets or sets the earliest created date to retrieve, inclusive.
        /// </summary>
        public DateTime? CreatedLowerBound
        {
            // Abstract, so only the derived filtered searches are created. Each bound is nullable
            // and set on its own, so one bound can be given without the other.
            get;
            set;
        }

        /// <summary>
        /// Gets or sets the latest created date to retrieve, inclusive.
        /// </summary>
        public DateTime? CreatedUpperBound
        {
            get;
            set;
        }

        /// <summary>
        /// Gets or sets the earliest updated date to retrieve, inclusive.
        /// </summary>
        public DateTime? UpdatedLowerBound
        {
            get;
            set;
        }

        /// <summary>
        /// Gets or sets the latest updated date to retrieve, inclusive.
        /// </summary>
        public DateTime? UpdatedUpperBound
        {
            get;
            set;
        }

        /// <summary>
        /// Gets or sets a value indicating whether the search should filter updated
        /// by a certain number of days in the past.
        /// </summary>
        public bool UseUpdatedInPastXDays
        {
            // A separate flag from UpdatedInPastXDays, so a day count can be stored while the
            // filter stays off.
            get;
            set;
        }

        /// <summary>
        /// Gets or sets the number of days in the past to look for an update.  Set
        /// UseUpdatedInPastXDays to decide whether to use.
        /// </summary>
        public int? UpdatedInPastXDays
        {
            // Nullable, so the flag can be true while this is still null.
            get;
            set;
        }
        #endregion
    }
}
