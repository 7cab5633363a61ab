using System;
using System.Collections.Generic;
using System.IO;
using Ixrerio.Busi.EstimateData;
using Ixrerio.Data.Res;
using Ixrerio.Data.ProjDoc;
using Ixrerio.Rpt.ProjAB;
using Ixrerio.Busi.ProjAccum;


namespace Ixrerio.Rpt.DataParse
{
    /// <summary>
    /// Writes two PDFs per vendor invoice, the full report and the invoice-only report.
    /// </summary>
    public class VendorInvoice
    {
        public const string REPORT_NAME_FULL = "VENDOR_INVOICE";
        public const string REPORT_NAME_ONLY = "VENDOR_INVOICE_ONLY";
        public const string REPORT_DESC_FULL = "Vendor Invoice Report";
        public const string REPORT_DESC_ONLY = "Vendor Invoice Only Report";

        /// <summary>
        /// Fills the passed-in list with the complete report PDFs for all the vendor invoices in the estimate.
        /// </summary>
        /// <param name="profilePath">The profile path which the final Vendor Invoice PDF report will be copied to</param>
        /// <param name="fileNameBase">A file name that will be the base for the created PDFs: baseName + 'VI' + index + extension</param>
        /// <param name="createdFileNames">The full names of the files that were created.</param>
        /// <param name="createdReportNames">The report names that were created</param>
        /// <returns>True unless a problem arises that the engine cannot go around (i.e. with the DB or streams).</returns>
        public static bool GetCompleteVendorInvoicesPDFs(
            EstData estData,
            string profilePath,
            string fileNameBase,
            List<string> createdFileNames,
            List<string> createdReportNames,
            out string reason)
        {
            reason = String.Empty;

            // Only the last dot splits the extension, so "a.b.pdf" gives base "a.b" and extension
            // ".pdf"; with no dot the extension is empty.
            int dotIndex = fileNameBase.LastIndexOf('.');
            string baseName = fileNameBase;
            string extension = "";
            if (dotIndex >= 0)
            {
                baseName = fileNameBase.Substring(0, dotIndex);
                extension = fileNameBase.Substring(dotIndex);
            }

            VendorInvoiceDoc viDoc;
            if (estData.VendorInvoices.GetFirst(out viDoc))
            {
                // Numbering starts at 1 and is shared by both files of one invoice, e.g. base
                // "Est.pdf" gives "EstVI1.pdf" and "EstVI_O1.pdf".
                int i = 1;

                do
                {
                    // FULL Vendor Invoice
                    string outputFile = Path.Combine(profilePath, String.Format("{0}{1}{2}{3}", baseName, "VI", i, extension));
                    
                    // An existing file stops the whole run with a reason, so no earlier output is
                    // overwritten; files made by earlier invoices stay listed.
                    if (File.Exists(outputFile))
                    {
                        reason = RS.IDS_MSG_TMP_REPORT_FILE_ALREADY_EXISTS;
                        return false;
                    }

                    // The name is listed before printing, so after a failed print the lists still
                    // hold the file that failed; reason stays empty in that case.
                    createdFileNames.Add(outputFile);
                    createdReportNames.Add(REPORT_DESC_FULL);

                    if (!SavePDFToFile(outputFile, estData, viDoc.GetID(), REPORT_NAME_FULL))
                        return false;

                    // Vendor Invoice ONLY
                    outputFile = Path.Combine(profilePath, String.Format("{0}{1}{2}{3}", baseName, "VI_O", i, extension));
                    
                    if (File.Exists(outputFile))
                    {
                        reason = RS.IDS_MSG_TMP_REPORT_FILE_ALREADY_EXISTS;
                        return false;
                    }

                    createdFileNames.Add(outputFile);
                    createdReportNames.Add(REPORT_DESC_ONLY);

                    if (!SavePDFToFile(outputFile, estData, viDoc.GetID(), REPORT_NAME_ONLY))
                        return false;

                    i++;
                } while (estData.VendorInvoices.GetNext(ref viDoc));
            }

            // With no invoices nothing is created and the result is still true.
            return true;
        }

        public static bool SavePDFToFile(string fileName, EstData ed, string invoiceID, string reportName)
        {
            // Each PDF gets its own accumulator bound to one invoice ID, so report totals cover
            // just that invoice.
            Ixrerio.Rpt.ProjAB.ProjAB ab = new Ixrerio.Rpt.ProjAB.ProjAB(ed, ProjAmountsIgnore.IgnoreNone);
            ab.SetCurrentVendorInvoiceID(invoiceID);

            DataPrinter printerObj = new DataPrinter(ed, Core.Rpt.Data.PrintFormat.PDF, reportName, fileName);

            return printerObj.RunPrintEngine(false, ab, null);
        }
    }
}
