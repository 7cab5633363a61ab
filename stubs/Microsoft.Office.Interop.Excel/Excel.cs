// A stand-in for the Excel interop assembly (Microsoft.Office.Interop.Excel), written for this project
// from the calls in 161_JalterelCoreThirdParty (Jalterel.Core.ThirdParty's ExcelBusi) and
// 168_IxrerioBusiPaymentTracker (the payment tracker's ExcelImportExport), and 011_CoreRptPrint (Core.Rpt.Print's
// MicrosoftOfficeUtil, a workbook exported to PDF), and the grid exports of 182_Core (Core.UI.WinForms'
// GridUtils) and 028_CoreUIExtended (SLGridUtils): only the members those calls
// use; the enum values are Excel's own. Excel itself (the program behind these COM interfaces) is not here: creating
// ApplicationClass fails as an unregistered COM class does, and ExcelBusi takes its own "Excel not
// installed" path. Core.Busi (075) compiles its own public declarations of some of these names from
// 182_Core's and 075's sources: a project that references both and names them gets CS0433 (its
// XlSaveAsAccessMode is public, so SaveAs takes the access mode as an object here).
using System.Runtime.InteropServices;

namespace Microsoft.Office.Interop.Excel
{
    public interface Range
    {
        /// <summary>
        /// One cell gives its value; several give a 1-based object[,]. A variant, seen as dynamic as
        /// C# sees Office's variants.
        /// </summary>
        dynamic Value2 { get; set; }

        /// <summary>
        /// As Value2, with formulas as written.
        /// </summary>
        object Formula { get; set; }

        Range EntireColumn { get; }

        /// <summary>
        /// The range's cells; indexed as the range is.
        /// </summary>
        Range Cells { get; }

        object AutoFit();

        /// <summary>
        /// The cell at a 1-based row and column of the range.
        /// </summary>
        dynamic this[object RowIndex, object ColumnIndex] { get; set; }

        object ColumnWidth { get; set; }
        object RowHeight { get; set; }
        object HorizontalAlignment { get; set; }
        object VerticalAlignment { get; set; }
        object WrapText { get; set; }
        object Hidden { get; set; }
        object Locked { get; set; }
        object NumberFormat { get; set; }
        Font Font { get; }
        Interior Interior { get; }
        Borders Borders { get; }
        Validation Validation { get; }

        object BorderAround(object LineStyle, XlBorderWeight Weight, XlColorIndex ColorIndex, object Color);
    }

    public interface Font
    {
        object Bold { get; set; }
        object Size { get; set; }
    }

    public interface Interior
    {
        object Color { get; set; }
    }

    public interface Borders
    {
        object Color { get; set; }

        /// <summary>
        /// One edge of the cells' borders.
        /// </summary>
        Border this[XlBordersIndex Index] { get; }
    }

    public interface Border
    {
        object LineStyle { get; set; }
    }

    /// <summary>
    /// Office's Worksheet.Range[Cell1, Cell2] is a named indexed property, which C# cannot declare:
    /// _Worksheet.Range gives this indexer, so that a caller's ws.Range[Cell1, Cell2] reads as written.
    /// </summary>
    public interface WorksheetRange
    {
        /// <summary>
        /// The range from one cell to another (cells or addresses).
        /// </summary>
        Range this[object Cell1, object Cell2] { get; }
    }

    public interface _Worksheet
    {
        /// <summary>
        /// Every cell of the sheet.
        /// </summary>
        Range Cells { get; }

        WorksheetRange Range { get; }

        // On _Worksheet, as in Office's interop (070's export protects sheets held as _Worksheet).
        void Protect(object Password, object DrawingObjects, object Contents, object Scenarios,
            object UserInterfaceOnly, object AllowFormattingCells, object AllowFormattingColumns,
            object AllowFormattingRows, object AllowInsertingColumns, object AllowInsertingRows,
            object AllowInsertingHyperlinks, object AllowDeletingColumns, object AllowDeletingRows,
            object AllowSorting, object AllowFiltering, object AllowUsingPivotTables);
    }

    public interface Validation
    {
        void Add(XlDVType Type, object AlertStyle, object Operator, object Formula1, object Formula2);
        string ErrorMessage { get; set; }
    }

    public interface Worksheet : _Worksheet
    {
        Range UsedRange { get; }

        /// <summary>
        /// The range from one cell to another, as "A1", "C2".
        /// </summary>
        Range this[object Cell1, object Cell2] { get; }
    }

    /// <summary>
    /// 1-based; an item is a Worksheet or a chart sheet.
    /// </summary>
    public interface Sheets
    {
        int Count { get; }
        dynamic this[object Index] { get; }
    }

    public interface _Workbook
    {
        /// <summary>
        /// The active sheet, a Worksheet or a chart sheet.
        /// </summary>
        object ActiveSheet { get; }

        // On _Workbook, as in Office's interop (070's export holds its book as _Workbook).
        Sheets Worksheets { get; }
        bool CheckCompatibility { get; set; }
        string Title { get; set; }
        void Save();
        void SaveAs(object Filename, object FileFormat, object Password, object WriteResPassword,
            object ReadOnlyRecommended, object CreateBackup, object AccessMode,
            object ConflictResolution, object AddToMru, object TextCodepage, object TextVisualLayout, object Local);
        /// <summary>
        /// The arguments are optional, as in Office's interop (Core.Rpt.Print passes only SaveChanges).
        /// </summary>
        void Close(object SaveChanges, object Filename = null, object RouteWorkbook = null);
    }

    public interface Workbook : _Workbook
    {
        void Activate();
        void ExportAsFixedFormat(XlFixedFormatType Type, object Filename, object Quality, object IncludeDocProperties,
            object IgnorePrintAreas, object From, object To, object OpenAfterPublish, object FixedFormatExtClassPtr);
    }

    public interface Workbooks
    {
        Workbook Add(object Template);
        Workbook Open(string Filename, object UpdateLinks, object ReadOnly, object Format, object Password,
            object WriteResPassword, object IgnoreReadOnlyRecommended, object Origin, object Delimiter,
            object Editable, object Notify, object Converter, object AddToMru, object Local, object CorruptLoad);
    }

    /// <summary>
    /// As in Office's interop, `new Application()` creates the ApplicationClass.
    /// </summary>
    [ComImport, Guid("000208D5-0000-0000-C000-000000000046"), CoClass(typeof(ApplicationClass))]
    public interface Application
    {
        bool Visible { get; set; }
        bool DisplayAlerts { get; set; }

        /// <summary>
        /// True leaves Excel open for the user when the program lets go of it.
        /// </summary>
        bool UserControl { get; set; }
        string Version { get; }
        Workbooks Workbooks { get; }
        void Quit();
    }

    /// <summary>
    /// Excel's application class. Excel is not registered here, so creating one throws the COMException
    /// (REGDB_E_CLASSNOTREG) that COM gives for an unregistered class.
    /// </summary>
    public class ApplicationClass : Application
    {
        const int REGDB_E_CLASSNOTREG = unchecked((int)0x80040154);

        public ApplicationClass()
        {
            throw NotRegistered();
        }

        static COMException NotRegistered()
        {
            return new COMException("The Excel application COM class is not registered.", REGDB_E_CLASSNOTREG);
        }

        public bool Visible
        {
            get { throw NotRegistered(); }
            set { throw NotRegistered(); }
        }

        public bool DisplayAlerts
        {
            get { throw NotRegistered(); }
            set { throw NotRegistered(); }
        }

        public bool UserControl
        {
            get { throw NotRegistered(); }
            set { throw NotRegistered(); }
        }

        public string Version { get { throw NotRegistered(); } }

        public Workbooks Workbooks { get { throw NotRegistered(); } }

        public void Quit()
        {
            throw NotRegistered();
        }
    }

    public enum XlHAlign
    {
        xlHAlignCenter = -4108,
        xlHAlignLeft = -4131,
        xlHAlignRight = -4152
    }

    public enum XlVAlign
    {
        xlVAlignCenter = -4108
    }

    public enum XlDVType
    {
        xlValidateWholeNumber = 1,
        xlValidateDecimal = 2,
        xlValidateTextLength = 6
    }

    public enum XlDVAlertStyle
    {
        xlValidAlertStop = 1
    }

    public enum XlFormatConditionOperator
    {
        xlGreaterEqual = 7,
        xlLessEqual = 8
    }

    public enum XlBorderWeight
    {
        xlMedium = -4138
    }

    public enum XlColorIndex
    {
        xlColorIndexAutomatic = -4105
    }

    public enum XlFixedFormatType
    {
        xlTypePDF = 0,
        xlTypeXPS = 1
    }

    public enum XlBordersIndex
    {
        xlEdgeBottom = 9
    }

    public enum XlLineStyle
    {
        xlContinuous = 1
    }

    public enum XlFileFormat
    {
        xlExcel8 = 56
    }
}
