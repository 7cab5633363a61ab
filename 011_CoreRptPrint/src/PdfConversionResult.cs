namespace Core.Rpt.Print
{
    /// <summary>
    /// The outcome of converting an Office file to PDF.
    /// </summary>
    public enum PdfConversionResult
    {
        /// <summary>
        /// Success is 0 and callers compare against it. The numeric values are fixed, so keep them
        /// stable.
        /// </summary>
        Success = 0,
        FileDoesntExist = 1,
        FormatNotSupported = 2,
        ConversionNotSupported = 3,
        OfficeError = 4,
    }
}
