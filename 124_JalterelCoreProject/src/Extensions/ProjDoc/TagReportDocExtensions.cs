/*
 * Copies the tag report settings into an existing destination doc by direct assignment: client,
 * file number, report date, numbering range, start row and column, top margin and the DocExists
 * flag.
 */
using Jalterel.Core.Project.ProjDoc;

namespace Jalterel.Core.Project.Extensions.ProjDoc
{
    public static class TagReportDocExtensions
    {
        public static void CopyTo(this ITagReportDoc source, ITagReportDoc dest)
        {
            dest.ClientName = source.ClientName;
            dest.FileNumber = source.FileNumber;
            dest.ReportDate = source.ReportDate;
            dest.StartNumber = source.StartNumber;
            dest.StartColumn = source.StartColumn;
            dest.EndNumber = source.EndNumber;
            dest.StartRow = source.StartRow;
            dest.TopMargin = source.TopMargin;
            dest.DocExists = source.DocExists;
        }
    }
}
