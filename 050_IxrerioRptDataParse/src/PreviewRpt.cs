namespace Ixrerio.Rpt.DataParse
{
    public delegate void ConfigureParseTemplateEventHandler(ParseTemplate template);
    public delegate void PrintMessageHandler(string errorMessage, PrintLibOptions options);
    public delegate bool PrintToPrinterHandler(PrintLibOptions options);
    public delegate void PrintViewerHandler(PrintLibOptions options);
    
    public enum PrintControl
    {
        EstReport,
        ValReport,
        AdmReport,
        CustomDoc,
        /// <summary>
        /// Marks output produced while the engine runs a macro rather than a single report.
        /// </summary>
        ReportMacro,       // Engine is running a macro (RPT).
        UploadedDoc,         // Print out desktop uploaded documents.
        // Named by 093, which no version of the enum held; added at the end, no number moved.
        CustomForms,
    }


    public enum RunTypeEnum
    {
        Main,
        Image,
        Sketch,
        Takeoff,
        RoofAnnotations,
    }
}
