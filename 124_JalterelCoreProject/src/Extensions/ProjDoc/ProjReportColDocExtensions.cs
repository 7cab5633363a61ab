/*
 * Copies report entries field by field, and stores a report's bytes together with its file
 * extension.
 */
namespace Jalterel.Core.Project.Extensions.ProjDoc
{
    using Project.ProjDoc;

    public static class ProjReportColDocExtensions
    {
        public static void CopyTo(this IProjReportColDoc source, IProjReportColDoc dest)
        {
            dest.Name = source.Name;
            dest.Extension = source.Extension;
            dest.ExtReportName = source.ExtReportName;
            dest.ReportID = source.ReportID;
            dest.Stamp = source.Stamp;
            dest.DateTimeModified = source.DateTimeModified;
            dest.DateTimePackaged = source.DateTimePackaged;
            // Assigns the array reference, so source and dest share one byte array and any change
            // to its contents shows in both.
            dest.Report = source.Report;
        }

        /// <summary>
        /// The extension is stored without a leading period, such as "pdf". A null extension
        /// becomes an empty string, and the report is stored as given.
        /// </summary>
        public static void SetReport(this IProjReportColDoc self, byte[] report, string fileExtWithOutLeadingPeriod)
        {
            var ext = fileExtWithOutLeadingPeriod ?? string.Empty;
            self.Extension = ext;
            self.Report = report;
        }
    }
}
