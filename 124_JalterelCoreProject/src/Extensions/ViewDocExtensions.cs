using System.Linq;

namespace Jalterel.Core.Project.Extensions
{
    public static class ViewDocExtensions
    {
        /// <summary>
        /// Copies the columns into the destination's existing collection along with the
        /// contents-view flag.
        /// </summary>
        public static void CopyTo(this IViewDoc source, IViewDoc dest)
        {
            source.Columns.CopyTo(dest.Columns);
            dest.IsContentsView = source.IsContentsView;
        }

        /// <summary>
        /// Validates that a view doc is set up correctly.
        /// </summary>
        /// <returns>True when a ViewDoc passes validation. False otherwise</returns>
        public static bool Validate(this IViewDoc self)
        {
            var allVisibleIndexes = self.Columns.Items.Select(col => col.VisibleIndex);

            // We need to make sure there are no duplicate visible indexes.
            var columnWithVisibleIndexCollision = false;
            var groupedVisibleIndexes = allVisibleIndexes.GroupBy(vi => vi, vi => vi);
            var repeatedVisibleIndexes = groupedVisibleIndexes.Where(g => g.Count() > 1);
            if (repeatedVisibleIndexes.Any())
            {
                columnWithVisibleIndexCollision = true;
            }
            return !columnWithVisibleIndexCollision;
        }
    }
}
