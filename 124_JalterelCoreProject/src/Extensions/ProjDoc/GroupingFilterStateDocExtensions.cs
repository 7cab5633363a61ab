using Jalterel.Core.Project.ProjDoc;

namespace Jalterel.Core.Project.Extensions.ProjDoc
{
    /// <summary>
    /// GroupingFilterState document extensions
    /// Used to have same file name as a class everywhere
    /// </summary>
    public static class GroupingFilterStateDocExtensions
    {
        /// <summary>
        /// Copies GroupingFilterState information from one GroupingFilterState to another
        /// </summary>
        /// <param name="source"></param>
        /// <param name="dest"></param>
        public static void CopyTo(this IGroupingFilterStateDoc source, IGroupingFilterStateDoc dest)
        {
            // Copies the four filter flags and the filter type by plain assignment.
            dest.IsFilterToSelected = source.IsFilterToSelected;
            dest.IsListView = source.IsListView;
            dest.IsGroupingSelectionSingle = source.IsGroupingSelectionSingle;
            dest.FilterType = source.FilterType;
        }
    }
}
