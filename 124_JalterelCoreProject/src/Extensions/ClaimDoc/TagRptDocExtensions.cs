/*
 * Copies tag report layout settings onto another tag report: the start and end numbers, the
 * margin, the start row and column, and the report date.
 */
using Jalterel.Core.Project.ClaimDoc;

namespace Jalterel.Core.Project.Extensions.ClaimDoc
{
    public static class TagRptDocExtensions
    {
        public static void CopyTo(this ITagRptDoc source, ITagRptDoc dest)
        {
            dest.EndNumber = source.EndNumber;
            dest.TopMargin = source.TopMargin;
            dest.ReportDate = source.ReportDate;
            dest.StartColumn = source.StartColumn;
            dest.StartNumber = source.StartNumber;
            dest.StartRow = source.StartRow;
        }
    }
}
