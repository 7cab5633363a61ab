/*
 * Contract for producing a PDF file at a path from a request and estimate data.
 */
using Ixrerio.Busi.EstimateData;
using Ixrerio.Rpt.DataParse.JalterelReports.DataAccess;
using Ixrerio.Rpt.DataParse.JalterelReports.HtmlTemplates;
using Ixrerio.Rpt.DataParse.JalterelReports.Pdf;
using Ixrerio.Rpt.DataParse.JalterelReports.ViewModels;

namespace Ixrerio.Rpt.DataParse.JalterelReports
{
	public interface IReportsService
	{
		void WritePdf(string path, PdfRequest pdfRequest, EstData estData);
	}
}
