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
    [ComImport, Guid("000208D8-0000-0000-C000-000000000046")]
    [TypeIdentifier]
    public interface _Worksheet
    {
        /// <summary>
        /// Covers every cell on the sheet; index it with 1-based row and column numbers.
        /// </summary>
        Range Cells
        {
            [return: MarshalAs(UnmanagedType.Interface)]
            [DispId(0xee)]
            get;
        }

        /// <summary>
        /// Named "Range" so that COM calls through DispId 0xc5 reach Excel's Range property. Cell1
        /// alone is an address such as "A1:B2"; Cell2 gives the opposite corner.
        /// </summary>
        [IndexerName("Range")]
        Range this[
            [In, MarshalAs(UnmanagedType.Struct)] object Cell1,
            [MarshalAs(UnmanagedType.Struct), In, Optional] object Cell2] {
            [DispId(0xc5)]
            [return: MarshalAs(UnmanagedType.Interface)]
            get;
        }

        // The members below are named by Core.Busi's ExcelUtils, which compiles these declarations.

        string Name
        {
            [DispId(0x6e)]
            get;
            [DispId(0x6e)]
            set;
        }

        PageSetup PageSetup
        {
            [DispId(0x3e6)]
            [return: MarshalAs(UnmanagedType.Interface)]
            get;
        }

        [DispId(0xd3)]
        void Paste([Optional, In, MarshalAs(UnmanagedType.Struct)] object Destination,
                   [Optional, In, MarshalAs(UnmanagedType.Struct)] object Link);

    }
}
