using System;
using System.Runtime.InteropServices;
using System.Runtime.CompilerServices;
using System.Reflection;
using System.Collections;
namespace Microsoft.Office.Interop.Excel
{
    /// <summary>
    /// Local COM declaration with TypeIdentifier. The Guid lets the runtime treat it as Excel's own
    /// Range interface, so it must not change, and only the members used are declared.
    /// </summary>
    [Guid("00020846-0000-0000-C000-000000000046")]
    [ComImport]
    [InterfaceType(ComInterfaceType.InterfaceIsIDispatch)]
    [TypeIdentifier]
    public interface Range
    {
        //
        // Summary:
        //     Returns an object that represents the entire column or columns of the specified
        //     range. Read-only.
        //
        // Returns:
        //     An object that represents the entire column or columns of the specified range.
        Microsoft.Office.Interop.Excel.Range EntireColumn
        {
            // Calls go through IDispatch, so each DispId must equal Excel's dispatch id for that
            // member.
            [MethodImpl(MethodImplOptions.PreserveSig)]
            [DispId(246)]
            [return: MarshalAs(UnmanagedType.Interface)]
            get;
        }
        //
        // Summary:
        //     Automatically sizes rows, columns, or both in a range to fit the content
        //
        // Returns:
        //     Indicates success or failure
        [MethodImpl(MethodImplOptions.PreserveSig)]
        [DispId(237)]
        [return: MarshalAs(UnmanagedType.Struct)]
        object AutoFit();
        //
        // Summary:
        //     Returns a Range object that represents a cell or a range of cells. Read-only.
        //
        // Returns:
        //     The value of the property.
        [IndexerName("_Default")]
        object this[[In]
        [Optional]
        [MarshalAs(UnmanagedType.Struct)]
        object RowIndex, [In]
        [Optional]
        [MarshalAs(UnmanagedType.Struct)]
        object ColumnIndex]
        {
            // DispId 0 is the default member. The indexer therefore reads and writes Range's
            // default value.
            [MethodImpl(MethodImplOptions.PreserveSig)]
            [DispId(0)]
            [return: MarshalAs(UnmanagedType.Struct)]
            get;
            [MethodImpl(MethodImplOptions.PreserveSig)]
            [DispId(0)]
            [param: MarshalAs(UnmanagedType.Struct)]
            [param: In]
            [param: Optional]
            set;
        }
    }

    /// <summary>
    /// These values are passed to Excel unchanged and must equal its own constants.
    /// </summary>
    [TypeIdentifier("00020813-0000-0000-c000-000000000046", "Microsoft.Office.Interop.Excel.XlBordersIndex")]
    public enum XlBordersIndex
    {
        xlInsideHorizontal = 12,
        xlInsideVertical = 11,
        xlDiagonalDown = 5,
        xlDiagonalUp = 6,
        xlEdgeBottom = 9,
        xlEdgeLeft = 7,
        xlEdgeRight = 10,
        xlEdgeTop = 8
    }

    [TypeIdentifier("00020813-0000-0000-c000-000000000046", "Microsoft.Office.Interop.Excel.XlLineStyle")]
    public enum XlLineStyle
    {
        /// <summary>
        /// Negative values belong to Excel's constant set too.
        /// </summary>
        xlContinuous = 1,
        xlDash = -4115,
        xlDashDot = 4,
        xlDashDotDot = 5,
        xlDot = -4118,
        xlDouble = -4119,
        xlSlantDashDot = 13,
        xlLineStyleNone = -4142
    }

    /// <summary>
    /// ActiveSheet is returned untyped, as an IDispatch object.
    /// </summary>
    [ComImport]
    [Guid("000208DA-0000-0000-C000-000000000046")]
    [TypeIdentifier]
    public interface _Workbook
    {
        object ActiveSheet
        {
            [DispId(307)]
            [return: MarshalAs(UnmanagedType.IDispatch)]
            get;
        }

        // Saved, BuiltinDocumentProperties and Close: AttachmentHelper reads a workbook's Title and closes it
        // unsaved.
        bool Saved
        {
            [DispId(298)]
            get;
            [DispId(298)]
            set;
        }

        object BuiltinDocumentProperties
        {
            [DispId(1176)]
            [return: MarshalAs(UnmanagedType.IDispatch)]
            get;
        }

        [DispId(277)]
        [LCIDConversion(3)]
        void Close([Optional, In, MarshalAs(UnmanagedType.Struct)] object SaveChanges,
                   [Optional, In, MarshalAs(UnmanagedType.Struct)] object Filename,
                   [Optional, In, MarshalAs(UnmanagedType.Struct)] object RouteWorkbook);
    }

    [DefaultMember("_Default")]
    [ComImport]
    [TypeIdentifier]
    [Guid("000208DB-0000-0000-C000-000000000046")]
    public interface Workbooks : IEnumerable
    {
        /// <summary>
        /// LCIDConversion(1) makes the runtime pass a locale id as unmanaged argument 1, after
        /// Template.
        /// </summary>
        [DispId(181)]
        [LCIDConversion(1)]
        [return: MarshalAs(UnmanagedType.Interface)]
        Workbook Add([In]
        [Optional]
        [MarshalAs(UnmanagedType.Struct)]
        object Template);

        /// <summary>
        /// Opens a workbook file (AttachmentHelper reads its Title); LCIDConversion(15) passes the locale
        /// id after the fifteen optional arguments.
        /// </summary>
        [DispId(1923)]
        [LCIDConversion(15)]
        [return: MarshalAs(UnmanagedType.Interface)]
        Workbook Open([In, MarshalAs(UnmanagedType.BStr)] string Filename,
                      [Optional, In, MarshalAs(UnmanagedType.Struct)] object UpdateLinks,
                      [Optional, In, MarshalAs(UnmanagedType.Struct)] object ReadOnly,
                      [Optional, In, MarshalAs(UnmanagedType.Struct)] object Format,
                      [Optional, In, MarshalAs(UnmanagedType.Struct)] object Password,
                      [Optional, In, MarshalAs(UnmanagedType.Struct)] object WriteResPassword,
                      [Optional, In, MarshalAs(UnmanagedType.Struct)] object IgnoreReadOnlyRecommended,
                      [Optional, In, MarshalAs(UnmanagedType.Struct)] object Origin,
                      [Optional, In, MarshalAs(UnmanagedType.Struct)] object Delimiter,
                      [Optional, In, MarshalAs(UnmanagedType.Struct)] object Editable,
                      [Optional, In, MarshalAs(UnmanagedType.Struct)] object Notify,
                      [Optional, In, MarshalAs(UnmanagedType.Struct)] object Converter,
                      [Optional, In, MarshalAs(UnmanagedType.Struct)] object AddToMru,
                      [Optional, In, MarshalAs(UnmanagedType.Struct)] object Local,
                      [Optional, In, MarshalAs(UnmanagedType.Struct)] object CorruptLoad);
    }

    [ComImport]
    [TypeIdentifier]
    [Guid("000208D8-0000-0000-C000-000000000046")]
    public interface _Worksheet
    {
        //
        // Summary:
        //     Returns a Range object that represents all the cells on the worksheet (not just
        //     the cells that are currently in use). Read-only.
        //
        // Returns:
        //     The value of the property.
        Range Cells
        {
            [DispId(238)]
            [return: MarshalAs(UnmanagedType.Interface)]
            get;
        }
        //
        // Summary:
        //     Returns a Range object that represents a cell or a range of cells.
        //
        // Returns:
        //     The value of the property.
        [IndexerName("Range")]
        Range this[[In]
        [MarshalAs(UnmanagedType.Struct)]
        object Cell1, [In]
        [Optional]
        [MarshalAs(UnmanagedType.Struct)]
        object Cell2]
        {
            // Cell2 is optional, so one argument can name a single cell or a whole area.
            [DispId(197)]
            [return: MarshalAs(UnmanagedType.Interface)]
            get;
        }
    }
}
