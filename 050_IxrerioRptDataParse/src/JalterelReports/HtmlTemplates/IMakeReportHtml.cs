/*
 * Contract for turning a PDF request and estimate data into report HTML.
 */
using Ixrerio.Busi.EstimateData;
using Ixrerio.Rpt.DataParse.JalterelReports.Pdf;

namespace Ixrerio.Rpt.DataParse.JalterelReports.HtmlTemplates
{
	public interface IMakeReportHtml
	{
		ReportHtml MakeReportHtml(PdfRequest pdfRequest, EstData someEstData);
	}
}
