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
    [ComImport, Guid("00020846-0000-0000-C000-000000000046")]
    [TypeIdentifier]
    [InterfaceType(ComInterfaceType.InterfaceIsIDispatch)]
    public interface Range
    {
        /// <summary>
        /// DispId 237 sizes the columns or rows of the range to fit their contents; it is often
        /// used through EntireColumn.
        /// </summary>
        [DispId(237)]
        [MethodImpl(MethodImplOptions.PreserveSig)]
        [return: MarshalAs(UnmanagedType.Struct)]
        object AutoFit();

        Borders Borders
        {
            [DispId(435)]
            [MethodImpl(MethodImplOptions.PreserveSig)]
            [return: MarshalAs(UnmanagedType.Interface)]
            get;
        }

        /// <summary>
        /// Both indices are optional variants, so cells[row, column] takes 1-based Excel row and
        /// column numbers.
        /// </summary>
        [IndexerName("_Default")]
        object this[
                [Optional, MarshalAs(UnmanagedType.Struct), In] object RowIndex,
                [Optional, In, MarshalAs(UnmanagedType.Struct)] object ColumnIndex] {
            [DispId(0), MethodImpl(MethodImplOptions.PreserveSig)]
            [return: MarshalAs(UnmanagedType.Struct)]
            get;
            [MethodImpl(MethodImplOptions.PreserveSig), DispId(0)]
            [param: In, Optional, MarshalAs(UnmanagedType.Struct)]
            set;
        }

        /// <summary>
        /// Widens the range to whole columns, for example before calling AutoFit.
        /// </summary>
        Range EntireColumn
        {
            [DispId(246)]
            [MethodImpl(MethodImplOptions.PreserveSig)]
            [return: MarshalAs(UnmanagedType.Interface)]
            get;
        }

        Font Font
        {
            [DispId(0x92)]
            [MethodImpl(MethodImplOptions.PreserveSig)]
            [return: MarshalAs(UnmanagedType.Interface)]
            get;
        }

        /// <summary>
        /// The format string is passed as a variant; DispId 0xc1 (193).
        /// </summary>
        object NumberFormat {
            [DispId(0xc1), MethodImpl(MethodImplOptions.PreserveSig)]
            [return: MarshalAs(UnmanagedType.Struct)]
            get;
            [MethodImpl(MethodImplOptions.PreserveSig), DispId(0xc1)]
            [param: In, MarshalAs(UnmanagedType.Struct)]
            set;
        }
        /// <summary>
        /// Value2 skips Excel's currency and date conversion, so dates come back as serial doubles;
        /// DispId 0x56c (1388).
        /// </summary>
        // HorizontalAlignment and Select are named by Core.Busi's ExcelUtils, which compiles these
        // declarations.
        object HorizontalAlignment {
            [DispId(0x88), MethodImpl(MethodImplOptions.PreserveSig)]
            [return: MarshalAs(UnmanagedType.Struct)]
            get;
            [MethodImpl(MethodImplOptions.PreserveSig), DispId(0x88)]
            [param: In, MarshalAs(UnmanagedType.Struct)]
            set;
        }

        [DispId(0xeb)]
        [MethodImpl(MethodImplOptions.PreserveSig)]
        [return: MarshalAs(UnmanagedType.Struct)]
        object Select();

        object Value2 {
            [DispId(0x56c), MethodImpl(MethodImplOptions.PreserveSig)]
            [return: MarshalAs(UnmanagedType.Struct)]
            get;
            [MethodImpl(MethodImplOptions.PreserveSig), DispId(0x56c)]
            [param: In, MarshalAs(UnmanagedType.Struct)]
            set;
        }	
    }
}
