/*
 * Declares a conversion that turns report HTML and PDF options into a PDF stream wrapped in a
 * Result.
 */
using Core.Sys;
using Ixrerio.Rpt.DataParse.JalterelReports.HtmlTemplates;
using System.IO;

namespace Ixrerio.Rpt.DataParse.JalterelReports.Pdf
{
    public interface IHtmlToPdf
    {
        Result<Stream> ToPdfStream(PdfOptions pdfOptions, ReportHtml reportHtml);
    }
}
