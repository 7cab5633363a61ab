using System;
using System.Runtime.InteropServices;

namespace Microsoft.Office.Interop.Excel
{
    /// <summary>
    /// This class represents th subset of functionality the SuiteExporter class uses in the 
    /// Excel class library so this file gets compiled instead of the usual class
    /// excel class library. It was subsetted by hand and it implements a 
    /// subset of the set of the methods/classes published in EXcel class library.
    /// This is done to simplify debugging and installation of the SuiteExporter.
    /// </summary>
    [ComImport, Guid("000208DA-0000-0000-C000-000000000046")]
    [TypeIdentifier]
    public interface _Workbook
    {
        /// <summary>
        /// Returned as an untyped IDispatch object; callers cast it to _Worksheet to reach Cells.
        /// </summary>
        object ActiveSheet
        {
            [return: MarshalAs(UnmanagedType.IDispatch)]
            [DispId(0x133)]
            get;
        }
    }
}
