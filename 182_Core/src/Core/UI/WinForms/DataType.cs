using System;


namespace Core.UI.WinForms
{
    /// <summary>
    /// SL column Datatypes
    /// </summary>
    public enum DataType
    {
        /// <summary>
        /// String type
        /// </summary>
        String = 0,

        /// <summary>
        /// Int32 type
        /// </summary>
        Int32,

        /// <summary>
        /// Decimal type
        /// </summary>
        Decimal,

        /// <summary>
        /// Boolean type
        /// </summary>
        Boolean,

        /// <summary>
        /// Date and Time type
        /// </summary>
        DateTime,

        /// <summary>
        /// Some other object (generic) type
        /// </summary>
        Object,
        // Named by 102 (Ixrerio.UI.PLCompareMerge), which no version of the enum held; added at the end, no number moved.
        Double
    }
}
