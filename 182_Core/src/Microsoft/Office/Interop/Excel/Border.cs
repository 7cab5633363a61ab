using System;
using System.Runtime.CompilerServices;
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
    [ComImport, Guid("00020854-0000-0000-C000-000000000046")]
    [TypeIdentifier]
    [InterfaceType(ComInterfaceType.InterfaceIsIDispatch)]
    public interface Border
    {
        /// <summary>
        /// The value crosses as a variant, so it takes an XlLineStyle value such as xlContinuous
        /// (1). DispId 119 must match the Excel dispatch ID.
        /// </summary>
        object LineStyle {
            // PreserveSig keeps the raw return rather than turning failure HRESULTs into
            // exceptions.
            [DispId(119), MethodImpl(MethodImplOptions.PreserveSig)]
            [return: MarshalAs(UnmanagedType.Struct)]
            get;
            [MethodImpl(MethodImplOptions.PreserveSig), DispId(119)]
            [param: In, MarshalAs(UnmanagedType.Struct)]
            set;
        }
    }
}
