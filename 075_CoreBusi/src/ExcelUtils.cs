using System;
using System.Collections.Generic;
using System.Drawing;
using System.Globalization;
using System.IO;
using System.Runtime.InteropServices;

using Core.Data;
using Core.Sys;
using Microsoft.Office.Interop.Excel;
using NPOI.HSSF.UserModel;
using NPOI.HSSF.Util;
using NPOI.SS.UserModel;
using NPOI.SS.Util;

using Font = NPOI.SS.UserModel.IFont;
using Constants = Microsoft.Office.Interop.Excel.Constants;

namespace Core.Busi
{
  /// <summary>
  ///   Contains methods that export data to Excel and import payment tracker workbooks.
  /// </summary>
  public partial class ExcelUtils
  {
    #region Variable Declarations

    /// <summary>
    ///   Used to buffer the calls to other threads.
    /// </summary>
    public static Action<string> ErrorWarning;

    private static Dictionary<string, ICellStyle> _cellStyles = new Dictionary<string, ICellStyle>();

    private static ICellStyle _paymentTrackerHeaderStyle = null;

    private static readonly bool _isExcelInstalled = Registry.DoesPathExist(RegistryRootEnum.LocalMachine, @"software\classes\Excel.Application");

    #endregion

    /// <summary>
    ///   Used to test whether platform invoke has been disabled.
    /// </summary>
    public static bool ExcelExists
    {
      get
      {
        return true;
      }
    }

    /// <summary>
    ///   <p>Prepares an Excel workbook that contains an X-Manager worksheet. The .xls file is not created by this method.</p>
    ///   <p>The workbook consists of a single worksheet whose columns determine placement of data and format with color, wrapping,
    ///   alignment, and type of data; and whose rows determine whether formatting is done for header or total rows. Most parameters
    ///   directly affect only the appearance of the worksheet.</p>
    /// </summary>
    /// <param name="data">An array that holds grid data, column information, and total row information.</param>
    [NotNull]
    public static byte[] CreateWorkbook([NotNull] ExcelWorksheetDoc data)
    {
      var report = new ExcelReportDoc();
      report.Sections.Add(data);
      return CreateWorkbook(report, 0, false, "Sheet1");
    }

    [NotNull]
    public static byte[] CreatePaymentTrackerWorkbook([NotNull] ExcelWorkSheetsDoc data)
    {
      var workbook = new HSSFWorkbook();
      var sheetNo = 0;
      foreach (ExcelWorksheetDoc item in data) //each sheet in the payment tracker
      {
        sheetNo++;

        var worksheet = (HSSFSheet) workbook.CreateSheet("Sheet" + sheetNo);
        var autoSizeColumns = new SortedSet<int>();
        var dictColumns = new Dictionary<int, int>();
        int rowNum = 0;
        bool lockSheet = false;

        foreach (ExcelRowDoc r in item.Rows) //each row in the sheet
        {
          var row = worksheet.CreateRow(rowNum++);

          if (r.IsPaymentTrackerHeaderRow && r.Height > 0)
          {
            row.Height = r.Height;
          }

          foreach (ExcelCellDoc cell in r.Cells) //each cell in the row
          {
            if (cell.Width > 0)
            {
              // The first width seen for a column wins. Later cells in the same column with a
              // different width are ignored.
              if (!dictColumns.ContainsKey(cell.Column))
                dictColumns.Add(cell.Column, cell.Width);
            }
            else
            {
              // A column can land in both the auto-size set and the width map. In that case the
              // explicit width is applied last and overrides the auto-size.
              autoSizeColumns.Add(cell.Column);
            }
            // This is set for every cell, so the last cell written in a column decides whether
            // that column is hidden.
            worksheet.SetColumnHidden(cell.Column, cell.Hidden);
            var c = (HSSFCell) row.CreateCell(cell.Column);

            if (r.IsPaymentTrackerHeaderRow) //use a special style for the header
            {
              c.CellStyle = GetPaymentTrackerHeaderStyle(workbook, ref lockSheet);
            }
            else
            {
              c.CellStyle = GetCellStyle(workbook, r, cell, ref lockSheet);
            }

            if (cell.ValidationType != DataValidationType.None)
            {
              DVConstraint dvc = null;
              switch (cell.ValidationType)
              {
                case DataValidationType.Integer:
                  // The whole number and decimal rules only accept values of 0 or more.
                  dvc = DVConstraint.CreateNumericConstraint(ValidationType.INTEGER, OperatorType.GREATER_OR_EQUAL, "0", null);
                  break;
                case DataValidationType.Decimal:
                  dvc = DVConstraint.CreateNumericConstraint(ValidationType.DECIMAL, OperatorType.GREATER_OR_EQUAL, "0", null);
                  break;
                case DataValidationType.TextLength:
                  // The List type is enforced as a text length limit of at most 150 characters,
                  // not as a pick list.
                  dvc = DVConstraint.CreateNumericConstraint(ValidationType.TEXT_LENGTH, OperatorType.LESS_OR_EQUAL, "150", null);
                  break;
              }

              // The validation range covers only this single cell.
              CellRangeAddressList addressList = new CellRangeAddressList(c.RowIndex, c.RowIndex, c.ColumnIndex, c.ColumnIndex);
              HSSFDataValidation dataValidation = new HSSFDataValidation(addressList, dvc);
              dataValidation.CreateErrorBox("", cell.ValidationErrorMessage);
              var hs = (HSSFSheet) c.Sheet;
              hs.AddValidationData(dataValidation);
            }

            var value = cell.Value;
            if (value != null && value.ToString().Length > 0 && !cell.HideValue)
            {
              // Div100 scales by one hundredth, so 12.5 is written as 0.125. Values that are
              // neither double nor decimal are written unscaled.
              if (cell.Div100)
              {
                if (value is double)
                {
                  value = (double) value * 0.01;
                }
                else if (value is decimal)
                {
                  value = Convert.ToDouble((decimal) value * 0.01m);
                }
              }
              // Doubles and ints become numeric cells. Everything else, including decimals that
              // were not scaled, is written as its ToString text.
              if (value is double)
                c.SetCellValue((double) value);
              else if (value is int)
                c.SetCellValue(Convert.ToDouble(value));
              else
                c.SetCellValue(value.ToString());
            }
          }
        }

        foreach (int s in autoSizeColumns)
        {
          worksheet.AutoSizeColumn(s);
        }
        foreach (int key in dictColumns.Keys)
        {
          // Excel column widths are in 1/256 of a character, so a width of 20 becomes 5120.
          worksheet.SetColumnWidth(key, dictColumns[key] * 256);
        }
        worksheet.ProtectSheet("<sheet-protection-password>"); //All sheets protected

      }

      // The cached styles were created on this workbook and cannot be reused on another one. They
      // are cleared before the next call builds a new workbook.
      _cellStyles.Clear();
      _paymentTrackerHeaderStyle = null;

      using (MemoryStream stream = new MemoryStream())
      {
        workbook.Write(stream);
        return stream.ToArray();
      }
    }

    /// <summary>
    /// Reads an edited payment-tracker .xls back into a single ExcelWorksheetDoc, serialized to
    /// bytes. The second sheet holds a marker row that must pass before any data rows are read.
    /// When the marker fails, the result still comes back, with VersionIsNull or CoverageIDIsNull
    /// set and no rows.
    /// </summary>
    [CanBeNull]
    public static byte[] CreatePaymentTrackerWorkbookForImport(string fileName)
    {
      HSSFWorkbook hssfworkbook = new HSSFWorkbook();
      using (var file = new FileStream(fileName, FileMode.Open, FileAccess.Read))
      {
        hssfworkbook = new HSSFWorkbook(file);
      }

      var worksheetDoc = new ExcelWorksheetDoc();
      // Both stay null unless the marker row passes. A null in either one means the data sheet is
      // never read.
      double? version = null; //nulls for error checking as we want to catch any numbers or strings for these values
      int? coverageId = null;

      /// Version Sheet
      var vSheet = hssfworkbook.GetSheetAt(1);
      if (vSheet != null)
      {
        // The marker is row index 1 of the second sheet. Column 0 holds the version, column 1 the
        // coverage id and column 2 the fixed text that identifies the export.
        var row = vSheet.GetRow(1);
        if (row != null)
        {
          var versionCell = row.GetCell(0);
          var coverageIdCell = row.GetCell(1);
          var markerCell = row.GetCell(2);
          if (versionCell != null)
          {
            version = versionCell.NumericCellValue;
            // This is an exact double comparison. Only a cell whose value is exactly 1.1 is
            // accepted, and any other number clears the version.
            if (version != 1.1)
              version = null;
          }

          if (coverageIdCell != null)
          {
            // The cast truncates toward zero, so a cell holding 42.9 gives a coverage id of 42.
            coverageId = (int) coverageIdCell.NumericCellValue;
          }

          if (markerCell != null)
          {
            var value = markerCell.StringCellValue;
            // A wrong or missing marker text clears the version and the coverage id together, even
            // when both were read successfully above.
            if (value != "Payment Tracker Export")
            {
              version = null;
              coverageId = null;
            }
          }
          else
          {
            version = null;
            coverageId = null;
          }

        }
      }

      worksheetDoc.VersionIsNull = !version.HasValue;
      worksheetDoc.CoverageIDIsNull = !coverageId.HasValue;
      // -1 is written when no coverage id was accepted. Readers should check CoverageIDIsNull
      // rather than trust this number.
      worksheetDoc.CoverageID = coverageId.HasValue ? coverageId.Value : -1;

      if (version != null && coverageId != null)
      {

        /// Row Sheet
        var rSheet = hssfworkbook.GetSheetAt(0);
        if (rSheet != null)
        {
          var rows = rSheet.GetRowEnumerator();
          // Two MoveNext calls leave Current on the second physical row, so the first physical row
          // is skipped as the header. The enumerator only yields rows that exist, so blank rows in
          // between do not count.
          rows.MoveNext(); //First
          rows.MoveNext(); //Second

          // The loop ends when Current becomes null after the enumerator runs out.
          while (rows.Current != null)
          {
            var row = (IRow) rows.Current;
            var er = new ExcelRowDoc();
            // Exactly 18 columns are read from every row. Missing cells become empty
            // ExcelCellDocs, so each imported row always holds 18 cells in column order.
            for (int i = 0; i < 18; i++)
            {
              er.Cells.Add(GetCellDoc(row.GetCell(i)));
            }
            worksheetDoc.Rows.Add(er);
            rows.MoveNext();
          }
        }
      }

      byte[] result = default(byte[]);
      worksheetDoc.Save(out result, false);
      return result;
    }

    private static ExcelCellDoc GetCellDoc(ICell cell)
    {
      var ecd = new ExcelCellDoc();
      // A missing cell, and any cell type other than string or numeric (formula, boolean, blank,
      // error), gives an empty doc with default Format.
      if (cell == null)
        return ecd;
      switch (cell.CellType)
      {
        case CellType.String:
          ecd.Value = cell.StringCellValue;
          ecd.Format = CellFormatType.String;
          break;
        case CellType.Numeric:
          ecd.Value = cell.NumericCellValue;
          ecd.Format = CellFormatType.Number;
          break;

        default:
          break;
      }
      return ecd;
    }

    /// <summary>
    ///   <p>Prepares an Excel workbook that contains an X-Manager worksheet. The .xls file is not created by this method.</p>
    ///   <p>The workbook consists of a single worksheet whose columns determine placement of data and format with color, wrapping,
    ///   alignment, and type of data; and whose rows determine whether formatting is done for header or total rows. Most parameters
    ///   directly affect only the appearance of the worksheet.</p>
    /// </summary>
    /// <param name="data">An array that holds grid data, column information, and total row information.</param>
    /// <param name="numSpacingRows">This defines the number of rows that should be left blank between sheets</param>
    [NotNull]
    public static byte[] CreateWorkbook([NotNull] ExcelReportDoc data, int numSpacingRows = 0, bool landscape = false, [NotNull] string sheetName = "Sheet1")
    {
      var workbook = new HSSFWorkbook();
      var worksheet = (HSSFSheet) workbook.CreateSheet(sheetName);
      var patriarch = (HSSFPatriarch) worksheet.CreateDrawingPatriarch();
      var autoSizeColumns = new SortedSet<int>();
      var rowNum = 0;
      var lockSheet = false;
      
      foreach (ExcelWorksheetDoc item in data.Sections)
      {
        foreach (ExcelRowDoc r in item.Rows)
        {
          var row = worksheet.CreateRow(rowNum++);
          foreach (ExcelCellDoc cell in r.Cells)
          {
            if (cell.Format == CellFormatType.Image)
            {
              // The picture is anchored from row index PhysicalNumberOfRows - 1 down to that index
              // + 4, spanning one column. Picture cells get no cell and are left out of
              // auto-sizing.
              var anchor = new HSSFClientAnchor(0, 0, 0, 0, (Int16) cell.Column, (Int32) worksheet.PhysicalNumberOfRows - 1, (Int16) (cell.Column + 1), (Int32) worksheet.PhysicalNumberOfRows + 4);
              anchor.AnchorType = AnchorType.DontMoveAndResize;
              patriarch.CreatePicture(anchor, workbook.AddPicture((byte[]) (object) cell.Value, (PictureType) PictureType.JPEG));
            }
            else
            {
              autoSizeColumns.Add(cell.Column); //do not add the jpg to this list
              var c = (HSSFCell) row.CreateCell(cell.Column);
              c.CellStyle = GetCellStyle(workbook, r, cell, ref lockSheet);

              var value = cell.Value;
              if (value != null && value.ToString().Length > 0 && !cell.HideValue)
              {
                if (cell.Div100)
                {
                  if (value is double)
                  {
                    value = (double) value * 0.01;
                  }
                  else if (value is decimal)
                  {
                    value = Convert.ToDouble((decimal) value * 0.01m);
                  }
                }
                if (value is double)
                  c.SetCellValue((double) value);
                else if (value is int)
                  c.SetCellValue(Convert.ToDouble(value));
                else
                  c.SetCellValue(value.ToString());
              }
            }
          }
        }
        // Spacing rows are only skipped, never created. With numSpacingRows of 0, consecutive
        // sections continue with no blank row between them.
        rowNum += numSpacingRows; //sheetnumber will always give a space down, 2 sections in 1 tab will have no new line
      }

      foreach (var s in autoSizeColumns)
      {
        worksheet.AutoSizeColumn(s);
      }

      // The style cache holds styles tied to this workbook. It must be emptied before another
      // workbook is built.
      _cellStyles.Clear();

      using (MemoryStream stream = new MemoryStream())
      {
        workbook.Write(stream);
        return stream.ToArray();
      }
    }

    /// <summary>
    /// Creates a unique style key based on the cell format, alignment, header row, total row,
    /// lock behavior and text style.
    /// </summary>
    [NotNull]
    private static string GetStyleKey([NotNull] ExcelRowDoc row, [NotNull] ExcelCellDoc cell)
    {
      // This key decides style sharing. Two cells get the same cached style only when all six
      // parts match, and row height or validation play no part.
      return cell.Format
        + cell.Alignment.ToString()
        + row.IsHeaderRow
        + row.IsTotalRow
        + cell.IsLocked
        + cell.TextStyle.ToString();
    }

    /// <summary>
    /// Calls CreateFont on the workbook if no font is given.
    /// </summary>
    [NotNull]
    private static Font GetFont([NotNull] HSSFWorkbook workbook, [CanBeNull] Font font)
    {
      return (font ?? workbook.CreateFont());
    }

    /// <summary>
    /// Returns the alignment of a cell based on the alignment setting of the parameter cell.
    /// </summary>
    private static HorizontalAlignment GetCellAlignment([NotNull] ExcelCellDoc cell)
    {
      if (cell.Alignment == ColumnAlignment.Left)
      {
        return HorizontalAlignment.Left;
      }
      if (cell.Alignment == ColumnAlignment.Right)
      {
        return HorizontalAlignment.Right;
      }
      else
      {
        return HorizontalAlignment.Center;
      }
    }

    /// <summary>
    /// Returns the built-in format index of a cell. The index varies from cell to cell
    /// depending on the format type and the decimal places of the data.
    /// </summary>
    private static short GetCellFormat(ExcelCellDoc cell)
    {
      switch (cell.Format)
      {
        case CellFormatType.Number:
          return 7;

        case CellFormatType.Percentage:
          // Zero or fewer decimal places selects the whole-number variant. Any positive count
          // selects the same two-place variant, regardless of the actual count.
          if (cell.DecimalPlaces <= 0)
            return 9;
          else
            return 10;

        case CellFormatType.Currency:
          if (cell.DecimalPlaces <= 0)
            return 1;
          else
            return 2;

        case CellFormatType.String:
          return 49;

        case CellFormatType.Date:
          return 14;

        default:
          return 0;
      }
    }

    /// <summary>
    /// The header style is created once and cached in a static field. It depends on the workbook
    /// passed on the first call, which is why callers reset the field after writing each workbook.
    /// </summary>
    private static ICellStyle GetPaymentTrackerHeaderStyle(HSSFWorkbook workBook, ref bool lockSheet)
    {
      if (_paymentTrackerHeaderStyle == null)
      {
        _paymentTrackerHeaderStyle = workBook.CreateCellStyle();
        _paymentTrackerHeaderStyle.FillForegroundColor = HSSFColor.Grey25Percent.Index;
        _paymentTrackerHeaderStyle.FillPattern = FillPattern.SolidForeground;
        _paymentTrackerHeaderStyle.WrapText = true;

        Font headerFont = workBook.CreateFont();
        headerFont.FontName = "Calibri";
        headerFont.Boldweight = (Int16) FontBoldWeight.Bold;
        headerFont.FontHeightInPoints = 10;

        _paymentTrackerHeaderStyle.SetFont(headerFont);

        _paymentTrackerHeaderStyle.Alignment = HorizontalAlignment.Left;
        _paymentTrackerHeaderStyle.BorderBottom = BorderStyle.Medium;
        _paymentTrackerHeaderStyle.BorderRight = BorderStyle.Thin;
        _paymentTrackerHeaderStyle.IsLocked = true;
        // lockSheet is only set when the style is first created. Later calls return the cached
        // style without touching it.
        lockSheet = true;
      }

      return _paymentTrackerHeaderStyle;
    }

    /// <summary>
    ///   Sends grid data to Excel. Uses Excel automation when Excel is installed; otherwise asks
    ///   for a file name and saves the data as an .xls file.
    /// </summary>
    /// <param name="data">An array that holds grid data, structure information on page, and (optionally) footer information.</param>
    /// <param name="numSpacingRows">Number of rows to skip.</param>
    /// <param name="sheetName">Name of worksheet.</param>
    /// <param name="filename">Name of file to create; should not be folder name.</param>
    /// <param name="overwrite">Whether to overwrite existing file or append new file name.</param>
    /// <param name="show">Whether to show Excel.</param>
    /// <param name="landscape">Whether page is landscape or portrait.</param>
    /// <returns>Success status.</returns>
    public static bool SendToExcel([NotNull] ExcelData[] data, int numSpacingRows = 0, [CanBeNull] string sheetName = "sheet1", [CanBeNull] string filename = "", bool overwrite = true, bool show = true, bool landscape = true)
    {
      // Registry presence of Excel.Application decides the path. Automation is used when it is
      // present, and a save dialog writes an NPOI-built file otherwise.
      if (_isExcelInstalled)
        return SendToExcelUsingCOM(data, numSpacingRows, sheetName, filename, overwrite, show, landscape);

      var sfd = new Microsoft.Win32.SaveFileDialog
        {
          FileName = "Book1",
          DefaultExt = ".xls",
          Filter = "Excel Files | *.xls"
        };

      // Show save file dialog box
      bool? result = sfd.ShowDialog();

      // Process save file dialog box results
      if (result.Value)
      {
        using (Stream sw = sfd.OpenFile())
        {
          var reportDoc = new ExcelReportDoc(data);
          byte[] stream = CreateWorkbook(reportDoc, numSpacingRows, landscape, sheetName);
          sw.Write(stream, 0, stream.Length);
        }
        return true;
      }
      return false;
    }

    /// <summary>
    ///   Writes grid data to a new Excel workbook through Excel automation.
    /// </summary>
    /// <param name="data">An array that holds grid data, structure information on page, and (optionally) footer information.</param>
    /// <param name="numSpacingRows">Number of rows to skip.</param>
    /// <param name="sheetName">Name of worksheet.</param>
    /// <param name="filename">Name of file to create; should not be folder name.</param>
    /// <param name="overwrite">Whether to overwrite existing file or append new file name.</param>
    /// <param name="show">Whether to show Excel.</param>
    /// <param name="landscape">Whether page is landscape or portrait.</param>
    /// <returns>Success status.</returns>
    private static bool SendToExcelUsingCOM([NotNull] ExcelData[] data, int numSpacingRows, [NotNull] string sheetName, [NotNull] string filename, bool overwrite, bool show, bool landscape)
    {
      var current = CultureInfo.CurrentCulture;
      Application xl = null;
      _Workbook wb = null;
      _Worksheet ws = null;
      Range rngInitial = null;
      Range rng = null;

      try
      {
        // Strings must be passed as if US-English only
        // See http://support.microsoft.com/default.aspx?scid=kb%3Ben-us%3Bq320369&x=9&y=9.
        bool useEnUs = (current.LCID != 1033);
        // The thread culture is switched to en-US around the automation calls and restored in the
        // finally block, on every path.
        Cultures.CurrentInfo = new CultureInfo(1033);
        xl = new Application();

        // Prevents screen flashing
        xl.Visible = false;

        string version = xl.Version;

        var shortText = false;
        int i = 0;
        // This scans the version string to its first run of digits to get the major version, for
        // example "14.0" gives 14.
        for (; !char.IsNumber(version[i]) && i < version.Length; i++)
        {
        }
        if (i < version.Length)
        {
          int start = i;
          for (; char.IsNumber(version[i]) && i < version.Length; i++)
          {
          }
          int majorVer;
          if (int.TryParse(version.Substring(start, i - start), out majorVer))
          {
            // Only major versions above 10 take the path that truncates strings to 256 characters.
            shortText = (majorVer > 10);
          }
        }

        wb = xl.Workbooks.Add(Type.Missing);
        ws = (_Worksheet) wb.ActiveSheet;
        rngInitial = ws.Cells;

        if (!string.IsNullOrEmpty(sheetName))
        {
          ws.Name = sheetName;
        }

        if (landscape)
          ws.PageSetup.Orientation = XlPageOrientation.xlLandscape;

        int curRow = 0;
        foreach (ExcelData item in data)
        {
          // A null section aborts the whole export with false. Excel still gets cleaned up or
          // shown in finally.
          if (item == null || item.GridData == null)
            return false;

          int cols = item.GridData.GetLength(1);
          int rows = item.GridData.GetLength(0);
          if (item.ColumnInfo == null)
          {
            item.SetColumnInfo(cols);
          }
          else if (item.ColumnInfo.Count != cols)
          {
            throw new Exception("Column info does not match array size in SendToExcel");
          }

          bool footer = false;
          bool autoFit = true;
          int colIndex = 0;

          // One row is reserved before each section. With headings, they go on that row and the
          // data starts one row lower.
          curRow++; // Enough rows for headings and footer

          bool hasExportHeadings = item.ColumnInfo.Exists(info => info.ColHeading.Length > 0);
          int orignalRow = hasExportHeadings ? curRow + 1 : curRow;

          Bitmap barcodeBitmap = null;
          int barcodeRow = 0;
          int barcodeColumn = 0;

          foreach (ExcelColInfo info in item.ColumnInfo)
          {
            if (hasExportHeadings)
            {
              rngInitial[curRow, colIndex + 1] = info.ColHeading;
            }
            int startRow = hasExportHeadings ? orignalRow - 1 : orignalRow;
            // The alignment range takes in the total row when the column has a total.
            int stopRow = info.Total ? rows + orignalRow + 1 : rows + orignalRow;
            rng = ws[rngInitial[startRow, colIndex + 1], rngInitial[stopRow, colIndex + 1]];
            switch (info.ColumnAlignment)
            {
              case ColumnAlignment.Left:
                rng.HorizontalAlignment = Constants.xlLeft;
                break;
              case ColumnAlignment.Right:
                rng.HorizontalAlignment = Constants.xlRight;
                break;
              default:
                rng.HorizontalAlignment = Constants.xlCenter;
                break;
            }

            rng = ws[rngInitial[orignalRow, colIndex + 1], rngInitial[rows + orignalRow, colIndex + 1]];
            if (useEnUs)
              rng.NumberFormat = "@";
            else
              rng.NumberFormat = info.FieldFormat.FormatString;

            for (int rowIndex = 0; rowIndex < rows; rowIndex++)
            {
              if (!info.FieldFormat.Div100)
              {
                var gridData = item.GridData[rowIndex, colIndex];
                if (gridData is bool)
                {
                  // Values are rewritten in place in the caller's GridData array, so the data is
                  // changed after the export. true becomes "*" and false an empty string.
                  item.GridData[rowIndex, colIndex] = (bool) gridData ? "*" : "";
                }
                else if (gridData is string && shortText)
                {
                  string text = (string) gridData;
                  if (text.Length > 256)
                    gridData = text.Substring(0, 256);
                  item.GridData[rowIndex, colIndex] = gridData;
                }
                else if (useEnUs
                  || gridData is DateTime
                  || gridData is XWDateTime
                  || gridData is Enum)
                {
                  item.GridData[rowIndex, colIndex] = gridData.ToString();
                }
                else if (gridData is Bitmap)
                {
                  // Only the last bitmap in a section is kept. Its cell is blanked so that the
                  // bitmap is pasted over it later.
                  barcodeBitmap = (Bitmap) gridData;
                  barcodeRow = rowIndex + 1;
                  barcodeColumn = colIndex + 1;
                  item.GridData[rowIndex, colIndex] = "";
                }
              }
              else if (!useEnUs)
              {
                var gridData = item.GridData[rowIndex, colIndex];
                if (gridData is double)
                {
                  item.GridData[rowIndex, colIndex] = (double) gridData * 0.01;
                }
                else if (gridData is decimal)
                {
                  item.GridData[rowIndex, colIndex] = (decimal) gridData * 0.01m;
                }
              }
            }

            if (info.Total)
            {
              footer = true;
              var gridData = info.TotalValue;
              var text = gridData as string;
              if (text != null && shortText)
              {
                if (text.Length > 256)
                  gridData = text.Substring(0, 256);
              }
              else if (useEnUs
                || gridData is DateTime
                || gridData is XWDateTime
                || gridData is Enum)
              {
                gridData = gridData.ToString();
              }

              rngInitial[orignalRow + rows, colIndex + 1] = gridData;
            }
            if (!info.AutoFitColumn)
            {
              autoFit = false;
            }
            colIndex++;
          }
          // The whole grid is written in one Value2 assignment. The rewrites above have to come
          // first.
          rng = ws[rngInitial[orignalRow, 1], rngInitial[orignalRow + rows - 1, colIndex]];
          rng.Value2 = item.GridData;

          if (hasExportHeadings)
          {
            rng = ws[rngInitial[curRow, 1], rngInitial[curRow, colIndex]];
            rng.Font.Bold = true;
            rng.Borders[XlBordersIndex.xlEdgeBottom].LineStyle = XlLineStyle.xlContinuous;
          }

          if (barcodeBitmap != null)
          {
            // The bitmap goes onto the system clipboard and is pasted at the selected cell, which
            // replaces whatever the user had copied.
            System.Windows.Clipboard.SetDataObject(barcodeBitmap, true);
            Range barcodeRange = ws[rngInitial[barcodeRow, barcodeColumn], rngInitial[barcodeRow, barcodeColumn]];
            barcodeRange.Select();
            ws.Paste(Type.Missing, Type.Missing);
          }

          if (footer)
          {
            rng = ws[rngInitial[orignalRow + rows, 1], rngInitial[orignalRow + rows, colIndex]];
            rng.Font.Bold = true;

            rng.Borders[XlBordersIndex.xlEdgeTop].LineStyle = XlLineStyle.xlDouble;
          }
          if (autoFit)
          {
            rng = ws[rngInitial[curRow, 1], rngInitial[curRow, colIndex]];
            rng.EntireColumn.AutoFit();
          }

          // The next section starts after this section's data and total row plus numSpacingRows.
          // The next loop pass adds one more row.
          curRow = (footer ? orignalRow + rows : orignalRow + rows - 1) + numSpacingRows;
        }

        xl.DisplayAlerts = show;
        if (!string.IsNullOrEmpty(filename))
        {
          // Removes passed extension as well...
          filename = Path.Combine(Path.GetDirectoryName(filename), Path.GetFileNameWithoutExtension(filename));
          string newFilename = filename;
          if (!overwrite)
          {
            int minor = 1;
            // Without overwrite, names get a number starting at 2, for example report2 and then
            // report3, until neither the .xls nor the .xlsx file exists.
            while (File.Exists(string.Concat(newFilename, ".xls")) || File.Exists(string.Concat(newFilename, ".xlsx")))
            {
              newFilename = filename + (++minor);
            }
          }

          wb.SaveAs(newFilename,
            Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing,
            XlSaveAsAccessMode.xlNoChange,
            Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing);
        }

        return true;
      }
      catch (Exception ex)
      {
        if (ErrorWarning != null)
          ErrorWarning("Error in ExcelUtils " + ex.Message);
        return false;
      }
      finally
      {
        // Per http://support.microsoft.com/kb/317109 - Office applications aren't intended to be used in the middle tier, so release the COM objects.
        if (xl != null && show)
        {
          xl.Visible = true;
          xl.UserControl = true;
        }
        else if (!show)
        {
          if (rng != null)
            Marshal.FinalReleaseComObject(rng);
          if (rngInitial != null)
            Marshal.FinalReleaseComObject(rngInitial);
          if (ws != null)
            Marshal.FinalReleaseComObject(ws);
          if (wb != null)
          {
            wb.Close(false, Type.Missing, false);
            Marshal.FinalReleaseComObject(wb);
          }
          if (xl != null)
          {
            xl.Quit();
            Marshal.FinalReleaseComObject(xl);
          }
          GC.Collect();
          GC.WaitForPendingFinalizers();
        }
        Cultures.CurrentInfo = current;
      }
    }
  }
}
