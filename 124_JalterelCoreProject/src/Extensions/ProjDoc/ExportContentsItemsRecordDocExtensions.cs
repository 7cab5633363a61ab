/*
 * Copies an export record's dates, count, ID and its returned, canceled and unknown-export flags
 * from one record doc to another by direct assignment.
 */
using Jalterel.Core.Project.ProjDoc;

namespace Jalterel.Core.Project.Extensions.ProjDoc
{
    public static class ExportContentsItemsRecordDocExtensions
    {
        public static void CopyTo(this IExportContentsItemsRecordDoc source, IExportContentsItemsRecordDoc dest)
        {
            dest.Date = source.Date;
            dest.ReturnedDate = source.ReturnedDate;
            dest.Count = source.Count;
            dest.ExportID = source.ExportID;
            dest.Returned = source.Returned;
            dest.Canceled = source.Canceled;
            dest.UnknownExport = source.UnknownExport;
        }
    }
}
