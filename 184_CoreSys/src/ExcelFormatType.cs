namespace Core.Sys
{
    using System;

    /// <summary>
    /// Define Excel Format Types of the styles supported for Excel
    /// </summary>
    public enum ExcelFormatType
    {
        /// <summary>
        /// Currency
        /// </summary>
        Currency = 0,

        /// <summary>
        /// Percentage
        /// </summary>
        Percentage,

        /// <summary>
        /// Number
        /// </summary>
        Number,

        /// <summary>
        /// String
        /// </summary>
        String,

        /// <summary>
        /// Date
        /// </summary>
        Date,

        /// <summary>
        /// General
        /// </summary>
        General,

        /// <summary>
        /// Image
        /// </summary>
        Image,
    }
}
