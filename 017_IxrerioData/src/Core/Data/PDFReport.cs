/*
 * Unpacks a zipped report from bytes and writes its first entry to a new temporary .pdf file,
 * returning that path, or an empty string if loading fails or the entry comes back null.
 */
using Core.Sys;

namespace Core.Data
{
    using System.IO;

    /// <summary>
    /// PDF Report Functions
    /// </summary>
    public static class PDFReport
    {
        public static string GetPDFFileFromPDFReport(byte[] pdfReport)
        {
            XactZip pdfReportZip = new XactZip();

            string passWord;

            if (!pdfReportZip.Load(pdfReport, out passWord))
            {
                return string.Empty;
            }

            string fname;

            byte[] pdfContents = pdfReportZip.ReadFile(0, out fname);

            string saveAsFilename = Paths.GetTempFilename(".pdf");

            if (pdfContents == null)
            {
                return string.Empty;
            }

            using (FileStream fileStream = new FileStream(saveAsFilename, FileMode.Create, FileAccess.Write))
            {
                fileStream.Write(pdfContents, 0, pdfContents.Length);
                // Returning inside the using block still disposes the stream, so the file is
                // closed before the caller gets its path.
                return saveAsFilename;
            }
        }
    }
}
