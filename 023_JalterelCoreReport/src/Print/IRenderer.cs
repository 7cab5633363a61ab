using System.Collections.Generic;
using Jalterel.Core.Report.Print;

namespace Jalterel.Core.Report.Print
{
    /// <summary>
    /// Interface for the Renderer
    /// </summary>
    public interface IRenderer
    {
        /// <summary>
        /// Type of print output (TIFF, PDF, RTF, HTML, TXT)
        /// </summary>
        RenderType Type
        {
            get;
        }

        /// <summary>
        /// Name of the printed file
        /// </summary>
        string FileName
        {
            get; set;
        }

        /// <summary>
        /// Number of pages that have been printed
        /// </summary>
        int NumPagesRendered
        {
            get;
        }

        /// <summary>
        /// The reports to be rendered by this renderer.
        /// </summary>
        List<Report> Reports
        {
            get;
            set;
        }

        bool Save();


        /// <summary>
        /// The flag tells the save whether it is part of an export.
        /// </summary>
        bool Save(bool fromExport);

        /// <summary>
        /// Culture and profile code are passed per call rather than stored on the renderer.
        /// </summary>
        bool Render(string cultureName, string profileCode);

        /// <summary>
        /// Event fires when a printer process begins.
        /// </summary>
        event PrintProgressInit ProgressInit;

        /// <summary>
        /// Event fires when an item has been processed by the printer.
        /// Sends the next file being processed as an argument.
        /// </summary>
        event PrintProgressHandler ProgressStep;

        /// <summary>
        /// Event fires when a printer has finished.
        /// </summary>
        event PrintProgressHandler ProgressClose;
    }
}
