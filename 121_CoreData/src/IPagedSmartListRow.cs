using Core.Sys;

namespace Core.Data
{
    /// <summary>
    /// IPagedSmartListRows are traditional <see cref="ISmartListRow"/>
    /// rows with a <see cref="CompareTo(object)"/> method. Paged smart
    /// lists use the comparison function during the 'merge' stage of a
    /// two-disk sort algorithm to provide sort results similar to those
    /// provided by non-paged smartlists.
    /// </summary>
    public interface IPagedSmartListRow : ISmartListRow
    {
        /// <summary>
        /// Compares this instance against some other object using the sort
        /// definition defined by the SmartListColumn implemented by this row.
        /// 
        /// The comparison provided should attach no business meaning to the
        /// algorithm, simply sorting according to data in the view.
        /// 
        /// Must be thread-safe
        /// </summary>
        /// <param name="obj"></param>
        /// <returns></returns>
        int CompareTo([CanBeNull] object obj);
    }
}
