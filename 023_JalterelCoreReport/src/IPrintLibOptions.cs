/*
 * Settings and callbacks for one print or report run: the output file, description, profile code,
 * culture, owner window and data provider, plus handlers for messages, printing, preview,
 * progress, signatures and sketch images. CultureUI and Type are get-only, so each implementation
 * decides how to derive them.
 */
using Jalterel.Core.Report.Print;
using Jalterel.Core.Project;
using Jalterel.Core.Project.AnswerBase;
using Jalterel.Core.Project.Busi;
using Jalterel.Core.Project.Report;

namespace Jalterel.Core.Report
{
    public interface IPrintLibOptions
    {
        PrintLibOptionsTypes.PrintMessageHandler InfoHandler { get; set; }
        PrintLibOptionsTypes.PrintMessageHandler ErrorHandler { get; set; }
        PrintLibOptionsTypes.PrintToPrinterHandler PrinterHandler { get; set; }
        PrintLibOptionsTypes.PrintViewerHandler PreviewHandler { get; set; }
        string PrintFile { get; set; }
        string ReportDesc { get; set; }
        string ProfileCode { get; set; }
        bool SaveAsOption { get; set; }
        string Culture { get; set; }
        string CultureUI { get; }
        object WindowOwner { get; set; }
        IGeneralDataProvider Provider { get; set; }
        ReportGenerationTypeEnum Type { get; }

        // Printing Stuff
        PrintProgressInit ProgressInitHandler { get; set; }
        /// <summary>
        /// The same PrintProgressHandler type serves step and close, so both receive only an action
        /// string.
        /// </summary>
        PrintProgressHandler ProgressStepHandler { get; set; }
        PrintProgressHandler ProgressCloseHandler { get; set; }
        SentToPrinterHandler SentToPrinterHandler { get; set; }
        SignatureHandler SignatureHandler { get; set; }
        /// <summary>
        /// The two sketch image callbacks share one delegate type and differ only by their numeric
        /// suffix.
        /// </summary>
        SketchImageHandler SketchImageHandler1 { get; set; }
        SketchImageHandler SketchImageHandler2 { get; set; }

        // The format used by the viewer when printing 2 up for sketches
        PrintFormat Format { get; set; }

        // The system specific print settings
        object PrintSettings { get; set; }
    }
}
