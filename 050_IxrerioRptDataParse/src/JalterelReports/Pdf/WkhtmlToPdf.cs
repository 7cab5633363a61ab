/*
 * Renders a report's HTML to PDF by running the wkhtmltopdf executable that sits beside the
 * running assembly. ToPdfStream first picks a working directory. Setup then writes the main HTML,
 * and any header HTML, to fixed file names there and builds the command line. The process is
 * started and awaited for the configured time. Only a process that has exited with code 0 yields a
 * stream over the produced report.pdf; every other outcome gives a failed result.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Reflection;
using Core.Sys;
using Shared.Logging;
using Ixrerio.Rpt.DataParse.JalterelReports.HtmlTemplates;

namespace Ixrerio.Rpt.DataParse.JalterelReports.Pdf
{
    public class WkhtmlToPdf : IHtmlToPdf
    {
        public Result<Stream> ToPdfStream(PdfOptions options, ReportHtml reportHtml)
        {
            if (options == null)
            {
                Logging.LogNullArgument(nameof(ToPdfStream), nameof(options));
                return Result<Stream>.Fail();
            }

            // Uses the report's resources root when present, so the HTML file written there
            // resolves relative links against it; otherwise uses a fresh random folder under the
            // temp path.
            var workingDirectory = ChooseWorkingDirectory(reportHtml);

            string arguments;
            string pdfOutputPath;
            arguments = Setup(workingDirectory, options.PageSize, reportHtml, out pdfOutputPath);

            using (var process = new Process())
            {
                process.StartInfo.CreateNoWindow = true;
                process.StartInfo.UseShellExecute = false;
                process.StartInfo.FileName = Path.Combine(Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location), "wkhtmltopdf.exe");
                process.StartInfo.Arguments = arguments;


                var failResult = Result<Stream>.Fail();

                try
                {
                    process.Start();
                    // WaitForExit returns once the timeout passes even if the process is still
                    // running; that case reaches the HasExited check below and fails.
                    process.WaitForExit(options.MillisecondsToTimeout);
                }
                catch (Exception exception)
                {
                    Logging.LogException(exception);
                    return failResult;
                }

                if (process.HasExited && process.ExitCode == 0)
                {
                    // The caller receives an open FileStream over report.pdf and is responsible
                    // for disposing it.
                    return ((Stream)new FileStream(pdfOutputPath, FileMode.Open)).ToResult();
                }

                return failResult;
            }
        }

        private string Setup(string workingDirectory, PageSize pageSize, ReportHtml reportHtml, out string tempPdf)
        {
            var tempHtml = Path.Combine(workingDirectory, "report.html");
            File.WriteAllText(tempHtml, reportHtml.MainContent);

            tempPdf = Path.Combine(workingDirectory, "report.pdf");
            var arguments = $"--page-size {pageSize.PageSizeName} \"{tempHtml}\" \"{tempPdf}\"";

            // An empty header string, which ReportHtml makes of a null header, adds no header file
            // and no header option.
            if (!string.IsNullOrEmpty(reportHtml.HeaderContent))
            {
                var headerHtml = Path.Combine(workingDirectory, "report.header.html");
                File.WriteAllText(headerHtml, reportHtml.HeaderContent);
                // The header option goes before the rest, giving for example --header-html
                // "dir\report.header.html" --page-size A4 "dir\report.html" "dir\report.pdf".
                arguments = $"--header-html \"{headerHtml}\" {arguments}";
            }
            return arguments;
        }

        private string ChooseWorkingDirectory(ReportHtml reportHtml)
        {
            return reportHtml.ResourcesRoot.IfNone(() =>
            {
                var temp = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName());
                Directory.CreateDirectory(temp);
                return temp;
            });
        }
    }
}
