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

        // SaveAs and Close are named by Core.Busi's ExcelUtils, which compiles these declarations.

        [DispId(0x785)]
        [LCIDConversion(12)]
        void SaveAs([Optional, In, MarshalAs(UnmanagedType.Struct)] object Filename,
                    [Optional, In, MarshalAs(UnmanagedType.Struct)] object FileFormat,
                    [Optional, In, MarshalAs(UnmanagedType.Struct)] object Password,
                    [Optional, In, MarshalAs(UnmanagedType.Struct)] object WriteResPassword,
                    [Optional, In, MarshalAs(UnmanagedType.Struct)] object ReadOnlyRecommended,
                    [Optional, In, MarshalAs(UnmanagedType.Struct)] object CreateBackup,
                    [In] XlSaveAsAccessMode AccessMode,
                    [Optional, In, MarshalAs(UnmanagedType.Struct)] object ConflictResolution,
                    [Optional, In, MarshalAs(UnmanagedType.Struct)] object AddToMru,
                    [Optional, In, MarshalAs(UnmanagedType.Struct)] object TextCodepage,
                    [Optional, In, MarshalAs(UnmanagedType.Struct)] object TextVisualLayout,
                    [Optional, In, MarshalAs(UnmanagedType.Struct)] object Local);

        [DispId(0x115)]
        [LCIDConversion(3)]
        void Close([Optional, In, MarshalAs(UnmanagedType.Struct)] object SaveChanges,
                   [Optional, In, MarshalAs(UnmanagedType.Struct)] object Filename,
                   [Optional, In, MarshalAs(UnmanagedType.Struct)] object RouteWorkbook);
    }
}
