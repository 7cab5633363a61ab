/*
 * Builds report HTML from a request and estimate data, converts it to a Letter-size PDF stream,
 * and writes that stream to a file at the given path through the injected copier. When conversion
 * yields no stream, an IOException naming the path is thrown and nothing is written.
 */
namespace Ixrerio.Rpt.DataParse.JalterelReports {
  using System.IO;
  using Busi.EstimateData;
  using HtmlTemplates;
  using Pdf;

  public class JalterelReportsService : IReportsService {
    readonly IHtmlToPdf _htmlToPdf;
    readonly IMakeReportHtml _htmlDocumentService;
    readonly ICopyToFile _copiesToFile;
    public JalterelReportsService(IHtmlToPdf htmlToPdf, IMakeReportHtml htmlDocumentService, ICopyToFile copiesToFile) {
      _htmlToPdf = htmlToPdf;
      _htmlDocumentService = htmlDocumentService;
      _copiesToFile = copiesToFile;
    }

    public void WritePdf(string path, PdfRequest pdfRequest, EstData estData) {
      var htmlDocument = _htmlDocumentService.MakeReportHtml(pdfRequest, estData);
      _htmlToPdf.ToPdfStream(
          new PdfOptions {
            PageSize = PageSize.Letter
          },
          htmlDocument
        )
        .Either(() => {
          throw new IOException("PDF conversion did not produce a file for " + path);
        }, (Stream pdfStream) => {
          _copiesToFile.CopyToFile(path, pdfStream);
          // CopyToFileStream disposes only its own file stream, so the PDF stream is released here
          // once the copy returns.
          pdfStream.Dispose();
        });
    }
  }
}
