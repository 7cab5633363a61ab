using System;
using System.Runtime.InteropServices;
using System.Collections;
using System.Reflection;

namespace Microsoft.Office.Interop.Excel
{
    /// <summary>
    /// This class represents th subset of functionality the SuiteExporter class uses in the 
    /// Excel class library so this file gets compiled instead of the usual class
    /// excel class library. It was subsetted by hand and it implements a 
    /// subset of the set of the methods/classes published in EXcel class library.
    /// This is done to simplify debugging and installation of the SuiteExporter.
    /// </summary>
    [ComImport, Guid("000208DB-0000-0000-C000-000000000046")]
    [TypeIdentifier]
    [DefaultMember("_Default")]
    public interface Workbooks : IEnumerable
    {
        /// <summary>
        /// LCIDConversion(1) places the locale id as the second COM argument after Template. A
        /// missing Template creates a default new workbook.
        /// </summary>
        [DispId(0xb5)]
        [return: MarshalAs(UnmanagedType.Interface)]
        [LCIDConversion(1)]
        Workbook Add([Optional, In, MarshalAs(UnmanagedType.Struct)] object Template);
    }
}
