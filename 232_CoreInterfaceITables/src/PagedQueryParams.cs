using System;
using System.Runtime.Serialization;

namespace Core.Interface.ITables
{
    /// <summary>
    /// Contains generic paging parameters that may be included on some calls.
    /// </summary>
    [DataContract]
    public abstract class PagedQueryParams : IComparable<PagedQueryParams>
    {
        //IMPORTANT: Derived classes MUST implement this with no additional logic 
        // whatsoever other than comparing this object to each other class type's members.
        // This saves us code from calling the base class's logic.
        protected abstract int OnCompareTo(PagedQueryParams other);

        /// <summary>
        /// -1 for both means all rows from the start.
        /// </summary>
        protected PagedQueryParams()
        {
            FirstRow = -1;
            MaxRows = -1;
        }

        protected PagedQueryParams(PagedQueryParams toCopy)
        {
            FirstRow = toCopy.FirstRow;
            MaxRows = toCopy.MaxRows;
            TotalRows = toCopy.TotalRows;
            Descending = toCopy.Descending;
            SearchString = toCopy.SearchString;
        }

        /// <summary>
        /// Zero-based index of first row. -1 or empty for all
        /// </summary>
        [DataMember]
        public int FirstRow { get; set; }

        /// <summary>
        /// Number of results to return (or -1 for all). If negative, return total rows
        /// in this call regardless even if it's a second call. If 0, we're only asking for TotalRows n return value.
        /// </summary>
        [DataMember]
        // ReSharper disable once InconsistentNaming
        public int MaxRows { get; set; }

        /// <summary>
        /// Total rows available. Only returned from the server if FirstRow and/or MaximumRows length is less than total rows.
        /// </summary>
        [DataMember]
        public int TotalRows { get; set; }

        /// <summary>
        /// True if should be ordered decreasing rather than increasing.
        /// </summary>
        [DataMember]
        public bool Descending { get; set; }

        /// <summary>
        /// If not empty and supported by requesting table used for a starts-with filter.
        /// Must sort on the same fields in similar order to support efficient filtering.
        /// </summary>
        [DataMember]
        public string SearchString { get; set; }

        /// <summary>
        /// Requires that the specified object is the same type as this object.
        /// </summary>
        public virtual int CompareTo(PagedQueryParams other)
        {
            // Any instance sorts after null.
            if (other == null)
            {
                return 1;
            }

            var compareString = string.CompareOrdinal(SearchString, other.SearchString);

            // Only with equal sort direction, page size and search text do the fields of derived
            // types decide the order.
            if (Descending == other.Descending
                && MaxRows == other.MaxRows
                && compareString == 0)
            {
                return OnCompareTo(other);
            }

            // Otherwise the order depends on the search text, then the page size, then the sort
            // direction, and the result is never 0.
            if (compareString != 0)
            {
                return compareString < 0 ? -1 : 1;
            }

            if (MaxRows != other.MaxRows)
            {
                return MaxRows < other.MaxRows ? -1 : 1;
            }

            return Descending ? 1 : -1;
        }
    }
}
