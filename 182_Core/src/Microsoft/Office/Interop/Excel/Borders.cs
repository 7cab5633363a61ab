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
    [ComImport, Guid("00020855-0000-0000-C000-000000000046")]
    [TypeIdentifier]
    [InterfaceType(ComInterfaceType.InterfaceIsIDispatch)]
    public interface Borders
    {
        /// <summary>
        /// The "_Default" indexer maps to DispId 0, the default member, so
        /// borders[XlBordersIndex.xlEdgeTop] reaches one edge.
        /// </summary>
        [IndexerName("_Default")]
        Border this[[In] XlBordersIndex Index] {
            // DispId 0 is the COM default member, which returns the single Border for the index.
            [DispId(0), MethodImpl(MethodImplOptions.PreserveSig)]
            [return: MarshalAs(UnmanagedType.Interface)]
            get;
        }

    }
}
