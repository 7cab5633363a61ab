/*
 * Copies a report file entry's code, file name and description onto another entry; all three are
 * plain assignments with no nested documents.
 */
using Jalterel.Core.Project.SollaTro;

namespace Jalterel.Core.Project.Extensions.SollaTro
{
    public static class ReportFileInfoDocExtensions
    {
        public static void CopyTo(this IReportFileInfoDoc source, IReportFileInfoDoc dest)
        {
            dest.ReportCode = source.ReportCode;
            dest.ReportFileName = source.ReportFileName;
            dest.ReportDescription = source.ReportDescription;
        }
    }
}
