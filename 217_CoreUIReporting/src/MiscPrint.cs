using System;
using System.Windows.Forms;
using Core.Data;
using Core.Interface.ITables;
using Core.Rpt.Data;
using Core.Win32;
using TallComponents.PDF;
using TallComponents.PDF.Printing;

namespace Core.UI.Reporting
{
    /// <summary>
    /// Printing helper functions.
    /// </summary>
    public static class MiscPrint
    {
        #region Printing

        /// <summary>
        /// Shows the print dialog for a PDF document and keeps the chosen print settings.
        /// </summary>
        /// <param name="coreState">Application state</param>
        /// <param name="doc">Document to print</param>
        /// <param name="currentPgIdx">Index of the current page</param>
        /// <param name="settings">ref Print settings, created when null</param>
        /// <returns>True if the user accepted the dialog</returns>
        public static bool LaunchPrintDialog( ICoreState coreState, TallComponents.PDF.Document doc,
            int currentPgIdx, ref PrintSettingsWrapper settings )
        {
            // A null value is replaced, so the caller receives the new object through ref.
            if( settings == null )
                settings = new PrintSettingsWrapper();

            using( PrintDialog printDlg = new PrintDialog( ) )
            {
                printDlg.Initialize( coreState, doc, currentPgIdx );

                // The page range choice is offered unless the settings disable it.
                printDlg.AllowSomePages = !settings.DisablePageRange;

                printDlg.PrintSettings = settings.PrintSettings;

                if( printDlg.ShowDialog() == System.Windows.Forms.DialogResult.OK )
                {
                    // Settings are replaced only on OK. A cancelled dialog leaves the earlier
                    // settings unchanged.
                    settings.PrintSettings = printDlg.PrintSettings;
                    return true;
                }
            }
            return false;
        }

        #endregion

        /// <summary>
        /// Sets the page range of the print settings to cover every page of the document.
        /// </summary>
        /// <param name="printSettings">Print settings to change</param>
        /// <param name="document">Document to print</param>
        public static void ForceAllPagesToPrint( TallComponents.PDF.Printing.PrintSettings printSettings, TallComponents.PDF.Document document )
        {
            // Range covers every page, e.g. 12 pages gives "1-12". A null document clears the
            // range. printSettings must not be null.
            printSettings.PagesAsString = (document == null) ? string.Empty : 
                String.Format("{0}-{1}", 1, document.Pages.Count);
        }
    }
}
