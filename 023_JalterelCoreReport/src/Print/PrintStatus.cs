namespace Jalterel.Core.Report.Print
{
    /// <summary>
    /// Different status codes with the printer.
    /// </summary>
    public enum PrintStatus
    {
        /// <summary>
        /// Printer has been saved and completed successfully.
        /// </summary>
        Ok,
        /// <summary>
        /// There were no pages in the report.
        /// </summary>
        NoPages,
        /// <summary>
        /// The print cancel button was pressed.
        /// </summary>
        Canceled,
        /// <summary>
        /// Undefined output type.
        /// </summary>
        UnhandledFormat,
        /// <summary>
        /// An error while printing.
        /// </summary>
        Error
    };
}
