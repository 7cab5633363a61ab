namespace Microsoft.Office.Interop.Excel
{
    using System.Runtime.InteropServices;

    /// <summary>
    /// This emum represents th subset of functionality the SuiteExporter class uses in the 
    /// Excel class library so this file gets compiled instead of the usual class
    /// excel class library. It was subsetted by hand and it implements a 
    /// subset of the set of the methods/classes published in EXcel class library.
    /// This is done to simplify debugging and installation of the SuiteExporter.
    /// </summary>
    [TypeIdentifier("00020813-0000-0000-c000-000000000046", "Microsoft.Office.Interop.Excel.XlBordersIndex")]
    public enum XlBordersIndex
    {
        /// <summary>
        /// Member values must equal Excel's own constants; they are sent through COM unchanged, so
        /// their order does not matter.
        /// </summary>
        xlInsideHorizontal = 12,
        xlInsideVertical = 11,
        xlDiagonalDown = 5,
        xlDiagonalUp = 6,
        xlEdgeBottom = 9,
        xlEdgeLeft = 7,
        xlEdgeRight = 10,
        xlEdgeTop = 8
    }
}
