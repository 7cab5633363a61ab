namespace Jalterel.Core.Report.Print
{
    /// <summary>
    /// Order correlates with the print option dropdown list
    /// </summary>
    public enum RenderType
    {
        /// <summary>
        /// Values are positional, so reordering or inserting members changes the dropdown mapping.
        /// </summary>
        TIFF,
        PDF,
        RTF,
        HTML,
        TXT,
        FORM,
        PRINTER
    };
}
