/*
 * Declares the contract a report renderer fulfils, along with the output-format and print-outcome
 * enums. Print.Render assigns Reports and FileName, subscribes the progress events, calls Render,
 * checks NumPagesRendered and then calls Save(bool).
 */
using System;
using System.Collections.Generic;

using Core.Rpt.Data;

namespace Core.Rpt.Print
{
    public enum RenderType : int
    {
        TIFF = 0,
        PDF = 1,
        RTF = 2,
        HTML = 3,
        TXT = 4,
        FORM = 5,
        PRINTER = 6
    }

    public enum PrintStatus
    {
        Ok,
        NoPages,
        Canceled,
        UnhandledFormat,
        Error
    }

    public interface IRenderer
    {
        bool Save();
        /// <summary>
        /// Print.Render always calls this overload, passing true only for the ledger-without-detail
        /// PDF format.
        /// </summary>
        bool Save(bool fromExport);
        bool Render(string cultureName, string profileCode);
        int NumPagesRendered
        {
            get;
        }

        String FileName
        {
            get;
            set;
        }
        RenderType Type
        {
            get;
        }
        List<Report> Reports
        {
            get;
            set;
        }

        event PrintProgressInit ProgressInit;
        event PrintProgressHandler ProgressStep;
        event PrintProgressHandler ProgressClose;
    }
}
