/*
 * Bundles what a PDF render needs: the page size taken from the given options, the report's name
 * and the id of a compiled template.
 */
namespace Ixrerio.Rpt.DataParse.JalterelReports.Pdf
{
    public class PdfRequest
    {
        public PageSize PageSize { get; }
        public ReportSectionDescription[] SectionDescriptions { get; }
        public string CompiledTemplateId { get; }
        public string ReportName { get; }

        public PdfRequest(PdfOptions options, string reportName, string templateId)
        {
            CompiledTemplateId = templateId;
            ReportName = reportName;
            PageSize = options.PageSize;
        }
    }
}
