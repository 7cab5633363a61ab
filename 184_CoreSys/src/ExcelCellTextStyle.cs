namespace Core.Sys
{
    using System;

    /// <summary>
    /// This define the text style enumration of what is support for Excel
    /// </summary>
    [Flags]
    public enum ExcelCellTextStyle
    {
        /// <summary>
        /// None
        /// </summary>
        None = 0x0000,

        /// <summary>
        /// Bold
        /// </summary>
        Bold = 0x0001,

        /// <summary>
        /// Underline
        /// </summary>
        Underline = 0x0002, 

        /// <summary>
        /// Grey
        /// </summary>
        Grey = 0x0004,

        /// <summary>
        /// Strike through
        /// </summary>
        StrikeThrough = 0x0008
    }
}
